/*
 * Plays the ParticleSystem on its own GameObject when EmitTheParticles is called, reached through
 * the static Instance that Awake sets.
 */
using UnityEngine;

public class EmitShineParticles : MonoBehaviour
{
    public static EmitShineParticles Instance;

    /**************************************************/
    // UNITY CALLBACKS
    void Awake()
    {
        Instance = this;
    }

    /**************************************************/
    // INCOMING CALLBACKS
    public void EmitTheParticles()
    {
        GetComponent<ParticleSystem>().Play();
    }
}

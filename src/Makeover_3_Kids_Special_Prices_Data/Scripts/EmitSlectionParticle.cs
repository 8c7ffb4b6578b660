/*
 * Same shape as EmitShineParticles: Awake stores the instance, and EmitTheParticles plays the
 * ParticleSystem on its GameObject.
 */
using UnityEngine;

public class EmitSlectionParticle : MonoBehaviour
{
    public static EmitSlectionParticle Instance;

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

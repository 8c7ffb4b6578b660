/*
 * Plays effects as one-shots on effectsSource, so they can overlap. The two music calls swap the
 * clip on musicSource and restart it, so only one track plays at a time. The sources and clips are
 * public fields that must be assigned before any call.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource effectsSource;
    public AudioSource musicSource;

    public AudioClip buttonClickSound;
    public AudioClip button1Sound;
    public AudioClip trashSound;

    public AudioClip menuBackgroundSound;
    public AudioClip endGameSound;

    /**************************************************/
    // INCOMING CALLBACKS
    public void PlayButtonClickSound()
    {
        effectsSource.PlayOneShot(buttonClickSound);
    }

    public void PlayButton1Sound()
    {
        effectsSource.PlayOneShot(button1Sound);
    }

    public void PlayTrashSound()
    {
        effectsSource.PlayOneShot(trashSound);
    }

    public void PlayMenuBackgroundSound()
    {
        musicSource.clip = menuBackgroundSound;
        musicSource.Play();
    }

    public void PlayEndGameSound()
    {
        musicSource.clip = endGameSound;
        musicSource.Play();
    }
}

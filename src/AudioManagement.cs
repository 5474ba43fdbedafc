/*
 * Switches one music source between a menu track and a gameplay track, resuming each where it left
 * off, and plays one-shot effect clips on a separate source.
 */
using UnityEngine;

public class AudioManagement : MonoBehaviour {

    bool isMusicMenu;

    public AudioSource musicSource;

    public AudioClip menuMusic;
    float currTimeMenuMusic;

    public AudioClip playMusic;
    float currTimePlayMusic;

    public AudioSource sfxSource;
    public AudioClip buttonClip;
    public AudioClip shingClip;

    void Start()
    {
        ChangeMusic();
    }

    public void ChangeMusic()
    {
        // The flag starts false, so the call from Start selects the menu track; each later call
        // alternates.
        isMusicMenu = !isMusicMenu;

        if (isMusicMenu)
        {
            // A stored position beyond the clip length restarts the track from zero.
            if (currTimeMenuMusic > menuMusic.length) currTimeMenuMusic = 0;

            currTimePlayMusic = musicSource.time;

            musicSource.clip = menuMusic;
            musicSource.time = currTimeMenuMusic;
            musicSource.Play();
        }
        else {
            if (currTimePlayMusic > playMusic.length) currTimePlayMusic = 0;

            currTimeMenuMusic = musicSource.time;

            musicSource.clip = playMusic;
            musicSource.time = currTimePlayMusic;
            musicSource.Play();
        }
    }

    public void ButtonClick()
    {
        sfxSource.PlayOneShot(buttonClip);
    }

    public void Shing()
    {
        sfxSource.PlayOneShot(shingClip);
    }
}

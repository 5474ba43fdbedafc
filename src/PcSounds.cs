/*
 * Plays the run or jump clip once on a shared source.
 */
using UnityEngine;

public class PcSounds : MonoBehaviour
{
    public AudioSource source;

    public AudioClip run, jump;

    public void RunSound()
    {
        source.PlayOneShot(run);
    }

    public void JumpSound()
    {
        source.PlayOneShot(jump);
    }
}

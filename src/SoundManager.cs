/*
 * Plays clips[i] once through this object's AudioSource; a bad index throws.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] clips;

    public void PlaySound(int i)
    {
        GetComponent<AudioSource>().PlayOneShot(clips[i]);
    }
}

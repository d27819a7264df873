/*
 * Plays sound effects and background music, loaded from Resources by clip name, through the two
 * AudioSources the scene assigns. PlayClip can delay an effect by starting a coroutine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource bgSource;
    public AudioSource effectSource;

    public static SoundManager instance;

    void Awake()
    {
        instance = this;
    }

    public void PlayClip(string clipName, float delay = 0)
    {
        StartCoroutine(DelayPlayClip(clipName, delay));
    }

    IEnumerator DelayPlayClip(string clipName, float delay)
    {
        yield return new WaitForSeconds(delay);
        effectSource.PlayOneShot(Resources.Load<AudioClip>(clipName));
    }

    public void PlayBg(string clipName)
    {
        // Asking again for the clip that is already loaded returns early, so the music neither
        // reloads nor restarts.
        if (bgSource.clip != null && bgSource.clip.name == clipName)
        {
            return;
        }
        bgSource.clip = Resources.Load<AudioClip>(clipName);
        bgSource.Play();
    }

    public void PlayDampEnterBg()
    {
        bgSource.DOFade(1, 2f);
    }
}

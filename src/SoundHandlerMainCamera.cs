using UnityEngine;

/// <summary>
/// Plays the level's background music on the main camera's AudioSource: the main clip, the clip
/// for looking through the scope, and the alert clip once an animal is killed. A clip already
/// playing goes on.
/// </summary>
public class SoundHandlerMainCamera : MonoBehaviour
{
    public static SoundHandlerMainCamera SharedInstance;
    public AudioClip mainBgSound;
    public AudioClip afterZoomBgSound;
    public AudioClip alertBgSound;

    AudioSource audioSrc;

    void Awake()
    {
        SharedInstance = this;
        audioSrc = GetComponent<AudioSource>();
    }

    void Start()
    {
        PlayMainBgSound();
    }

    public void PlayMainBgSound()
    {
        PlayBgSound(mainBgSound);
    }

    public void PlayAfterZoomBgSound()
    {
        PlayBgSound(afterZoomBgSound);
    }

    public void PlayAlertBgSound()
    {
        PlayBgSound(alertBgSound);
    }

    void PlayBgSound(AudioClip clip)
    {
        if (audioSrc.clip == clip && audioSrc.isPlaying)
        {
            return;
        }
        audioSrc.clip = clip;
        audioSrc.loop = true;
        audioSrc.Play();
    }
}

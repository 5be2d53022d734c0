using UnityEngine;

/// <summary>
/// Plays the level's background music on the main camera.
/// </summary>
public class SoundHandlerMainCamera : MonoBehaviour
{
    public static SoundHandlerMainCamera SharedInstance;

    void Awake()
    {
        SharedInstance = this;
    }

    public void PlayMainBgSound()
    {
    }

    public void PlayAfterZoomBgSound()
    {
    }

    public void PlayAlertBgSound()
    {
    }
}

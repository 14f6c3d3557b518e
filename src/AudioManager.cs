using UnityEngine;

/// <summary>
/// Purpose: This class is used to play the background music when music is enabled in settings
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    private AudioSource audioSource;

    /// <summary>
    /// This function is called when instance of AudioManager is created
    /// </summary>
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        Debug.Log("audio Souce: " + audioSource);
        // Music starts only if settings are loaded and music is enabled. This is checked once, in
        // Start.
        if (Globals.appSettings != null && Globals.appSettings.IsMusic)
        {
            audioSource.Play();
        }
    }
}

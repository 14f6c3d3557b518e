using UnityEngine;

namespace TowerDefense.UI
{
    /// <summary>
    /// The click sound of the HUD
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class UISound : MonoBehaviour
    {
        public void Play()
        {
            GetComponent<AudioSource>().Play();
        }
    }
}

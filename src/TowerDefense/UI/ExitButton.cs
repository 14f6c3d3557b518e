using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TowerDefense.UI
{
    /// <summary>
    /// A button which closes the game. It hides itself while the game is playing.
    /// </summary>
    public class ExitButton : Button
    {
        /// <summary>
        /// Skips the base handling, so onClick listeners never run.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            Application.Quit();
        }

        protected override void Awake()
        {
            base.Awake();
            // Hidden only in play mode.
            if (Application.isPlaying)
                gameObject.SetActive(false);
        }
    }
}

// Stand-in for the Unity engine's UI, events and pointer input. Not Unity's code; only the
// members the game's scripts call.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        /// <summary>
        /// Fires onClick whenever interactable; Unity's Button also requires a left-button press
        /// and an active, enabled component.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
                onClick.Invoke();
        }

        protected virtual void Awake()
        {
        }
    }
}

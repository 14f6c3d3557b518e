using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TowerDefense.Towers;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// A build menu button for one tower. Taps and drags count only when the tower is available.
    /// </summary>
    public class TowerSpawnButton : Button
    {
        public Text buttonText;
        public event Action<Tower> buttonTapped;
        public event Action<Tower> draggedOff;
        private Tower m_Tower;

        public void InitializeButton(Tower tower, bool available)
        {
            m_Tower = tower;
            interactable = available;
            buttonText.text = tower.towerName;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && buttonTapped != null)
            {
                buttonTapped(m_Tower);
            }
        }

        /// <summary>
        /// Called when a press on the button is dragged off it
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (interactable && draggedOff != null)
            {
                draggedOff(m_Tower);
            }
        }
    }
}

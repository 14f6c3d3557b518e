/*
 * Shows a tower's name on a panel: Show sets the text before activating the panel, Hide only
 * deactivates it, and GameUI.isInfoDisplay reads that panel's active state.
 */
using UnityEngine;
using UnityEngine.UI;
using TowerDefense.Towers;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// The panel that shows a tower
    /// </summary>
    public class TowerUI : MonoBehaviour
    {
        public GameObject panel;
        public Text towerName;

        public void Show(Tower tower)
        {
            towerName.text = tower.towerName;
            panel.SetActive(true);
        }

        public void Hide()
        {
            panel.SetActive(false);
        }
    }
}

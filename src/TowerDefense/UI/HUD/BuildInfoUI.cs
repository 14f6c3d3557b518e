/*
 * Shows and hides the tower info panel through the TowerUI on the same object, and switches a
 * highlight on or off for every PlacementTile under the grid object. Awake caches the TowerUI and,
 * depending on Globals.gameType, either the LevelManager or the TutorialLevelManager. Start then
 * gathers the tiles and hides their highlights, so the grid methods rely on Start having run.
 * HideInfo also reports the TowerInfo tutorial event to whichever manager was found.
 */
using UnityEngine;
using UnityEngine.UI;

using TowerDefense.Towers;
using TowerDefense.Towers.Data;
using TowerDefense.UI.HUD;
using TowerDefense.Level;
using TowerDefense.Level.Data;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// Handles displaying information about towers.
    /// </summary>
    [RequireComponent (typeof(TowerUI))]
    public class BuildInfoUI:MonoBehaviour
    {


        /// <summary>
        /// Defines the animation state.
        /// </summary>
        public enum AnimationState
        {
            Hidden,
            Showing,
            Shown,
            Hiding
        }

        /// <summary>
        /// Grid object where tiles are placed.
        /// </summary>
        public GameObject grid;

        /// <summary>
        /// The tower UI.
        /// </summary>
        protected TowerUI m_TowerUI;

        /// <summary>
        /// Only one of these two is set in Awake, picked by Globals.gameType; HideInfo branches on
        /// the same flag to choose between them.
        /// </summary>
        private LevelManager levelManager;
        private TutorialLevelManager tutorialLevelManager;
        /// <summary>
        /// Filled in Start and null until then.
        /// </summary>
        private PlacementTile[] gridCollection;

        private void Start()
        {
            gridCollection = grid.GetComponentsInChildren<PlacementTile>();
            foreach(PlacementTile placementTile in gridCollection) {
                // The first child of each tile is used as its highlight; a tile with no children
                // makes GetChild(0) throw.
                placementTile.transform.GetChild (0).gameObject.SetActive (false);
            }
        }

        public virtual void ShowGrid(Tower controller)
        {
            
            foreach(PlacementTile placementTile in gridCollection) {
                placementTile.transform.GetChild (0).gameObject.SetActive (true);
            }

        }

        public virtual void ShowInfo(Tower controller)
        {
            m_TowerUI.Show (controller);

        }

        public virtual void HideTowerInfo()
        {
            m_TowerUI.Hide ();
        }

        /// <summary>
        /// Unlike HideTowerInfo, this reports the TowerInfo tutorial event to the active manager
        /// before hiding the panel.
        /// </summary>
        public virtual void HideInfo()
        {
            if(Globals.gameType == GameType.Game) {
                levelManager.TutorialEvent (TutorialDataSet.TutorialEvents.TowerInfo, true);
            }
            else {
                tutorialLevelManager.TutorialEvent (TutorialDataSet.TutorialEvents.TowerInfo, true);
            }
           
            m_TowerUI.Hide ();
        }

        public virtual void TurnOffGrid()
        {
            foreach(PlacementTile placementTile in gridCollection) {
                placementTile.transform.GetChild (0).gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// Unity event function. Called when the object loads.
        /// </summary>
        protected virtual void Awake()
        {
            // Awake runs before Start, so these references are ready before the tiles are
            // collected.
            m_TowerUI = GetComponent<TowerUI> ();
            if (Globals.gameType == GameType.Game) {
                levelManager = Object.FindObjectOfType<LevelManager>();
            }
            else {
                tutorialLevelManager = Object.FindObjectOfType<TutorialLevelManager>();
            }
        }
    }

}

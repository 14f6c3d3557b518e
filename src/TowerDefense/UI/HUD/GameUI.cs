/*
 * Keeps the level's UI state as a singleton reached through GameUI.instance, which Awake sets.
 * SetToDragMode and CancelGhostPlacement change state, ghostTower and the grid shown by
 * buildInfoUI together, so the three stay in step.
 */
using Core.Utilities;
using TowerDefense.Towers;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// The level's UI state: normal, placing a tower, or paused
    /// </summary>
    public class GameUI : Singleton<GameUI>
    {
        public enum State
        {
            Normal,
            Building,
            Paused
        }

        public State state;
        public BuildInfoUI buildInfoUI;

        /// <summary>
        /// The tower being placed
        /// </summary>
        public Tower ghostTower;

        public bool isBuilding => state == State.Building;

        /// <summary>
        /// Needs a TowerUI on the same object as buildInfoUI; without one GetComponent gives null
        /// and reading panel throws.
        /// </summary>
        public bool isInfoDisplay => buildInfoUI.GetComponent<TowerUI>().panel.activeSelf;

        public void ShowBuildInfo(Tower tower)
        {
            buildInfoUI.ShowInfo(tower);
        }

        public void SetToDragMode(Tower tower)
        {
            ghostTower = tower;
            state = State.Building;
            buildInfoUI.ShowGrid(tower);
        }

        public void CancelGhostPlacement()
        {
            ghostTower = null;
            state = State.Normal;
            buildInfoUI.TurnOffGrid();
        }
    }
}

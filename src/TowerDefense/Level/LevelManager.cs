using System.Collections.Generic;
using UnityEngine;
using TowerDefense.Level.Data;
using TowerDefense.Towers.Data;

namespace TowerDefense.Level
{
    /// <summary>
    /// The level: its list of level settings, the towers it offers, its currency, the tutorial events it has had and its phase.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        public enum State
        {
            Building,
            SpawningEnemies
        }

        public List<LevelItem> levelListItem = new List<LevelItem>();
        public TowerLibrary towerLibrary;
        public Currency currency = new Currency();
        public State state = State.Building;

        /// <summary>
        /// Each tutorial event sent to the level, with the flag it came with
        /// </summary>
        public Dictionary<TutorialDataSet.TutorialEvents, bool> tutorialEvents = new Dictionary<TutorialDataSet.TutorialEvents, bool>();

        private void Start()
        {
            Globals.activePanel = Globals.ActivePanel.InGame;
        }

        public void TutorialEvent(TutorialDataSet.TutorialEvents tutorialEvent, bool value)
        {
            tutorialEvents[tutorialEvent] = value;
        }

        /// <summary>
        /// Ends the building phase and starts the waves
        /// </summary>
        public void BuildingCompleted()
        {
            state = State.SpawningEnemies;
            Debug.Log("Building completed, wave started");
        }
    }
}

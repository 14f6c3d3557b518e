/*
 * Builds one TowerSpawnButton per tower configuration in the active level manager's tower library
 * and sends taps and drags to GameUI. It starts the first wave either from the start button or
 * from CountDownScript when its count reaches zero, adds currency, and toggles the menu's slide
 * animation. Globals.gameType picks LevelManager or TutorialLevelManager in Start, and later
 * methods branch on the same flag. Button handlers are attached in Start and detached in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

using TowerDefense.Towers;
using TowerDefense.Towers.Data;
using TowerDefense.Level;
using TowerDefense.UI;
using Core.Utilities;

namespace TowerDefense.UI.HUD
{
    public class BuildTowerMenu : MonoBehaviour
    {
        public BuildInfoUI buildInfoUI;
        public TowerSpawnButton towerSpawnButton;            // A prefab

        public CountDownScript _countdown;

        private UISound uiSounds;

        private GameUI gameUI;
        private LevelManager levelManager;
        private TutorialLevelManager tutorialLevelManager;
        /// <summary>
        /// True while the menu is slid out; starts false and flips on each SlideBuildMenu call.
        /// </summary>
        private bool buildSlide = false;

        private void Awake()
        {
            uiSounds = FindObjectOfType<UISound>();
        }

        protected virtual void Start()
        {
            if (Globals.gameType == GameType.Game) {
                levelManager = Object.FindObjectOfType<LevelManager>();
            }
            else {
                tutorialLevelManager = Object.FindObjectOfType<TutorialLevelManager>();
            }
            gameUI = Object.FindObjectOfType<GameUI>();

            List<TowerSpawnInstruction> instructions;
            if (Globals.gameType == GameType.Game) {
                // Every configuration gets a button in list order, including unavailable ones,
                // which receive available as false.
                instructions = levelManager.towerLibrary.configurations;

            }
            else {
                instructions = tutorialLevelManager.towerLibrary.configurations;

            }
            foreach (TowerSpawnInstruction instruction in instructions)
            {
                Tower tower = instruction.tower;
                bool available = instruction.available;
                // Buttons are made children of this transform, which is how OnDestroy finds them
                // again with GetComponentsInChildren.
                TowerSpawnButton spawnButton = Object.Instantiate(towerSpawnButton, transform);
                spawnButton.InitializeButton(tower, available);
                spawnButton.buttonTapped += OnButtonTapped;
                spawnButton.draggedOff += OnButtonDraggedOff;
            }
        }

        private void OnButtonTapped(Tower towerData)
        {
            // Any placement already in progress is cancelled before the tapped tower's info is
            // shown.
            if (gameUI.isBuilding)
            {
                gameUI.CancelGhostPlacement();
            }

            gameUI.ShowBuildInfo(towerData);

            if (Globals.appSettings.IsSound) {
                uiSounds.Play();
            }
        }

        private void OnButtonDraggedOff(Tower towerData)
        {
            // Dragging starts only when nothing is being built; an open info panel is closed first
            // through HideInfo, which also sends the TowerInfo tutorial event.
            if (!Singleton<GameUI>.instance.isBuilding)
            {
                if (Singleton<GameUI>.instance.isInfoDisplay)
                {
                    Debug.Log("drag off! " + towerData);
                    buildInfoUI.HideInfo();
                }
                Singleton<GameUI>.instance.SetToDragMode(towerData);
            }
        }

        private void OnDestroy()
        {
            // Detaches both handlers from every child button that Start created.
            TowerSpawnButton[] spawnButtons = GetComponentsInChildren<TowerSpawnButton>();
            foreach (TowerSpawnButton spawnButton in spawnButtons)
            {
                spawnButton.buttonTapped -= OnButtonTapped;
                spawnButton.draggedOff -= OnButtonDraggedOff;
            }
        }


        public void StartWaveButtonPressed(GameObject btn_obj)
        {
            // While paused the press is ignored and the button stays visible.
            if (gameUI.state == GameUI.State.Paused) {
                return;
            }
            if (Globals.gameType == GameType.Game) {
                // Sends the StartGame tutorial event with false, then BuildingCompleted ends the
                // build phase.
                levelManager.TutorialEvent(TutorialDataSet.TutorialEvents.StartGame, false);
                levelManager.BuildingCompleted();
            }
            else {
                tutorialLevelManager.TutorialEvent(TutorialDataSet.TutorialEvents.StartGame, false);
                tutorialLevelManager.BuildingCompleted();
            }

            btn_obj.SetActive(false);
            _countdown.gameObject.SetActive(false);
            Debug.Log("Map1: " + Globals.Map1Unlocked + " Map2: " + Globals.Map2Unlocked + " Map3: " + Globals.Map3Unlocked);
        }

        /// <summary>
        /// Same path as the button but with no pause check and no StartGame event; CountDownScript
        /// calls it when its count reaches zero.
        /// </summary>
        public void StartWaveByCountdown(GameObject btn_obj)
        {
            if (Globals.gameType == GameType.Game) {
                levelManager.BuildingCompleted();
            }
            else {
                tutorialLevelManager.BuildingCompleted();
            }

            btn_obj.SetActive(false);
            _countdown.gameObject.SetActive(false);
        }

        public void AddCurrency(int amount)
        {
            if (Globals.gameType == GameType.Game) {
                levelManager.currency.AddCurrency(amount);
            }
            else {
                tutorialLevelManager.currency.AddCurrency(amount);
            }
        }

        public void SlideBuildMenu()
        {
            // The SlideOut animator bool always mirrors buildSlide; an Animator on this object is
            // needed. Sliding out also hides the tower info panel, without the tutorial event.
            if (buildSlide) {
                buildSlide = false;
                gameObject.GetComponent<Animator>().SetBool("SlideOut", false);
            }
            else {
                buildSlide = true;
                gameObject.GetComponent<Animator>().SetBool("SlideOut", true);
                if (buildInfoUI != null) {
                    Debug.Log("slide menu");
                    buildInfoUI.HideTowerInfo();
                }
            }
        }
    }
}

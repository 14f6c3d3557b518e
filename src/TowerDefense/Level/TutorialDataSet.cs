/*
 * Names the tutorial events that LevelManager.TutorialEvent records with a flag.
 */
namespace TowerDefense.Level
{
    public class TutorialDataSet
    {
        public enum TutorialEvents
        {
            TowerInfo,
            StartGame
        }
    }
}

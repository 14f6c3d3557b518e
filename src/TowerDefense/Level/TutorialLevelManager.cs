namespace TowerDefense.Level
{
    /// <summary>
    /// The level manager of the tutorial
    /// </summary>
    public class TutorialLevelManager : LevelManager
    {
    }
}

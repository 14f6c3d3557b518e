namespace TowerDefense.Level.Data
{
    /// <summary>
    /// Settings of one level
    /// </summary>
    public class LevelItem
    {
        /// <summary>
        /// Seconds before the first wave starts by itself
        /// </summary>
        public int countdownTimer;
    }
}

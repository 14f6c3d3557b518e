namespace TowerDefense.Level
{
    /// <summary>
    /// The money the player has in a level
    /// </summary>
    public class Currency
    {
        public int currentCurrency;

        public void AddCurrency(int increment)
        {
            currentCurrency += increment;
        }
    }
}

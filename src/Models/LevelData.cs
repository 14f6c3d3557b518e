using SQLite;

namespace Models
{
    /// <summary>
    /// Purpose: Table row of a level's score and whether it is unlocked (1) or not (0)
    /// </summary>
    public class LevelData
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int LevelId { get; set; }
        public int Score { get; set; }
        public int Unlock { get; set; }
    }
}

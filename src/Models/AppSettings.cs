using SQLite;

namespace Models
{
    /// <summary>
    /// Purpose: Table row of the player's music and sound settings
    /// </summary>
    public class AppSettings
    {
        [PrimaryKey]
        public int Id { get; set; }
        public bool IsMusic { get; set; }
        public bool IsSound { get; set; }
    }
}

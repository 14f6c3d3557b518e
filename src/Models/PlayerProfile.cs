using SQLite;

namespace Models
{
    /// <summary>
    /// Purpose: Table row of the player's profile; the game keeps one, with Id 1
    /// </summary>
    public class PlayerProfile
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string EmailAddress { get; set; }
        public string UserId { get; set; }
        public string Token { get; set; }
        public string DeviceToken { get; set; }
        public int Coins { get; set; }
        public int Gems { get; set; }
        public int IsGuest { get; set; }
        public int TutorialCheck { get; set; }
    }
}

// Stand-in for the Google sign-in plug-in: the signed-in user it hands to the game. Not the
// plug-in's code; only the members the game reads.
namespace Google
{
    public class GoogleSignInUser
    {
        public string DisplayName { get; set; }
        public string FamilyName { get; set; }
        public string IdToken { get; set; }
        public string Email { get; set; }
        public string UserId { get; set; }
    }
}

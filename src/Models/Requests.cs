/*
 * Request bodies that APIHandler serializes with JsonConvert, so each field name, with its casing,
 * becomes the JSON key the server reads.
 */
namespace Models.CommonResponse
{
    /// <summary>
    /// Purpose: Request bodies sent to the game server
    /// </summary>
    public class UserRequest
    {
        /// <summary>
        /// Every request type that derives from UserRequest sends these two fields to name the
        /// player and its login.
        /// </summary>
        public string UserId;
        public string accessToken;
    }

    public class SubmitGuestRequest : UserRequest
    {
        public string GoogleId;
        public string email;
    }

    /// <summary>
    /// Does not derive from UserRequest, so it sends no UserId or accessToken.
    /// </summary>
    public class SubmitLoginRequest
    {
        public string Email;
        public string GoogleId;
        public string DeviceToken;
        public string token;
        public string deviceType;
    }

    public class ConvertGuestRequest : UserRequest
    {
        public string Email;
        public string GoogleId;
    }

    public class PurchaseRequest : UserRequest
    {
        public int purchaseType;
        public string transactionType;
        public int quantity;
    }

    public class ProgressRequest : UserRequest
    {
    }

    public class RewardRequest : UserRequest
    {
        public string rewardType;
    }

    public class UserScoreRequest : UserRequest
    {
    }
}

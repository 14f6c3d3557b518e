using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Google;
using Models.CommonResponse;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Models;
using Models.Response;


/// <summary>
/// Purpose: This class is used to maintain the Api Calls required from profilr on Menu Scene
/// </summary>
public class ProfileAPI : CustomAPI
{
    #region(creating objects)
    /// <summary>
    /// Both are found in the scene once in Start. The login callback needs a MenuUI to be present.
    /// </summary>
    MenuUI _menuUI;
    PurchaseAPI purchaseHandler;

    #endregion

    #region(Monobehaviour)

    /// <summary>
    /// This function is called when instance of ProfileAPI is created
    /// </summary>
    private void Start()
    {
        Debug.Log("Start Purchase API"); 
        _menuUI = FindObjectOfType<MenuUI>();
        purchaseHandler = FindObjectOfType<PurchaseAPI>();
    }

    #endregion

    #region(API Functions)

    /// <summary>
    /// This function is invoked when user is logged as Google
    /// </summary>
    /// <param name="result">Account Authentication object result</param>
    public void LoginSucessGoogle(Google.GoogleSignInUser result)
    {
        // The names are kept in Globals because SaveDetailsInDB builds the new profile from them
        // once the server replies.
        Globals.firstName = result.DisplayName;
        Globals.lastName = result.FamilyName;
        Debug.Log("Token while sending received: " + !string.IsNullOrEmpty(result.IdToken));

        Debug.Log("Submit Request: ");
        // DeviceToken is read from the current profile, so Globals.profileDetails must be set
        // before this call. deviceType is always "android".
        SubmitLoginRequest apiRequest = new SubmitLoginRequest
        {
            Email = result.Email,
            GoogleId = result.UserId,
            DeviceToken = Globals.profileDetails.DeviceToken,
            token = result.IdToken,
            deviceType = "android"
        };
        Debug.Log("After Submit Request");
        LoginSucess(apiRequest);
    }

    /// <summary>
    /// This function is used to intercat with API on successfull login
    /// </summary>
    /// <param name="user">Login request containing user details</param>
    public void LoginSucess(SubmitLoginRequest user)
    {
        apiHandler.EndPointName = "userlogin";
        Debug.Log("Login request sent");
        
        apiHandler.SendRequest<SubmitLoginRequest, Response>(user, LoginAPIResponse);
    }

    /// <summary>
    /// This function is called as callback to Login on result from the server
    /// </summary>
    /// <param name="status">boolean of the result from the server</param>
    /// <param name="res">Responces object</param>
    /// <param name="message">error messaage from the api if any</param>
    private void LoginAPIResponse(bool status, Response res, string message)
    {
        Debug.Log("Login Response func");
        if (status)
        {
            Debug.Log("Status is true");
            if (res.Status.Equals("success"))
            {
                //Loading Play/Hit Scene
                _menuUI.LoginSucessGoogle();

                // The menu has already been told about the login by this point, so during that
                // call Globals still holds the previous token and profile.
                SaveDetailsInDB(res);
                Debug.Log("Written to DB");
               
            }
            if (res.Message.Contains("already logged-in in another device"))
            {

            }
            else
            {
                Debug.Log(res.Message);
            }
        }
        else
        {
            uiHandlerObject.messageHandler.UpdateMessage(message, true);
        }
    }


    /// <summary>
    /// This function is called to save user Details in Data base on res from launch/login
    /// </summary>
    /// <param name="result">Response object from api with data</param>
    private void SaveDetailsInDB(Response result)
    {
        Debug.Log("Saving In DB");
        Dictionary<string, string> map = result.data;
        // The reply data must contain email, userId and accessToken. A missing key throws
        // KeyNotFoundException.
        string email = map["email"];
        string userId = map["userId"];
        string newAccessToken = map["accessToken"];

        Debug.Log("mail: "+email);
        Debug.Log("userId: " + userId);
        Debug.Log("accessToken received: " + !string.IsNullOrEmpty(newAccessToken));
        Globals.accessToken = newAccessToken; //Setting Globals access Token
        Globals.playerID = userId;

        // The profile row id is always 1. Coins, gems, the tutorial flag and the device token are
        // kept from the stored profile.
        Globals.profileDetails = new PlayerProfile()
        {
            Id = 1,
            FirstName = Globals.firstName,
            LastName = Globals.lastName,
            EmailAddress = email,
            Token = newAccessToken,
            UserId = userId,
            DeviceToken = Globals.profileDetails.DeviceToken,
            Coins = Globals.profileDetails.Coins,
            Gems = Globals.profileDetails.Gems,
            UserName = "SampleUser",
            IsGuest = 0,
            TutorialCheck = Globals.profileDetails.TutorialCheck,

        };
        Debug.Log(Globals.profileDetails.FirstName);
        dbHandler.UpdateTable<PlayerProfile>(Globals.profileDetails);
        // Each local write here is followed by an explicit Commit.
        dbHandler.dataServiceHandler.connection.Commit();
    }
    #endregion
}

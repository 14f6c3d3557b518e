using Google;
using Models.CommonResponse;
using Models.Response;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Purpose: This class is used to maintain the Api end for Login and Register for Play games/google Login/Register
/// </summary>
public class PlayGamesAPI : RegisterAPI
{


    /// <summary>
    ///  This function is called when instance of PlayGamesAPI is created
    /// </summary>
    private void Start()
    {
        
    }

    /// <summary>
    /// This function is called user apiRequest silent login and Play Games login or registration
    /// </summary>
    /// <param name="user">SubmitLoginRequest instance containing user details</param>
    public void PlayServiceLogin(SubmitLoginRequest user)
    {
        // The endpoint name is set on the shared handler before each send. The reply callbacks are
        // inherited from RegisterAPI.
        apiHandler.EndPointName = "playServiceLogin";
        Debug.Log("Login request sent");
        apiHandler.SendRequest<SubmitLoginRequest, Response>(user, PlayLoginResponse);
    }

    /// <summary>
    /// This function is called when user converts from guest to play games
    /// </summary>
    /// <param name="user">ConvertGuestRequest  instance containng user details required in login</param>
    public void ConvertHit(ConvertGuestRequest user)
    {
        // Conversion replies go to PlayConvertResponse, which records the player as PlayGames.
        apiHandler.EndPointName = "convertGoogle";
        Debug.Log("Login request sent");
        apiHandler.SendRequest<ConvertGuestRequest, Response>(user, PlayConvertResponse);
    }

    /// <summary>
    /// This fucntioncalled when silent login is done for play games
    /// </summary>
    /// <param name="user">SubmitLoginRequest  instance containng user details required in login</param>
    public void PlayGamesSilentLogin(SubmitLoginRequest user)
    {
        // Silent login uses its own endpoint. Its reply goes to SilentPlayLoginResponse, which
        // hands off to the splash handler.
        apiHandler.EndPointName = "playSilentLogin";
        Debug.Log("Login request sent");
        apiHandler.SendRequest<SubmitLoginRequest, Response>(user, SilentPlayLoginResponse);
    }

}

using UnityEngine;
using UnityEngine.UI;
using Google;
using Models;
using Models.CommonResponse;
using Models.Response;

/// <summary>
/// Purpose: This class is used to maintain the Api end for Login and Register for all type of users
/// </summary>
public class RegisterAPI : CustomAPI
{

    /// <summary>
    /// This function is called when instance of RegisterAPI is created
    /// </summary>
    private void Start()
    {

    }

    /// <summary>
    /// This function is callback for a Silent Login of Google
    /// </summary>
    /// <param name="status">Status of API call</param>
    /// <param name="res">Response object containing result</param>
    /// <param name="message">Error message in case of failure</param>
    public void SilentLoginResponse(bool status, Response res, string message)
    {
        // The Google and Play Games silent callbacks differ only in the player type recorded
        // before calling splashHandler.PlaySilentLogin.
        if (status && res.Status.Equals("success"))
        {
            Globals.playerType = Globals.PlayerType.Google;
            splashHandler.PlaySilentLogin(res, Globals.playerType);
        }
    }

    /// <summary>
    /// This is callback function for a Silent Login for Play Games
    /// </summary>
    /// <param name="status">Status of API call</param>
    /// <param name="res">Response object containing result</param>
    /// <param name="message">Error message in case of failure</param>
    public void SilentPlayLoginResponse(bool status, Response res, string message)
    {
        if (status && res.Status.Equals("success"))
        {
            Debug.Log("Silent Login SUccess");
            Globals.playerType = Globals.PlayerType.PlayGames;
            splashHandler.PlaySilentLogin(res, Globals.playerType);
        }
    }

    /// <summary>
    /// This is callback function for a Login for google
    /// </summary>
    /// <param name="status">Status of API call</param>
    /// <param name="res">Response object containing result</param>
    /// <param name="message">Error message in case of failure</param>
    public void LoginResponse(bool status, Response res, string message)
    {
        Debug.Log("Status: "+status);
        if (status && res.Status.Equals("success"))
        {
            Debug.Log("Response is scessful");
            // uiHandlerObject may not be set when this callback arrives. It is then looked up
            // once as a GameHandler and kept. If the scene has no GameHandler, the call below
            // throws.
            if(uiHandlerObject == null)
            {
                Debug.Log("Game handler is null");
                uiHandlerObject = FindObjectOfType<GameHandler>();
            }
            // playerType is set before the handler call, so the handler sees the new login type in
            // Globals.
            Globals.playerType = Globals.PlayerType.Google;
            uiHandlerObject.GoogleRegisterSuceess(res, Globals.playerType);
        }
    }

    /// <summary>
    /// This is callback function for a Login for Play games
    /// </summary>
    /// <param name="status">Status of API call</param>
    /// <param name="res">Response object containing result</param>
    /// <param name="message">Error message in case of failure</param>
    public void PlayLoginResponse(bool status, Response res, string message)
    {
        Debug.Log("Status: " + status);
        if (status && res.Status.Equals("success"))
        {
            Debug.Log("Response is scessful");
            // Same lazy lookup as in LoginResponse. The only difference is that PlayGames is
            // recorded.
            if (uiHandlerObject == null)
            {
                Debug.Log("Game handler is null");
                uiHandlerObject = FindObjectOfType<GameHandler>();
            }
            Globals.playerType = Globals.PlayerType.PlayGames;
            uiHandlerObject.GoogleRegisterSuceess(res, Globals.playerType);
        }
    }

    /// <summary>
    /// This is callback function for a conversion of guest to google
    /// </summary>
    /// <param name="status">Status of API call</param>
    /// <param name="res">Response object containing result</param>
    /// <param name="message">Error message in case of failure</param>
    public void ConvertResponse(bool status, Response res, string message)
    {
        if (status)
        {
            // The message check below runs whether or not the status was "success". It only logs
            // messages other than the another-device one.
            if (res.Status.Equals("success"))
            {
                Globals.playerType = Globals.PlayerType.Google;
                uiHandlerObject.ConvertResponse(res, Globals.playerType);
            }
            // This is a substring match on the server text, so that wording has to stay the same
            // for the message to go unlogged.
            if(res.Message.Contains("already logged-in in another device"))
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
    /// This is callback function for a conversion of guest to Play games
    /// </summary>
    /// <param name="status">Status of API call</param>
    /// <param name="res">Response object containing result</param>
    /// <param name="message">Error message in case of failure</param>
    public void PlayConvertResponse(bool status, Response res, string message)
    {
        if (status)
        {
            // Same flow as ConvertResponse, but the converted account is recorded as PlayGames.
            if (res.Status.Equals("success"))
            {
                Globals.playerType = Globals.PlayerType.PlayGames;
                uiHandlerObject.ConvertResponse(res, Globals.playerType);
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
}

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Models.CommonResponse;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Models;
using Models.Response;

/// <summary>
/// Purpose: This class is used to maintain the Api end for Guest REsponses
/// </summary>
public class GuestAPI : RegisterAPI
{

    /// <summary>
    /// This function is called when instance of GuestAPI is created
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// This function is called when guest is login in for secound instance in a session
    /// </summary>
    public void RegisterGuest()
    {
        // Unlike LoginGuest and SilentLoginGuest, this sends user id "0" and a fixed email with no
        // access token, so no stored identity goes with the request.
        SubmitGuestRequest apiRequest = new SubmitGuestRequest();
        apiRequest.GoogleId = "0";
        apiRequest.email = "Guest@studio.example";
        apiRequest.UserId = "0";
        apiHandler.EndPointName = "guestLogin";
        Debug.Log("Login request sent");
        // All three guest calls use the "guestLogin" endpoint. Only the request fields and the
        // callback differ.
        apiHandler.SendRequest<SubmitGuestRequest,Response>(apiRequest, GuestResponse);
    }

    /// <summary>
    /// This functio is called when guest Login silently at haoome screen after a session
    /// </summary>
    public void SilentLoginGuest()
    {
        Debug.Log("Player Id: "+Globals.playerID);
        // Globals.profileDetails must already be loaded here, because the email is read from it.
        SubmitGuestRequest apiRequest = new SubmitGuestRequest();
        apiRequest.GoogleId = "0";
        apiRequest.email = Globals.profileDetails.EmailAddress;
        apiRequest.UserId = Globals.playerID;
        apiRequest.accessToken = Globals.accessToken;
        apiHandler.EndPointName = "guestLogin";
        Debug.Log("Silent Guest Request Sent");
        apiHandler.SendRequest<SubmitGuestRequest, Response>(apiRequest, SilentGuestResponse);
    }

    /// <summary>
    /// This functio is called when guest login
    /// </summary>
    public void LoginGuest()
    {
        SubmitGuestRequest apiRequest = new SubmitGuestRequest();
        apiRequest.GoogleId = "0";
        apiRequest.email = Globals.profileDetails.EmailAddress;
        apiRequest.accessToken = Globals.accessToken;
        apiRequest.UserId = Globals.playerID;
        apiHandler.EndPointName = "guestLogin";
        Debug.Log("Login request sent");
        apiHandler.SendRequest<SubmitGuestRequest, Response>(apiRequest, GuestResponse);
    }

    /// <summary>
    /// Callback that is envoke after Register or Guest Login
    /// </summary>
    /// <param name="status">API Call status</param>
    /// <param name="res">Response object after api call</param>
    /// <param name="message">Error message in case of error</param>
    private void GuestResponse(bool status, Response res, string message)
    {
        Debug.Log("message: " + message + " Response: " + res + "Status: " + status);
        // This acts only when the call succeeded and the server status is exactly "success". res
        // is read only after status is true, and any other outcome is logged and dropped.
        if (status && res.Status.Equals("success"))
        {
            Globals.playerType = Globals.PlayerType.Guest;
            uiHandlerObject.GuestSuccess(res, Globals.playerType);
        }
    }

    /// <summary>
    /// API Silent login callback
    /// </summary>
    /// <param name="status">status of API call</param>
    /// <param name="res">Respone object</param>
    /// <param name="message">Error message in case of error</param>
    private void SilentGuestResponse(bool status, Response res, string message)
    {
        Debug.Log("message: " + message + " Response: " + res + "Status: " + status);
        if (status && res.Status.Equals("success"))
        {
            Globals.playerType = Globals.PlayerType.Guest;
            // A silent login reports to the splash handler, while an interactive login reports to
            // the UI handler.
            splashHandler.GuestSilentLoginSuceess(res, Globals.playerType);
        }
    }
}

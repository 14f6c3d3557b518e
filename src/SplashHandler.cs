using Models.Response;
using UnityEngine;

/// <summary>
/// Purpose: Splash handler that the silent logins report to; it keeps the player's identity and moves on to the menu
/// </summary>
public class SplashHandler : MonoBehaviour
{
    public GameObject splashPanel;
    public GameObject menuPanel;

    public void GuestSilentLoginSuceess(Response res, Globals.PlayerType playerType)
    {
        LoggedIn(res, playerType);
    }

    public void PlaySilentLogin(Response res, Globals.PlayerType playerType)
    {
        LoggedIn(res, playerType);
    }

    private void LoggedIn(Response res, Globals.PlayerType playerType)
    {
        FindObjectOfType<DBHandler>().SaveLogin(res, playerType);
        splashPanel.SetActive(false);
        menuPanel.SetActive(true);
    }
}

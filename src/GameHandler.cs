using Models.Response;
using UnityEngine;

/// <summary>
/// Purpose: Menu handler that the logins report to; it keeps the player's identity and opens the play panel
/// </summary>
public class GameHandler : MonoBehaviour
{
    public MessageHandler messageHandler;
    public GameObject playPanel;

    public void GuestSuccess(Response res, Globals.PlayerType playerType)
    {
        LoggedIn(res, playerType);
    }

    public void GoogleRegisterSuceess(Response res, Globals.PlayerType playerType)
    {
        LoggedIn(res, playerType);
    }

    public void ConvertResponse(Response res, Globals.PlayerType playerType)
    {
        LoggedIn(res, playerType);
    }

    private void LoggedIn(Response res, Globals.PlayerType playerType)
    {
        FindObjectOfType<DBHandler>().SaveLogin(res, playerType);
        playPanel.SetActive(true);
    }
}

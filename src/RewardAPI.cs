using Google;
using Models;
using Models.CommonResponse;
using Models.Response;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Purpose: This class is used to maintain the Api Calls required to get Reward on hit rewarded video
/// </summary>
public class RewardAPI : CustomAPI
{
    #region(Creating obeject varaible)

    protected string purchaseType;
    /// <summary>
    /// gmH is used outside the game. messageHandler is used in-game and may be left unset.
    /// </summary>
    public GemsHandler gmH;
    public MessageHandler messageHandler;


    #endregion

    #region(Monobehaviour)

    /// <summary>
    /// This function is called when instance of RewardAPI is created
    /// </summary>
    private void Start()
    {

    }

    #endregion

    #region(API Functions)

    #region(Public Api Calls)

    /// <summary>
    /// This function is used to Print the Reward Gems on rewarded video watched on game over
    /// </summary>
    /// <param name="type">type enm for Screen Gamover/Shop</param>
    public void HitReward(string type)
    {
        Debug.Log("Power Up " + type);
        purchaseType = type;
        RewardRequest apiRequest = new RewardRequest
        {
            UserId = Globals.playerID,
            accessToken = Globals.accessToken,
            rewardType = type
        };
        apiHandler.EndPointName = "rewardGems";

        Debug.Log("Time scale:  "+Time.timeScale);
        Debug.Log("Active Panel: " + Globals.activePanel);
        Debug.Log("Req: " + apiRequest);
        // A paused game (time scale 0) is resumed before the request is sent. Nothing here pauses
        // it again.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        apiHandler.SendRequest<RewardRequest, Response>(apiRequest, RewardResponse);
    }

    /// <summary>
    /// THis is callback to the API after revard api is called
    /// </summary>
    /// <param name="status">Status of API result</param>
    /// <param name="res">Obejct result from  API</param>
    /// <param name="message">Error meessage incase of failure</param>
    private void RewardResponse(bool status, Response res, string message)
    {
        Debug.Log("Reward API response!");
        Debug.Log("Reward Status: "+status);
        if (status)
        {
            Debug.Log("Reward Res Status: "+res.Status);
            if (res.Status.Equals("success"))
            {
                
                Debug.Log(res.data);
                Debug.Log(res.data["updatedGems"]);
                // updatedGems replaces the local balance, and gemsRewarded is used only in the
                // message. With "150" and "20", the balance becomes 150 and the message says 20.
                Globals.profileDetails.Gems = int.Parse(res.data["updatedGems"]);
                int goldEarned = int.Parse(res.data["gemsRewarded"]);
                // The profile is saved before any UI step, so the new balance is stored even if a
                // handler below is missing.
                UpdateProfileDB();
                string mes = "You have been rewarded " + goldEarned + " Gems.";
                // Outside the game, the menu message and gem label are updated. In-game, only the
                // message is shown and the label is left as it was.
                if (Globals.activePanel != Globals.ActivePanel.InGame)
                {
                    uiHandlerObject.messageHandler.UpdateMessage(mes, true);
                    gmH.gemInfo.text = Globals.profileDetails.Gems + "";
                }
                else
                {
                    if (messageHandler != null)
                    {
                        messageHandler.UpdateMessage(mes, true);
                    }
                    else
                    {
                        Debug.Log("could not find message handler!");
                    }
                }
            }
            else
            {
                Debug.Log("Something else happened");
            }
        }
        else
        {
            Debug.Log("Not allowed to be here== apiresponse ==");
        }
    }

    /// <summary>
    /// This function is used to updte the Reward in local DB
    /// </summary>
    private void UpdateProfileDB()
    {
        dbHandler.UpdateTable<PlayerProfile>(Globals.profileDetails);
        dbHandler.dataServiceHandler.connection.Commit();
    }

    #endregion


    #region(Utility)



    #endregion

    #endregion
}

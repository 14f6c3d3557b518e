/*
 * Fetches the player's level scores from the server and writes them into the local LevelData table
 * and Globals.levelDetailsList. getUserScores sends a request built from Globals.playerID and
 * Globals.accessToken, and the private callback checks both the call status and the response
 * status. On success it passes the response to the public ScoreResponse overload, which updates
 * each returned level row and rebuilds the in-memory list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Models.CommonResponse;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Models;
using Models.Response;

/// <summary>
/// Purpose: This class is used to maintain the Api Calls required from profilr on Menu Scene
/// </summary>
public class ScoreAPI : CustomAPI
{
    #region(Monobehaviour)

    /// <summary>
    /// This function is called when instance of ScoreAPI is created
    /// </summary>
    private void Start()
    {
        
    }
    #endregion

    #region(API Functions)


    public void getUserScores()
    {
        Debug.Log("Get user Score");

        UserScoreRequest apiRequest = new UserScoreRequest
        {
            UserId = Globals.playerID,
            accessToken = Globals.accessToken
        };

        // The endpoint name is set on the shared apiHandler just before sending, so it applies to
        // this request.
        apiHandler.EndPointName = "getUserScore";
        Debug.Log("User Score request sent");

        apiHandler.SendRequest<UserScoreRequest, ScoreResponse>(apiRequest, ScoreResponse);
    }

    private void ScoreResponse(bool status, ScoreResponse res, string message)
    {
        Debug.Log("Score Response");
        if (status)
        {

            Debug.Log("Status: " + status);
            Debug.Log("res status: " + res.Status);
            if (res.Status.Equals("success"))
            {
                // This one-argument call resolves to the public overload, not back to this
                // callback.
                ScoreResponse(res);
            }
            else if (res.Status.Equals("failure"))
            {
                Debug.Log("Eror Message: " + res.Message);
            }
        }
    }

    public void ScoreResponse(ScoreResponse res)
    {
        Debug.Log("Writing Score Data");

        List<LevelData> dbList = dbHandler.ReadTable<LevelData>().ToList();

        // Cleared first, so after this runs the list holds only the levels named in the response.
        Globals.levelDetailsList.Clear();

        foreach (ScoreList item in res.data)
        {
            Debug.Log("Level Id: " + item.levelId);
            // Server level ids start at 1 and dbList at 0, so levelId 3 reads dbList[2]; this
            // needs the table rows in level order.
            LevelData temp = dbList[item.levelId-1];  
            Debug.Log("Level Id: "+temp.LevelId + " Score: "+ temp.Score);
            // Any level the server returns a score for is marked unlocked.
            temp.Unlock = 1;
            temp.Score = item.score;
            dbHandler.dataServiceHandler.connection.BeginTransaction();
            dbHandler.dataServiceHandler.connection.Update(temp);
            dbHandler.dataServiceHandler.connection.Commit();
            UpdateLevelDetails(temp);
        }
    }

    private void UpdateLevelDetails(LevelData item)
    {
        Debug.Log("Item: "+ item.Score+" Unlock: "+ item.Unlock +"Level Id: "+item.LevelId);
        // Keyed by the row's Id rather than its LevelId.
        Globals.levelDetailsList.Add(item.Id, item);
    }


    #endregion
}

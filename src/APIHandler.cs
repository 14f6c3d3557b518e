using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Purpose: Sends the API classes' requests to the game server as JSON and hands the replies back
/// </summary>
public class APIHandler : MonoBehaviour
{
    /// <summary>
    /// The server's address, ending in '/', set in the Inspector; EndPointName is added to it.
    /// </summary>
    public string baseUrl;
    public string EndPointName;

    /// <summary>
    /// Posts the request to EndPointName. The callback gets (true, reply, null) when the call succeeds, else (false, default, error).
    /// </summary>
    public void SendRequest<TReq, TRes>(TReq request, Action<bool, TRes, string> callback)
    {
        StartCoroutine(Post(baseUrl + EndPointName, JsonConvert.SerializeObject(request), callback));
    }

    private IEnumerator Post<TRes>(string url, string body, Action<bool, TRes, string> callback)
    {
        using (UnityWebRequest www = UnityWebRequest.Post(url, body, "application/json"))
        {
            yield return www.SendWebRequest();
            if (www.result == UnityWebRequest.Result.Success)
            {
                callback(true, JsonConvert.DeserializeObject<TRes>(www.downloadHandler.text), null);
            }
            else
            {
                callback(false, default(TRes), www.error);
            }
        }
    }
}

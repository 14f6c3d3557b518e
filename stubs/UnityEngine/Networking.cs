// Stand-in for the Unity engine's web requests: real HTTP through System.Net.Http. The request
// completes inside SendWebRequest, so a coroutine that yields it resumes on the next frame.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        static readonly HttpClient client = new HttpClient();
        string url, body, contentType;

        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string uri, string postData, string contentType) =>
            new UnityWebRequest { url = uri, body = postData, contentType = contentType };

        public AsyncOperation SendWebRequest()
        {
            try
            {
                HttpResponseMessage response = client.PostAsync(url, new StringContent(body, Encoding.UTF8, contentType)).GetAwaiter().GetResult();
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (HttpRequestException e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return new AsyncOperation();
        }

        /// <summary>
        /// Dispose does nothing in this stub; Unity's frees the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}

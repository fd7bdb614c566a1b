// Stand-in for the Unity engine: web requests over HttpClient, off the frame loop. The scripts'
// hosts can't be reached, so GAME_SERVER (default http://127.0.0.1:5080) replaces the scheme and
// host of every request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
        internal string contentType;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>The HTTP status; 0 when nothing answers.</summary>
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Post(string url, WWWForm form)
        {
            var request = new UnityWebRequest(url, "POST") { downloadHandler = new DownloadHandlerBuffer() };
            request.uploadHandler = new UploadHandlerRaw(new FormUrlEncodedContent(form.fields).ReadAsByteArrayAsync().Result)
                { contentType = "application/x-www-form-urlencoded" };
            return request;
        }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            var message = new HttpRequestMessage(new HttpMethod(method),
                (string.IsNullOrEmpty(server) ? "http://127.0.0.1:5080" : server).TrimEnd('/') + new Uri(url).PathAndQuery);
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data);
                string type = headers.TryGetValue("Content-Type", out string t) ? t : uploadHandler.contentType;
                if (type != null) message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
            }
            foreach (var h in headers)
                if (h.Key != "Content-Type") message.Headers.TryAddWithoutValidation(h.Key, h.Value);
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage reply = await client.SendAsync(message);
                    string body = await reply.Content.ReadAsStringAsync();
                    if (downloadHandler != null) downloadHandler.text = body;
                    responseCode = (long)reply.StatusCode;
                }
                catch (Exception)
                {
                    responseCode = 0;
                }
                // isDone, responseCode and the downloaded text are set on a thread-pool thread, so
                // they can change in the middle of a frame, whereas Unity updates a request's
                // state on the main thread.
                op.isDone = true;
            });
            return op;
        }

        public void Dispose() { }
    }
}

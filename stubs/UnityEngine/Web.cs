// Stand-in for the Unity engine (UnityEngine, UnityEngine.Networking): WWW, WWWForm and UnityWebRequest doing real HTTP with HttpClient, finished in a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // One HTTP request (or file:// read) run in the background; its result shows at the start of a later frame.
    internal sealed class HttpJob
    {
        /// <summary>
        /// Requests time out after 30 seconds in this stub, unlike Unity's UnityWebRequest, whose
        /// default timeout of 0 means it never times out.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<HttpJob> running = new List<HttpJob>();
        static HttpJob() { Engine.BeforeFrame += Poll; }

        readonly Task<(byte[] body, string error, long code)> task;
        public bool done;
        public byte[] body = new byte[0];
        public string error;
        public long code;
        public bool networkError;

        public HttpJob(string url, byte[] post, Dictionary<string, string> headers)
        {
            task = Run(url, post, headers);
            lock (running) running.Add(this);
        }
        static async Task<(byte[], string, long)> Run(string url, byte[] post, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7).TrimStart('/'));
                    if (!Path.IsPathRooted(path) && File.Exists("/" + path)) path = "/" + path;
                    return File.Exists(path) ? (await File.ReadAllBytesAsync(path), null, 200) : (new byte[0], "Cannot open file " + path, 0);
                }
                var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (post != null)
                {
                    req.Content = new ByteArrayContent(post);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", headers != null && headers.TryGetValue("Content-Type", out string ct) ? ct : "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers.Where(h => h.Key != "Content-Type")) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using HttpResponseMessage resp = await client.SendAsync(req);
                byte[] data = await resp.Content.ReadAsByteArrayAsync();
                int code = (int)resp.StatusCode;
                return (data, code >= 400 ? code + " " + resp.ReasonPhrase : null, code);
            }
            catch (Exception e) { return (null, e.GetBaseException().Message, 0); }
        }
        static void Poll()
        {
            lock (running)
                foreach (HttpJob j in running.ToArray())
                    if (j.task.IsCompleted)
                    {
                        var r = j.task.Result;
                        j.networkError = r.body == null;
                        j.body = r.body ?? new byte[0];
                        j.error = r.error;
                        j.code = r.code;
                        j.done = true;
                        running.Remove(j);
                    }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpJob job;
        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            job = new HttpJob(url, postData, headers);
        }
        public string url { get; }
        public bool isDone => job.done;
        /// <summary>
        /// Progress jumps from 0 to 1 when the request finishes in this stub, unlike Unity, which
        /// reports fractional progress while the download runs.
        /// </summary>
        public float progress => job.done ? 1 : 0;
        public string error => job.error;
        public byte[] bytes => job.body;
        public string text => Encoding.UTF8.GetString(job.body);
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(job.body); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(job.body);
        public override bool keepWaiting => !job.done;
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly byte[] post;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        HttpJob job;
        UnityWebRequest(string url, byte[] post) { this.url = url; this.post = post; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData.data);
        public string url { get; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public void SetRequestHeader(string name, string value) => headers[name] = value;
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            job = new HttpJob(url, post, headers);
            downloadHandler.job = job;
            return new UnityWebRequestAsyncOperation(job);
        }
        public bool isDone => job != null && job.done;
        public string error => job?.error;
        public bool isNetworkError => job != null && job.done && job.networkError;
        public bool isHttpError => job != null && job.done && job.code >= 400;
        public long responseCode => job?.code ?? 0;
        /// <summary>
        /// Empty in this stub, unlike Unity, where Dispose tells the request it is no longer used
        /// so that it releases its resources.
        /// </summary>
        public void Dispose() { }
    }

    public class DownloadHandler
    {
        internal HttpJob job;
        public byte[] data => job?.body;
        public string text => job == null ? null : Encoding.UTF8.GetString(job.body);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(HttpJob job) { doneCheck = () => job.done; }
    }
}

// Stand-in for the Unity engine: UnityWebRequest and its handlers (file:// from disk, http:// through HttpClient, finishing across frames) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Builds a real form body: url-encoded fields, or multipart/form-data once binary data is added.
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        bool multipart;
        readonly string boundary = "----UnityFormBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        { multipart = true; fields.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream")); }
        // As in the engine, a fresh dictionary each call: writing into it changes nothing.
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" };
        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                if (!multipart)
                {
                    for (int i = 0; i < fields.Count; i++) W((i > 0 ? "&" : "") + Uri.EscapeDataString(fields[i].name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(fields[i].data)));
                    return ms.ToArray();
                }
                foreach (var f in fields)
                {
                    W("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    if (f.file != null) W("; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime);
                    else W("\r\nContent-Type: text/plain; charset=\"utf-8\"");
                    W("\r\n\r\n"); ms.Write(f.data, 0, f.data.Length); W("\r\n");
                }
                W("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        byte[] _data;
        public bool isDone { get; internal set; }
        public byte[] data => _data;
        public string text => _data == null ? null : TextAsset.Utf8(_data);
        internal virtual void Complete(byte[] bytes, bool ok) { _data = bytes; isDone = true; }
        public virtual void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        /// <summary>
        /// The url, version and crc arguments are ignored, so nothing is cached and no CRC is
        /// checked; Unity verifies a nonzero CRC and caches by version.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) { }
        public AssetBundle assetBundle { get; private set; }
        internal override void Complete(byte[] bytes, bool ok) { base.Complete(bytes, ok); if (ok && bytes != null) assetBundle = AssetBundle.LoadFromMemory(bytes); }
    }
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored here; in Unity it decides whether the texture's pixels stay
        /// readable from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get; private set; }
        internal override void Complete(byte[] bytes, bool ok)
        {
            base.Complete(bytes, ok);
            if (ok && bytes != null) { var t = new Texture2D(2, 2); t.LoadImage(bytes); texture = t; }
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbHEAD = "HEAD";
        static readonly HttpClient http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> responseHeaders;
        Task<(long code, byte[] data, string error, bool net, Dictionary<string, string> headers)> job;
        CancellationTokenSource cts;
        UnityWebRequestAsyncOperation op;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method) { this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(form.data) { contentType = form.headers["Content-Type"] });
            return r;
        }
        public static UnityWebRequest Post(string uri, string postData) =>
            new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" });
        public static UnityWebRequest Put(string uri, byte[] body) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(body));
        public static UnityWebRequest Put(string uri, string body) => Put(uri, Encoding.UTF8.GetBytes(body ?? ""));

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public long responseCode { get; private set; }
        /// <summary>
        /// Gives only -1 before sending, 0 while running and 1 when done, and downloadedBytes is
        /// set only at the end; in Unity both report the transfer's progress as it goes.
        /// </summary>
        public float downloadProgress => isDone ? 1 : job == null ? -1 : 0;
        public ulong downloadedBytes { get; private set; }

        // Starts the transfer on a worker; the request completes on a later frame of the loop, never inside this call.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call hands back the same operation, whereas Unity throws because the
            // request has already been sent.
            if (op != null) return op;
            cts = new CancellationTokenSource();
            // The url, method and headers are read at this point, so later changes to them have no
            // effect; Unity throws when they are changed on a request that has been sent.
            string u = url, m = method; var body = uploadHandler?.data; var ctype = uploadHandler?.contentType; var hdrs = new Dictionary<string, string>(requestHeaders); var tok = cts.Token;
            job = Task.Run(() => Fetch(u, m, body, ctype, hdrs, tok));
            op = new UnityWebRequestAsyncOperation();
            op.Begin(() => job.IsCompleted);
            op.onFinish = Finish;
            return op;
        }
        void Finish()
        {
            var r = job.Result;
            responseCode = r.code; responseHeaders = r.headers; isNetworkError = r.net;
            error = aborted ? "Request aborted" : r.error;
            downloadedBytes = (ulong)(r.data?.Length ?? 0);
            downloadHandler?.Complete(r.data, error == null);
            isDone = true;
        }

        static async Task<(long, byte[], string, bool, Dictionary<string, string>)> Fetch(string url, string method, byte[] body, string ctype, Dictionary<string, string> hdrs, CancellationToken tok)
        {
            try
            {
                if (string.IsNullOrEmpty(url)) return (0, null, "Cannot resolve destination host", true, null);
                // A file in an Android package, "jar:file://<package>!/<entry>": here the package is a folder, unpacked.
                int jar = url.StartsWith("jar:file:", StringComparison.OrdinalIgnoreCase) ? url.IndexOf("!/", StringComparison.Ordinal) : -1;
                if (jar > 0) url = url.Substring(4, jar - 4) + url.Substring(jar + 1);
                bool isFile = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || (!url.Contains("://") && Path.IsPathRooted(url));
                if (isFile)
                {
                    string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(5)) : url;
                    while (path.StartsWith("//")) path = path.Substring(1);
                    if (!File.Exists(path)) return (0, null, "Cannot connect to destination host", true, null);
                    var bytes = await File.ReadAllBytesAsync(path, tok);
                    return (200, method == kHttpVerbHEAD ? null : bytes, null, false, new Dictionary<string, string> { ["Content-Length"] = bytes.Length.ToString() });
                }
                using var msg = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null) { msg.Content = new ByteArrayContent(body); if (ctype != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", ctype); }
                foreach (var kv in hdrs)
                    if (!msg.Headers.TryAddWithoutValidation(kv.Key, kv.Value)) { msg.Content ??= new ByteArrayContent(new byte[0]); msg.Content.Headers.Remove(kv.Key); msg.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value); }
                using var resp = await http.SendAsync(msg, tok);
                var data = await resp.Content.ReadAsByteArrayAsync(tok);
                var rh = new Dictionary<string, string>();
                foreach (var h in resp.Headers) rh[h.Key] = string.Join(", ", h.Value);
                foreach (var h in resp.Content.Headers) rh[h.Key] = string.Join(", ", h.Value);
                var code = (long)resp.StatusCode;
                return (code, data, code >= 400 ? "HTTP/1.1 " + code + " " + resp.ReasonPhrase : null, false, rh);
            }
            catch (OperationCanceledException) { return (0, null, "Request timeout", true, null); }
            catch (HttpRequestException e) { return (0, null, e.InnerException is System.Net.Sockets.SocketException ? "Cannot connect to destination host" : e.Message, true, null); }
            catch (Exception e) { return (0, null, e.Message, true, null); }
        }

        bool aborted;
        public void Abort() { if (job != null && !isDone) { aborted = true; cts?.Cancel(); } }
        public void Dispose()
        {
            cts?.Cancel();
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }
    }
}

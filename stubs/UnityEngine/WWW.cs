// Stand-in for the Unity engine (UnityEngine): WWW. http(s) goes through HttpClient, unless the environment
// variable GAME_WEB_DIR names a folder: then "http(s)://host/path" is read from "<folder>/host/path". Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task<(byte[] body, string error, Dictionary<string, string> headers)> task;
        Texture2D tex;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            string dir = Environment.GetEnvironmentVariable("GAME_WEB_DIR");
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
            {
                if (!string.IsNullOrEmpty(dir)) task = Task.FromResult(ReadLocal(Path.Combine(dir, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/')))));
                else task = Fetch(uri, postData, headers);
            }
            // Unity reads "file:////abs/path" (file:/// + an absolute path) as a local file, not a share.
            else if (uri != null && uri.IsFile) task = Task.FromResult(ReadLocal(uri.IsUnc ? "/" + Uri.UnescapeDataString(url.Substring(5)).TrimStart('/') : uri.LocalPath));
            else task = Task.FromResult<(byte[], string, Dictionary<string, string>)>((new byte[0], "Malformed URL", new Dictionary<string, string>()));
        }

        static (byte[], string, Dictionary<string, string>) ReadLocal(string path)
        {
            if (File.Exists(path)) return (File.ReadAllBytes(path), null, new Dictionary<string, string> { { "STATUS", "HTTP/1.1 200 OK" } });
            return (new byte[0], "404 Not Found", new Dictionary<string, string> { { "STATUS", "HTTP/1.1 404 Not Found" } });
        }

        static async Task<(byte[], string, Dictionary<string, string>)> Fetch(Uri uri, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                // A Content-Type in headers is dropped here, so a post always goes as
                // application/x-www-form-urlencoded; Unity's WWW sends the Content-Type it is
                // given.
                if (headers != null) foreach (var h in headers) if (h.Key != "Content-Type") req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var hs = resp.Headers.Concat(resp.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(", ", h.Value));
                    hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    return (body, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase, hs);
                }
            }
            catch (Exception e) { return (new byte[0], (e.InnerException ?? e).Message, new Dictionary<string, string>()); }
        }

        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? task.Result.error : null;
        public byte[] bytes => isDone ? task.Result.body : new byte[0];
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Texture2D texture { get { if (tex == null && isDone) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); } return tex ?? new Texture2D(2, 2); } }
        public void Dispose() { }
    }
}

// Stand-in for the Unity engine (not the engine): WWW (an HTTP or file request run in the background; a yield
// instruction that waits until it is done) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Unity's WWW has no time limit by default; this stub gives up after 30 seconds and
        /// reports "Request timeout".
        /// </summary>
        static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        int m_DoneFrame;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public string url { get; }
        
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(postData, headers));
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                    else m_Error = "Couldn't open file " + path;
                    return;
                }
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    string type = headers != null && headers.TryGetValue("Content-Type", out var ct) ? ct : "application/x-www-form-urlencoded";
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                if (headers != null)
                    foreach (var h in headers.Where(h => h.Key != "Content-Type")) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (var resp = await Http.SendAsync(req, m_Cancel.Token))
                {
                    m_Bytes = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (TaskCanceledException) { m_Error = m_Cancel.IsCancellationRequested ? "Request aborted" : "Request timeout"; }
            catch (Exception e) { m_Error = e.InnerException?.Message ?? e.Message; }
            finally { m_DoneFrame = Time.frameCount; m_Done = true; }
        }

        // As in Unity, a finished request is seen done from the next frame on, never inside the call that started it.
        public bool isDone => m_Done && Time.frameCount > m_DoneFrame;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        /// <summary>
        /// Unity takes the charset from the response's Content-Type and falls back to UTF-8; this
        /// stub always decodes as UTF-8.
        /// </summary>
        public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";
        public override bool keepWaiting => !isDone;
        public void Dispose() { if (!m_Done) m_Cancel.Cancel(); }

        /// <summary>URL-escapes as Unity does (a space becomes '+').</summary>
        public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
    }

    /// <summary>
    /// Unlike Unity's WWWForm, this stub has no AddField, so the form's data is always empty.
    /// </summary>
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
    }
}

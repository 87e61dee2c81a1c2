// Stand-in for Unity's WWW and WWWForm: a real HTTP request through System.Net.Http (POST with the form's
// fields, GET without), sent through the proxy named by the WWW_PROXY setting (e.g. http://127.0.0.1:8077).
// With no WWW_PROXY, every host but loopback is unreachable (error set). An https URL goes through the proxy's
// tunnel to the stand-in server, whose own certificate is taken when it names the host. Dispose aborts the
// request. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_listFields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_listFields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", m_listFields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
        }
    }

    public sealed class WWW
    {
        private static readonly object s_lock = new object();
        private static int s_nPending;
        private static HttpClient s_pHttp;
        private static string s_strProxy;

        private volatile bool m_bDone;
        private readonly CancellationTokenSource m_pCancel = new CancellationTokenSource();
        private readonly string m_strUrl;

        public string url { get { return m_strUrl; } }
        public bool isDone { get { return m_bDone; } }
        public float progress { get { return m_bDone ? 1f : 0f; } }
        public string error { get; private set; }
        public string text { get; private set; } = string.Empty;
        public byte[] bytes { get; private set; } = new byte[0];
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_strUrl = url;
            Interlocked.Increment(ref s_nPending);
            Task.Run(() => Send(url, postData, headers));
        }

        public void Dispose() { m_pCancel.Cancel(); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? string.Empty).Replace("%20", "+"); }

        private static HttpClient Http
        {
            get
            {
                lock (s_lock)
                {
                    string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
                    if (s_pHttp == null || proxy != s_strProxy)
                    {
                        s_strProxy = proxy;
                        HttpClientHandler handler = new HttpClientHandler { UseCookies = false };
                        if (!string.IsNullOrEmpty(proxy))
                        {
                            handler.Proxy = new WebProxy(proxy);
                            handler.UseProxy = true;
                            // Only the stand-in server answers through the proxy: its self-made certificate has no
                            // trusted root, but must still name the host.
                            handler.ServerCertificateCustomValidationCallback = (msg, cert, chain, errors) =>
                                (errors & ~SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.None;
                        }
                        else handler.UseProxy = false;
                        s_pHttp = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(60) };
                    }
                    return s_pHttp;
                }
            }
        }

        private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(url);
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_PROXY")) && !uri.IsLoopback)
                    throw new HttpRequestException("Cannot resolve destination host");
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null) foreach (KeyValuePair<string, string> h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage resp = await Http.SendAsync(req, m_pCancel.Token).ConfigureAwait(false))
                {
                    bytes = await resp.Content.ReadAsByteArrayAsync(m_pCancel.Token).ConfigureAwait(false);
                    text = Encoding.UTF8.GetString(bytes);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers.Concat(resp.Content.Headers))
                        responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            finally
            {
                m_bDone = true;
                Interlocked.Decrement(ref s_nPending);
                lock (s_lock) Monitor.PulseAll(s_lock);
            }
        }

        // While a request is in flight, a frame waits for one to end, at most a frame's length of real time.
        internal static void WaitForAny(float seconds)
        {
            lock (s_lock)
            {
                if (s_nPending > 0) Monitor.Wait(s_lock, TimeSpan.FromSeconds(seconds));
            }
        }
    }
}

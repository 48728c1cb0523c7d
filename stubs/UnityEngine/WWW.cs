// Stand-in for Unity's WWW and WWWForm (engine, not served by any registry): a real HTTP request through HttpClient, which honours http_proxy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine {
    public class WWWForm {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public byte[] data {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
        }
    }

    // Yielded from a coroutine, it holds the coroutine for one frame, then waits there for the
    // reply, so a run takes the same frames whatever the network's speed.
    public class WWW : IEnumerator, IDisposable {
        static HttpClient client;
        static string clientProxy;

        readonly Task task;
        byte[] _bytes;
        string _error;

        public string url { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) {
        }

        public WWW(string url, WWWForm form) {
            this.url = url;
            var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null) request.Content = new ByteArrayContent(form.data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } };
            var http = Client();
            task = Task.Run(async () => {
                try {
                    using (var response = await http.SendAsync(request)) {
                        _bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                } catch (Exception e) {
                    _error = e.GetBaseException().Message;
                }
            });
        }

        // Rebuilt when http_proxy changes, so a host may set it at any time.
        static HttpClient Client() {
            var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            if (client == null || proxy != clientProxy) {
                clientProxy = proxy;
                var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
                if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
                client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
            }
            return client;
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? _error : null; } }
        public byte[] bytes { get { return isDone && _bytes != null ? _bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public static string EscapeURL(string s) {
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }

        public object Current { get { return null; } }

        bool waited;

        public bool MoveNext() {
            if (!waited && !isDone) return waited = true;
            // Blocks the frame loop until the reply arrives, whereas Unity's WWW keeps yielding
            // frame after frame and never blocks.
            task.Wait();
            return false;
        }

        public void Reset() {
        }

        /// <summary>
        /// Does nothing, so the request goes on, unlike Unity, where disposing a WWW aborts it.
        /// </summary>
        public void Dispose() {
        }
    }
}

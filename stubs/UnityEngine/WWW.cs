// Stand-in for Unity's WWW: a real HTTP request (GET, or POST when there is post data); the frame loop sees isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly object gate = new object();
        private volatile bool done;
        private byte[] body = new byte[0];
        private string errorText;
        private Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
            }
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                    {
                        request.Content.Headers.Remove(header.Key);
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            var task = Send(request);
            lock (EngineLoop.requests)
            {
                EngineLoop.requests.Add(task);
            }
        }

        private async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    var data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var received = new Dictionary<string, string>();
                    received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var header in response.Headers)
                    {
                        received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    }
                    foreach (var header in response.Content.Headers)
                    {
                        received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    }
                    lock (gate)
                    {
                        body = data;
                        headers = received;
                        errorText = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                lock (gate)
                {
                    errorText = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
            }
            finally
            {
                request.Dispose();
                done = true;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public string error
        {
            get
            {
                lock (gate)
                {
                    return errorText;
                }
            }
        }

        public byte[] bytes
        {
            get
            {
                lock (gate)
                {
                    return body;
                }
            }
        }

        public string text
        {
            // The body is always decoded as UTF-8 here, ignoring any charset in the Content-Type
            // header, which Unity's WWW uses when one is present.
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                lock (gate)
                {
                    return new Dictionary<string, string>(headers);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}

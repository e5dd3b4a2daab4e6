// The game server's stand-in: a plain HTTP server on 127.0.0.1 that answers the client's proxy calls from ServerState.
namespace Prilaza.Server
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using Evmefen.Shared.Rest.Filter;
    using Newtonsoft.Json;

    /// <summary>
    /// Every call is an HTTP POST to /Controller/Action with a JSON body (Newtonsoft, PascalCase, enums as numbers);
    /// every answer is 200 with the JSON of the type that the proxy method declares. The login answers carry the
    /// headers that AuthFilter keeps (Authorization, AuthorizationUserId).
    /// </summary>
    public class GameServer : IDisposable
    {
        private readonly Routes routes = Routes.CreateAll();
        private readonly string token = "Bearer standin-" + Guid.NewGuid().ToString("N");
        private HttpListener listener;
        private Thread thread;

        /// <summary>
        /// A new club from the seed file beside the program, on the port of the settings file.
        /// </summary>
        public GameServer() : this(null, 0)
        {
        }

        /// <param name="seedPath">The seed file; null for seed.json, copied beside the program as GameServer.seed.json.</param>
        /// <param name="port">The port; 0 for the one in Resources/Settings/global_settings.</param>
        public GameServer(string seedPath, int port = 0)
        {
            State = ServerState.Load(seedPath ?? Path.Combine(AppContext.BaseDirectory, "GameServer.seed.json"));
            Port = port > 0 ? port : ServerSettings.ReadPort();
        }

        /// <summary>
        /// The club and everything the server keeps; lock it while reading it from another thread.
        /// </summary>
        public ServerState State { get; private set; }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        /// <summary>
        /// Where a line per call goes; null (the default) keeps the server quiet.
        /// </summary>
        public Action<string> Log { get; set; }

        /// <summary>
        /// How long each answer is held back, for a slow connection; 0 (the default) answers at once.
        /// </summary>
        public int DelayMilliseconds { get; set; }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null)
            {
                return;
            }

            listener.Close();
            thread.Join();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Runs one call as the HTTP handler does: the JSON of the answer, or null for a path that no proxy calls.
        /// </summary>
        public string Call(string path, string body)
        {
            Func<ServerState, string, object> handler;
            if (!routes.TryGet(path, out handler))
            {
                return null;
            }

            lock (State)
            {
                State.Tick();
                return JsonConvert.SerializeObject(handler(State, body));
            }
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            HttpListenerResponse response = context.Response;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                Thread.Sleep(DelayMilliseconds);
                string json = Call(path, body);
                if (json == null)
                {
                    Write(response, 404, "\"No such path: " + path + "\"");
                }
                else
                {
                    if (path.StartsWith("/Login/Login", StringComparison.Ordinal))
                    {
                        response.Headers[AuthFilter.TokenHeaderKey] = token;
                        response.Headers[AuthFilter.UserIdHeaderKey] = State.Club.UserId.ToString();
                    }

                    Write(response, 200, json);
                }

                Trace(path + " " + body + " -> " + (json ?? "404"));
            }
            catch (Exception e)
            {
                Trace(path + " failed: " + e);
                Write(response, 500, JsonConvert.SerializeObject(e.Message));
            }
        }

        private static void Write(HttpListenerResponse response, int status, string json)
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(json);
                response.StatusCode = status;
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private void Trace(string line)
        {
            Action<string> log = Log;
            if (log != null)
            {
                log(line.Length > 400 ? line.Substring(0, 400) + "..." : line);
            }
        }
    }
}

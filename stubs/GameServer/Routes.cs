// The game server's stand-in: the table from each path that the client's proxies call to its handler.
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// A handler takes the state and the request body (deserialized as the type that the proxy sends) and gives the
    /// object that the proxy expects back.
    /// </summary>
    public class Routes
    {
        private readonly Dictionary<string, Func<ServerState, string, object>> handlers = new Dictionary<string, Func<ServerState, string, object>>();

        public IEnumerable<string> Paths
        {
            get { return handlers.Keys; }
        }

        public void Add<TRequest>(string path, Func<ServerState, TRequest, object> handler)
        {
            handlers.Add(path, (state, body) => handler(state, Read<TRequest>(body)));
        }

        /// <summary>
        /// The request body; a missing object (null) becomes a blank one, so that a handler answers "no" instead of failing.
        /// </summary>
        private static TRequest Read<TRequest>(string body)
        {
            TRequest request = string.IsNullOrEmpty(body) ? default(TRequest) : JsonConvert.DeserializeObject<TRequest>(body);
            Type type = typeof(TRequest);
            if (request == null && type != typeof(string) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                request = Activator.CreateInstance<TRequest>();
            }

            return request;
        }

        /// <summary>
        /// A path whose proxy method sends no argument (the body is the JSON string "").
        /// </summary>
        public void Add(string path, Func<ServerState, object> handler)
        {
            handlers.Add(path, (state, body) => handler(state));
        }

        public bool TryGet(string path, out Func<ServerState, string, object> handler)
        {
            return handlers.TryGetValue(path, out handler);
        }

        public static Routes CreateAll()
        {
            var routes = new Routes();
            LoginHandlers.Register(routes);
            TeamHandlers.Register(routes);
            GebaeudeHandlers.Register(routes);
            TrainingHandlers.Register(routes);
            LootboxHandlers.Register(routes);
            ShopHandlers.Register(routes);
            TransfermarktHandlers.Register(routes);
            MatchHandlers.Register(routes);
            return routes;
        }
    }
}

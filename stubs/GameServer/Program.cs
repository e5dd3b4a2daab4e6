// The game server's stand-in, run on its own: `dotnet run --project stubs/GameServer -- [port] [seed.json]`.
namespace Prilaza.Server
{
    using System;
    using System.Threading;

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            string seed = args.Length > 1 ? args[1] : null;

            var server = new GameServer(seed, port);
            server.Log = Console.WriteLine;
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.Url + " (Ctrl+C stops it)");

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            stopped.WaitOne();
            server.Stop();
        }
    }
}

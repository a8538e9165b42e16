// Stand-in for the game's server, not the server: starts the stand-in on GAME_SERVER_URL
// (default http://127.0.0.1:8080/), dealing with GAME_SERVER_SEED when set, and runs until killed.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main()
        {
            string prefix = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrWhiteSpace(prefix)) prefix = "http://127.0.0.1:8080/";
            if (!prefix.EndsWith("/")) prefix += "/";
            int? seed = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_SEED"), out int s) ? s : null;
            GameServerApp.Start(prefix, seed);
            Console.WriteLine("Game server stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Stand-in server's start (own code): `dotnet run --project stubs/Server -- [game-port 5055] [web-port 8080]`; stdin: `say TEXT`.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 5055, args.Length > 1 ? int.Parse(args[1]) : 8080);
            server.Start();
            Console.WriteLine("game server 127.0.0.1:" + server.GamePort + ", accounts http://127.0.0.1:" + server.WebPort + "/");
            for (string line; (line = Console.ReadLine()) != null;)
            {
                if (line.StartsWith("say ")) server.Say(line.Substring(4));
                else if (line.Trim() != "" && !line.StartsWith("#")) Console.WriteLine("commands: say TEXT");
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Stand-in for the game's servers on 127.0.0.1: the platform web service and the login and game
// servers of the data file. Start it with
// the data file's path; it runs until it is stopped.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GameServer DATA.json");
                return 2;
            }
            var data = ServerData.Load(args[0]);
            new PlatformService(data).Start();
            foreach (var s in data.servers) new GameTcpServer(data, s).Start();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

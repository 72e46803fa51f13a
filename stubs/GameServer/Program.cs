/*
 * Stand-in for the game's server: `dotnet run --project stubs/GameServer [port]` serves
 * http://127.0.0.1:PORT/ (8088 by default) until Ctrl+C.
 */
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8088;
            Server server = new Server(port, Path.Combine(AppContext.BaseDirectory, "data"));
            server.Start();
            Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + port + "/");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}

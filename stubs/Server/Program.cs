// Plain stand-in for the game's servers: the console program.
// dotnet run --project stubs/Server -- --port N [--guild]    then type one command a line:
//   push ACTION {json}   sends that push to the clients of the sockets that carry ACTION
//   quit                 stops the server
// --guild starts the user as a member of the guild "Dragons" who joined two days ago, with some
// contribution (a guild exchange is allowed from a member's second day).
using System;
using System.Linq;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            bool guild = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--guild") guild = true;
            }
            StandInServer server = StandInServer.Start(port);
            if (guild)
            {
                lock (server.State)
                {
                    ServerState s = server.State;
                    s.AddGuildMember(s.Guilds.First(g => g.name == "Dragons"), s.Brief(), "member", ServerState.Now() - 2 * 24 * 3600);
                    s.Membership.contribution = 10;
                }
            }
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            Console.WriteLine("stand-in server at {0}  login {1}  lobby {2}  match {3}  chat {4}  game {5}",
                server.HttpUrl, server.Port(Role.Login), server.Port(Role.Lobby), server.Port(Role.Match),
                server.Port(Role.Chat), server.Port(Role.Game));

            var input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line == "quit") break;
                    if (line.StartsWith("push "))
                    {
                        string rest = line.Substring(5).Trim();
                        int space = rest.IndexOf(' ');
                        string action = space < 0 ? rest : rest.Substring(0, space);
                        string payload = space < 0 ? "{}" : rest.Substring(space + 1).Trim();
                        Console.WriteLine("pushed {0} to {1} client(s)", action, server.Push(action, payload));
                    }
                    else if (line.Length > 0)
                    {
                        Console.WriteLine("commands: push ACTION {json} | quit");
                    }
                }
                // At the end of input without quit (e.g. stdin not attached) the server keeps running.
                if (line != null) done.Set();
            });
            input.IsBackground = true;
            input.Start();
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}

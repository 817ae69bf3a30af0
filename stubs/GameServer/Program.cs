// Stand-in for the game server, run on its own: `dotnet run --project stubs/GameServer -- --port 5080`
// serves until killed and prints its URL and one line per request.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 0;
			for (int i = 0; i < args.Length; i++)
				if (args[i] == "--port" && i + 1 < args.Length && !int.TryParse(args[++i], out port))
				{
					Console.Error.WriteLine("usage: GameServer [--port N]");
					return 2;
				}
			var server = StandInServer.Start(port);
			server.Log = line => Console.WriteLine(line);
			Console.WriteLine("GameServer stand-in listening on " + server.BaseUrl);
			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}

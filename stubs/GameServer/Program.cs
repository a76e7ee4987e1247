// Stand-in for the game's servers: the console program.
// dotnet run --project stubs/GameServer [dataFolder] [--http PORT] [--tcp PORT]
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = null;
			int httpPort = 0;
			int tcpPort = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--http" && i + 1 < args.Length) httpPort = int.Parse(args[++i]);
				else if (args[i] == "--tcp" && i + 1 < args.Length) tcpPort = int.Parse(args[++i]);
				else data = args[i];
			}
			using (var server = new StandInServer(data, httpPort, tcpPort))
			{
				server.Start();
				Console.WriteLine("http port " + server.HttpPort + ", tcp port " + server.TcpPort + " (Enter or Ctrl-C stops)");
				var stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				// With no input (end of file) only Ctrl-C stops it.
				new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
				stop.WaitOne();
			}
			return 0;
		}
	}
}

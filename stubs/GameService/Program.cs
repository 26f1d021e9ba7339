/*
 * Stand-in for the game's web service: starts the HTTP proxy server on a loopback port and runs until killed.
 */
using System;
using System.Threading;

namespace GameService
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
			using (Server server = Server.Start(port))
			{
				Console.WriteLine("GameService proxy on http://127.0.0.1:" + server.Port);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}

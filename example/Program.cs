// Starts the game as the engine would, runs it until the first pages are up, then takes one line of
// typed input at a time (see GameHost.Type) and runs a second of frames after each. With --server
// (or GAME_SERVER=1) it first starts the game server's stand-in on the port that config/ip.csv
// names, and shows what the stand-in was asked.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		GameServerProcess server = Array.IndexOf(args, "--server") >= 0 || Environment.GetEnvironmentVariable("GAME_SERVER") == "1"
			? GameServerProcess.Start(IPManager.Instance().GetPort(), "", true) : null;
		GameHost host = new GameHost();
		host.Start();
		Run(host, 5f, server != null);
		string line;
		while (host.Running && (line = Console.ReadLine()) != null)
		{
			host.Type(line);
			Run(host, 1f, server != null);
		}
		Console.WriteLine("run ended");
		if (server != null)
			server.Stop();
	}

	/// <summary>
	/// With the stand-in, frames also take some real time, so that its answers arrive within them.
	/// </summary>
	static void Run(GameHost host, float seconds, bool paced)
	{
		for (float t = 0f; t < seconds && host.Running; t += 0.1f)
		{
			host.Run(0.1f);
			if (paced)
				System.Threading.Thread.Sleep(20);
		}
	}
}

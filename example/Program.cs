// Starts the game as the engine would, runs it until the first pages are up, then takes one line of
// typed input at a time (see GameHost.Type) and runs a second of frames after each. With --server
// (or GAME_SERVER=1) it first starts the game server's stand-in on the port that config/ip.csv
// names, and shows what the stand-in was asked.
using System;
using UnityEngine;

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
		// Whole frames, counted: summing the float step would now and then run a frame too many.
		for (int n = 1; n <= Mathf.RoundToInt(seconds / GameHost.FrameStep) && host.Running; n++)
		{
			host.Run(GameHost.FrameStep);
			if (paced && n % 5 == 0)
				System.Threading.Thread.Sleep(20);
		}
	}
}

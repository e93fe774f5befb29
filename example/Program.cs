// Starts the game as the engine would, runs it until the first pages are up, then takes one line of
// typed input at a time (see GameHost.Type) and runs a second of frames after each.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		GameHost host = new GameHost();
		host.Start();
		host.Run(5f);
		string line;
		while (host.Running && (line = Console.ReadLine()) != null)
		{
			host.Type(line);
			host.Run(1f);
		}
		Console.WriteLine("run ended");
	}
}

// Starts the game server's stand-in (GameServerStandIn) as its own process on this machine, for
// the example (--server) and the tests, keeps the lines it writes, and stops it. A fixed port is
// held (a lock file) while a stand-in runs on it, so that runs on one machine take it in turn.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServerProcess : IDisposable
{
	readonly Process mProcess;
	readonly List<string> mLines = new List<string>();
	IDisposable mHold;
	static readonly Dictionary<int, KeyValuePair<FileStream, int>> sHeld = new Dictionary<int, KeyValuePair<FileStream, int>>();

	public int Port { get; private set; }

	GameServerProcess(int port, string extraArgs, bool echo)
	{
		Port = port;
		string dll = typeof(GameServerStandIn).Assembly.Location;
		ProcessStartInfo info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
			"exec \"" + dll + "\" --port " + port + " " + extraArgs);
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.UseShellExecute = false;
		mProcess = new Process { StartInfo = info };
		mProcess.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (mLines) mLines.Add(e.Data); if (echo && e.Data != null) Console.WriteLine("[server] " + e.Data); };
		mProcess.Start();
		mProcess.BeginOutputReadLine();
	}

	/// <summary>
	/// Starts the stand-in on port (0: a free loopback port) and waits until it listens; echo
	/// writes its lines to this console too.
	/// </summary>
	public static GameServerProcess Start(int port, string extraArgs = "", bool echo = false)
	{
		IDisposable hold = port == 0 ? null : HoldPort(port);
		GameServerProcess server = new GameServerProcess(port == 0 ? FreePort() : port, extraArgs, echo);
		server.mHold = hold;
		if (!server.WaitFor("listening", 20000))
		{
			server.Stop();
			throw new InvalidOperationException("the game server's stand-in did not start");
		}
		return server;
	}

	/// <summary>
	/// Holds the port for this process until disposed (a test that needs nothing listening holds
	/// it too); waits while another process holds it. Holds in one process nest.
	/// </summary>
	public static IDisposable HoldPort(int port)
	{
		lock (sHeld)
		{
			KeyValuePair<FileStream, int> held;
			if (sHeld.TryGetValue(port, out held))
				sHeld[port] = new KeyValuePair<FileStream, int>(held.Key, held.Value + 1);
			else
				sHeld[port] = new KeyValuePair<FileStream, int>(LockFile(port), 1);
		}
		return new Hold(port);
	}

	static FileStream LockFile(int port)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (true)
		{
			try
			{
				return new FileStream(Path.Combine(Path.GetTempPath(), "game-server-" + port + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
			}
			catch (IOException) when (watch.ElapsedMilliseconds < 300000)
			{
				Thread.Sleep(100);
			}
		}
	}

	class Hold : IDisposable
	{
		int mPort;

		public Hold(int port)
		{
			mPort = port;
		}

		public void Dispose()
		{
			lock (sHeld)
			{
				KeyValuePair<FileStream, int> held;
				if (mPort == 0 || !sHeld.TryGetValue(mPort, out held))
					return;
				if (held.Value > 1)
					sHeld[mPort] = new KeyValuePair<FileStream, int>(held.Key, held.Value - 1);
				else
				{
					held.Key.Dispose();
					sHeld.Remove(mPort);
				}
				mPort = 0;
			}
		}
	}

	public static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	public string[] Lines()
	{
		lock (mLines)
			return mLines.ToArray();
	}

	/// <summary>Waits (real time) until a line holding text has been written.</summary>
	public bool WaitFor(string text, int milliseconds)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.ElapsedMilliseconds < milliseconds)
		{
			if (Array.Exists(Lines(), l => l.Contains(text)))
				return true;
			if (mProcess.HasExited)
				return false;
			Thread.Sleep(10);
		}
		return false;
	}

	/// <summary>Closes its input, which ends it, and waits for the end.</summary>
	public void Stop()
	{
		if (!mProcess.HasExited)
		{
			try { mProcess.StandardInput.Close(); } catch (IOException) { }
			if (!mProcess.WaitForExit(5000))
				mProcess.Kill();
			mProcess.WaitForExit();
		}
		if (mHold != null)
			mHold.Dispose();
	}

	public void Dispose()
	{
		Stop();
	}
}

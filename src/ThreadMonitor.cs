using System;
using System.Threading;

[Serializable]
public class ThreadMonitor
{
	// What a watched thread reports: its name, its status as the monitor sees it, the thread and
	// where it stood.
	public class ThreadMonitorEvent : EventArgs
	{
		public string Name;
		public string Status;
		public Thread Thread;
		public string StackTrace;
	}
}

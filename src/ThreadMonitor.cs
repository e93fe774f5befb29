using System;

[Serializable]
public class ThreadMonitor
{
	public class ThreadMonitorEvent
	{
	}
}

namespace CarPhy
{
	using System;

	[Serializable]
	public class VibrateManager
	{
	}
}

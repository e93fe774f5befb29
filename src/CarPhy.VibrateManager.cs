namespace CarPhy
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Shakes the device on a hit, when the player's setting allows it.
	/// </summary>
	[Serializable]
	public class VibrateManager
	{
		private static VibrateManager mInstance;

		public bool UseVibrate = true;

		public static VibrateManager Instance()
		{
			if (mInstance == null)
				mInstance = new VibrateManager();
			return mInstance;
		}

		public virtual void Vibrate()
		{
			if (UseVibrate)
				Handheld.Vibrate();
		}
	}
}

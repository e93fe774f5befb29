/*
 * Sets the screen resolution the game uses and stores the aspect ratio in GameParam.
 */
using UnityEngine;

[System.Serializable]
public class ScreenHelper 
{
	[System.NonSerialized]
	private const float MAX_SCREEN_HEIGHT = 540.0f;
	
	[System.NonSerialized]
	public static float mDefaultScreenWidth = 0;
	
	[System.NonSerialized]
	public static float mDefaultScreenHeight = 0;

	public static void InitScreen()
	{
		mDefaultScreenWidth = Screen.width;
		mDefaultScreenHeight = Screen.height;
		
		// A screen whose area is at least 960×576 is set to exactly 960×576: 1920×1080 (2,073,600
		// pixels) becomes 960×576, while 800×480 (384,000) is kept.
		if ( mDefaultScreenWidth * mDefaultScreenHeight >= 552960 )
		{
			mDefaultScreenWidth =  960;
			mDefaultScreenHeight =  576;
		}
		SetResolution();
	}
	
	public static void UpdateRotio()
	{
		// Converting to float keeps the division fractional: 960/576 gives about 1.667, not 1.
		GameParam.mCurrentRotio = GetFloat((int)mDefaultScreenWidth) / GetFloat((int)mDefaultScreenHeight);
	}

	public static void SetResolution()
	{
		Screen.SetResolution((int)mDefaultScreenWidth, (int)mDefaultScreenHeight, true);
	}

	public static float GetFloat(int val)
	{
		return val;
	}
}

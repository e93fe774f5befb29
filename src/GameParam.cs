/*
 * Holds design resolution values as constants and a static current aspect ratio; DEFAULT_ROTIO is
 * 5/3, the ratio of 1200 to 720.
 */
using System;
using UnityEngine;

[Serializable]
public class GameParam {
	[NonSerialized]
	public static readonly float DEFAULT_ROTIO = 5.0f / 3.0f;
	[NonSerialized]
	public const float DEFAULT_WIDTH = 1200;
	[NonSerialized]
	public const float DEFAULT_HEIGHT = 720;
	
	[NonSerialized]
	public static readonly float DEFAULT_UI_WIDTH = DEFAULT_WIDTH;
	[NonSerialized]
	public static readonly float DEFAULT_UI_HEIGHT = DEFAULT_HEIGHT;
	
	public static int GetDefaultWidth()
	{
		float width = DEFAULT_WIDTH;
		return (int)width;
	}
	
	public static int GetDefaultHeight()
	{
		float height = DEFAULT_HEIGHT;	
		return (int)height;
	}
	
	/// <summary>
	/// Returns mCurrentRotio, not DEFAULT_ROTIO; the value stays 0 until some code assigns it.
	/// </summary>
	public static float GetDefaultScreenRotio()
	{
		Debug.Log("ddddd-" + mCurrentRotio);
		return mCurrentRotio;
	}
	
	[NonSerialized]
	public static float mCurrentRotio;
	
}

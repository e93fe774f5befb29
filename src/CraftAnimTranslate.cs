/*
 * Caches the ECraftAnim enum names so an animation id can be turned into its name by array index.
 * Init fills the cache once, only when the enum has exactly MAX + 1 names, and logs an error
 * otherwise. GetName maps ids from 0 up to, but not including, MAX to their names and returns the
 * first name for any other id.
 */
using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// 字符串框架
/// </summary>
[System.Serializable]
public class CraftAnimTranslate
{
	[System.NonSerialized]
	private static bool mHasInit = false;
	[System.NonSerialized]
	private static string[] mAnimName = null;

	public static void Init()
	{
		if( mHasInit == true )
		{
			return;
		}

		string[] tmpAnimName = Enum.GetNames( typeof (ECraftAnim) );
		// Enum.GetNames orders names by value, so this count check is what lets an id's value
		// serve as its index.
		if( tmpAnimName.Length != (int)ECraftAnim.MAX + 1 )
		{
			Debug.LogError ("ECraftAnim not the right set!");
		}
		else
		{
			mAnimName = tmpAnimName;
			mHasInit = true;
		}
	}

	public static string GetName(ECraftAnim id)
	{
		// For example, MAX itself or a negative id falls through to entry 0.
		if( (int)id >= 0 && (int)id < (int)ECraftAnim.MAX )
		{
			return mAnimName[(int)id];
		}

		return mAnimName[0];
	}
}

using System;

/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : class
{
	private static T mInstance;

	public static T Instance()
	{
		if (mInstance == null)
		{
			mInstance = (T)Activator.CreateInstance(typeof(T), true);
		}
		return mInstance;
	}
}

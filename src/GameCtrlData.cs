/*
 * Key-value bag handed to a new controller through GameCtrlManager.BeginNewMatch; every accessor
 * forwards to the one ParamTable created in the constructor.
 */
using System;
using Boo.Lang;

[Serializable]
public class GameCtrlData
{
	public ParamTable mParams;

	public GameCtrlData()
	{
		mParams = new ParamTable();
	}

	public virtual void SetIntValue(string key, int val)
	{
		mParams.SetInt(key, val);
	}

	public virtual int GetIntValue(string key)
	{
		return mParams.GetInt(key);
	}

	public virtual void SetObject(string key, object obj)
	{
		mParams.SetObject(key, obj);
	}

	/// <summary>
	/// DuckTyped lets Boo callers use the returned object without a cast.
	/// </summary>
	[DuckTyped]
	public virtual object GetObject(string key)
	{
		return mParams.GetObject(key);
	}
}

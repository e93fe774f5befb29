/*
 * Payload for OnNotifyGameCtrl: each constructor stores one int, uint or object under the key
 * "data" in a fresh ParamTable.
 */
using System;
using Boo.Lang;

[Serializable]
public class GameCtrlNotifyData
{
	public ParamTable mParams;

	private bool mHasParams;

	public GameCtrlNotifyData(object data)
	{
		if (!mHasParams)
		{
			mParams = new ParamTable();
			mHasParams = true;
		}
		mParams.SetObject("data", data);
	}

	public GameCtrlNotifyData(int data)
	{
		if (!mHasParams)
		{
			mParams = new ParamTable();
			mHasParams = true;
		}
		mParams.SetInt("data", data);
	}

	public GameCtrlNotifyData(uint data)
	{
		if (!mHasParams)
		{
			mParams = new ParamTable();
			mHasParams = true;
		}
		mParams.SetUInt("data", data);
	}

	public virtual int GetIntData()
	{
		return mParams.GetInt("data");
	}

	/// <summary>
	/// The uint is cast to int by the default unchecked conversion, so 3000000000 comes back as
	/// -1294967296.
	/// </summary>
	public virtual int GetUIntData()
	{
		return (int)mParams.GetUInt("data");
	}

	[DuckTyped]
	public virtual object GetObjectData()
	{
		return mParams.GetObject("data");
	}
}

using System;

/// <summary>
/// The activity list: a count, then a fixed table of MAX_ACTIVITY_CNT units.
/// </summary>
[Serializable]
public class G2C_GetActivityList : NetData
{
	public uint unCount;
	public ActivityUnit[] kaUnit;

	[NonSerialized]
	public static readonly int kaUnit_SIZE = WebMsgParam.MAX_ACTIVITY_CNT;

	public G2C_GetActivityList()
	{
		kaUnit = new ActivityUnit[kaUnit_SIZE];
	}

	public virtual ActivityUnit[] GetUnitList()
	{
		int count = (int)Math.Min(unCount, (uint)kaUnit.Length);
		ActivityUnit[] list = new ActivityUnit[count];
		Array.Copy(kaUnit, list, count);
		return list;
	}
}

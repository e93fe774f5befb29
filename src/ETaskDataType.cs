/// <summary>
/// Task counters, numbered as the "type" of the task config and the saved task data, in the order
/// of the TaskData tables.
/// </summary>
public enum ETaskDataType
{
	DT_None = 0,
	DT_Match_Victor = 1,
	DT_Match_Join = 2,
	DT_Item_Buy = 3,
	DT_Item_Use = 4,
	DT_Upgrade_Car = 5,
	DT_Special_FTT = 6,
	DT_Currency_Buy = 7,
	DT_Currency_Use = 8,
	DT_Currency_Get = 9,
}

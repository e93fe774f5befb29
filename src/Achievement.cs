/// <summary>
/// Serializable record of one achievement's data type, state, and finished versus total counts.
/// </summary>
[System.Serializable]
public class @Achievement
{
	public uint mID = 0;
	public EAchvDataType mType = EAchvDataType.DT_None;
	public EAchvState mState = EAchvState.State_Lock;
	public uint mFinishCnt = 0;
	public uint mTotalCnt = 0;
}

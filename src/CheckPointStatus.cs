using System;

/// <summary>
/// Which side of one checkpoint a player was on last tick and this tick, and the pass it makes.
/// </summary>
[Serializable]
public class CheckPointStatus
{
	public bool mPrevFront;
	public bool mCurFront;
	public ECpPassStatus mPassStatus = ECpPassStatus.ECPS_NONE;
}

/*
 * Holds one ChanllengeData in the shared singleton so it can be read back later.
 */
using UnityEngine;

[System.Serializable]
public class RaceReadyManager : Singleton<RaceReadyManager> {

	private ChanllengeData mCD;

	public virtual void SetChanllengeData (ChanllengeData cd)
	{
        mCD = cd;
	}

	public virtual ChanllengeData GetChanllengeData ()
	{		
        return mCD;
	}
}

namespace CarPhy
{
	// CarPhyNotify and TailMark read the state as 1000 (drift ended) and 1001 (drifting).
	public enum ECAR_STATE
	{
		NORMAL = 1000,
		DRIFT = 1001
	}
}

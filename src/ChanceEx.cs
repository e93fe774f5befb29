using System;

[Serializable]
public class ChanceEx
{
	// True with the given chance, counted in millionths (1000000 = always).
	public static bool HitTarget(int chancePerMillion)
	{
		return UnityEngine.Random.Range(0, 1000000) < chancePerMillion;
	}
}

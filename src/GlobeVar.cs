using System;

[Serializable]
public class GlobeVar
{
	// The car a raid shows before the server names one: the starting car.
	public const int SMALL_ENEMYCARNO = GarageManager.Default_Car_ID;
}

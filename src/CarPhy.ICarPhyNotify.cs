namespace CarPhy
{
	using UnityEngine;

	/// <summary>
	/// What the car physics reports to its craft.
	/// </summary>
	public interface ICarPhyNotify
	{
		void NotifyCarState(ECAR_STATE state);
		void NotifyCurrentGroundTag(string tag);
		void NotifyCarCollider(Collision onePoint);
		void NotifyCarSpeedUpType(ESPEEDUP_TYPE type);
		void NotifyChangeWeather(Color color);
		void NotifyCollision();
	}
}

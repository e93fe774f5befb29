namespace CarPhy
{
	using System;

	/// <summary>
	/// One car's driving values (config/CarPhy/ID.csv and the skill bonuses). MAX_SPEED scales the
	/// shared balance speed, SPEED_UP_DELTA is the time to reach it (lower is faster), MAX_SPEED_UP
	/// the N2O strength, LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA the steering; COLLISION_DOWN and
	/// COLLISION_CAR_DOWN are the parts of the speed kept after hitting a wall or a car.
	/// </summary>
	[Serializable]
	public class CarParam
	{
		public float MAX_SPEED = 1f;
		public float SPEED_UP_DELTA = 0.5f;
		public float MAX_SPEED_UP = 1f;
		public float LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA = 3f;
		public float KEY_DOWN_ROTATE = 10f;
		public float COLLISION_DOWN = 0.4f;
		public float COLLISION_CAR_DOWN = 0.7f;
		public float COLLISION_SPEED_UP_POWER;
		public float COLLISION_SPEED_UP_MAX;
		public float DRIFT_SPEED_UP_POWER;
		public float DRIFT_SPEED_UP_MAX;
	}
}

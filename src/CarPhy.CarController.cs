namespace CarPhy
{
	using System;
	using UnityEngine;

	/// <summary>
	/// The driving input of one frame: throttle and steering in -1..1. With tilt steering on
	/// (mGravity) the device tilt, limited to forward/rotate, takes the place of the side keys.
	/// </summary>
	[Serializable]
	public class CarController
	{
		public static bool mGravity;
		public static float forward = 1f;
		public static float rotate = 1f;

		public float mForward;
		public float mRotate;
		public bool mBrake;

		public CarController()
		{
		}

		public CarController(ControllerData data)
		{
			mForward = data.mIsUpKeyDown ? 1f : 0f;
			mBrake = data.mIsDownKeyDown;
			if (mBrake)
				mForward = -1f;
			if (data.mIsLeftKeyDown)
				mRotate = -1f;
			else if (data.mIsRightKeyDown)
				mRotate = 1f;
			else if (mGravity)
				mRotate = GravityManager.Instance().Horizontal() / rotate;
		}
	}
}

using System;
using UnityEngine;
using CarPhy;

/// <summary>
/// The player's car: throttle and steering come from the input, and a long hard turn at speed
/// becomes a drift.
/// </summary>
[Serializable]
public class CarCPPlayer : AIBase
{
	// Yaw degrees a second for each unit of LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA.
	protected const float TURN_RATE = 30f;
	protected const float DRIFT_BEGIN_TIME = 0.3f;

	public CarCPPlayer(Transform transform, Rigidbody rigidbody) : base(transform, rigidbody)
	{
	}

	public override void Step(float dt)
	{
		if (!mTransform || dt <= 0) return;
		float top = GetTopSpeed();
		float acc = GetAcceleration();
		bool drive = CanDrive();
		float throttle = drive ? Mathf.Clamp(mController.mForward, -1f, 1f) : 0;
		float steer = drive ? Mathf.Clamp(mController.mRotate, -1f, 1f) : 0;
		float speed = CurrentSpeed;
		if (drive && SPEED_UP)
			speed = Mathf.MoveTowards(speed, top, acc * 2f * dt);
		else if (throttle > 0)
			speed = Mathf.MoveTowards(speed, top * throttle, acc * dt);
		else if (throttle < 0)
			speed = Mathf.MoveTowards(speed, -top * 0.3f, acc * 2f * dt);
		else
			speed = Mathf.MoveTowards(speed, 0, acc * 0.5f * dt);
		CurrentSpeed = speed;

		// Steering bites with speed; a hard turn above 60% of top speed held for a moment drifts.
		if (Mathf.Abs(steer) > 0.5f && speed > top * 0.6f)
			mDriftTime += dt;
		else
			EndDrift();
		bool drifting = mDriftTime > DRIFT_BEGIN_TIME;
		if (drifting) SetDriftState(true, steer);
		float grip = Mathf.Clamp01(Mathf.Abs(speed) / Mathf.Max(1f, top * 0.2f)) * Mathf.Sign(speed);
		float yaw = steer * mCarParam.LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA * TURN_RATE * grip * (drifting ? 1.3f : 1f);
		mTransform.rotation = mTransform.rotation * Quaternion.Euler(0, yaw * dt, 0);
		Vector3 pos = mTransform.position + mTransform.forward * (speed * dt);
		// The car keeps to the height of the path (the level has no ground to stand on).
		AISampleList list = AISampleList.Instance();
		if (list.SampleCount > 1)
		{
			TrackIndex(pos);
			AISampleInfo sample = list.GetSample(CurrentIndex);
			pos.y = Mathf.Lerp(pos.y, sample.mPosition.y, Mathf.Clamp01(dt * 4f));
			// The car's sideways place beside the path, so traffic can be put in its lane.
			Offset = new Vector3(0, 0, Vector3.Dot(pos - sample.mPosition, sample.mRotation * Vector3.right));
		}
		mTransform.position = pos;
	}
}

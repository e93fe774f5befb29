using System;
using UnityEngine;
using CarPhy;

/// <summary>
/// A computer car: drives along the shared AI path (AISampleList) at its lateral offset, at the
/// speed its car and its controller's balance allow; before the path exists it heads for the
/// first AI point (AIOFFSET).
/// </summary>
[Serializable]
public class CarCPAI : AIBase
{
	protected int mSampleVersion = -1;

	public CarCPAI(Transform transform, Rigidbody rigidbody) : base(transform, rigidbody)
	{
	}

	protected virtual Vector3 GetTarget(int index)
	{
		AISampleInfo sample = AISampleList.Instance().GetSample(index);
		if (sample == null)
			return AIOFFSET != null ? GetOffsetPoint(new AISampleInfo { mPosition = AIOFFSET.mToPos, mRotation = AIOFFSET.mToRotation }, Offset) : mTransform.position + mTransform.forward;
		return GetOffsetPoint(sample, Offset);
	}

	public override void Step(float dt)
	{
		if (!mTransform || dt <= 0) return;
		bool drive = CanDrive();
		float top = GetTopSpeed();
		float throttle = drive ? Mathf.Max(mController.mForward, 0) : 0;
		CurrentSpeed = Mathf.MoveTowards(CurrentSpeed, top * throttle, GetAcceleration() * (throttle > 0 ? 1f : 0.5f) * dt);
		float move = CurrentSpeed * dt;
		Vector3 pos = mTransform.position;
		int count = AISampleList.Instance().SampleCount;
		// A path loaded after the car was placed: start from its sample nearest the car.
		if (mSampleVersion != AISampleList.Instance().Version)
		{
			mSampleVersion = AISampleList.Instance().Version;
			if (count > 0) CurrentIndex = AISampleList.Instance().GetNearestIndex(pos);
		}
		for (int n = 0; move > 0 && n <= count; n++)
		{
			Vector3 target = GetTarget(CurrentIndex);
			Vector3 toTarget = target - pos;
			float dist = toTarget.magnitude;
			if (dist > move)
			{
				pos += toTarget / dist * move;
				break;
			}
			pos = target;
			move -= dist;
			if (count <= 1) break;
			CurrentIndex = (CurrentIndex + 1) % count;
		}
		Vector3 dir = GetTarget(CurrentIndex) - pos;
		dir.y = 0;
		if (dir.sqrMagnitude > 0.0001f)
			mTransform.rotation = Quaternion.Slerp(mTransform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(dt * 8f));
		mTransform.position = pos;
	}
}

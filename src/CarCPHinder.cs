using System;
using UnityEngine;
using CarPhy;

/// <summary>
/// A traffic car on the AI path: once Run, it moves DeltaTime units along the path each Update
/// (its owner scales the frame time by its speed), at its offset.
/// </summary>
[Serializable]
public class CarCPHinder : AIBase
{
	protected int mStartIndex;
	protected bool mRunning;

	public CarCPHinder(Transform transform, Rigidbody rigidbody) : base(transform, rigidbody)
	{
		EnableControl = true;
	}

	public virtual void SetStartIndex(int index, Vector3 offset)
	{
		mStartIndex = index;
		Offset = offset;
		Reset();
	}

	public virtual void Run() { mRunning = true; }
	public virtual void Stop() { mRunning = false; }

	// Back to the start sample.
	public virtual void Reset()
	{
		CurrentIndex = mStartIndex;
		AISampleInfo sample = AISampleList.Instance().GetSample(mStartIndex);
		if (sample == null || !mTransform) return;
		mTransform.position = GetOffsetPoint(sample, Offset);
		mTransform.rotation = sample.mRotation;
	}

	public override void Update(float deltaTime)
	{
		mLastUpdateTime = -1f;
		AISampleList list = AISampleList.Instance();
		if (!mRunning || !EnableControl || !mTransform || list.SampleCount <= 1 || deltaTime <= 0) return;
		float move = DeltaTime;
		CurrentSpeed = move / deltaTime;
		Vector3 pos = mTransform.position;
		for (int n = 0; move > 0 && n <= list.SampleCount; n++)
		{
			AISampleInfo next = list.GetSample(CurrentIndex + 1);
			Vector3 target = GetOffsetPoint(next, Offset);
			float dist = (target - pos).magnitude;
			if (dist > move)
			{
				pos += (target - pos) / dist * move;
				break;
			}
			pos = target;
			move -= dist;
			CurrentIndex = (CurrentIndex + 1) % list.SampleCount;
		}
		Vector3 dir = list.GetSample(CurrentIndex + 1).mPosition - pos;
		dir.y = 0;
		if (dir.sqrMagnitude > 0.0001f)
			mTransform.rotation = Quaternion.LookRotation(dir);
		mTransform.position = pos;
	}
}

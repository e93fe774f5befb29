using System;
using UnityEngine;

/// <summary>
/// The chase camera of the player's car: it stays behind and above the target, drawing back and
/// widening its view with speed. BeginFollow snaps behind the target at once, BeginSmoothFollow
/// glides there.
/// </summary>
[Serializable]
public class CarCamera
{
	protected const float DISTANCE = 6f;
	protected const float HEIGHT = 2.5f;
	protected const float FOV = 60f;

	protected Camera mCamera;
	protected Transform mTarget;
	protected bool mBeginFollow;
	protected bool mSmooth;
	protected float mAspect = 16f / 9f;

	public virtual void SetAspectRotio(float aspect)
	{
		mAspect = aspect;
		if (mCamera) mCamera.aspect = aspect;
	}

	public virtual Camera GetCamera() { return mCamera; }
	public virtual GameObject GetCameraObject() { return mCamera ? mCamera.gameObject : null; }
	public virtual bool IsBeginFollow() { return mBeginFollow; }

	public virtual void Attach(Camera camera, Transform target)
	{
		mCamera = camera;
		mTarget = target;
		if (mCamera) mCamera.aspect = mAspect;
	}

	public virtual void Detach()
	{
		mCamera = null;
		mTarget = null;
	}

	public virtual void BeginFollow(Camera camera, Transform target)
	{
		Attach(camera, target);
		mBeginFollow = true;
		mSmooth = false;
		Follow(1f, 0);
	}

	public virtual void BeginSmoothFollow(Camera camera, Transform target)
	{
		Attach(camera, target);
		mBeginFollow = true;
		mSmooth = true;
	}

	public virtual void EndFollow()
	{
		mBeginFollow = false;
		Detach();
	}

	// Puts the camera straight back behind the target (after the car was reset).
	public virtual void ResetToTarget()
	{
		if (mBeginFollow) Follow(1f, 0);
	}

	public virtual void Update(float deltaTime, AIBase ai)
	{
		if (!mBeginFollow) return;
		float speed = ai != null ? ai.CurrentSpeed : 0;
		Follow(mSmooth ? Mathf.Clamp01(deltaTime * 5f) : 1f, speed);
	}

	// Moves the camera the part t of the way to its place behind the target.
	protected virtual void Follow(float t, float speed)
	{
		if (!mCamera || !mTarget) return;
		float fast = Mathf.Clamp01(speed / (AIBase.mBalanceSpeed * 1.5f));
		Vector3 back = mTarget.forward;
		back.y = 0;
		if (back.sqrMagnitude < 0.0001f) back = Vector3.forward;
		back.Normalize();
		Vector3 pos = mTarget.position - back * (DISTANCE + 2f * fast) + Vector3.up * HEIGHT;
		Transform cam = mCamera.transform;
		cam.position = Vector3.Lerp(cam.position, pos, t);
		cam.rotation = Quaternion.LookRotation(mTarget.position + Vector3.up - cam.position);
		mCamera.fieldOfView = FOV + 15f * fast;
	}
}

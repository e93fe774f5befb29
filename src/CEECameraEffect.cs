/*
 * Reads a camera effect type from config. On activation or deactivation it continues only when the
 * effect actor's player exists and is being watched, and for type 1 it then fetches the player
 * camera from CameraManager.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class CEECameraEffect : CoEffectElement
{
	protected int mEffectType = 0;

	public CEECameraEffect(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		// The config value comes back as a float and is truncated to int, so a stored 1.9 becomes
		// 1 and selects the type-1 branch.
		mEffectType = (int)cfg.GetFloat("CameraEffectType");
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
		CoEffectActor effectActor = GetEffectActor();//获得CE
		if (effectActor == null) return;

		Player player = effectActor.GetPlayer();//获得玩家
		if (player == null || !player.IsBeingWatched()) return;

		if (mEffectType == 1)
		{//摄像机运动类型为1
			PlayerCamera playerCamera = CameraManager.Instance().GetPlayerCamera();//获得玩家摄像机
			if (playerCamera != null)
			{
			}
		}
	}

	public override void Deactivate()
	{
		CoEffectActor effectActor = GetEffectActor();
		if (effectActor == null) return;

		Player player = effectActor.GetPlayer();
		if (player == null || !player.IsBeingWatched()) return;

		if (mEffectType == 1)
		{
			PlayerCamera playerCamera = CameraManager.Instance().GetPlayerCamera();
			if (playerCamera != null)
			{
			}
		}
	}
}

using System;
using UnityEngine;

// SKELETON: declarations only, so that the build reaches the method bodies; the members are
// written for real from their callers.
[Serializable]
public class Player
{
	protected virtual bool IsPropAbleToEndAim(Prop prop)
	{
		return false;
	}

	protected virtual bool IsPropAbleToStartAim(Prop prop)
	{
		return false;
	}

	protected virtual void AddZoneDetector()
	{
	}

	protected virtual void RemoveZoneDetector()
	{
	}

	protected virtual void TickAimingProp()
	{
	}

	public virtual void BlindOthers()
	{
	}

	public virtual void RemoveAimingProp()
	{
	}

	protected virtual void OnStorePropChange()
	{
	}

	protected virtual void UpdateSampleReport(float deltaTime)
	{
	}

	public virtual bool IsHost()
	{
		return false;
	}

	public virtual void AddChest(int chest)
	{
	}

	public virtual void AddFrgment(int frgment)
	{
	}

	public virtual void NRS_RaceEnd()
	{
	}

	public virtual void NRS_RaceStart()
	{
	}

	public virtual void NRS_UpdatePlayerList()
	{
	}

	public virtual void SendSample()
	{
	}

	public virtual void StartFinish()
	{
	}

	public virtual Quaternion GetDeRollRotation()
	{
		return default(Quaternion);
	}

	public virtual bool IsPropTriggerable()
	{
		return false;
	}

	public virtual bool IsRemote()
	{
		return false;
	}

	public virtual int GetRoomPos()
	{
		return 0;
	}

	public virtual void UpdateShadow()
	{
	}

	protected virtual void UpdateProp()
	{
	}

	public virtual bool IsShadow()
	{
		return false;
	}
}

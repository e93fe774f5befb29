/*
 * Plain data for one zone kind: its type, the terrain colour that selects it, a bit mask of player
 * roles, whether its effect starts on Enter or Touch, and the effect id. CreateInstance maps the
 * type to the matching ZoneObject subclass, and None or any unlisted type yields null.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoneObjectTemplate
{
	public ZoneType 				mType;
	public Color					mColor;
	public int						mTargetType;
	public ZoneEffectTriggerType	mEffectTriggerType;
	public int						mTriggerEffectID;
	
	public ZoneObjectTemplate ()
	{
		mType = ZoneType.None;
		mColor = Color.black;
		// Defaults are a black colour and the Enter trigger, while mTargetType stays 0, which
		// admits no player role.
		mEffectTriggerType = ZoneEffectTriggerType.Enter;
	}
	
	public virtual ZoneObject CreateInstance(uint playerId)
	{
		switch(mType)
		{
		case ZoneType.WaterSurface:
			return new ZOWaterSurface(playerId, this);
		case ZoneType.AccelerateOnce:
			return new ZOAccelerateOnce(playerId, this);
		case ZoneType.AcceleratePersist:
			return new ZOAcceleratePersist(playerId, this);
		case ZoneType.ResetDelay:
			return new ZOResetDelay(playerId, this);
		case ZoneType.ResetImme:
			return new ZOResetImme(playerId, this);
		case ZoneType.MiniN2OOnce:
			return new ZOMiniN2OOnce(playerId, this);
		case ZoneType.GravityPersist:
			return new ZOGravityPersist(playerId, this);
		case ZoneType.AcceleratePersistHeavy:
			return new ZOAcceleratePersistHeavy(playerId, this);
		case ZoneType.ResetImmeTouch:
			return new ZOResetImmeTouch(playerId, this);
		case ZoneType.HighSkyCamera:
			return new ZOHighSkyCamera(playerId, this);
		default:
			return null;
		}
	}
}

/*
 * Sets a numeric property on the effect actor's player when activated. If NeedToRecover is set, it
 * writes a separate recover value back on deactivation. The property type and value come either
 * from fixed config keys or, when PropertyType is zero, from runtime values in the effect
 * descriptor.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class CEEProperty : CoEffectElement
{
	protected int mPropertyType = 0;
	protected float mPropertyValue = 0;
	protected float mPropertyValueExtra = 0;//无用参数
	protected int mPropExecutor = 0;
	protected int mPropTarget = 0;
	protected bool mNeedToRecover;
	protected float mPropertyValueToRecover;
	protected string mPropertyValueType = string.Empty;

	protected int mPropRTType = 0;

	public CEEProperty(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		// The recover value is absolute. Deactivate writes it unchanged instead of undoing the
		// change, so a property set to 5 with a RecoverValue of 1 ends at 1.
		this.mNeedToRecover = cfg.GetFloat("NeedToRecover") != 0;
		this.mPropertyValueToRecover = cfg.GetFloat("RecoverValue");
		
		// Config values are floats and are truncated here, so a PropertyType of 3.7 becomes 3.
		mPropertyType = (int)cfg.GetFloat("PropertyType");
		mPropertyValue = cfg.GetFloat("PropertyValue");
		mPropertyValueExtra = cfg.GetFloat("PropertyValueExtra");//获取额外值，无用

		mPropExecutor = (int)cfg.GetFloat("PropExecutor");
		mPropTarget = (int)cfg.GetFloat("PropTarget");

		// Zero marks "no fixed type". In that case both the type and the value are replaced by
		// runtime values named by the RunTimePropertyType and RunTimePropertyValue keys, and the
		// configured PropertyValue is discarded.
		if (mPropertyType == 0)
		{
			mPropertyType = desc.GetRTInt(cfg.GetString("RunTimePropertyType"));
			mPropertyValue = desc.GetRTFloat(cfg.GetString("RunTimePropertyValue"));
		}

		mPropRTType = desc.GetRTInt(cfg.GetString("RunTimePropertyValue1"));

		mPropertyValueType = cfg.GetString("PropertyValueType");

		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
		CoEffectActor effectActor = GetActor(mEffectActorID);//根据mEffectActorID获得行动者
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();//获取玩家
		if (player == null) return;

		uint propertyValueUint = 0;
		//获取Executor属性
		if (!string.IsNullOrEmpty(mPropertyValueType) && mPropertyValueType.Equals("Target"))
		{//若PropertyValueType属性为Target
			CoEffectActor effectTarget = GetActor(mPropTarget);//根据PropTarget获得行动者
			if (effectTarget != null && effectTarget.GetPlayer() != null)
				propertyValueUint = (uint)effectTarget.GetPlayer().GetPlayerId();
		}
		else
		{
			CoEffectActor effectOwner = GetActor(mPropExecutor);//根据PropExecutor获得行动者
			if (effectOwner != null && effectOwner.GetPlayer() != null)
				propertyValueUint = (uint)effectOwner.GetPlayer().GetPlayerId();
			if (effectOwner != null && effectOwner.GetSceneObject() != null)
				propertyValueUint = 0;
		}

		// The previous value is not saved, so only mPropertyValueToRecover can later set it back.
		player.SetProperty(mPropertyType, mPropertyValue);//为player设置属性
	}

	public override void Deactivate()
	{
		// Without NeedToRecover, the property keeps the value set on activation.
		if (!mNeedToRecover) return;

		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null) return;

		uint propertyValueUint = 0;
		if (!string.IsNullOrEmpty(mPropertyValueType) && mPropertyValueType.Equals("Target"))
		{
			CoEffectActor effectTarget = GetActor(mPropTarget);
			if (effectTarget != null && effectTarget.GetPlayer() != null)
				propertyValueUint = (uint)effectTarget.GetPlayer().GetPlayerId();
		}
		else
		{
			CoEffectActor effectOwner = GetActor(mPropExecutor);
			if (effectOwner != null && effectOwner.GetPlayer() != null)
				propertyValueUint = (uint)effectOwner.GetPlayer().GetPlayerId();
			if (effectOwner != null && effectOwner.GetSceneObject() != null)
				propertyValueUint = 0;
		}
		

		player.SetProperty(mPropertyType, mPropertyValueToRecover);
	}
}

/*
 * Holds one prop's configuration; PropManager.Initialize fills one instance per config row. Prop
 * reads bit 0 of mPipelineType to decide whether there is an aim stage. It also reads the aim and
 * process effect ids, the effect parameters, mAIMissChance for fake aiming and mTriggerFrequence
 * for its trigger timer.
 */
using System;

[Serializable]
public class PropTemplate
{
	/// <summary>道具ID</summary>
	public int mID;
	
	/// <summary>道具名称</summary>
	public String mName;
	
	/// <summary>图标</summary>
	public String mIcon;
	
	/// <summary>互斥类型(自己指自己)</summary>
	public int mMutexType;
	
	/// <summary>互斥优先级</summary>
	public int mMutexPriority;
	
	/// <summary>禁用触发条件</summary>
	public int mForbidTriggerCondition;
	
	/// <summary>强制终止条件</summary>
	public int mForceStopCondition;
	
	/// <summary>需要经过的状态</summary>
	public int mPipelineType;
	
	/// <summary>瞄准效果</summary>
	public int mAimEffectTemplateID;
	
	/// <summary>瞄准范围</summary>
	public float mAbleRange;
	
	/// <summary>瞄准miss率[0,1]</summary>
	public float mAIMissChance;
	
	/// <summary>执行效果ID</summary>
	public int mProcessEffectTemplateID;
	
	/// <summary>效果参数(INT)</summary>
	public int mEffectParamInt0;
	
	/// <summary>效果参数(FLOAT)</summary>
	public float mEffectParamFloat0;
	
	/// <summary>效果参数触发频率(FLOAT)</summary>
	public float mTriggerFrequence;
	
	/// <summary>触发附属道具</summary>
	public int mTriggerSubPropID;
	
	/// <summary>追踪类型:0:玩家自己1:目标玩家2:赛道点3:RaceRoute路线编号</summary>
	public int mTargetType;
	
}

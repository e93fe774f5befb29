/*
 * Plays a named animation on the effect actor when activated and, if Rewind is set, stops that
 * same animation on deactivation.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;


[Serializable]
public class CEEPlayAnim : CoEffectElement
{
	protected string mAnimation;//播放动画
	protected bool mRewind;//是否支持回滚

	public CEEPlayAnim(CoEffect owner)
		: base(owner)
	{
		mAnimation = string.Empty;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAnimation = cfg.GetString("AnimName");//获取需动画名
		// A missing AnimName is stored as an empty string, so PlayAnimation and StopAnimation
		// receive an empty string rather than null.
		if (mAnimation == null)
		{
			mAnimation = string.Empty;
		}
		this.mRewind = cfg.GetFloat("Rewind") != 0;//是否回滚动画
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{}

	public override void Activate()
	{//根据mEffectActorID获取行动者，调用播放动画方法
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		effectActor.PlayAnimation(mAnimation);
	}

	public override void Deactivate()
	{//mRewind是否为真，真则调用行动者的StopAnimation方法
		// Without Rewind, the animation is left running or finished as it is when the effect ends.
		if (!mRewind) return;
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		effectActor.StopAnimation(mAnimation);
	}
}

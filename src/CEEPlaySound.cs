/*
 * Plays a configured sound on the sound actor's object when activated and deletes it on
 * deactivation. Unless PlayAlways is set, the sound plays only if the executor's or the target's
 * player is being watched. The Sound handle returned by SoundManager is kept in mSoundPlayer, so
 * Deactivate can delete it.
 */
using System;
using UnityEngine;

[Serializable]
public class CEEPlaySound : CoEffectElement
{
	protected bool mPlayAlways;//是否总是播放
	protected int mExecutorEffectActorID;//执行行动者
	protected int mTargetEffectActorID;//目标行动者
	protected int mSoundEffectActorID;
	protected string mSoundName = null;//音效名
	protected bool mLoop = false;//是否为循环
	protected float mMinDistance = 0;//最小距离
	protected float mMaxDistance = 0;//最大距离
	protected Sound mSoundPlayer = null;

	public CEEPlaySound(CoEffect owner)
		: base(owner)
	{
		// This default is overwritten from the PlayAlways key in InternalInitialize.
		mPlayAlways = true;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		//初始化
		this.mPlayAlways = cfg.GetFloat("PlayAlways") != 0;
		mExecutorEffectActorID = (int)cfg.GetFloat("ExecutorEffectActorID");//获取执行行动者id
		mTargetEffectActorID = (int)cfg.GetFloat("TargetEffectActorID");//获取目标行动者id
		mSoundEffectActorID = (int)cfg.GetFloat("SoundEffectActorID");

		mSoundName = cfg.GetString("SoundName");//设置声音资源名
		this.mLoop = cfg.GetFloat("Loop") != 0;//设置声音循环
		mMinDistance = cfg.GetFloat("MinDistance");//设置声音最近距离
		mMaxDistance = cfg.GetFloat("MaxDistance");//设置声音最远距离
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	/// <summary>
	/// Checks the executor first and then the target, and either one being watched is enough. A
	/// missing actor or player counts as not watched.
	/// </summary>
	protected virtual bool IsPlayable()
	{//若是执行行动者或目标的玩家正被观看则返回true
		CoEffectActor effectActorOwner = GetActor(mExecutorEffectActorID);
		if (effectActorOwner != null)
		{//根据ID获取行动者
			Player player = effectActorOwner.GetPlayer();
			if (player != null && player.IsBeingWatched())
			{//并得到行动者的玩家
				return true;
			}
		}
		CoEffectActor effectActorTarget = GetActor(mTargetEffectActorID);//根据ID获取行动者
		if (effectActorTarget != null)
		{//若获取的行动者不为空则获取其玩家
			Player player = effectActorTarget.GetPlayer();
			if (player != null && player.IsBeingWatched())
			{//若玩家不为空且正被观看
				return true;
			}
		}
		return false;
	}

	public override void Activate()
	{//激活CoEffectElement
		if (!mPlayAlways)
		{//若不是一直播放
			if (!IsPlayable())
				return;
		}

		// If the sound actor is missing, playObj stays null and is passed to SoundManager
		// unchanged.
		GameObject playObj = null;
		CoEffectActor soundEA = GetActor(mSoundEffectActorID);
		if (soundEA != null)
		{
			playObj = soundEA.GetActor();//获取声音效果绑定对象
		}
		//从音效管理，静态类中得到播放声音的Sound对象
		mSoundPlayer = SoundManager.PlaySoundAtObj(playObj, mSoundName, mLoop, mMinDistance, mMaxDistance);
	}

	public override void Deactivate()
	{//若mSoundPlayer不为空则删除它
		if (mSoundPlayer != null)
		{
			mSoundPlayer.Delete();
			mSoundPlayer = null;
		}
	}
}

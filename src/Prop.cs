/*
 * Runs one prop instance through pipeline states held in mCurrentPipelineState: 1 is aiming, 2 is
 * processing, and lower values come before aiming. Initialize copies the executor and target from
 * a PropDesc. Aiming is either StartAim then EndAim, where an effect picks the target, or
 * StartAimFake, TickAimFake and EndAimFake, where the caller supplies targets and a miss chance
 * applies. StartProcess creates the process effect with the executor, target and template
 * parameters. Update ends the prop once that effect is gone or finished, which makes IsFinished
 * true.
 */
using System;

[Serializable]
public class Prop
{
	protected uint mInstanceID;
	protected PropTemplate mTemplate;
	
	/// <summary>当前所在的道具流水线位置</summary>
	protected int mCurrentPipelineState;
	
	/// <summary>发起者类型:0:玩家取得道具1:固定发射带</summary>
	protected int mExecutorType;
	
	/// <summary>发起者ID</summary>
	protected int mExecutorID;
	
	/// <summary>目标类型:0:玩家自己1:目标玩家2:赛道点3:RaceRoute路线编号</summary>
	protected int mTargetType;
	
	/// <summary>目标ID</summary>
	protected int mTargetID;
	
	/// <summary>瞄准效果的实例ID</summary>
	protected int mEffectIDAim;

	/// <summary>执行效果的实例ID</summary>
	protected int mEffectIDProcess;

	/// <summary>是否应该结束道具</summary>
	protected bool mIsFinished;

	/// <summary>触发频率已经持续的时间</summary>
	protected float mEscapedTime;

	/// <summary>被追踪对象产生的效果实例ID</summary>
	protected int mAimedEffectInstanceID;
	
	/// <summary>已经运行的时间</summary>
	protected float mRunTimeDuration;

	public Prop(uint id)
	{
		mTemplate = new PropTemplate();
		
		mExecutorType = 0;
		mTargetType = 0;
		// -1 means no run-time override. ResetDuration replaces it, and StartProcess passes it as
		// RunTimeDuration.
		mRunTimeDuration = -1f;

		mInstanceID = id;
	}

	/// <summary>
	/// Destroys both the aim and process effects and zeroes their ids. PropManager calls this from
	/// DestroyProp and Reset.
	/// </summary>
	public virtual void Terminate()
	{
	    Singleton<EffectManager>.Instance().DestroyCoEffect(mEffectIDAim);
	    mEffectIDAim = 0;
		
	    Singleton<EffectManager>.Instance().DestroyCoEffect(mEffectIDProcess);
	    mEffectIDProcess = 0;
	}
	
	public virtual UInt32 GetID()
	{
		return mInstanceID;
	}
	
	public virtual void Update(float deltaTime)
	{
		// Only the process stage is ticked here; aiming is driven by the explicit aim calls.
		if (mCurrentPipelineState != 2)
			return;
		
		CoEffect process = Singleton<EffectManager>.Instance().GetCoEffect(mEffectIDProcess);
		
		if (process == null || process.IsFinished())
			EndProcess();
	}
	
	public virtual bool Initialize(PropDesc desc, PropTemplate template)
	{
		mTemplate = template;
		mCurrentPipelineState = desc.mInitialPipelineState;
		mExecutorType = desc.mExecutorType;
		mExecutorID = desc.mExecutorID;
		
		// Bit 0 of mPipelineType marks a prop that has an aim stage. For example, mPipelineType 0
		// has bit 0 clear, so the target defaults to the executor. mPipelineType 1 leaves the
		// target unset until aiming.
		int mask = 1 << 0;
		if ((mTemplate.mPipelineType & mask) == 0)
		{
		    mTargetType = desc.mExecutorType;
		    mTargetID = desc.mExecutorID;
		}

		// An initial state above 1 skips aiming, so the target must come from the descriptor. For
		// example, state 2 takes desc.mTargetType and desc.mTargetID and overwrites the executor
		// default.
		if (mCurrentPipelineState > mask)
		{
			mTargetType = desc.mTargetType;
			mTargetID = desc.mTargetID;
		}
		
		return true;
	}

	public virtual PropTemplate GetTemplate()
	{
		return mTemplate;
	}
	
	public virtual int GetTargetID()
	{
		return mTargetID;
	}
	
	public virtual void SetTargetType(int t)
	{
		mTargetType = t;
	}
	
	public virtual void SetTargetID(uint t)
	{
		mTargetID = (int)t;
	}

	public virtual bool StartAim()
	{
		int mask = 1 << 0;
		// Refuses when the prop is already past the aim state or its template has no aim bit.
		if (mCurrentPipelineState > mask)
			return false;
			
		if ((mTemplate.mPipelineType & mask) == 0)
			return false;
			
		mCurrentPipelineState = 1;
		
		CoEffectDesc effectDesc = new CoEffectDesc();
		effectDesc.mTemplateID = mTemplate.mAimEffectTemplateID;

		mEffectIDAim = Singleton<EffectManager>.Instance().CreateCoEffect(effectDesc);
		
		return true;
	}

	public virtual bool EndAim()
	{
		// Returns true when aiming was skipped or already passed, so the caller can go on to
		// processing.
		if (mCurrentPipelineState > 1)
			return true;
			
		CoEffect aim = Singleton<EffectManager>.Instance().GetCoEffect(mEffectIDAim);
		
		if (aim != null)
		{
		    // The aim effect reports the chosen target through named outputs, which must be read
		    // before the effect is destroyed.
		    mTargetType = aim.GetOutPutInt("RTTI_O_EASTargetType");
		    mTargetID = aim.GetOutPutInt("RTTI_O_EASTargetID");
		    
		    Singleton<EffectManager>.Instance().DestroyCoEffect(mEffectIDAim);
		    mEffectIDAim = 0;
		    
		    // Both the type and the id must be positive. For example, type 1 with id 0 fails and
		    // is handled as a miss.
		    if (mTargetType > 0 && mTargetID > 0)
				return true;
			
			// On a miss, a separate effect is created from AIM_START_ID plus EAS_PropFakeHit, with
			// the executor as its parameters, and the method returns false.
			CoEffectDesc fakeDesc = new CoEffectDesc();
			fakeDesc.mTemplateID = EffectFactory.AIM_START_ID + (int)EffectDefine.EAS_PropFakeHit;
			fakeDesc.mRTParamInt.Add("RTTI_EAExecutorType0", mExecutorType);
			fakeDesc.mRTParamInt.Add("RTTI_EAExecutorID0", mExecutorID);
			    
			Singleton<EffectManager>.Instance().CreateCoEffect(fakeDesc);
			
			return false;
		}
		
		// When the aim effect is already gone, no target is read and the method returns false.
		return false;
	}

	public virtual bool StartAimFake()
	{
		int mask = 1 << 0;
		if (mCurrentPipelineState > mask)
			return false;
			
		if ((mTemplate.mPipelineType & mask) == 0)
			return false;
			
		mCurrentPipelineState = 1;
		// Fake aiming starts with no target; TickAimFake supplies one each frame.
		mTargetType = 0;
		mTargetID = 0;
		
		return true;
	}

	public virtual void TickAimFake(int targetType, int targetID)
	{
		if (mCurrentPipelineState != 1)
			return;
		
		// Only a change of target id affects the marker effect. A new id of 0 destroys the marker,
		// and an old id of 0 creates one. Switching directly between two nonzero ids keeps the
		// existing marker.
		if (mTargetID != targetID)
		{
			if (targetID == 0)
				DestroyAimedEffect();
			
			if (mTargetID == 0)
				CreateAimedEffect(targetType, targetID);
		}
		
		mTargetType = targetType;
		mTargetID = targetID;
	}

	public virtual bool EndAimFake()
	{
		if (mCurrentPipelineState > 1)
			return true;
			
		DestroyAimedEffect();
		
		if (mTargetType > 0 && mTargetID > 0)
			if (UnityEngine.Random.Range(0, 1.0f) >= this.mTemplate.mAIMissChance)
				return true;
			else
			{
				mTargetType = 0;
				mTargetID = 0;
				return false;
			}
		else
			return false;
	}

	protected virtual void CreateAimedEffect(int targetType, int targetID)
	{
		// Only a positive type and id create a marker; otherwise mAimedEffectInstanceID is left
		// unchanged.
		if (targetType > 0 && targetID > 0)
		{
		    CoEffectDesc aimedEffectDesc = new CoEffectDesc();
		    aimedEffectDesc.mTemplateID = EffectFactory.AIM_START_ID + 1;
		    aimedEffectDesc.mRTParamInt.Add("RTTI_EATargetType0", targetType);
		    aimedEffectDesc.mRTParamInt.Add("RTTI_EATargetID0", targetID);
		    mAimedEffectInstanceID = Singleton<EffectManager>.Instance().CreateCoEffect(aimedEffectDesc);
		}
	}

	protected virtual void DestroyAimedEffect()
	{
	    Singleton<EffectManager>.Instance().DestroyCoEffect(mAimedEffectInstanceID);
	    mAimedEffectInstanceID = 0;
	}

	public virtual void StartProcess()
	{
		// Any state up to 2 may start processing, so aiming can be skipped. Later states return
		// without doing anything.
		if (mCurrentPipelineState > 2)
			return;
		
		mCurrentPipelineState = 2;
		
		CoEffectDesc effectDesc = new CoEffectDesc();
		effectDesc.mTemplateID = mTemplate.mProcessEffectTemplateID;

		effectDesc.mRTParamInt.Add("RTTI_EAExecutorType0", mExecutorType);
		effectDesc.mRTParamUInt.Add("RTTI_EAExecutorID0", (uint)mExecutorID);
		    
		effectDesc.mRTParamInt.Add("RTTI_EATargetType0", mTargetType);
		effectDesc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)mTargetID);
		    
		effectDesc.mRTParamInt.Add("RTTI_EEParamInt0", mTemplate.mEffectParamInt0);
		effectDesc.mRTParamFloat.Add("RTTI_EEParamFloat0", mTemplate.mEffectParamFloat0);
		// Passes -1 when ResetDuration was never called.
		effectDesc.mRTParamFloat.Add("RunTimeDuration", mRunTimeDuration);
		    
		mEffectIDProcess = Singleton<EffectManager>.Instance().CreateCoEffect(effectDesc);		
	}

	public virtual void EndProcess()
	{
	    Singleton<EffectManager>.Instance().DestroyCoEffect(mEffectIDProcess);
	    mEffectIDProcess = 0;
	    // Marks the prop finished. Removing it from PropManager still happens only through
	    // DestroyProp or Reset.
	    mIsFinished = true;
	}

	public virtual bool IsFinished()
	{
		return mIsFinished;
	}

	public virtual void ForceToFinish()
	{
		mIsFinished = true;
	}

	protected virtual void TickTrigger(float deltaTime)
	{
		// Frequencies below 0.001 turn the timer off, which also keeps the division below away
		// from zero.
		if (mTemplate.mTriggerFrequence < 0.001f)
		    return;
				
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		// Only props whose executor is the host player accumulate time.
		if (mExecutorID != hostPlayer.GetPlayerId())
		    return;
			
		mEscapedTime += deltaTime;

		// For example, a frequency of 2 gives a 0.5 s interval. Escaped time of 0.6 then drops to
		// 0.1, keeping the remainder. Only one interval is removed per call.
		float triggerInterval = 1.0f / mTemplate.mTriggerFrequence;
		
		if (mEscapedTime >= triggerInterval)
		    mEscapedTime -= triggerInterval;
	}
	
	public virtual void ResetDuration(float life)
	{
		mRunTimeDuration = life;
	}
}

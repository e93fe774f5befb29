/*
 * Runs a countdown. Begin starts it, and Update, called each frame, shows a digit CoEffect and a
 * ding each time the whole number changes. It then notifies twice through INotifyFinishCountDown.
 * OnFinishCountDown fires when the countdown time passes, together with the Over sound.
 * OnFinishCountDownProcess fires once the Over clip's length has also passed, when End stops the
 * timer.
 */
using System;
using UnityEngine;

[Serializable]
public class FinishCountDown
{
	readonly float COUNT_DWON_TIME = 10.0f;
	
	bool	mIsBegin = false;
	bool	mIsShowEffect = false;										// 是否显示特效(倒数特效和结束特效)
	float	mCountDownTime;												// 倒数时间
	float	mTickTime = 0;												// 累计时间
	int		mCurNum = 0;												// 当前倒数数字数字
	int		mEffectID = 0;												// 当前倒数特效的ID
	Sound	mSound = null;												// 倒数声效
	bool	mHasNotifyFinish = false;									// 是否通知游戏此次倒数结束
	float	mEndNotifyTime = 0;											// 结束倒数通知倒计时时间, 最晚此时间之后将通知游戏倒数已经结束, 由结束音效决定
	INotifyFinishCountDown mNotify = null;
	
	public FinishCountDown(INotifyFinishCountDown notify)
	{
		mCountDownTime = COUNT_DWON_TIME;
		mNotify = notify;
	}
	
	public virtual void Update(float deltaTime)
	{
		if(!mIsBegin)
			return;
			
		mTickTime += deltaTime;
		if(!mHasNotifyFinish && mTickTime >= mCountDownTime)							// 若此时间已经过了, 则肯定需要通知游戏系统, 此计时器已经结束
			EndAndNotify();
		
		if(mTickTime >= mEndNotifyTime)
			EndProcessAndNotify();
		
		if(mIsShowEffect && mTickTime <= mCountDownTime && mCurNum != 0)					// 倒数没结束, 并且倒数特效也没显示完, 需要显示倒数特效
		{
			// The digit comes from the fixed 10-second constant, not from mCountDownTime. Example:
			// at tick 0.5, floor(9.5) = 9 matches the 9 shown by Begin, so nothing changes; at 1.2
			// it becomes 8, and a new effect and ding start. Once 0 is shown, the mCurNum != 0
			// test stops further digits.
			int curNum = Mathf.FloorToInt(COUNT_DWON_TIME - mTickTime);
			if(mCurNum != curNum)
			{
				mEffectID = CreateEffect(curNum);
				mCurNum = curNum;
				
				if(mSound != null)
				{
					mSound.Delete();
					mSound = null;
				}
				mSound = SoundManager.Instance().PlaySound(ESndGameSound.FinishCountDown_Ding);
			}
		}
	}
	
	public virtual bool	IsBegin() { return mIsBegin; }
	public virtual bool IsShowEffect() { return mIsShowEffect; }
	public virtual void Begin(bool showEffect) {Begin(COUNT_DWON_TIME,showEffect);}
	public virtual void Begin(float time, bool showEffect)
	{
		mIsBegin = true;
		mIsShowEffect = showEffect;
		mCountDownTime = time;
		mTickTime = 0;
		mCurNum = 9;

		// 播放倒数特效
		if(mIsShowEffect)
		{
			mEffectID = CreateEffect(mCurNum);
			mSound = SoundManager.Instance().PlaySound(ESndGameSound.FinishCountDown_Ding);
		}

		mHasNotifyFinish = false;								// 赋值标志
		// Example: with a 10-second countdown and a 1.5-second Over clip, OnFinishCountDown fires
		// at 10 and OnFinishCountDownProcess at 11.5. Without a clip, both fire in the same
		// Update.
		AudioClip clip = SoundManager.GetGameSound(ESndGameSound.FinishCountDown_Over);
		if(clip)												// 是否播放结束音效, 从倒数结束处算起, 最长要等这么长时间
			mEndNotifyTime = mCountDownTime + clip.length;
		else
			mEndNotifyTime = mCountDownTime;
	}
	
	public virtual void	End()		
	{
		mIsBegin = false;
		StopEffectAndSound();
	}
	
	public virtual void StopEffectAndSound()
	{
		mIsShowEffect = false;
		if(mEffectID != 0)
		{
			DelEffect(mEffectID);
			mEffectID = 0;
		}
		
		if(mSound != null)
		{
			mSound.Delete();
			mSound = null;
		}
	}
	
	void EndAndNotify()
	{
		StopEffectAndSound();
		
		mSound = SoundManager.Instance().PlaySound(ESndGameSound.FinishCountDown_Over);
		
		if(mNotify != null)
			mNotify.OnFinishCountDown();
		
		mHasNotifyFinish = true;
	}
	
	void EndProcessAndNotify()
	{
		End();
		if(mNotify != null)
			mNotify.OnFinishCountDownProcess();
	}
	
	/// <summary>
	/// Returns 0 without creating anything for numbers outside 0–9. Otherwise it returns the new
	/// CoEffect id, which is 0 if creation failed.
	/// </summary>
	int CreateEffect(int number)
	{
		if(number < 0 || number > 9)
			return 0;
		
		CoEffectDesc newDesc = new CoEffectDesc();	
		newDesc.mTemplateID = EffectFactory.OP_START_ID + 6; //倒计时数字特效ID
		newDesc.mRTParamString.Add("RTTI_Node0", "0-9");
		newDesc.mRTParamString.Add("RTTI_Texture0", "Effect/Screen/FinishCountDown/" + Convert.ToString(number));
		
		return EffectManager.Instance().CreateCoEffect(newDesc);
	}
	
	void DelEffect(int effectID)
	{
		if(mEffectID == 0)
			return;
		
		CoEffect ce = EffectManager.Instance().GetCoEffect(effectID);
		if(ce != null)
			EffectManager.Instance().DestroyCoEffect(effectID);
		
		effectID = 0;
	}
}

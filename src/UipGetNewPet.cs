/*
 * A modal dialog that plays an egg-opening animation for an awarded pet and then hands over to the
 * pet info page. ShowGetNewPet wobbles the egg and starts a callback chain. EggAnimCallBack fades
 * the egg out and plays the fire frame animation. FireAnimCallBack then shows the award on
 * UipPetInfo, posts a toast and hides the dialog. The pet and the flags stored by ShowGetNewPet
 * are read only by that final callback, after the animation ends.
 */
using UnityEngine;
using System;

[Serializable]
public class UipGetNewPet : UiDialogValteLin {

	public	UiBox			mEggBg;
	public  UiBox			mEggImg;
	public	UiLabel			mRewardLabel;
	public	UiBox			mFireBox;

	public	UiButton		mTouchBtn;
	
	public  int				mRepeatTime1    = 2;     //神奇蛋动画 
	public  int				mRepeatTime2    = 3;     //摇摆的次数 
	/// <summary>
	/// This is the pause after each slow wobble, before the wobble repeats.
	/// </summary>
	public	float			mDelayTime;
	public	float			mRotateAngle;
	public	float			mRotateTime;				//一次动画的时间 
	/// <summary>
	/// Scales the step time for the fast wobbles; 0.1 times 0.25 gives 0.025.
	/// </summary>
	public	float			mSpeedRatio;
	
	public	float			mFadeOutTime;
	
	private PetInfo			mPetInfo;
	/// <summary>
	/// This is passed to ShowAwardPage. It and the two flags below are set by ShowGetNewPet and
	/// read by FireAnimCallBack.
	/// </summary>
	private ELastOperation	mLastOperation;	
	private bool			mIsNewPet;
	private	bool			mIsMaxLevel;
	
	
	public UipGetNewPet ()
	{
		mRotateAngle        = 5;
		mRotateTime         = 0.1f;
		mSpeedRatio         = 0.25f;
		
		mFadeOutTime		= 0.6f;
		
		mLastOperation		= ELastOperation.LO_None;
		mIsNewPet			= true;
	}

	protected override void CreateChild ()
	{
		AddControl(mEggBg);
		AddControl(mEggImg);
		AddControl(mRewardLabel);
		AddControl(mFireBox);
		AddControl(mTouchBtn);
	}

	protected override void OnShow()
	{
		UiPageAnimationManager.AnimInfo anim	= null;
		
		// Both animations are registered under the name Show: a linear fade-in and a scale popup.
		anim					                = UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		anim.mDependsTime		= false;
		
		anim					     = UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, 
                                                                                UiPageAnimationManager.EaseType.easeOutQuad,
                                                                                80, 60, 30, 30, 0.2f, 0.2f);
		anim.mDependsTime		= false;
	}
	
	public virtual void	ShowGetNewPet(PetInfo petInfo, ELastOperation lastOper, bool isNewPet, bool isMaxLevel)
	{
		if ( petInfo == null )
			return;
        float rotateTime = mRotateTime;
		// The steps rotate by +a, -2a, +2a, -2a, +a, so the egg ends where it started. They take
		// t, 2t, 2t, 2t and t, which with a of 5 and t of 0.1 makes a 0.8 second wobble.
		UiSequence act11        = UiSequence.Create(UiRotateBy.Create(rotateTime, mRotateAngle), 
							                            UiRotateBy.Create(2 * rotateTime, -2 * mRotateAngle),
							                            UiRotateBy.Create(2 * rotateTime, 2 * mRotateAngle), 
							                            UiRotateBy.Create(2 * rotateTime, -2 * mRotateAngle),
							                            UiRotateBy.Create(1 * rotateTime, mRotateAngle, 0)
					    );
		// The fast wobble repeats the same steps at a quarter of the step time by default, 0.2
		// seconds in all.
		rotateTime              = rotateTime * mSpeedRatio;
		UiSequence act12        = UiSequence.Create(UiRotateBy.Create(rotateTime, mRotateAngle), 
							                            UiRotateBy.Create(2 * rotateTime, -2 * mRotateAngle),
							                            UiRotateBy.Create(2 * rotateTime, 2 * mRotateAngle), 
							                            UiRotateBy.Create(2 * rotateTime, -2 * mRotateAngle),
							                            UiRotateBy.Create(1 * rotateTime, mRotateAngle, 0)
					    );
		
		// Carries the pet as its parameter into EggAnimCallBack once both wobble series finish.
		UiCallFuncTO callFunc 	= UiCallFuncTO.Create(this, petInfo);
		callFunc.mCallFuncTO 	= this.EggAnimCallBack;
		
		UiSequence act21        = UiSequence.Create(UiEaseBounceOut.Create(act11), UiDelayTime.Create(mDelayTime));
		// With the defaults, the order is two bounced slow wobbles, each followed by mDelayTime,
		// then three fast wobbles, then the callback.
		UiSequence act22        = UiSequence.Create(UiRepeat.Create(act21, (uint)mRepeatTime1), 
														UiRepeat.Create(act12, (uint)mRepeatTime2),callFunc);
		
		mEggImg.Show();
		mEggImg.SetAlpha(1.0f);
	
		// Stopping earlier actions lets a repeated call restart the sequence instead of running
		// two at once.
		mEggImg.StopAllActions();
		mEggImg.RunUiAction(act22);
		
		mPetInfo				= petInfo;
		
		// A dialog that is already visible keeps showing, and only its animation restarts.
		if ( !IsVisible() )
			ShowModal();
		
		mLastOperation			= lastOper;
		mIsNewPet				= isNewPet;
		mIsMaxLevel				= isMaxLevel;
		
		SoundManager.Instance().PlayGuiSound(ESndUiSound.EggMove);
	}
	
	public	override void	OnButtonClick(UiButton button, int type)
	{
		if ( type == 0 )
			DoButtonAction(button);
	}
	
	private	bool	DoButtonAction(UiControl button)
	{
		if ( button == mTouchBtn )
		{
		}

		return false;
	}
	
	private	void			EggAnimCallBack(object callTarget, object param)
	{
		UiCallFuncTO callFunc 	= UiCallFuncTO.Create(callTarget, param);
		callFunc.mCallFuncTO 	= this.FireAnimCallBack;
		
		// The egg fades over mFadeOutTime while the fire animation plays on mFireBox.
		UiFadeOut eggFadeOut    = UiFadeOut.Create(mFadeOutTime);
		mEggImg.RunUiAction(eggFadeOut);
		
		mFireBox.StopAllActions();
		// Plays a cached frame animation at 0.07 seconds per frame; the callback then forwards the
		// same pet parameter to FireAnimCallBack.
		mFireBox.RunUiAction(UiSequence.Create(UiFrameAnim.CreateFromCache(0.07f, "KaiBaoXiang", true), callFunc));
	}
	
	private	void	FireAnimCallBack(object callTarget, object param)
	{
		PetInfo  petInfo = param as PetInfo;

		// Without a pet, the dialog just closes.
		if ( petInfo == null )
			Hide();
		else
		{
			UipPetInfo	infoPage	= (UipPetInfo) UiManager.Instance().GetUiPage(typeof(UipPetInfo));
			infoPage.ShowAwardPage(petInfo, mLastOperation);
		
			// Toast message ids pick the case: a new pet, a pet already at max level, or otherwise
			// a level-up, which also plays the info page's level-up effect.
			if ( mIsNewPet )
				SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(11006), petInfo.GetPetName()));
			else if ( mIsMaxLevel )
				SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(11012), petInfo.GetPetName()));
			else 
			{
				infoPage.PlayLevelUPEffect();
				SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(11011), petInfo.GetPetName()));
			}

			Hide();
			
			SoundManager.Instance().PlayGuiSound(ESndUiSound.GetNewPet);
		}
	}
}

/*
 * Shows the story chapter page: five career boxes, each marked locked, finished or with its pass
 * count, plus a detail panel for the selected career. OnShow assigns ids, refreshes states and
 * pops the boxes in one after another. When the last box finishes, AfterShowAnim sets mAfterShow,
 * which gates every click, and selects a career. ShowFleetInfo fills the panel, stores the
 * selection in PlayerInfoManager, makes the chosen box jump and plays the star and portrait
 * animations. On a first game, the page also handles tutorial steps 20 and 21.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UipStory : UiPageValteLin, IUnlockAllLevel, ITutorial {

	[NonSerialized]
	private const uint MAX_CAREER_STAR = 4;

	public UiBox mBigBoard;
	public UiBox mCartoonBg;
	public UiBox mCartoonTitle;
	public UiBox[] mFootPrintLv1;
	public UiBox[] mFootPrintLv2;
	public UiBox[] mFootPrintLv3;
	// Five chapter boxes, careers 1 to 5, as the page's prefab holds them.
	public UiCareerBox[] mCareerBox = new UiCareerBox[5];
	public UiBox[] mCareerStar;
	public UiBox mCareerImgBgLeft;
	public UiBox mCareerImgBgRight;
	public UiBox mCareerImg;
	public UiLabel mCareerName;
	public UiLabel mCareerDesc;
	public UiLabel mCareerReward;
	public UiButton mGoBtn;
	public Texture2D[] mFacebooks;
	/// <summary>
	/// Stagger between boxes or stars: item i waits i times this before animating.
	/// </summary>
	public float mStarDeltaTime = 0.1f;
	/// <summary>
	/// Starting pivot scale of boxes and stars; they shrink to 1 over mAnimTime.
	/// </summary>
	public float mScaleFrom = 4;
	public float mAnimTime = 0.5f;
	public float mJumpTime = 0.4f;
	/// <summary>
	/// Rest after each jump of the selected box; with the defaults, it jumps every 1.2 seconds.
	/// </summary>
	public float mJumpDelay = 0.8f;
	public float mJumpHeight = 20;
	public int mJumpCount = 2;
	public float mFacebookScaleFrom = 3;
	/// <summary>
	/// False until the show animation ends and again after hide; DoButtonAction ignores clicks
	/// while it is false.
	/// </summary>
	private bool mAfterShow;

	protected override void CreateChild(){
		AddControl(mBigBoard);
		AddControl(mCartoonBg);
		AddControl(mCartoonTitle);
		AddControl(mFootPrintLv1);
		AddControl(mFootPrintLv2);
		AddControl(mFootPrintLv3);
		AddControl(mCareerBox);
		AddControl(mCareerStar);
		AddControl(mCareerImgBgLeft);
		AddControl(mCareerImgBgRight);
		AddControl(mCareerImg);
		AddControl(mCareerName);
		AddControl(mCareerDesc);
		AddControl(mCareerReward);
		AddControl(mGoBtn);
	}

	protected override void Init(){
	}

	protected override void OnShow(){
		// Tutorial notifications are registered only during a first game; OnHide unregisters under
		// the same check.
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().RegisterNotify(this);
		}
		InitializeCareerBox();
		RefreshAllCareers();
		CareerManager.Instance().RegisterNotify(this);
		PlayShowAnim();
	}

	protected override void OnHide(){
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		}
		CareerManager.Instance().UnRegisterNotify(this);
		mAfterShow = false;
	}

	/// <summary>
	/// Does nothing with fewer than five boxes. InitOrgPos stores each position so that ResetPos
	/// can return to it.
	/// </summary>
	private void InitializeCareerBox(){
		if (mCareerBox.Length < 5)
		{
			return;
		}
		mCareerBox[0].SetCareerId(1);
		mCareerBox[1].SetCareerId(2);
		mCareerBox[2].SetCareerId(3);
		mCareerBox[3].SetCareerId(4);
		mCareerBox[4].SetCareerId(5);
		for (int i = 0; i < mCareerBox.Length; i++)
		{
			mCareerBox[i].InitOrgPos();
		}
	}

	/// <summary>
	/// Clears the highlight, stops the jump loop and restores the stored position on every box.
	/// </summary>
	private void ResetCareerBox(){
		for (int i = 0; i < mCareerBox.Length; i++)
		{
			mCareerBox[i].SetSelected(false);
			mCareerBox[i].StopAllActions();
			mCareerBox[i].ResetPos();
		}
	}

	private void RefreshAllCareers(){
		ResetCareerBox();
		RefreshCareerBox(1);
		RefreshCareerBox(2);
		RefreshCareerBox(3);
		RefreshCareerBox(4);
		RefreshCareerBox(5);
	}

	/// <summary>
	/// A locked career shows the lock text. A fully passed career shows only the finish text, which
	/// stays empty unless IsFinishCareer holds. Otherwise the box gets a composed count; for
	/// example, 3 of 8 passed passes 3 and 8.
	/// </summary>
	private void RefreshCareerBox(int fleetId){
		UiCareerBox careerBox = GetCareerBox(fleetId);
		if (null == careerBox)
		{
			return;
		}
		string stateText = string.Empty;
		if (CareerManager.Instance().GetCareerIsLock(fleetId))
		{
			stateText = GameMessageManager.Instance().GetString(1099);
			careerBox.SetLock(true);
			careerBox.SetCareerState(stateText);
		}
		else
		{
			careerBox.SetLock(false);
			CareerData career = CareerManager.Instance().GetCareer(fleetId);
			int childCount = career.mChildCount;
			int careerChildPassCount = CareerManager.Instance().GetCareerChildPassCount(fleetId);
			if (childCount == careerChildPassCount)
			{
				string finishText = (!CareerManager.Instance().IsFinishCareer(fleetId)) ? string.Empty : GameMessageManager.Instance().GetString(1100);
				stateText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1101), careerChildPassCount, childCount, finishText);
				careerBox.SetCareerState(finishText);
			}
			else
			{
				stateText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1102), careerChildPassCount, childCount);
				careerBox.SetCareerState(stateText);
			}
		}
	}

	/// <summary>
	/// Maps career ids 1 to 5 to indices 0 to 4; any other id, or fewer than five boxes, gives
	/// null. GetCareerFacebook maps portraits the same way.
	/// </summary>
	private UiCareerBox GetCareerBox(int fleetId){
		if (mCareerBox.Length < 5)
		{
			return null;
		}
		if (fleetId == 1)
		{
			return mCareerBox[0];
		}
		if (fleetId == 2)
		{
			return mCareerBox[1];
		}
		if (fleetId == 3)
		{
			return mCareerBox[2];
		}
		if (fleetId == 4)
		{
			return mCareerBox[3];
		}
		if (fleetId == 5)
		{
			return mCareerBox[4];
		}
		return null;
	}

	private Texture2D GetCareerFacebook(int fleetId){
		if (mFacebooks.Length < 5)
		{
			return null;
		}
		if (fleetId == 1)
		{
			return mFacebooks[0];
		}
		if (fleetId == 2)
		{
			return mFacebooks[1];
		}
		if (fleetId == 3)
		{
			return mFacebooks[2];
		}
		if (fleetId == 4)
		{
			return mFacebooks[3];
		}
		if (fleetId == 5)
		{
			return mFacebooks[4];
		}
		return null;
	}

	/// <summary>
	/// An unknown fleet id clears the panel and stores 0 as the selection. The reward line adds the
	/// extra reward and fragment text only when IsFirsitFinish holds.
	/// </summary>
	private void ShowFleetInfo(int fleetId){
		ResetCareerBox();
		FleetDataParam fleetDataParam = StroyManager.Instance().GetFleetDataParam(fleetId);
		if (fleetDataParam != null)
		{
			PlayerInfoManager.Instance().SetSelectedFeet(fleetId);
			mCareerName.SetText(fleetDataParam.mFleetName);
			mCareerDesc.SetText(fleetDataParam.mFleetDesc);
			if (!CareerManager.Instance().IsFirsitFinish(fleetId))
			{
				mCareerReward.SetText(GameMessageManager.Instance().GetString(1215) + fleetDataParam.mPassAward + GameMessageManager.Instance().GetString(1103));
			}
			else
			{
				mCareerReward.SetText(GameMessageManager.Instance().GetString(1215) + fleetDataParam.mPassAward + fleetDataParam.mPassReward + GameMessageManager.Instance().GetString(1262) + "\n" + fleetDataParam.mPassRewardFragment + GameMessageManager.Instance().GetString(1263));
			}
			mCareerImg.SetTexture(GetCareerFacebook(fleetId));
			PlayFacebookAnim();
			UiCareerBox careerBox = GetCareerBox(fleetId);
			// Each cycle is mJumpCount hops of mJumpHeight over mJumpTime, then mJumpDelay of
			// rest, repeated forever. ResetCareerBox stops it on the next selection.
			UiSequence action = UiSequence.Create(UiJumpBy.Create(mJumpTime, new Vector2(0, 0), mJumpHeight, (uint)mJumpCount), UiDelayTime.Create(mJumpDelay));
			careerBox.SetSelected(true);
			careerBox.RunUiAction(UiRepeatForever.Create(UiEaseSineIn.Create(action)));
			// The career id is also the star count, so career 3 lights three stars.
			PlayStarAnim(fleetId);
		}
		else
		{
			PlayerInfoManager.Instance().SetSelectedFeet(0);
			mCareerName.SetText(string.Empty);
			mCareerDesc.SetText(string.Empty);
			mCareerReward.SetText(string.Empty);
		}
	}

	/// <summary>
	/// Picks the highest unlocked career from 5 down to 2, falling back to 1 without checking its
	/// lock.
	/// </summary>
	private void ShowLastFleet(){
		if (!CareerManager.Instance().GetCareerIsLock(5))
		{
			ShowFleetInfo(5);
		}
		else if (!CareerManager.Instance().GetCareerIsLock(4))
		{
			ShowFleetInfo(4);
		}
		else if (!CareerManager.Instance().GetCareerIsLock(3))
		{
			ShowFleetInfo(3);
		}
		else if (!CareerManager.Instance().GetCareerIsLock(2))
		{
			ShowFleetInfo(2);
		}
		else
		{
			ShowFleetInfo(1);
		}
	}

	/// <summary>
	/// Every star is first hidden and stopped; only stars with i &lt; starCnt animate. For example,
	/// star 2 starts at 0.2 s and scales from 4 to 1 while fading in over 0.5 s.
	/// </summary>
	private void PlayStarAnim(int starCnt){
		int starCount = mCareerStar.Length;
		for (int i = 0; i < starCount; i++)
		{
			UiBox uiBox = mCareerStar[i];
			uiBox.SetAlpha(0);
			uiBox.StopAllActions();
			if (starCnt <= i)
			{
				continue;
			}
			uiBox.SetPivotScale(mScaleFrom, mScaleFrom);
			UiDelayTime action = UiDelayTime.Create(mStarDeltaTime * (float)i);
			UiEaseExpIn showAction = UiEaseExpIn.Create(UiSpawn.Create(UiScaleTo.Create(mAnimTime, 1f), UiFadeIn.Create(mAnimTime)));
			uiBox.RunUiAction(UiSequence.Create(action, showAction));
		}
	}

	private void PlayShowAnim(){
		for (int i = 0; i < mCareerBox.Length; i++)
		{
			UiCareerBox careerBox = mCareerBox[i];
			careerBox.SetAlpha(0f);
			careerBox.StopAllActions();
			careerBox.SetPivotScale(mScaleFrom, mScaleFrom);
			UiDelayTime action = UiDelayTime.Create(mStarDeltaTime * (float)i);
			UiEaseExpIn showAction = UiEaseExpIn.Create(UiSpawn.Create(UiScaleTo.Create(mAnimTime, 1f), UiFadeIn.Create(mAnimTime)));
			// Only the last, latest-starting box carries the callback. With five boxes at the
			// defaults, AfterShowAnim runs after 0.4 s of delay plus 0.5 s.
			if (i == mCareerBox.Length - 1)
			{
				UiCallFunc callFunc = UiCallFunc.Create(this);
				callFunc.mCallFunc = AfterShowAnim;
				careerBox.RunUiAction(UiSequence.Create(action, showAction, callFunc));
			}
			else
			{
				careerBox.RunUiAction(UiSequence.Create(action, showAction));
			}
		}
	}

	/// <summary>
	/// Restores the stored selection if that career is unlocked; otherwise it falls back to
	/// ShowLastFleet.
	/// </summary>
	private void AfterShowAnim(){
		mAfterShow = true;
		int selectedFeet = PlayerInfoManager.Instance().GetSelectedFeet();
		if (!CareerManager.Instance().GetCareerIsLock(selectedFeet))
		{
			ShowFleetInfo(selectedFeet);
		}
		else
		{
			ShowLastFleet();
		}
	}

	private void PlayFacebookAnim(){
		mCareerImg.SetAlpha(0f);
		mCareerImg.StopAllActions();
		mCareerImg.mUseMainBox = false;
		// Only the horizontal scale starts enlarged. mUseMainBox stays false until
		// AfterFacebookAnim restores it when the animation ends.
		mCareerImg.SetPivotScale(mFacebookScaleFrom, 1f);
		UiEaseExpIn action = UiEaseExpIn.Create(UiSpawn.Create(UiScaleTo.Create(mAnimTime, 1f), UiFadeIn.Create(mAnimTime)));
		UiCallFunc callFunc = UiCallFunc.Create(this);
		callFunc.mCallFunc = AfterFacebookAnim;
		mCareerImg.RunUiAction(UiSequence.Create(action, callFunc));
	}

	private void AfterFacebookAnim(){
		mCareerImg.mUseMainBox = true;
	}

	/// <summary>
	/// The control is cast to UiButton, and the first box reporting the click is returned.
	/// </summary>
	private UiCareerBox CheckCareerBoxClicked(UiControl button){
		for (int i = 0; i < mCareerBox.Length; i++)
		{
			if (mCareerBox[i].IsButtonClick((UiButton)button))
			{
				return mCareerBox[i];
			}
		}
		return null;
	}

	private bool DoButtonAction(UiControl button){
		if (mAfterShow)
		{
			if (RuntimeServices.EqualityOperator(button, mGoBtn))
			{
				if (PlayerInfoManager.Instance().GetIsFirstInGame())
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
				}
				int selectedFeet = PlayerInfoManager.Instance().GetSelectedFeet();
				CareerData career = CareerManager.Instance().GetCareer(selectedFeet);
				// Without career data the page stays open, though a first game still advances the
				// tutorial to step 22.
				if (career != null)
				{
					Hide();
					UipSubCareer uipSubCareer = (UipSubCareer)Singleton<UiManager>.Instance().GetNextPage(typeof(UipStory), "UipSubCareer");
					uipSubCareer.SetupPage(career);
				}
				if (PlayerInfoManager.Instance().GetIsFirstInGame())
				{
					TutorialMaskManager.Instance().GoOnTutorial(22);
				}
			}
			else
			{
				UiCareerBox uiCareerBox = CheckCareerBoxClicked(button);
				if (uiCareerBox != null)
				{
					if (!uiCareerBox.IsLocked())
					{
						ShowFleetInfo(uiCareerBox.GetCareerId());
					}
					else
					{
						// A locked box starts the unlock-all purchase; OnUnlockAllLevel later
						// redraws the boxes.
						CareerManager.Instance().PurchaseUnlockAllMap();
					}
				}
			}
			return false;
		}
		return false;
	}

	public override void OnButtonClick(UiButton button, int type){
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}

	public virtual void OnUnlockAllLevel(){
		RefreshAllCareers();
		int selectedFeet = PlayerInfoManager.Instance().GetSelectedFeet();
		ShowFleetInfo(selectedFeet);
	}

	public virtual void OnTutorialAction(int step){
		if (!PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			return;
		}
		// Step 20 shows a tutorial message and passes 21 as the next step. Step 21 adds the
		// control named Battle as a guest, points the arrow at it and shows the mask.
		if (20 == step)
		{
			UipTutorial uipTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
			string message = GameMessageManager.Instance().GetString(1180);
			uipTutorial.SetupPage(message, 21);
		}
		else if (21 == step)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("Battle"));
			TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("Battle"));
			TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
			TutorialMaskManager.Instance().GetUipTutorialMask().Show();
		}
	}
}

/*
 * Drives the in-race heads-up page: rank, lap, timer, speed, gold, the picked-up item slot, four
 * bought-prop buttons, the nitro bar, a minimap and a lead-distance readout against one rival.
 * Race code pushes values in through the public Set/Update/Show methods, and Tick pulls the host
 * player's speed, lap time and lead from PlayerManager each frame. Button presses take the item or
 * prop out of the player's stock, start the craft effect, bump task counters and play a fly-up
 * icon animation. During the first game, tutorial steps freeze time and spotlight one button, and
 * pressing that button resumes play. Show and hide run fade and scale animations, and the page
 * only really hides when the "Hide" animation calls back.
 */
using System;
using UnityEngine;

[Serializable]
public class UipInRace : UiPage, IPropertyUpdate, ITutorial
{
	public UiButton mBtnPause;

	public UiRound mRankNumber;

	public UiBox mRankText;

	public UiBox mRankBg;

	public UiBox mItemBg;

	public UiTouchButton mUseItemTouch;

	public UiCheckBox mControlBox;

	public UiBox mKmpBg;

	public UiBox mPropBg;

	public UiPropButton mAccBtn;

	public UiPropButton mAttackBtn;

	public UiPropButton mShadowBtn;

	public UiPropButton mShieldBtn;

	public UiProcessBar mN2oBar;

	public UiBox mN2oFull;

	public UiBox mMapBG;

	public UiRenderBox mMapRender;

	public UiRound mRoundNumber;

	public UiBox mRoundText;

	public UiTimeCount mNowTime;

	public UiBox mNowTimeBg;

	public UiSpeedoMeter mSpeedoMeter;

	public UiRacingProgress mRacingPro;

	public UiRaceDataPad mRaceDataPad;

	public UiBox mUseItemBox;

	public UiComboDataPad mComboPad;

	public UiBox mAgainstDistanceFont;

	public UiLabel mAgainstDistanceNum;

	/// <summary>
	/// Acts as a busy flag despite its name: true while a rank-change popup is playing. Further
	/// popup requests are dropped until RunRankChangeAnimaEnd clears it.
	/// </summary>
	private bool mIsRankChangeAnimEnd;

	public UiBox mRankChangeFont;

	/// <summary>
	/// Starting scale of the item-slot pop in PlayItemAnim. With the defaults the icon shrinks from
	/// 4x to 1x over mAnimTime (0.5 s).
	/// </summary>
	public float mScaleFrom = 4f;

	public float mAnimTime = 0.5f;

	/// <summary>
	/// Duration, upward travel and end scale of the icon that flies off in PlayUseItemAnim. The
	/// defaults give 1 s, 200 units and 2x, all running at once.
	/// </summary>
	public float mUseItemAnimTime = 1f;

	public float mUseItemAnimMoveY = 200f;

	public float mUseItemAnimScale = 2f;

	/// <summary>
	/// Half-period and peak scale of the shield button's warning pulse: 1x to 1.2x in 0.3 s, then
	/// back in 0.3 s, repeated.
	/// </summary>
	public float mWarningTime = 0.3f;

	public float mWarningScale = 1.2f;

	// One picture per prop (boost, missile, ghost, shield), then the chest and the fragment
	// pickups, as the page's prefab holds them.
	public Texture2D[] mItemPropPic = new Texture2D[6];

	public Texture2D mNoItemPropPic;

	/// <summary>
	/// Indexed by rank minus one, so its length caps which ranks get a popup picture.
	/// </summary>
	public Texture2D[] mRankChangePic;

	/// <summary>
	/// 0 means no item is held. A positive value is a 1-based index into mItemPropPic and is also
	/// the ID passed to UseStoreProp.
	/// </summary>
	private int mPickupItemID;

	/// <summary>
	/// When true, Tick refreshes the lead-distance label once per second.
	/// </summary>
	private bool mOpenAgainstDistance;

	/// <summary>
	/// State for a timed nitro-bar effect, set by PlayN2oBarAnim and cleared by EndN2oBarAnim.
	/// </summary>
	private bool mPlayN2oAnim;

	private float mPlayN2oTime = 2f;

	private float mPlayN2oCollect;

	private float mPlayN2oCurTime;

	private float mPlayN2ofeq = 0.1f;

	/// <summary>
	/// Rest position of the flying-icon box, captured in OnShow, so each use-item animation
	/// restarts from the same spot.
	/// </summary>
	private Vector2 mBoxOrgPos = Vector2.zero;

	/// <summary>
	/// Last lead sampled while neither racer had finished, so it holds the margin as it stood when
	/// the first of them crossed the line.
	/// </summary>
	private int mFinalLeadDistance;

	/// <summary>
	/// Seconds gathered since the last lead-distance refresh. It resets to 0 once it reaches 1,
	/// whether or not a refresh happened.
	/// </summary>
	private float mDeltaTickDistance;

	/// <summary>
	/// 0 means no rank has been sampled yet. UpdateRankAnimation then records the current rank
	/// without animating.
	/// </summary>
	private uint mLastAnimRank;

	private float mAnimRankTi;

	protected override void Init()
	{
	}

	/// <summary>
	/// Registers child controls with the page. The map controls, nitro bar and speedometer are not
	/// added here.
	/// </summary>
	protected override void CreateChild()
	{
		AddControl(mRankBg);
		AddControl(mRankNumber);
		AddControl(mRankText);
		AddControl(mItemBg);
		AddControl(mUseItemTouch);
		AddControl(mControlBox);
		AddControl(mAccBtn);
		AddControl(mAttackBtn);
		AddControl(mShadowBtn);
		AddControl(mShieldBtn);
		AddControl(mRoundNumber);
		AddControl(mRoundText);
		AddControl(mRacingPro);
		AddControl(mNowTimeBg);
		AddControl(mNowTime);
		AddControl(mKmpBg);
		AddControl(mBtnPause);
		AddControl(mRankChangeFont);
		AddControl(mRaceDataPad);
		AddControl(mUseItemBox);
		AddControl(mComboPad);
		AddControl(mAgainstDistanceFont);
		AddControl(mAgainstDistanceNum);
	}

	protected override void DrawPage(UiRenderState renderState)
	{
		base.DrawPage(renderState);
	}

	/// <summary>
	/// Hides the nitro-full marker and syncs the gravity check box with GravityManager. It
	/// registers for prop-count and combo updates, empties the item slot and reloads prop counts
	/// before the show animations start. The box position is read here, so layout must already be
	/// final when the page is shown.
	/// </summary>
	protected override void OnShow()
	{
		mN2oFull.Hide();
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().RegisterNotify(this);
		}
		mControlBox.SetCheck(GravityManager.Instance().GetGravity());
		PlayerInfoManager.Instance().RegisterNotify(this);
		ComboDataCollector.Instance().RegisterObserver(mComboPad);
		mPickupItemID = 0;
		mUseItemTouch.SetTextureNormal(null);
		ReFlashPropBar();
		UiPageAnimationManager.AnimInfo animInfo = null;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
		mBoxOrgPos = mUseItemBox.GetPos();
		CloseAgainstDistance();
	}

	/// <summary>
	/// Only the "Hide" animation ends the page. Alpha is put back to 1 after base.Hide so the next
	/// fade-in does not start from a faded page.
	/// </summary>
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			base.Hide();
			SetAlpha(1f);
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	/// <summary>
	/// Does not hide right away. It starts the fade and scale-out, and AnimCallBack performs the
	/// real hide when the "Hide" animation reports back.
	/// </summary>
	public override void Hide()
	{
		BeginHide();
	}

	protected override void OnHide()
	{
		PlayerInfoManager.Instance().UnRegisterNotify(this);
		ComboDataCollector.Instance().UnRegisterObserver();
		TutorialMaskManager.Instance().UnRegisterNotify(this);
	}

	/// <summary>
	/// Prop types 1 to 4 map to the boost, missile, ghost and shield buttons. OnChangeProperty uses
	/// the same mapping.
	/// </summary>
	private void ReFlashPropBar()
	{
		mAccBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(1));
		mAttackBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(2));
		mShadowBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(3));
		mShieldBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(4));
	}

	/// <summary>
	/// Called by PlayerInfoManager after a prop count changes, while registered in OnShow. Types
	/// outside 1 to 4 are ignored.
	/// </summary>
	public virtual void OnChangeProperty(int propType, int count)
	{
		switch (propType)
		{
		case 1:
			mAccBtn.SetPropNumber(count);
			break;
		case 2:
			mAttackBtn.SetPropNumber(count);
			break;
		case 3:
			mShadowBtn.SetPropNumber(count);
			break;
		case 4:
			mShieldBtn.SetPropNumber(count);
			break;
		}
	}

	/// <summary>
	/// Resets the label to "0". The value is next refreshed when mDeltaTickDistance reaches 1 s,
	/// which can be sooner if time is left over from an earlier session.
	/// </summary>
	public virtual void OpenAgainstDistance()
	{
		mOpenAgainstDistance = true;
		mAgainstDistanceFont.SetVisible(true);
		mAgainstDistanceNum.SetVisible(true);
		mAgainstDistanceNum.SetText("0");
	}

	public virtual void CloseAgainstDistance()
	{
		mOpenAgainstDistance = false;
		mAgainstDistanceFont.SetVisible(false);
		mAgainstDistanceNum.SetVisible(false);
	}

	/// <summary>
	/// Lead of the host over the racer at index 1 of the player array: the rival's remaining
	/// distance minus the host's, rounded to an int. For example, with the host at 300 left and the
	/// rival at 420 left, the lead is 120, which Tick shows in green. A negative result means the
	/// host trails and shows in red. It returns 0 when the host, the array or that slot is null.
	/// </summary>
	public virtual int GetAgainstDistance()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		if (hostPlayer != null && allPlayerArray != null && allPlayerArray[1] != null)
		{
			float restDistance = hostPlayer.GetRaceInfo().GetRestDistance();
			float restDistance2 = allPlayerArray[1].GetRaceInfo().GetRestDistance();
			return Convert.ToInt32(restDistance2 - restDistance);
		}
		return 0;
	}

	public virtual int GetFinalAgainstDistance()
	{
		return mFinalLeadDistance;
	}

	/// <summary>
	/// Runs every frame. The speed readout eases toward the host's shown speed by a fraction
	/// deltaTime*5 of the gap; at 0.02 s per frame it closes 10% of the gap. Lap time is copied
	/// only while the match timer is active.
	/// </summary>
	protected override void Tick(float deltaTime)
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			if (Singleton<AcceleratePanelManager>.Instance() != null && Singleton<AcceleratePanelManager>.Instance().IsActivity())
			{
				float num = mRaceDataPad.GetSpeed();
				num = Mathf.Lerp(num, hostPlayer.GetCurShowSpeed(), deltaTime * 5f);
				mRaceDataPad.SetSpeed(num);
			}
			if (Singleton<MatchTimeManager>.Instance() != null && Singleton<MatchTimeManager>.Instance().IsActivity())
			{
				mNowTime.SetTime(hostPlayer.GetRaceInfo().mCurLapTime);
			}
		}
		Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		if (mOpenAgainstDistance)
		{
			mDeltaTickDistance += deltaTime;
			if (mDeltaTickDistance >= 1f)
			{
				// The lead is only sampled while both racers are still racing, which freezes
				// mFinalLeadDistance at the first finish.
				if (hostPlayer != null && allPlayerArray != null && allPlayerArray[1] != null && !allPlayerArray[1].GetPlayerCraft().IsFinishMatch() && !hostPlayer.GetPlayerCraft().IsFinishMatch())
				{
					mFinalLeadDistance = GetAgainstDistance();
					mAgainstDistanceNum.SetText(GetAgainstDistance().ToString());
					if (GetAgainstDistance() >= 0)
					{
						mAgainstDistanceNum.SetTextColor(Color.green);
					}
					else
					{
						mAgainstDistanceNum.SetTextColor(Color.red);
					}
				}
				mDeltaTickDistance = 0f;
			}
		}
		// Runs every frame so a rank change that UpdateRank missed still gets a popup.
		UpdateRankAnimation(deltaTime);
	}

	/// <summary>
	/// Only steps 5 to 9 act, and only in the player's first game. Step 5 shows the steering hint.
	/// Steps 6 to 9 spotlight the boost, missile, ghost and shield buttons by control name, with an
	/// arrow and a message tip. Each step freezes time with timeScale 0, and DoButtonDown restores
	/// it when the matching button is pressed.
	/// </summary>
	public virtual void OnTutorialAction(int step)
	{
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			if (5 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowCtrlDirectionTutorial();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				Time.timeScale = 0f;
			}
			else if (6 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("Acc"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("Acc"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1111));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				Time.timeScale = 0f;
			}
			else if (7 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("Attack"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("Attack"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1112));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				Time.timeScale = 0f;
			}
			else if (8 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("Shadow"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("Shadow"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1113));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				Time.timeScale = 0f;
			}
			else if (9 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("Shield"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("Shield"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1114));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				Time.timeScale = 0f;
			}
		}
	}

	/// <summary>
	/// The int is cast to uint, so a negative value would wrap to a very large bar value.
	/// </summary>
	public virtual void SetN2oBarMaxValue(int maxValue)
	{
		mN2oBar.SetMaxValue((uint)maxValue);
	}

	public virtual void SetN2oBarCurValue(int curValue)
	{
		mN2oBar.SetCurValue((uint)curValue);
	}

	/// <summary>
	/// Gravity steering and on-screen steering are kept opposite: checking the box turns gravity on
	/// and turns screen control off.
	/// </summary>
	public override void OnCheckBoxChanged(UiCheckBox checkbox)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(checkbox, mControlBox))
		{
			GravityManager.Instance().SetGravity(checkbox.IsCheck());
			ScreenControlManager.Instance().SetActivity(!GravityManager.Instance().GetGravity());
		}
	}

	/// <summary>
	/// Marks the timed effect active for the given length and zeroes its counters.
	/// </summary>
	public virtual void PlayN2oBarAnim(float time)
	{
		mPlayN2oAnim = true;
		mPlayN2oTime = time;
		mPlayN2oCurTime = 0f;
		mPlayN2oCollect = 0f;
	}

	private void EndN2oBarAnim()
	{
		mPlayN2oAnim = false;
		mN2oFull.Hide();
	}

	/// <summary>
	/// Only slot 0 is handled. A null path shows the empty-slot picture and stops the pop.
	/// Otherwise the texture at the path with "_64" appended is loaded, so "x" loads "x_64".
	/// </summary>
	public virtual void SetPropIcon(int i, string path)
	{
		if (i == 0)
		{
			if (path == null)
			{
				mItemBg.SetTexture(mNoItemPropPic);
				StopItemAnim();
				return;
			}
			Texture2D texture = ObjectLoader.LoadTexture2D(path + "_64");
			mItemBg.SetTexture(texture);
			PlayItemAnim();
		}
	}

	/// <summary>
	/// Empties the nitro bar, item slot and touch texture. mPickupItemID is not changed here.
	/// </summary>
	public virtual void ClearUi()
	{
		mN2oBar.SetCurValue(0u);
		EndN2oBarAnim();
		mItemBg.SetTexture(mNoItemPropPic);
		StopItemAnim();
		mUseItemTouch.SetTextureNormal(null);
	}

	public virtual void UpdateLap(int curLap)
	{
		mRoundNumber.SetCurRound((uint)curLap);
	}

	public virtual void UpdateTotalLap(int totalLap)
	{
		mRoundNumber.SetTotalRound((uint)totalLap);
	}

	/// <summary>
	/// mRankNumber is a round display reused for rank: its current value holds the rank and its
	/// total holds the racer count.
	/// </summary>
	public virtual void UpdateRank(int rank)
	{
		mRankNumber.SetCurRound((uint)rank);
	}

	public virtual int GetRank()
	{
		return (int)mRankNumber.GetCurRound();
	}

	/// <summary>
	/// The old rank is read before it is overwritten, so the popup fires only on a real change. It
	/// also fires only after the race has begun and while the host has not finished.
	/// </summary>
	public virtual void UpdateRank(int rank, int totalNum)
	{
		uint curRound = mRankNumber.GetCurRound();
		mRankNumber.SetCurRound((uint)rank);
		mRankNumber.SetTotalRound((uint)totalNum);
		if (Singleton<RaceManager>.Instance().GetIsBeginRace())
		{
			Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
			if (hostPlayer != null && !hostPlayer.GetPlayerCraft().IsFinishMatch() && (long)rank != (int)curRound)
			{
				RunRankChangeAnimation(rank);
			}
		}
	}

	/// <summary>
	/// Plays a popup when the shown rank differs from the last animated one, at most once per
	/// second. The timer keeps running while the rank is unchanged. So if the rank sits at 3 for 5
	/// s and then becomes 2, the next tick animates at once. A rank of 0 keeps the method in its
	/// first-sample branch.
	/// </summary>
	public virtual void UpdateRankAnimation(float deltaTime)
	{
		uint curRound = mRankNumber.GetCurRound();
		if (mLastAnimRank == 0)
		{
			mLastAnimRank = curRound;
			return;
		}
		mAnimRankTi += deltaTime;
		if (mAnimRankTi >= 1f && mLastAnimRank != curRound)
		{
			mLastAnimRank = curRound;
			mAnimRankTi = 0f;
			RunRankChangeAnimation((int)curRound);
		}
	}

	/// <summary>
	/// Ranks outside 1 to mRankChangePic.Length are ignored. The picture pops in with a bounce over
	/// 0.3 s, holds for 0.5 s and leaves over 0.1 s, about 0.9 s in all. The final call to
	/// RunRankChangeAnimaEnd must run to free the busy flag; if the sequence were stopped early, no
	/// new popup would play.
	/// </summary>
	public virtual void RunRankChangeAnimation(int rank)
	{
		if (rank <= mRankChangePic.Length && rank >= 1)
		{
			Texture2D texture = mRankChangePic[rank - 1];
			if (!mIsRankChangeAnimEnd)
			{
				mIsRankChangeAnimEnd = true;
				mRankChangeFont.StopAllActions();
				mRankChangeFont.SetPivotScale(20f, 0.0001f);
				mRankChangeFont.SetVisible(true);
				mRankChangeFont.SetTexture(texture);
				UiScaleTo scaleIn = UiScaleTo.Create(0.3f, 1f);
				UiFadeIn fadeIn = UiFadeIn.Create(0.3f);
				UiDelayTime delay = UiDelayTime.Create(0.5f);
				UiScaleTo scaleOut = UiScaleTo.Create(0.1f, 20f, 0f);
				UiFadeOut fadeOut = UiFadeOut.Create(0.1f);
				UiCallFunc callFunc = UiCallFunc.Create(this);
				callFunc.mCallFunc = RunRankChangeAnimaEnd;
				UiSequence sequence = UiSequence.Create(new UiFiniteTimeAction[] { UiEaseBounceOut.Create(UiSpawn.CreateWithTwoActions(scaleIn, fadeIn)), delay, UiEaseBounceOut.Create(UiSpawn.CreateWithTwoActions(scaleOut, fadeOut)), callFunc });
				mRankChangeFont.RunUiAction(sequence);
			}
		}
	}

	public virtual void RunRankChangeAnimaEnd()
	{
		mRankChangeFont.SetVisible(false);
		mIsRankChangeAnimEnd = false;
	}

	public virtual void SetSmallMapTexture(RenderTexture renderTexture)
	{
		mMapRender.SetTexture(renderTexture);
	}

	public virtual void SetGoldCoinNumber(int goldCnt)
	{
		mRaceDataPad.SetGold(goldCnt);
	}

	/// <summary>
	/// Adds to the value already shown, so this relies on SetGoldCoinNumber having set the base
	/// value.
	/// </summary>
	public virtual void AdditionGoldNumber(int addition)
	{
		mRaceDataPad.SetGold(mRaceDataPad.GetGold() + addition);
	}

	/// <summary>
	/// On show, the slot picture is rebuilt from mPickupItemID, so an item held while hidden
	/// reappears. For example, ID 2 shows mItemPropPic[1].
	/// </summary>
	public virtual void ShowItemBox(bool show)
	{
		if (show)
		{
			if (mPickupItemID > 0)
			{
				mItemBg.SetTexture(mItemPropPic[mPickupItemID - 1]);
				PlayItemAnim();
			}
			else
			{
				mItemBg.SetTexture(mNoItemPropPic);
				StopItemAnim();
			}
			mItemBg.Show();
			mAccBtn.Show();
			mAttackBtn.Show();
			mShadowBtn.Show();
			mShieldBtn.Show();
		}
		else
		{
			mItemBg.Hide();
			mAccBtn.Hide();
			mAttackBtn.Hide();
			mShadowBtn.Hide();
			mShieldBtn.Hide();
		}
	}

	public virtual void ShowAcceleratePanel(bool show)
	{
		if (show)
		{
			mKmpBg.Show();
			mRaceDataPad.Show();
		}
		else
		{
			mKmpBg.Hide();
			mRaceDataPad.Hide();
		}
	}

	public virtual void ShowN2OBar(bool show)
	{
		if (show)
		{
			mN2oBar.Show();
		}
		else
		{
			mN2oBar.Hide();
		}
	}

	public virtual void ShowRank(bool show)
	{
		if (show)
		{
			mRankNumber.Show();
		}
		else
		{
			mRankNumber.Hide();
		}
	}

	public virtual void ShowSmallMap(bool show)
	{
		if (show)
		{
			mMapBG.Show();
			mMapRender.Show();
		}
		else
		{
			mMapBG.Hide();
			mMapRender.Hide();
		}
	}

	public virtual void ShowMatchTime(bool show)
	{
		if (show)
		{
			mNowTime.Show();
		}
		else
		{
			mNowTime.Hide();
		}
	}

	public virtual void ShowLap(bool show)
	{
		if (show)
		{
			mRoundNumber.Show();
			mRoundText.Show();
		}
		else
		{
			mRoundNumber.Hide();
			mRoundText.Hide();
		}
	}

	/// <summary>
	/// Shifts the item slot and touch area right by the pause button's width only when visibility
	/// actually flips, so repeated calls don't drift. With an 80-wide button, an item slot at x=600
	/// moves to 680.
	/// </summary>
	public virtual void ShowPause(bool show)
	{
		if (show)
		{
			if (!mBtnPause.IsVisible())
			{
				mBtnPause.Show();
				mItemBg.SetX(mItemBg.GetX() + mBtnPause.GetWidth());
				mUseItemTouch.SetX(mUseItemTouch.GetX() + mBtnPause.GetWidth());
			}
		}
		else if (mBtnPause.IsVisible())
		{
			mBtnPause.Hide();
			mItemBg.SetX(mItemBg.GetX() - mBtnPause.GetWidth());
			mUseItemTouch.SetX(mUseItemTouch.GetX() - mBtnPause.GetWidth());
		}
	}

	public virtual void ShowRacingProgress(bool show)
	{
		mRacingPro.SetVisible(show);
	}

	public virtual void SetRaceLength(float raceLength)
	{
		mRacingPro.SetRaceLength(raceLength);
	}

	public virtual void RegisterRacePlayer(Player player)
	{
		mRacingPro.RegisterPlayer(player);
	}

	public virtual void UnregisterRacePlayer(Player player)
	{
		mRacingPro.UnregisterPlayer(player);
	}

	/// <summary>
	/// The item touch spends the held item through UseStoreProp. Only on success does it fly the
	/// icon up, empty the slot and count task data. Each case bumps one per-kind counter plus
	/// counter 6, which every case shares; IDs outside 1 to 5 count nothing. In the first-game
	/// tutorial, a prop button acts only at step 27 or at its own step (6 boost, 7 missile, 8
	/// ghost, 9 shield) while the mask shows. All other tutorial presses are ignored. The result is
	/// always false, and callers discard it.
	/// </summary>
	private bool DoButtonDown(UiControl button)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mUseItemTouch))
		{
			Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
			if (hostPlayer != null)
			{
				CraftBase playerCraft = hostPlayer.GetPlayerCraft();
				if (playerCraft != null && playerCraft.GetCarAi() != null && hostPlayer.UseStoreProp(mPickupItemID))
				{
					PlayUseItemAnim(mItemBg.GetTexture());
					mItemBg.SetTexture(mNoItemPropPic);
					StopItemAnim();
					playerCraft.SetUsingItem(true);
					switch (mPickupItemID)
					{
					case 1:
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 1, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						break;
					case 4:
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 3, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						break;
					case 3:
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 4, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						break;
					case 5:
					case 2:
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 2, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						break;
					}
				}
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mAccBtn))
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				// The mask is hidden and guest controls cleared before the action, and timeScale
				// is restored to 1 afterwards to undo the freeze from OnTutorialAction.
				if (TutorialMaskManager.Instance().GetCurrStep() == 27 || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && TutorialMaskManager.Instance().GetCurrStep() == 6))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					DoActionAcc();
					Time.timeScale = 1f;
				}
			}
			else
			{
				DoActionAcc();
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mAttackBtn))
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (TutorialMaskManager.Instance().GetCurrStep() == 27 || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && TutorialMaskManager.Instance().GetCurrStep() == 7))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					DoActionAttack();
					Time.timeScale = 1f;
				}
			}
			else
			{
				DoActionAttack();
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mShadowBtn))
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (TutorialMaskManager.Instance().GetCurrStep() == 27 || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && TutorialMaskManager.Instance().GetCurrStep() == 8))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					DoActionShadow();
					Time.timeScale = 1f;
				}
			}
			else
			{
				DoActionShadow();
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mShieldBtn))
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (TutorialMaskManager.Instance().GetCurrStep() == 27 || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && TutorialMaskManager.Instance().GetCurrStep() == 9))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					DoActionShield();
					Time.timeScale = 1f;
				}
			}
			else
			{
				DoActionShield();
			}
		}
		return false;
	}

	/// <summary>
	/// Reports whether the item touch was released. It has no side effect, and OnTouchCtrlUp
	/// ignores the result.
	/// </summary>
	private bool DoButtonUp(UiControl button)
	{
		return Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mUseItemTouch);
	}

	/// <summary>
	/// Resets position, alpha and scale and stops earlier actions first, so a quick second use
	/// restarts the animation cleanly. The move, fade and scale then run together.
	/// </summary>
	private void PlayUseItemAnim(Texture2D itemTex)
	{
		mUseItemBox.SetTexture(itemTex);
		mUseItemBox.SetAlpha(1f);
		mUseItemBox.SetPos(mBoxOrgPos);
		mUseItemBox.SetPivotScale(new Vector2(1f, 1f));
		mUseItemBox.StopAllActions();
		UiMoveBy moveBy = UiMoveBy.Create(mUseItemAnimTime, new Vector2(0f, (0f - mUseItemAnimMoveY)));
		UiFadeOut fadeOut = UiFadeOut.Create(mUseItemAnimTime);
		UiScaleTo scaleTo = UiScaleTo.Create(mUseItemAnimTime, mUseItemAnimScale);
		mUseItemBox.RunUiAction(UiSpawn.Create(new UiIntervalAction[] { moveBy, fadeOut, scaleTo }));
	}

	/// <summary>
	/// Boost is refused while already boosting, without control, or when control is lost. Both the
	/// button's count and the stored count must be positive, otherwise the in-game buy popup opens.
	/// The stock is taken first, and SpeedUp runs only if PropAddition succeeded.
	/// </summary>
	private void DoActionAcc()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			CraftBase playerCraft = hostPlayer.GetPlayerCraft();
			if (playerCraft != null && playerCraft.GetCarAi() != null && !playerCraft.GetCarAi().IsSpeedUp && playerCraft.GetCarAi().EnableControl && !playerCraft.GetCarAi().LostControl)
			{
				if (mAccBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(1) > 0)
				{
					if (PlayerInfoManager.Instance().PropAddition(1, -1))
					{
						playerCraft.SpeedUp();
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 1, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						PlayUseItemAnim(mItemPropPic[0]);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(1);
				}
			}
		}
	}

	/// <summary>
	/// Unlike boost, the missile is created first, and one prop is taken only if creation
	/// succeeded; the PropAddition result is not checked.
	/// </summary>
	private void DoActionAttack()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			CraftBase playerCraft = hostPlayer.GetPlayerCraft();
			if (playerCraft != null && playerCraft.GetCarAi() != null && playerCraft.GetCarAi().EnableControl)
			{
				if (mAttackBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(2) > 0)
				{
					if (hostPlayer.CreateMissile())
					{
						PlayerInfoManager.Instance().PropAddition(2, -1);
						playerCraft.SetUsingItem(true);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 2, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						PlayUseItemAnim(mItemPropPic[1]);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(2);
				}
			}
		}
	}

	/// <summary>
	/// Needs collision currently on, which blocks stacking a second ghost. The stock is taken
	/// first, then collision is switched off.
	/// </summary>
	private void DoActionShadow()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			CraftBase playerCraft = hostPlayer.GetPlayerCraft();
			if (playerCraft != null && playerCraft.GetCarAi() != null && playerCraft.GetCarAi().EnableControl && playerCraft.CanCollision())
			{
				if (mShadowBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(3) > 0)
				{
					if (PlayerInfoManager.Instance().PropAddition(3, -1))
					{
						playerCraft.SetCanCollision(false);
						playerCraft.SetUsingItem(true);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 3, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						PlayUseItemAnim(mItemPropPic[3]);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(3);
				}
			}
		}
	}

	/// <summary>
	/// The shield effect is created before the stock is taken. A successful shield also stops the
	/// warning pulse started by PlayWarningAnim.
	/// </summary>
	private void DoActionShield()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			CraftBase playerCraft = hostPlayer.GetPlayerCraft();
			if (playerCraft != null && playerCraft.GetCarAi().EnableControl)
			{
				if (mShieldBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(4) > 0)
				{
					if (hostPlayer.CreateInvincibleEffect())
					{
						PlayerInfoManager.Instance().PropAddition(4, -1);
						playerCraft.SetUsingItem(true);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 4, 1u);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1u);
						PlayUseItemAnim(mItemPropPic[2]);
						EndWarningAnim();
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(4);
				}
			}
		}
	}

	/// <summary>
	/// The pause button sends a "BACK" system key, which takes the same path as the device back
	/// key.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(button, mBtnPause))
		{
			UiCommunicator.Instance().OnSystemKeyPress("BACK");
		}
		return false;
	}

	/// <summary>
	/// Stops any running pop, jumps to mScaleFrom, then scales to 1 with a fade-in under an
	/// exponential ease-in.
	/// </summary>
	private void PlayItemAnim()
	{
		mItemBg.StopAllActions();
		mItemBg.SetPivotScale(mScaleFrom, mScaleFrom);
		UiIntervalAction scaleTo = UiScaleTo.Create(mAnimTime, 1f);
		UiIntervalAction fadeIn = UiFadeIn.Create(mAnimTime, 0.3f);
		UiIntervalAction[] actions = new UiIntervalAction[2] { scaleTo, fadeIn };
		UiEaseExpIn easeAction = UiEaseExpIn.Create(UiSpawn.Create(actions));
		mItemBg.RunUiAction(easeAction);
	}

	/// <summary>
	/// Scale is reset before stopping, so an interrupted pop does not leave the icon enlarged.
	/// </summary>
	public virtual void StopItemAnim()
	{
		mItemBg.SetPivotScale(1f, 1f);
		mItemBg.StopAllActions();
	}

	/// <summary>
	/// IDs above 0 index mItemPropPic at ID minus one; 0 or below clears the slot.
	/// </summary>
	public virtual void SetPickupProp(int mId)
	{
		mPickupItemID = mId;
		if (mPickupItemID > 0)
		{
			mItemBg.SetTexture(mItemPropPic[mPickupItemID - 1]);
			PlayItemAnim();
		}
		else
		{
			mItemBg.SetTexture(mNoItemPropPic);
			StopItemAnim();
		}
	}

	public virtual void OnPickUpChest()
	{
		PlayUseItemAnim(mItemPropPic[4]);
	}

	public virtual void OnPickUpFragment()
	{
		PlayUseItemAnim(mItemPropPic[5]);
	}

	/// <summary>
	/// Pulses the shield button without end and plays the being-aimed sound. Only EndWarningAnim,
	/// or a successful shield use, stops the pulse.
	/// </summary>
	public virtual void PlayWarningAnim()
	{
		mShieldBtn.SetPivotScale(new Vector2(1f, 1f));
		UiScaleTo[] actions = new UiScaleTo[2]
		{
			UiScaleTo.Create(mWarningTime, mWarningScale),
			UiScaleTo.Create(mWarningTime, 1f)
		};
		UiSequence sequence = UiSequence.Create(actions);
		mShieldBtn.RunUiAction(UiRepeatForever.Create(sequence));
		Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Warn_BeAimed);
	}

	public virtual void EndWarningAnim()
	{
		mShieldBtn.SetPivotScale(new Vector2(1f, 1f));
		mShieldBtn.StopAllActions();
	}

	public override void OnTouchCtrlDown(UiControl button)
	{
		DoButtonDown(button);
	}

	public override void OnTouchCtrlUp(UiControl button)
	{
		DoButtonUp(button);
	}

	/// <summary>
	/// Only click type 0 is handled; other types are ignored.
	/// </summary>
	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}
}

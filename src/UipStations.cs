/*
 * Runs the ranked-match station page. On show, the two pads slide in, two decorations swing
 * forever, and the page asks PlayerRankerManager for rank info; it stays registered as a listener
 * until hidden. UpdateRankerText fills the map and car from the reply. The battle button passes
 * DoChanllenge's gates before GoToChallenge opens the race-ready page, and a waiting press resumes
 * through UpdateRanker.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UipStations : UiPageValteLin, IRanker
{
	public UiBox mBg;

	public UiBox mDecorate1;

	public UiBox mDecorate2;

	/// <summary>
	/// OnShow rotates mDecorate1 to this angle and then to its negation, so -35 swings it between
	/// -35 and 35 degrees.
	/// </summary>
	public float mDecorateRotate = -35;

	/// <summary>
	/// Seconds for each half of the swing; with 3, a full cycle takes 6 seconds.
	/// </summary>
	public float mDecRotateTime = 3;

	public float mDecorateRotate2 = -15;

	public float mDecRotateTime2 = 3;

	/// <summary>
	/// Copied out of mLeftPad and mRightPad in CreateChild, so the handlers and refresh methods can
	/// compare and update them directly.
	/// </summary>
	private UiBox mLeftFrame;

	private UiBox mRightFrame;

	private UiLabel mRightTitleTxt;

	private UiBox mRightTitleTex;

	private UiLabel mCarNameTxt;

	private UiBox mLeftInfo1;

	private UiButton mLeftInfoBtn1;

	private UiBox mLeftInfo2;

	private UiButton mLeftInfoBtn2;

	private UiBox mLeftInfo3;

	private UiButton mLeftInfoBtn3;

	private UiBox mCarInfo;

	private UiBoxButton mBattleBtn;

	private UiBoxButton mRankBtn;

	private UiBox mMapBox;

	public STLeftPad mLeftPad;

	public STRightPad mRightPad;

	public float mTestPeriod = 0.35f;

	/// <summary>
	/// Set when battle was pressed before the ranking list arrived; UpdateRanker clears it and
	/// retries DoChanllenge.
	/// </summary>
	private bool mReadyGoToChallenge;

	/// <summary>
	/// Limits the missing-mobile prompt to once per showing; OnShow resets it.
	/// </summary>
	private bool isRemindMobile;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mDecorate1);
		AddControl(mDecorate2);
		AddLeftPadControl();
		AddRightPadControl();
	}

	private void AddLeftPadControl()
	{
		mLeftFrame = mLeftPad.mLeftFrame;
		mCarNameTxt = mLeftPad.mCarNameTxt;
		mLeftInfo1 = mLeftPad.mLeftInfo1;
		mLeftInfoBtn1 = mLeftPad.mLeftInfoBtn1;
		mLeftInfo2 = mLeftPad.mLeftInfo2;
		mLeftInfoBtn2 = mLeftPad.mLeftInfoBtn2;
		mLeftInfo3 = mLeftPad.mLeftInfo3;
		mLeftInfoBtn3 = mLeftPad.mLeftInfoBtn3;
		mCarInfo = mLeftPad.mCarInfo;
		AddControl(mLeftPad);
	}

	private void AddRightPadControl()
	{
		mRightFrame = mRightPad.mRightFrame;
		mRightTitleTxt = mRightPad.mRightTitleTxt;
		mRightTitleTex = mRightPad.mRightTitleTex;
		mBattleBtn = mRightPad.mBattleBtn;
		mRankBtn = mRightPad.mRankBtn;
		mMapBox = mRightPad.mMapBox;
		AddControl(mRightPad);
	}

	protected override void Init()
	{
	}

	protected override void OnShow()
	{
		isRemindMobile = false;
		// Registering before the request lets the reply reach UpdateRankerText; OnHide removes the
		// registration.
		PlayerRankerManager.Instance().RegisterNotify(this);
		PlayerRankerManager.Instance().RequestInfo();
		// The left pad starts at y -500 and the right pad 500 past the page height. Both move to
		// (0,0) over 1.2 s while fading in over 0.8 s, under an elastic ease with period
		// mTestPeriod.
		mLeftPad.SetY(-500);
		mLeftPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(1.2f, new Vector2(0, 0)), UiFadeIn.Create(0.8f)), mTestPeriod));
		mRightPad.SetY(GetHeight() + 500);
		mRightPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(1.2f, new Vector2(0, 0)), UiFadeIn.Create(0.8f)), mTestPeriod));
		// One swing eases into mDecorateRotate with a bounce, then rotates linearly to its
		// negation; it repeats forever.
		UiIntervalAction rotateAction = UiSequence.Create(UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)), UiRotateTo.Create(mDecRotateTime, -mDecorateRotate));
		mDecorate1.RunUiAction(UiRepeatForever.Create(rotateAction));
		UiIntervalAction rotateAction2 = UiSequence.Create(UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)), UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2));
		mDecorate2.RunUiAction(UiRepeatForever.Create(rotateAction2));
	}

	protected override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	/// <summary>
	/// Matches the clicked control against four buttons; other buttons do nothing, and
	/// OnButtonClick ignores the returned false.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if (RuntimeServices.EqualityOperator(button, mBattleBtn))
		{
			DoChanllenge();
		}
		else if (RuntimeServices.EqualityOperator(button, mRankBtn))
		{
			Hide();
			Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipRankList");
		}
		else if (RuntimeServices.EqualityOperator(button, mLeftInfoBtn1))
		{
			ShowRankTipMsg();
		}
		else if (RuntimeServices.EqualityOperator(button, mLeftInfoBtn2))
		{
			UipWinnerList uipWinnerList = (UipWinnerList)Singleton<UiManager>.Instance().GetUiPage(typeof(UipWinnerList));
			if ((bool)uipWinnerList)
			{
				uipWinnerList.ShowModal();
			}
		}
		return false;
	}

	private void ShowRankTipMsg()
	{
		UipRankTips uipRankTips = (UipRankTips)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRankTips));
		if ((bool)uipRankTips)
		{
			uipRankTips.ShowModal();
		}
	}

	/// <summary>
	/// Checks its gates in order. Without rank info, it opens a warning dialog whose OK button
	/// re-requests the info. Without the ranking list, it requests the list and waits for
	/// UpdateRanker. With both, a missing mobile number shows the record dialog once per showing;
	/// the next press proceeds regardless.
	/// </summary>
	public virtual void DoChanllenge()
	{
		if (PlayerRankerManager.Instance().IsGotRankingInfo())
		{
			if (PlayerRankerManager.Instance().IsGotRankingList())
			{
				if (!isRemindMobile && string.IsNullOrEmpty(PlayerRankerManager.Instance().GetUserMobileNum()))
				{
					isRemindMobile = true;
					UipRecordUserInfo uipRecordUserInfo = (UipRecordUserInfo)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRecordUserInfo));
					if ((bool)uipRecordUserInfo)
					{
						uipRecordUserInfo.RefreshMask();
						uipRecordUserInfo.ShowModal();
					}
				}
				else
				{
					GoToChallenge();
				}
			}
			else
			{
				PlayerRankerManager.Instance().RequestRankingList();
				mReadyGoToChallenge = true;
			}
		}
		else
		{
			CallSysDialog callSysDialog = new CallSysDialog();
			callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
			callSysDialog.mText = GameMessageManager.Instance().GetString(1201);
			callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
			callSysDialog.mOKCallBack = RequestRankInfo;
			SystemCaller.Instance().CreateWarningDialog(callSysDialog);
		}
	}

	/// <summary>
	/// If the level data is missing, it returns before changing either the map texture or the
	/// title. If career data is missing, the old title stays.
	/// </summary>
	private void FlushRankingMap()
	{
		uint mapId = PlayerRankerManager.Instance().GetMapId();
		uint kindId = PlayerRankerManager.Instance().GetKindId();
		LevelData data = Singleton<LevelDataManager>.Instance().GetData((int)mapId);
		if (data == null)
		{
			return;
		}
		mMapBox.SetTexture(data.GetDefaultMapTexture());
		CareerData career = QuickMatchManager.Instance().GetCareer((int)kindId);
		if (career != null)
		{
			CareerChildData careerChildData = career.GetCareerChildData((int)mapId);
			if (careerChildData != null)
			{
				// Substring(2) drops the first two characters, so the map name needs at least two.
				mRightTitleTxt.SetText(careerChildData.mMapName.Substring(2));
			}
		}
	}

	private void FlushRankingCar()
	{
		uint carId = PlayerRankerManager.Instance().GetCarId();
		CraftData data = Singleton<CraftDataManager>.Instance().GetData((int)carId);
		if (data != null)
		{
			mCarNameTxt.SetText(data.GetDisplayName());
		}
	}

	/// <summary>
	/// OK callback of the missing-info dialog; its request's reply arrives at UpdateRankerText.
	/// </summary>
	private bool RequestRankInfo(object obj)
	{
		PlayerRankerManager.Instance().RequestInfo();
		return true;
	}

	/// <summary>
	/// Uses the IMSI code if it has been loaded, otherwise starts loading it. Then it stores a type
	/// 2 challenge for RaceReadyManager and switches to UipRaceReady.
	/// </summary>
	private void GoToChallenge()
	{
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			GetIMSI(PlayerRankerManager.Instance().GetIMSICode());
		}
		else
		{
			PlayerRankerManager.Instance().LoadIMSICode();
		}
		ChanllengeData chanllengeData = new ChanllengeData();
		chanllengeData.mType = 2;
		Singleton<RaceReadyManager>.Instance().SetChanllengeData(chanllengeData);
		Hide();
		Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipRaceReady");
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}

	/// <summary>
	/// Goes on with the challenge that a press left waiting for the ranking list; the flag is
	/// cleared first, so later updates do not start it again.
	/// </summary>
	public virtual void UpdateRanker(G2C_TopList lisr)
	{
		if (mReadyGoToChallenge)
		{
			mReadyGoToChallenge = false;
			DoChanllenge();
		}
	}

	public virtual void UpdateWinnerList(G2C_WinnerList lisr)
	{
	}

	public virtual void GetIMSI(string str)
	{
		if (PlayerRankerManager.Instance().IsGetCode() && CheatManager.Instance().OpenRankMatch())
		{
		}
	}

	/// <summary>
	/// The tip flag is kept on the manager, so the rank tips modal opens after the first reply
	/// only, not on every showing.
	/// </summary>
	public virtual void UpdateRankerText(G2C_GetRankInfo info)
	{
		FlushRankingMap();
		FlushRankingCar();
		if (!PlayerRankerManager.Instance().GetIsRemindTipMsg())
		{
			ShowRankTipMsg();
			PlayerRankerManager.Instance().SetIsRemindTipMsg(true);
		}
	}

	public virtual void UpdateRankScore(int result)
	{
	}
}

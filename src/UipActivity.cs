/*
 * A dialog that lists activities on the left and shows the selected one's details and action
 * button on the right. OnShow plays the show animations, registers for ActivityManager
 * notifications, rebuilds both scroll lists and selects the first entry, while OnHide unregisters
 * and fires the page callback. Clicks go through DoButtonAction: accept asks the manager to
 * process the current unit and hides the dialog on success, cancel hides it, and any other button
 * selects an activity. BeginHide only starts the animation, and AnimCallBack hides the page once
 * that animation ends. mCurActUnit and mCurSelBtn hold the selection that the notifications
 * refresh.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UipActivity : UiDialogValteLin, IActivity
{
	public UiBox mBg;
	public UiBox mLeftBg;
	public UiBox mLeftTitleBg;
	public UiBox mLeftTitle;
	public UiScrollList mLeftScroll;
	public UiBox mRightBg;
	public UiLabel mRightTitle;
	public UiScrollList mRightScroll;
	public UiLabel mContent;
	public UiButton mAcceptBtn;
	public UiButton mCancelBtn;
	public UiLabel mStateLbl;

	public UiActivity mElem;
	public Texture2D[] mIconAry;
	public Texture2D[] mBtnTex;

	/// <summary>
	/// This is the selected activity, and accept and both notification handlers act on it. It is
	/// null until an entry is selected.
	/// </summary>
	private ActivityUnit mCurActUnit;
	/// <summary>
	/// Clicks on this already-selected entry are ignored by DoButtonAction.
	/// </summary>
	private UiControl mCurSelBtn;
	private IPageHideCallback mPageCallback;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mLeftBg);
		AddControl(mLeftTitleBg);
		AddControl(mLeftTitle);
		AddControl(mLeftScroll);
		AddControl(mRightBg);
		AddControl(mRightTitle);
		AddControl(mRightScroll);
		AddControl(mAcceptBtn);
		AddControl(mCancelBtn);
		AddControl(mStateLbl);
	}

	protected override void Init()
	{
		mCurActUnit = null;
		mCurSelBtn = null;
		// The prefab sizes the icon and button texture tables; without art they get blank slots.
		if (mIconAry.Length == 0)
			mIconAry = new Texture2D[1];
		// FlushActContent reads indices 0 to 3. A shorter table is replaced rather than extended,
		// so the textures it held are dropped.
		if (mBtnTex.Length < 4)
			mBtnTex = new Texture2D[4];
	}

	protected override void OnShow()
	{
		UiPageAnimationManager.AnimInfo mA = null;
		mA = UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		mA.mDependsTime = false;
		mA = UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		mA.mDependsTime = false;

		// Registration lasts while the dialog is shown, and OnHide undoes it.
		ActivityManager.Instance().RegisterNotify(this);
		InitScrollList();
		// This must follow InitScrollList, because it picks the first entry that InitScrollList
		// created.
		SelectDefaultActivity();

		if (mPageCallback != null)
			mPageCallback.OnPageShowed();
	}

	protected override void OnHide()
	{
		ActivityManager.Instance().UnRegisterNotify(this);

		if (mPageCallback != null)
		{
			mPageCallback.OnPageHidden();
			// The callback is cleared after it fires, so a later show or hide calls nothing unless
			// a new callback is set.
			this.SetPageHideCallBack(null);
		}
	}

	public virtual void InitScrollList()
	{
		List<ActivityUnit> lActUnits = ActivityManager.Instance().GetActivityList();
		List<ActivityUnit> lWaitForRewardUnits = new List<ActivityUnit>();
		List<ActivityUnit> lOtherUnits = new List<ActivityUnit>();
		// Each showing lists the activities anew.
		mLeftScroll.DelAllControl();
		mRightScroll.DelAllControl();

		// Icons are reused cyclically, so fewer icons than activities is fine.
		int mIconAryLen = mIconAry.Length;
		// Units waiting for reward go first and all others after, each group keeping the manager's
		// order. For example, states (other A, waiting B, other C) give the order B, A, C.
		for (int i = 0; i < lActUnits.Count; i++)
		{
			if (lActUnits[i].GetState() == EActivityState.AS_WaitForReward)
				lWaitForRewardUnits.Add(lActUnits[i]);
			else
				lOtherUnits.Add(lActUnits[i]);
		}
		lWaitForRewardUnits.AddRange(lOtherUnits);

		for (int i = 0; i < lWaitForRewardUnits.Count; i++)
		{
			// Each entry copies the template mElem, so it gets its own labels and boxes.
			UiActivity mAct = new UiActivity(mElem);
			mAct.InitWithActivityUnit(lWaitForRewardUnits[i]);
			// The modulo cycles through the icons: with 3 icons and 5 entries the indices are 0,
			// 1, 2, 0, 1. This relies on Init having left at least one slot.
			mAct.SetIcon(mIconAry[i % mIconAryLen]);
			mLeftScroll.AddControl(mAct);
		}

		mLeftScroll.AutoCaclContainRect();

		// mContent was removed by the clear above and is added back on every build; its text is
		// set in FlushActContent.
		mRightScroll.AddControl(mContent);
		mRightScroll.AutoCaclContainRect();

		lWaitForRewardUnits.Clear();
		lOtherUnits.Clear();
	}

	public virtual void SetPageHideCallBack(IPageHideCallback callback)
	{
		mPageCallback = callback;
	}

	private void SelectDefaultActivity()
	{
		if (mLeftScroll.GetChildrenCnt() > 0)
		{
			UiActivity mAct = (UiActivity)mLeftScroll.GetChildList()[0];
			// The default selection goes through the same path as a click. The type argument is
			// not read there.
			DoButtonAction(mAct, 1);
		}
	}

	private void DoButtonAction(UiButton button, int type)
	{
		if (mAcceptBtn == button)
		{
			// The dialog closes only when the manager reports that the action succeeded.
			if (ActivityManager.Instance().ProcessActivityAction(mCurActUnit) == true)
				BeginHide();
		}
		else if (mCancelBtn == button)
		{
			BeginHide();
		}
		else if (mCurSelBtn != button)
		{
			OnSelectActivity(button);
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// Only click actions are handled; any other action type is ignored.
		if (type == (int)ButtonActiontype.eButtonAction_Click)
			DoButtonAction(button, type);
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			// The page is hidden only after the Hide animation ends, and alpha is reset so the
			// next show does not start faded.
			Hide();
			SetAlpha(1.0f);
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo mA = null;
		mA = UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		mA.mDependsTime = false;
		mA = UiPageAnimationManager.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		mA.mDependsTime = false;
	}

	private void OnSelectActivity(UiButton button)
	{
		List<UiControl> lChild = mLeftScroll.GetChildList();
		UiActivity sel = null;
		// Every child is cast to UiActivity, which holds because InitScrollList adds only those.
		// Each entry's highlight is updated.
		foreach (UiActivity act in lChild)
		{
			if (act == button)
			{
				sel = act;
				sel.SetSelected(true);
			}
			else
			{
				act.SetSelected(false);
			}
		}
		// If the button is not an entry in the list, the current selection stays unchanged.
		if (sel == null)
			return;
		mCurActUnit = sel.GetUnit();

		FlushActContent(mCurActUnit);
		mCurSelBtn = button;
	}

	private void FlushActContent(ActivityUnit unit)
	{
		if (unit == null)
			return;

		mRightTitle.SetText(unit.GetTitle());
		mContent.SetText(unit.GetContent());

		mRightScroll.AutoCaclContainRect();

		ActivityManager am = ActivityManager.Instance();
		// The state comes from the manager, not from the unit.
		EActivityState eState = am.GetActivityState(unit);

		EActvActionType eActionType = unit.GetActionType();
		if (EActvActionType.OnlyShow == eActionType)
		{
			mAcceptBtn.Hide();
			mStateLbl.Hide();
		}
		else
		{
			mAcceptBtn.Show();

			if (EActivityState.AS_Finished == eState)
			{
				mAcceptBtn.Enable(false);
				// Texture slot roles: 0 is the enabled jump, 1 the enabled claim, 2 the disabled
				// state for expired or non-actionable entries, 3 the disabled state for finished
				// entries.
				mAcceptBtn.SetTextureDisable(mBtnTex[3]);
				if (unit.GetActivityType() == EActivityType.MonthCard)
					mStateLbl.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(11021), new int[] { Singleton<MonthCardManager>.Instance().getMCRemainDays() }));
				else
					mStateLbl.SetText(GameMessageManager.Instance().GetString(10035));
			}
			else if (EActivityState.AS_OverTime == eState)
			{
				mAcceptBtn.Enable(false);
				mAcceptBtn.SetTextureDisable(mBtnTex[2]);
				mStateLbl.SetText(GameMessageManager.Instance().GetString(10036));
			}
			else
			{
				// The button is enabled only when a reward is waiting or the action type can jump.
				if (EActivityState.AS_WaitForReward == eState)
				{
					mAcceptBtn.Enable(true);
					mAcceptBtn.SetTexNormalAndPressed(mBtnTex[1]);
				}
				else if (EActvActionType.JumpTo == eActionType || EActvActionType.JumpOrAcptReward == eActionType)
				{
					mAcceptBtn.Enable(true);
					mAcceptBtn.SetTexNormalAndPressed(mBtnTex[0]);
				}
				else
				{
					mAcceptBtn.Enable(false);
					mAcceptBtn.SetTextureDisable(mBtnTex[2]);
				}
				string strState = string.Empty;
				if (unit.GetActivityType() == EActivityType.FirstPay || unit.GetActivityType() == EActivityType.UnlockCharacter || unit.GetActivityType() == EActivityType.UnlockCar || unit.GetActivityType() == EActivityType.UnlockGift)
				{
					// These activity types show progress out of 1, while the last branch uses the
					// unit's own target value.
					strState = StringEx.ComposeString(GameMessageManager.Instance().GetString(10037), new int[] { am.GetFinishedValue(unit), 1 });
				}
				else if (unit.GetActivityType() == EActivityType.MonthCard)
				{
					if (EActivityState.AS_WaitForReward == eState)
						strState = StringEx.ComposeString(GameMessageManager.Instance().GetString(11022), new int[] { Singleton<MonthCardManager>.Instance().getMCRemainDays() });
					else
						strState = GameMessageManager.Instance().GetString(11023);
				}
				else
				{
					strState = StringEx.ComposeString(GameMessageManager.Instance().GetString(10037), new int[] { am.GetFinishedValue(unit), unit.GetActivityValue() });
				}
				mStateLbl.SetText(strState);
			}
			// The state label is hidden for JumpTo activities even though its text was set above.
			mStateLbl.SetVisible(!(EActvActionType.JumpTo == unit.GetActionType()));
		}
	}

	private void FlushControlState()
	{
		List<UiControl> lChild = mLeftScroll.GetChildList();
		foreach (UiActivity ctl in lChild)
		{
			ctl.RefreshState();
		}
	}

	public virtual void OnActivityAccepted(ActivityUnit unit)
	{
		// Acceptances of activities other than the selected one do not change the right pane.
		if (unit == null || unit != mCurActUnit)
			return;
		FlushActContent(mCurActUnit);
	}

	public virtual void OnActivityRefreshed(uint waitAcptCnt)
	{
		// The badges on all entries are refreshed first, then the right pane for the current
		// selection.
		FlushControlState();
		FlushActContent(mCurActUnit);
	}
}

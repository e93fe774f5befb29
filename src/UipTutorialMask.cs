using System;
using UnityEngine;

/// <summary>
/// Tutorial mask: dims the screen except its guest controls, so only those can be tapped, with an
/// arrow bouncing over the control to press and an optional tip. The steering lesson shows a
/// direction hint instead; a tap ends it and gives game time back.
/// </summary>
[Serializable]
public class UipTutorialMask : UiPage
{
	public UiBox mArrow;
	public UiBox mTipsBg;
	public UiLabel mTips;
	public UiBox mDirectionTip;
	public float mArrowJump = 15f;
	public float mArrowJumpTime = 0.4f;

	protected override void Init()
	{
		_IsMask = true;
		_PageSizeType = UiPageSizeType.FullScreenBoth;
	}

	protected override void CreateChild()
	{
		AddControl(mArrow);
		AddControl(mTipsBg);
		AddControl(mTips);
		AddControl(mDirectionTip);
		OnHide();
	}

	public virtual void SetArrowPoint(UiControl ctrl)
	{
		SetArrowPoint(ctrl, 0, 0);
	}

	/// <summary>
	/// Puts the arrow above the middle of the control, moved by the offsets.
	/// </summary>
	public virtual void SetArrowPoint(UiControl ctrl, int offsetX, int offsetY)
	{
		if (ctrl == null)
			return;
		Rect rect = ctrl.GetGlobalRect();
		mArrow.StopAllActions();
		mArrow.SetPos(rect.x + (rect.width - mArrow.GetWidth()) / 2f + offsetX, rect.y - mArrow.GetHeight() + offsetY);
		mArrow.Show();
		mArrow.RunUiAction(UiRepeatForever.Create(UiSequence.Create(new UiMoveBy[] { UiMoveBy.Create(mArrowJumpTime, 0, -mArrowJump),
			UiMoveBy.Create(mArrowJumpTime, 0, mArrowJump) })));
	}

	public virtual void ShowTips(string tips)
	{
		mTips.SetText(tips);
		mTips.Show();
		mTipsBg.Show();
	}

	public virtual void ShowCtrlDirectionTutorial()
	{
		mArrow.Hide();
		mDirectionTip.Show();
	}

	public override bool OnPageMouseUp(int type)
	{
		if (!mDirectionTip.IsVisible())
			return false;
		Hide();
		Time.timeScale = 1f;
		return true;
	}

	protected override void OnHide()
	{
		mArrow.StopAllActions();
		mArrow.Hide();
		mTips.Hide();
		mTipsBg.Hide();
		mDirectionTip.Hide();
	}
}

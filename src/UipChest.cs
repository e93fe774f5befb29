using System;
using UnityEngine;

/// <summary>
/// Lottery chest wheel: shows the server's chest info, the grand prize and the chests owned. Open
/// asks the server to open one; the reply spins the pointer onto the won slot and the prize is
/// given when it stops.
/// </summary>
[Serializable]
public class UipChest : UiDialogValteLin, IChest
{
	public UiBox mBg;
	public UiBox mWheel;
	public UiBox mPointer;
	public UiLabel mInfoLbl;
	public UiBox mPrizeBox;
	public UiLabel mChestCountLbl;
	public UiButton mOpenBtn;
	public UiButton mCloseBtn;
	public float mRollTime = 3f;
	public int mRollTurns = 3;

	private bool mRolling;
	private float mRollPass;
	private float mStartAngle;
	private float mTargetAngle;
	private int mRewardId;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mWheel);
		AddControl(mPointer);
		AddControl(mInfoLbl);
		AddControl(mPrizeBox);
		AddControl(mChestCountLbl);
		AddControl(mOpenBtn);
		AddControl(mCloseBtn);
	}

	public virtual void SetUpPage(string info, int prizeId)
	{
		mInfoLbl.SetText(info);
		ChestRewardData prize = ChestManager.Instance().GetRewardData(prizeId);
		mPrizeBox.SetTexture(prize != null ? ObjectLoader.LoadTexture2D(prize.mRewardTex) : null);
		ShowModal();
	}

	protected override void OnShow()
	{
		ChestManager.Instance().RegisterNotify(this);
		mRolling = false;
		RefreshCount();
	}

	protected override void OnHide()
	{
		ChestManager.Instance().UnRegisterNotify(this);
	}

	private void RefreshCount()
	{
		mChestCountLbl.SetText(PlayerInfoManager.Instance().GetChestCount().ToString());
		mOpenBtn.Enable(!mRolling);
		mCloseBtn.Enable(!mRolling);
	}

	/// <summary>
	/// Spins the pointer whole turns and stops it in the middle of the reward's slot.
	/// </summary>
	public virtual void RollChestToReward(int rewardId)
	{
		ChestRewardData data = ChestManager.Instance().GetRewardData(rewardId);
		if (data == null)
			return;
		mRewardId = rewardId;
		mStartAngle = mPointer.GetPivotRotate() % 360f;
		mTargetAngle = 360f * mRollTurns + (data.mMinAngle + data.mMaxAngle) / 2f;
		mRollPass = 0f;
		mRolling = true;
		RefreshCount();
	}

	protected override void Tick(float deltaTime)
	{
		if (!mRolling)
			return;
		mRollPass += deltaTime;
		float t = Mathf.Clamp01(mRollPass / mRollTime);
		// Ease out: fast at first, slowing down onto the slot.
		float eased = 1f - (1f - t) * (1f - t) * (1f - t);
		mPointer.SetPivotRotate(Mathf.Lerp(mStartAngle, mTargetAngle, eased));
		if (t < 1f)
			return;
		mRolling = false;
		RefreshCount();
		ChestManager.Instance().OnProcessChestReward(mRewardId);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0 || mRolling)
			return;
		if (button == mOpenBtn)
			ChestManager.Instance().OpenChest();
		else if (button == mCloseBtn)
			Hide();
	}

	public virtual void OnRefreshChest()
	{
		RefreshCount();
	}

	public virtual void OnUploadPhoneNum()
	{
	}

	public virtual void OnGiveUpUploadPhoneNum()
	{
	}
}

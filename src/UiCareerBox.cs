/*
 * Selectable card for one career. It holds an id, a lock flag mirrored by mLockBox, and a selected
 * flag that disables the select button while selected. InitOrgPos records the current position so
 * that ResetPos can return the card there later; if InitOrgPos has not run, ResetPos moves the
 * card to (0, 0).
 */
using UnityEngine;
[System.Serializable]
public class UiCareerBox : UiControl
{
	protected int mCareerId;
	/// <summary>
	/// Starts locked, but mLockBox visibility only follows this flag once SetLock runs.
	/// </summary>
	protected bool mIsLocked = true;
	protected bool mIsSelected = false;
	protected Vector2 mOrgPos = Vector2.zero;
	public UiBox mCareerPic;
	public UiBox mBoard;
	public UiLabel mCareerName;
	public UiButton mSelectBtn;
	public UiBox mTitleBox;
	public UiBox mLockBox;
	
	public UiCareerBox()
	{}
	
	public UiCareerBox(UiCareerBox other):base(other)
	{
		mCareerPic = new UiBox(other.mCareerPic);
		mBoard = new UiBox(other.mBoard);
		mCareerName = new UiLabel(other.mCareerName);
		mSelectBtn = new UiButton(other.mSelectBtn);
		mTitleBox = new UiBox(other.mTitleBox);
		mLockBox = new UiBox(other.mLockBox);
	}
	public override void CreateChild()
	{
		AddChild(mSelectBtn);
		AddChild(mCareerPic);
		AddChild(mBoard);
		AddChild(mCareerName);
		AddChild(mTitleBox);
		AddChild(mLockBox);
	}
	
	public virtual void InitOrgPos()
	{
		mOrgPos = GetPos();
	}
	
	public virtual void ResetPos()
	{
		SetPos(mOrgPos);
	}
	
	public virtual void SetCareerState(string state)
	{
		mCareerName.SetText(state);
	}
	
	public virtual void SetCareerId(int id)
	{
		mCareerId = id;
	}
	
	public virtual int GetCareerId()
	{
		return mCareerId;
	}
	
	public virtual void SetLock(bool isLock)
	{
		mIsLocked = isLock;
		mLockBox.SetVisible(mIsLocked);
	}
	
	public virtual bool IsLocked()
	{
		return mIsLocked;
	}
	
	public virtual void SetSelected(bool isSelected)
	{
		// The button is disabled while the card is selected, and passing false enables it again.
		mSelectBtn.Enable(!isSelected);
		mIsSelected = isSelected;
	}
	
	public virtual bool IsSelected()
	{
		return mIsSelected;
	}
	
	public virtual bool IsButtonClick(UiButton button)
	{
		return button == mSelectBtn;
	}
}

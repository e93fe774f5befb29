/*
 * One activity entry in a list, drawn as a button that shows the activity's title, a days-left
 * line and a finish badge that appears only while a reward is waiting. An entry is built by
 * copying a template, which gives it its own child controls, and CreateChild attaches those
 * controls. InitWithActivityUnit then binds a unit, fills in the text and calls RefreshState to
 * set the badge. Draw paints the button and then its children, positioned inside the button's
 * rectangle.
 */
using UnityEngine;

[System.Serializable]
public class UiActivity : UiButton
{
	public UiBox mIcon;
	public UiLabel mTitle;
	public UiLabel mDeathLine;
	public UiBox mFinishCntBg;
	public UiLabel mFinishCnt;
	public Texture2D mSelTex;
	public Texture2D mNorTex;

	/// <summary>
	/// Stays null until InitWithActivityUnit receives a non-null unit, and RefreshState does
	/// nothing while it is null.
	/// </summary>
	protected ActivityUnit mActivityUnit;

	public UiActivity()
		: base()
	{
		mActivityUnit = null;
	}

	/// <summary>
	/// Each child box and label is copied so entries never share control instances, while the two
	/// textures are shared by reference. mActivityUnit is not copied, so a fresh copy has no unit.
	/// </summary>
	public UiActivity(UiActivity other)
		: base(other)
	{
		mIcon = new UiBox(other.mIcon);
		mTitle = new UiLabel(other.mTitle);
		mDeathLine = new UiLabel(other.mDeathLine);
		mFinishCntBg = new UiBox(other.mFinishCntBg);
		mFinishCnt = new UiLabel(other.mFinishCnt);
		mSelTex = other.mSelTex;
		mNorTex = other.mNorTex;
	}

	public override void CreateChild()
	{
		AddChild(mIcon);
		AddChild(mTitle);
		AddChild(mDeathLine);
		AddChild(mFinishCntBg);
		AddChild(mFinishCnt);
	}

	public virtual void InitWithActivityUnit(ActivityUnit unit)
	{
		if (unit == null)
			return;
		mActivityUnit = unit;

		mTitle.SetText(unit.GetTitle());

		// Days left are rounded up, so 0.2 shows as 1 and 2.3 as 3. The result picks one of three
		// messages: 0 or less, more than 9999, or the composed count in between.
		int days = (int)Mathf.Ceil(unit.GetDaysLeft());
		if (days <= 0)
			mDeathLine.SetText(GameMessageManager.Instance().GetString(10031));
		else if (days > 9999)
			mDeathLine.SetText(GameMessageManager.Instance().GetString(11019));
		else
			mDeathLine.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(10030), new int[] { days }));

		RefreshState();
	}

	public virtual ActivityUnit GetUnit()
	{
		return mActivityUnit;
	}

	public virtual void SetSelected(bool selected)
	{
		if (selected)
			SetTexNormalAndPressed(mSelTex);
		else
			SetTexNormalAndPressed(mNorTex);
	}

	public virtual void RefreshState()
	{
		if (mActivityUnit == null)
			return;
		// The badge and its count are shown only in AS_WaitForReward and hidden in every other
		// state.
		bool bWaitRwd = (mActivityUnit.GetState() == EActivityState.AS_WaitForReward);
		mFinishCntBg.SetVisible(bWaitRwd);
		mFinishCnt.SetVisible(bWaitRwd);
	}

	public virtual void SetIcon(Texture2D icon)
	{
		mIcon.SetTexture(icon);
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		// The children are painted only for repaint, mouse and used events, so layout and keyboard
		// passes skip them, although the button itself was already drawn above.
		if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.Used)
			return;

		// The group makes the children's rectangles relative to this button's rectangle.
		GUI.BeginGroup(GetRect());
		mIcon.Render(renderState);
		mTitle.Render(renderState);
		mDeathLine.Render(renderState);
		mFinishCntBg.Render(renderState);
		mFinishCnt.Render(renderState);
		GUI.EndGroup();
	}

	public override void OnProcessResume()
	{
		mTitle.OnProcessResume();
		mDeathLine.OnProcessResume();
		mFinishCnt.OnProcessResume();
	}
}

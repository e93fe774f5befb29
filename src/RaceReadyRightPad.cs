/*
 * Right panel of the race-ready page with the race title, the driver picture and skill labels, a
 * button to the driver page, and current against recommended performance numbers. CreateChild adds
 * mDriverNameBg before mDriverBg, which differs from the order the fields are declared in.
 */
using System;

[Serializable]
public class RaceReadyRightPad : UiControl
{
	public UiLabel mTitle;
	public UiBox mDriverBg;
	public UiBox mDriverName;
	public UiBox mDriverNameBg;
	// One label per driver skill, as the page's prefab holds them.
	public UiLabel[] mDriverAttrValue = new UiLabel[3];
	public UiButton mGotoDriverBtn;
	public UiBox mPerformanceBg;
	public UiBox mPerformanceBg2;
	public UiBox mPerformanceBg3;
	public UiNumber mCurrPerformance;
	public UiNumber mRecPerformance;

	public override void CreateChild()
	{
		AddChild(mTitle);
		AddChild(mDriverNameBg);
		AddChild(mDriverBg);
		AddChild(mDriverName);
		AddChild(mDriverAttrValue);
		AddChild(mGotoDriverBtn);
		AddChild(mPerformanceBg);
		AddChild(mPerformanceBg2);
		AddChild(mPerformanceBg3);
		AddChild(mCurrPerformance);
		AddChild(mRecPerformance);
	}
}

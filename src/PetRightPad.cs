/*
 * Right-side pet panel that bundles skill backgrounds and descriptions, current and next values
 * with an arrow, a skill bar, upgrade, select and buy buttons, and price labels. CreateChild
 * registers every field with the control, and the arrays go in whole.
 */
using System;

[Serializable]
public class PetRightPad : UiControl
{
	public UiBox mSkillBg;
	// Three skill backgrounds, the third holding the paired character's head, as the page's prefab holds them.
	public UiBox[] mSkillDescBg = new UiBox[3];
	public UiLabel mCombineCharName;
	public UiLabel mCombineSkillDesc;
	public UiLabel mBaseSkillDesc;
	public UiBox mSkillBarDi;
	public UiBox mArrow;
	public UiLabel mCurData;
	public UiLabel mNextData;
	public UiSkillBar mSkillBar;
	public UiLabel mNPCLevel;
	public UiFancyButton mUpgradeBtn;
	public UiButton mSelectBtn;
	public UiBox mUpgradeEffect;
	public UiFancyButton mBuyPetBtn;
	/// <summary>
	/// These arrays have no initializer, so they stay null until something assigns them, while
	/// mSkillDescBg starts as three empty slots.
	/// </summary>
	public UiBox[] mOtherInfoBG;
	public UiLabel[] mOtherInfoLbl;
	public UiLabel mUpPriceLbl;
	public UiBox mGoldBox;
	public UiLabel mPriceLbl;

	public override void CreateChild()
	{
		AddChild(mSkillBg);
		AddChild(mSkillDescBg);
		AddChild(mCombineCharName);
		AddChild(mCombineSkillDesc);
		AddChild(mBaseSkillDesc);
		AddChild(mSkillBarDi);
		AddChild(mArrow);
		AddChild(mCurData);
		AddChild(mNextData);
		AddChild(mSkillBar);
		AddChild(mNPCLevel);
		AddChild(mUpgradeBtn);
		AddChild(mSelectBtn);
		AddChild(mUpgradeEffect);
		AddChild(mBuyPetBtn);
		AddChild(mOtherInfoBG);
		AddChild(mOtherInfoLbl);
		AddChild(mUpPriceLbl);
		AddChild(mGoldBox);
		AddChild(mPriceLbl);
	}
}

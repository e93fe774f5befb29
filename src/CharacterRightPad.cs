/*
 * A panel of boxes, labels and buttons for a character's skill bars, current and next values,
 * payment, level, and upgrade, select and buy actions. CreateChild registers each one as a child,
 * arrays included, in declaration order.
 */
using UnityEngine; 
using System; 

[System.Serializable] 
public class CharacterRightPad :UiControl  
{ 
	public UiBox mSkillBg; 
	public UiBox mSkillTitle; 
	public UiBox[] mSkillBarDi;
	public UiBox[] mArrow; 
	public UiLabel[] mCurData = new UiLabel[3]; 
	public UiLabel[] mNextData; 
	public UiLabel mPaymentDesc; 
	public UiBox mCurrencyBox; 
	public UiLabel mNPCLevel; 
	public UiButton mUpgradeBtn; 
	public UiButton mSelectBtn; 
	public UiBox mUpgradeEffect; 
	public UiButton mBuyCharacterBtn; 
	public UiSkillBar[] mSkillBarList; 

	public CharacterRightPad() 
	{ 
		// Allocates three skill bar slots whose elements stay null until assigned elsewhere.
		mSkillBarList = new UiSkillBar[3]; 
	} 

	public override void CreateChild() 
	{ 
		AddChild(mSkillBg); 
		AddChild(mSkillTitle); 
		AddChild(mSkillBarDi); 
		AddChild(mArrow); 
		AddChild(mCurData); 
		AddChild(mNextData); 
		AddChild(mPaymentDesc); 
		AddChild(mCurrencyBox); 
		AddChild(mNPCLevel); 
		AddChild(mUpgradeBtn); 
		AddChild(mSelectBtn); 
		AddChild(mUpgradeEffect); 
		AddChild(mBuyCharacterBtn); 
		AddChild(mSkillBarList); 
	} 
} 

/*
 * Four serializable UiControl subclasses group the widgets of a car panel's left, right and bottom
 * sections and a fragment display. Each holds its widgets as public fields that are filled in from
 * outside. Each overrides CreateChild and passes every one of its fields to AddChild. None of the
 * classes holds any other logic or shared state.
 */
using UnityEngine;

[System.Serializable]
public class CSLeftPad : UiControl
{
	public UiBox mCarNameBg1;
	public UiBox mCarNameBg2;
	public UiBox mPriceBg;
	public UiNumber mCarPrice;
	public UiLabel mCarName;

	/// <summary>
	/// The five fields go to AddChild in declaration order. A field added to this class and not
	/// passed here never reaches AddChild.
	/// </summary>
	public override void CreateChild()
	{
			AddChild(mCarNameBg1);
			AddChild(mCarNameBg2);
			AddChild(mPriceBg);
			AddChild(mCarPrice);
			AddChild(mCarName);
	}
}
[System.Serializable]
public class CSRightPad : UiControl 
{
	public UiBox mPropertyBg;
	public UiBox mPropertyTitle;
	/// <summary>
	/// This array goes to AddChild as a single argument, so it depends on an AddChild overload that
	/// accepts UiBox arrays.
	/// </summary>
	public UiBox[] mArrow;
	public UiBoxButton mBuyBtn;
	public UiBoxButton mSelectBtn;
	public UiBox mMaxSpeedBarDi;
	public UiBox mTurboBarDi;
	public UiBox mAccBarDi;
	public UiBox mMaxSpeedFont;
	public UiBox mTurboBarFont;
	public UiBox mAccBarFont;
	public UiLabel mMaxSpeedPrice;
	public UiLabel mTurboPrice;
	public UiLabel mAccPrice;
	public UiBoxButton mMaxSpeedUpgradeBtn;
	public UiBoxButton mTurboUpgradeBtn;
	public UiBoxButton mAccUpgradeBtn;
	public UiNumber mScore;
	public UiLabel mBaigongli;
	public UiLabel mDanqi;
	public UiLabel mZuigaosudu;
	public UiLabel mNxBaigongli;
	public UiLabel mNxDanqi;
	public UiLabel mNxZuigaosudu;
	public UiProcessBar mCurrBaigongliBar;
	public UiProcessBar mCurrDanqiBar;
	public UiProcessBar mCurrZuigaosuduBar;
	public UiBox mNextBaigongliBar;
	public UiBox mNextDanqiBar;
	public UiBox mNextZuigaosuduBar;
	
	public UiBox mMaxSpeedEffect;
	public UiBox mTurboEffect;
	public UiBox mAccEffect;
	/// <summary>
	/// The calls here do not follow declaration order. The bar backgrounds come before the arrows
	/// and buttons, and the next-value bars come before the current progress bars. Keep this
	/// sequence when adding fields, because it is the only order AddChild sees.
	/// </summary>
	public override void CreateChild()
	{
			AddChild(mPropertyBg);
			AddChild(mPropertyTitle);
			
			AddChild(mMaxSpeedBarDi);
			AddChild(mTurboBarDi);		
			AddChild(mAccBarDi);
			
			AddChild(mArrow);
			AddChild(mBuyBtn);
			AddChild(mSelectBtn);
			AddChild(mMaxSpeedFont);
			AddChild(mTurboBarFont);
			AddChild(mAccBarFont);
			AddChild(mMaxSpeedUpgradeBtn);
			AddChild(mTurboUpgradeBtn);
			AddChild(mAccUpgradeBtn);
			
			AddChild(mScore);
			AddChild(mBaigongli);
			AddChild(mDanqi);
			AddChild(mZuigaosudu);
			
			AddChild(mNxBaigongli);
			AddChild(mNxDanqi);
			AddChild(mNxZuigaosudu);
			
			AddChild(mNextBaigongliBar);
			AddChild(mNextDanqiBar);
			AddChild(mNextZuigaosuduBar);
			
			AddChild(mCurrBaigongliBar);
			AddChild(mCurrDanqiBar);
			AddChild(mCurrZuigaosuduBar);

			AddChild(mMaxSpeedPrice);
			AddChild(mTurboPrice);
			AddChild(mAccPrice);
			
			AddChild(mMaxSpeedEffect);
			AddChild(mTurboEffect);
			AddChild(mAccEffect);
	}
}
[System.Serializable]
public class CSBottomPad : UiControl
{
	public UiBox mDescBg;
	public UiBox mDescBg2;
	public UiLabel mCarDesc;

	public override void CreateChild()
	{
			AddChild(mDescBg);
			AddChild(mDescBg2);
			AddChild(mCarDesc);
		
	}
}
[System.Serializable]
public class UiFragment : UiControl{
	public UiBox mFragmentBg;
	public UiSkillBar mFragmentBar;
	public UiLabel mFragmentFont;
	
	/// <summary>
	/// The bar here is a UiSkillBar, unlike the UiProcessBar fields in CSRightPad.
	/// </summary>
	public override void CreateChild()
	{
			AddChild(mFragmentBg);
			AddChild(mFragmentBar);
			AddChild(mFragmentFont);
	}
}

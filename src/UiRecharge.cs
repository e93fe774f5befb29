/*
 * Builds one recharge offer. The copy constructor clones each child from a template, CreateChild
 * registers the children, and the setters route price, bonus and gold text or a coin image into
 * specific children. OnButtonClick tells the owner whether a click hit this offer's button, and
 * OnProcessResume passes the resume notice to three labels but not to mDoubleValue.
 */
using UnityEngine;

[System.Serializable]
public class UiRecharge : UiControl
{
	//视图组件
	public UiButton					mRechargeBtn;
	public UiBox					mBonusBg;
	public UiLabel					mRechargeBonus;
	public UiLabel					mGoldValue;
	public UiBox					mGoldUnit;
	public UiBox					mMoneyLogo;
	public UiLabel					mMoneyValue;
	public UiBox					mMoneyUnit;
	public UiBox					mGoldShowTex;
	public UiLabel					mDoubleValue;
	
	public UiRecharge()
	{
		
	}
	public UiRecharge(UiRecharge other):base(other)
	{
		mRechargeBtn = new UiButton(other.mRechargeBtn);
		mBonusBg = new UiBox(other.mBonusBg);
		mRechargeBonus = new UiLabel(other.mRechargeBonus);
		mGoldValue = new UiLabel(other.mGoldValue);
		mGoldUnit = new UiBox(other.mGoldUnit);
		mMoneyLogo = new UiBox(other.mMoneyLogo);
		mMoneyValue = new UiLabel(other.mMoneyValue);
		mMoneyUnit = new UiBox(other.mMoneyUnit);
		mGoldShowTex = new UiBox(other.mGoldShowTex);
		mDoubleValue = new UiLabel(other.mDoubleValue);
	}
	public override void CreateChild()
	{
		AddChild(mRechargeBtn);
		AddChild(mGoldShowTex);
		AddChild(mBonusBg);
		AddChild(mRechargeBonus);
		AddChild(mGoldValue);
		AddChild(mGoldUnit);
		AddChild(mMoneyLogo);
		AddChild(mMoneyValue);
		AddChild(mMoneyUnit);
		AddChild(mDoubleValue);
	}
	public virtual void RefreshUI()
	{
		
	}
	
	public virtual bool OnButtonClick( UiControl button )
	{
		return button == mRechargeBtn;
	}
	
	/// <summary>
	/// Price text goes to mMoneyValue and discount text goes to mRechargeBonus, so these setters
	/// fill different children than the same-named methods of the gem entry.
	/// </summary>
	public virtual void SetPriceStr(string price)
	{
		mMoneyValue.SetText(price);
	}
	
	public virtual void SetDiscountStr(string discountStr)
	{
		mRechargeBonus.SetText(discountStr);
	}
	
	public virtual void SetContentStr(string contentStr)
	{
		mGoldValue.SetText(contentStr);
	}
	
	public virtual void SetCoinBG(string bgPath)
	{
		mGoldShowTex.SetTexture(ObjectLoader.LoadTexture2D(bgPath));
	}
	
	public virtual void IsDoubleValue(bool doubleVal)
	{
		mDoubleValue.SetVisible(doubleVal);
	}
	
	public override void OnProcessResume()
	{
		mGoldValue.OnProcessResume();
		mMoneyValue.OnProcessResume();
		mRechargeBonus.OnProcessResume();
	}
	
	/// <summary>
	/// Toggles the bonus background and its text together so that the two stay in step.
	/// </summary>
	public virtual void VisibleBonus(bool visible)
	{
		mBonusBg.SetVisible(visible);
		mRechargeBonus.SetVisible(visible);
	}
}

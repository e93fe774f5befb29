/*
 * Builds one gem purchase entry. The copy constructor clones every child from a template,
 * CreateChild registers the children with the control, and the setters push text or loaded
 * textures into individual children. OnButtonClick lets the owner test whether a click belongs to
 * this entry, and OnProcessResume passes the resume notice to the four labels only.
 */
using UnityEngine;

[System.Serializable]
public class UiBuyGem : UiControl
{
	//视图组件
	public UiBox					mBg;
	public UiBox					mGemBg;
	public UiBox					mPayBg;
	public UiBox					mBoundBg;
	public UiLabel					mGemCntLbl;
	public UiLabel					mPriceLbl;
	public UiBox					mDiscountBg;
	public UiLabel					mDiscountLbl;
	public UiButton					mClickBtn;
	public UiLabel					mDiscountCnt;
	public UiBuyGem()
	{
		
	}
	/// <summary>
	/// New child objects are created here, so entries cloned from one template do not share
	/// children.
	/// </summary>
	public UiBuyGem(UiBuyGem other):base(other)
	{
		mBg = new UiBox(other.mBg);
		mGemBg = new UiBox(other.mGemBg);
		mPayBg = new UiBox(other.mPayBg);
		mBoundBg = new UiBox(other.mBoundBg);
		mGemCntLbl = new UiLabel(other.mGemCntLbl);
		mPriceLbl = new UiLabel(other.mPriceLbl);
		mDiscountBg = new UiBox(other.mDiscountBg);
		mDiscountLbl = new UiLabel(other.mDiscountLbl);
		mClickBtn = new UiButton(other.mClickBtn);
		mDiscountCnt = new UiLabel(other.mDiscountCnt);
	}
	public override void CreateChild()
	{
		AddChild(mBg);
		AddChild(mGemBg);
		AddChild(mPayBg);
		AddChild(mBoundBg);
		AddChild(mGemCntLbl);
		AddChild(mPriceLbl);
		AddChild(mDiscountBg);
		AddChild(mDiscountLbl);
		AddChild(mClickBtn);
		AddChild(mDiscountCnt);
	}
	
	/// <summary>
	/// Returns true only for this entry's own mClickBtn, so a list owner can ask each entry in turn
	/// which one was clicked.
	/// </summary>
	public virtual bool OnButtonClick( UiButton button )
	{
		return button == mClickBtn;
	}
	public virtual void SetPriceStr(string price)
	{
		mPriceLbl.SetText(price);
	}
	public virtual void SetDiscountStr(string discountStr)
	{
		mDiscountLbl.SetText(discountStr);
	}
	
	public virtual void SetContentStr(string contentStr)
	{
		mGemCntLbl.SetText(contentStr);
	}
	
	public virtual void SetDiscountCnt(string discountCntStr)
	{
		mDiscountCnt.SetText(discountCntStr);
	}
	
	/// <summary>
	/// The path is loaded through ObjectLoader.LoadTexture2D on every call, and the result goes
	/// straight to the gem background box.
	/// </summary>
	public virtual void SetGemBG(string bgPath)
	{
		mGemBg.SetTexture(ObjectLoader.LoadTexture2D(bgPath));
	}
	
	public virtual void SetPayBG(string bgPath)
	{
		mPayBg.SetTexture(ObjectLoader.LoadTexture2D(bgPath));
	}
	
	public virtual void VisibleDiscountCnt(bool visible)
	{
		mDiscountCnt.SetVisible(visible);
	}
	public override void OnProcessResume()
	{
		mGemCntLbl.OnProcessResume();
		mPriceLbl.OnProcessResume();
		mDiscountLbl.OnProcessResume();
		mDiscountCnt.OnProcessResume();
	}
}

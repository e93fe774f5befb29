/*
 * Pairs a gift icon box with a number display; the copy constructor clones both from a template,
 * and the two setters forward the texture and the count to them.
 */
using UnityEngine;

[System.Serializable]
public class UiGiftItem : UiControl
{
	public UiBox mGiftItem;
	public UiNumber mGiftNum;
	
	public UiGiftItem()
	{
		
	}
	public UiGiftItem(UiGiftItem other):base(other)
	{		
		mGiftItem = new UiBox(other.mGiftItem);
		mGiftNum = new UiNumber(other.mGiftNum);
	}
	
	public override void CreateChild()
	{
		AddChild(mGiftItem);
		AddChild(mGiftNum);
	}
	
	public virtual void SetTexture(Texture2D tex)
	{
		mGiftItem.SetTexture(tex);
	}
	
	public virtual void SetNumber(int num)
	{
		mGiftNum.SetCurValue(num);
	}
}

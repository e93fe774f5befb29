/*
 * Shows a pet's description under a banner; SetUPWithPetInfo copies the description into the text
 * label and ignores a null pet, leaving the old text in place.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PetDescrbeLayout : UiControl
{
	public UiBox mPetDescrbeBg;
	
	public UiBox mPetDescrbeBanner;
	public UiLabel mPetDescrbeBannerFont;
	
	public UiLabel mPetDescrbeFont;
	
	public override void CreateChild()
	{
		this.AddChild(mPetDescrbeBg);
		this.AddChild(mPetDescrbeBanner);
		this.AddChild(mPetDescrbeBannerFont);
		this.AddChild(mPetDescrbeFont);
	}
	
	public virtual void SetUPWithPetInfo(PetInfo petInfo)
	{
		if (petInfo == null)
		{
			return;
		}
		mPetDescrbeFont.SetText(petInfo.GetPetDescribe());
	}
}

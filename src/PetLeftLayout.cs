/*
 * Draws the left column of the pet page: name, level bar and label, a view of the pet and a rarity
 * badge. SetUPWithPetInfo fills these from PetInfo and from the owned PetData if there is one.
 * OnHide, OnDestroy and OnPetLevelUP pass page lifecycle events on to the viewport.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PetLeftLayout : UiControl
{
	public UiBox mPetBg;
	public UiViewportBox mPetView;
	
	public UiBox mPetHold;
	
	public UiLabel mPetName;
	public UiLabel mPetLvlFont;
	
	public UiBox mPetExpLBDi;
	public UiSkillBar mPetExpLB;
	
	public UiBox mPetRarity;
	
	// One badge a rarity, S to C, as the page's prefab holds them.
	public Texture2D[] mRarityTex = new Texture2D[4];
	
	
	public override void CreateChild()
	{
		this.AddChild(mPetBg);
		this.AddChild(mPetView);
		this.AddChild(mPetHold);
		this.AddChild(mPetName);
		this.AddChild(mPetLvlFont);
		this.AddChild(mPetExpLBDi);
		this.AddChild(mPetExpLB);
		this.AddChild(mPetRarity);
	}
	
	public virtual void SetUPWithPetInfo(PetInfo petInfo)
	{
		if (petInfo == null)
		{
			return;
		}
		
		PetData petData = PetManager.Instance().GetPetData(petInfo.GetPetID());
		
		// Pet name
		mPetName.SetText(petInfo.GetPetName());
		
		// LV bar
		mPetExpLB.SetMaxValue((float)petInfo.GetMaxLevel());
		// PetData is null for a pet not yet owned, so the bar shows level 0 against the pet's max
		// level.
		mPetExpLB.SetCurValue((float)((petData != null) ? petData.mCurLevel : 0));
		
		mPetView.ShowPetOnly((int)petInfo.GetPetID());

        // The level label reads the bar's current value back, so it matches what SetCurValue
        // stored just above.
        mPetLvlFont.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(11008), new float[]{mPetExpLB.GetCurValue()}));
		mPetRarity.SetTexture(GetPetRarityTexture(petInfo.GetRarity()));

		// mUseMainBox is true when the rarity's enum value is at or below PR_B's.
		mPetRarity.mUseMainBox = ((int)(petInfo.GetRarity()) <= (int)(EPetRarity.PR_B));
	}
	
	public virtual void OnHide()
	{
		// Release gameobject
		mPetView.Release();
	}

	public virtual void OnDestroy()
	{
		mPetView.Destroy();
	}

	public virtual void OnPetLevelUP()
	{
		mPetView.ShowLevelUp(0.3f);
	}

	
	Texture2D GetPetRarityTexture(EPetRarity rarity)
	{
		switch(rarity)
		{
		case EPetRarity.PR_S:
			return mRarityTex[0];
		case EPetRarity.PR_A:
			return mRarityTex[1];
		case EPetRarity.PR_B:
			return mRarityTex[2];
		case EPetRarity.PR_C:
			return mRarityTex[3];	
		}
		// Any rarity outside the four cases yields null, which leaves the badge without a texture.
		return null;
	}
}

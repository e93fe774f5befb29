/*
 * Fills a pet detail panel with the pet's base-skill text and a three-value bar. SetUPWithPetInfo
 * reads the skill's description templates and ratios. It asks PetManager whether the pet is owned
 * and, if so, whether its data has reached max level. Those two flags choose the label text and
 * show or hide the next-level arrow, label and bar segment. CreateChild attaches the fields as
 * children.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PetAbilityLayout : UiControl
{
	public UiBox mPetAbilityBg;
	
	public UiBox mPetAbilityBanner;
	public UiLabel mPetAbilityBannerFont;
	
	public UiLabel mPetAbilityDescrbe;
	public UiLabel mPetAbilityNow;
	
	public UiBox mPetAbilityArrow;
	public UiLabel mPetAbilityNext;
	
	public UiBox mPetAbilityLBDi;
	public UiSkillBar mPetAbilityLB;
	
	public override void CreateChild()
	{
		this.AddChild(mPetAbilityBg);
		this.AddChild(mPetAbilityBanner);
		this.AddChild(mPetAbilityBannerFont);
		this.AddChild(mPetAbilityDescrbe);
		this.AddChild(mPetAbilityNow);
		this.AddChild(mPetAbilityArrow);
		this.AddChild(mPetAbilityNext);
		this.AddChild(mPetAbilityLBDi);
		this.AddChild(mPetAbilityLB);
	}
	
	public virtual void SetUPWithPetInfo(PetInfo petInfo)
	{
		if (petInfo == null)
		{
			return;
		}
		
	    SkillInfo baseSkill = petInfo.GetBaseSkill();
		string curSkillTempDesc = baseSkill.GetSkillDesc();
		string nextSkillTempDesc = baseSkill.GetNextSkillDesc();
		string maxSkillTempDesc = baseSkill.GetMaxSkillDesc();

		// Unowned pets skip the PetData lookup, so isMaxLevel stays false for them; the visibility
		// checks below still hide the next-level parts because isOwned is false.
		bool isOwned = PetManager.Instance().IsOwnedPet(petInfo);
        bool isMaxLevel = false;

		if (isOwned)
		{
			PetData petData = PetManager.Instance().GetPetData(petInfo.GetPetID());

			isMaxLevel = petData.ReachMaxLevel();
			mPetAbilityNow.SetText(isMaxLevel ? GameMessageManager.Instance().GetString(1172) :
			                       StringEx.ComposeString(nextSkillTempDesc, new float[]{baseSkill.GetCurRatio()}));

			mPetAbilityNext.SetText(StringEx.ComposeString(nextSkillTempDesc, new float[]{baseSkill.GetNextRatio()}));
			mPetAbilityDescrbe.SetText(StringEx.ComposeString(curSkillTempDesc, new float[]{baseSkill.GetCurRatio()}));
		}
		else
		{
			mPetAbilityNow.SetText(string.Empty);
			mPetAbilityNext.SetText(string.Empty);

			// Without ownership the description joins the current-ratio text and the max-ratio
			// text into one string, and the now and next labels are cleared.
			mPetAbilityDescrbe.SetText(StringEx.ComposeString(curSkillTempDesc, new float[]{baseSkill.GetCurRatio()}) 
			                           + StringEx.ComposeString(maxSkillTempDesc, new float[]{baseSkill.GetLastRatio()}));
		}

		
		// Life bar
		mPetAbilityLB.SetMaxValue((float)baseSkill.GetLastRatio());
		// The bar's scale comes from the last ratio set just above, and the current and next
		// ratios are drawn inside it.
		mPetAbilityLB.SetCurValue((float)baseSkill.GetCurRatio());
		mPetAbilityLB.SetNextValue((float)baseSkill.GetNextRatio());
		
		// The next segment, arrow and next label follow one rule: they show only for an owned pet
		// below max level, so an owned pet at max level hides all three.
		mPetAbilityLB.VisibleNextValue(isOwned && (!isMaxLevel));
		mPetAbilityArrow.SetVisible(!isMaxLevel && isOwned);
		mPetAbilityNext.SetVisible(!isMaxLevel && isOwned);
	}

}

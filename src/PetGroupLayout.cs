/*
 * Shows the character a pet combines with and the text of the combined skill. SetUPWithPetInfo
 * looks the character up by the pet's combine ID. If it is found, it loads the head picture, name
 * and skill description; otherwise it clears the icon and shows two fixed message strings.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PetGroupLayout : UiControl
{
	public UiBox mPetGroupBg;
	
	public UiBox mPetGroupBanner;
	public UiLabel mPetGroupBannerFont;
	
	public UiBox mPetGroupIcon;
	public UiLabel mPetGroupName;
	public UiLabel mPetGroupDescrbe;
	
	public override void CreateChild()
	{
		this.AddChild(mPetGroupBg);
		this.AddChild(mPetGroupBanner);
		this.AddChild(mPetGroupBannerFont);
		this.AddChild(mPetGroupIcon);
		this.AddChild(mPetGroupName);
		this.AddChild(mPetGroupDescrbe);
	}

	public virtual void SetUPWithPetInfo(PetInfo petInfo)
	{
		if (petInfo == null)
		{
			return;
		}
		
		Character character = CharacterManager.Instance().GetCharacter((int)petInfo.GetCombineCharacterID());
		SkillInfo combSkill = petInfo.GetCombineSkill();
		if (character != null)
		{
			mPetGroupIcon.SetTexture(ObjectLoader.LoadTexture2D(character.GetHeadPicPath()));
			mPetGroupName.SetText(character.GetCharacterName());
            // The skill template is filled with the combined skill's current ratio as its only
            // value.
            mPetGroupDescrbe.SetText(StringEx.ComposeString(combSkill.GetSkillDesc(), new float[] { combSkill.GetCurRatio() }));
		}
		else
		{
			mPetGroupIcon.SetTexture(null);
			mPetGroupName.SetText(GameMessageManager.Instance().GetString(11000));
			mPetGroupDescrbe.SetText(GameMessageManager.Instance().GetString(11001));
		}
	}
}

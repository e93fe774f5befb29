/*
 * Panel for a pet's name and level. CreateChild registers both backgrounds before both labels, and
 * the two setters pass their strings straight to the matching label.
 */
using System;
using UnityEngine;

[Serializable]
public class PetLeftPad : UiControl
{
	public UiBox mPetNameBg;
	public UiBox mPetLevelBg;
	public UiLabel mPetName;
	public UiLabel mPetLevel;

	public override void CreateChild()
	{
		AddChild(mPetNameBg);
		AddChild(mPetLevelBg);
		AddChild(mPetName);
		AddChild(mPetLevel);
	}

	public virtual void SetPetName(string name)
	{
		mPetName.SetText(name);
	}

	public virtual void SetPetLevel(string lvStr)
	{
		mPetLevel.SetText(lvStr);
	}
}

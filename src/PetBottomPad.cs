/*
 * Panel that holds a text background box and a pet description label.
 */
using System;

[Serializable]
public class PetBottomPad : UiControl
{
	public UiBox mTextBg;
	public UiLabel mPetDesc;

	public override void CreateChild()
	{
		AddChild(mTextBg);
		AddChild(mPetDesc);
	}
}

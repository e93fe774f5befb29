/*
 * Bundles a mode's background, its name box and its clickable button, registering all three as
 * children.
 */
using UnityEngine;
using System;

[Serializable]
public class FMModeButton : UiControl
{
	public UiBox mModeBg;
	public UiBox mModeName;
	public UiBoxButton	mModeBtn;
	
	public FMModeButton ()
	{
	}

	public override void CreateChild ()
	{
		AddChild(mModeBg);
		AddChild(mModeName);
		AddChild(mModeBtn);
	}
}

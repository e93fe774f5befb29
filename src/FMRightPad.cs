using UnityEngine;
using System;

[Serializable]
public class FMRightPad : UiControl
{
	public UiBox mModeBg;
	public UiBox mModeTitle;
	
	// Three mode slots (normal speed, survival, eliminate), as the page's prefab holds them.
	public FMModeButton[] mModeBtn = new FMModeButton[3];
	
	public UiBoxButton	mBtnChanllenge;

	public FMRightPad ()
	{
	
	}

	/// <summary>
	/// mModeBtn entries are added as children here; UipFreeMatch reads their buttons directly.
	/// </summary>
	public override void CreateChild ()
	{
		AddChild(mModeBg);
		AddChild(mModeTitle);
		
		AddChild(mModeBtn);
		AddChild(mBtnChanllenge);
	}

}

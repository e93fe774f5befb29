using System;

[Serializable]
public class UiPageAnimationManager
{
	[Serializable]
	public class AnimInfo
	{
	}
}

using System;

/// <summary>
/// The tutorial race: a normal speed race (it uses the normal-speed data) run as the Tutorial
/// mode, so the tutorial's traffic and tips apply.
/// </summary>
[Serializable]
public class GCTutorial : GCNormalSpeed
{
	public GCTutorial()
	{
		SetMode(EGameCtrlMode.Tutorial);
	}
}

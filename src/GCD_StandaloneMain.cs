/*
 * Holds the name of a page to open, starting out empty.
 */
using System;

[Serializable]
public class GCD_StandaloneMain : GameCtrlData
{
	public string mOpenPageName;

	public GCD_StandaloneMain()
	{
		this.mOpenPageName = string.Empty;
	}
}

/*
 * Switches for the HUD parts and controls of a game controller, all true by default;
 * GameCtrl.ApplySetting passes eight of them to their managers.
 */
using System;

[Serializable]
public class GameCtrlSetting
{
	public bool mCanPause;

	public bool mShowSpeed;

	public bool mShowRank;

	public bool mShowSmallMap;

	public bool mShowEnemyPos;

	public bool mShowMatchTime;

	public bool mShowLap;

	public bool mShowItemColumn;

	public bool mShowN2OPower;

	public bool mEnableReset;

	public bool mEnableScreenCtrl;

	public GameCtrlSetting()
	{
		mCanPause = true;
		mShowSpeed = true;
		mShowRank = true;
		mShowSmallMap = true;
		mShowEnemyPos = true;
		mShowMatchTime = true;
		mShowLap = true;
		mShowItemColumn = true;
		mShowN2OPower = true;
		mEnableReset = true;
		mEnableScreenCtrl = true;
	}
}

// Ids of GameMessage.csv texts (GameMessageManager.GetString) for raid dialogs and mode names.
public static class MessageString
{
	public const int STRING_DIALOG_2 = 1020;
	public const int STRING_RAID_REWARD_TITLE = 1272;
	public const int STRING_RAID_TIME_OUT = 1273;
	public const int STRING_RAID_ERROR = 1274;
	public const int STRING_MODESTORY = 1275;
	public const int STRING_MODESPEED = 1276;
	public const int STRING_MODESURVIVE = 1277;
	public const int STRING_MODEELIMINATE = 1278;
}

// Ids of GameMessage.csv texts (GameMessageManager.GetString) for dialogs and toasts; ok, cancel and
// the tip title share the ids the other dialogs use.
public static class GameMessage
{
	public const int MSG_OK = 1020;
	public const int MSG_CANCEL = 1066;
	public const int MSG_TIP_TIP = 1132;
	public const int MSG_CF_ALREADY_SEL = 1264;
	public const int MSG_CF_SET = 1265;
	public const int MSG_SE_SENDSET = 1266;
	public const int MSG_BUY_CAR = 1267;
	public const int MSG_CF_THIS_FUNC = 1268;
	public const int MSG_CF_PREPARE = 1269;
	public const int MSG_EX_END_AGAIN = 1270;
	public const int MSG_RACE_NO_RANKER_INFO = 1271;
}

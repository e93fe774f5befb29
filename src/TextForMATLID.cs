/// <summary>
/// Ids of the network texts in config/GameMessage/GameMessage.csv.
/// </summary>
public enum TextForMATLID
{
	TEXT_NETWORK_INTERRUPT_RECONNECT = 1010,
	TEXT_TOP_LIST_GET_FAIL = 1026,
	TEXT_VERSION_NOT_MATCH = 1027,
	TEXT_VERSION_UPDATE_TITLE = 1035,
}

// owner: econet
/// <summary>
/// Message ids of the web servers; a reply carries the id of its request (see the SendData calls:
/// 5001 server list, 0x138A score, 0x138B top list, 0x138F rank info, 0x1397
/// winner list, 5016 gift code, 5023 gather data, 0x13ee activity list).
/// </summary>
public enum eWebMSGID
{
	eWebCmd_GetSvrList = 5001,
	eWebCmd_UploadScore = 5002,
	eWebCmd_TopList = 5003,
	eWebCmd_GetLotteryChestInfo = 5004,
	eWebCmd_OpenChest = 5005,
	eWebCmd_GetRankInfo = 5007,
	eWebCmd_GetClientSwitch = 5008,
	eWebCmd_GetPushNotice = 5009,
	eWebCmd_UploadChestBag = 5010,
	eWebCmd_UploadIAP = 5011,
	eWebCmd_OpenLotteryChest = 5012,
	eWebCmd_GetRaidInfo = 5013,
	eWebCmd_SendCustomService = 5014,
	eWebCmd_GetWinnerList = 5015,
	eWebCmd_ExChangeCDKey = 5016,
	// The chest winner's contact upload.
	eWebCmd_UploadUserInfo = 5017,
	eWebCmd_GatherUserData = 5023,
	eWebCmd_GetActivityList = 5102,
}

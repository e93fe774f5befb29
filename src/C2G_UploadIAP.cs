// owner: econet
using System;

/// <summary>
/// Reports a paid purchase: the IAP action, the money paid, the client version and a reserved
/// block.
/// </summary>
[Serializable]
public class C2G_UploadIAP : NetData
{
	public uint unIAPAction;
	public uint unMoneyCount;
	public byte[] uchArrVersion;
	public byte[] ucaReserve;

	[NonSerialized]
	public static readonly int uchArrVersion_SIZE = WebMsgParam.MAX_VERSION_LENGTH;
	[NonSerialized]
	public static readonly int ucaReserve_SIZE = WebMsgParam.UPLOAD_IAP_EMPTY;

	public C2G_UploadIAP()
	{
		uchArrVersion = new byte[uchArrVersion_SIZE];
		ucaReserve = new byte[ucaReserve_SIZE];
	}

	public C2G_UploadIAP(uint action, uint moneyCount) : this()
	{
		unIAPAction = action;
		unMoneyCount = moneyCount;
		uchArrVersion = VersionManager.Instance().GetVersion();
	}
}

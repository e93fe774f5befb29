using System;
using System.Collections.Generic;

/// <summary>
/// The client switches the game server sends (G2C_GetClientSwitch), saved so they hold on the next
/// start, and the reports that go over the second link (paid purchases, gift bags). Switch list
/// bytes: 0 rank match open, 1 pop a gift (its attribute is the EGiftType), 2 use the telecom
/// config, and for an IAP action ddddx the byte (dddd / 1000) * 10 + x (20003 is 23) orders that
/// item without the confirm page.
/// </summary>
[Serializable]
public class CheatManager
{
	[NonSerialized]
	static CheatManager mInstance;
	[NonSerialized]
	const string SWITCH_DATA_KEY = "ClientSwitch";
	const int SWITCH_RANK_MATCH = 0;
	const int SWITCH_POP_GIFT = 1;
	const int SWITCH_TEL_CONFIG = 2;

	ClientSwitchInfo mSwitch;
	List<KeyValuePair<int, NetData>> mPendingSend = new List<KeyValuePair<int, NetData>>();
	bool mAwaitSwitch;

	CheatManager()
	{
		mSwitch = new ClientSwitchInfo();
		byte[] saved = PlayerSettingsManager.Instance().GetByteArray(SWITCH_DATA_KEY);
		if (saved != null && saved.Length == (int)NetData.GetByteCount(typeof(ClientSwitchInfo)))
			mSwitch.SetBytes(saved);
		else
			mSwitch.ucaSwitchList[SWITCH_RANK_MATCH] = 1;
	}

	public static CheatManager Instance()
	{
		if (mInstance == null)
			mInstance = new CheatManager();
		return mInstance;
	}

	/// <summary>
	/// Asks the game server for the switches.
	/// </summary>
	public virtual void GetGoods()
	{
		mAwaitSwitch = true;
		SendByThief((int)eWebMSGID.eWebCmd_GetClientSwitch, new C2G_GetClientSwitch());
	}

	public virtual void ReceiveCheat(G2C_GetClientSwitch msg)
	{
		mSwitch = msg.kClientSwitch;
		PlayerSettingsManager.Instance().SetByteArray(SWITCH_DATA_KEY, mSwitch.GetBytes());
		PlayerSettingsManager.Instance().Save();
		mAwaitSwitch = false;
		Singleton<NetworkManager>.Instance().EndThiefClient();
	}

	public virtual bool OpenRankMatch()
	{
		return mSwitch.ucaSwitchList[SWITCH_RANK_MATCH] != 0;
	}

	public virtual bool IsPopHighCarGift()
	{
		return mSwitch.ucaSwitchList[SWITCH_POP_GIFT] != 0;
	}

	public virtual EGiftType GetPopGiftType()
	{
		return (EGiftType)mSwitch.ucaSwitchAttr[SWITCH_POP_GIFT];
	}

	public virtual bool UseTelConfig()
	{
		return mSwitch.ucaSwitchList[SWITCH_TEL_CONFIG] != 0;
	}

	public virtual bool IsNoConfirm(int iapAction)
	{
		int index = (iapAction / 10000) * 10 + iapAction % 10;
		return index >= 0 && index < mSwitch.ucaSwitchList.Length && mSwitch.ucaSwitchList[index] != 0;
	}

	/// <summary>
	/// The service provider id shown on the about page: the server's, else this build's platform.
	/// </summary>
	public virtual string GetSMString()
	{
		return (mSwitch.unSPId != 0 ? mSwitch.unSPId : VersionManager.Instance().GetPlatformId()).ToString();
	}

	public virtual void UploadIAPCode(uint iapAction, uint moneyCount)
	{
		SendByThief((int)eWebMSGID.eWebCmd_UploadIAP, new C2G_UploadIAP(iapAction, moneyCount));
	}

	/// <summary>
	/// Reports a gift bag ordered (reserve byte 0 is 0) with the server's chest key; the bag's IAP
	/// action is the chest number.
	/// </summary>
	public virtual void OrderChestBag(int iapAction)
	{
		SendChestBag(iapAction, 0);
	}

	/// <summary>
	/// Reports a gift bag paid (reserve byte 0 is 1).
	/// </summary>
	public virtual void UploadChestBag(int iapAction)
	{
		SendChestBag(iapAction, 1);
	}

	void SendChestBag(int iapAction, byte paid)
	{
		C2G_UploadChestBag bag = new C2G_UploadChestBag(PlayerRankerManager.Instance().GetIMSICode() ?? string.Empty,
			StringEx.FromUnicodeByte(mSwitch.ucaChestKey), iapAction.ToString());
		bag.ucaReserve[0] = paid;
		SendByThief((int)eWebMSGID.eWebCmd_UploadChestBag, bag);
	}

	/// <summary>
	/// Queues the message for the second link, opening it when it is not up; the link is ended
	/// once the queue is sent, unless the switches are awaited.
	/// </summary>
	void SendByThief(int cmd, NetData data)
	{
		mPendingSend.Add(new KeyValuePair<int, NetData>(cmd, data));
		NetworkManager network = Singleton<NetworkManager>.Instance();
		GameClient_Thief thief = network.GetThiefClient();
		if (thief != null)
		{
			if (thief.IsConnected())
				FlushPending();
			return;
		}
		ConnectToDo todo = new ConnectToDo();
		todo.mToDo = FlushPending;
		todo.mFailToDo = OnThiefFail;
		network.SetThiefConnectToDo(todo);
		bool started = NetworkManager.IsVaildAddr() ? network.ConnectThief()
			: (network.GetClient() != null || network.ConnectWebDirHost());
		if (!started)
			OnThiefFail();
	}

	void FlushPending()
	{
		GameClient_Thief thief = Singleton<NetworkManager>.Instance().GetThiefClient();
		if (thief == null)
			return;
		for (int i = 0; i < mPendingSend.Count; i++)
			thief.SendData(mPendingSend[i].Key, mPendingSend[i].Value);
		mPendingSend.Clear();
		if (!mAwaitSwitch)
			Singleton<NetworkManager>.Instance().EndThiefClient();
	}

	void OnThiefFail()
	{
		Singleton<NetworkManager>.Instance().SetThiefConnectToDo(null);
		mPendingSend.Clear();
		mAwaitSwitch = false;
	}
}

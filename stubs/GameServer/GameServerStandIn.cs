// Stands in for the game's web servers, which are not part of this project: the directory server
// that answers the server list (and refuses an old client version) and the game server behind it
// (scores and the rank list, rank info, the winner list, the player's uploaded data, customer
// service, client switches with a pushed notice, activities and gift codes). It listens on
// 127.0.0.1 only, reads the client's packets in the game's own format (OnlinePacket: the header with
// the device id, platform, outcome code and body checksum, the body masked by FendaVexEncode) into
// the game's own message classes, and answers each request with the reply the client waits for,
// built from what it was sent and what it keeps in memory for the life of the process. It writes
// one line to standard output for each request. Runs as its own process:
// `dotnet GameServer.dll --port N [--version a.b.c.d] [--silent ID]` (--version: the only client
// version the directory accepts; --silent: a request id it reads but never answers, as a busy
// server), and it ends when its standard input closes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class GameServerStandIn
{
	class Player
	{
		public string mName = string.Empty;
		public string mMobile = string.Empty;
		public uint mScore;
		public List<string> mUsedKeys = new List<string>();
	}

	class Gift
	{
		public string mName;
		public uint mCoin;
		public uint mGem;
		public uint mItemId;
		public uint mItemCnt;
	}

	/// <summary>The rank contest this server runs: map, car, laps and the time limit (1/100 s).</summary>
	public const uint RankMapId = 1, RankCarId = 12001, RankLaps = 2, RankTimeLimit = 12000;
	/// <summary>The raid this server runs: open now for another hour (in seconds), on the survival
	/// races' map 2, in the Thunder; a start is granted with code 1008.</summary>
	public const uint RaidKindId = 2, RaidMapId = 2, RaidCarId = 12003, RaidStartGranted = 1008, RaidRemainTime = 3600;
	public const string NoticeTitle = "Server notice", NoticeText = "Weekend race: double gold!";

	readonly int mPort;
	readonly byte[] mVersion;
	readonly int mSilentId;
	readonly Dictionary<string, Player> mPlayers = new Dictionary<string, Player>();
	readonly Dictionary<string, Gift> mGifts = new Dictionary<string, Gift>();
	readonly Dictionary<Socket, List<byte>> mConns = new Dictionary<Socket, List<byte>>();
	TcpListener mListener;

	public GameServerStandIn(int port, byte[] version, int silentId)
	{
		mPort = port;
		mVersion = version;
		mSilentId = silentId;
		// The welcome gift: gold, gems and the Viper (outer id 201 in config/active/exchange).
		mGifts["WELCOME2024"] = new Gift { mName = "Welcome gift", mCoin = 1000, mGem = 10, mItemId = 201, mItemCnt = 1 };
	}

	public static void Main(string[] args)
	{
		// The game's classes run here too: keep them off the player's saved state.
		PlayerPrefs.FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gameserver-" + Environment.ProcessId + ".prefs");
		int port = 18600;
		byte[] version = null;
		int silentId = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--version")
				version = args[i + 1].Split('.').Select(byte.Parse).ToArray();
			else if (args[i] == "--silent")
				silentId = int.Parse(args[i + 1]);
		}
		new Thread(() => { while (Console.In.ReadLine() != null) { } Environment.Exit(0); }) { IsBackground = true }.Start();
		new GameServerStandIn(port, version, silentId).Run();
	}

	/// <summary>A reply (or a request) as the wire carries it: header, then the masked body.</summary>
	public static byte[] Pack(int msgId, uint code, byte[] body)
	{
		byte[] data = (byte[])(body ?? new byte[0]).Clone();
		OnlinePacket packet = new OnlinePacket();
		packet.SetMsgId(msgId);
		packet.SetCode(code);
		packet.SetBackData(data);
		packet.SetKeyCode(DataEncoder.FendaVexEncode.CheckSum(data, data.Length));
		packet.Pack();
		packet.Encode();
		return packet.PackMessage();
	}

	/// <summary>
	/// Reads the first whole packet of buff: null while it is not all there (used 0); otherwise
	/// used is its size, and body its unmasked body, or null when the header or checksum is wrong.
	/// </summary>
	public static OnlinePacket Unpack(byte[] buff, int size, out int used, out byte[] body)
	{
		used = 0;
		body = null;
		NetMessage message = NetMessage.UnPackMessage(buff, 0, size);
		if (message == null)
			return null;
		used = message.GetTotalMessageSize();
		OnlinePacket packet = new OnlinePacket(message);
		if (packet.Decode() && packet.UnPack())
		{
			byte[] data = message.GetBackData();
			if (packet.GetKeyCode() == DataEncoder.FendaVexEncode.CheckSum(data, data.Length))
				body = data;
		}
		return packet;
	}

	void Run()
	{
		mListener = new TcpListener(IPAddress.Loopback, mPort);
		mListener.Start();
		Log("listening " + mPort);
		byte[] buff = new byte[64 * 1024];
		while (true)
		{
			List<Socket> read = new List<Socket>(mConns.Keys) { mListener.Server };
			Socket.Select(read, null, null, 1000000);
			foreach (Socket socket in read)
			{
				if (socket == mListener.Server)
				{
					mConns[mListener.AcceptSocket()] = new List<byte>();
					continue;
				}
				int size = 0;
				try { size = socket.Receive(buff); } catch (SocketException) { }
				if (size <= 0)
				{
					mConns.Remove(socket);
					socket.Close();
					continue;
				}
				List<byte> pending = mConns[socket];
				pending.AddRange(buff.Take(size));
				Serve(socket, pending);
			}
		}
	}

	void Serve(Socket socket, List<byte> pending)
	{
		while (true)
		{
			int used;
			byte[] body;
			OnlinePacket packet = Unpack(pending.ToArray(), pending.Count, out used, out body);
			if (packet == null)
				return;
			pending.RemoveRange(0, used);
			if (body == null)
			{
				Log("refused " + packet.GetMsgId() + ": bad header or checksum");
				continue;
			}
			string device = packet.GetIMEICode();
			if (!mPlayers.ContainsKey(device))
				mPlayers[device] = new Player();
			try
			{
				Answer(socket, packet.GetMsgId(), mPlayers[device], body);
			}
			catch (Exception e)
			{
				Log("error " + packet.GetMsgId() + ": " + e.Message);
			}
		}
	}

	void Send(Socket socket, int msgId, uint code, NetData reply)
	{
		if (msgId != mSilentId)
			socket.Send(Pack(msgId, code, reply.GetBytes()));
	}

	static T Read<T>(byte[] body) where T : NetData, new()
	{
		T msg = new T();
		msg.SetBytes(body);
		return msg;
	}

	static string Text(byte[] unicode)
	{
		return StringEx.FromUnicodeByte(unicode);
	}

	static byte[] Unicode(string text, int size)
	{
		byte[] data = new byte[size];
		StringEx.ToUnicodeByte(text, data);
		return data;
	}

	void Answer(Socket socket, int msgId, Player player, byte[] body)
	{
		switch ((eWebMSGID)msgId)
		{
			case eWebMSGID.eWebCmd_GetSvrList:
			{
				byte[] version = Read<C2G_ServerInfo>(body).uchArrVersion;
				G2C_ServerInfo reply = new G2C_ServerInfo();
				bool match = mVersion == null || mVersion.SequenceEqual(version);
				Log("server list for version " + string.Join(".", version) + (match ? "" : ": refused"));
				if (match)
				{
					reply.kServerInfo.ucaIp = IPAddress.Loopback.GetAddressBytes();
					reply.kServerInfo.ushPort = (ushort)mPort;
				}
				else
					reply.uchOPType = (byte)'0';
				Send(socket, msgId, (uint)(match ? ServerReturnCode.Success : ServerReturnCode.CLIENT_VER_NOT_MATCH), reply);
				break;
			}
			case eWebMSGID.eWebCmd_UploadScore:
			{
				C2G_UploadScore score = Read<C2G_UploadScore>(body);
				player.mName = Text(score.caName);
				player.mMobile = Text(score.caMobile);
				player.mScore = Math.Max(player.mScore, score.unScore);
				Log("score " + score.unScore + " from " + player.mName + " " + player.mMobile);
				Send(socket, msgId, (uint)ServerReturnCode.Success, new G2C_UploadScore());
				break;
			}
			case eWebMSGID.eWebCmd_TopList:
			{
				List<Player> ranked = mPlayers.Values.Where(p => p.mScore > 0).OrderByDescending(p => p.mScore).ToList();
				G2C_TopList reply = new G2C_TopList();
				reply.unRank = (uint)(ranked.IndexOf(player) + 1);
				reply.caName = Unicode(player.mName, G2C_TopList.caName_SIZE);
				reply.caMobile = Unicode(player.mMobile, G2C_TopList.caMobile_SIZE);
				reply.unScore = player.mScore;
				for (int i = 0; i < ranked.Count && i < G2C_TopList.kaRanking_SIZE; i++)
				{
					reply.kaRanking[i].SetData(ranked[i].mName, ranked[i].mScore);
					reply.kaRanking[i].unRanking = (uint)(i + 1);
				}
				reply.mMapId = RankMapId;
				reply.mLap = (byte)RankLaps;
				reply.mRaceTime = RankTimeLimit;
				Log("top list: " + ranked.Count + " players, rank " + reply.unRank);
				Send(socket, msgId, (uint)ServerReturnCode.Success, reply);
				break;
			}
			case eWebMSGID.eWebCmd_GetRankInfo:
			{
				G2C_GetRankInfo reply = new G2C_GetRankInfo();
				reply.mCaDesc = Unicode("Weekly rank race", G2C_GetRankInfo.caRankDesc_SIZE);
				reply.mCaPromote = Unicode("Beat the clock on City: the top three win a prize.", G2C_GetRankInfo.caRankPro_SIZE);
				reply.mDescFontSize = 24;
				reply.mPromoteFontSize = 18;
				reply.mKindId = 1;
				reply.mMapId = RankMapId;
				reply.mCarId = RankCarId;
				reply.mLaps = (byte)RankLaps;
				Log("rank info");
				Send(socket, msgId, (uint)ServerReturnCode.Success, reply);
				break;
			}
			case eWebMSGID.eWebCmd_GetRaidInfo:
			{
				bool start = Read<C2G_GetRaidInfo>(body).ucRequestType == (byte)RAID_REQUEST_TYPE.RaidStart;
				G2C_GetRaidInfo reply = new G2C_GetRaidInfo { unKindId = RaidKindId, unMapId = RaidMapId, unCarId = RaidCarId, unRemainTime = RaidRemainTime };
				Log(start ? "raid start" : "raid info");
				Send(socket, msgId, start ? RaidStartGranted : (uint)ServerReturnValue.CMD_ERROR_NO, reply);
				break;
			}
			case eWebMSGID.eWebCmd_GetWinnerList:
			{
				List<Player> ranked = mPlayers.Values.Where(p => p.mScore > 0).OrderByDescending(p => p.mScore).Take(3).ToList();
				G2C_WinnerList reply = new G2C_WinnerList();
				reply.mWinnerMsg = Unicode("Winners of the weekly rank race", G2C_WinnerList.caWinnerMsg_SIZE);
				for (int i = 0; i < reply.mkaWinnerList.Length; i++)
				{
					reply.mkaWinnerList[i] = new WinnerInfo();
					if (i >= ranked.Count)
						continue;
					reply.mkaWinnerList[i].mRanking = (uint)(i + 1);
					reply.mkaWinnerList[i].mCaName = Unicode(ranked[i].mName, WinnerInfo.mCaName_SIZE);
					reply.mkaWinnerList[i].mCaMobile = Unicode(ranked[i].mMobile, WinnerInfo.mCaMobile_SIZE);
					reply.mkaWinnerList[i].mCaAward = Unicode("Prize " + (i + 1), WinnerInfo.mCaAward_SIZE);
				}
				Log("winner list: " + ranked.Count);
				Send(socket, msgId, (uint)ServerReturnCode.Success, reply);
				break;
			}
			case (eWebMSGID)5006:
			case eWebMSGID.eWebCmd_GatherUserData:
				// Only logged (their size); the client waits for no answer.
				Log((msgId == 5006 ? "user info" : "user data") + " " + body.Length + " bytes");
				break;
			case eWebMSGID.eWebCmd_UploadUserInfo:
				Log("winner contact " + Text(Read<C2G_UploadChestWinInfo>(body).caMobile));
				Send(socket, msgId, (uint)ServerReturnCode.Success, new G2C_UploadChestWinInfo());
				break;
			case eWebMSGID.eWebCmd_SendCustomService:
				Log("customer service: " + Text(Read<C2G_SendCustomService>(body).caContent));
				Send(socket, msgId, (uint)EGEC.EGEC_Success, new G2C_SendCustomService());
				break;
			case eWebMSGID.eWebCmd_GetClientSwitch:
			{
				// The notice is pushed on the link that asks for the switches.
				G2C_NoticeMsg notice = new G2C_NoticeMsg();
				notice.ucSwitch = 1;
				notice.ucDialogType = 1;
				notice.caTitle = Unicode(NoticeTitle, G2C_NoticeMsg.caTitle_SIZE);
				notice.caContent = Unicode(NoticeText, NoticeText.Length * 2 + 2);
				socket.Send(Pack((int)eWebMSGID.eWebCmd_GetPushNotice, (uint)ServerReturnCode.Success, notice.GetBytes()));
				G2C_GetClientSwitch reply = new G2C_GetClientSwitch();
				reply.kClientSwitch.ucaSwitchList[0] = 1;
				Log("switches and notice");
				Send(socket, msgId, (uint)ServerReturnCode.Success, reply);
				break;
			}
			case eWebMSGID.eWebCmd_UploadChestBag:
			case eWebMSGID.eWebCmd_UploadIAP:
				Log("report " + msgId);
				socket.Send(Pack(msgId, (uint)ServerReturnCode.Success, null));
				break;
			case eWebMSGID.eWebCmd_ExChangeCDKey:
			{
				string key = Text(Read<C2G_ExchangeCDKey>(body).caCDKey);
				G2C_ExchangeCDKey reply = new G2C_ExchangeCDKey();
				Gift gift;
				uint code = 1012;
				if (mGifts.TryGetValue(key, out gift))
					code = player.mUsedKeys.Contains(key) ? 1014u : 1011u;
				if (code == 1011)
				{
					player.mUsedKeys.Add(key);
					reply.caGiftName = Unicode(gift.mName, G2C_ExchangeCDKey.caGiftName_SIZE);
					reply.unAwardCoin = gift.mCoin;
					reply.unAwardDiamond = gift.mGem;
					reply.caItemID[0] = gift.mItemId;
					reply.caItemCnt[0] = gift.mItemCnt;
				}
				Log("gift code " + key + ": " + code);
				Send(socket, msgId, code, reply);
				break;
			}
			case eWebMSGID.eWebCmd_GetActivityList:
			{
				uint now = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
				G2C_GetActivityList reply = new G2C_GetActivityList();
				for (int i = 0; i < reply.kaUnit.Length; i++)
					reply.kaUnit[i] = new ActivityUnit();
				// The rank race: the button opens the stations page.
				SetActivity(reply.kaUnit[0], 1, EActivityType.SumLogin, EActvActionType.JumpTo, (int)EActvJumpTo.Page_Rank, 7, now, 7,
					"Rank race week", "Race the weekly rank race on City.", new int[0], new int[0]);
				// Own the Viper: 500 gold and 20 gems once; until then the button opens the car shop on it.
				SetActivity(reply.kaUnit[1], 2, EActivityType.UnlockCar, EActvActionType.JumpOrAcptReward, (int)EActvJumpTo.Page_CarShop, 12002, now, 3,
					"Viper week", "Own the Viper this week and take 500 gold and 20 gems.", new[] { 1, 2 }, new[] { 500, 20 });
				reply.unCount = 2;
				Log("activity list for version " + string.Join(".", Read<C2G_GetActivityList>(body).uchArrVersion));
				Send(socket, msgId, (uint)ServerReturnCode.Success, reply);
				break;
			}
			case eWebMSGID.eWebCmd_GetLotteryChestInfo:
			{
				// The grand prize shown is the rarest prize of the chest table.
				G2C_GetLotteryChestInfo reply = new G2C_GetLotteryChestInfo();
				ChestRewardData prize = null;
				for (int id = 1; Chests().GetRewardData(id) != null; id++)
					if (prize == null || Chests().GetRewardData(id).mRewardRatio < prize.mRewardRatio)
						prize = Chests().GetRewardData(id);
				reply.kInfo.caInfo = Unicode("Open a chest for " + ChestManager.OPEN_CHEST_COST + " gold and win a prize.", LotteryChestInfo.caInfo_SIZE);
				reply.kInfo.unPrizeId = prize == null ? 0u : (uint)prize.mRewardId;
				Log("chest info, grand prize " + reply.kInfo.unPrizeId);
				Send(socket, msgId, (uint)ServerReturnCode.Success, reply);
				break;
			}
			case eWebMSGID.eWebCmd_OpenLotteryChest:
			{
				// The chest costs its price from the gold the client sent; the prize is drawn by the
				// chest table's weights. A prize to be sent by post asks for the winner's contact.
				uint coin = Read<C2G_OpenLotteryChest>(body).unCoin;
				G2C_OpenLotteryChest reply = new G2C_OpenLotteryChest();
				ChestRewardData prize = coin < ChestManager.OPEN_CHEST_COST ? null : Chests().GetRewardData(Chests().GetRandomReward());
				EGEC code = prize == null ? EGEC.EGEC_Lottery_Fail : prize.mRewardType == ERewardType.RT_MysteriGift ? EGEC.EGEC_Lottery_NeedWrite : EGEC.EGEC_Lottery_Success;
				if (prize != null)
				{
					reply.unCoin = coin - ChestManager.OPEN_CHEST_COST;
					reply.kAward.unId = (uint)prize.mRewardId;
					reply.kAward.unCnt = (uint)prize.mRewardValue;
					reply.kAward.unItemType = (uint)prize.mRewardType;
					reply.caWinDest = Unicode(player.mMobile, G2C_OpenLotteryChest.caWinDest_SIZE);
				}
				Log("chest open with " + coin + " gold: " + (prize == null ? "refused" : "prize " + prize.mRewardId));
				Send(socket, msgId, (uint)code, reply);
				break;
			}
			default:
				Log("no answer to " + msgId);
				break;
		}
	}

	static void SetActivity(ActivityUnit unit, uint id, EActivityType type, EActvActionType action, int actionValue, int value,
		uint now, int days, string title, string content, int[] rewardTypes, int[] rewardValues)
	{
		unit.mId = id;
		unit.unActivityType = (uint)type;
		unit.unActionType = (uint)action;
		unit.nActionValue = actionValue;
		unit.nActivityValue = value;
		unit.unBeginTime = now - 86400;
		unit.unEndTime = now + (uint)days * 86400;
		unit.caTitle = Unicode(title, ActivityUnit.caTitle_SIZE);
		unit.caContent = Unicode(content, ActivityUnit.caContent_SIZE);
		rewardTypes.CopyTo(unit.naRewardType, 0);
		rewardValues.CopyTo(unit.naRewardValue, 0);
	}

	/// <summary>The game's chest table and draw.</summary>
	static ChestManager Chests()
	{
		if (sChests == null)
		{
			sChests = ChestManager.Instance();
			sChests.Initialize();
		}
		return sChests;
	}
	static ChestManager sChests;

	static void Log(string line)
	{
		Console.WriteLine(line);
		Console.Out.Flush();
	}
}

/*
 * Redeems gift codes. DoExchange checks the code's length, stores it and hands LoginManager a
 * ConnectToDo whose success action sends the stored code and whose failure action shows an error
 * dialog. The server's reply reaches NetReceiveExchangeReward, which closes the connection and
 * loading dialog and branches on the result code: either it grants the rewards and lists them, or
 * it shows an error text. Item ids from the server are mapped to local items through a table read
 * from XML when the singleton is first built; ExChangeCfg is one row of it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ExChangeCfg
{
	/// <summary>
	/// Local id whose meaning depends on mItemType: a prop index for props, otherwise a car,
	/// character or pet id.
	/// </summary>
	public int mInnerId;
	public string mitemName;
	public int mItemType;
	/// <summary>
	/// Server-side item id, used as the key in mCfgDic.
	/// </summary>
	public int mOuterId;
	
	public ExChangeCfg()
	{
		mitemName = string.Empty;
	}
	
}

[System.Serializable]
public class ActiveExChangeManager
{
	[System.NonSerialized]
	public const int CDKEY_MAX_INPUT_LEN = 30; 
	private readonly string EXCHANGE_CFG_PATH;
	protected Dictionary<int, ExChangeCfg> mCfgDic;
	
	[System.NonSerialized]
	private static ActiveExChangeManager mInstance = null;
	
	/// <summary>
	/// Code kept between DoExchange and NetRequestExChange, which runs only after the connection is
	/// made.
	/// </summary>
	private string mCdKey;
	
	public static ActiveExChangeManager Instance ()
	{
		if (mInstance == null)
		{
			mInstance = new ActiveExChangeManager();
		}
		return mInstance;
	}
	
	public ActiveExChangeManager()
	{
		// The constructor loads the table, so the first Instance() call reads the XML.
		EXCHANGE_CFG_PATH = "config/active/exchange";
		mCfgDic = new Dictionary<int, ExChangeCfg>();
		mCdKey = string.Empty;
		LoadExChangeCfg();
	}
	
	public virtual ExChangeCfg LookupByOuterId(int outid)
	{
		return mCfgDic.ContainsKey(outid) ? mCfgDic[outid] : null;
	}
	
	// 处理服务器端兑换协议返回
	public virtual void NetReceiveExchangeReward(G2C_ExchangeCDKey serverMsg, uint msgCode)
	{
		if(null == serverMsg)
		{
			return;
		}
		
		// close connect
		Singleton<NetworkManager>.Instance().EndClient();
		
		// close loading dialog
		SystemCaller.Instance().CancelLoadingDialog();
		
		// Every branch ends in a dialog with the same title and button; only 1011 changes player
		// state.
		switch(msgCode)
		{
		case 1011:
			// The return value only picks a log line; the reward dialog is shown either way.
			if(HandleExchangeReward(serverMsg))
				Debug.Log("HandleExchangeReward true");
			else 
				Debug.Log("HandleExchangeReward false");
			ExchangeResultPop(GameMessageManager.Instance().GetString(1218),
			                  GenRewardString(serverMsg),
			                  GameMessageManager.Instance().GetString(1020));
			break;
			
		// CDKEY exchange fail with unknown reason
		case 1010:
			ExchangeResultPop(GameMessageManager.Instance().GetString(1218),
			                  GameMessageManager.Instance().GetString(1220),
			                  GameMessageManager.Instance().GetString(1020));
			break;
			
		// CDKEY not exist
		case 1012:
			ExchangeResultPop(GameMessageManager.Instance().GetString(1218),
			                  GameMessageManager.Instance().GetString(1221),
			                  GameMessageManager.Instance().GetString(1020));
			break;
			
		// CDKEY not begin
		case 1013:
			ExchangeResultPop(GameMessageManager.Instance().GetString(1218),
			                  GameMessageManager.Instance().GetString(1224),
			                  GameMessageManager.Instance().GetString(1020));
			break;
			
		// CDKEY used
		case 1014:
			ExchangeResultPop(GameMessageManager.Instance().GetString(1218),
			                  GameMessageManager.Instance().GetString(1225),
			                  GameMessageManager.Instance().GetString(1020));
			break;
			
		// unknown error
		default:
			ExchangeResultPop(GameMessageManager.Instance().GetString(1218),
			                  GameMessageManager.Instance().GetString(1226),
			                  GameMessageManager.Instance().GetString(1020));
			break;
		}
	}
	
	/// <summary>
	/// Adds coins and diamonds to the local wallet, then walks caItemID and caItemCnt in parallel.
	/// Zero ids and ids absent from the table are skipped.
	/// </summary>
	private bool HandleExchangeReward(G2C_ExchangeCDKey serverMsg)
	{
		bool ret = true;
		
		// give game money and diamond bonus on server side, just add client side now
		if(serverMsg.unAwardCoin > 0)
			WalletManager.Instance().MoneyAddition((int)serverMsg.unAwardCoin);
		
		if(serverMsg.unAwardDiamond > 0)
			WalletManager.Instance().GemAddition((int)serverMsg.unAwardDiamond);
		
		int len = serverMsg.caItemID.Length;
		for(int i=0; i<len; ++i)
		{
			// caItemCnt is read with the same index, so it must be at least as long as caItemID.
			if(serverMsg.caItemID[i] == 0)
				continue;
			
			ExChangeCfg ecCfg = LookupByOuterId(System.Convert.ToInt32(serverMsg.caItemID[i]));
			
			if(null == ecCfg)
				continue;
			
			// handle reward by type
			if(ecCfg.mItemType == (int)EIT.EIT_PROP)
			{
				// Prop inner ids 1 to 4 each map to one prop type; any other inner id grants
				// nothing.
				switch(ecCfg.mInnerId){
				case 1:
					PlayerInfoManager.Instance().PropAddition((int)EPropType.EPT_JSQ, System.Convert.ToInt32(serverMsg.caItemCnt[i]));
					break;
				case 2:
					PlayerInfoManager.Instance().PropAddition((int)EPropType.EPT_DDJ, System.Convert.ToInt32(serverMsg.caItemCnt[i]));
					break;
				case 3:
					PlayerInfoManager.Instance().PropAddition((int)EPropType.EPT_ZDFJQ, System.Convert.ToInt32(serverMsg.caItemCnt[i]));
					break;
				case 4:
					PlayerInfoManager.Instance().PropAddition((int)EPropType.EPT_ZB, System.Convert.ToInt32(serverMsg.caItemCnt[i]));
					break;
				}
			}
			else if(ecCfg.mItemType == (int)EIT.EIT_CARTYPE)
			{
				// The ownership checks mean a car, character or pet already owned is not added
				// again.
				if(!GarageManager.Instance().IsBuyCar(ecCfg.mInnerId))
					GarageManager.Instance().AddBuyCar(ecCfg.mInnerId);
			}
			else if(ecCfg.mItemType == (int)EIT.EIT_CARACTOR)
			{
				if(!CharacterManager.Instance().IsOwnedCharacter(ecCfg.mInnerId))
					CharacterManager.Instance().UnlockCharacter(ecCfg.mInnerId);
			}
			else if(ecCfg.mItemType == (int)EIT.EIT_PET)
			{
				if(!PetManager.Instance().IsOwnedPet((uint)ecCfg.mInnerId))
					PetManager.Instance().UnlockPet((uint)ecCfg.mInnerId);
			}
			else if(ecCfg.mItemType == (int)EIT.EIT_CRYTAL)
			{
				// Crystal counts add up and are saved at once.
				FragmentManager.Instance().AddFragmentCnt(System.Convert.ToInt32(serverMsg.caItemCnt[i]));
				FragmentManager.Instance().SaveFragmentCnt();
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Returns a warning text for bad input and an empty string once the request has started. The
	/// outcome arrives later through NetReceiveExchangeReward; a 31-character code returns the
	/// warning and sends nothing.
	/// </summary>
	public virtual string DoExchange(string cdkey)
	{
		string warnInfo = string.Empty;
		
		// check input legal or not
		if(string.IsNullOrEmpty(cdkey) || cdkey.Length > CDKEY_MAX_INPUT_LEN)
		{
			warnInfo = GameMessageManager.Instance().GetString(1217);
		}
		else
		{
			mCdKey = cdkey;
			
			ConnectToDo connObj = new ConnectToDo();
			connObj.mToDo = NetRequestExChange;
			connObj.mFailToDo = NetExchangeFail;
			
			LoginManager.Instance().ConnectServer(connObj);
			
			// clear warning info
			warnInfo = string.Empty;
		}
		
		return warnInfo;
	}
	
	private string GenRewardString(G2C_ExchangeCDKey serverMsg)
	{
		// Builds the dialog body: a header with the gift name, then the coin and diamond amounts,
		// then "name Xcount," for each known item. Items A×2 and B×1 end as "A X2,B X1" after the
		// trailing comma is trimmed.
		string str = GameMessageManager.Instance().GetString(1223) + "【" + serverMsg.GetGiftName() + "】\n" + GameMessageManager.Instance().GetString(1227);
		
		if(serverMsg.unAwardCoin > 0)
			str += serverMsg.unAwardCoin + GameMessageManager.Instance().GetString(1184) + "  ";
		if(serverMsg.unAwardDiamond > 0)
			str += serverMsg.unAwardDiamond + GameMessageManager.Instance().GetString(1185) + "\n";
		
		int len = serverMsg.caItemID.Length;
		for(int i=0; i<len; ++i)
		{
			if(serverMsg.caItemID[i] == 0)
				continue;
			
			ExChangeCfg ecCfg = LookupByOuterId(System.Convert.ToInt32(serverMsg.caItemID[i]));	
			if(null == ecCfg)
				continue;
			
			str += ecCfg.mitemName + " X" + serverMsg.caItemCnt[i].ToString();
			if(i < len)
				str += ",";
		}
		
		if(str.EndsWith(","))
			str = str.Remove(str.Length-1);
		
		return str;
	}
	
	private void ExchangeResultPop(string title, string text, string okText)
	{
		CallSysDialog calldlg = new CallSysDialog();
		calldlg.mTitle = title;
		calldlg.mText = text;
		calldlg.mOKText = okText;
		
		SystemCaller.Instance().CreateWarningDialog(calldlg);
	}
	
	private void NetExchangeFail()
	{
		CallSysDialog calldlg = new CallSysDialog();
		calldlg.mTitle = GameMessageManager.Instance().GetString(1218);
		calldlg.mText = GameMessageManager.Instance().GetString(1219);
		calldlg.mOKText = GameMessageManager.Instance().GetString(1020);
		
		SystemCaller.Instance().CreateWarningDialog(calldlg);
	}
	
	private void NetRequestExChange()
	{
		// Sends the code stored by DoExchange, and does nothing when there is no game-server
		// client.
		if(G.GameClient_GS != null)
		{
			G.GameClient_GS.SendData(5016, new C2G_ExchangeCDKey(mCdKey));
		}
	}
	
	private void LoadExChangeCfg()
	{
		ConfigXml xmlx = new ConfigXml(EXCHANGE_CFG_PATH);
		// Reads ActiveReward/Item attributes; missing ones default to 0 or empty.
		if(!xmlx.IsValid())
			return;
		
		if(!xmlx.FindNode("ActiveReward"))
			return;
		
		if(!xmlx.IntoNode())
			return;
		
		while(xmlx.FindNode("Item"))
		{
			int innerId = xmlx.GetAttrib_Int("innerId", 0);
			string itemName = xmlx.GetAttrib_String("itemName", string.Empty);
			int itemType = xmlx.GetAttrib_Int("itemType", 0);
			int outerId = xmlx.GetAttrib_Int("outerId", 0);
			
			ExChangeCfg eccfg = new ExChangeCfg();
			eccfg.mInnerId = innerId;
			eccfg.mitemName = itemName;
			eccfg.mItemType = itemType;
			eccfg.mOuterId = outerId;
			// Keyed by outer id; Add throws on a repeat, including two items that both lack
			// outerId and so default to 0.
			mCfgDic.Add(eccfg.mOuterId, eccfg);
		}
		
		xmlx.Close();
	}
}

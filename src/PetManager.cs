/*
 * Keeps the pet catalogue read from two XML configs, the player's owned pets and the current pet,
 * and fans unlock and timer events out to registered IPet listeners. Initialize must run first:
 * skills load before pets so each pet can link its skills by id, and pets load before saved data
 * so each owned pet can be matched to its catalogue entry. Owned pets, the current pet, the
 * free-time stamp and the gem draw counter are stored through PlayerSettingsManager. Gem draws,
 * normal draws and Tick all end in UnlockPet or a listener callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PetManager
{
	#region 常量
	private readonly string PET_CFG_PATH = "config/PetSys/Pets";
	private readonly string PET_SKILL_CFG_PATH = "config/PetSys/PetSkills";
	[NonSerialized]
	public const uint NORMAL_PET_PRICE = 50000;
	[NonSerialized]
	public const uint GOOD_PET_PRICE	= 100;						//商城价格
	#endregion
	
	#region 定义
	private readonly string PET_DATA_KEY			= "PetData";			//保存宠物数据
	private readonly string CUR_SELECT_PET_DATA_KEY = "CurSelectPet";	//保存当前宠物数据
	private readonly string FREE_PET_TIME			= "FreePetTime";		//免费时间
	private readonly string RARITY_PET_FOR_S		= "SRarityPetTime";	//当天抽花时间
	/// <summary>
	/// 3 * 60 * 60 = 10800 seconds of free pet time.
	/// </summary>
	private readonly uint FREE_PET_TIME_TOTAL		= 3 * 60 * 60;		//3个小时时间
	/// <summary>
	/// Number of gem draws that must pass before a guaranteed S-rarity draw; see UnlockPetsByGem.
	/// </summary>
	private readonly uint RARITY_PET_FOR_S_TIMES	= 5;				//一天抽S级宠物的次数
	/// <summary>
	/// Chance of drawing S rather than A in a good-rarity draw: a roll at or below 0.2 picks S.
	/// </summary>
	private readonly float S_PET_RATIO_OF_GOOD_PET	= 0.2f;				//S级宠物占喜欢宠物的比例
	#endregion 
	
	#region 变量
	[NonSerialized]
	private static PetManager mInstance;								//实例变量
	private Dictionary<int, PetData> mPetDataList;						//所有宠物数据
	private Dictionary<int, PetInfo> mPetInfoList;						//所有宠物信息
	private Dictionary<int, SkillInfo> mPetSkillInfoList;				//宠物技能
	private PetData mCurPetData;										//当前宠物数据
	/// <summary>
	/// Seconds left on the free pet countdown. Tick can push it below zero, so read it through
	/// GetFreePetTimeLeft.
	/// </summary>
	private float mFreePetTimeLeft;										//体验剩余时间
	/// <summary>
	/// Counts down one per gem draw; at zero the next gem draw is a guaranteed S pet and the
	/// counter refills.
	/// </summary>
	private uint mSRarityPetTimesLeft;									//抽宠物次数
	#endregion
	
	#region 通知队列变量
	/// <summary>
	/// Listeners are called by index in registration order. While mLockNotify is set, removals wait
	/// in mPendingDelList so the loop in progress is not disturbed.
	/// </summary>
	protected List<IPet> mNotifyList;
	protected List<IPet> mPendingDelList;
	protected bool mLockNotify;
	#endregion
	
	#region 类别对象
	/// <summary>
	/// Filled by LoadPetInfoCfg by rarity. A pet of rarity S or A goes into mGoodRarityPetList and
	/// also into its own S or A list; any other pet goes into mNormalPetList.
	/// </summary>
	protected List<PetInfo> mNormalPetList;
	protected List<PetInfo> mSRarityPetList;
	protected List<PetInfo> mARarityPetList;
	protected List<PetInfo> mGoodRarityPetList;
	#endregion
	
	#region 构造
	public PetManager()
	{
		mPetDataList = new Dictionary<int, PetData>();
		mPetInfoList = new Dictionary<int, PetInfo>();
		mPetSkillInfoList = new Dictionary<int, SkillInfo>();
		mFreePetTimeLeft = (int)FREE_PET_TIME_TOTAL;
		mSRarityPetTimesLeft = RARITY_PET_FOR_S_TIMES;
		mNotifyList = new List<IPet>();
		mPendingDelList = new List<IPet>();
		mNormalPetList = new List<PetInfo>();
		mSRarityPetList = new List<PetInfo>();
		mARarityPetList = new List<PetInfo>();
		mGoodRarityPetList = new List<PetInfo>();
	}
	#endregion
	
	#region 单件
	public static PetManager Instance()
	{
		if(null == mInstance)
			mInstance = new PetManager();
		
		return mInstance;
	}
	#endregion
	
	#region 初始化
	/// <summary>
	/// Order matters: LoadPetInfoCfg looks skills up in mPetSkillInfoList, LoadPetData needs
	/// mPetInfoList for GetPetInfo, and LoadSelectPet resolves the saved id against the owned pets.
	/// </summary>
	public virtual void Initialize()
	{
		LoadPetSkillInfoCfg();
		LoadPetInfoCfg();
		LoadPetData();
		LoadSelectPet();
		LoadFreePetTime();
		LoadSRarityPetTimes();
	}
	#endregion
	
	#region 通知
	/// <summary>
	/// A listener added during a notify pass is still reached in that pass, because the loop
	/// rereads Count on each step.
	/// </summary>
	public virtual void RegisterNotify( IPet notify )
	{	
		if (!mNotifyList.Contains(notify)) 
			mNotifyList.Add(notify);
	}
	
	/// <summary>
	/// During a notify pass the listener is only queued, and EndNotify removes it once the pass
	/// ends.
	/// </summary>
	public virtual void UnRegisterNotify( IPet notify )
	{
		if (!mLockNotify) 
		{
			if (mNotifyList.Contains(notify)) 
				mNotifyList.Remove(notify);
			return;
		}
		
		if (!mPendingDelList.Contains(notify)) 
			mPendingDelList.Add(notify);
	}
	#endregion
	
	#region 设置及获取宠物信息
	/// <summary>
	/// An owned pet gains one level; a new pet starts at level 1 in PS_Unlock and is saved. Either
	/// way listeners get the id, whether it is new, and for an owned pet whether it was already at
	/// max level.
	/// </summary>
	public virtual void UnlockPet(uint petID)						//解锁宠物
	{
		if(mPetDataList.ContainsKey((int)petID))					//已存在 升级宠物
		{
			// Read before UpgradePet, so a true value tells listeners that this unlock could not
			// raise the level.
			bool isMaxLevel = mPetDataList[(int)petID].ReachMaxLevel();
			
			UpgradePet(petID);
			
			NotifyPetUnlocked(petID,false,isMaxLevel);
		}
		else
		{
			PetData newPetData = new PetData((int)petID, (int)1, EPetState.PS_Unlock,GetPetInfo(petID));
			mPetDataList.Add((int)petID, newPetData);
			
			SavePetData();

			NotifyPetUnlocked(petID, true, false);
		}
	}
	
	public virtual void SetCurPet(uint petID)						//设置当前宠物
	{
		// An id the player does not own gives null, which SetCurPetData ignores, so the current
		// pet stays as it was.
		SetCurPetData(GetPetData(petID));
	}
	
	public virtual void SetCurPetData(PetData petdata)
	{
		if(null == petdata)
			return;
		
		mCurPetData = petdata;
		
		SaveSelectPet();
	}
	
	public virtual PetData GetCurPetData()
	{
		return mCurPetData;
	}
	
	public virtual PetData GetPetData(uint id)
	{
		return mPetDataList.ContainsKey((int)id) ? mPetDataList[(int)id] : null;
	}
	
	public virtual uint GetCurPetID()
	{
		return null != mCurPetData ? (uint)mCurPetData.mID : 0;
	}
	
	public virtual PetInfo GetCurPetInfo()
	{
		return GetPetInfo(GetCurPetID());
	}
	
	/// <summary>
	/// Walks the dictionary's values in enumeration order, so index 0 is the first entry. An
	/// out-of-range index gives null.
	/// </summary>
	public virtual PetInfo GetPetInfoByIndex(int index)
	{
		foreach(PetInfo petInfo in mPetInfoList.Values)
		{
			if(index == 0)
				return petInfo;
			
			index--;
		}
		
		return null;
	}
	
	/// <summary>
	/// A pet not in the catalogue also returns 0, the same as the first entry.
	/// </summary>
	public virtual int GetPetInfoIndex(PetInfo petInfo)
	{
		int ret = 0;
		foreach(PetInfo curPetInfo in mPetInfoList.Values)
		{
			if(curPetInfo == petInfo)
				return ret;
			
			ret++;
		}
		
		return 0;
	}
	
	public virtual PetInfo GetPetInfo(uint petId)					//获取宠物信息
	{
		return !mPetInfoList.ContainsKey((int)petId) ? null : mPetInfoList[(int)petId];
	}
	
	public virtual bool IsOwnedPet(uint petId)						//判断是否拥有宠物
	{
		return mPetDataList.ContainsKey((int)petId);
	}
	
	public virtual bool IsOwnedPet(PetInfo petInfo)					//重载
	{
		return null != petInfo ? IsOwnedPet(petInfo.GetPetID()) : false; 
	}
	
	public virtual uint GetCanPurchasePetCount()					//获得可购买宠物数量
	{
		int count = 0;
		foreach(PetInfo petInfo in mPetInfoList.Values)
		{
			if(petInfo.CanPurchase())
				count++;
		}
		return (uint)count;
	}
	
	public virtual uint GetPetCount()								//获取宠物数量
	{
		return (uint)mPetDataList.Count;
	}
	
	/// <summary>
	/// Returns false for an unowned pet or one at max level; otherwise the new level is saved at
	/// once.
	/// </summary>
	public virtual bool UpgradePet(uint petId)						//升级宠物
	{
		PetData petData = GetPetData(petId);
		if(null == petData || petData.ReachMaxLevel())
			return false;
		
		petData.SetCurLevel(petData.mCurLevel+1);
		SavePetData();
		
		return true;
	}
	#endregion
	
	#region 宠物技能比例计算
	/// <summary>
	/// Total bonus for a skill type: the current pet's base skill plus its combine skill, when the
	/// combine bonus applies.
	/// </summary>
	public virtual float GetCurPetSkillRatio(ESkillType skillType)
	{
		return GetCurPetBaseSkillRatio(skillType) + GetCurPetCombineSkillRatio(skillType);
	}
	
	public virtual float GetCurPetBaseSkillRatio(ESkillType skillType)
	{
		return null != mCurPetData ? mCurPetData.mPetInfo.GetBaseSkillRatio(skillType) : 0;
	}
	
	/// <summary>
	/// The combine bonus counts only when the active character's id matches the pet's combine
	/// character id; otherwise it is 0.
	/// </summary>
	public virtual float GetCurPetCombineSkillRatio(ESkillType skillType)
	{
		Character curCharacter = CharacterManager.Instance().GetCurCharacter();
		if(null != mCurPetData && null != curCharacter && curCharacter.GetCharacterID() == mCurPetData.mPetInfo.GetCombineCharacterID())
			return mCurPetData.mPetInfo.GetCombineSkillRatio(skillType);
		
		return 0;
	}
	#endregion
	
	#region 获取宠物列表
	public virtual List<PetData> GetMyPetList()		
	{
		List<PetData> petList = new List<PetData>();
		foreach(PetData petData in mPetDataList.Values)
		{
			petList.Add(petData);
		}
		return petList;
	}
	
	/// <summary>
	/// A 50-slot flag array indexed by pet id minus 1, so id 3 sets slot 2 to 1. Ids outside 1 to
	/// 50 are left out.
	/// </summary>
	public virtual byte[] GetPetUnLockCollect()
	{
		byte[] collect = new byte[50];
		
		foreach (PetData petData in mPetDataList.Values)
		{
			if( (petData.mID-1 >= 0) && (petData.mID-1 < 50))
			{
				collect[petData.mID-1] = (byte)(1);	
			}
		}
				
		return collect;
	}
	
	/// <summary>
	/// Same layout as GetPetUnLockCollect, but each slot holds the pet's level cast to a byte, e.g.
	/// id 3 at level 4 puts 4 in slot 2.
	/// </summary>
	public virtual byte[] GetPetUpgradeCollect()
	{
		byte[] collect = new byte[50];
		
		foreach (PetData petData in mPetDataList.Values)
		{
			if( (petData.mID-1 >= 0) && (petData.mID-1 < 50))
			{
				collect[petData.mID-1] = (byte)(petData.mCurLevel);	
			}
		}
				
		return collect;
	}
	
	public virtual List<PetInfo> GetAllPetInfoList()
	{
		List<PetInfo> petList = new List<PetInfo>();
		foreach(PetInfo petInfo in mPetInfoList.Values)
		{
			petList.Add(petInfo);
		}
		
		return petList;
	}
	#endregion 
	
	#region 逻辑
	/// <summary>
	/// Counts down only while time is left. Listeners are notified once, on the tick that takes the
	/// value to zero or below, because later ticks return early.
	/// </summary>
	public virtual void Tick(float deltaTime)	//体验剩余时间
	{
		if(mFreePetTimeLeft <= 0)
			return;

		if((mFreePetTimeLeft -= deltaTime) <= 0)
			NotifyFreePetTimeEnd();
	}
	
	public virtual float GetFreePetTimeLeft()
	{
		return mFreePetTimeLeft >= 0 ? mFreePetTimeLeft : 0;
	}
	
	/// <summary>
	/// Refills the countdown and writes the current clock as the new start, so the next load
	/// measures elapsed time from now.
	/// </summary>
	public virtual void ResetFreePetTime()
	{
		mFreePetTimeLeft = (int)FREE_PET_TIME_TOTAL;
		SaveFreePetTime();
	}
	
	public virtual uint GetSRarityPetTimes()
	{
		return mSRarityPetTimesLeft;
	}
	#endregion
	
	#region 解锁宠物
	/// <summary>
	/// Starting from 5, draws one to five each spend a count and pick a good pet, S about 20% of
	/// the time. Draw six finds 0, refills to 5 and picks an S pet. The counter is saved after each
	/// draw.
	/// </summary>
	public virtual uint UnlockPetsByGem()
	{
		uint petID = 0;
		if((int)mSRarityPetTimesLeft <= 0)
		{
			mSRarityPetTimesLeft = RARITY_PET_FOR_S_TIMES;
			petID = RandomSRarityPet();
			UnlockPet(petID);
		}
		else
		{
			mSRarityPetTimesLeft -= 1;
			petID = RandomGoodRarityPet();
			UnlockPet(petID);
		}
		
		SaveSRarityPetTimes();
		return petID;
	}
	
	public virtual uint UnlockNormalPets()
	{
		uint petID = RandomNormalPet();
		UnlockPet(petID);
		return petID;
	}
	#endregion

	#region 载入及保存
	private void LoadPetSkillInfoCfg()										//载入宠物技能
	{
		#region  加载
		mPetSkillInfoList.Clear();
		ConfigXml cfgXml = new ConfigXml(PET_SKILL_CFG_PATH);
		if (!cfgXml.IsValid())
			return;
		if (!cfgXml.FindNode("SKILLS"))
			return;
		if (!cfgXml.IntoNode())
			return;
		while (cfgXml.FindNode("ELEM"))
		{   
			uint ID = cfgXml.GetAttrib_UInt("id", 0);
			// The numeric type attribute is cast straight to ESkillType.
			uint type = cfgXml.GetAttrib_UInt("type", 0);
			int isPercent = (int)cfgXml.GetAttrib_UInt("percentRatio", 0);
			
			// An element with no child nodes is skipped and no skill is added.
			if (!cfgXml.IntoNode())
				continue;
			
			#region 初始化信息
			SkillInfo skillInfo = new SkillInfo();
			skillInfo.SetSkillID(ID);
			skillInfo.SetSkillType((ESkillType)type);
			skillInfo.SetIsPercentRatio(isPercent != 0);
			// Each child node is optional; a missing one leaves the SkillInfo default.
			if (cfgXml.FindNode("CurLevel"))				skillInfo.SetCurLevel(cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("MaxLevel"))				skillInfo.SetMaxLevel(cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("SkillBarWidth"))			skillInfo.SetSkillBarWidth(cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("SkillDesc"))				skillInfo.SetSkillDesc(cfgXml.GetData());
			if (cfgXml.FindNode("SkillNextDesc"))			skillInfo.SetNextSkillDesc(cfgXml.GetData());
			if (cfgXml.FindNode("SkillMaxDesc"))			skillInfo.SetMaxSkillDesc(cfgXml.GetData());
			if (cfgXml.FindNode("AdditionRatioList"))		skillInfo.SetRatioList(FendaVexConvert.Convert2FloatList(cfgXml.GetData(), ","));
			if (cfgXml.FindNode("DeltaAdditionRatio"))		skillInfo.SetDeltaAdditionRatio(cfgXml.GetData_Float(0));
			#endregion

			// Runs after every field is set, since it derives the ratios from the values read
			// above.
			skillInfo.CalculateRatioByDeltaRatio();
			mPetSkillInfoList.Add((int)skillInfo.GetSkillID(), skillInfo);
			// Steps back out to the ELEM level so the next FindNode finds the next element.
			cfgXml.OutNode();

		}
		#endregion
	}
		
	private void LoadPetInfoCfg()											//载入宠物信息
	{
		mPetInfoList.Clear();
		ConfigXml cfgXml = new ConfigXml(PET_CFG_PATH);
		if (!cfgXml.IsValid())
			return;
		if (!cfgXml.FindNode("PETS"))
			return;
		if (!cfgXml.IntoNode())
			return;
		
		while (cfgXml.FindNode("ELEM"))
		{   			
			uint ID = cfgXml.GetAttrib_UInt("id", 0);
			
			if (!cfgXml.IntoNode())
				continue;
			
			#region 初始化信息
			PetInfo petInfo = new PetInfo();
			petInfo.SetPetID(ID);
			if (cfgXml.FindNode("Name"))						petInfo.SetPetName(cfgXml.GetData());
			if (cfgXml.FindNode("CombineCharacter"))			petInfo.SetCombineCharacterID(cfgXml.GetData_UInt(0));
			if (cfgXml.FindNode("PrefabPath"))					petInfo.SetPrefabPath(cfgXml.GetData());
			if (cfgXml.FindNode("TexturePath"))					petInfo.SetTexturePath(cfgXml.GetData());
			if (cfgXml.FindNode("HeadPicPath"))					petInfo.SetHeadPicPath(cfgXml.GetData());
			if (cfgXml.FindNode("Describe"))					petInfo.SetPetDescribe(cfgXml.GetData());
			if (cfgXml.FindNode("GoldPrice"))					petInfo.SetGoldPrice(cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("GemPrice"))					petInfo.SetGemPrice(cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("MaxLevel"))					petInfo.SetMaxLevel(cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("Rarity"))						petInfo.SetRarity((EPetRarity)cfgXml.GetData_Int(0));
			if (cfgXml.FindNode("UpgradeGoldPriceList"))		petInfo.SetUpgradeGoldPriceList(FendaVexConvert.Convert2IntList(cfgXml.GetData(), ","));
			if (cfgXml.FindNode("UpgradeGemPriceList"))			petInfo.SetUpgradeGemPriceList(FendaVexConvert.Convert2IntList(cfgXml.GetData(), ","));
			// The skill is linked only if its id was loaded by LoadPetSkillInfoCfg; an unknown id
			// leaves the pet without that skill.
			if (cfgXml.FindNode("BaseSkill"))
			{
				int skillindex = cfgXml.GetData_Int(0);
				if(mPetSkillInfoList.ContainsKey(skillindex))
					petInfo.SetBaseSkill(mPetSkillInfoList[skillindex]);
			}
			if (cfgXml.FindNode("CombineSkill"))
			{
				int skillindex = cfgXml.GetData_Int(0);
				if(mPetSkillInfoList.ContainsKey(skillindex))
					petInfo.SetCombineSkill(mPetSkillInfoList[skillindex]);
			}
			if (cfgXml.FindNode("CanPurchase"))					petInfo.SetCanPurchase(cfgXml.GetData_Int(0) != 0);
			if (cfgXml.FindNode("DeltaUpgradePrice"))			petInfo.SetDeltaUpdatePrice(cfgXml.GetData_UInt(0));
			#endregion

			// Runs after every field is set, since it derives the prices from the values read
			// above.
			petInfo.CalculatePriceByDeltaPrice();
			mPetInfoList.Add((int)petInfo.GetPetID(), petInfo);
			
			if (petInfo.GetRarity() == EPetRarity.PR_S || 
				petInfo.GetRarity() == EPetRarity.PR_A)
			{
				mGoodRarityPetList.Add(petInfo);
				if(petInfo.GetRarity() == EPetRarity.PR_S)
					mSRarityPetList.Add(petInfo);
				else if(petInfo.GetRarity() == EPetRarity.PR_A)
					mARarityPetList.Add(petInfo);
			}
			else
				mNormalPetList.Add(petInfo);

			cfgXml.OutNode();
		}
	}
	
	private void InitDefaultPet()
	{

	}

	private void LoadSelectPet()											//读取当前宠物
	{
		uint curPetID = PlayerSettingsManager.Instance().GetUInt(CUR_SELECT_PET_DATA_KEY);
		// A missing or zero saved id takes the default path; otherwise SetCurPetData also writes
		// the id back.
		if ((int)curPetID <= 0)
		{
			InitDefaultPet();
		}
		else
		{
			SetCurPetData(GetPetData(curPetID));
		}
	}

	/// <summary>
	/// Format is "id,state,level" per pet joined by "|", e.g. pets 3 (level 2) and 7 (level 1) give
	/// "3,S,2|7,S,1" with each state as its number.
	/// </summary>
	private void SavePetData()												//保存宠物数据
	{
		string petSaveData = string.Empty;
		foreach(PetData petData in mPetDataList.Values)
		{
			if(null == petData)
				continue;
			
			uint petState = (uint)petData.mState;
			petSaveData = petSaveData + petData.mID +"," + 
										petState +"," + 
										petData.mCurLevel + "|";
		}
		//删除最后一个"|"
		petSaveData = petSaveData.Remove(petSaveData.Length-1);
		//保存字符串
		PlayerSettingsManager.Instance().SetByteArray(PET_DATA_KEY, System.Text.Encoding.Default.GetBytes(petSaveData));
	}
	
	/// <summary>
	/// Reads the format written by SavePetData, using the same Encoding.Default. Entries with fewer
	/// than three fields are skipped, and a repeated id keeps its first entry.
	/// </summary>
	private void LoadPetData()												//读取宠物数据
	{	
		byte[] petArray = PlayerSettingsManager.Instance().GetByteArray(PET_DATA_KEY);
		if (null == petArray)
			return;
		string petString = System.Text.Encoding.Default.GetString(petArray);
		
		string[] petStringArray = petString.Split(new char[]{'|'});
		foreach(string petData in petStringArray)
		{
			string[] perPetData = petData.Split(new char[]{','});
			if(perPetData.Length < 3)
				continue;
			uint ID = Convert.ToUInt32(perPetData[0]);
			uint State = Convert.ToUInt32(perPetData[1]);
			uint Level = Convert.ToUInt32(perPetData[2]);
			
			if(!mPetDataList.ContainsKey((int)ID))
				mPetDataList.Add((int)ID, new	PetData((int)ID, (int)Level, (EPetState)State, GetPetInfo(ID))); 
		}
	}
	
	private void SaveSelectPet()											//保存当前宠物数据
	{
		if(mCurPetData == null)
			return;

		PlayerSettingsManager.Instance().SetUInt(CUR_SELECT_PET_DATA_KEY, (uint)mCurPetData.mID);
	}
	
	private void LoadFreePetTime()
	{
		uint petUseTime = PlayerSettingsManager.Instance().GetUInt(FREE_PET_TIME);
		if ((int)petUseTime <= 0)
		{
			mFreePetTimeLeft = (int)FREE_PET_TIME_TOTAL;
			// The first run starts the countdown.
			SaveFreePetTime();
		}
		else
		{
			// The saved value is the clock when the countdown started. Remaining time is the full
			// total minus the seconds since then, e.g. 10800 - 600 = 10200.
			mFreePetTimeLeft = (int)FREE_PET_TIME_TOTAL - ((long)TimeHelper.GetTotalSecondsFromOrg() - (long)(int)petUseTime);
			mFreePetTimeLeft = mFreePetTimeLeft <= (int)FREE_PET_TIME_TOTAL ? mFreePetTimeLeft : (int)FREE_PET_TIME_TOTAL;
		}
	}
	private void SaveFreePetTime() 
	{
		PlayerSettingsManager.Instance().SetUInt(FREE_PET_TIME, (uint)TimeHelper.GetTotalSecondsFromOrg());
	}
	
	/// <summary>
	/// With nothing saved, the default gives a full count of 5.
	/// </summary>
	private void LoadSRarityPetTimes()
	{
		mSRarityPetTimesLeft = PlayerSettingsManager.Instance().GetUInt(RARITY_PET_FOR_S, RARITY_PET_FOR_S_TIMES);
	}
	
	private void SaveSRarityPetTimes()
	{
		PlayerSettingsManager.Instance().SetUInt(RARITY_PET_FOR_S, mSRarityPetTimesLeft);
	}
	#endregion
	
	#region 随机宠物
	/// <summary>
	/// Random.value can return exactly 1.0, which would make index equal Count, so that case is
	/// moved back to the last item.
	/// </summary>
	private uint RandomNormalPet()
	{
		UnityEngine.Random.seed = (int)TimeHelper.GetTotalSecondsFromOrg();
		int index = (int)(UnityEngine.Random.value * mNormalPetList.Count);
		index = (index == mNormalPetList.Count) ? index - 1 : index;
		
		PetInfo petInfo = mNormalPetList[index];
		return petInfo.GetPetID();
	}
	
	private uint RandomSRarityPet()
	{
		UnityEngine.Random.seed = (int)TimeHelper.GetTotalSecondsFromOrg();
		int index = (int)(UnityEngine.Random.value * mSRarityPetList.Count);
		index = (index == mSRarityPetList.Count) ? index - 1 : index;
		
		PetInfo petInfo = mSRarityPetList[index];
		return petInfo.GetPetID();
	}
	
	private uint RandomARarityPet()
	{
		UnityEngine.Random.seed = (int)TimeHelper.GetTotalSecondsFromOrg();
		int index = (int)(UnityEngine.Random.value * mARarityPetList.Count);
		index = (index == mARarityPetList.Count) ? index - 1 : index;
		
		PetInfo petInfo = mARarityPetList[index];
		return petInfo.GetPetID();
	}
	
	private uint RandomGoodRarityPet()
	{
		UnityEngine.Random.seed = (int)TimeHelper.GetTotalSecondsFromOrg();
		// A roll above 0.2 picks an A pet and any other roll an S pet, so S comes up about 20% of
		// the time.
		return  UnityEngine.Random.value > S_PET_RATIO_OF_GOOD_PET ? RandomARarityPet() : RandomSRarityPet();
	}
	#endregion
	
	#region 通知
	private void NotifyFreePetTimeEnd()
	{
		BeginNotify();
		
		for (int i = 0; i < mNotifyList.Count; i++)
		{
			mNotifyList[i].OnFreePetTimeEnd();
		}
		
		EndNotify();
	}
	
	private void NotifyPetUnlocked(uint petId, bool isNewPet, bool isMaxLevel)
	{
		BeginNotify();
		
		for (int i = 0; i < mNotifyList.Count; i++)
		{
			mNotifyList[i].OnPetUnlocked(petId, isNewPet, isMaxLevel);
		}
		
		EndNotify();
	}
	
	private void BeginNotify()
	{
		mLockNotify = true;
	}
	
	/// <summary>
	/// Clears the lock first, then removes the listeners queued by UnRegisterNotify during the
	/// pass.
	/// </summary>
	private void EndNotify()
	{
		mLockNotify = false;

		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; i++)
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			mPendingDelList.Clear();
		}
	}
	#endregion
}

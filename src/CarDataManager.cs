/*
 * Loads per-car physics and display tables on demand from config/CarPhy/<id>.csv and caches them
 * in a list keyed by car id. Each CSV row is one upgrade level: four floats for CarParam, then
 * seven ints for the display bars, so row n is level n. GetCarData and GetCarDisplayData index
 * these arrays with 1-based levels. GetNowCarParam combines the garage's per-attribute levels with
 * character and pet skill ratios into a fresh CarParam.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using CarPhy;

/// <summary>
/// Holds the two arrays for one car; index i in both holds level i+1.
/// </summary>
[System.Serializable]
public class CarDataParamArray
{
	public int							mCarId;
	public CarParam[]					mCarDataList;
	public CarDisplayBarParam[]			mCarDisplayParamList;
}

[Serializable]
public class CarDisplayBarParam
{
	public int 							mMaxSpeed;		//		最大速度
	public int 							mSpeedUpDelta;	//		加速度
	public int 							mMaxSpeedUp;
	public int 							mLeftRightShowMaxAngleDelta;
	public int 							mBarMaxSpeed;		//		血条 最大速度
	public int 							mBarSpeedUpDelta;	//		血条 加速度
	public int 							mBarMaxSpeedUp;
}

[Serializable]
public class CarDataManager
{
	#region Construct
	public CarDataManager()
	{
		mDataList		= new List<CarDataParamArray>();
	}
	#endregion
	
	#region Static Field
	[NonSerialized]
	private const string				CONFIG_PARENT_NODE		= "config/CarPhy/";
	
	[NonSerialized]
	private static CarDataManager		mInstance				= null;
	
	private List<CarDataParamArray>		mDataList				= null;
	#endregion
	
	#region Static Method
	public static CarDataManager Instance()
	{
		if (mInstance == null)
			mInstance			= new CarDataManager();
		return mInstance;
	}
	#endregion
	
	#region Public Methods
	/// <summary>
	/// GetCarDataParamArray already loads on a miss, so LoadCarData below runs only when that first
	/// attempt failed, and it reads the file a second time.
	/// </summary>
	public virtual CarPhy.CarParam GetCarData(int id, int level)
	{
		CarDataManager self					= this;
		CarDataParamArray sdpa				= self.GetCarDataParamArray(id);
		if (sdpa == null)
		{
			if (!self.LoadCarData(id))
			{
				Debug.Log("missing Data-" + id);
				return null;
			}
			
			sdpa					= self.GetCarDataParamArray(id);
		}
		if (sdpa == null)
			return null;

		// Valid levels run from 1 to the row count; for example, with 5 rows level 5 maps to index
		// 4, and level 0 or 6 returns null.
		if (level < 1 || level > sdpa.mCarDataList.Length)
		{
			return null;
		}

		return sdpa.mCarDataList[level - 1];
	}

	/// <summary>
	/// 获取当前车的属性.
	/// </summary>
	/// <returns>The now car param.</returns>
	public virtual CarPhy.CarParam GetNowCarParam(int carId)
	{
		// Each attribute has its own level, so the three lookups below may read different rows.
		// The result is dereferenced without a null check.
		CarAttrLevelInfo carAttrLvInfo		= GarageManager.Instance().GetCarAttrInfo(carId);

		// Fields not assigned below keep CarParam's defaults. The collision fields are scaled from
		// those defaults, not from the CSV.
		CarPhy.CarParam carParam			= new CarPhy.CarParam();

		// 最大速度
		float maxSpeedRatio = 0;
		CarPhy.CarParam carBaseParam		= this.GetCarData(carId, carAttrLvInfo.mMaxSpeedLv);
		if (carBaseParam != null)
		{
			maxSpeedRatio += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_MaxSpeedAdd);
			maxSpeedRatio += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_MaxSpeedAdd);
			// For example, base 100 with a character ratio of 0.1 and a pet ratio of 0.05 gives
			// 100 * 1.15 = 115.
			carParam.MAX_SPEED					= carBaseParam.MAX_SPEED * (1 + maxSpeedRatio);
		}
		else
		{
			return null;
		}

		// N2O
		float n2oSpeedRatio = 0;
		carBaseParam							= this.GetCarData(carId, carAttrLvInfo.mTurboLv);
		if (carBaseParam != null)
		{
			n2oSpeedRatio += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_N2OAdd);
			// Only the pet ratio boosts turbo; no character ratio is added here.
			carParam.MAX_SPEED_UP					= carBaseParam.MAX_SPEED_UP * (1 + n2oSpeedRatio);
		}
		else
		{
			return null;
		}

		// 加速度
		float accSpeedRatio = 0;
		carBaseParam							= this.GetCarData(carId, carAttrLvInfo.mAccLv);
		if (carBaseParam != null)
		{
			accSpeedRatio += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_AccelerAdd);
			accSpeedRatio += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_AccelerAdd);
			carParam.SPEED_UP_DELTA					= carBaseParam.SPEED_UP_DELTA * (1 + accSpeedRatio);
		}
		else
		{
			return null;
		}

		// 转弯
		carParam.LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA	= 3;
		// 下坡速度
		carParam.KEY_DOWN_ROTATE					= 10;

		// 车碰撞物理减速
		float phyRatio = 0;
		phyRatio += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_CrashAdd);
		phyRatio += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_CrashAdd);
		// Moves the value toward 1 in proportion to the ratio; for example, a default of 0.6 with
		// a ratio of 0.5 gives 0.6 + 0.4 * 0.5 = 0.8, and a ratio of 1 gives exactly 1.
		carParam.COLLISION_DOWN						= carParam.COLLISION_DOWN + (1 - carParam.COLLISION_DOWN) * phyRatio;
		// 和车碰撞减速
		carParam.COLLISION_CAR_DOWN					= carParam.COLLISION_CAR_DOWN + (1 - carParam.COLLISION_CAR_DOWN) * phyRatio;

		// 撞车加速
		float phyCarRatio = 0;
		phyCarRatio = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_CrashSpeedUp);
		// Power and cap both take the same pet ratio, so both are 0 without that pet skill.
		carParam.COLLISION_SPEED_UP_POWER			= phyCarRatio;
		carParam.COLLISION_SPEED_UP_MAX				= phyCarRatio;

		// 过弯加速
		float driftRatio = 0;
		driftRatio = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_DriftSpeedUp);
		carParam.DRIFT_SPEED_UP_POWER				= driftRatio;
		carParam.DRIFT_SPEED_UP_MAX					= driftRatio;

		return carParam;
	}

	/// <summary>
	/// Same lazy lookup and 1-based range check as GetCarData, but on the display array.
	/// </summary>
	public virtual CarDisplayBarParam GetCarDisplayData(int id, int level)
	{
		CarDataManager self					= this;
		CarDataParamArray sdpa				= self.GetCarDataParamArray(id);
		if (sdpa == null)
		{
			if (!self.LoadCarData(id))
			{
				Debug.Log("missing Data-" + id);
				return null;
			}
			
			sdpa					= self.GetCarDataParamArray(id);
		}
		if (sdpa == null)
			return null;
		
		if (level < 1 || level > sdpa.mCarDisplayParamList.Length)
		{
			return null;
		}
		return sdpa.mCarDisplayParamList[level - 1];
	}

	/// <summary>
	/// Returns 0 when the car's file cannot be loaded. Otherwise it returns the number of CSV rows,
	/// which is the highest valid level.
	/// </summary>
	public virtual int GetCarMaxLevel(int carId)
	{
		CarDataManager self					= this;
		CarDataParamArray sdpa				= self.GetCarDataParamArray(carId);

		if (sdpa == null)
		{
			return 0;
		}
		return sdpa.mCarDataList.Length;
	}
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Linear scan by id. On a miss it loads and recurses once; the recursion ends because a
	/// successful load appends an entry with this id.
	/// </summary>
	private CarDataParamArray GetCarDataParamArray(int id)
	{
		CarDataManager self					= this;
		for (int i = 0; i < mDataList.Count; i++)
		{
			if (id == mDataList[i].mCarId)
				return mDataList[i];
		}
		return !self.LoadCarData(id) ? null : self.GetCarDataParamArray(id);
	}
	#endregion
	
	#region LoadConfig
	private bool LoadCarData(int id)
	{
		// For example, id 12 reads "config/CarPhy/12.csv".
		string path = CONFIG_PARENT_NODE + id + ".csv";
		
		Csv dataReader						= new Csv(path);
		// On an unreadable or empty file nothing is cached, so a later call tries the file again.
		if (!dataReader.CanRead()) return false;

		CarDataParamArray carData			= new CarDataParamArray();
		carData.mCarId						= id;
		List<CarPhy.CarParam> carParamList	= new List<CarPhy.CarParam>();
		List<CarDisplayBarParam> displayBarList	= new List<CarDisplayBarParam>();
		
		// The initial CanRead check guarantees at least one row, so both arrays have length one or
		// more.
		while (dataReader.CanRead())
		{
			CarPhy.CarParam carParam		= new CarPhy.CarParam();
			carParam.MAX_SPEED				= dataReader.ReadFloat();
			carParam.SPEED_UP_DELTA			= dataReader.ReadFloat();
			carParam.MAX_SPEED_UP			= dataReader.ReadFloat();
			carParam.LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA = dataReader.ReadFloat();
			carParamList.Add(carParam);

			CarDisplayBarParam displayBarParam	= new CarDisplayBarParam();
			displayBarParam.mMaxSpeed			= dataReader.ReadInt();
			displayBarParam.mSpeedUpDelta		= dataReader.ReadInt();
			displayBarParam.mMaxSpeedUp			= dataReader.ReadInt();
			displayBarParam.mLeftRightShowMaxAngleDelta = dataReader.ReadInt();
			displayBarParam.mBarMaxSpeed		= dataReader.ReadInt();
			displayBarParam.mBarSpeedUpDelta	= dataReader.ReadInt();
			displayBarParam.mBarMaxSpeedUp		= dataReader.ReadInt();
			displayBarList.Add(displayBarParam);
			dataReader.NextLine();
		}
		carData.mCarDataList				= carParamList.ToArray();
		carData.mCarDisplayParamList		= displayBarList.ToArray();
		
		// Appended only on a miss, so each id is cached once.
		mDataList.Add(carData);
		dataReader.Close();
		dataReader							= null;
		return true;
	}
	#endregion
	
}

/*
 * A singleton registry of environment effects, built once in its constructor. It holds two fixed
 * local reflection fades and template rows read from the sky box and blend sky box CSV files.
 * Lookups hand out copies, so callers work on their own instances. CreateLevelEnvironment
 * initialises the requested global effects and queues them in the runtime list.
 * StartRuntimeEnvironment plays that list, LateUpdate advances it each frame, and OnBeforeDestory
 * stops and empties it.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentEffectManager : Singleton<EnvironmentEffectManager>
{
	/// <summary>
	/// Type codes stored in mEnviromentType. Codes 1001 and 1002 mark the fixed local fades, and
	/// the rest select template rows.
	/// </summary>
	private const int ENVIRONMENT_LOCAL_REFLECT = 1001;
	private const int ENVIRONMENT_LOCAL_REVERT_REFLECT = 1002;
	private const int ENVIRONMENT_SKY_BOX = 1003;
	private const int ENVIRONMENT_BLEND_SKY_BOX = 1004;
	private const int ENVIRONMENT_AMBIENT = 1005;
	private const int ENVIRONMENT_FOG = 1006;
	
	private readonly string ENVIRONMENT_TABLE_PATH = "config/Environment/";
	private readonly string SKY_BOX = "SkyBox.csv";
	private readonly string BLEND_SKY_BOX = "Blend_SkyBox.csv";
	private readonly string Fog = "Fog.csv";
	private readonly string Ambient = "Ambient.csv";
	
	/// <summary>
	/// Local fades built in code, which are only ever handed out as clones.
	/// </summary>
	System.Collections.Generic.List<LocalEnvironmentData> mStaticEnvironmentList;
	/// <summary>
	/// Template rows from the CSV files, matched on both type code and id.
	/// </summary>
	private System.Collections.Generic.List<EnvironmentData> mTableEnvironmentList;
	/// <summary>
	/// Effects for the current level. CreateLevelEnvironment only appends, so calling it twice
	/// without OnBeforeDestory keeps the earlier entries as well.
	/// </summary>
	private System.Collections.Generic.List<EnvironmentData> mRuntimeEnvironmentList;
	public EnvironmentEffectManager()
	{
		mStaticEnvironmentList = new System.Collections.Generic.List<LocalEnvironmentData>();
		mTableEnvironmentList = new System.Collections.Generic.List<EnvironmentData>();
		mRuntimeEnvironmentList = new System.Collections.Generic.List<EnvironmentData>();
		LoadTable();
	}
	
	/// <summary>
	/// Returns a clone of the first fixed fade with the given type code. It returns null when the
	/// quality setting turns cube map updates off or when no fade matches.
	/// </summary>
	public virtual LocalEnvironmentData GetLocalStaticEnvironmentEffectData(int effectType)
	{
		if(CarPhy.EUPDATE_CUBE_MAP_TYPE.E_UPDATE_CUBE_NONE == QualitySettingManager.Instance().GetCubemapUpdateType())
			return null;
		
		for(int i = 0; i < mStaticEnvironmentList.Count; ++i)
		{
			if(mStaticEnvironmentList[i].mEnviromentType == effectType)
			{
				return mStaticEnvironmentList[i].Clone(); 
			}
			
		}
		return null;
	}
	/// <summary>
	/// Each nonzero argument is an id in the matching table, and 0 skips that effect. A missing id
	/// logs an error and returns at once. Effects later in the order sky box, blend, ambient, fog
	/// are then not created, while earlier ones stay queued.
	/// </summary>
	public virtual void CreateLevelEnvironment(int normalSkyBox,int blendSkyBox,int ambientColor,int fogColor)
	{
		if(normalSkyBox != 0)
		{
			GlobalEnvironmentData_SkyBox mBlendSkyBox = (GlobalEnvironmentData_SkyBox)
				GetTableEnvironment(ENVIRONMENT_SKY_BOX,normalSkyBox);
			if(mBlendSkyBox == null)
			{
				DebugLog.Error("Missing SkyBox-"+normalSkyBox);
				return;
			}
			// An empty table is passed because the global Init methods only check that the table
			// is not null. This call applies the skybox immediately.
			mBlendSkyBox.Init(new PDTable());
			mRuntimeEnvironmentList.Add(mBlendSkyBox);
		}
		
		if(blendSkyBox != 0)
		{
			GlobalEnvironmentData_BlendSkyBox mBlendSkyBox = (GlobalEnvironmentData_BlendSkyBox)
				GetTableEnvironment(ENVIRONMENT_BLEND_SKY_BOX,blendSkyBox);
			if(mBlendSkyBox == null)
			{
				DebugLog.Error("Missing BlendSkyBox-"+blendSkyBox);
				return;
			}
			mBlendSkyBox.Init(new PDTable());
			mRuntimeEnvironmentList.Add(mBlendSkyBox);
		}
		// The constructor reads only sky box and blend sky box rows, so a nonzero ambient or fog
		// id finds no template, logs an error and returns here.
		if(ambientColor != 0)
		{
			GlobalEnvironmentData_Ambient mAmbient = (GlobalEnvironmentData_Ambient)
				GetTableEnvironment(ENVIRONMENT_AMBIENT,ambientColor);
			if(mAmbient == null)
			{
				DebugLog.Error("Missing Ambient-"+ambientColor);
				return;
			}
			mAmbient.Init(new PDTable());
			mRuntimeEnvironmentList.Add(mAmbient);
		}
		if(fogColor != 0)
		{
			GlobalEnvironmentData_Fog mFog = (GlobalEnvironmentData_Fog)
				GetTableEnvironment(ENVIRONMENT_FOG,fogColor);
			if(mFog == null)
			{
				DebugLog.Error("Missing Fog-"+fogColor);
				return;
			}
			mFog.Init(new PDTable());
			mRuntimeEnvironmentList.Add(mFog);
		}
		
	}
	/// <summary>
	/// Starts every queued effect. After that, each effect advances only through LateUpdate.
	/// </summary>
	public virtual void StartRuntimeEnvironment()
	{
		for(int i = 0; i < mRuntimeEnvironmentList.Count; ++i)
		{
			mRuntimeEnvironmentList[i].Play();
		}
	}
	
	public virtual void StopRuntimEnvironment()
	{
		for(int i = 0; i < mRuntimeEnvironmentList.Count; ++i)
		{
			mRuntimeEnvironmentList[i].Stop();
		}
	}
	
	/// <summary>
	/// Returns a new copy of the first template that has both this type code and this id, built by
	/// that type's copy constructor. Any other type code falls through to null.
	/// </summary>
	public virtual GlobalEnvironmentData GetTableEnvironment(int type,int id)
	{
		for(int i = 0;i < mTableEnvironmentList.Count;++i)
		{
			if(mTableEnvironmentList[i].mEnviromentType == type && mTableEnvironmentList[i].mID == id)
			{
				switch(type)
				{
				case ENVIRONMENT_BLEND_SKY_BOX:
					GlobalEnvironmentData_BlendSkyBox blendSkyBox = 
						mTableEnvironmentList[i] as GlobalEnvironmentData_BlendSkyBox;
					return new GlobalEnvironmentData_BlendSkyBox(blendSkyBox);
				case ENVIRONMENT_FOG:
					GlobalEnvironmentData_Fog fog = 
						mTableEnvironmentList[i] as GlobalEnvironmentData_Fog;
					return new GlobalEnvironmentData_Fog(fog);
				case ENVIRONMENT_AMBIENT:
					GlobalEnvironmentData_Ambient ambient = 
						mTableEnvironmentList[i] as GlobalEnvironmentData_Ambient;
					return new GlobalEnvironmentData_Ambient(ambient);
				case ENVIRONMENT_SKY_BOX:
					GlobalEnvironmentData_SkyBox skyBox = 
						mTableEnvironmentList[i] as GlobalEnvironmentData_SkyBox;
					return new GlobalEnvironmentData_SkyBox(skyBox);
				default:
					break;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Must run every frame for fades to progress. Effects that are not playing return early.
	/// </summary>
	public virtual void LateUpdate(float deltaTime)
	{
		for(int i = 0; i < mRuntimeEnvironmentList.Count; ++i)
		{
			mRuntimeEnvironmentList[i].LateUpdate(deltaTime);
		}
	}
	
	/// <summary>
	/// Leaves the runtime list empty, so the next CreateLevelEnvironment starts from nothing.
	/// </summary>
	public virtual void OnBeforeDestory()
	{
		StopRuntimEnvironment();
		mRuntimeEnvironmentList.Clear();
	}
	
	/// <summary>
	/// Called from the constructor, so the CSV files are read when the singleton is first created.
	/// </summary>
	private void LoadTable()
	{
		CreateStaticEnv();
		CreateEnvFromParam();
	}
	private void CreateStaticEnv()
	{
		Create_Local_Reflect();
		Create_Revert_Local_Reflect();
	}
	
	/// <summary>
	/// Fades from grey 0.188 to grey 0.45 in half a second. The revert fade below runs the same
	/// change backwards.
	/// </summary>
	private void Create_Local_Reflect()
	{
		LocalEnvironmentData localReflect = new LocalEnvironmentData();
		localReflect.mChangeTime = 0.5f;
		localReflect.mID = 1;
		localReflect.mEnviromentType = ENVIRONMENT_LOCAL_REFLECT;
		localReflect.mStartColor = new Color(0.188f, 0.188f, 0.188f, 1);
		localReflect.mCurrentColor = localReflect.mStartColor;
		localReflect.mEndColor = new Color(0.45f,
			0.45f,
			0.45f,
			1);
		mStaticEnvironmentList.Add(localReflect);
	}
	
	private void Create_Revert_Local_Reflect()
	{
		LocalEnvironmentData localReflect = new LocalEnvironmentData();
		localReflect.mChangeTime = 0.5f;
		localReflect.mID = 2;
		localReflect.mEnviromentType = ENVIRONMENT_LOCAL_REVERT_REFLECT;
		localReflect.mStartColor = new Color(0.45f,
		                                     0.45f,
		                                     0.45f,
		                                     1);
		localReflect.mCurrentColor = localReflect.mStartColor;
		localReflect.mEndColor = new Color(0.188f, 0.188f, 0.188f, 1);
		mStaticEnvironmentList.Add(localReflect);
	}
	/// <summary>
	/// Each file is closed right after its rows are read.
	/// </summary>
	private void CreateEnvFromParam()
	{
		Csv file = new Csv(ENVIRONMENT_TABLE_PATH+SKY_BOX);
		ReadNormalSkyBox(file);
		file.Close();
		file = null;
		
		file = new Csv(ENVIRONMENT_TABLE_PATH+BLEND_SKY_BOX);
		ReadBlendSkyBox(file);
		file.Close();
		file = null;
	}
	
	/// <summary>
	/// Each row holds an id and then a material path. If ids repeat, lookups return the earliest
	/// row.
	/// </summary>
	private void ReadNormalSkyBox(Csv csv)
	{
		if(csv == null)
			return;
		while(csv.CanRead())
		{
			int id = csv.ReadInt();
			string skyPath = csv.ReadString();
			GlobalEnvironmentData_SkyBox skyBox = new GlobalEnvironmentData_SkyBox();
			skyBox.mID = id;
			skyBox.mEnviromentType = ENVIRONMENT_SKY_BOX;
			skyBox.mSkyPath = skyPath;
			
			mTableEnvironmentList.Add(skyBox);
			csv.NextLine();
		}
	}
	/// <summary>
	/// Each row holds an id, a material path, the fade duration in seconds and the target _Blend
	/// value.
	/// </summary>
	private void ReadBlendSkyBox(Csv csv)
	{
		if(csv == null)
			return;
		while(csv.CanRead())
		{
			int id = csv.ReadInt();
			string skyPath = csv.ReadString();
			float blendTime = csv.ReadFloat();
			float endBlend = csv.ReadFloat();
			GlobalEnvironmentData_BlendSkyBox skyBox = new GlobalEnvironmentData_BlendSkyBox();
			skyBox.mID = id;
			skyBox.mEnviromentType = ENVIRONMENT_BLEND_SKY_BOX;
			skyBox.mSkyPath = skyPath;
			skyBox.mChangeTime = blendTime;
			skyBox.mEndBlend = endBlend;
			mTableEnvironmentList.Add(skyBox);
			csv.NextLine();
		}
	}
}

/*
 * Environment effects that fade a colour or a skybox blend over mChangeTime seconds once they are
 * played. While playing, each LateUpdate advances mTimePass and lerps from start to end by
 * mTimePass/mChangeTime, then stops the effect itself when the time is reached. SetColor in the
 * subclasses restarts that timer. The subclass Init methods apply render settings at level setup
 * and return early on a null table. The copy constructors let a manager hand out fresh instances
 * built from stored templates.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentData
{
	public int mID;
	public int mEnviromentType;
	public float mChangeTime;
	protected float mTimePass;
	public Color mStartColor;
	public Color mCurrentColor;
	public Color mEndColor;
	protected bool mIsPlay = false;
	public EnvironmentData(){}
	/// <summary>
	/// Copies only the configuration. The current colour, elapsed time and play flag are not
	/// copied, so a copy starts stopped with a default current colour.
	/// </summary>
	public EnvironmentData(EnvironmentData other)
	{
		mID = other.mID;
		mEnviromentType = other.mEnviromentType;
		mChangeTime = other.mChangeTime;
		mStartColor = other.mStartColor;
		mEndColor = other.mEndColor;
	}
	
	public virtual void Init(PDTable pdTable)
	{
		
	}
	
	public virtual void Play()
	{
		mIsPlay = true;
	}
	public virtual void Stop()
	{
		mIsPlay = false;
	}
	
	public virtual void CreateEffect()
	{
		
	}
	public virtual void StopEffect()
	{
		
	}
	/// <summary>
	/// Sets both the current colour and the start colour, so a later fade begins from this colour
	/// toward the unchanged end colour.
	/// </summary>
	public virtual void SetCurrentColor(Color color)
	{
		mCurrentColor = color;
		mStartColor = mCurrentColor;
	}
	public virtual void SetColor(Color start,Color end)
	{
		mStartColor = start;
		mEndColor = end;
	}
	
	/// <summary>
	/// The base version does nothing; only the subclasses animate.
	/// </summary>
	public virtual void LateUpdate(float deltaTime)
	{
		
	}
	public virtual Color GetCurrentColor()
	{
		return mCurrentColor;
	}
};
[System.Serializable]
public class LocalEnvironmentData : EnvironmentData
{
	public LocalEnvironmentData(){}
	public LocalEnvironmentData(LocalEnvironmentData other):base(other)
	{
	}
	
	/// <summary>
	/// The unboxing cast requires the table's "currentColor" entry to hold a Color.
	/// </summary>
	public override void Init(PDTable pdTable)
	{
		if(pdTable == null)
			return;
		mCurrentColor = (Color)pdTable.GetObject("currentColor");
	}
	
	/// <summary>
	/// Unlike the copy constructor, Clone also carries over mCurrentColor.
	/// </summary>
	public virtual LocalEnvironmentData Clone()
	{
		LocalEnvironmentData localEnvironment = new LocalEnvironmentData();
		localEnvironment.mID = mID;
		localEnvironment.mEnviromentType = mEnviromentType;
		localEnvironment.mChangeTime = mChangeTime;
		localEnvironment.mStartColor = mStartColor;
		localEnvironment.mCurrentColor = mCurrentColor;
		localEnvironment.mEndColor = mEndColor;
		return localEnvironment;
	}
	
	public override void SetColor(Color start,Color end)
	{
		base.SetColor(start,end);
		mTimePass = 0;
	}
	
	public override void LateUpdate(float deltaTime)
	{
		if(!mIsPlay)
			return;
		mTimePass += deltaTime;
		// With mChangeTime 0.5 and 0.25 s passed, t is 0.5, so the colour is halfway from start to
		// end. Color.Lerp clamps t, so overshoot on the last frame lands exactly on the end
		// colour.
		mCurrentColor = Color.Lerp(mStartColor,mEndColor,mTimePass/mChangeTime);
		
		if(mTimePass >=  mChangeTime)
			Stop();
	}
};
[System.Serializable]
public class GlobalEnvironmentData : EnvironmentData
{
	public GlobalEnvironmentData(){}
	public GlobalEnvironmentData(GlobalEnvironmentData other):base(other)
	{
		
	}
	
	public override void SetColor(Color start,Color end)
	{
		base.SetColor(start,end);
		mTimePass = 0;
	}
	
	public override void LateUpdate(float deltaTime)
	{
		if(!mIsPlay)
			return;
		mTimePass += deltaTime;
		mCurrentColor = Color.Lerp(mStartColor,mEndColor,mTimePass/mChangeTime);
		
		if(mTimePass >=  mChangeTime)
			Stop();
	}
};
[System.Serializable]
public class GlobalEnvironmentData_SkyBox : GlobalEnvironmentData
{
	public string mSkyPath;
	
	public GlobalEnvironmentData_SkyBox(){}
	public GlobalEnvironmentData_SkyBox(GlobalEnvironmentData_SkyBox other):base(other)
	{
		// string.Copy needs the source path to be non-null.
		mSkyPath = string.Copy(other.mSkyPath);
	}
	
	public override void Init(PDTable pdTable)
	{
		if(pdTable == null)
			return;
		
		// Only the table's presence is checked; its contents are not read. The material at
		// mSkyPath becomes the scene skybox.
		Material sky = ObjectLoader.LoadMaterial(mSkyPath);
		RenderSettings.skybox = sky;
	}
}
[System.Serializable]
public class GlobalEnvironmentData_BlendSkyBox : GlobalEnvironmentData
{
	public string mSkyPath;
	public Color mDefaultSkyColor;
	public float mDefaultBlend;
	public float mEndBlend;
	public Material mSkyBox;
	public float mCurrentBlend;
	public GlobalEnvironmentData_BlendSkyBox(){}
	/// <summary>
	/// Copies the path and the end blend. The default blend, material and current blend are filled
	/// in later by Init.
	/// </summary>
	public GlobalEnvironmentData_BlendSkyBox(GlobalEnvironmentData_BlendSkyBox other):base(other)
	{
		mSkyPath = string.Copy(other.mSkyPath);
		mEndBlend = other.mEndBlend;
	}
	
	public override void Init(PDTable pdTable)
	{
		if(pdTable == null)
			return;
		
		Material sky = ObjectLoader.LoadMaterial(mSkyPath);
		RenderSettings.skybox = sky;
		// Keeps the active skybox material so LateUpdate can animate its _Blend value. If loading
		// gave no material, the default blend keeps its earlier value, which is 0 for a fresh
		// copy.
		mSkyBox = RenderSettings.skybox;
		if(mSkyBox)
			mDefaultBlend = mSkyBox.GetFloat("_Blend");
		mCurrentBlend = mDefaultBlend;
	}
	
	public override void LateUpdate(float deltaTime)
	{
		if(!mIsPlay)
			return;
		mTimePass += deltaTime;
		// Fades from the blend read in Init toward mEndBlend. For example, default 0, end 1,
		// mChangeTime 4 and 1 s passed give 0.25.
		mCurrentBlend = Mathf.Lerp(mDefaultBlend,mEndBlend,mTimePass/mChangeTime);
		UpdateSkyBox();
		if(mTimePass >=  mChangeTime)
			Stop();
	}
	
	/// <summary>
	/// Writes to the shared skybox material. The Unity object check skips this when no material was
	/// loaded or it has been destroyed.
	/// </summary>
	private void UpdateSkyBox()
	{
		if(!mSkyBox)
			return;
		mSkyBox.SetFloat("_Blend",mCurrentBlend);
	}
}
[System.Serializable]
public class GlobalEnvironmentData_Ambient : GlobalEnvironmentData
{
	private Color mDefaultAmbient;
	public GlobalEnvironmentData_Ambient(){}
	public GlobalEnvironmentData_Ambient(GlobalEnvironmentData_Ambient other):base(other)
	{
	}
	
	
	public override void Init(PDTable pdTable)
	{
		if(pdTable == null)
			return;
		// Applies the stored default ambient colour at setup. The inherited fade changes only
		// mCurrentColor, which this class never passes to render settings.
		RenderSettings.ambientLight = mDefaultAmbient;
	}
}
[System.Serializable]
public class GlobalEnvironmentData_Fog : GlobalEnvironmentData
{
	public Color mDefaultFogColor;
	public GlobalEnvironmentData_Fog(){}
	public GlobalEnvironmentData_Fog(GlobalEnvironmentData_Fog other):base(other)
	{
	}

	public override void Init(PDTable pdTable)
	{
		if(pdTable == null)
			return;

		// As with ambient, only the stored default fog colour is applied here. The fade never
		// reaches render settings.
		RenderSettings.fogColor = mDefaultFogColor;
	}
}

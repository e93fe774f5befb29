/*
 * Scene director objects here set Unity's global render settings and weather effects for a scene,
 * and a singleton records the last share date and notifies listeners. Each director object is
 * filled from a PDTable by SetParam, duplicated by its copy constructor and applied in
 * OnScenceInit. The activity variants then blend from a start state to an end state in LateUpdate,
 * using time summed from deltaTime. The weather and scene-effect objects wrap a Weather instance
 * chosen by type id and forward lifecycle calls to it, and each ignores one kind of control type.
 * ShareManager loads the saved date in Initialize; FinishShareToWX saves today's date and calls
 * every registered listener, holding back unregistrations made during that loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景导演对象-天空盒效果-活动行为
/// </summary>
[System.Serializable]
public class SceneDirectorObject_SkyBox_Activity : SceneDirectorObject
{
    /// <summary>
    /// Resource path given to ObjectLoader.LoadMaterial in OnScenceInit; the loaded material
    /// becomes the scene skybox.
    /// </summary>
    public string mSkyPath;
    public Color mTintColor;
    public Color mEndTintColor;
    /// <summary>
    /// Seconds of summed time before blending begins; until then t is negative and Lerp clamps it
    /// to 0, so the start values stay in place.
    /// </summary>
    public float mStartTime = 0;
    /// <summary>
    /// Length in seconds of the blend after mStartTime; the elapsed time is divided by it to give
    /// t.
    /// </summary>
    public float mAllTimes;
    /// <summary>
    /// Value written to the shader's _Blend at t = 0; mEndValue is reached at t = 1.
    /// </summary>
    public float mStartValue = 0;
    public float mEndValue;

    /// <summary>
    /// Current blend and tint, recomputed in each LateUpdate and pushed to the material by
    /// UpdateSkyBox.
    /// </summary>
    private float mProcessValue = 0;
    /// <summary>
    /// Sum of every deltaTime passed to LateUpdate, counted from construction.
    /// </summary>
    private float mTimePass = 0;
    private Color mProcessColor;
    private Material mMat = null;

    public SceneDirectorObject_SkyBox_Activity()
    {

    }

    public SceneDirectorObject_SkyBox_Activity(SceneDirectorObject_SkyBox_Activity other)
        : base(other)
    {
        // Only r, g and b are copied; the three-argument Color constructor sets alpha to 1, so the
        // source's alpha is not carried over.
        mTintColor      = new Color(other.mTintColor.r, other.mTintColor.g, other.mTintColor.b);
        mEndTintColor   = new Color(other.mEndTintColor.r, other.mEndTintColor.g, other.mEndTintColor.b);
        // Runtime fields such as mTimePass, mProcessValue and mMat are not copied, so a copy
        // starts from their defaults.
        mSkyPath        = string.Copy(other.mSkyPath);
        mStartTime      = other.mStartTime;
        mAllTimes       = other.mAllTimes;
        mStartValue     = other.mStartValue;
        mEndValue       = other.mEndValue;
    }

    public override void SetParam(PDTable param)
    {
        // A null table leaves every field at its current value.
        if (param == null)
            return;

        mSkyPath        = param.GetString("SkyPath");
        // The table must hold a boxed Color under this key; the cast unboxes it directly.
        mTintColor      = (Color)param.GetObject("TintColor");
        mStartTime      = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        mEndTintColor   = (Color)param.GetObject("EndTintColor");
        mAllTimes       = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
        mStartValue     = ConvertHelper.StringToFloat(param.GetString("StartValue"), 0);
        mEndValue       = ConvertHelper.StringToFloat(param.GetString("EndValue"), 0);
    }

    public override void OnScenceInit()
    {
        Material mat    = ObjectLoader.LoadMaterial(mSkyPath);
        // The start values are set before UpdateSkyBox so the first frame shows the start tint and
        // blend rather than the material's own values.
        mProcessValue   = mStartValue;
        mProcessColor   = mTintColor;
        mMat            = mat;
        // Installs the material as the global skybox, so later SetColor and SetFloat calls on mMat
        // change what the scene renders.
        RenderSettings.skybox = mMat;
        this.UpdateSkyBox();
    }

    public override void LateUpdate(float deltaTime)
    {
        mTimePass += deltaTime;
        // Example: with mStartTime 2 and mAllTimes 4, at mTimePass 4 t = (4 - 2) / 4 = 0.5, so the
        // blend sits halfway. Mathf.Lerp and Color.Lerp clamp t to [0, 1], so the start values
        // hold before 2 seconds and the end values hold after 6.
        float t = (mTimePass - mStartTime) / mAllTimes;
        mProcessValue = Mathf.Lerp(mStartValue, mEndValue, t);
        mProcessColor = Color.Lerp(mTintColor, mEndTintColor, t);
        this.UpdateSkyBox();
    }

    private void    UpdateSkyBox()
    {
        // Unity's bool conversion is false for a null or destroyed material, so nothing is written
        // if loading returned nothing.
        if(mMat)
        {
            // Each property is set only if the skybox shader declares it, so a shader with just
            // one of them receives only that one.
            if (mMat.HasProperty("_Tint"))
                mMat.SetColor("_Tint", mProcessColor);
            if (mMat.HasProperty("_Blend"))
                mMat.SetFloat("_Blend", mProcessValue);
        }      
    }
}

/// <summary>
/// 场景导演对象-场景环境光照效果-静止行为
/// </summary>
[System.Serializable]
public class SceneDirectorObject_Ambient_Static : SceneDirectorObject
{
    /// <summary>
    /// Ambient color written once in OnScenceInit; this class does not change it afterwards.
    /// </summary>
    public Color mAmbient;

    public SceneDirectorObject_Ambient_Static()
    {
       
    }

    public SceneDirectorObject_Ambient_Static(SceneDirectorObject_Ambient_Static other)
        : base(other)
    {
        // Alpha is reset to 1 by the three-argument constructor.
        mAmbient = new Color(other.mAmbient.r, other.mAmbient.g, other.mAmbient.b);
    }


    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        mAmbient = (Color)param.GetObject("AmbientColor");
    }

    public override void OnScenceInit()
    {
        // Sets the global ambient light once; this class does not override LateUpdate.
        RenderSettings.ambientLight = mAmbient;
    }
}

/// <summary>
/// 场景导演对象-场景环境光照效果-活动行为
/// </summary>
[System.Serializable]
public class SceneDirectorObject_Ambient_Activity : SceneDirectorObject
{
    /// <summary>
    /// Ambient colors at t = 0 and t = 1; the blended color is written to
    /// RenderSettings.ambientLight in every LateUpdate.
    /// </summary>
    public Color mAmbient;
    public Color mEndAmbient;
    public float mStartTime = 0;
    public float mAllTimes;

    private float mTimePass = 0;
    private Color mProcessColor;

    public SceneDirectorObject_Ambient_Activity()
    {
        
    }

    public SceneDirectorObject_Ambient_Activity(SceneDirectorObject_Ambient_Activity other)
        : base(other)
    {
        mAmbient = new Color(other.mAmbient.r, other.mAmbient.g, other.mAmbient.b);
        mEndAmbient = new Color(other.mEndAmbient.r, other.mEndAmbient.g, other.mEndAmbient.b);
        mStartTime = other.mStartTime;
        mAllTimes  = other.mAllTimes; 
    }

    

    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        mAmbient = (Color)param.GetObject("AmbientColor");
        mEndAmbient = (Color)param.GetObject("EndAmbientColor");

        mStartTime = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        mAllTimes = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
    }

    public override void OnScenceInit()
    {
        // Applies the start color at once, so the scene does not render with the previous ambient
        // before the first LateUpdate.
        mProcessColor = mAmbient;
        this.UpdateAmbient();
    }

    public override void LateUpdate(float deltaTime)
    {
        mTimePass += deltaTime;
        // Timing matches the skybox class: Color.Lerp clamps t, so the ambient stays at mAmbient
        // until mStartTime and at mEndAmbient once mAllTimes more seconds have passed.
        float t = (mTimePass - mStartTime)/ mAllTimes;
        mProcessColor = Color.Lerp(mAmbient, mEndAmbient, t);
        this.UpdateAmbient();
    }

    private void UpdateAmbient()
    {
        RenderSettings.ambientLight = mProcessColor;
    }
}

/// <summary>
/// 场景导演对象-场景雾效果-静止行为
/// </summary>
[System.Serializable]
public class SceneDirectorObject_Fog_Static : SceneDirectorObject
{
    public Color    mFogColor;
    /// <summary>
    /// Fog mode comes from the integer stored under FogMode; Unity uses density for the exponential
    /// modes and the start and end distances for the linear mode.
    /// </summary>
    public FogMode  mFogMode;
    public float    mFogDensity;
    public float    mFogStartDistance;
    public float    mFogEndDistance;

    public SceneDirectorObject_Fog_Static()
    {
        
    }

    public SceneDirectorObject_Fog_Static(SceneDirectorObject_Fog_Static other)
        : base(other)
    {
        mFogColor               = new Color(other.mFogColor.r, other.mFogColor.g, other.mFogColor.b);
        mFogMode                = other.mFogMode;
        mFogDensity             = other.mFogDensity;
        mFogStartDistance       = other.mFogStartDistance;
        mFogEndDistance         = other.mFogEndDistance;
    }


    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        mFogColor               = (Color)param.GetObject("FogColor");
        // The parsed integer is cast straight to FogMode, so the table must hold the enum's
        // numeric value, not its name.
        mFogMode                = (FogMode)ConvertHelper.StringToInt(param.GetString("FogMode"), 0);
        mFogDensity             = ConvertHelper.StringToFloat(param.GetString("FogDensity"), 0);
        mFogStartDistance       = ConvertHelper.StringToFloat(param.GetString("FogStartDistance"), 0);
        mFogEndDistance         = ConvertHelper.StringToFloat(param.GetString("FogEndDistance"), 0);
    }

    public override void OnScenceInit()
    {
        // Turns fog on whatever the table says; every fog setting, color included, is written once
        // here, and this class does not touch them again.
        RenderSettings.fog              = true;
        RenderSettings.fogMode          = mFogMode;
        RenderSettings.fogDensity       = mFogDensity;
        RenderSettings.fogStartDistance = mFogStartDistance;
        RenderSettings.fogEndDistance   = mFogEndDistance;
        RenderSettings.fogColor         = mFogColor;
    }
}


/// <summary>
/// 场景导演对象-场景雾效果-活动行为
/// </summary>
[System.Serializable]
public class SceneDirectorObject_Fog_Activity : SceneDirectorObject
{
    /// <summary>
    /// Fog settings other than color are fixed at init; only the color moves from mFogColor to
    /// mEndFogColor.
    /// </summary>
    public Color    mFogColor;
    public FogMode  mFogMode;
    public float    mFogDensity;
    public float    mFogStartDistance;
    public float    mFogEndDistance;

    public float mStartTime             = 0;
    public float mAllTimes;

    public Color mEndFogColor;

    private float mTimePass             = 0;
    private Color mProcessColor;

    public SceneDirectorObject_Fog_Activity()
    {

    }

    public SceneDirectorObject_Fog_Activity(SceneDirectorObject_Fog_Activity other)
        : base(other)
    {
        mFogColor               = new Color(other.mFogColor.r, other.mFogColor.g, other.mFogColor.b);
        mEndFogColor            = new Color(other.mEndFogColor.r, other.mEndFogColor.g, other.mEndFogColor.b);

        mFogMode                = other.mFogMode;
        mFogDensity             = other.mFogDensity;
        mFogStartDistance       = other.mFogStartDistance;
        mFogEndDistance         = other.mFogEndDistance;

        mStartTime              = other.mStartTime;
        mAllTimes               = other.mAllTimes;
    }

    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        mFogColor               = (Color)param.GetObject("FogColor");
        mEndFogColor            = (Color)param.GetObject("EndFogColor");

        mFogMode                = (FogMode)ConvertHelper.StringToInt(param.GetString("FogMode"), 0);
        mFogDensity             = ConvertHelper.StringToFloat(param.GetString("FogDensity"), 0);
        mFogStartDistance       = ConvertHelper.StringToFloat(param.GetString("FogStartDistance"), 0);
        mFogEndDistance         = ConvertHelper.StringToFloat(param.GetString("FogEndDistance"), 0);

        mStartTime              = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        mAllTimes               = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
    }

    public override void OnScenceInit()
    {
        // The settings other than color are written once; UpdateFog then sets the start color, so
        // the first frame already uses mFogColor.
        RenderSettings.fog              = true;
        RenderSettings.fogMode          = mFogMode;
        RenderSettings.fogDensity       = mFogDensity;
        RenderSettings.fogStartDistance = mFogStartDistance;
        RenderSettings.fogEndDistance   = mFogEndDistance;

        mProcessColor = mFogColor;
        this.UpdateFog();
    }

    public override void LateUpdate(float deltaTime)
    {
        mTimePass += deltaTime;
        // Example: with mStartTime 0 and mAllTimes 10, after 2.5 seconds t = 0.25 and the fog
        // color is a quarter of the way to mEndFogColor. It reaches that color at 10 seconds and
        // stays there.
        float t = (mTimePass - mStartTime) / mAllTimes;
        mProcessColor = Color.Lerp(mFogColor, mEndFogColor, t);
        this.UpdateFog();
    }

    private void UpdateFog()
    {
        RenderSettings.fogColor     = mProcessColor;
    }
}

/// <summary>
///  场景导演器-全局天气效果-静止行为
/// </summary>
[Serializable]
public class SceneDirectorObject_Weather_Static : SceneDirectorObject
{
    /// <summary>
    /// Integer compared with WEATHER_FORM values in OnScenceInit to pick the Weather subclass.
    /// </summary>
    public int mWeatherType = 0;

    /// <summary>
    /// Stays null for any type id that OnScenceInit does not match, and again after Terminate;
    /// every method checks it, so in those cases nothing happens.
    /// </summary>
    private Weather mWeather;


    public SceneDirectorObject_Weather_Static()
    {
     
    }

    public SceneDirectorObject_Weather_Static(SceneDirectorObject_Weather_Static other)
        : base(other) 
    {
        this.mWeatherType = other.mWeatherType;
    }

    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        this.mWeatherType = ConvertHelper.StringToInt(param.GetString("WeatherType"), 0);
    }

    public override void OnScenceInit()
    {
        // Only RAIN, LEAF and YELLOW create a weather. It is created here but its Start is not
        // called; that waits for a Start call with a non-SceneEffect type.
        switch (mWeatherType)
        {
            case (int)WEATHER_FORM.RAIN:
                mWeather = new WFRain();
                break;
            case (int)WEATHER_FORM.LEAF:
                mWeather = new WFLeaf();
                break;
            case (int)WEATHER_FORM.YELLOW:
                mWeather = new WFYellow();
                break;
            default:
                break;
        }
    }

    public override void LateUpdate(float deltaTime)
    {
        // Update is forwarded every frame, whether or not Start has been called.
        if (mWeather != null)
            mWeather.Update(deltaTime);
    }

    public override void Terminate()
    {
        // Stops the weather and drops the reference, so later lifecycle calls find null and do
        // nothing.
        if (mWeather != null)
            mWeather.Stop();
        mWeather = null;
    }

    public override void Start(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        // Calls tagged SceneEffect are ignored here, the mirror of
        // SceneDirectorObject_SceneEffect_Static ignoring Weather calls; every other control type
        // is forwarded.
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
            mWeather.Start();
      
    }

    public override void Stop(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
            mWeather.Stop();
     
    }

    public override void Suspend(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
            mWeather.Suspend();
      
    }

    public override void Resume(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
            mWeather.Resume();
     
    }
}

/// <summary>
/// 场景导演器-全局天气效果-动态行为
/// </summary>
[Serializable]
public class SceneDirectorObject_Weather_Activity : SceneDirectorObject
{
    /// <summary>
    /// The weather is created at init but started only after mStartTime seconds; a negative
    /// mAllTimes gives it no stop time.
    /// </summary>
    public int mWeatherType             = 0;
    public float mStartTime             = 0;
    public float mAllTimes              = 0;

    private float mTimePass             = 0;
    private Weather mWeather;

    /// <summary>
    /// Set once the timed start has happened and never cleared, so later frames only test the stop
    /// condition.
    /// </summary>
    private bool mStart                 = false;


    public SceneDirectorObject_Weather_Activity()
    {
     
    }

    public SceneDirectorObject_Weather_Activity(SceneDirectorObject_Weather_Activity other)
        : base(other)
    {
        this.mWeatherType   = other.mWeatherType;
        this.mStartTime     = other.mStartTime;
        this.mAllTimes      = other.mAllTimes;
    }

    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        this.mWeatherType   = ConvertHelper.StringToInt(param.GetString("WeatherType"), 0);
        this.mStartTime     = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        this.mAllTimes      = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
    }

    public override void OnScenceInit()
    {
        // Unlike the static variant, only RAIN and LEAF are matched; any other id, YELLOW
        // included, leaves mWeather null.
        switch (mWeatherType)
        {
            case (int)WEATHER_FORM.RAIN:
                mWeather = new WFRain();
                break;
            case (int)WEATHER_FORM.LEAF:
                mWeather = new WFLeaf();
                break;
            default:
                break;
        }
    }

    public override void LateUpdate(float deltaTime)
    {
        // Time adds up even when no weather was created, but nothing else happens in that case.
        mTimePass += deltaTime;

        if (mWeather != null)
        {
            if(!mStart)
            {
                // Example: with mStartTime 3 and mAllTimes 5, the weather starts on the first
                // frame where mTimePass reaches 3. It gets Stop on the frames where mTimePass is
                // past 8.
                if (mTimePass >= mStartTime)
                {
                    mWeather.Start();
                    mStart = true;
                }
            }
            else
            {
                // This branch runs on every frame after the start, so once the time is up Stop is
                // called again on each later frame; a negative mAllTimes skips the stop.
                if (mAllTimes >= 0 && mTimePass - mStartTime > mAllTimes)
                {
                    mWeather.Stop();
                }
            }

            // Update is forwarded every frame, before the timed start, while it runs and after it
            // stops.
            mWeather.Update(deltaTime);
        }
    }

    public override void Terminate()
    {
        if (mWeather != null)
            mWeather.Stop();
        mWeather = null;
    }

    public override void Start(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
        {
            // A control Start restarts the weather only after the timed start, so it cannot bring
            // the weather in before mStartTime.
            if (mStart) {
                mWeather.Start();
            }
        }

    }

    public override void Stop(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        // Stop is forwarded whatever mStart is and does not clear it, so a later control Start
        // restarts the weather.
        if (mWeather != null)
            mWeather.Stop();

    }

    public override void Suspend(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
            mWeather.Suspend();

    }

    public override void Resume(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SceneEffect == type)
            return;

        if (mWeather != null)
            mWeather.Resume();

    }
}

/// <summary>
/// 场景导演器-全局场景特效-静止行为
/// </summary>
[Serializable]
public class SceneDirectorObject_SceneEffect_Static : SceneDirectorObject
{
    /// <summary>
    /// Compared with SCENE_EFFECT values, not WEATHER_FORM; only YELLOW creates an effect.
    /// </summary>
    public int mWeatherType = 0;

    private Weather mWeather;


    public SceneDirectorObject_SceneEffect_Static()
    {

    }

    public SceneDirectorObject_SceneEffect_Static(SceneDirectorObject_SceneEffect_Static other)
        : base(other)
    {
        this.mWeatherType = other.mWeatherType;
    }

    public override void SetParam(PDTable param)
    {
        if (param == null)
            return;

        this.mWeatherType = ConvertHelper.StringToInt(param.GetString("WeatherType"), 0);
    }

    public override void OnScenceInit()
    {
        switch (mWeatherType)
        {
            case (int)SCENE_EFFECT.YELLOW:
                mWeather = new WFYellow();
                break;
            default:
                break;
        }
    }

    public override void LateUpdate(float deltaTime)
    {
        if (mWeather != null)
            mWeather.Update(deltaTime);
    }

    public override void Terminate()
    {
        if (mWeather != null)
            mWeather.Stop();
        mWeather = null;
    }

    public override void Start(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        // The mirror of the weather classes: calls tagged Weather are ignored and every other
        // control type is forwarded.
        if (ESCENE_EFFECT_CONTROL_TYPE.Weather == type)
            return;

        if (mWeather != null)
        {
            mWeather.Start();
            // Starts the effect, then suspends it at once through this class's own Suspend with
            // the same type, so after Start the effect stays suspended until Resume.
            Suspend(type);
        }

    }

    public override void Stop(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.Weather == type)
            return;

        if (mWeather != null)
            mWeather.Stop();

    }

    public override void Suspend(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.Weather == type)
            return;

        if (mWeather != null)
            mWeather.Suspend();

    }

    public override void Resume(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.Weather == type)
            return;

        if (mWeather != null)
            mWeather.Resume();

    }
}

[System.Serializable]
public class ShareManager
{
    /// <summary>
    /// Single instance, created on the first call to Instance() and returned unchanged after that.
    /// </summary>
    [System.NonSerialized]
    static private ShareManager     mInstance = null;

    /// <summary>
    /// Key under which the share date is stored in PlayerSettingsManager as a byte array.
    /// </summary>
    private readonly string SHARE_YEAR_MOON_DAY = "ShareTime";
    /// <summary>
    /// Last share date; these defaults stand until LoadShareTime finds a stored value.
    /// </summary>
    protected  int mShareTime_Year              = 1970;
    protected  int mShareTime_Month             = 1;
    protected  int mShareTime_Day               = 1;

    /// <summary>
    /// Listeners called by FinishShareToWX. mPendingDelList holds listeners unregistered while that
    /// loop runs, and mLockNotify marks that the loop is running.
    /// </summary>
    protected List<IShareWX> mNotifyList        = new List<IShareWX>();
    protected List<IShareWX> mPendingDelList    = new List<IShareWX>();
    protected bool mLockNotify                  = false;

    public ShareManager()
    {

    }
    static public ShareManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new ShareManager();
        }
        return mInstance;
    }

    public virtual void Initialize()
    {
        this.LoadShareTime();
    }

    public virtual void RegisterNotify(IShareWX notify)
    {
        // Duplicates are ignored, so each listener is called at most once per share. A listener
        // added during notification goes straight into mNotifyList and, because the loop re-reads
        // Count, is called in the same pass.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public virtual void UnRegisterNotify(IShareWX notify)
    {
        // While notifying, removal is held back so the index-based loop in FinishShareToWX does
        // not shift entries under it; EndNotify applies it.
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        }
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

    private void EndNotify()
    {
        // Unlocking before the removals are applied means any UnRegisterNotify made after this
        // point removes at once instead of being queued.
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                // The Contains check passes over listeners that were queued but never registered.
                if (mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            }
            mPendingDelList.Clear();
        }
    }

    private void SaveShareTime()
    {
        string content = string.Empty;

        // The local date is stored in the fields first, so isShareToday turns true at once,
        // without a reload.
        mShareTime_Year  = DateTime.Now.Year;
        mShareTime_Month = DateTime.Now.Month;
        mShareTime_Day   = DateTime.Now.Day;

        // Stored format is year|month|day as decimal text, which LoadShareTime splits on '|'.
        content = content + mShareTime_Year.ToString() + "|";
        content = content + mShareTime_Month.ToString() + "|";
        content = content + mShareTime_Day.ToString();

        // LoadShareTime decodes with the same Encoding.Default.
        PlayerSettingsManager.Instance().SetByteArray(SHARE_YEAR_MOON_DAY, System.Text.Encoding.Default.GetBytes(content));
    }

    private void LoadShareTime()
    {
        byte[] value = PlayerSettingsManager.Instance().GetByteArray(SHARE_YEAR_MOON_DAY);
        // With no stored value the default date stays in place.
        if (value == null)
            return;

        string content = System.Text.Encoding.Default.GetString(value);
        string[] day = content.Split('|');
        // Fewer than three parts leaves the fields unchanged; any parts past the third are
        // ignored.
        if (day.Length >= 3)
        {
            mShareTime_Year     = Convert.ToInt32(day[0]);
            mShareTime_Month    = Convert.ToInt32(day[1]);
            mShareTime_Day      = Convert.ToInt32(day[2]);
        }
    }

    public virtual bool isShareToday()
    {
        // Compares the local clock's year, month and day with the saved date, so the result turns
        // false at local midnight.
        return ((DateTime.Now.Year == mShareTime_Year) && (DateTime.Now.Month == mShareTime_Month) && (DateTime.Now.Day == mShareTime_Day));
    }

    public virtual void ShareToWX()
    {
        // Four strings are looked up by message id and passed to ShareWXForWebSite in the order
        // address, title, understr, image path.
        string title = GameMessageManager.Instance().GetString(10010);
        string understr = GameMessageManager.Instance().GetString(10011);

        string shareAddress = GameMessageManager.Instance().GetString(10012);
        string imagePath = GameMessageManager.Instance().GetString(10013);

        SystemCaller.Instance().ShareWXForWebSite(shareAddress, title, understr, imagePath); 
    }

    public virtual void FinishShareToWX()
    {
        // Shows a toast, then saves the date before any listener runs, so a listener that calls
        // isShareToday gets true.
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10019));
 
        SaveShareTime();
        // The lock wraps the loop, so UnRegisterNotify calls made by listeners are queued and
        // applied in EndNotify after every listener has been called.
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].OnFinishShare();
        }
        EndNotify();
    }
}

/*
 * Holds the quality profile returned by RuntimeQualityDetector and answers rendering questions
 * from it. Detect must run first. Until then every getter returns a fallback (no cubemap updates,
 * POOR, no mirror, no render texture, size 0), and UpdateTextureAnisoLevel does nothing.
 */
using UnityEngine;
using CarPhy;

public class QualitySettingManager
{
    static QualitySettingManager mInstance = null;

    RuntimeQuality mRuntimeQuality = null;

	 #region Singleton
    public static QualitySettingManager Instance()
	{
		if( mInstance == null )
			mInstance = new QualitySettingManager();
		return mInstance;
	}
	#endregion

    public virtual void Detect()
    {
        // Replaces any earlier profile, so calling again re-reads the detector's result.
        mRuntimeQuality = RuntimeQualityDetector.Instance().DetectQuality();
        Debug.Log(mRuntimeQuality.mTargetLevel);
    }

    public virtual EUPDATE_CUBE_MAP_TYPE GetCubemapUpdateType()
    {
        if( mRuntimeQuality == null )
            return EUPDATE_CUBE_MAP_TYPE.NONE;

        return mRuntimeQuality.mPerFrameUpdateCubemapOneFace;
    }
    
    public virtual void SetAnisotropicFiltering( AnisotropicFiltering af )
    {
 
    }
    
    public virtual EGAME_QUALITY GetCurrentQuailty()
    {
        if( mRuntimeQuality == null )
            return EGAME_QUALITY.POOR;

        return mRuntimeQuality.mCurrentQuality;
    }

    public virtual void InitQuality()
	{

	}

    public virtual void CheckQuality()
    {

    }

    public virtual bool IsMirror()
    {
        if( mRuntimeQuality == null )
            return false;

        return mRuntimeQuality.mIsMirror;
    }
	
	public virtual bool IsUseRenderTexture()
	{
        if( mRuntimeQuality == null )
            return false;

        return mRuntimeQuality.mIsUseRenderTexture;
	}

    public virtual int GetRenderTextureMaxSize()
    {
        if( mRuntimeQuality == null )
            return 0;

        return mRuntimeQuality.mRenderTextureSize;
    }

    public virtual void UpdateTextureAnisoLevel()
    {
        if( mRuntimeQuality != null )
        {
            // Applies the detected target level as Unity's current quality level.
            QualitySettings.currentLevel = mRuntimeQuality.mTargetLevel;
        }
    }
}

/*
 * Builds per-car reflection cubemaps from a camera mounted on the car, and runs the preload scene
 * before the main menu. RealTimeCubeMapManager is a lazy singleton. It asks
 * RealTimeCubeObject.CreateRenderTexObject for an object per car, renders it once, keeps it,
 * forwards UpdateCubeMap and LateUpdate to every stored object, and releases them all before scene
 * teardown. Whether an object is built depends on QualitySettingManager, so its Detect must
 * already have run. SL_SysPreLoad is a separate component that preloads assets and opens the main
 * menu.
 */
using System.Collections.Generic;
using CarPhy;

using UnityEngine;

public class RealTimeCubeMapManager
{
    static RealTimeCubeMapManager mInstance = null;

    List<RealTimeCubeObject> mRealTimeList = null;

    public RealTimeCubeMapManager()
    {
        mRealTimeList = new List<RealTimeCubeObject>();
    }

    #region Singleton
    public static RealTimeCubeMapManager Instance()
    {
        if( mInstance == null )
            mInstance = new RealTimeCubeMapManager();
        return mInstance;
    }
    #endregion

    #region New API
    /// <summary>
    /// Declined cars (a null result) are not stored. Each stored object is rendered once
    /// immediately, so its material has an image before any later update.
    /// </summary>
    public virtual void CreateRenderTexObject( CraftBase craftBase, Transform carNode )
    {       
        RealTimeCubeObject realTimeCubeObj = RealTimeCubeObject.CreateRenderTexObject(craftBase, carNode, 32);
        if( realTimeCubeObj != null )
        {
            realTimeCubeObj.UpdateCubeMap();
            mRealTimeList.Add( realTimeCubeObj );
        }
    }

    public virtual void OnBeforDestoryScene()
    {
        for( int i = 0; i < mRealTimeList.Count; ++i )
            mRealTimeList[i].Destory();
        // The list is emptied, so later LateUpdate and UpdateCubeMap calls do nothing until new
        // cars are added.
        mRealTimeList.Clear();
    }

    public virtual void LateUpdate( float deltaTime )
    {
        for( int i = 0; i < mRealTimeList.Count; ++i )
            mRealTimeList[i].LateUpdate( deltaTime );
    }

    #region Rtt way
    public virtual void UpdateCubeMap()
    {
        for( int i = 0; i < mRealTimeList.Count; ++i )
            mRealTimeList[i].UpdateCubeMap();
    }
    #endregion

    #endregion Singleton
}

public class RealTimeCubeObject
{
    public CraftBase mCraftBase;
    public RenderTexObject mRenderTexObj = null;
    public Cubemap mCubeMap = null;

    private float mTimePass = 0.0f;
    private float mWaitTime = 0.1f;
    private int mUpdateFace = 0;
    private int mLastUpdateFace = -1;

    public bool mDestory = false;


    public RealTimeCubeObject()
    {
        mLastUpdateFace = -1;
    }

    #region New API
    /// <summary>
    /// Returns null in any of these cases: a null node or craft, an rtSize of 0, no car main
    /// transform or MeshRenderer, or quality settings that rule the effect out. rtSize is only
    /// checked against zero.
    /// </summary>
    public static RealTimeCubeObject CreateRenderTexObject( CraftBase craftBase, Transform carNode, int rtSize )
    {
        if ( carNode == null || rtSize == 0 || craftBase == null )
        {
            return null;
        }

        Transform car_main = craftBase.GetCarMain();
        if (car_main == null)
            return null;

        MeshRenderer carMR = car_main.gameObject.GetComponent<MeshRenderer>();
        if ( null == carMR )
        {
            Debug.LogError( "Missing Mesh in " + carNode.name );
            return null;
        }
       
        // With cubemap updates off, the car material switches to an emission shader (if it is
        // found) and no cubemap is made.
        if( EUPDATE_CUBE_MAP_TYPE.NONE == QualitySettingManager.Instance().GetCubemapUpdateType())
        {
            Shader shaderEmission = Shader.Find("FendaVex/OwnEmission/Diffuse");
            if( shaderEmission != null )
                carMR.material.shader =  shaderEmission;
            
            return null;
        }

        if( ! QualitySettingManager.Instance().IsUseRenderTexture() )
            return null;   
     
        // Only update types other than NONE and RTT get past this point to build an object.
        if( EUPDATE_CUBE_MAP_TYPE.RTT == QualitySettingManager.Instance().GetCubemapUpdateType() )
        {
            return null;
        }

        RealTimeCubeObject rtoRenderTex = new RealTimeCubeObject();
        rtoRenderTex.mRenderTexObj = Singleton<RenderTexManager>.Instance().CreateRenderTexObject( );
        if( rtoRenderTex.mRenderTexObj == null )
            return null;
       
        // The camera rides on the car node at a fixed offset with identity rotation, so the
        // cubemap follows the car. Its culling mask includes only layers 0, 10 and 19.
        rtoRenderTex.mRenderTexObj.mCamera.transform.parent = craftBase.GetCarNode();
        rtoRenderTex.mRenderTexObj.mCamera.transform.localPosition = new Vector3( 0, 1.038435f, 1.5f );
        rtoRenderTex.mRenderTexObj.mCamera.transform.localRotation = Quaternion.identity;
        rtoRenderTex.mRenderTexObj.mCamera.cullingMask = (int)LayerManager.CreateInclusiveMask( new int[] { 0, 10, 19 } );
        // A 64-pixel RGB24 cubemap without mipmaps, bound to the material's "_Cube" property.
        rtoRenderTex.mCubeMap = new Cubemap( 64, TextureFormat.RGB24, false );
        carMR.material.SetTexture( "_Cube", rtoRenderTex.mCubeMap );
        
        rtoRenderTex.mCraftBase = craftBase;
        return rtoRenderTex;
    }

    public virtual void Destory()
    {
        mDestory = true;
        if( mRenderTexObj != null )
            Singleton<RenderTexManager>.Instance().DeleteRenderTexObject( mRenderTexObj.GetID() );
    }

    public virtual void LateUpdate( float deltaTime )
    {

    }

    #region Rtt way
    public virtual void UpdateCubeMap()
    {
        // Mask 63 has all six low bits set, so every cubemap face is rendered.
        UpdateCubemap( 63 );
    }

    void UpdateCubemap( int faceMask )
    {  
        if( mRenderTexObj == null )
            return;

        mRenderTexObj.mCamera.RenderToCubemap( mCubeMap, faceMask );
    }
    #endregion
    #endregion
}

public class SL_SysPreLoad : MonoBehaviour 
{
	public Texture2D	mLoadingTexture;

	#region Unity API.
	public virtual void Start()
	{
		// Loader setup and static preloading both finish before the "MainMenu" scene load is
		// requested.
		ObjectLoader.Initialize();
		ObjectLoader.PreLoadStatic();
		
		Application.LoadLevel( "MainMenu" );
	}
	
	public virtual void OnGUI()
	{
        // Stretches the loading image over a fixed 1200 by 720 rectangle.
        if( mLoadingTexture )
            GUI.DrawTexture( new Rect(0, 0, 1200, 720), mLoadingTexture, ScaleMode.StretchToFill );
	}
	#endregion
}

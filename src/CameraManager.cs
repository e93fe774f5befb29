/*
 * Lazily created singleton that owns the camera controllers (player follow, small map, view
 * mirror, movie) and records which mode is active. Its constructor finds or creates a hidden,
 * persistent copy-from camera with fixed projection settings, and loads a screen-effect camera
 * that survives scene loads. Each Begin method first ends any running session of the same
 * controller and then starts it, on Camera.main or on the small-map manager's camera. Player and
 * movie Begin/End also switch mCameraMode. Update must be called every frame; it ticks only the
 * controllers that are currently following, then the screen billboard manager.
 */
using UnityEngine;
using System;


[Serializable]
public class CameraManager
{
	//	--------------------------------------------------

	public CameraManager()
	{
		// These repeat the field initialisers, but they also create the controller objects, so the
		// controllers are non-null once construction ends and later methods call them without null
		// checks.
		mCameraMode		= CameraMode.Free;
		mPlayerCamera	= new PlayerCamera();
		mSmallMapCamera	= new SmallMapCamera();
		mViewMirrorCamera = new ViewMirrorCamera();
		mMovieCamera	= new MovieCamera();

		// Both helpers touch the scene, so the first Instance() call finds or creates scene
		// objects as a side effect.
		CreateCopyCamera();
		CreateScreenEffectCamera();
	}

	//	--------------------------------------------------

	public static CameraManager Instance()
	{
		// Lazy creation with no locking; the first call builds everything, including the copy and
		// screen-effect cameras.
		if (mInstance == null)
		    mInstance = new CameraManager();
			
		return mInstance;
	}
	
	//	--------------------------------------------------
	
	public virtual Camera GetScreenCamera()
	{
		// Falls back to Camera.main when the screen-effect object failed to load or has since been
		// destroyed.
		if (!mCameraScreenEffect)
			return Camera.main;

		// The legacy GameObject.camera shortcut returns the attached Camera component, which is
		// null if the loaded object has none.
		return mCameraScreenEffect.camera;
	}

	//	--------------------------------------------------

	public virtual CameraMode GetCameraMode()
	{
		return mCameraMode;
	}

	//	--------------------------------------------------

	private void CreateScreenEffectCamera()
	{
		mCameraScreenEffect = ObjectLoader.LoadGameObject(SCREENCAMERA_PATH);
        if (mCameraScreenEffect)
        {
            // ResetAspect makes the camera follow the screen's aspect ratio again instead of any
            // fixed value.
            if (mCameraScreenEffect.camera)
                mCameraScreenEffect.camera.ResetAspect();
            // Keeps the screen-effect camera alive across scene loads, matching a manager that is
            // itself never recreated.
            GameObject.DontDestroyOnLoad(mCameraScreenEffect);
        }
	}

	//	--------------------------------------------------

	public virtual void BeginPlayerCamera(Transform target)
	{
		// Drives Camera.main, which is the object tagged "MainCamera" by CreateMainCamera.
		Camera cam				= Camera.main;

		// Ending the current follow first lets callers retarget the camera while a follow is
		// already running.
		if (mPlayerCamera.IsBeginFollow())
			mPlayerCamera.EndFollow();
		mPlayerCamera.BeginFollow(cam, target);
        //屏幕优化
        SceneOptimizeManager.AddCameraSetting(cam);
		mPlayerCamera.SetAspectRotio(GameParam.GetDefaultScreenRotio());

		// The mode is set only after the follow has started.
		mCameraMode				= CameraMode.Player;
	}

	/// <summary>
	/// Unlike BeginPlayerCamera, this starts the smooth follow and neither registers the camera
	/// with SceneOptimizeManager nor sets the aspect ratio.
	/// </summary>
	public virtual void BeginPlayerCameraSmooth(Transform target)
	{
        Camera cam = Camera.main;

		if (mPlayerCamera.IsBeginFollow())
			mPlayerCamera.EndFollow();
		mPlayerCamera.BeginSmoothFollow(cam, target);

		mCameraMode					= CameraMode.Player;
	}

	//	--------------------------------------------------

	public virtual void EndPlayerCamera()
	{
        // Runs before EndFollow, so the camera is fetched while the follow is still in place.
        if(mPlayerCamera != null)
            SceneOptimizeManager.DelCameraSetting(mPlayerCamera.GetCamera());
		if (mPlayerCamera.IsBeginFollow())
			mPlayerCamera.EndFollow();

		mCameraMode						= CameraMode.Free;
	}

	//	--------------------------------------------------

	public virtual void CreatePlayerScreenEffect(ScreenEffect eff)
	{
		// Resolves the player controller, then its Camera, then the ScreenCamera that
		// ScreenEffectManager keeps for that camera. A missing link at any step makes the call a
		// silent no-op.
		PlayerCamera playerCam			= GetPlayerCamera();
		if (playerCam == null)
			return;

		Camera cam						= playerCam.GetCamera();
		if (!cam)
			return;

		ScreenCamera screenCam			= Singleton<ScreenEffectManager>.Instance().GetScreenCamera(cam);
		if (screenCam == null)
			return;

		screenCam.AddEffect(eff);
	}
	
	//	--------------------------------------------------

	public virtual void DeletePlayerScreenEffect(ScreenEffect eff)
	{
		// Same chain as CreatePlayerScreenEffect, ending in DelEffect instead of AddEffect.
		PlayerCamera playerCam			= GetPlayerCamera();
		if (playerCam == null)
			return;
		
		Camera cam						= playerCam.GetCamera();
		if (!cam)
			return;
		
		ScreenCamera screenCam			= Singleton<ScreenEffectManager>.Instance().GetScreenCamera(cam);
		if (screenCam == null)
			return;
		
		screenCam.DelEffect(eff);
	}
	
	//	--------------------------------------------------

	public virtual void BeginMovieCamera()
	{
		// This does not end the player follow, so both controllers can hold Camera.main at once.
		// mCameraMode records only the latest Begin.
		Camera cam				= Camera.main;

		if (mMovieCamera.IsBegin())
			mMovieCamera.End();
		mMovieCamera.Begin(cam);

		mCameraMode				= CameraMode.Movie;
	}

	//	--------------------------------------------------

	public virtual void EndMovieCamera()
	{
		if (mMovieCamera.IsBegin())
			mMovieCamera.End();

		mCameraMode						= CameraMode.Free;
	}

    //	--------------------------------------------------

    public virtual void BeginSmallMapCamera(Transform target)
    {
        // The small-map camera comes from SmallMapManager. If it has none, nothing changes, and
        // this path never touches mCameraMode.
        Camera cam                  = Singleton<SmallMapManager>.Instance().GetCamera();
        if (!cam)
            return;

        if (mSmallMapCamera.IsBeginFollow())
            mSmallMapCamera.EndFollow();
        mSmallMapCamera.BeginFollow(cam, target);
    }

    //	--------------------------------------------------

    public virtual void EndSmallMapCamera()
    {
        if (mSmallMapCamera.IsBeginFollow())
            mSmallMapCamera.EndFollow();
    }

    //	--------------------------------------------------

    public virtual SmallMapCamera GetSmallMapCamera()
    {
        return mSmallMapCamera;
    }

	//	--------------------------------------------------

	public virtual PlayerCamera GetPlayerCamera()
	{
		return mPlayerCamera;
	}

	//	--------------------------------------------------

	public virtual Camera GetCopyFrom()
	{
		return mCameraCopyFrom;
	}

	//	--------------------------------------------------

	private void CreateCopyCamera()
	{
		// The leading "/" limits the search to root objects. Because the object is kept with
		// DontDestroyOnLoad, an existing copy is reused instead of a second one being created.
		GameObject obj										= GameObject.Find("/" + COPY_FROM_CAMERA_NAME);
		if (!obj)
		{
			obj													= new GameObject(COPY_FROM_CAMERA_NAME);
			// Inactive and disabled, so it never renders; callers reach it through GetCopyFrom.
			obj.active											= false;
			GameObject.DontDestroyOnLoad(obj);

			mCameraCopyFrom										= obj.AddComponent<Camera>() as Camera;
			mCameraCopyFrom.enabled								= false;
			mCameraCopyFrom.fieldOfView							= FIELD_OF_VIEW;
			mCameraCopyFrom.nearClipPlane						= NEAR_CLIP_PLANE;
			mCameraCopyFrom.farClipPlane						= FAR_CLIP_PLANE;
			mCameraCopyFrom.renderingPath						= RenderingPath.UsePlayerSettings;	//!	do NOT using Forward, it lost objects at a distance!!!
			mCameraCopyFrom.orthographic						= false;
			mCameraCopyFrom.orthographicSize					= 0;
			// Depth -1 and a transparent solid clear colour, set for when its settings are copied
			// to a rendering camera.
			mCameraCopyFrom.depth								= -1;
			mCameraCopyFrom.clearFlags							= CameraClearFlags.SolidColor;
			mCameraCopyFrom.backgroundColor						= Color.clear;
			mCameraCopyFrom.depthTextureMode					= DepthTextureMode.None;
		}
		else
		{
			// Reuses the found object's Camera, which is null if that object has no Camera
			// component.
			mCameraCopyFrom										= obj.GetComponent<Camera>();
		}
	}

	/// <summary>
	/// Only the player controller receives deltaTime. The movie camera is not ticked here.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if (mPlayerCamera.IsBeginFollow())
			mPlayerCamera.Update(deltaTime);
        if (mSmallMapCamera.IsBeginFollow())
            mSmallMapCamera.Update();
		if (mViewMirrorCamera.IsBeginFollow())
			mViewMirrorCamera.Update();
		// The billboard manager is ticked every frame, whatever the camera mode.
		Singleton<ScreenBillboardManager>.Instance().Update(deltaTime);
	}

	//	--------------------------------------------------

	private readonly string		COPY_FROM_CAMERA_NAME			= "CameraManager-CameraCopyFrom";

	//	--------------------------------------------------

	[NonSerialized]
	private	const string		SCREENCAMERA_PATH			= "Camera/ScreenCamera";
	/// <summary>
	/// 60 degree field of view with 0.1 to 100 clip planes for the copy-from camera.
	/// </summary>
	private readonly float		FIELD_OF_VIEW				= 60;
	private readonly float		NEAR_CLIP_PLANE				= 0.1f;
	private readonly float		FAR_CLIP_PLANE				= 100;

	//	--------------------------------------------------

	[NonSerialized]
	private static CameraManager		mInstance				= null;

	//	动态创建的主摄像机的数量
	private int							mCamNum					= 0;

	//	--------------------------------------------------

	private Camera						mCameraCopyFrom			= null;
	/// <summary>
	/// Changed only by the player and movie Begin/End methods; the small-map methods leave it
	/// alone.
	/// </summary>
	private CameraMode					mCameraMode				= CameraMode.Free;

	private PlayerCamera				mPlayerCamera			= null;
    private SmallMapCamera              mSmallMapCamera         = null;
	private ViewMirrorCamera			mViewMirrorCamera		= null;
	private MovieCamera					mMovieCamera			= null;

	private GameObject					mCameraScreenEffect		= null;

	/// <summary>
	/// Static and independent of the singleton. It loads the "Camera/Main Camera" object, renames
	/// it, makes sure it has a Camera and an AudioListener, tags it and keeps it across scene
	/// loads.
	/// </summary>
	public static void CreateMainCamera()
	{
		GameObject mainCameraPfb					= ObjectLoader.LoadGameObject("Camera/Main Camera");
		if (!mainCameraPfb)
		{
			Debug.LogError("Missing Main Camera!!!");
			return;
		}
		mainCameraPfb.name							= "Main Camera";
		// The prefab is the scene's main camera: a camera tagged MainCamera, with the listener.
		if (!mainCameraPfb.GetComponent<Camera>())
			mainCameraPfb.AddComponent<Camera>();
		if (!mainCameraPfb.GetComponent<AudioListener>())
			mainCameraPfb.AddComponent<AudioListener>();
		// This tag is what Camera.main looks up, so BeginPlayerCamera and BeginMovieCamera act on
		// this object.
		mainCameraPfb.tag							= "MainCamera";
		GameObject.DontDestroyOnLoad(mainCameraPfb);
	}
}

/*
 * Holds three unrelated helpers. RenderTexObject pairs a camera from RenderTexManager with an
 * optional RenderTexture: the camera copies its settings from CameraManager's source, is drawn one
 * depth above the main camera, and Destory tears both down. ResetCraftBehave makes a player's
 * craft blink by toggling its feature display at a fixed interval after Start, and End sets it
 * back to shown. STMDPipe is trail mesh data whose per-vertex directions move the vertices each
 * frame.
 */
using System;

using Boo.Lang;

using UnityEngine;


//----------------------------------------------------------------
/* 离线渲染对象类 */
[Serializable]
public class RenderTexObject
{
	private int mID;

	/* 离线渲染纹理 */
	public RenderTexture mRenderTexture;

	/* 离线渲染相机 */
	public Camera mCamera;

	/// <summary>
	/// Builds a 2D ARGB32 texture and an enabled camera that renders only layer 31 into it, so
	/// drawing starts at once. Camera.main must exist, since its depth is read.
	/// </summary>
	public RenderTexObject(int width, int height, int depth)
	{

		mRenderTexture = new RenderTexture(width, height, depth, RenderTextureFormat.ARGB32);
		mRenderTexture.name = "RenderTexture";
		mRenderTexture.isPowerOfTwo = true;
		mRenderTexture.hideFlags = HideFlags.HideAndDontSave;

		// Separcate Camera
		mCamera = Singleton<RenderTexManager>.Instance().CreateCamera();
		// CopyFrom runs before the overrides below; if it ran after them, it would overwrite the
		// depth, culling mask and target.
		mCamera.CopyFrom(CameraManager.Instance().GetCopyFrom());

		mCamera.depth = Camera.main.depth + 1;
		mCamera.cullingMask = (int)LayerManager.CreateInclusiveMask(new int[] { 31 });

		mCamera.enabled = true;

		LayerManager.PutObj(mCamera.gameObject, 31);

		// Setup Camera
		mCamera.targetTexture = mRenderTexture;
	}
	/// <summary>
	/// Creates a size×size cubemap texture and a disabled camera that clears to the skybox; the
	/// texture is not set as the camera's target here.
	/// </summary>
	public RenderTexObject(int size, int depth)
	{
		mRenderTexture = new RenderTexture(size, size, depth, RenderTextureFormat.ARGB32);
		mRenderTexture.name = "RenderTexture";
		mRenderTexture.isPowerOfTwo = true;
		mRenderTexture.hideFlags = HideFlags.HideAndDontSave;
		mRenderTexture.isCubemap = true;

		// Separcate Camera
		mCamera = Singleton<RenderTexManager>.Instance().CreateCamera();
		mCamera.CopyFrom(CameraManager.Instance().GetCopyFrom());

		mCamera.depth = Camera.main.depth + 1;
		mCamera.clearFlags = CameraClearFlags.Skybox;
		mCamera.enabled = false;
	}
	/// <summary>
	/// Camera only: mRenderTexture stays null, so GetRenderTexture returns null and Destory skips
	/// the texture step.
	/// </summary>
	public RenderTexObject(int depth)
	{
		// Separcate Camera
		mCamera = Singleton<RenderTexManager>.Instance().CreateCamera();
		mCamera.CopyFrom(CameraManager.Instance().GetCopyFrom());

		mCamera.depth = Camera.main.depth + 1;
		mCamera.clearFlags = CameraClearFlags.Skybox;
		mCamera.enabled = false;
	}

	/// <summary>
	/// The target is detached before the camera's object is destroyed, and the texture is released
	/// only if its GPU resource was created. A second call does nothing, because both fields are
	/// nulled.
	/// </summary>
	public virtual void Destory()
	{
		if(mCamera)
		{
			mCamera.targetTexture = null;
			GameObject.Destroy(mCamera.gameObject);
			mCamera = null;
		}
		if(mRenderTexture)
		{
			if(mRenderTexture.IsCreated())
				mRenderTexture.Release();
			mRenderTexture = null;
		}
	}

	public virtual void SetID(int id)
	{
		mID = id;
	}
	public virtual int GetID()
	{
		return mID;
	}

	// Get Attribute
	public virtual RenderTexture GetRenderTexture()
	{
		return mRenderTexture;
	}
	public virtual Camera GetCamera()
	{
		return mCamera;
	}

	public virtual void StartRender()
	{
		if(mCamera)
			mCamera.enabled = true;
	}
	public virtual void StopRender()
	{
		if(mCamera)
			mCamera.enabled = false;
	}

}
//----------------------------------------------------------------
/* Craft取代计数器的位为行为的类 */
[Serializable]
public class ResetCraftBehave
{
	/* 增量时间，区间内的时间内切换设置 */
	public readonly float INV_TIME;
	/* 起全过程时间 */
	public readonly float TOTAL_TIME;

	// 执行行为Craft的指向
	public Player mBehavePlayer;

	public float mTickTime;
	public float mCollectTime;

	public bool mBeginFlash = false;

	public ResetCraftBehave()
	{
		INV_TIME = 0.3f;
		TOTAL_TIME = 2.0f;
	}

	/// <summary>
	/// Each frame adds deltaTime to both clocks. Each time mCollectTime reaches 0.3 s it gives back
	/// 0.3 s, keeping the remainder, and flips the craft's feature visibility. Over the 2 s run
	/// that is about six flips, at 0.3, 0.6 … 1.8 s, before End forces it visible.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if(!mBeginFlash)
			return;

		mTickTime += deltaTime;
		mCollectTime += deltaTime;
		if(mTickTime >= TOTAL_TIME)
			End();
		else if(mCollectTime >= INV_TIME)
		{
			mCollectTime -= INV_TIME;
			if(mBehavePlayer.GetPlayerCraft().IsShowFeature())
				mBehavePlayer.GetPlayerCraft().ShowFeature(false);
			else
				mBehavePlayer.GetPlayerCraft().ShowFeature(true);
		}
	}

	public virtual bool IsBegin()
	{
		return mBeginFlash;
	}

	/// <summary>
	/// Both clocks restart from zero, and a previous player, if any, is replaced without a call to
	/// End.
	/// </summary>
	public virtual void Start(Player player)
	{
		mBeginFlash = true;
		mBehavePlayer = player;
		mTickTime = 0;
		mCollectTime = 0;
	}
	public virtual void End()
	{
		if(!mBeginFlash)
			return;

		mBeginFlash = false;
		mBehavePlayer.GetPlayerCraft().ShowFeature(true);
		mBehavePlayer = null;
	}
}
/* Stable类型拖尾网格管道数据 */
[Serializable]
public class STMDPipe : StaTailMeshData
{
	/* 发散方向 */
	protected Vector3[] mDirections;


	public STMDPipe(Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit, int freq)
	{
		Initialzie(7, attachPoint, initSize, divergeSpeed, lifeTime, maxUnit, freq);
		// One direction per vertex, all zero here, so as built CheckMotion leaves the vertices in
		// place.
		mDirections = new Vector3[mVecticesCount];
		for (int i = 0; i < mVecticesCount; i++)
		{
			mDirections[i] = Vector3.zero;
		}
	}

	protected override void OnRemoveVertex(int i)
	{
		;
	}

	protected override void CheckSpawn()
	{
		;
	}
	/// <summary>
	/// Moves each live vertex by its direction × mDivergeSpeed × deltaTime; mCurrentLiveUnitsCount
	/// × mUnitNum must stay within the length of mDirections.
	/// </summary>
	protected override void CheckMotion(float deltaTime)
	{
		for(int i = 0; i < mCurrentLiveUnitsCount * mUnitNum; i++)
		{
			Vector3 dis = mDirections[i] * mDivergeSpeed * deltaTime;
			mVertices[i] = mVertices[i] + dis;
		}
	}
}
//----------------------------------------------------------------

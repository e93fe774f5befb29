/*
 * Loads prefab objects onto the "Screen" layer and, on each update, keeps each one just in front
 * of a camera and facing it. ScreenBillboardManager owns the billboards by numeric ID, forwards
 * Update to all of them, and destroys them on DestroyBillboard or Reset. A billboard uses its own
 * camera if one was set, and otherwise the screen camera from CameraManager.
 */
using System;

using UnityEngine;

public class ScreenBillboard
{
	public Camera mCameraToLookAt;

	public GameObject mGameObject;
	
	float mOriginalScale;

	#region ScreenBillboard API
	public ScreenBillboard( string path )
	{
		mGameObject = ObjectLoader.LoadGameObject(path);
		// A failed load still leaves a billboard, with a null object that Update skips.
		if( mGameObject == null )
		{
			DebugLog.Error("Can not find bill board:" + path );
			return;
		}
		
		LayerManager.PutObj( mGameObject, LayerMask.NameToLayer("Screen"));

		// Only the x scale is read, and all three axes are set from it, so the result is uniform.
		// Below 1 it is multiplied by 8 (0.5 gives 4, 4, 4); otherwise it is kept (2 gives 2, 2,
		// 2).
		mOriginalScale = mGameObject.transform.localScale.x;

        float scale = ( mOriginalScale < 1.0f ? mOriginalScale * 8.0f : mOriginalScale );

        Vector3 tempScale = mGameObject.transform.localScale; tempScale.x = scale;
        mGameObject.transform.localScale = tempScale;

        scale = ( mOriginalScale < 1.0f ? mOriginalScale * 8.0f : mOriginalScale );
        tempScale = mGameObject.transform.localScale; tempScale.y = scale;
        mGameObject.transform.localScale = tempScale;

        scale = ( mOriginalScale < 1.0f ? mOriginalScale * 8.0f : mOriginalScale );
        tempScale = mGameObject.transform.localScale; tempScale.z = scale;
        mGameObject.transform.localScale = tempScale;
	}
	
	public virtual void Terminate()
	{
		UnityEngine.Object.Destroy( mGameObject );
		mGameObject = null;
	}
	
	public virtual void SetCamera( Camera camera )
	{
		mCameraToLookAt = camera;
	}

	public virtual GameObject GetObject()
	{
		return mGameObject;
	}
	
	public virtual void Update( float deltaTime )
	{
		if( mGameObject == null )
			return;

		Camera camera = mCameraToLookAt;
		if( camera == null )
			camera = CameraManager.Instance().GetScreenCamera();
		if( camera == null )
			return;

		// The object is placed 0.01 units past the near clip plane along the camera's forward
		// axis, then turned toward the camera using the camera's up vector.
		mGameObject.transform.position = camera.transform.position + camera.transform.forward * ( camera.nearClipPlane + 0.01f );
		mGameObject.transform.LookAt( camera.transform, camera.transform.up );
	}
	#endregion
}

public class ScreenBillboardManager : Singleton<ScreenBillboardManager>
{
	/// <summary>
	/// IDs are pre-incremented, so a fresh or reset manager never issues 0 and it can stand for no
	/// billboard.
	/// </summary>
	public static uint SCREEN_BILLBOARD_NONE = 0;	

	System.Collections.Generic.Dictionary<uint, ScreenBillboard> mBillboardMap;
	uint mSpawnID;

	public ScreenBillboardManager()
		: base()
	{
		mBillboardMap = new System.Collections.Generic.Dictionary<uint, ScreenBillboard>();
	}
	
	public virtual uint CreateBillboard( string path )
	{
		// IDs start at 1 and rise by one per call. Reset starts them over.
		mBillboardMap[ ++mSpawnID ] = new ScreenBillboard( path );

		return mSpawnID;
	}

	public virtual void DestroyBillboard( uint id )
	{
		// Unknown IDs, including 0, are ignored.
		if( !mBillboardMap.ContainsKey(id) )
			return;
		
		mBillboardMap[id].Terminate();
		mBillboardMap.Remove(id);
	}

	public virtual void Update(float deltaTime)
	{
		System.Collections.Generic.Dictionary<uint, ScreenBillboard>.Enumerator it = mBillboardMap.GetEnumerator();
		while( it.MoveNext() )
		{
			it.Current.Value.Update( deltaTime );
		}
	}

	public virtual void Reset( )
	{
		System.Collections.Generic.Dictionary<uint, ScreenBillboard>.Enumerator it = mBillboardMap.GetEnumerator();
		while( it.MoveNext() )
		{
			it.Current.Value.Terminate();
		}
		
		mBillboardMap.Clear();
		mSpawnID = 0;
	}

	public virtual ScreenBillboard GetScreenBillBoard( uint id )
	{
		// Returns null for unknown IDs.
		return mBillboardMap.ContainsKey(id) ? mBillboardMap[id] : null;
	}
}

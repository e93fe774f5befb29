/*
 * Hands out RenderTexObject instances under increasing integer ids and destroys them by id. It
 * also builds cameras parented under one GameObject. The constructor marks that parent
 * DontDestroyOnLoad, so cameras made here survive scene loads; creating a GameObject also means
 * the singleton must first be touched from Unity's main thread.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RenderTexManager : Singleton<RenderTexManager>
{
    public readonly string DEFAULT_CAMERA_NAME;
    
    public readonly string CAMERA_PARENT_NAME;
    
    private GameObject mCameraParent;
    
    /// <summary>
    /// Holds the last id issued; it starts at 0, so the first id is 1.
    /// </summary>
    private int mRenderTexIdSuite;
    
    private Dictionary<int, RenderTexObject> mRenderTexList;
    
    public RenderTexManager()
    {
        DEFAULT_CAMERA_NAME = "Camera";
        CAMERA_PARENT_NAME = "RenderTexManager-Parent";
        mRenderTexList = new Dictionary<int, RenderTexObject>();
        
        mCameraParent = new GameObject(CAMERA_PARENT_NAME);
        GameObject.DontDestroyOnLoad(mCameraParent);
    }
    
    public virtual RenderTexObject CreateRenderTexObject(int width, int height, int depth)
    {
        int id = this.GenerateObjectId();
        // A collision can only happen after the counter has wrapped around the int range and
        // reached an id still in use.
        if(mRenderTexList.ContainsKey(id))
        {
            Debug.Log("RenderTexManager ID overflow!!");
            return null;
        }
        // The id is already consumed even when a zero size makes this return null.
        if((width == 0) || (height == 0))
        {
            return null;
        }
        RenderTexObject newRenderTex = new RenderTexObject(width, height, depth);
        newRenderTex.SetID(id);
        mRenderTexList[id] = newRenderTex;
        return newRenderTex;
    }
    
    public virtual RenderTexObject CreateRenderTexObject(int size, int depth)
    {
        int id = this.GenerateObjectId();
        if(mRenderTexList.ContainsKey(id))
        {
            Debug.Log("RenderTexManager ID overflow!!");
            return null;
        }
        if((size == 0))
        {
            return null;
        }
        RenderTexObject newRenderTex = new RenderTexObject(size, depth);
        newRenderTex.SetID(id);
        mRenderTexList[id] = newRenderTex;
        return newRenderTex;
    }
    
    public virtual RenderTexObject CreateRenderTexObject()
    {
        int id = this.GenerateObjectId();
        if(mRenderTexList.ContainsKey(id))
        {
            Debug.Log("RenderTexManager ID overflow!!");
            return null;
        }
        RenderTexObject newRenderTex = new RenderTexObject(24);
        newRenderTex.SetID(id);
        mRenderTexList[id] = newRenderTex;
        return newRenderTex;
    }
    
    public virtual void DeleteRenderTexObject(int id)
    {
        if(mRenderTexList.ContainsKey(id) == false)
        {
            // An unknown id only logs; no exception is raised.
            Debug.Log("RenderTexManager can't find ID:" + id + " RenderTexture!");
        }
        else
        {
            // Releases the object through its own method before dropping the registry entry.
            mRenderTexList[id].Destory();
            mRenderTexList.Remove(id);
        }
    }
    
    public virtual Camera CreateCamera()
    {
        return this.CreateCamera(string.Empty);
    }

    public virtual Camera CreateCamera(string name)
    {
        // A null or empty name falls back to DEFAULT_CAMERA_NAME.
        string objName = (string.IsNullOrEmpty(name) == true) 
                ? DEFAULT_CAMERA_NAME 
                : name;
        GameObject crObj = new GameObject(objName);
        crObj.transform.parent = mCameraParent.transform;
        Camera newCamera = (crObj.AddComponent(typeof(Camera)) as Camera);
        // Created disabled, so it does not render automatically each frame until enabled or
        // rendered explicitly.
        newCamera.enabled = false;
        return newCamera;
    }

    private int GenerateObjectId()
    {
        mRenderTexIdSuite++;
        return mRenderTexIdSuite;
    }
}

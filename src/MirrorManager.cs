/*
 * Creates and tracks MirrorObject instances as a singleton, so they can be released one at a time
 * or all at once. Creation returns null, and nothing is tracked, when the quality settings disable
 * render textures or MirrorObject.CreateMirrorObject yields null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MirrorManager : Singleton<MirrorManager>
{
    private List<MirrorObject> mMirrorObjectList;

    public MirrorManager()
    {
        mMirrorObjectList = new List<MirrorObject>();
    }

    public virtual MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath, int layer)
    {
        if (!QualitySettingManager.Instance().IsUseRenderTexture())
            return null;

        MirrorObject obj = MirrorObject.CreateMirrorObject(rtSize, mirrorObjectPath);
        if (obj != null)
        {
            obj.SetObjectLayer(layer);
            mMirrorObjectList.Add(obj);
        }
        return obj;
    }

    /// <summary>
    /// Objects not created through this manager, or already released, are ignored.
    /// </summary>
    public virtual void ReleaseObject( MirrorObject obj)
    {
        if (mMirrorObjectList.Contains(obj))
        {
            obj.Release();
            mMirrorObjectList.Remove(obj);
        }
    }

    public virtual void ClearList()
    {
        for (int idx = 0; idx < mMirrorObjectList.Count; ++idx)
        {
            mMirrorObjectList[idx].Release();
        }

        mMirrorObjectList.Clear();
    }
}

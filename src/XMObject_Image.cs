/*
 * An image object that loads its texture as soon as its path is set and draws it into its rect
 * using an optional draw style.
 */
using System;
using UnityEngine;

[Serializable]
public class XMObject_Image : XMObject
{
    [NonSerialized]
    const string DOWNLOAD_PARAM_RES_PATH = "Param_ResPath";

    private string mResPath;
    private Texture mTexture;
    private UIDrawTextureStyle mDrawTextureType;
    private bool mNeedDownload;

    public XMObject_Image()
    {
        SetObjType(XMObject.EType.Image);

        mResPath = string.Empty;
        mTexture = null;
        mDrawTextureType = null;
        mNeedDownload = false;
    }

    // function
    virtual public void SetTexturePath(string path)
    {
        mResPath = path;
 
        // The texture loads immediately here. The path is kept even if the load returns null, and
        // in that case Draw skips drawing.
        mTexture =	ObjectLoader.LoadTexture(path);

    }
    virtual public string GetTexturePath() { return mResPath; }
    virtual public void SetDrawTextureStyle(UIDrawTextureStyle texStyle) { mDrawTextureType = texStyle; }

    // IUiControl
    override protected void OnSeeInHostChanged(bool see)
    {
    }
    override protected void Draw(UiRenderState renderState)
    {
        UnityEngine.EventType curEvent_ = renderState.GetCurEvent();
        // Only Repaint events draw; every other event type returns here without drawing.
        if (curEvent_ != UnityEngine.EventType.Repaint)
            return;

        if (mTexture == null) return;

        UIDraw.DrawTexture(GetRect(), mTexture, mDrawTextureType);
    }
    public override void OnBeforeDestroy()
    {
    }
}

using System;
using UnityEngine;

/// <summary>
/// Button that also carries a selected flag and a texture for the selected state.
/// </summary>
[Serializable]
public class UiTabButton:UiButton
{
    public bool mIsSelected;        //! tab has been selected
    public Texture2D mSelectedTexture;  //! tab has been selected texture
    //! SetTextureSelected
    public virtual void SetTextureSelected(Texture2D tex)
    {
        mSelectedTexture = tex;
    }
    //! GetTextureSelecte
    public virtual Texture2D GetTextureSelected()
    {
        return mSelectedTexture;
    }
    //! IsSelected
    public virtual bool IsSelected()
    {
        return mIsSelected;
    }
    //! SetSelected
    public virtual void SetSelected(bool val)
    {
        mIsSelected = val;
    }
}

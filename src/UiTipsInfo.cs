/*
 * Holds one control's tooltip settings: whether tips are on, the text, its colour and a delay. The
 * default constructor sets a black colour and a 0.5 delay. The copy constructor sets the same
 * defaults, then overwrites all four settings from the source.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTipsInfo
{
    public bool _EnableTips;
    public string _Contain;
    public Color _ContainColor;
    public float _Delay;
    private bool dl;

    public UiTipsInfo()
    {
        if (this.dl)
        {
            return;
        }
        this._ContainColor = Color.black;
        this._Delay = 0.5f;
        this.dl = true;
    }

    public UiTipsInfo(UiTipsInfo other)
    {
        if (!this.dl)
        {
            this._ContainColor = Color.black;
            this._Delay = 0.5f;
            this.dl = true;
        }
        // The defaults set just above are always replaced by the source's values.
        this._EnableTips = other._EnableTips;
        this._Contain = other._Contain;
        this._ContainColor = other._ContainColor;
        this._Delay = other._Delay;
    }
    public virtual bool IsEnable()
    {
        return this._EnableTips;
    }
    public virtual string GetContain()
    {
        return this._Contain;
    }
    public virtual Color GetContainColor()
    {
        return this._ContainColor;
    }
}

/*
 * Image element. The body value is stored as the texture path, W and H give the render size, and
 * Align, DrawType and AlphaBlend go into an XMTextureStyle. The style object is created only when
 * one of those style attributes is seen, so GetTextureStyle returns null for a plain image. Base
 * attributes are checked before any of these.
 */
using System;
using UnityEngine;

//-----------------------------------------------------------------------
// WML元数据
//

[Serializable]
public class XMElement_Image : XMElement
{
    //----------属性
    private const string ATTR_IMG_WIDTH = "W";  // W为此贴图渲染宽
    private const string ATTR_IMG_HEIGHT = "H";  // H为此贴图渲染高
    private const string ATTR_IMG_ALIGN = "Align";  // 对齐方式Left,Center,Right,Top,TopCenter,TopRight,Middle,MiddleCenter,MiddleRight,BottomLeft,Bottom,BottomRight
    private const string ATTR_IMG_DRAWTYPE = "DrawType";  // 渲染方式Normal,Fill9,Scale
    private const string ATTR_IMG_ALPHABLEND = "AlphaBlend";  // 是否带透明yes,no,auto

    //----------私有数据
    private int mTexWidth;  // <IMG W=X/>设置渲染宽
    private int mTexHeight;  // <IMG H=X/>设置渲染高
    private string mTexturePath;
    private XMTextureStyle mXMTextureStyle;

    //----------公开方法
    public XMElement_Image()
    {
        SetEleType(EType.Image);
        mTexWidth = 0;
        mTexHeight = 0;
        mTexturePath = string.Empty;
        mXMTextureStyle = null;
    }

    public virtual int GetTextureWidth()
    {
        return mTexWidth;
    }

    public virtual int GetTextureHeight()
    {
        return mTexHeight;
    }

    public virtual string GetTexturePath()
    {
        return mTexturePath;
    }

    public virtual XMTextureStyle GetTextureStyle()
    {
        return mXMTextureStyle;
    }

    public override bool ParseAttr(string name, string val)
    {
        // 带基类元素
        if (base.ParseAttr(name, val))
            return true;

        // W
        // <IMG W="100"/>
        if (name == ATTR_IMG_WIDTH)
        {
            this.mTexWidth = ConvertHelper.StringToInt(val, 0);
            return true;
        }

        // H
        // <IMG H="100"/>
        if (name == ATTR_IMG_HEIGHT)
        {
            this.mTexHeight = ConvertHelper.StringToInt(val, 0);
            return true;
        }

        // Align
        // <IMG Align="left,top"/>
        // <IMG Align="center,center"/>
        if (name == ATTR_IMG_ALIGN)
        {
            if (string.IsNullOrEmpty(val)) return true;
            // Splits into at most two parts. "center,middle" sets both axes; a single word sets
            // only the horizontal one and leaves the vertical alignment as the style holds it;
            // anything after the first comma stays in the second part.
            string[] words = val.Split(new char[] { XMElement.ATTR_VAL_SPLIT }, 2);

            if (words != null)
            {
                if (words.Length > 0)
                {
                    MakeSureCreateTextureStyle();
                    // Left and Top are the defaults given to EnumHelper.StringToEnum for the two
                    // axes.
                    if (mXMTextureStyle != null) mXMTextureStyle.SetAlignHorizontal(EnumHelper.StringToEnum<EUITexAlign_H>(words[0], EUITexAlign_H.Left));
                }

                if (words.Length > 1)
                {
                    MakeSureCreateTextureStyle();
                    if (mXMTextureStyle != null) mXMTextureStyle.SetAlignVertical(EnumHelper.StringToEnum<EUITexAlign_V>(words[1], EUITexAlign_V.Top));
                }
            }

            return true;
        }

        // DrawType
        // <IMG DrawType="Normal"/>
        // <IMG DrawType="Fill9"/>
        // <IMG DrawType="Scale"/>
        if (name == ATTR_IMG_DRAWTYPE)
        {
            // Any value creates the style; EnumHelper picks the draw type, with Normal as its
            // default.
            MakeSureCreateTextureStyle();
            if (mXMTextureStyle != null) mXMTextureStyle.SetDrawType(EnumHelper.StringToEnum<EUITexDrawType>(val, EUITexDrawType.Normal));
        }

        // AlphaBlend
        // <IMG AlphaBlend="yes"/>
        if (name == ATTR_IMG_ALPHABLEND)
        {
            // Only the exact strings "no", "yes" and "auto" take effect, and any other value
            // creates no style. "auto" sets the automatic flag and leaves the plain blend flag
            // untouched.
            if (val == ATTR_VAL_NO)
            {
                MakeSureCreateTextureStyle();
                if (mXMTextureStyle != null) mXMTextureStyle.SetAlphaBlend(false);
            }

            if (val == ATTR_VAL_YES)
            {
                MakeSureCreateTextureStyle();
                if (mXMTextureStyle != null) mXMTextureStyle.SetAlphaBlend(true);
            }

            if (val == ATTR_VAL_AUTO)
            {
                MakeSureCreateTextureStyle();
                if (mXMTextureStyle != null) mXMTextureStyle.SetAutoAlphaBlend(true);
            }
        }

        return false;
    }

    /// <summary>
    /// The element body is taken as the texture path, replacing any earlier value.
    /// </summary>
    public override bool ParseValue(string val)
    {
        this.mTexturePath = val;
        return true;
    }

    //---------私有方法
    private void MakeSureCreateTextureStyle()
    {
        if (mXMTextureStyle == null) mXMTextureStyle = new XMTextureStyle();
    }
}

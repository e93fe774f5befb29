/*
 * Serializable settings objects for drawing UI text and textures. UIDrawTexFontStyle holds a font
 * name, size, style, anchor, color and three optional effects (shadow, edge, underline).
 * ToUIDrawTextStyle turns it into a UIDrawTextStyle, which holds a Font reference and a word-wrap
 * flag instead of a name. UIDrawTextureStyle and UITexAlphaSetting describe how a texture is
 * placed and whether it is alpha blended. The UIText* classes keep their state in public fields
 * and offer copy constructors and CopyFrom; UITextStyle composes shadow, edge and underline and
 * forwards its accessors to them.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UIDrawTexFontStyle
{
    /// <summary>
    /// Starts at size 0 with Color.clear text and every effect off. The three effect objects are
    /// created here because the SetExtend* methods dereference them without a null check, while the
    /// getters tolerate null.
    /// </summary>
    public UIDrawTexFontStyle() {
        mFontSize = 0;
        mFontStyle = FontStyle.Normal;
        mFontName = string.Empty;
        mAlign = TextAnchor.UpperLeft;
        mColor = Color.clear;

        mShadow = new ExtendColor();
        mEdge = new ExtendColor();
        mUnderline = new ExtendColor();
    }

    #region FontSize

    public virtual int GetFontSize() { return mFontSize; }
    public virtual void SetFontSize(int size) { mFontSize = size; }

    #endregion FontSize


    #region FontStyle & Bold

    public virtual FontStyle GetFontStyle() { return mFontStyle; }
    public virtual void SetFontStyle(FontStyle style) { mFontStyle = style; }
    /// <summary>
    /// Only Bold and BoldAndItalic count as bold; Italic alone gives false, just as IsItalic below
    /// accepts only Italic and BoldAndItalic.
    /// </summary>
    public virtual bool IsBold() { return GetFontStyle() == FontStyle.Bold || GetFontStyle() == FontStyle.BoldAndItalic; }

    #endregion FontStyle & Bold


    #region Italic

    public virtual bool IsItalic() { return GetFontStyle() == FontStyle.Italic || GetFontStyle() == FontStyle.BoldAndItalic; }

    #endregion Italic


    #region SetFontName

    public virtual string GetFontName() { return mFontName; }
    public virtual void SetFontName(string fontName) { mFontName = fontName; }

    #endregion SetFontName


    #region SetTextAlign

    public virtual TextAnchor GetTextAlign() { return mAlign; }
    public virtual void SetTextAlign(TextAnchor align) { mAlign = align; }

    #endregion SetTextAlign


    #region SetTextColor

    public virtual Color GetColor() { return mColor; }
    public virtual void SetColor(Color color) { mColor = color; }

    #endregion SetTextColor

    #region Shadow

    public virtual bool IsExtendShadow()
    {
        // A missing effect object reads as off instead of throwing.
        return mShadow != null && mShadow.IsUse();
    }

    public virtual Color GetExtendShadowColor()
    {
        // Black is returned only when the object is missing; a present but never-set shadow
        // returns Color.clear, its constructor default.
        return mShadow == null ? Color.black : mShadow.GetColor();
    }

    /// <summary>
    /// Returns the live object, so SetUse or SetColor called through it changes this style
    /// directly.
    /// </summary>
    public virtual ExtendColor GetExtend_Shadow() { return mShadow; }

    public virtual void SetExtendShadow(bool use, Color color)
    {
        // Writes into the existing object rather than replacing it, so references obtained from
        // GetExtend_Shadow see the new values; mShadow must be non-null here.
        mShadow.SetUse(use);
        mShadow.SetColor(color);
    }


    #endregion Shadow


    #region Edge

    public virtual bool IsExtendEdge()
    {
        return mEdge != null && mEdge.IsUse();
    }

    public virtual Color GetExtendEdgeColor()
    {
        // Same fallback as the shadow: black only when mEdge is missing, otherwise the stored
        // color, which defaults to Color.clear.
        return mEdge == null ? Color.black : mEdge.GetColor();
    }

    public virtual ExtendColor GetExtend_Edge() { return mEdge; }

    public virtual void SetExtendEdge(bool use, Color color)
    {
        mEdge.SetUse(use);
        mEdge.SetColor(color);
    }


    #endregion Edge


    #region Underline

    public virtual bool IsExtendUnderline()
    {
        return mUnderline != null && mUnderline.IsUse();
    }

    public virtual Color GetExtendUnderlineColor()
    {
        return mUnderline == null ? Color.black : mUnderline.GetColor();
    }

    public virtual ExtendColor GetExtend_Underline() { return mUnderline; }

    public virtual void SetExtendUnderline(bool use, Color color)
    {
        mUnderline.SetUse(use);
        mUnderline.SetColor(color);
    }

    // 没有设置下划线颜色时使用文本颜色
    public virtual Color GetUnderlineColor() { return mUnderline.GetColor() != Color.clear ? mUnderline.GetColor() : GetColor(); }

    #endregion Underline


    #region helper

    /// <summary>
    /// True only when modifyStyle turns on an effect that this style has off. Example: this shadow
    /// off and modify shadow on gives true; both on, or only this one on, gives false for that
    /// effect. A null modifyStyle gives false.
    /// </summary>
    public virtual bool IsNeedExtendDrawRect(UIDrawTexFontStyle modifyStyle)
    {
        return modifyStyle != null &&
            ((!IsExtendShadow() && modifyStyle.IsExtendShadow()) ||
            (!IsExtendEdge() && modifyStyle.IsExtendEdge()) ||
            (!IsExtendUnderline() && modifyStyle.IsExtendUnderline()));
    }

    /// <summary>
    /// The font name is not carried over and the font is set to null, so the caller must assign a
    /// Font afterwards. isMultiline becomes the word-wrap flag.
    /// </summary>
    public virtual UIDrawTextStyle ToUIDrawTextStyle(bool isMultiline)
    {
        UIDrawTextStyle uiStyle = new UIDrawTextStyle();
        uiStyle.SetFontSize(GetFontSize());
        uiStyle.SetFontStyle(GetFontStyle());
        uiStyle.SetFont(null);
        uiStyle.SetTextAlign(GetTextAlign());
        uiStyle.SetColor(GetColor());
        // Effect colors go through the GetExtend*Color getters, so a missing effect object arrives
        // as black and switched off.
        uiStyle.SetExtendShadow(IsExtendShadow(), GetExtendShadowColor());
        uiStyle.SetExtendEdge(IsExtendEdge(), GetExtendEdgeColor());
        // The raw underline color is passed, not GetUnderlineColor's fallback. A clear underline
        // therefore stays clear and is resolved later by UIDrawTextStyle.GetUnderlineColor against
        // the same text color.
        uiStyle.SetExtendUnderline(IsExtendUnderline(), GetExtendUnderlineColor());
        uiStyle.SetWordWrap(isMultiline);

        return uiStyle;
    }

    #endregion helper


    /// <summary>
    /// An on/off flag paired with a color, defaulting to off and Color.clear. For the underline,
    /// clear means "not set".
    /// </summary>
    [Serializable]
    public class ExtendColor
    {
        public ExtendColor() {
            mUse = false;
            mColor = Color.clear;
        }

        public virtual bool IsUse() { return mUse; }
        public virtual void SetUse(bool use) { mUse = use; }
        public virtual Color GetColor() { return mColor; }
        public virtual void SetColor(Color color) { mColor = color; }

        private bool mUse;
        private Color mColor;
    }


    private int mFontSize;
    private FontStyle mFontStyle;
    /// <summary>
    /// Kept only for GetFontName; ToUIDrawTextStyle does not read it.
    /// </summary>
    private string mFontName;
    private TextAnchor mAlign;
    private Color mColor;
    private ExtendColor mShadow;
    private ExtendColor mEdge;
    private ExtendColor mUnderline;
}


/// <summary>
/// Has the same shape as UIDrawTexFontStyle but stores a Font object and a word-wrap flag. It has
/// no per-effect color getters; colors are read through GetExtend_*. Its nested ExtendColor is a
/// separate type from UIDrawTexFontStyle.ExtendColor, so the two cannot be swapped.
/// </summary>
[Serializable]
public class UIDrawTextStyle
{

    public UIDrawTextStyle() {
        mFontSize = 0;
        mFontStyle = FontStyle.Normal;
        mFont = null;
        mAlign = TextAnchor.UpperLeft;
        mColor = Color.clear;
        mWordWrap = false;

        mShadow = new ExtendColor();
        mEdge = new ExtendColor();
        mUnderline = new ExtendColor();
    }

    public virtual int GetFontSize() { return mFontSize; }
    public virtual void SetFontSize(int size) { mFontSize = size; }
    public virtual FontStyle GetFontStyle() { return mFontStyle; }
    public virtual void SetFontStyle(FontStyle style) { mFontStyle = style; }
    public virtual Font GetFont() { return mFont; }
    public virtual void SetFont(Font font) { mFont = font; }
    public virtual TextAnchor GetTextAlign() { return mAlign; }
    public virtual void SetTextAlign(TextAnchor align) { mAlign = align; }
    public virtual Color GetColor() { return mColor; }
    public virtual void SetColor(Color color) { mColor = color; }
    public virtual bool IsWordWrap() { return mWordWrap; }
    public virtual void SetWordWrap(bool wordWrap) { mWordWrap = wordWrap; }


    /// <summary>
    /// A null effect object reads as off, like the font-style version.
    /// </summary>
    public virtual bool IsExtendShadow()
    {
        return mShadow != null && mShadow.IsUse();
    }
    public virtual ExtendColor GetExtend_Shadow() { return mShadow; }
    /// <summary>
    /// Mutates the object created in the constructor; mShadow must be non-null.
    /// </summary>
    public virtual void SetExtendShadow(bool use, Color color)
    {
        mShadow.SetUse(use);
        mShadow.SetColor(color);
    }


    public virtual bool IsExtendEdge()
    {
        return mEdge != null && mEdge.IsUse();
    }
    public virtual ExtendColor GetExtend_Edge() { return mEdge; }
    public virtual void SetExtendEdge(bool use, Color color)
    {
        mEdge.SetUse(use);
        mEdge.SetColor(color);
    }


    public virtual bool IsExtendUnderline()
    {
        return mUnderline != null && mUnderline.IsUse();
    }
    public virtual ExtendColor GetExtend_Underline() { return mUnderline; }
    public virtual void SetExtendUnderline(bool use, Color color)
    {
        mUnderline.SetUse(use);
        mUnderline.SetColor(color);
    }
    /// <summary>
    /// Color.clear means no underline color was set. Example: underline clear and text red returns
    /// red; underline blue returns blue.
    /// </summary>
    public virtual Color GetUnderlineColor() { return (mUnderline.GetColor() != Color.clear) ? mUnderline.GetColor() : GetColor(); }


    /// <summary>
    /// Same rule as UIDrawTexFontStyle.IsNeedExtendDrawRect: true only for an effect that
    /// modifyStyle enables and this style lacks.
    /// </summary>
    public virtual bool IsNeedExtendDrawRect(UIDrawTextStyle modifyStyle)
    {
        return modifyStyle != null &&
            ((!IsExtendShadow() && modifyStyle.IsExtendShadow()) ||
            (!IsExtendEdge() && modifyStyle.IsExtendEdge()) ||
            (!IsExtendUnderline() && modifyStyle.IsExtendUnderline()));
    }



    [Serializable]
    public class ExtendColor
    {
        public ExtendColor() {
            mUse = false;
            mColor = Color.clear;
        }

        public virtual bool IsUse() { return mUse; }
        public virtual void SetUse(bool use) { mUse = use; }
        public virtual Color GetColor() { return mColor; }
        public virtual void SetColor(Color color) { mColor = color; }

        private bool mUse;
        private Color mColor;
    }


    private int mFontSize;
    private FontStyle mFontStyle;
    private Font mFont;
    private TextAnchor mAlign;
    private Color mColor;
    private bool mWordWrap;
    private ExtendColor mShadow;
    private ExtendColor mEdge;
    private ExtendColor mUnderline;
}



[Serializable]
public class UIDrawTextureStyle
{
    /// <summary>
    /// The nine-slicing border starts null and is created only by the first non-zero
    /// SetNineSlicingBroder call.
    /// </summary>
    public UIDrawTextureStyle() {
        mDrawType = EUITexDrawType.Normal;
        mAlignVertical = EUITexAlign_V.Top;
        mAlignHorizontal = EUITexAlign_H.Left;
        mAutoAlphaBlend = false;
        mAlphaBlend = false;
        mUseNineSlicing = false;
        mNineSlicingBroder = null;
    }

    public virtual EUITexDrawType GetDrawType() { return mDrawType; }
    public virtual void SetDrawType(EUITexDrawType drawType) { mDrawType = drawType; }
    public virtual EUITexAlign_V GetAlignVertical() { return mAlignVertical; }
    public virtual void SetAlignVertical(EUITexAlign_V align) { mAlignVertical = align; }
    public virtual EUITexAlign_H GetAlignHorizontal() { return mAlignHorizontal; }
    public virtual void SetAlignHorizontal(EUITexAlign_H align) { mAlignHorizontal = align; }
    public virtual bool IsAutoAlphaBlend() { return mAutoAlphaBlend; }
    public virtual void SetAutoAlphaBlend(bool auto) { mAutoAlphaBlend = auto; }
    public virtual bool IsAlphaBlend() { return mAlphaBlend; }
    public virtual void SetAlphaBlend(bool alpha) { mAlphaBlend = alpha; }
    public virtual void SetUseNineSlicing(bool use) { mUseNineSlicing = use; }
    public virtual bool IsUseNineSlicing() { return mUseNineSlicing; }
    public virtual RectOffset GetNineSlicingBroder() { return mNineSlicingBroder; }
    /// <summary>
    /// Copies the four values into a RectOffset this style owns, so later changes to receObj do not
    /// leak in. Example: passing (4,4,4,4) creates the border; passing (0,0,0,0) or null afterwards
    /// zeroes it but keeps the object, and if none was ever created it stays null.
    /// GetNineSlicingBroder can therefore return null or an all-zero border.
    /// </summary>
    public virtual void SetNineSlicingBroder(RectOffset receObj)
    {
        if (receObj != null && !IsRectOffetZero(receObj))
        {
            if (null == mNineSlicingBroder) mNineSlicingBroder = new RectOffset(0, 0, 0, 0);
            if (null != mNineSlicingBroder)
            {
                mNineSlicingBroder.left = receObj.left;
                mNineSlicingBroder.top = receObj.top;
                mNineSlicingBroder.right = receObj.right;
                mNineSlicingBroder.bottom = receObj.bottom;
            }
            return;
        }
        // A null or all-zero argument clears the existing border in place instead of dropping the
        // reference.
        if (null != mNineSlicingBroder)
        {
            mNineSlicingBroder.left = 0;
            mNineSlicingBroder.top = 0;
            mNineSlicingBroder.right = 0;
            mNineSlicingBroder.bottom = 0;
        }
    }

    /// <summary>
    /// Expects a non-null argument; the only caller checks for null first.
    /// </summary>
    bool IsRectOffetZero(RectOffset receObj)
    {
        return receObj.left == 0 && receObj.right == 0 && receObj.top == 0 && receObj.bottom == 0;
    }

    private EUITexDrawType mDrawType;
    private EUITexAlign_V mAlignVertical;
    private EUITexAlign_H mAlignHorizontal;
    private bool mAutoAlphaBlend;
    private bool mAlphaBlend;
    private bool mUseNineSlicing;
    private RectOffset mNineSlicingBroder;
}



/// <summary>
/// Decides whether a texture is drawn with alpha blending: either a forced value or the texture's
/// own alpha as reported by UiDefine.TexHasAlpha.
/// </summary>
[Serializable]
public class UITexAlphaSetting
{
    public UITexAlphaSetting() {
        _IsForce = false;
        _AlphaBlend = false;
    }

    /// <summary>
    /// other must be non-null; both fields are plain bools, so the copy is independent.
    /// </summary>
    public UITexAlphaSetting(UITexAlphaSetting other)
    {
        _IsForce = other._IsForce;
        _AlphaBlend = other._AlphaBlend;
    }
    public virtual bool IsForce() { return _IsForce; }
    public virtual bool IsAlphaBlend() { return _AlphaBlend; }

    /// <summary>
    /// A null texture gives false. With _IsForce set, _AlphaBlend wins; otherwise the texture's
    /// alpha decides. Example: not forced and a texture with alpha gives true.
    /// </summary>
    public virtual bool GetAlphaBlend(Texture2D tex)
    {
        return tex == null?false:_IsForce?_AlphaBlend:UiDefine.TexHasAlpha(tex)?true:false;
    }
    public virtual bool GetAlphaBlend(RenderTexture tex)
    {
        return tex == null ? false : _IsForce ? _AlphaBlend : UiDefine.TexHasAlpha(tex) ? true : false;
    }
    /// <summary>
    /// The Unity object bool test also treats destroyed textures as null. The force check comes
    /// before type dispatch, so a forced value applies to any Texture.
    /// </summary>
    public virtual bool GetAlphaBlend(Texture tex)
    {
        if (!tex)
            return false;

        if (_IsForce)
            return _AlphaBlend;

        // Types are compared for equality rather than with is, so only exactly Texture2D or
        // RenderTexture reach TexHasAlpha. Any other texture type gives false unless forced.
        if (UnityRuntimeServices.GetTypeOf(tex) == typeof(Texture2D)) {
            Texture2D tex2D = tex as Texture2D;
            if (tex2D)
                return GetAlphaBlend(tex2D);
        }
        else if (UnityRuntimeServices.GetTypeOf(tex) == typeof(RenderTexture)) {
            RenderTexture renderTex = tex as RenderTexture;
            if (renderTex)
                return GetAlphaBlend(renderTex);
        }

        return false;
    }

    public bool _IsForce;
    public bool _AlphaBlend;
}

/// <summary>
/// The getters are read-only; values change by writing the public fields, which are also what
/// serialization stores.
/// </summary>
[Serializable]
public class UITexDrawType
{
    public UITexDrawType() {
        _DrawType = EUITexDrawType.Normal;
        _TexAlignVertical = EUITexAlign_V.Top;
        _TexAlignHorizontal = EUITexAlign_H.Left;
    }

    /// <summary>
    /// The copy constructor takes enum values, so the copy shares nothing with other, which must be
    /// non-null.
    /// </summary>
    public UITexDrawType(UITexDrawType other)
    {
        _DrawType = other._DrawType;
        _TexAlignVertical = other._TexAlignVertical;
        _TexAlignHorizontal = other._TexAlignHorizontal;
    }
    public virtual EUITexDrawType GetDrawType() { return _DrawType; }
    public virtual EUITexAlign_V GetTexAlignVertical() { return _TexAlignVertical; }
    public virtual EUITexAlign_H GetTexAlignHorizontal() { return _TexAlignHorizontal; }
    public EUITexDrawType _DrawType;
    public EUITexAlign_V _TexAlignVertical;
    public EUITexAlign_H _TexAlignHorizontal;
}

/// <summary>
/// Holds only a text anchor, defaulting to UpperLeft; the copy constructor requires a non-null
/// source.
/// </summary>
[Serializable]
public class UITextAlign
{
    public UITextAlign() {
        _Align = TextAnchor.UpperLeft;
    }

    public UITextAlign(UITextAlign other)
    {
        _Align = other._Align;
    }

    public virtual TextAnchor GetAlign() { return _Align; }
    public virtual void SetAlign(TextAnchor align) { _Align = align; }
    public TextAnchor _Align;
}

[Serializable]
public class UITextUnderline
{
    /// <summary>
    /// The underline defaults to a clear color, unlike shadow and edge, which default to black.
    /// </summary>
    public UITextUnderline() {
        _UseUnderline = false;
        _Color = Color.clear;
    }

    public UITextUnderline(UITextUnderline other)
    {
        _UseUnderline = other._UseUnderline;
        _Color = other._Color;
    }
    public virtual bool IsUseUnderline() { return _UseUnderline; }
    public virtual void SetUseUnderline(bool use) { _UseUnderline = use; }
    public virtual Color GetColor() { return _Color; }
    public virtual void SetColor(Color color) { _Color = color; }
    /// <summary>
    /// Copies into this instance, so existing references to it stay valid; other must be non-null.
    /// </summary>
    public virtual void CopyFrom(UITextUnderline other)
    {
        _UseUnderline = other._UseUnderline;
        _Color = other._Color;
    }

    public bool _UseUnderline;
    public Color _Color;
}

[Serializable]
public class UITextShadow
{
    /// <summary>
    /// Off with a black color by default.
    /// </summary>
    public UITextShadow() {
        _UseShadow = false;
        _Color = Color.black;
    }

    public UITextShadow(UITextShadow other)
    {
        _UseShadow = other._UseShadow;
        _Color = other._Color;
    }
    public virtual bool IsUseShadow() { return _UseShadow; }
    public virtual void SetUseShadow(bool use) { _UseShadow = use; }
    public virtual Color GetColor() { return _Color; }
    public virtual void SetColor(Color color) { _Color = color; }
    public virtual void CopyFrom(UITextShadow other)
    {
        _UseShadow = other._UseShadow;
        _Color = other._Color;
    }


    public bool _UseShadow;
    public Color _Color;
}

[Serializable]
public class UITextEdge
{
    /// <summary>
    /// Off with a black color by default, matching UITextShadow.
    /// </summary>
    public UITextEdge() {
        _UseEdge = false;
        _Color = Color.black;
    }

    public UITextEdge(UITextEdge other)
    {
        _UseEdge = other._UseEdge;
        _Color = other._Color;
    }
    public virtual bool IsUseEdge() {return _UseEdge; }
    public virtual void SetUseEdge(bool use) { _UseEdge = use; }
    public virtual Color GetColor() { return _Color; }
    public virtual void SetColor(Color color) { _Color = color; }
    public virtual void CopyFrom(UITextEdge other)
    {
        _UseEdge = other._UseEdge;
        _Color = other._Color;
    }


    public bool _UseEdge;
    public Color _Color;
}

[Serializable]
public class UITextStyle
{
    /// <summary>
    /// Black text with all three effects off; the sub-objects are created here because every
    /// accessor below forwards to them without a null check.
    /// </summary>
    public UITextStyle() {
        _Color = Color.black;
        _Shadow = new UITextShadow();
        _Edge = new UITextEdge();
        _Underline = new UITextUnderline();
    }

    /// <summary>
    /// Creates new sub-objects rather than sharing other's, so later edits to either style do not
    /// affect the other.
    /// </summary>
    public UITextStyle(UITextStyle other)
    {
        _Color = other._Color;
        _Shadow = new UITextShadow(other._Shadow);
        _Edge = new UITextEdge(other._Edge);
        _Underline = new UITextUnderline(other._Underline);
    }

    /// <summary>
    /// Copies into the existing sub-objects instead of replacing them, so references from _Shadow,
    /// _Edge or _Underline stay bound to this style. Both styles' sub-objects must be non-null.
    /// </summary>
    public virtual void CopyFrom(UITextStyle other)
    {
        _Color = other._Color;

        _Shadow.CopyFrom(other._Shadow);
        _Edge.CopyFrom(other._Edge);
        _Underline.CopyFrom(other._Underline);
    }

    public virtual Color GetColor() { return _Color; }
    public virtual void SetColor(Color color) { _Color = color; }


    #region Shadow
    /// <summary>
    /// Each accessor forwards to the sub-object.
    /// </summary>
    public virtual bool IsUseShadow() { return _Shadow.IsUseShadow(); }
    public virtual void SetUseShadow(bool use) { _Shadow.SetUseShadow(use); }
    public virtual Color GetShadowColor() { return _Shadow.GetColor(); }
    public virtual void SetShadowColor(Color color) { _Shadow.SetColor(color); }
    #endregion Shadow


    #region Edge
    public virtual bool IsUseEdge() { return _Edge.IsUseEdge(); }
    public virtual void SetUseEdge(bool use) { _Edge.SetUseEdge(use); }
    public virtual Color GetEdgeColor() { return _Edge.GetColor(); }
    public virtual void SetEdgeColor(Color color) { _Edge.SetColor(color); }
    #endregion Edge


    #region Underline
    public virtual bool IsUseUnderline() { return _Underline.IsUseUnderline(); }
    public virtual void SetUseUnderline(bool use) { _Underline.SetUseUnderline(use); }
    public virtual Color GetUnderlineColor() { return _Underline.GetColor(); }
    public virtual void SetUnderlineColor(Color color) { _Underline.SetColor(color); }
    #endregion Underline


    public Color _Color;
    public UITextShadow _Shadow;
    public UITextEdge _Edge;
    public UITextUnderline _Underline;
}

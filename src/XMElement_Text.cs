/*
 * Text element. The body becomes the displayed text, and the styling attributes fill an
 * XMTextStyle that is created on the first styling attribute, so GetTextStyle stays null for
 * unstyled text. Each color attribute has two forms: ConvertHelper.StringToColorByte parses the
 * plain name and ConvertHelper.StringToColor parses the F-suffixed name, both with black as the
 * default. Shadow, Edge and Underline each pair an on/off flag with a color, and ParseAttr returns
 * true for every attribute it recognises here.
 */
using System;
using UnityEngine;

[Serializable]
public class XMElement_Text : XMElement
{
    //----------属性
    private const string ATTR_TXT_SIZE = "FontSize";    // FontSize为此文本的字体大小
    private const string ATTR_TXT_STYLE = "FontStyle";   // FontStyle为此文本的字体样式:Normal普通;Bold粗体;Italic斜体;BoldAndItalic粗斜体
    private const string ATTR_TXT_COLOR = "Color";       // Color为此文本的颜色
    private const string ATTR_TXT_COLOR_F = "ColorF";     // ColorF为此文本的颜色,以浮点数分别表示RGB通道
    private const string ATTR_TXT_SHADOW = "Shadow";      // Shadow为此文本的阴影颜色no,R##,R##B##,R##G##B##
    private const string ATTR_TXT_SHADOW_F = "ShadowF";    // ShadowF
    private const string ATTR_TXT_EDGE = "Edge";        // Edge为此文本的边界颜色no,R##,R##B##,R##G##B##
    private const string ATTR_TXT_EDGE_F = "EdgeF";       // EdgeF
    private const string ATTR_TXT_UNDERLINE = "Underline";   // Underline此文本的下划线颜色yes,no,R##,R##B##,R##G##B##
    private const string ATTR_TXT_UNDERLINE_F = "UnderlineF";  // UnderlineF

    //----------私有数据
    private string mText;
    private XMTextStyle mXMTextStyle;
    
    //----------公开方法
    public XMElement_Text()
    {
        SetEleType(EType.Text);
        mText = string.Empty;
        mXMTextStyle = null;
    }

    // 仅给Text接口
    public virtual string GetText()
    {
        return mText;
    }

    /// <summary>
    /// Appends to the current text; a later ParseValue replaces everything appended so far.
    /// </summary>
    public virtual void AddCharacter(char c)
    {
        mText += c;
    }

    // 仅给Text_Style接口
    public virtual XMTextStyle GetTextStyle()
    {
        return mXMTextStyle;
    }

    public override bool ParseAttr(string name, string val)
    {
        // 文本基类
        if (base.ParseAttr(name, val))
            return true;

        // FontSize
        if (name == ATTR_TXT_SIZE)
        {
            MakeSureCreateTextStyle();
            // 0 is the default handed to ConvertHelper when reading the size.
            if (mXMTextStyle != null) mXMTextStyle.SetFontSize(ConvertHelper.StringToInt(val, 0));
            return true;
        }

        // FontStyle
        // <TXT_S FontStyle="Bold">text</TXT_S>
        if (name == ATTR_TXT_STYLE)
        {
            MakeSureCreateTextStyle();
            // The name is looked up as a UnityEngine.FontStyle member such as Bold, with Normal as
            // the default given to the lookup.
            if (mXMTextStyle != null) mXMTextStyle.SetFontStyle(EnumHelper.StringToEnum<FontStyle>(val, FontStyle.Normal));
            return true;
        }

        // Color
        // <TXT_S Color="R255B255">text</TXT_S>
        if (name == ATTR_TXT_COLOR)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null) mXMTextStyle.SetColor(ConvertHelper.StringToColorByte(val, Color.black));
            return true;
        }

        // ColorF
        // <TXT_S ColorF="0.5,0,1.0">text</TXT_S>
        if (name == ATTR_TXT_COLOR_F)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null) mXMTextStyle.SetColor(ConvertHelper.StringToColor(val, Color.black));
            return true;
        }

        // Shadow
        // <TXT_S Shadow="no">text</TXT_S>
        // <TXT_S Shadow="R255B255">text</TXT_S>
        if (name == ATTR_TXT_SHADOW)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // "no" only switches the shadow flag off. Any other value, even an empty one,
                // switches it on and parses the value as a color.
                if (val == ATTR_VAL_NO)
                {
                    mXMTextStyle.SetUseShadow(false);
                }
                else
                {
                    mXMTextStyle.SetUseShadow(true);
                    mXMTextStyle.SetShadow(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
            return true;
        }

        // ShadowF
        // <TXT_S ShadowF="1">text</TXT_S>
        // <TXT_S ShadowF="0.5,0,1.0">text</TXT_S>
        if (name == ATTR_TXT_SHADOW_F)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // Same rule as Shadow, using the float color parser.
                if (val == ATTR_VAL_NO)
                {
                    mXMTextStyle.SetUseShadow(false);
                }
                else
                {
                    mXMTextStyle.SetUseShadow(true);
                    mXMTextStyle.SetShadow(ConvertHelper.StringToColor(val, Color.black));
                }
            }
            return true;
        }

        // Edge
        // <TXT_S Edge="no">text</TXT_S>
        // <TXT_S Edge="R255B255">text</TXT_S>
        if (name == ATTR_TXT_EDGE)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // Edge follows the Shadow rule: "no" disables it, and anything else enables it and
                // sets the color.
                if (val == ATTR_VAL_NO)
                {
                    mXMTextStyle.SetUseEdge(false);
                }
                else
                {
                    mXMTextStyle.SetUseEdge(true);
                    mXMTextStyle.SetEdge(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
            return true;
        }

        // EdgeF
        // <TXT_S EdgeF="1">text</TXT_S>
        // <TXT_S EdgeF="0.5,0,1.0">text</TXT_S>
        if (name == ATTR_TXT_EDGE_F)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                if (val == ATTR_VAL_NO)
                {
                    mXMTextStyle.SetUseEdge(false);
                }
                else
                {
                    mXMTextStyle.SetUseEdge(true);
                    mXMTextStyle.SetEdge(ConvertHelper.StringToColor(val, Color.black));
                }
            }
            return true;
        }

        // Underline
        // <TXT_S Underline="no">text</TXT_S>
        // <TXT_S Underline="yes">text</TXT_S>
        // <TXT_S Underline="R255B255">text</TXT_S>
        if (name == ATTR_TXT_UNDERLINE)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // Underline adds a third case: "yes" turns it on without calling SetUnderline, so
                // the underline color is left as it was.
                if (val == ATTR_VAL_NO)
                {
                    mXMTextStyle.SetUseUnderline(false);
                }
                else if (val == ATTR_VAL_YES)
                {
                    mXMTextStyle.SetUseUnderline(true);
                }
                else
                {
                    mXMTextStyle.SetUseUnderline(true);
                    mXMTextStyle.SetUnderline(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
            return true;
        }

        // UnderlineF
        // <TXT_S UnderlineF="1">text</TXT_S>
        // <TXT_S UnderlineF="0.5,0,1.0">text</TXT_S>
        if (name == ATTR_TXT_UNDERLINE_F)
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // Same three cases as Underline, with the value parsed as float channels.
                if (val == ATTR_VAL_NO)
                {
                    mXMTextStyle.SetUseUnderline(false);
                }
                else if (val == ATTR_VAL_YES)
                {
                    mXMTextStyle.SetUseUnderline(true);
                }
                else
                {
                    mXMTextStyle.SetUseUnderline(true);
                    mXMTextStyle.SetUnderline(ConvertHelper.StringToColor(val, Color.black));
                }
            }
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// The body replaces the whole text.
    /// </summary>
    public override bool ParseValue(string val)
    {
        this.mText = val;
        return true;
    }

    //---------私有方法
    private void MakeSureCreateTextStyle()
    {
        if (mXMTextStyle == null) mXMTextStyle = new XMTextStyle();
    }
}

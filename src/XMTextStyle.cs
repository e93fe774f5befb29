/*
 * Holds a text style whose seven attributes (size, font style, font, color, shadow, edge,
 * underline) are each either null or an attribute holder. ToUIDrawTextStyle and
 * ToUIDrawTexFontStyle copy the attributes that are set into a drawing object. The three-argument
 * GetUIDraw* methods start from that copy and then fill each attribute that is still unset from
 * the first fallback style that has it. The shorter overloads pass null for the fallbacks they
 * lack. Setters create holders lazily, so whether a field is null decides whether this style
 * overrides the attribute or inherits it.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class XMTextStyle
{
	/// <summary>
	/// Null means not set by this style. In the GetUIDraw* methods such a field is taken from the
	/// fallback styles instead.
	/// </summary>
	public XMSFontSize			mXMSFontSize;		// 文字尺寸定义
	public XMSFontStyle			mXMSFontStyle;		// 字体样式定义
	public XMSFont				mXMSFont;			// 字体定义
	public XMSColor				mXMSColor;			// 颜色定义
	public XMSTextShadow		mXMSTextShadow;		// 阴影定义
	public XMSTextEdge			mXMSTextEdge;		// 描边定义
	public XMTextUnderline		mXMSTextUnderline;	// 下划线定义
	
	
	public XMTextStyle()
	{
		mXMSFontSize = null;
		mXMSFontStyle = null;
		mXMSFont = null;
		mXMSColor = null;
		mXMSTextShadow = null;
		mXMSTextEdge = null;
		mXMSTextUnderline = null;
	}
	
	// 判断定义是否为空
	public static bool IsNullOrEmpty( XMTextStyle style )
	{
		// Treats a null reference as empty, so callers can test an optional style without checking
		// for null first.
		if (RuntimeServices.EqualityOperator(style, null))
		{
			return true;
		}
		return style.IsEmpty();
	}

	// 判断自身数据是否为空
	public virtual bool IsEmpty()
	{
		// Checks only whether holders exist, not what they contain. A style whose only change was
		// SetUseShadow(false) still counts as non-empty.
		if ((RuntimeServices.EqualityOperator(mXMSFontSize, null) && RuntimeServices.EqualityOperator(mXMSFontStyle, null)) && RuntimeServices.EqualityOperator(mXMSFont, null)
		&& RuntimeServices.EqualityOperator(mXMSColor, null) && RuntimeServices.EqualityOperator(mXMSTextShadow, null) && RuntimeServices.EqualityOperator(mXMSTextEdge, null)
		&& RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			return true;
		}
		return false;
	}

	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTextStyle GetUIDrawTextStyle( XMTextStyle defaultStyle )
	{
		// Forwards with null for the missing fallbacks. The three-argument version skips null
		// styles.
		return this.GetUIDrawTextStyle(defaultStyle, null, null);
	}

	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTextStyle GetUIDrawTextStyle( XMTextStyle style1, XMTextStyle style2 )
	{
		return this.GetUIDrawTextStyle(style1, style2, null);
	}
		
	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTextStyle GetUIDrawTextStyle( XMTextStyle style1, XMTextStyle style2, XMTextStyle style3 )
	{
		// Starts from this style's own attributes. The blocks below only handle fields that are
		// null here, so a value set on this object is never replaced by a fallback.
		UIDrawTextStyle s = this.ToUIDrawTextStyle();
		// Each attribute is resolved on its own, with style1 first, then style2, then style3. For
		// example, if this has no size, style1 is null, style2 has 20 and style3 has 14, the
		// result is 20. If no style has a size, the value a new UIDrawTextStyle holds is kept.
		if (RuntimeServices.EqualityOperator(mXMSFontSize, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSFontSize, null) == false)
			{	
				s.SetFontSize(style1.mXMSFontSize.GetSize());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSFontSize, null) == false)
			{
				s.SetFontSize(style2.mXMSFontSize.GetSize());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSFontSize, null) == false)
			{
				s.SetFontSize(style3.mXMSFontSize.GetSize());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSFontStyle, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSFontStyle, null) == false)
			{
				s.SetFontStyle(style1.mXMSFontStyle.GetStyle());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSFontStyle, null) == false)
			{
				s.SetFontStyle(style2.mXMSFontStyle.GetStyle());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSFontStyle, null) == false)
			{
				s.SetFontStyle(style3.mXMSFontStyle.GetStyle());
			}
		}
		// This path reads GetFont from the holder, while the UIDrawTexFontStyle path below reads
		// GetFontName from the same holder.
		if (RuntimeServices.EqualityOperator(mXMSFont, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSFont, null) == false)
			{
				s.SetFont(style1.mXMSFont.GetFont());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSFont, null) == false)
			{
				s.SetFont(style2.mXMSFont.GetFont());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSFont, null) == false)
			{
				s.SetFont(style3.mXMSFont.GetFont());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSColor, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSColor, null) == false)
			{
				s.SetColor(style1.mXMSColor.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSColor, null) == false)
			{
				s.SetColor(style2.mXMSColor.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSColor, null) == false)
			{
				s.SetColor(style3.mXMSColor.GetColor());
			}
		}
		// The choice depends on whether a holder exists, not on its flag. A style1 shadow with its
		// flag off therefore wins over a style2 shadow with its flag on, and the result draws no
		// shadow.
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTextShadow, null) == false)
			{
				s.SetExtendShadow(style1.mXMSTextShadow.IsUse(), style1.mXMSTextShadow.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTextShadow, null) == false)
			{
				s.SetExtendShadow(style2.mXMSTextShadow.IsUse(), style2.mXMSTextShadow.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTextShadow, null) == false)
			{
				s.SetExtendShadow(style3.mXMSTextShadow.IsUse(), style3.mXMSTextShadow.GetColor());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTextEdge, null) == false)
			{
				s.SetExtendEdge(style1.mXMSTextEdge.IsUse(), style1.mXMSTextEdge.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTextEdge, null) == false)
			{
				s.SetExtendEdge(style2.mXMSTextEdge.IsUse(), style2.mXMSTextEdge.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTextEdge, null) == false)
			{
				s.SetExtendEdge(style3.mXMSTextEdge.IsUse(), style3.mXMSTextEdge.GetColor());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTextUnderline, null) == false)
			{
				s.SetExtendUnderline(style1.mXMSTextUnderline.IsUse(), style1.mXMSTextUnderline.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTextUnderline, null) == false)
			{
				s.SetExtendUnderline(style2.mXMSTextUnderline.IsUse(), style2.mXMSTextUnderline.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTextUnderline, null) == false)
			{
				s.SetExtendUnderline(style3.mXMSTextUnderline.IsUse(), style3.mXMSTextUnderline.GetColor());
			}
		}
		return s;
	}
		
	// 转换为UI绘制需要使用到的数据
	public virtual UIDrawTextStyle ToUIDrawTextStyle()
	{
		// Creates a new object on each call and copies only the attributes that are set. Anything
		// unset keeps the default of UIDrawTextStyle.
		UIDrawTextStyle s = new UIDrawTextStyle();
		if (RuntimeServices.EqualityOperator(mXMSFontSize, null) == false)
		{
			s.SetFontSize(mXMSFontSize.GetSize());
		}
		if (RuntimeServices.EqualityOperator(mXMSFontStyle, null) == false)
		{
			s.SetFontStyle(mXMSFontStyle.GetStyle());
		}	
		if (RuntimeServices.EqualityOperator(mXMSFont, null) == false)
		{
			s.SetFont(mXMSFont.GetFont());
		}
		if (RuntimeServices.EqualityOperator(mXMSColor, null) == false)
		{
			s.SetColor(mXMSColor.GetColor());
		}
		// The flag and the color are passed together in one SetExtendShadow call. The edge and
		// underline calls below work the same way.
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null) == false)
		{
			s.SetExtendShadow(mXMSTextShadow.IsUse(), mXMSTextShadow.GetColor());
		}	
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null) == false)
		{
			s.SetExtendEdge(mXMSTextEdge.IsUse(), mXMSTextEdge.GetColor());
		}		
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null) == false)
		{
			s.SetExtendUnderline(mXMSTextUnderline.IsUse(), mXMSTextUnderline.GetColor());
		}
		return s;
	}
	
	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTexFontStyle GetUIDrawTexFontStyle( XMTextStyle defaultStyle )
	{
		return this.GetUIDrawTexFontStyle(defaultStyle, null, null);
	}
		
	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTexFontStyle GetUIDrawTexFontStyle( XMTextStyle style1, XMTextStyle style2 )
	{
		return this.GetUIDrawTexFontStyle(style1, style2, null);
	}
		
	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTexFontStyle GetUIDrawTexFontStyle( XMTextStyle style1, XMTextStyle style2, XMTextStyle style3 )
	{
		// Uses the same per-attribute precedence as GetUIDrawTextStyle: this style first, then
		// style1, style2 and style3. It differs only in the target type and in passing the font by
		// name.
		UIDrawTexFontStyle s = this.ToUIDrawTexFontStyle();
		if (RuntimeServices.EqualityOperator(mXMSFontSize, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSFontSize, null) == false)
			{	
				s.SetFontSize(style1.mXMSFontSize.GetSize());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSFontSize, null) == false)
			{
				s.SetFontSize(style2.mXMSFontSize.GetSize());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSFontSize, null) == false)
			{
				s.SetFontSize(style3.mXMSFontSize.GetSize());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSFontStyle, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSFontStyle, null) == false)
			{
				s.SetFontStyle(style1.mXMSFontStyle.GetStyle());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSFontStyle, null) == false)
			{
				s.SetFontStyle(style2.mXMSFontStyle.GetStyle());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSFontStyle, null) == false)
			{
				s.SetFontStyle(style3.mXMSFontStyle.GetStyle());
			}
		}
		// Copies the font name rather than the font object, matching ToUIDrawTexFontStyle.
		if (RuntimeServices.EqualityOperator(mXMSFont, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSFont, null) == false)
			{
				s.SetFontName(style1.mXMSFont.GetFontName());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSFont, null) == false)
			{
				s.SetFontName(style2.mXMSFont.GetFontName());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSFont, null) == false)
			{
				s.SetFontName(style3.mXMSFont.GetFontName());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSColor, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSColor, null) == false)
			{
				s.SetColor(style1.mXMSColor.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSColor, null) == false)
			{
				s.SetColor(style2.mXMSColor.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSColor, null) == false)
			{
				s.SetColor(style3.mXMSColor.GetColor());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTextShadow, null) == false)
			{
				s.SetExtendShadow(style1.mXMSTextShadow.IsUse(), style1.mXMSTextShadow.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTextShadow, null) == false)
			{
				s.SetExtendShadow(style2.mXMSTextShadow.IsUse(), style2.mXMSTextShadow.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTextShadow, null) == false)
			{
				s.SetExtendShadow(style3.mXMSTextShadow.IsUse(), style3.mXMSTextShadow.GetColor());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTextEdge, null) == false)
			{
				s.SetExtendEdge(style1.mXMSTextEdge.IsUse(), style1.mXMSTextEdge.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTextEdge, null) == false)
			{
				s.SetExtendEdge(style2.mXMSTextEdge.IsUse(), style2.mXMSTextEdge.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTextEdge, null) == false)
			{
				s.SetExtendEdge(style3.mXMSTextEdge.IsUse(), style3.mXMSTextEdge.GetColor());
			}
		}
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTextUnderline, null) == false)
			{
				s.SetExtendUnderline(style1.mXMSTextUnderline.IsUse(), style1.mXMSTextUnderline.GetColor());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTextUnderline, null) == false)
			{
				s.SetExtendUnderline(style2.mXMSTextUnderline.IsUse(), style2.mXMSTextUnderline.GetColor());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTextUnderline, null) == false)
			{
				s.SetExtendUnderline(style3.mXMSTextUnderline.IsUse(), style3.mXMSTextUnderline.GetColor());
			}
		}
		return s;
	}
		
	// 转换为UI绘制需要使用到的数据
	public virtual UIDrawTexFontStyle ToUIDrawTexFontStyle()
	{
		// Mirrors ToUIDrawTextStyle for the texture-font drawing type, including passing the font
		// by name.
		UIDrawTexFontStyle s = new UIDrawTexFontStyle();
		if (RuntimeServices.EqualityOperator(mXMSFontSize, null) == false)
		{
			s.SetFontSize(mXMSFontSize.GetSize());
		}
		if (RuntimeServices.EqualityOperator(mXMSFontStyle, null) == false)
		{
			s.SetFontStyle(mXMSFontStyle.GetStyle());
		}
		if (RuntimeServices.EqualityOperator(mXMSFont, null) == false)
		{
			s.SetFontName(mXMSFont.GetFontName());
		}
		if (RuntimeServices.EqualityOperator(mXMSColor, null) == false)
		{
			s.SetColor(mXMSColor.GetColor());
		}
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null) == false)
		{
			s.SetExtendShadow(mXMSTextShadow.IsUse(), mXMSTextShadow.GetColor());
		}
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null) == false)
		{
			s.SetExtendEdge(mXMSTextEdge.IsUse(), mXMSTextEdge.GetColor());
		}		
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null) == false)
		{
			s.SetExtendUnderline(mXMSTextUnderline.IsUse(), mXMSTextUnderline.GetColor());
		}
		return s;
	}

	/// <summary>
	/// Any setter call marks its attribute as set, even when the value equals a default. From then
	/// on that attribute stops inheriting from fallback styles.
	/// </summary>
	public virtual void SetFontSize( int size )
	{
		if (RuntimeServices.EqualityOperator(mXMSFontSize, null))
		{
			this.mXMSFontSize = new XMSFontSize();
		}
		this.mXMSFontSize.SetSize(size);
	}
	
	public virtual void SetFontStyle( FontStyle style )
	{
		if (RuntimeServices.EqualityOperator(mXMSFontStyle, null))
		{
			this.mXMSFontStyle = new XMSFontStyle();
		}
		this.mXMSFontStyle.SetStyle(style);
	}
	
	/// <summary>
	/// SetFont and SetFontName share the mXMSFont holder, and either one creates it.
	/// GetUIDrawTextStyle reads the font object and GetUIDrawTexFontStyle reads the name, so the
	/// one that is used depends on which conversion runs.
	/// </summary>
	public virtual void SetFont( Font font )
	{
		if (RuntimeServices.EqualityOperator(mXMSFont, null))
		{
			this.mXMSFont = new XMSFont();
		}
		this.mXMSFont.SetFont(font);
	}
	
	public virtual void SetFontName( String fontName )
	{
		if (RuntimeServices.EqualityOperator(mXMSFont, null))
		{
			this.mXMSFont = new XMSFont();
		}
		this.mXMSFont.SetFontName(fontName);
	}
	
	public virtual void SetColor( Color col)
	{
		if (RuntimeServices.EqualityOperator(mXMSColor, null))
		{
			this.mXMSColor = new XMSColor();
		}
		this.mXMSColor.SetColor(col);
	}
	
	/// <summary>
	/// SetUseShadow and SetShadow fill the same holder. Setting only one leaves the other at the
	/// holder's default, and that default is still copied in the conversions.
	/// </summary>
	public virtual void SetUseShadow( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			this.mXMSTextShadow = new XMSTextShadow();
		}
		this.mXMSTextShadow.SetUse(use);
	}
	
	public virtual void SetShadow( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			this.mXMSTextShadow = new XMSTextShadow();
		}
		this.mXMSTextShadow.SetColor(col);
	}
	
	public virtual void SetUseEdge( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			this.mXMSTextEdge = new XMSTextEdge();
		}
		this.mXMSTextEdge.SetUse(use);
	}
	
	public virtual void SetEdge( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			this.mXMSTextEdge = new XMSTextEdge();
		}
		this.mXMSTextEdge.SetColor(col);
	}
	
	/// <summary>
	/// The underline holder is XMTextUnderline and is filled the same way as shadow and edge.
	/// </summary>
	public virtual void SetUseUnderline( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			this.mXMSTextUnderline = new XMTextUnderline();
		}
		this.mXMSTextUnderline.SetUse(use);
	}
	
	public virtual void SetUnderline( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			this.mXMSTextUnderline = new XMTextUnderline();
		}
		this.mXMSTextUnderline.SetColor(col);
	}

}

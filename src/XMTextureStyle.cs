/*
 * Defines one small holder per texture drawing attribute (draw type, vertical and horizontal
 * alignment, alpha blending), each with a fixed default. It also defines XMTextureStyle, which
 * groups these holders as nullable fields. ToUIDrawTextureStyle copies the holders that are set
 * into a UIDrawTextureStyle. GetUIDrawTextureStyle also fills the unset ones from up to three
 * fallback styles, in order. Setters create holders lazily, so a null field means the attribute is
 * inherited.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

// 绘制类型
[Serializable]
public class XMSTexDrawType : XMStyleAttrBase
{
	/// <summary>
	/// Starts as Normal, the same value that XMSBeTextureStyle.GetDrawType returns when no holder
	/// exists.
	/// </summary>
	private EUITexDrawType		mDrawType;	// 绘制类型
	
	public XMSTexDrawType()
	{
		mDrawType = EUITexDrawType.Normal;
	}
	
	public virtual EUITexDrawType GetStyle()
	{
		return mDrawType;
	}
	
	public virtual void SetStyle( EUITexDrawType style )
	{
		mDrawType = style;	
	}
}

// 垂直对齐
[Serializable]
public class XMSTexAlign_V : XMStyleAttrBase
{
	/// <summary>
	/// Defaults to Top, and the horizontal holder below defaults to Left.
	/// </summary>
	private EUITexAlign_V		mTexAlignVertical;	// 垂直对齐
	
	public XMSTexAlign_V()
	{
		mTexAlignVertical = EUITexAlign_V.Top;
	}
	
	public virtual EUITexAlign_V GetAlign()
	{
		return mTexAlignVertical;
	}
	
	public virtual void SetAlign( EUITexAlign_V align )
	{
		mTexAlignVertical = align;	
	}
}

// 水平对齐
[Serializable]
public class XMSTexAlign_H : XMStyleAttrBase
{
	private EUITexAlign_H		mTexAlignHorizontal;	// 水平对齐
	
	public XMSTexAlign_H()
	{
		mTexAlignHorizontal = EUITexAlign_H.Left;
	}
	
	public virtual EUITexAlign_H GetAlign()
	{
		return mTexAlignHorizontal;
	}
	
	public virtual void SetAlign( EUITexAlign_H align )
	{
		mTexAlignHorizontal = align;	
	}
}

// 混色类型
// 自动：贴片背景带有Alpha通道则开启混色，没有则关闭
[Serializable]
public class XMSTexAlphaBlend : XMStyleAttrBase
{
	/// <summary>
	/// Starts with auto detection on and manual blending off. Both flags are always copied together
	/// by XMTextureStyle.
	/// </summary>
	private bool			mAutoAlphaBlend;		// 是否自动检测混色
	private	bool			mAlphaBlend;			// 混色状态
	
	public XMSTexAlphaBlend()
	{
		mAutoAlphaBlend = true;
		mAlphaBlend = false;
	}
	
	public virtual bool IsAutoAlphaBlend()
	{
		return mAutoAlphaBlend;	
	}
	
	public virtual void SetAutoAlphaBlend( bool alpha )
	{
		mAutoAlphaBlend = alpha;	
	}
	
	public virtual bool IsAlphaBlend()
	{
		return mAlphaBlend;	
	}
	
	public virtual void SetAlphaBlend( bool alpha )
	{
		mAlphaBlend = alpha;	
	}
}

// 贴图风格定义
[Serializable]
public class XMTextureStyle
{
	/// <summary>
	/// Null means not set here. The value then comes from a fallback style or from the defaults of
	/// UIDrawTextureStyle.
	/// </summary>
	public XMSTexDrawType 		mXMSTexDrawType;	// 绘制类型
	public XMSTexAlign_V		mXMSTexAlign_V;		// 垂直对齐
	public XMSTexAlign_H		mXMSTexAlign_H;		// 水平对齐
	public XMSTexAlphaBlend		mXMSAlphaBlend;		// 混色
	
	public XMTextureStyle()
	{
		mXMSTexDrawType = null;
		mXMSTexAlign_V = null;
		mXMSTexAlign_H = null;
		mXMSAlphaBlend = null;
	}

	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTextureStyle GetUIDrawTextureStyle( XMTextureStyle defaultStyle )
	{
		return this.GetUIDrawTextureStyle(defaultStyle, null, null);
	}
		
	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTextureStyle GetUIDrawTextureStyle( XMTextureStyle style1, XMTextureStyle style2 )
	{
		return this.GetUIDrawTextureStyle(style1, style2, null);
	}
		
	// 获得一份UI绘制需要使用到的数据
	public virtual UIDrawTextureStyle GetUIDrawTextureStyle( XMTextureStyle style1, XMTextureStyle style2, XMTextureStyle style3 )
	{
		// Own attributes are applied first, and only the null ones are filled from style1, style2
		// and style3, in that order. For example, with no draw type here, style1 lacking one and
		// style2 holding Normal, Normal is used even if style3 has another value.
		UIDrawTextureStyle s = this.ToUIDrawTextureStyle();
		if (RuntimeServices.EqualityOperator(mXMSTexDrawType, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTexDrawType, null) == false)
			{	
				s.SetDrawType(style1.mXMSTexDrawType.GetStyle());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTexDrawType, null) == false)
			{
				s.SetDrawType(style2.mXMSTexDrawType.GetStyle());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTexDrawType, null) == false)
			{
				s.SetDrawType(style3.mXMSTexDrawType.GetStyle());
			}
		}
		
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_V, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTexAlign_V, null) == false)
			{
				s.SetAlignVertical(style1.mXMSTexAlign_V.GetAlign());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTexAlign_V, null) == false)
			{
				s.SetAlignVertical(style2.mXMSTexAlign_V.GetAlign());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTexAlign_V, null) == false)
			{
				s.SetAlignVertical(style3.mXMSTexAlign_V.GetAlign());
			}
		}
		
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_H, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSTexAlign_H, null) == false)
			{
				s.SetAlignHorizontal(style1.mXMSTexAlign_H.GetAlign());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSTexAlign_H, null) == false)
			{
				s.SetAlignHorizontal(style2.mXMSTexAlign_H.GetAlign());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSTexAlign_H, null) == false)
			{
				s.SetAlignHorizontal(style3.mXMSTexAlign_H.GetAlign());
			}
		}
		
		// One holder supplies both flags, so the fallback style that wins supplies auto and manual
		// blending together, never one flag from each style.
		if (RuntimeServices.EqualityOperator(mXMSAlphaBlend, null))
		{
			if (style1 != null && RuntimeServices.EqualityOperator(style1.mXMSAlphaBlend, null) == false)
			{	
				s.SetAutoAlphaBlend(style1.mXMSAlphaBlend.IsAutoAlphaBlend());
				s.SetAlphaBlend(style1.mXMSAlphaBlend.IsAlphaBlend());
			}
			else if (style2 != null && RuntimeServices.EqualityOperator(style2.mXMSAlphaBlend, null) == false)
			{
				s.SetAutoAlphaBlend(style2.mXMSAlphaBlend.IsAutoAlphaBlend());
				s.SetAlphaBlend(style2.mXMSAlphaBlend.IsAlphaBlend());
			}
			else if (style3 != null && RuntimeServices.EqualityOperator(style3.mXMSAlphaBlend, null) == false)
			{
				s.SetAutoAlphaBlend(style3.mXMSAlphaBlend.IsAutoAlphaBlend());
				s.SetAlphaBlend(style3.mXMSAlphaBlend.IsAlphaBlend());
			}
		}
		return s;	
	}
	
	// 转换为UIDrawTextureStyle
	public virtual UIDrawTextureStyle ToUIDrawTextureStyle()
	{
		// Creates a new object and copies only the holders that exist. Unset attributes keep the
		// defaults of UIDrawTextureStyle.
		UIDrawTextureStyle		s = new UIDrawTextureStyle();
		if (RuntimeServices.EqualityOperator(mXMSTexDrawType, null) == false)
		{	
			s.SetDrawType(mXMSTexDrawType.GetStyle());
		}

		if (RuntimeServices.EqualityOperator(mXMSTexAlign_V, null) == false)
		{	
			s.SetAlignVertical(mXMSTexAlign_V.GetAlign());
		}

		if (RuntimeServices.EqualityOperator(mXMSTexAlign_H, null) == false)
		{	
			s.SetAlignHorizontal(mXMSTexAlign_H.GetAlign());
		}
		
		if (RuntimeServices.EqualityOperator(mXMSAlphaBlend, null) == false)
		{	
			s.SetAutoAlphaBlend(mXMSAlphaBlend.IsAutoAlphaBlend());
			s.SetAlphaBlend(mXMSAlphaBlend.IsAlphaBlend());
		}
		
		return s;
	}
	
	public virtual void SetDrawType( EUITexDrawType drawType )
	{
		if (RuntimeServices.EqualityOperator(mXMSTexDrawType, null))
		{
			this.mXMSTexDrawType = new XMSTexDrawType();
		}
		mXMSTexDrawType.SetStyle(drawType);
	}
	
	public virtual void SetAlignVertical( EUITexAlign_V align )
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_V, null))
		{
			this.mXMSTexAlign_V = new XMSTexAlign_V();
		}
		mXMSTexAlign_V.SetAlign(align);
	}
	
	public virtual void SetAlignHorizontal( EUITexAlign_H align )
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_H, null))
		{
			this.mXMSTexAlign_H = new XMSTexAlign_H();
		}
		mXMSTexAlign_H.SetAlign(align);
	}
	
	/// <summary>
	/// When this call creates the holder, auto detection stays at its default of true. A later
	/// SetAutoAlphaBlend(false) is needed for the manual flag alone to decide.
	/// </summary>
	public virtual void SetAlphaBlend( bool alpha )
	{
		if (RuntimeServices.EqualityOperator(mXMSAlphaBlend, null))
		{
			this.mXMSAlphaBlend = new XMSTexAlphaBlend();
		}	
		mXMSAlphaBlend.SetAlphaBlend(alpha);
	}
	
	public virtual void SetAutoAlphaBlend( bool auto )
	{
		if (RuntimeServices.EqualityOperator(mXMSAlphaBlend, null))
		{
			this.mXMSAlphaBlend = new XMSTexAlphaBlend();
		}
		mXMSAlphaBlend.SetAutoAlphaBlend(auto);
	}
}

/*
 * Holds the per-state style overrides for text buttons and texture buttons: a position or scale
 * transform plus text or texture attributes that are each either unset (null) or set. Setters
 * create each attribute holder the first time it is written, so a field left null means the state
 * does not override that attribute. Getters return a fixed default when a holder is missing, and
 * the matching Be* method reports whether the attribute was set at all. ToXMTextStyle and
 * ToXMTextureStyle copy only the set attributes into a fresh XMTextStyle or XMTextureStyle. The
 * transform is not copied by either conversion.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

// 按钮 变换
[Serializable]
public class XMSBeTransform : XMStyleAttrBase
{
	/// <summary>
	/// Chooses how the delta values below are meant to be applied. The deltas are stored whatever
	/// the type is, including None.
	/// </summary>
	[Serializable]
	public enum EType
	{
		None,	// 无
		Move,	// 位移
		Scale,  // 缩放
	}
	
	private EType		mType;
	private int			mHorizontalDelta;	// 水平位移
	private int			mVerticalDelta;		// 垂是位移
	
	/// <summary>
	/// A new transform is None with both deltas 0, so it has no effect until it is configured.
	/// </summary>
	public XMSBeTransform()
	{
		mType = EType.None;
		mHorizontalDelta = 0;
		mVerticalDelta = 0;		
	}
	
	/// <summary>
	/// Setters store the value as given, with no range check, so negative deltas are kept.
	/// </summary>
	public virtual void SetTrfmType( EType type )
	{
		mType = type;	
	}
	
	public virtual EType GetTrfmType()
	{
		return mType;	
	}
	
	public virtual void SetHorizontalDelta( int val )
	{
		mHorizontalDelta = val;	
	}
	
	public virtual int GetHorizontalDelta()
	{
		return mHorizontalDelta;	
	}
	
	public virtual void SetVerticalDelta( int val )
	{
		mVerticalDelta = val;	
	}
	
	public virtual int GetVerticalDelta()
	{
		return mVerticalDelta;	
	}
}

// 按钮 字体定义
[Serializable]
public class XMSBeTextStyle : XMStyleAttrBase
{
	/// <summary>
	/// Each field stays null until its setter is first called. Null is how the class marks an
	/// attribute as not overridden.
	/// </summary>
	public XMSColor			mXMSColor;			// 颜色定义
	public XMSTextShadow	mXMSTextShadow;		// 阴影定义
	public XMSTextEdge		mXMSTextEdge;		// 描边定义
	public XMTextUnderline	mXMSTextUnderline;	// 下划线定义
	
	public XMSBeTextStyle()
	{
		mXMSColor = null;
		mXMSTextShadow = null;
		mXMSTextEdge = null;
		mXMSTextUnderline = null;
	}
	
	/// <summary>
	/// Creates the color holder on first use, so after this call BeColor returns true.
	/// </summary>
	public virtual void SetColor( Color color )
	{
		if (RuntimeServices.EqualityOperator(mXMSColor, null))
		{
			this.mXMSColor = new XMSColor();
		}
		this.mXMSColor.SetColor(color);	
	}
	
	/// <summary>
	/// Returns Color.clear when no color was set. Because a color can also be set to clear, callers
	/// check BeColor to tell the two cases apart.
	/// </summary>
	public virtual Color GetColor()
	{
		if (RuntimeServices.EqualityOperator(mXMSColor, null))
		{
			return Color.clear;	
		}
		return mXMSColor.GetColor();	
	}
	
	public virtual bool BeColor()
	{
		if (RuntimeServices.EqualityOperator(mXMSColor, null))
		{
			return false;	
		}
		return true;
	}	
	
	/// <summary>
	/// SetUseShadow and SetShadow write into the same holder, and either one creates it. After only
	/// SetShadow, BeShadow is true and IsUseShadow returns whatever a new XMSTextShadow reports by
	/// default.
	/// </summary>
	public virtual void SetUseShadow( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			this.mXMSTextShadow = new XMSTextShadow();
		}
		this.mXMSTextShadow.SetUse(use);
	}
	
	/// <summary>
	/// Returns false when no shadow holder exists, the same answer as a holder whose flag is off.
	/// </summary>
	public virtual bool IsUseShadow()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			return false;
		}
		return mXMSTextShadow.IsUse();
	}
	
	public virtual void SetShadow( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			this.mXMSTextShadow = new XMSTextShadow();
		}
		this.mXMSTextShadow.SetColor(col);
	}
	
	public virtual Color GetShadow()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			return Color.clear;
		}
		return mXMSTextShadow.GetColor();
	}
	
	/// <summary>
	/// Reports only whether the holder exists. It is true even when the shadow flag is false.
	/// </summary>
	public virtual bool BeShadow()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextShadow, null))
		{
			return false;	
		}
		return true;
	}
	
	/// <summary>
	/// The edge methods follow the same lazy-holder pattern as the shadow methods above, with their
	/// own separate holder.
	/// </summary>
	public virtual void SetUseEdge( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			this.mXMSTextEdge = new XMSTextEdge();
		}
		this.mXMSTextEdge.SetUse(use);
	}
	
	public virtual bool IsUseEdge()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			return false;
		}
		return mXMSTextEdge.IsUse();
	}
	
	public virtual void SetEdge( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			this.mXMSTextEdge = new XMSTextEdge();
		}
		this.mXMSTextEdge.SetColor(col);
	}
	
	public virtual Color GetEdge()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			return Color.clear;
		}
		return mXMSTextEdge.GetColor();
	}
	
	public virtual bool BeEdge()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextEdge, null))
		{
			return false;	
		}
		return true;
	}	
	
	/// <summary>
	/// The underline holder is of type XMTextUnderline, and it is handled the same way as shadow
	/// and edge.
	/// </summary>
	public virtual void SetUseUnderline( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			this.mXMSTextUnderline = new XMTextUnderline();
		}
		this.mXMSTextUnderline.SetUse(use);
	}
	
	public virtual bool IsUseUnderline()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			return false;
		}
		return mXMSTextUnderline.IsUse();
	}
	
	public virtual void SetUnderline( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			this.mXMSTextUnderline = new XMTextUnderline();
		}
		this.mXMSTextUnderline.SetColor(col);
	}
	
	public virtual Color GetUnderline()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			return Color.clear;
		}
		return mXMSTextUnderline.GetColor();
	}
	
	public virtual bool BeUnderline()
	{
		if (RuntimeServices.EqualityOperator(mXMSTextUnderline, null))
		{
			return false;	
		}
		return true;
	}	
}

// 字体按钮模式定义
[Serializable]
public class XMTextBtnModStyle
{
	/// <summary>
	/// Both stay null until a SetBe* method touches them, so an unconfigured state has neither a
	/// transform nor a text override.
	/// </summary>
	public XMSBeTransform 		mXMSBeTransform;	// 变换
	public XMSBeTextStyle		mXMSBeTextStyle;	// 模式字体定义
	
	public XMTextBtnModStyle()
	{
		mXMSBeTransform = null;
		mXMSBeTextStyle = null;
	}
	
	/// <summary>
	/// Overwrites the type and both deltas on every call. For example, SetBeTransform(Move, 2, -3)
	/// after a Scale setting leaves Move, 2, -3.
	/// </summary>
	public virtual void SetBeTransform( XMSBeTransform.EType type, int valH, int valV )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTransform, null))
		{
			this.mXMSBeTransform = new XMSBeTransform();
		}
		mXMSBeTransform.SetTrfmType(type);
		mXMSBeTransform.SetHorizontalDelta(valH);
		mXMSBeTransform.SetVerticalDelta(valV);
	}
	
	/// <summary>
	/// Each SetBe* method creates mXMSBeTextStyle if needed and then forwards to the matching
	/// setter. The first call of any of them therefore makes the text style non-null.
	/// </summary>
	public virtual void SetBeColor( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetColor(col);
	}
	
	public virtual void SetBeUseShadow( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetUseShadow(use);
	}
	
	public virtual void SetBeShadow( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetShadow(col);
	}
	
	public virtual void SetBeUseEdge( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetUseEdge(use);
	}
	
	public virtual void SetBeEdge( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetEdge(col);
	}
	
	public virtual void SetBeUseUnderline( bool use )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetUseUnderline(use);
	}
	
	public virtual void SetBeUnderline( Color col )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null))
		{
			this.mXMSBeTextStyle = new XMSBeTextStyle();
		}
		this.mXMSBeTextStyle.SetUnderline(col);
	}
	
	
	// 按钮点击后 字体状态变化 使用的初始化设置
	public virtual XMTextStyle ToXMTextStyle()
	{
		// Builds a new XMTextStyle on each call, so callers do not share it with this object.
		// Attributes that were never set stay null in the result, which GetUIDrawTextStyle later
		// fills from fallback styles.
		XMTextStyle 	ts = new XMTextStyle();
		if (RuntimeServices.EqualityOperator(mXMSBeTextStyle, null) == false)
		{
			if (mXMSBeTextStyle.BeColor())
			{
				ts.SetColor(mXMSBeTextStyle.GetColor());
			}
			
			// The use flag and the color are copied together whenever the shadow holder exists.
			// For example, after only SetBeShadow(red), the result gets red plus the holder's
			// default use flag.
			if (mXMSBeTextStyle.BeShadow())
			{
				ts.SetUseShadow(mXMSBeTextStyle.IsUseShadow());
				ts.SetShadow(mXMSBeTextStyle.GetShadow());
			}
			
			if (mXMSBeTextStyle.BeEdge())
			{
				ts.SetUseEdge(mXMSBeTextStyle.IsUseEdge());
				ts.SetEdge(mXMSBeTextStyle.GetEdge());
			}
			
			if (mXMSBeTextStyle.BeUnderline())
			{
				ts.SetUseUnderline(mXMSBeTextStyle.IsUseUnderline());
				ts.SetUnderline(mXMSBeTextStyle.GetUnderline());
			}
		}
		return ts;
	}
}


//  ==========  XMTextureBtn  ==========

// 按钮 贴图状态定义
[Serializable]
public class XMSBeTextureStyle : XMStyleAttrBase
{
	/// <summary>
	/// These fields are null until the matching setter runs, so a null field means the button state
	/// leaves that attribute alone.
	/// </summary>
	public XMSTexDrawType 		mXMSTexDrawType;	// 绘制类型
	public XMSTexAlign_V			mXMSTexAlign_V;		// 垂直对齐
	public XMSTexAlign_H			mXMSTexAlign_H;		// 水平对齐
	
	public XMSBeTextureStyle()
	{
		mXMSTexDrawType = null;
		mXMSTexAlign_V = null;
		mXMSTexAlign_H = null;
	}
	
	/// <summary>
	/// Creates the draw-type holder on first use, so after this call BeDrawType returns true.
	/// </summary>
	public virtual void SetDrawType( EUITexDrawType drawType )
	{
		if (RuntimeServices.EqualityOperator(mXMSTexDrawType, null))
		{
			this.mXMSTexDrawType = new XMSTexDrawType();
		}
		mXMSTexDrawType.SetStyle(drawType);
	}
	
	/// <summary>
	/// The fallback values Normal, Top and Left match the constructor defaults of the holder
	/// classes. An explicit Normal and an unset value therefore read the same, and only the Be*
	/// methods can tell them apart.
	/// </summary>
	public virtual EUITexDrawType GetDrawType()
	{
		if (RuntimeServices.EqualityOperator(mXMSTexDrawType, null))
		{
			return EUITexDrawType.Normal;	
		}
		return mXMSTexDrawType.GetStyle();	
	}
	
	public virtual bool BeDrawType()
	{
		if (RuntimeServices.EqualityOperator(mXMSTexDrawType, null))
		{
			return false;	
		}
		return true;
	}
	
	public virtual void SetAlignVertical( EUITexAlign_V align )
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_V, null))
		{
			this.mXMSTexAlign_V = new XMSTexAlign_V();
		}
		mXMSTexAlign_V.SetAlign(align);
	}
	
	public virtual EUITexAlign_V GetAlignVertical()
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_V, null))
		{
			return EUITexAlign_V.Top;	
		}
		return mXMSTexAlign_V.GetAlign();	
	}
	
	public virtual bool BeAlignVertical()
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_V, null))
		{
			return false;	
		}
		return true;
	}
	
	public virtual void SetAlignHorizontal( EUITexAlign_H align )
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_H, null))
		{
			this.mXMSTexAlign_H = new XMSTexAlign_H();
		}
		mXMSTexAlign_H.SetAlign(align);
	}
	
	public virtual EUITexAlign_H GetAlignHorizontal()
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_H, null))
		{
			return EUITexAlign_H.Left;	
		}
		return mXMSTexAlign_H.GetAlign();	
	}
	
	public virtual bool BeAlignHorizontal()
	{
		if (RuntimeServices.EqualityOperator(mXMSTexAlign_H, null))
		{
			return false;	
		}
		return true;
	}	
}

// 贴图按钮模式定义
[Serializable]
public class XMTextureBtnModStyle
{
	/// <summary>
	/// Null until set, as in the text variant. The transform is never read by ToXMTextureStyle.
	/// </summary>
	public XMSBeTransform 		mXMSBeTransform;	// 变换
	public XMSBeTextureStyle		mXMSBeTextureStyle;		// 贴图定义
	
	public XMTextureBtnModStyle()
	{
		mXMSBeTransform = null;
		mXMSBeTextureStyle = null;
	}
	
	/// <summary>
	/// Behaves exactly like the text-button version: it creates the transform if needed and
	/// overwrites all three values.
	/// </summary>
	public virtual void SetBeTransform( XMSBeTransform.EType type, int valH, int valV )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTransform, null))
		{
			this.mXMSBeTransform = new XMSBeTransform();
		}
		mXMSBeTransform.SetTrfmType(type);
		mXMSBeTransform.SetHorizontalDelta(valH);
		mXMSBeTransform.SetVerticalDelta(valV);
	}
	
	/// <summary>
	/// Each SetBe* method creates mXMSBeTextureStyle on first use and forwards one attribute to it.
	/// </summary>
	public virtual void SetBeDrawType( EUITexDrawType drawType )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextureStyle, null))
		{
			this.mXMSBeTextureStyle = new XMSBeTextureStyle();
		}
		mXMSBeTextureStyle.SetDrawType(drawType);
	}
	
	public virtual void SetBeAlignVertical( EUITexAlign_V align )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextureStyle, null))
		{
			this.mXMSBeTextureStyle = new XMSBeTextureStyle();
		}
		mXMSBeTextureStyle.SetAlignVertical(align);
	}
	
	public virtual void SetBeAlignHorizontal( EUITexAlign_H align )
	{
		if (RuntimeServices.EqualityOperator(mXMSBeTextureStyle, null))
		{
			this.mXMSBeTextureStyle = new XMSBeTextureStyle();
		}
		mXMSBeTextureStyle.SetAlignHorizontal(align);
	}
	
	
	// 按钮点击后 贴图状态变化 使用的初始化设置
	public virtual XMTextureStyle ToXMTextureStyle()
	{
		// Only draw type and the two alignments can be copied. The result's alpha-blend holder
		// stays null, so blending is always left to the fallback styles or to the defaults of
		// UIDrawTextureStyle.
		XMTextureStyle 	ts = new XMTextureStyle();
		if (RuntimeServices.EqualityOperator(mXMSBeTextureStyle, null) == false)
		{
			if (mXMSBeTextureStyle.BeDrawType())
			{
				ts.SetDrawType(mXMSBeTextureStyle.GetDrawType());
			}
			
			if (mXMSBeTextureStyle.BeAlignVertical())
			{
				ts.SetAlignVertical(mXMSBeTextureStyle.GetAlignVertical());
			}
			
			if (mXMSBeTextureStyle.BeAlignHorizontal())
			{
				ts.SetAlignHorizontal(mXMSBeTextureStyle.GetAlignHorizontal());
			}
		}
		return ts;
	}
}

/*
 * Small mutable holders for text style attributes, all deriving from the empty XMStyleAttrBase.
 * They cover font size, font style, font name with its Font, a colour, and shadow, edge and
 * underline settings that each pair an on/off flag with a colour. Each starts from a neutral
 * value: 0, Normal, an empty name with no Font, a transparent colour, or disabled. Setters store
 * any value without checks, and nothing here applies these values to drawing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class XMStyleAttrBase
{

}

[System.Serializable]
public class XMSFontSize : XMStyleAttrBase
{
    //Data
	private int mFontSize;

	//method
	public XMSFontSize()
	{
		// Starts at 0; SetSize stores any value, including zero or a negative size.
		this.mFontSize = 0;
	}

	//Interface
	public virtual int GetSize()
	{
		return this.mFontSize;
	}

	public virtual void SetSize(int size)
	{
		this.mFontSize = size;
	}

}


[System.Serializable]
public class XMSFontStyle : XMStyleAttrBase
{
    //Data
	private FontStyle mFontStyle;

	//method
	public XMSFontStyle()
	{
		this.mFontStyle = FontStyle.Normal;
	}

	//Interface
	public virtual FontStyle GetStyle()
	{
		return this.mFontStyle;
	}

	public virtual void SetStyle(FontStyle fontStyle)
	{
		this.mFontStyle = fontStyle;
	}

}


[System.Serializable]
public class XMSFont : XMStyleAttrBase
{
    //Data
	private string mFontName;
	/// <summary>
	/// The name and the Font object are stored separately; setting one does not update the other.
	/// </summary>
	private Font mFont;

	//method
	public XMSFont()
	{
		this.mFontName = string.Empty;
		this.mFont = null;
	}

	//Interface
	public virtual string GetFontName()
	{
		return this.mFontName;
	}

	public virtual void SetFontName(string fontName)
	{
		this.mFontName = fontName;
	}

	public virtual Font GetFont()
	{
		return this.mFont;
	}

	public virtual void SetFont(Font font)
	{
		this.mFont = font;
	}

}


[System.Serializable]
public class XMSColor : XMStyleAttrBase
{
    //Data
	private Color mColor;

	//method
	public XMSColor()
	{
		// Color.clear has all four components at zero, so a colour left unset is fully
		// transparent.
		this.mColor = Color.clear;
	}

	//Interface
	public virtual Color GetColor()
	{
		return this.mColor;
	}

	public virtual void SetColor(Color color)
	{
		this.mColor = color;
	}

}


[System.Serializable]
public class XMSTextShadow : XMStyleAttrBase
{
    //Data
	private bool mUse;
	/// <summary>
	/// The colour is kept apart from the flag, so switching the shadow off and on again keeps its
	/// colour.
	/// </summary>
	private Color mColor;
	
	//method
	public XMSTextShadow()
	{
		this.mUse = false;
		this.mColor = Color.clear;
	}

	//Interface
	public virtual bool IsUse()
	{
		return this.mUse;
	}

	public virtual void SetUse(bool use)
	{
		this.mUse = use;
	}

	public virtual Color GetColor()
	{
		return this.mColor;
	}

	public virtual void SetColor(Color color)
	{
		this.mColor = color;
	}

}


[System.Serializable]
public class XMSTextEdge : XMStyleAttrBase
{
    //Data
	private bool mUse;
	/// <summary>
	/// Same flag-and-colour pairing as the shadow; the colour survives while the edge is switched
	/// off.
	/// </summary>
	private Color mColor;

	//method
	public XMSTextEdge()
	{
		this.mUse = false;
		this.mColor = Color.clear;
	}

	//Interface
	public virtual bool IsUse()
	{
		return this.mUse;
	}

	public virtual void SetUse(bool use)
	{
		this.mUse = use;
	}

	public virtual Color GetColor()
	{
		return this.mColor;
	}

	public virtual void SetColor(Color color)
	{
		this.mColor = color;
	}

}


[System.Serializable]
public class XMTextUnderline : XMStyleAttrBase
{
    //Data
	private bool mUse;
	/// <summary>
	/// The underline colour also starts transparent, so enabling it without setting a colour gives
	/// a transparent line colour.
	/// </summary>
	private Color mColor;

	//method
	public XMTextUnderline()
	{
		this.mUse = false;
		this.mColor = Color.clear;
	}

	//Interface
	public virtual bool IsUse()
	{
		return this.mUse;
	}

	public virtual void SetUse(bool use)
	{
		this.mUse = use;
	}

	public virtual Color GetColor()
	{
		return this.mColor;
	}

	public virtual void SetColor(Color color)
	{
		this.mColor = color;
	}

}

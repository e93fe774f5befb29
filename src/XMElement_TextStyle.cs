/*
 * Holds a single text style parsed from the attributes of a TXTS element. ParseAttr defers to the
 * base XMElement first. It then matches each known attribute name, creates the XMTextStyle on
 * first use and writes one setting into it. GetTextStyle hands that style out afterwards.
 */
using System;
using UnityEngine;

[Serializable]
public class XMElement_TextStyle : XMElement
{
	// for Attr
	[NonSerialized]
	const  string  ATTR_TXT_SIZE		= "FontSize";
	[NonSerialized]
	const  string  ATTR_TXT_STYLE		= "FontStyle";
	[NonSerialized]
	const  string  ATTR_TXT_COLOR		= "Color";
	[NonSerialized]
	const  string  ATTR_TXT_COLOR_F		= "ColorF";
	[NonSerialized]
	const  string  ATTR_TXT_SHADOW		= "Shadow";
	[NonSerialized]
	const  string  ATTR_TXT_SHADOW_F	= "ShadowF";
	[NonSerialized]
	const  string  ATTR_TXT_EDGE		= "Edge";
	[NonSerialized]
	const  string  ATTR_TXT_EDGE_F		= "EdgeF";
	[NonSerialized]
	const  string  ATTR_TXT_UNDERLINE	= "Underline";
	[NonSerialized]
	const  string  ATTR_TXT_UNDERLINE_F	= "UnderlineF";
		
	/// <summary>
	/// Stays null until a recognised style attribute is parsed, so GetTextStyle returns null for an
	/// element that had no style attributes.
	/// </summary>
	private XMTextStyle	mXMTextStyle;

	// XMElement
	public XMElement_TextStyle()
	{
		SetEleType( XMElement.EType.TextStyle );

	    mXMTextStyle = null;
	}

	// function
	virtual public XMTextStyle GetTextStyle()							{ return mXMTextStyle; }
	// XMElement
	public override bool ParseAttr( string name, string val )
	{
		// Base attributes win: if XMElement accepts the name, none of these branches run. Plain
		// names read colours with StringToColorByte and F names with StringToColor, and both fall
		// back to black. Size falls back to 0 and style to FontStyle.Normal. For Shadow and Edge,
		// ATTR_VAL_NO disables the effect and any other value enables it with the parsed colour.
		// Underline also takes ATTR_VAL_YES, which enables it and keeps the current colour.
		if( base.ParseAttr( name, val ) )
		{}
		else if( name == ATTR_TXT_SIZE )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) mXMTextStyle.SetFontSize( ConvertHelper.StringToInt( val, 0 ) ); }
		else if( name == ATTR_TXT_STYLE )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) mXMTextStyle.SetFontStyle( EnumHelper.StringToEnum<FontStyle>( val, FontStyle.Normal ) ); }
		else if( name == ATTR_TXT_COLOR )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) mXMTextStyle.SetColor( ConvertHelper.StringToColorByte( val, Color.black ) ); }
		else if( name == ATTR_TXT_COLOR_F )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) mXMTextStyle.SetColor( ConvertHelper.StringToColor( val, Color.black ) ); }
		else if( name == ATTR_TXT_SHADOW )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle.SetUseShadow( false ); else { mXMTextStyle.SetUseShadow( true ); mXMTextStyle.SetShadow( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXT_SHADOW_F )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle.SetUseShadow( false ); else { mXMTextStyle.SetUseShadow( true ); mXMTextStyle.SetShadow( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXT_EDGE )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle.SetUseEdge( false ); else { mXMTextStyle.SetUseEdge( true ); mXMTextStyle.SetEdge( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXT_EDGE_F )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle.SetUseEdge( false ); else { mXMTextStyle.SetUseEdge( true ); mXMTextStyle.SetEdge( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXT_UNDERLINE )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle.SetUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextStyle.SetUseUnderline( true ); else { mXMTextStyle.SetUseUnderline( true ); mXMTextStyle.SetUnderline( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXT_UNDERLINE_F )
		{ MakeSureCreateTextStyle(); if( mXMTextStyle != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle.SetUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextStyle.SetUseUnderline( true ); else { mXMTextStyle.SetUseUnderline( true ); mXMTextStyle.SetUnderline( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else
			return( false );
		// Returns true for base-handled and recognised names; unknown names return false before
		// this line. Later attributes overwrite earlier ones, so Color followed by ColorF keeps
		// the ColorF colour.
		return( true );
	}
	
	// inner function
	void MakeSureCreateTextStyle()
	{ if( mXMTextStyle == null ) mXMTextStyle = new XMTextStyle(); }
}

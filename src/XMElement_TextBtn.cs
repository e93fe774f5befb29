/*
 * Parses the markup for a text button into its text, a tips string and three styles: a full text
 * style for the normal state and modifier styles for the hover and pressed states. ParseAttr first
 * lets the base XMElement claim the attribute. Otherwise it matches the name against the constants
 * below, creates the style for that state on first use through the MakeSure helpers, and writes
 * one setting into it. ParseValue stores the button text. The getters then expose the styles, and
 * the hover and press getters can convert a modifier into an XMTextStyle on request.
 */
using System;
using UnityEngine;

[Serializable]
public class XMElement_TextBtn : XMElement
{
	// for Attr
	[NonSerialized]
	const  string  ATTR_TXTBTN_SIZE			                = "FontSize";
	[NonSerialized]
	const  string  ATTR_TXTBTN_STYLE		                = "FontStyle";
	[NonSerialized]
	const  string  ATTR_TXTBTN_COLOR		                = "Color";
	/// <summary>
	/// Each F-suffixed name carries the same setting as its plain partner, but its colour is read
	/// with StringToColor instead of StringToColorByte.
	/// </summary>
	[NonSerialized]
	const  string  ATTR_TXTBTN_COLOR_F		                = "ColorF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_SHADOW		                = "Shadow";
	[NonSerialized]
	const  string  ATTR_TXTBTN_SHADOW_F		                = "ShadowF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_EDGE			                = "Edge";
	[NonSerialized]
	const  string  ATTR_TXTBTN_EDGE_F		                = "EdgeF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_UNDERLINE	                = "Underline";
	[NonSerialized]
	const  string  ATTR_TXTBTN_UNDERLINE_F	                = "UnderlineF";
	/// <summary>
	/// Names with the H_ prefix feed the hover modifier and names with the P_ prefix feed the press
	/// modifier. Names without a prefix feed the normal style.
	/// </summary>
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_TRANSFORM              = "H_Trfm";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_COLOR		            = "H_Color";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_COLOR_F	            = "H_ColorF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_SHADOW		            = "H_Shadow";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_SHADOW_F	            = "H_ShadowF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_EDGE			        = "H_Edge";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_EDGE_F		            = "H_EdgeF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_UNDERLINE	            = "H_Underline";
	[NonSerialized]
	const  string  ATTR_TXTBTN_HOVER_UNDERLINE_F            = "H_UnderlineF";
	/// <summary>
	/// A transform value needs three parts separated by ATTR_VAL_SPLIT: a transform kind followed
	/// by two integers.
	/// </summary>
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_TRANSFORM              = "P_Trfm";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_COLOR		            = "P_Color";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_COLOR_F	            = "P_ColorF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_SHADOW		     	    = "P_Shadow";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_SHADOW_F	            = "P_ShadowF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_EDGE			        = "P_Edge";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_EDGE_F		            = "P_EdgeF";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_UNDERLINE	            = "P_Underline";
	[NonSerialized]
	const  string  ATTR_TXTBTN_PRESS_UNDERLINE_F            = "P_UnderlineF";
	/// <summary>
	/// The tips text is stored exactly as given, and HasTips is true only when that text is
	/// non-empty.
	/// </summary>
	[NonSerialized]
	const  string  ATTR_TXTBTN_TIPS			                = "Tips";

	/// <summary>
	/// Written only by ParseValue, so it stays empty until the element's value has been parsed.
	/// </summary>
	private string				mText;
	private string				mTipsText;
	/// <summary>
	/// Each of these styles stays null until the first attribute for its state arrives. Callers of
	/// the getters must therefore handle null for a button that set no attribute for that state.
	/// </summary>
	private XMTextStyle			mXMTextStyle_Normal;
	private XMTextBtnModStyle	mXMTextBtnModStyle_Hover;
	/// <summary>
	/// Hover and press hold modifier styles rather than full text styles. GetTextStyle_Hover and
	/// GetTextStyle_Press convert them when asked.
	/// </summary>
	private XMTextBtnModStyle	mXMTextBtnModStyle_Press;

	/// <summary>
	/// The constructor marks the element as TextBtn and leaves every style unset, so only
	/// attributes later passed to ParseAttr create them.
	/// </summary>
	public XMElement_TextBtn()
	{
		SetEleType(XMElement.EType.TextBtn);
		
		mText						= string.Empty;
		mTipsText					= string.Empty;
		mXMTextStyle_Normal			= null;
		mXMTextBtnModStyle_Hover	= null;
		mXMTextBtnModStyle_Press	= null;
	}
	
	// function
	virtual public string			GetText()							{ return mText; }
	virtual public bool				HasTips()							{ return !string.IsNullOrEmpty( mTipsText ); }
	virtual public string			GetTipsText()						{ return mTipsText; }
	/// <summary>
	/// Returns the field itself, so changes made through the result affect this element.
	/// </summary>
	virtual public XMTextStyle		GetTextStyle_Normal()				{ return mXMTextStyle_Normal; }
	virtual public XMTextBtnModStyle GetTextBtnModStyle_Hover()			{ return mXMTextBtnModStyle_Hover; }
	/// <summary>
	/// Converts the hover modifier through ToXMTextStyle on every call. It returns null when no
	/// hover attribute has been parsed.
	/// </summary>
	virtual public XMTextStyle		GetTextStyle_Hover()				{ return( mXMTextBtnModStyle_Hover == null ? null : mXMTextBtnModStyle_Hover.ToXMTextStyle() ); }
	virtual public XMTextBtnModStyle GetTextBtnModStyle_Press()			{ return mXMTextBtnModStyle_Press; }
	/// <summary>
	/// Does the same conversion for the pressed state, with the same null result when no P_
	/// attribute was seen.
	/// </summary>
	virtual public XMTextStyle		GetTextStyle_Press()				{ return( mXMTextBtnModStyle_Press == null ? null : mXMTextBtnModStyle_Press.ToXMTextStyle() ); }

	// XMElement
	public override bool ParseAttr( string name, string val )
	{
		// The base class gets the first chance at every attribute; if it accepts one, no branch
		// here runs and the method returns true. Attributes apply in the order they arrive, so
		// Color followed by ColorF leaves the ColorF colour. For Shadow and Edge in any state,
		// ATTR_VAL_NO turns the effect off, and any other value turns it on and parses a colour
		// that falls back to black. Underline also accepts ATTR_VAL_YES, which turns it on and
		// leaves the existing underline colour alone. Size falls back to 0 and style to
		// FontStyle.Normal.
		if( base.ParseAttr( name, val ) )
		{}
		///////////////////////////////////////
		// Normal
		else if( name == ATTR_TXTBTN_SIZE )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) mXMTextStyle_Normal.SetFontSize( ConvertHelper.StringToInt( val, 0 ) ); }
		else if( name == ATTR_TXTBTN_STYLE )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) mXMTextStyle_Normal.SetFontStyle( EnumHelper.StringToEnum<FontStyle>( val, FontStyle.Normal ) ); }
		else if( name == ATTR_TXTBTN_COLOR )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) mXMTextStyle_Normal.SetColor( ConvertHelper.StringToColorByte( val, Color.black ) ); }
		else if( name == ATTR_TXTBTN_COLOR_F )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) mXMTextStyle_Normal.SetColor( ConvertHelper.StringToColor( val, Color.black ) ); }
		else if( name == ATTR_TXTBTN_SHADOW )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle_Normal.SetUseShadow( false ); else { mXMTextStyle_Normal.SetUseShadow( true ); mXMTextStyle_Normal.SetShadow( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_SHADOW_F )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle_Normal.SetUseShadow( false ); else { mXMTextStyle_Normal.SetUseShadow( true ); mXMTextStyle_Normal.SetShadow( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_EDGE )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle_Normal.SetUseEdge( false ); else { mXMTextStyle_Normal.SetUseEdge( true ); mXMTextStyle_Normal.SetEdge( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_EDGE_F )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle_Normal.SetUseEdge( false ); else { mXMTextStyle_Normal.SetUseEdge( true ); mXMTextStyle_Normal.SetEdge( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_UNDERLINE )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle_Normal.SetUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextStyle_Normal.SetUseUnderline( true ); else { mXMTextStyle_Normal.SetUseUnderline( true ); mXMTextStyle_Normal.SetUnderline( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_UNDERLINE_F )
		{ MakeSureCreateTextStyle_Normal(); if( mXMTextStyle_Normal != null ) { if( val == ATTR_VAL_NO ) mXMTextStyle_Normal.SetUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextStyle_Normal.SetUseUnderline( true ); else { mXMTextStyle_Normal.SetUseUnderline( true ); mXMTextStyle_Normal.SetUnderline( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		///////////////////////////////////////
		// Hover
		else if( name == ATTR_TXTBTN_HOVER_TRANSFORM )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { string[] VS = val.Split( new char[]{ ATTR_VAL_SPLIT }, 3 ); if( VS != null && VS.Length == 3 ) mXMTextBtnModStyle_Hover.SetBeTransform( EnumHelper.StringToEnum<XMSBeTransform.EType>( VS[0], XMSBeTransform.EType.Move ), ConvertHelper.StringToInt( VS[1], 0 ), ConvertHelper.StringToInt( VS[2], 0 ) ); } }
		else if( name == ATTR_TXTBTN_HOVER_COLOR )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) mXMTextBtnModStyle_Hover.SetBeColor( ConvertHelper.StringToColorByte( val, Color.black ) ); }
		else if( name == ATTR_TXTBTN_HOVER_COLOR_F )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) mXMTextBtnModStyle_Hover.SetBeColor( ConvertHelper.StringToColor( val, Color.black ) ); }
		else if( name == ATTR_TXTBTN_HOVER_SHADOW )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Hover.SetBeUseShadow( false ); else { mXMTextBtnModStyle_Hover.SetBeUseShadow( true ); mXMTextBtnModStyle_Hover.SetBeShadow( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_HOVER_SHADOW_F )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Hover.SetBeUseShadow( false ); else { mXMTextBtnModStyle_Hover.SetBeUseShadow( true ); mXMTextBtnModStyle_Hover.SetBeShadow( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_HOVER_EDGE )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Hover.SetBeUseEdge( false ); else { mXMTextBtnModStyle_Hover.SetBeUseEdge( true ); mXMTextBtnModStyle_Hover.SetBeEdge( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_HOVER_EDGE_F )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Hover.SetBeUseEdge( false ); else { mXMTextBtnModStyle_Hover.SetBeUseEdge( true ); mXMTextBtnModStyle_Hover.SetBeEdge( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_HOVER_UNDERLINE )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Hover.SetBeUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextBtnModStyle_Hover.SetBeUseUnderline( true ); else { mXMTextBtnModStyle_Hover.SetBeUseUnderline( true ); mXMTextBtnModStyle_Hover.SetBeUnderline( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_HOVER_UNDERLINE_F )
		{ MakeSureCreateTextBtnModStyle_Hover(); if( mXMTextBtnModStyle_Hover != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Hover.SetBeUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextBtnModStyle_Hover.SetBeUseUnderline( true ); else { mXMTextBtnModStyle_Hover.SetBeUseUnderline( true ); mXMTextBtnModStyle_Hover.SetBeUnderline( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		///////////////////////////////////////
		// Press
		else if( name == ATTR_TXTBTN_PRESS_TRANSFORM )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { string[] VS = val.Split( new char[]{ ATTR_VAL_SPLIT }, 3 ); if( VS != null && VS.Length == 3 ) mXMTextBtnModStyle_Press.SetBeTransform( EnumHelper.StringToEnum<XMSBeTransform.EType>( VS[0], XMSBeTransform.EType.Move ), ConvertHelper.StringToInt( VS[1], 0 ), ConvertHelper.StringToInt( VS[2], 0 ) ); } }
		else if( name == ATTR_TXTBTN_PRESS_COLOR )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) mXMTextBtnModStyle_Press.SetBeColor( ConvertHelper.StringToColorByte( val, Color.black ) ); }
		else if( name == ATTR_TXTBTN_PRESS_COLOR_F )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) mXMTextBtnModStyle_Press.SetBeColor( ConvertHelper.StringToColor( val, Color.black ) ); }
		else if( name == ATTR_TXTBTN_PRESS_SHADOW )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Press.SetBeUseShadow( false ); else { mXMTextBtnModStyle_Press.SetBeUseShadow( true ); mXMTextBtnModStyle_Press.SetBeShadow( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_PRESS_SHADOW_F )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Press.SetBeUseShadow( false ); else { mXMTextBtnModStyle_Press.SetBeUseShadow( true ); mXMTextBtnModStyle_Press.SetBeShadow( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_PRESS_EDGE )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Press.SetBeUseEdge( false ); else { mXMTextBtnModStyle_Press.SetBeUseEdge( true ); mXMTextBtnModStyle_Press.SetBeEdge( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_PRESS_EDGE_F )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Press.SetBeUseEdge( false ); else { mXMTextBtnModStyle_Press.SetBeUseEdge( true ); mXMTextBtnModStyle_Press.SetBeEdge( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_PRESS_UNDERLINE )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Press.SetBeUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextBtnModStyle_Press.SetBeUseUnderline( true ); else { mXMTextBtnModStyle_Press.SetBeUseUnderline( true ); mXMTextBtnModStyle_Press.SetBeUnderline( ConvertHelper.StringToColorByte( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_PRESS_UNDERLINE_F )
		{ MakeSureCreateTextBtnModStyle_Press(); if( mXMTextBtnModStyle_Press != null ) { if( val == ATTR_VAL_NO ) mXMTextBtnModStyle_Press.SetBeUseUnderline( false ); else if( val == ATTR_VAL_YES ) mXMTextBtnModStyle_Press.SetBeUseUnderline( true ); else { mXMTextBtnModStyle_Press.SetBeUseUnderline( true ); mXMTextBtnModStyle_Press.SetBeUnderline( ConvertHelper.StringToColor( val, Color.black ) ); } } }
		else if( name == ATTR_TXTBTN_TIPS ) mTipsText = val;
		else
			return( false );
		// This line is reached for base-handled names and for every recognised name, even when the
		// value was not applied. For example, an H_Trfm value that splits into only two parts
		// still creates the hover style and returns true. A transform split keeps at most three
		// parts, so any further separators stay inside the third part. Names matched by neither
		// the base nor this list return false before reaching here.
		return( true );
	}

	/// <summary>
	/// Stores the element's value as the button text. Every string is accepted, including an empty
	/// one.
	/// </summary>
	public override bool ParseValue( string val )
	{ mText = val; return( true ); }

	// inner function
	void MakeSureCreateTextStyle_Normal()
	{ if( mXMTextStyle_Normal == null ) mXMTextStyle_Normal = new XMTextStyle(); }

	/// <summary>
	/// The three MakeSure helpers create their style only while it is null. The first attribute for
	/// a state therefore creates the style, and later attributes for that state add to the same
	/// object instead of replacing it.
	/// </summary>
	void MakeSureCreateTextBtnModStyle_Hover()
	{ if( mXMTextBtnModStyle_Hover == null ) mXMTextBtnModStyle_Hover = new XMTextBtnModStyle(); }

	/// <summary>
	/// Works like the hover helper, but for the pressed-state modifier.
	/// </summary>
	void MakeSureCreateTextBtnModStyle_Press()
	{ if( mXMTextBtnModStyle_Press == null ) mXMTextBtnModStyle_Press = new XMTextBtnModStyle(); }
}

/*
 * Maps tag names from markup to XMElement subclasses. The static constructor fills two parallel
 * arrays, so the name at each index pairs with the type at the same index. CreateXMElement(string)
 * looks the name up through GetTypeFromName and passes the resulting type to the type-based
 * overload, which builds the matching element. Both creation methods are static, so they work
 * without the lazily built instance.
 */
using System;
using UnityEngine;

[Serializable]
public class XMElementFactory
{
	[NonSerialized]
	static XMElementFactory	mInstance_	= null;

	static XMElementFactory()
	{
		// Order matters here: the Nth name must stay aligned with the Nth entry of TAG_TYPE_VALUE,
		// because GetTypeFromName reads both arrays with the same index.
		TAG_TYPE_NAME	= new string[]{ TAG_TEXT, TAG_TEXTSTYLE, TAG_IMAGE, TAG_BR, TAG_TEXTBTN, TAG_IMAGEBTN, TAG_ITEM };
		TAG_TYPE_VALUE	= new XMElement.EType[]{ XMElement.EType.Text, XMElement.EType.TextStyle, XMElement.EType.Image, XMElement.EType.BR, XMElement.EType.TextBtn, XMElement.EType.ImageBtn, XMElement.EType.Item };
	}
		
	// for XMTAG_TYPE
	[NonSerialized]
	protected const  int	TAG_TOTAL_COUNT	= 7;
	[NonSerialized]
	protected const  string	TAG_TEXT		= "TXT";
	[NonSerialized]
	protected const	 string	TAG_TEXTSTYLE	= "TXTS";
	[NonSerialized]
	protected const  string	TAG_IMAGE		= "IMG";
	[NonSerialized]
	protected const  string	TAG_BR			= "BR";
	[NonSerialized]
	protected const	 string	TAG_TEXTBTN		= "TXTBTN";
	[NonSerialized]
	protected const	 string	TAG_IMAGEBTN	= "IMGBTN";
	[NonSerialized]
	protected const	 string	TAG_ITEM		= "ITEM";
		
	// <TAG名字,TAG类型> MAP
	[NonSerialized]
	protected static	 string[]	TAG_TYPE_NAME	= null;
	[NonSerialized]
	protected static	 XMElement.EType[]	TAG_TYPE_VALUE	= null;
		
	// function
	static public XMElementFactory Instance()					
	{
		if( mInstance_ == null )
			mInstance_ = new XMElementFactory();
		return mInstance_;	
	}
	static public void DeleteInstance()
	{
		if( mInstance_ != null )
			mInstance_ = null;
	}
	static public bool IsLoadInstance()							{ return( mInstance_ != null ); }
	static public XMElement CreateXMElement( XMElement.EType type )
	{
		switch (type)
		{
		case XMElement.EType.Text:	
			return( new XMElement_Text() );
		case XMElement.EType.TextStyle:
			return( new XMElement_TextStyle() );
		case XMElement.EType.Image:
			return( new XMElement_Image() );		
		case XMElement.EType.BR:
			return( new XMElement_BR() );
		case XMElement.EType.TextBtn:
			return( new XMElement_TextBtn() );
		// ImageBtn, Item and Unknow reach this branch, so the call logs an error and the method
		// returns null.
		default:
			{
				DebugLog.Error( "Can not create XMElement:" + type );
			}
			break;
		}
		return( null );
	}
	static public XMElement CreateXMElement( string name )
	{
		XMElement.EType type = GetTypeFromName( name );
		return( CreateXMElement( type ) );
	}
	static private XMElement.EType GetTypeFromName( string name )
	{
		for( int i = 0; i < TAG_TYPE_NAME.Length; ++i )
		{
			// The match is exact and case-sensitive, so a name such as "txt" is not in the table
			// and the lookup falls through to Unknow.
			if( string.Compare( TAG_TYPE_NAME[i], name ) == 0 )
				return( TAG_TYPE_VALUE[i] );
		}
		return( XMElement.EType.Unknow );
	}
}

/*
 * Keeps one lazily created shared instance of the factory, and builds XMObject subclasses from an
 * EType value. The static CreateXMObject works without that instance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class XMObjectFactory
{
    static XMObjectFactory mInstance_;

	//method
	public static XMObjectFactory Instance()
	{
		// Creates the instance on first call, so Instance never returns null. After
		// DeleteInstance, the next call builds a fresh one.
		if( XMObjectFactory.mInstance_ == null )
			XMObjectFactory.mInstance_ = new XMObjectFactory();		
        return XMObjectFactory.mInstance_;
	}
    
    public static void DeleteInstance()
	{
        if( XMObjectFactory.mInstance_ != null )
            XMObjectFactory.mInstance_ = null;
	}

    public static Boolean IsLoadInstance()
    {
        return ( XMObjectFactory.mInstance_ != null );
    }

    /// <summary>
    /// Text, Image and TextBtn map to their subclasses. Any other type logs an error and returns
    /// null, so callers must check the result.
    /// </summary>
    public static XMObject CreateXMObject( XMObject.EType type )
    {
        XMObject obj;
        switch( type )
        {
            case XMObject.EType.Text:
                obj = new XMObject_Text();
                break;

            case XMObject.EType.Image:
                obj = new XMObject_Image();
                break;

            case XMObject.EType.TextBtn:
                obj = new XMObject_TextBtn();
                break;

            default:
                DebugLog.Error( "Can not create XMObject:" + type );
                obj = null;
                break;
        }
        return obj;
    }

}

/*
 * Base class for objects drawn as UI controls inside a host. Each object carries a type tag and an
 * XMElement, and subclasses react to visibility changes through OnSeeInHostChanged.
 */
using System;
using UnityEngine;

[Serializable]
public class XMObject : UiControl
{
	[Serializable]
	public enum EType
	{
		Unknow = 0,
		Text,
		Image,
		TextBtn,
		ImageBtn,
		Item
	}

	// 对象类型
	protected EType				mType;
	// 对象归属
	protected IXMObjectHost		mHost;
	protected bool				mSeeInHost;
	// 相关数据
	protected XMElement			mElement;

	public XMObject()
	{
		mType			= EType.Unknow;
		mHost			= null;
		mSeeInHost		= false;
		mElement		= null;
	}

	virtual public EType		GetObjType()						{ return mType; }
	virtual public void			SetHost( IXMObjectHost host )		{ mHost = host; }
	virtual public void			SetElement( XMElement element )		{ mElement = element; }
	virtual public XMElement	GetElement()						{ return mElement; }
	// 可见性处理
	virtual public bool			IsSeeInHost()						{ return mSeeInHost; }
	/// <summary>
	/// OnSeeInHostChanged runs only when the value actually changes. Going from false to true calls
	/// it with true, but setting true a second time does not call it. Since mSeeInHost starts
	/// false, an initial call with false does nothing.
	/// </summary>
	virtual public void			ChangeSeeInHost( bool see )			{ bool seeChanged_ = IsSeeInHost(); mSeeInHost = see; if( seeChanged_ != mSeeInHost ) OnSeeInHostChanged( mSeeInHost ); }

	// inner function
	virtual protected IXMObjectHost	GetHost()							{ return mHost; }
	virtual protected void			SetObjType( EType type )			{ mType = type; }

	virtual protected void		OnSeeInHostChanged( bool see )		{}
}

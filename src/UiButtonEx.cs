/*
 * Text-and-texture button drawn with GUI.Button, so Unity's own hover and press handling decides
 * both its look and its click. Each Draw rebuilds one GUIStyle from the public texture, color and
 * font fields, then reports a click through both the _click flag and an OnButtonExClick message.
 * _click is cleared at the start of every Draw, so IsClick is true only from the pass that saw the
 * click until the next Draw.
 */
using System;
using UnityEngine;

#region UiButtonEx

[System.Serializable]
public class UiButtonEx : UiControl 
{
	[SerializeField]
	public Texture2D _normalTexture;
	[SerializeField]
	public Texture2D _hoverTexture;
	[SerializeField]
	public Texture2D _pressedTexture;
	[SerializeField]
	public Texture2D _disableTexture;
	
	[SerializeField]
	public string _text;
	[SerializeField]
	public	Color		_textNormalColor        = Color.black;
    [SerializeField]
	public	Color		_textHoverColor         = Color.black;
    [SerializeField]
	public	Color		_textActiveColor        = Color.black;
	[SerializeField]
	public 	Font		_TextFont;
	[SerializeField]
	public 	int			_TextFontSize;
	[SerializeField]
	public 	FontStyle	_TextFontStyle          = FontStyle.Normal;
	[SerializeField]
	public	TextAnchor	_TextAlignment          = TextAnchor.MiddleCenter;

	[SerializeField]
	public bool	  		_autoFitSize            =   true;
	
	/// <summary>
	/// Rebuilt from the fields on each Draw, so field edits show on the next pass.
	/// </summary>
	private	GUIStyle	_guiStyle               =   new GUIStyle();
	private bool		_click;
	
    public UiButtonEx()
    {
    }
	
    public UiButtonEx( UiButtonEx other):base(other)
    {
		_normalTexture		=	other._normalTexture;
		_hoverTexture		=	other._hoverTexture;
		_pressedTexture		=	other._pressedTexture;
		_disableTexture		=	other._disableTexture;
		_text				=	other._text;
		_textNormalColor	=	other._textNormalColor;
		_textHoverColor		=	other._textHoverColor;
		_textActiveColor	=	other._textActiveColor;
		_TextFont			=	other._TextFont;
		_TextFontSize		=	other._TextFontSize;
		_TextFontStyle		=	other._TextFontStyle;
		_TextAlignment		=	other._TextAlignment;
		_autoFitSize		=	other._autoFitSize;
		
		// GUIStyle's copy constructor gives the copy its own style object rather than sharing one.
		_guiStyle			=	new GUIStyle( other._guiStyle	);        
    }
	
	public virtual	bool	IsClick()
	{
		return	_click;
	}
	
	public virtual	void	ResetClick()
	{
		_click	=	false;
	}
	
	public virtual void SetText( string text )
	{
		_text =	text;
	}
	
	public virtual	void	SetTextColor( Color	normal, Color hover, Color active )
	{
		_textNormalColor	=	normal;
		_textHoverColor		=	hover;
		_textActiveColor	=	active;
	}
	
	public virtual void SetItemFont( int size, FontStyle style, TextAnchor align )
	{
		_TextFontSize		=	size;
		_TextFontStyle		=	style;
		_TextAlignment		=	align;
	}

	// 设置图片
	public virtual void SetTextureNormal(Texture2D tex)
	{
		_normalTexture = tex;
	}
	public virtual Texture2D GetTextureNormal()
	{
		return _normalTexture;
	}
	public virtual void SetTextureHover(Texture2D tex)
	{
		_hoverTexture = tex;
	}
	public virtual Texture2D GetTextureHover()
	{
		return _hoverTexture;
	}
	public virtual void SetTexturePressed(Texture2D tex)
	{
		_pressedTexture = tex;
	}
	public virtual Texture2D GetTexturePressed()
	{
		return _pressedTexture;
	}
	public virtual void SetTextureDisable(Texture2D tex)
	{
		_disableTexture = tex;
	}
	public virtual Texture2D GetTextureDisable()
	{
		return _disableTexture;
	}
	public virtual void SetAutoFitSize( bool auto )
	{
		_autoFitSize	=	auto;
	}
	
	public override void Init()
	{
		if( _autoFitSize )
		{
			if( _normalTexture	!=	null )
			{
				SetWidth( (float)_normalTexture.width );
				SetHeight( (float)_normalTexture.height );
			}
		}
	}
	
	protected override void Draw( UiRenderState renderState )
	{
		_click	=	false;
        if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.Ignore)
        {
            return;
        }
		
		// Without a normal texture or text, nothing is drawn and no click can happen.
		if ( null == _normalTexture && string.IsNullOrEmpty( _text ) )
		{
			return;
		}
		
		// The rect comes straight from the position and size fields; auto-fit then replaces only
		// its size.
		Rect	rt	=	new Rect( _PosX, _PosY, _Width, _Height );

        if (_autoFitSize)
		{
			if( _normalTexture	!=	null )
			{
				rt.width	=	(float)_normalTexture.width;
				rt.height	=	(float)_normalTexture.height;
			}
		}
		
		if( IsEnable() )
		{
			// In a back-modal pass the hover states reuse the normal texture, so hovering shows no
			// change, while the pressed texture stays.
			if( !renderState.mRenderBackModal )
			{
				_guiStyle.normal.background	=	GetGuiStyleTexture( _normalTexture );
				_guiStyle.onNormal.background	=	GetGuiStyleTexture( _normalTexture );
			
				_guiStyle.hover.background	=	GetGuiStyleTexture( _hoverTexture );
				_guiStyle.onHover.background	=	GetGuiStyleTexture( _hoverTexture );
			
				_guiStyle.active.background	=	GetGuiStyleTexture( _pressedTexture );
				_guiStyle.onActive.background	=	GetGuiStyleTexture( _pressedTexture );
			}
			else
			{
				_guiStyle.normal.background	=	GetGuiStyleTexture( _normalTexture );
				_guiStyle.onNormal.background	=	GetGuiStyleTexture( _normalTexture );
			
				_guiStyle.hover.background	=	GetGuiStyleTexture( _normalTexture );
				_guiStyle.onHover.background	=	GetGuiStyleTexture( _normalTexture );
			
				_guiStyle.active.background	=	GetGuiStyleTexture( _pressedTexture );
				_guiStyle.onActive.background	=	GetGuiStyleTexture( _pressedTexture );
			}
		}
		else
		{
			// Disabled: each style state set here shows the disable texture.
			_guiStyle.normal.background	=	GetGuiStyleTexture( _disableTexture );
			
			_guiStyle.hover.background	=	GetGuiStyleTexture( _disableTexture );
			_guiStyle.onHover.background=	GetGuiStyleTexture( _disableTexture );
			
			_guiStyle.active.background	=	GetGuiStyleTexture( _disableTexture );
			_guiStyle.onActive.background	=	GetGuiStyleTexture( _disableTexture );
		}
		
		
		_guiStyle.font					=	_TextFont;
		
		_guiStyle.normal.textColor		=	_textNormalColor;
			
		_guiStyle.hover.textColor		=	_textHoverColor;
		_guiStyle.onHover.textColor		=	_textHoverColor;
			
		_guiStyle.active.textColor		=	_textActiveColor;
		_guiStyle.onActive.textColor	=	_textActiveColor;
	
		_guiStyle.fontSize				=	_TextFontSize;
		_guiStyle.fontStyle				=	_TextFontStyle;
		_guiStyle.alignment				=	_TextAlignment;
			
		// GUI.Button returns true on the pass where a click is released over the rect; the result
		// is dropped while disabled.
		bool	bRet					=	GUI.Button( rt, _text, _guiStyle );
		_click							=	IsEnable() ?	bRet : false;

		if(	_click	)
		{
			NotifyOnLeftButtonClick();
		}
	}
	
	private Texture2D GetGuiStyleTexture( Texture2D	tex )
	{
		// A null texture falls back to the manager's blank texture for that style state.
		return tex == null ? UiManager.Instance().GetBlankTexture() : tex;
	}
	
    protected virtual void NotifyOnLeftButtonClick()
    {
        try
        {
			// A missing message target is skipped, and handler exceptions are logged.
			if( GetMsg() != null )
            	GetMsg().OnButtonExClick(this, 0);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
}

#endregion

/*
 * Draws a check box through Unity's immediate-mode GUI, rebuilding a private GUIStyle on each
 * handled event from the public texture, colour and font fields. When no normal texture is set,
 * the style falls back to the UiManager skin textures. Draw runs GUI.Toggle over the control rect
 * and can paint a press texture under it while the left button is held. With _useShowRect on, it
 * instead paints the normal or check texture into a sub-rectangle. When a click flips the value,
 * the change is reported to the GetMsg handler.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UiCheckBox : UiControl
{
    public bool _isCheck;
    public string _text;
    public Color _textColor;
    public Font _Font;
    public int _fontSize;
    public FontStyle _fontStyle;
    public Texture2D _normalTexture;
    
    public Texture2D _pressTexture;
    
    public Texture2D _checkTexture;
    
    public bool _useShowRect;
    public Rect _showRect;
    public NineSlicing mNineSlicing;
    public bool _autoFitSize;
    
    /// <summary>
    /// Rebuilt inside Draw on every handled event, so changes to the public fields show on the next
    /// GUI event.
    /// </summary>
    private GUIStyle _guiStyle;
    
	public UiCheckBox()
	{
		_textColor	= Color.black;
		_guiStyle	= new GUIStyle();
		mNineSlicing = new NineSlicing();
	}
	
	public 	UiCheckBox(UiCheckBox other) : base(other)
	{
		_isCheck		= other._isCheck;
		_text			= other._text;
		_textColor		= other._textColor;
		_Font			= other._Font;
		_fontSize		= other._fontSize;
		_fontStyle		= other._fontStyle;
		_normalTexture	= other._normalTexture;
		_checkTexture	= other._checkTexture;
		mNineSlicing = new NineSlicing(other.mNineSlicing);
		
		_guiStyle	= new GUIStyle(other._guiStyle);
	}
	
	public virtual bool IsCheck()
	{
		return _isCheck;
	}
	
	public virtual void SetCheck(bool check)
	{
		_isCheck = check;
	}
	
	protected override void Draw(UiRenderState renderState)
	{
		// Only repaint, mouse and Ignore events get through; layout and key events return before
		// the style is touched.
		if(Event.current.type!=EventType.Repaint && Event.current.type!=EventType.MouseDown && Event.current.type!=EventType.MouseUp && Event.current.type!=EventType.MouseDrag && Event.current.type!=EventType.Ignore)
			return;
			
		//normal state
		_guiStyle.normal.textColor = _textColor;
		if (_useShowRect == false)
		{
		    if(_normalTexture)
			{
				_guiStyle.normal.background = _normalTexture;
				// With _autoFitSize on, the control takes the normal texture's pixel size, e.g. a
				// 24x24 texture makes the control 24 by 24.
				if (_autoFitSize == true)
				{
				    _Width = _normalTexture.width;
					_Height = _normalTexture.height;				
				}
			}
			else
				_guiStyle.normal.background	= Singleton<UiManager>.Instance().GetSkinCheckBoxNormalBg();
		}
		else
		{
		    _guiStyle.normal.background	= Singleton<UiManager>.Instance().GetBlankTexture();	
		}
			
		//activated state
		_guiStyle.onNormal.textColor	= _textColor;
		if (_useShowRect == false)
		{
		    if(_normalTexture)
				_guiStyle.onNormal.background = _checkTexture;
			else
				_guiStyle.onNormal.background	= Singleton<UiManager>.Instance().GetSkinCheckBoxCheckBg();
			// The left border equal to the box width keeps the box image at its native width, and
			// the padding starts the text one pixel past it, e.g. a 16-pixel box puts the text at
			// x=17.
			_guiStyle.border.left	= _guiStyle.normal.background.width;
			_guiStyle.border.top	= _guiStyle.normal.background.height;
			_guiStyle.padding.left	= (_guiStyle.normal.background.width+1);
		}
		else
		{
			_guiStyle.onNormal.background	= Singleton<UiManager>.Instance().GetBlankTexture();
			// In show-rect mode both backgrounds are blank and border and padding span the whole
			// rect, so the toggle only handles clicks and the image is drawn separately below.
			_guiStyle.border.left	= (int)GetRect().width;
			_guiStyle.border.top	= (int)GetRect().height;
			_guiStyle.padding.left	= (int)(GetRect().width+1);
		}
		
		//text attribute
		_guiStyle.font		= _Font;
		_guiStyle.fontSize	= _fontSize;
		_guiStyle.fontStyle	= _fontStyle;
		
		bool oldCheck		= _isCheck;
		Vector2 screenPos		= UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());		
		// Painted only on Repaint while the left button is held over the control, and before the
		// toggle so it lies underneath it.
		if( PointOnThis(screenPos) && Event.current.type == EventType.Repaint 
			&& Input.GetMouseButton(0) && _pressTexture){
			if(mNineSlicing.mUseNineSlicing)
				UiDraw.DrawNineSlicingTexture(GetRect(), _pressTexture, mNineSlicing);		
			else
				GUI.DrawTexture(GetRect(), _pressTexture);
		}
		_isCheck = GUI.Toggle(GetRect(), _isCheck, _text, _guiStyle);
		
		if (_useShowRect)
		{
		    // Inside the group, _showRect is measured from the control's top-left corner.
		    GUI.BeginGroup(GetRect());
		    Texture2D tex = _normalTexture;
		    if (_isCheck == true)
			{
			    tex = _checkTexture;
			}
			if (tex)
			GUI.DrawTexture(_showRect, tex);
			GUI.EndGroup();
		}		
		
		// Comparing with the value saved before GUI.Toggle means only a click raises the event,
		// never SetCheck.
		if(oldCheck != _isCheck)
			NotifyOnCheckBoxChanged();
	}

	protected virtual void NotifyOnCheckBoxChanged()
	{
		// Handler exceptions are logged and swallowed so the rest of the GUI pass still runs.
		try{
			GetMsg().OnCheckBoxChanged(this);
		}catch(Exception e){
			Debug.LogError(e);
		}
	}
	
}

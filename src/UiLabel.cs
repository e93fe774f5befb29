// Uic_label
using UnityEngine;

/// <summary>
/// Shadow options for UiLabel: when _isShadow is set, Draw paints the glyph texture a second time,
/// one pixel right and down, in _shadowColor and before the text, so the text covers it.
/// </summary>
[System.Serializable]
public class TextShadow
{
	public bool _isShadow;
	public Color _shadowColor = Color.black;

	public TextShadow()
	{
	}

	/// <summary>
	/// Copies both fields into a new instance, so UiLabel's copy constructor can give each label
	/// its own shadow settings instead of a shared object.
	/// </summary>
	public TextShadow(TextShadow other)
	{
		_isShadow = other._isShadow;
		_shadowColor = other._shadowColor;
	}
};

/// <summary>
/// Edge options for UiLabel: when _isEdge is set, CreateTexture builds a second font texture with
/// SetEdge(2), and Draw paints it in _edgeColor under the text.
/// </summary>
[System.Serializable]
public class TextEdge
{
	public bool _isEdge;
	public Color _edgeColor = Color.black;

	public TextEdge()
	{
	}

	public TextEdge(TextEdge other)
	{
		_isEdge = other._isEdge;
		_edgeColor = other._edgeColor;
	}
};

/// <summary>
/// Renders its text through UnityFontTexture objects drawn with UiDraw, not through a GUI label
/// call; the GUIStyle serves only to measure text. Textures are built by Init and SetText,
/// re-rendered by TickTexture when dirty, and released by DeleteTexutre.
/// </summary>
[System.Serializable]
public class UiLabel : UiControl
{
	public string _text = string.Empty;
	public Color _textColor = Color.black;
	public TextShadow _shadowSetting = new TextShadow();
	public TextEdge _edgeSetting = new TextEdge();
	public Font _Font = null;
	public int _fontSize = 0;
	public FontStyle _fontStyle = FontStyle.Normal;
	public bool _WordWrap = false;
	public TextAnchor _textAlignment = TextAnchor.UpperLeft;

	/// <summary>
	/// Not serialized; CreateTexture rebuilds it at runtime.
	/// </summary>
	[System.NonSerialized]
	UnityFontTexture _Texture = null;

	/// <summary>
	/// Exists only while the edge setting is on; UpdateTexture destroys it once the setting is off.
	/// </summary>
	UnityFontTexture _EdgeTexture = null;

	/// <summary>
	/// Shared by the measuring methods, which overwrite its font and style fields on every call.
	/// </summary>
	GUIStyle _guiStyle = new GUIStyle();

	public UiLabel()
		: base()
	{
		SetPenetrateMouse(true);
		_guiStyle.font = null;
	    // Both textures start null and are created when Init runs.
	    _Texture = null;
		_EdgeTexture = null;
	}

	public UiLabel(UiLabel other)
		: base(other)
	{
		_text = other._text;
		_textColor = other._textColor;
		_shadowSetting = new TextShadow(other._shadowSetting);
		_edgeSetting = new TextEdge(other._edgeSetting);
		_Font = other._Font;
		_fontSize = other._fontSize;
		_fontStyle = other._fontStyle;
		_WordWrap = other._WordWrap;
		_textAlignment = other._textAlignment;

		// A new GUIStyle rather than the same reference, because the measuring methods write into
		// it and two labels sharing one would change each other's style.
		_guiStyle = new GUIStyle(other._guiStyle);
		// Textures are never shared between copies; the copy builds its own when Init runs.
		_Texture = null;
		_EdgeTexture = null;
	}

	public override void Init()
	{
        base.Init();
	    // Runs after base.Init, and CreateTexture caps the texture size from GetWidth and
	    // GetHeight as they stand at this point.
	    CreateTexture();
	}

    public virtual void SetText(string text)
	{
		_text = text;
        // Visibility follows the text: null or empty hides the label and frees its textures; any
        // other text rebuilds them, so the new textures take the current control size and edge
        // setting.
        SetVisible(string.IsNullOrEmpty(text) == false);

        if (IsVisible() == false)
        {
            DeleteTexutre();
        }
        else
        {
            DeleteTexutre();
            CreateTexture();
        }

        // Copies the current text, font and style into the textures, and destroys the edge texture
        // if the edge setting has been turned off.
        UpdateTexture();
	}

    /// <summary>
    /// Same steps as SetText(string), then TickTexture renders the glyphs at once instead of
    /// waiting for the next repaint.
    /// </summary>
    public virtual void SetSpText(string text)
    {
        _text = text;
        SetVisible(string.IsNullOrEmpty(text) == false);

        if (IsVisible() == false)
        {
            DeleteTexutre();
        }
        else
        {
            DeleteTexutre();
            CreateTexture();
        }

        UpdateTexture();
        TickTexture();
    }

	public virtual void SetText(byte[] text)
    {
        // Only _text changes here; visibility and the textures stay as they were until
        // SetText(string), SetSpText or OnProcessResume rebuilds them.
        _text = StringEx.FromUnicodeByte(text);
    }

    public virtual string GetText()
    {
        return _text;
    }

	public virtual void SetTextColor(Color color)
	{
		_textColor = color;
	}

	public virtual void SetTextSize(int size)
	{
		_fontSize = size;
	}

    /// <summary>
    /// Horizontal offset for the three centred alignments, measured with the GUIStyle rather than
    /// the texture: a 200-pixel-wide label with text measuring 120 gives (200 - 120) / 2 = 40;
    /// every other alignment gives 0.
    /// </summary>
    public virtual int GetTextDrawOffset()
    {
        int offsetx = 0;
        if( _textAlignment == TextAnchor.MiddleCenter
            || _textAlignment == TextAnchor.UpperCenter
            || _textAlignment == TextAnchor.LowerCenter
            )
        {
            Vector2 vecSize = CalcContainSize();
            offsetx = (int)((GetWidth() - vecSize.x) / 2);
        }
        return offsetx;
    }

    public virtual int CalcContainHeight(int width)
    {
        _guiStyle.normal.textColor = _textColor;
        // With no _Font set, the skin's font is measured instead; CalcContainSize and
        // GetLineHeight use the same fallback.
        _guiStyle.font = (_Font == null) ? Singleton<UiManager>.Instance().GetSkinFont() : _Font;
        _guiStyle.fontSize = _fontSize;
        _guiStyle.fontStyle = _fontStyle;
        _guiStyle.wordWrap = _WordWrap;

        // Height of the text laid out at the given width, truncated to int.
        return (int)_guiStyle.CalcHeight(new GUIContent(this._text), width);
    }

	public virtual Vector2 CalcContainSize()
	{
        _guiStyle.normal.textColor = _textColor;
        _guiStyle.font = (_Font == null) ? Singleton<UiManager>.Instance().GetSkinFont() : _Font;
        _guiStyle.fontSize = _fontSize;
        _guiStyle.fontStyle = _fontStyle;
        _guiStyle.wordWrap = _WordWrap;

        return _guiStyle.CalcSize(new GUIContent(this._text));
	}

    public virtual int GetLineHeight() 
    {
        _guiStyle.font = (_Font == null) ? Singleton<UiManager>.Instance().GetSkinFont() : _Font;
        _guiStyle.fontSize = _fontSize;
        _guiStyle.fontStyle = _fontStyle;
        _guiStyle.wordWrap = _WordWrap;

        // Line height of the chosen font at _fontSize, truncated to int.
        return (int)_guiStyle.lineHeight;
    }
    /// <summary>
    /// Both read the rendered texture, so they throw a NullReferenceException while _Texture is
    /// null, as after empty text or DeleteTexutre.
    /// </summary>
    public virtual int GetTextHeight() { return _Texture.TextHeightPixels; }
    public virtual int GetTextWidth() { return _Texture.TextWidthPixels; }

	protected override void Draw(UiRenderState renderState)
	{
		// Only repaint events draw; layout and input passes return here.
		if (Event.current.type != EventType.Repaint)
			return;

		string tex = this._text;

        // Renders any dirty texture first, so the sizes read next match the current text.
        TickTexture();

        Vector2 drawSize = new Vector2(_Texture.TextWidthPixels, _Texture.TextHeightPixels);
		Vector2 drawPos = new Vector2();
		Vector2 ctrlSize = new Vector2();
		Rect rt = this.GetRect();
		ctrlSize.x = rt.width;
		ctrlSize.y = rt.height;

        // Places the text inside the control by alignment: a 200x50 control with 120x20 text gives
        // (40, 15) for MiddleCenter and (80, 0) for UpperRight. Text larger than the control gives
        // negative offsets and is clipped by the group below.
        switch (_textAlignment)
        {
            case TextAnchor.UpperLeft:
                {
                    drawPos.x = 0;
                    drawPos.y = 0;
                    break;
                }
            case TextAnchor.UpperCenter:
                {
                    drawPos.x = (ctrlSize.x - drawSize.x) / 2;
                    drawPos.y = 0;
                    break;
                }
            case TextAnchor.UpperRight:
                {
                    drawPos.x = (ctrlSize.x - drawSize.x);
                    drawPos.y = 0;
                    break;
                }
            case TextAnchor.MiddleLeft:
                {
                    drawPos.x = 0;
                    drawPos.y = (ctrlSize.y - drawSize.y) / 2;
                    break;
                }
            case TextAnchor.MiddleCenter:
                {
                    drawPos.x = (ctrlSize.x - drawSize.x) / 2;
                    drawPos.y = (ctrlSize.y - drawSize.y) / 2;
                    break;
                }
            case TextAnchor.MiddleRight:
                {
                    drawPos.x = (ctrlSize.x - drawSize.x);
                    drawPos.y = (ctrlSize.y - drawSize.y) / 2;
                    break;
                }
            case TextAnchor.LowerLeft:
                {
                    drawPos.x = 0;
                    drawPos.y = (ctrlSize.y - drawSize.y);
                    break;
                }
            case TextAnchor.LowerCenter:
                {
                    drawPos.x = (ctrlSize.x - drawSize.x) / 2;
                    drawPos.y = (ctrlSize.y - drawSize.y);
                    break;
                }
            case TextAnchor.LowerRight:
                {
                    drawPos.x = (ctrlSize.x - drawSize.x);
                    drawPos.y = (ctrlSize.y - drawSize.y);
                    break;
                }
        }

        // The rect covers the whole texture, WidthPixels by HeightPixels, with y set to
        // TextHeightPixels - HeightPixels (20 - 32 = -12 for 20-pixel text in a 32-pixel texture),
        // then moved by the alignment offset.
        Rect rtTex = new Rect(0, _Texture.TextHeightPixels - _Texture.HeightPixels, _Texture.WidthPixels, _Texture.HeightPixels);
        rtTex.x += drawPos.x;
        rtTex.y += drawPos.y;

        // From here on coordinates are relative to the control's rect, and drawing outside it is
        // clipped.
        GUI.BeginGroup(GetRect());

        if (_shadowSetting._isShadow)
        {
            Rect tmpRt = rtTex;
            tmpRt.x += 1;
            tmpRt.y += 1;
            UiDraw.Atom_DrawTextureFast(tmpRt, _Texture.Texture,ScaleMode.StretchToFill,Singleton<UnityTexFont>.Instance().GetUIDrawMaterial(_shadowSetting._shadowColor));
        }

        // Outline layer in the edge color; skipped when no edge texture exists.
        if ( _edgeSetting._isEdge && _EdgeTexture != null )
        {
            Rect tmpRt = new Rect();
            tmpRt = rtTex;
            tmpRt.x += 1;
            tmpRt.y += 1;
            UiDraw.Atom_DrawTextureFast(tmpRt, _EdgeTexture.Texture, ScaleMode.StretchToFill, Singleton<UnityTexFont>.Instance().GetUIDrawMaterial(_edgeSetting._edgeColor));
        }

        // With the edge on, the text takes the same one-pixel offset as the outline so the two
        // layers line up; otherwise it is drawn at rtTex.
        if( _edgeSetting._isEdge)
        {
            Rect tmpRt = new Rect();
            tmpRt = rtTex;
            tmpRt.x += 1;
            tmpRt.y += 1;
            UiDraw.Atom_DrawTextureFast(tmpRt, _Texture.Texture, ScaleMode.StretchToFill, Singleton<UnityTexFont>.Instance().GetUIDrawMaterial(_textColor));

        }
        else
        {
            UiDraw.Atom_DrawTextureFast(rtTex, _Texture.Texture, ScaleMode.StretchToFill, Singleton<UnityTexFont>.Instance().GetUIDrawMaterial(_textColor));
        }

        GUI.EndGroup();
	}

	/// <summary>
	/// Exact match, so FontStyle.BoldAndItalic counts as neither bold here nor italic in IsItalic.
	/// </summary>
	public virtual bool IsBold()
	{
		return _fontStyle == FontStyle.Bold;
	}

	public virtual bool IsItalic()
	{
		return _fontStyle == FontStyle.Italic;
	}

    /// <summary>
    /// A _fontSize of 0 means the default of 16.
    /// </summary>
    public virtual int GetFontSize() { return _fontSize == 0 ? 16 : _fontSize; }

    /// <summary>
    /// Refreshes only textures that already exist; it never creates one and leaves their maximum
    /// width and height unchanged.
    /// </summary>
    void UpdateTexture()
    {
        if (_Texture != null)
        {
		    _Texture.Text = _text;
            _Texture.FontName = GetFontName();
            _Texture.FontSize = GetFontSize();
            _Texture.IsBold = IsBold();
            _Texture.IsItalic = IsItalic();
        }        

        if (_edgeSetting._isEdge)
        {
            if (_EdgeTexture != null)
            {
                _EdgeTexture.Text = _text;
                _EdgeTexture.FontName = GetFontName();
                _EdgeTexture.FontSize = GetFontSize();
                _EdgeTexture.IsBold = IsBold();
                _EdgeTexture.IsItalic = IsItalic();
                _EdgeTexture.SetEdge(2);
            }
        }
        else
        {
            if(_EdgeTexture != null)
            {
                _EdgeTexture.Destroy();
                _EdgeTexture = null;
            }
        }
    }

    /// <summary>
    /// Does nothing for empty text or a hidden label; otherwise re-renders only textures flagged
    /// dirty, and a failed update is logged rather than thrown.
    /// </summary>
    void TickTexture()
    {
        if (string.IsNullOrEmpty(_text))
            return;

        if (!IsVisible())
            return;

        if (_Texture != null && _Texture.IsDirty)
        {
	        if (_Texture.Update() == false)
            {
                DebugLog.Error(GetType(), "can not update texture!");
            }
        }

        if( _EdgeTexture != null && _EdgeTexture.IsDirty )
        {
            if (_EdgeTexture.Update() == false)
            {
                DebugLog.Error(GetType(), "can not update texture!");
            }
        }
    }

	/// <summary>
	/// Creates only the missing textures; their maximum size is the control's width and height at
	/// this moment, so a later resize takes effect only after DeleteTexutre and CreateTexture run
	/// again.
	/// </summary>
	void CreateTexture()
	{
        if (_Texture == null)
        {
            _Texture = new UnityFontTexture();
            _Texture.Text = _text;
            _Texture.FontName = GetFontName();
            _Texture.FontSize = GetFontSize();
            _Texture.IsBold = IsBold();
            _Texture.IsItalic = IsItalic();
            _Texture.MaxWidthPixels = (int)GetWidth();
            _Texture.MaxHeightPixels = (int)GetHeight();
        }

        if (_edgeSetting._isEdge && _EdgeTexture == null)
        {
            _EdgeTexture = new UnityFontTexture();
            _EdgeTexture.Text = _text;
            _EdgeTexture.FontName = GetFontName();
            _EdgeTexture.FontSize = GetFontSize();
            _EdgeTexture.IsBold = IsBold();
            _EdgeTexture.IsItalic = IsItalic();
            _EdgeTexture.MaxWidthPixels = (int)GetWidth();
            _EdgeTexture.MaxHeightPixels = (int)GetHeight();
            _EdgeTexture.SetEdge(2);
        }
	}

	/// <summary>
	/// Destroys and clears both textures; null ones are skipped, so it can run more than once.
	/// </summary>
	public virtual void DeleteTexutre()
	{
	    if (_Texture != null)
		    _Texture.Destroy();
        _Texture = null;

		if (_EdgeTexture != null)
			_EdgeTexture.Destroy();
		_EdgeTexture = null;
	}

	/// <summary>
	/// Rebuilds both textures from the current settings.
	/// </summary>
	public override void OnProcessResume()
	{
		DeleteTexutre();
		CreateTexture();
	}

    public override void OnBeforeDestroy()
    {
        // Base cleanup first, then the textures are freed.
        base.OnBeforeDestroy();

        DeleteTexutre();
    }

	/// <summary>
	/// The textures receive this font name, an empty string unless a subclass overrides it.
	/// </summary>
	public virtual string GetFontName()
	{
		return string.Empty;
	}
}

using UnityEngine;

// edit
[System.Serializable]
public class UiEdit : UiControl
{
	/// <summary>
	/// Text entry control; only state is held here, and focus is a flag set by SetFocus.
	/// </summary>
	public string _text;
	public Color _textColor = Color.black;
	public Font _Font = null;
	public int _fontSize = 0;
	public FontStyle _fontStyle = FontStyle.Normal;
	public bool _readOnly = false;
	public int _maxLength = -1;
	public bool _isPassword = false;
	public char _maskChar = '*';
	public bool _IsNumber = false;
	public TextAnchor _textAlignment = TextAnchor.UpperLeft;
	public EDIT_TYPE _editType = EDIT_TYPE.Normal;
	public bool _WordWrap = false;

	GUIStyle _guiStyle = new GUIStyle();
	bool _IsFocus = false;

	public UiEdit()
		: base()
	{
	}

	/// <summary>
	/// Copies the editable settings but not _editType, and the base state from other.
	/// </summary>
	public UiEdit(UiEdit other)
		: base(other)
	{
		_text = other._text;
		_textColor = other._textColor;
		_Font = other._Font;
		_fontSize = other._fontSize;
		_fontStyle = other._fontStyle;
		_readOnly = other._readOnly;
		_maxLength = other._maxLength;
		_isPassword = other._isPassword;
		_maskChar = other._maskChar;
		_IsNumber = other._IsNumber;
		_textAlignment = other._textAlignment;
		_WordWrap = other._WordWrap;
	}

	public override void Init()
	{
		// A control with no name gets a generated id, prefixed with "<pageName>_" when it sits on
		// a page, so ids stay grouped per page.
		string name = GetName();
		if (string.IsNullOrEmpty(name))
		{
			string uiid = UiManager.GenerateCtrlID();
			if (GetParentPage())
			{
				string pageName = GetParentPage().GetName();
				pageName += "_";
				SetName(pageName + uiid);
			}
			else
				SetName(uiid);
		}

		// The style font comes from the manager skin, not from _Font.
		_guiStyle.font = Singleton<UiManager>.Instance().GetSkin().font;
	}

	public virtual void SetText(string text)
	{
		_text = text;
	}
	public virtual string GetText()
	{
		return this._text;
	}
	public virtual void SetPassword(bool isPassword)
	{
		_isPassword = isPassword;
	}
	public virtual void SetPasswordMask(char maskChar)
	{
		_maskChar = maskChar;
	}
	public virtual void SetReadOnly(bool readOnly)
	{
		_readOnly = readOnly;
	}
	public virtual void SetMaxLength(int length)
	{
		_maxLength = length;
	}

	public virtual void SetFocus()
	{
		_IsFocus = true;
	}

	/// <summary>
	/// A tap opens the device's edit dialog (see OpenEditDialog).
	/// </summary>
	protected override void Draw(UiRenderState renderState)
	{
		_guiStyle.normal.textColor = _textColor;
		_guiStyle.fontSize = _fontSize;
		_guiStyle.fontStyle = _fontStyle;
		_guiStyle.alignment = _textAlignment;
		_guiStyle.wordWrap = _WordWrap;
		string shown = _isPassword ? new string(_maskChar, (_text ?? string.Empty).Length) : _text;
		if (GUI.Button(GetRect(), shown, _guiStyle) && !renderState.mRenderBackModal)
			OpenEditDialog();
	}

	/// <summary>
	/// What a tap on the field does: the device's edit dialog (its number pad for a number field)
	/// holding the text so far; the text typed there comes back through the dialog's callback.
	/// </summary>
	public virtual void OpenEditDialog()
	{
		if (_readOnly)
			return;
		CallSysDialog call = new CallSysDialog();
		call.mTitle = string.Empty;
		call.mText = _text;
		call.mEditChangeCallBack = OnEditBack;
		if (_IsNumber)
			SystemCaller.Instance().CreateNumEditDialog(call, _maxLength);
		else
			SystemCaller.Instance().CreateEditDialog(call, _maxLength);
	}

	bool OnEditBack(string text)
	{
		SetText(text);
		return true;
	}
}

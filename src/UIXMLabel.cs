/*
 * Turns a markup string into laid-out child objects (text runs, images and clickable text buttons)
 * inside an IMGUI control, then draws the visible ones. SetText or Init calls ProcessText, which
 * clears everything, has XMParser split _Text into elements and calls RefreshTextObject(true).
 * That rebuild walks the elements with a ProcessParam cursor, appending objects to _XMObjectList
 * and closing lines into _XMLineDataList. It then optionally resizes the control to the content
 * and repositions objects for the alignment settings. Setters for color, multiline or auto-size
 * rebuild from the existing parse; alignment setters only reposition. Tick refreshes each object's
 * visibility flag, which Draw reads on Repaint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class UIXMLabel : UiControl, IXMObjectHost
{
	#region Constructors and Destructors

	/// <summary>
	/// Default settings: single line, top/left alignment, no auto-size, and a 12-pixel height for
	/// empty lines made by line breaks. The parser and the object and line lists start empty until
	/// Init or SetText parses.
	/// </summary>
	public UIXMLabel()
	{
		_DefaultLineHeight = 12;
		_DefaultLineSpace = 0;
		_AutoSize = new AutoSize();
		_LineAlign = ELineAlign.Top;
		_TotalAlign = new TotalAlign();
		_Text = string.Empty;
		_Font = new UIFont();
		_TextStyle = new UITextStyle();
		_IsMultiline = false;
		_TextureDrawType = new UITexDrawType();
		_TextureAlphaSetting = new UITexAlphaSetting();
		_RefreshWhenSizeChanged = true;

		_Callback = null;
		_XMParser = new XMParser();
		_XMObjectList = new List<XMObject>();
		_XMLineDataList = new List<XMLineData>();

		_DefaultXMTextStyle = null;
		_DefaultXMTextureStyle = null;
	}

	/// <summary>
	/// Copies the serialized settings, deep-copying the nested setting objects. The parser and both
	/// lists start empty and no callback is copied, so the copy shows nothing until Init or SetText
	/// runs. _RefreshWhenSizeChanged is set to true rather than copied.
	/// </summary>
	public UIXMLabel(UIXMLabel other) : base(other)
	{
		_DefaultLineHeight = other._DefaultLineHeight;
		_DefaultLineSpace = other._DefaultLineSpace;
		_AutoSize = new AutoSize(other._AutoSize);
		_LineAlign = other._LineAlign;
		_TotalAlign = new TotalAlign(other._TotalAlign);
		_Text = other._Text;
		_Font = new UIFont(other._Font);
		_TextStyle = new UITextStyle(other._TextStyle);
		_IsMultiline = other._IsMultiline;
		_TextureDrawType = new UITexDrawType(other._TextureDrawType);
		_TextureAlphaSetting = new UITexAlphaSetting(other._TextureAlphaSetting);
		_RefreshWhenSizeChanged = true;

		_XMParser = new XMParser();
		_XMObjectList = new List<XMObject>();
		_XMLineDataList = new List<XMLineData>();

		_DefaultXMTextStyle = null;
		_DefaultXMTextureStyle = null;
	}

	#endregion Constructors and Destructors

	#region Fields

	/// <summary>
	/// Height given to an empty line ended by a line break that names no height of its own; used
	/// only in multiline mode.
	/// </summary>
	public int _DefaultLineHeight;
	/// <summary>
	/// Gap added after every line by the layout cursor, by alignment and by auto-size; it is
	/// subtracted once from the totals, so it only falls between lines.
	/// </summary>
	public int _DefaultLineSpace;
	[SerializeField] private AutoSize _AutoSize;
	public ELineAlign _LineAlign;
	public TotalAlign _TotalAlign;
	public string _Text;
	public UIFont _Font;
	public UITextStyle _TextStyle;
	public bool _IsMultiline;
	public UITexDrawType _TextureDrawType;
	public UITexAlphaSetting _TextureAlphaSetting;
	/// <summary>
	/// When true, OnSizeChanged rebuilds the objects so wrapping follows the new width.
	/// </summary>
	public bool _RefreshWhenSizeChanged;

	/// <summary>
	/// Runtime state rebuilt from _Text; none of it is serialized.
	/// </summary>
	[NonSerialized] private IXMLabelCallback _Callback;
	[NonSerialized] private XMParser _XMParser;
	/// <summary>
	/// Every created object in layout order. Each XMLineData stores an index range into this list,
	/// so both lists must be cleared and filled together.
	/// </summary>
	[NonSerialized] private List<XMObject> _XMObjectList;
	[NonSerialized] private List<XMLineData> _XMLineDataList;
	/// <summary>
	/// Fallback styles built from _Font, _TextStyle and the texture settings at the start of each
	/// rebuild.
	/// </summary>
	[NonSerialized] private XMTextStyle _DefaultXMTextStyle;
	[NonSerialized] private XMTextureStyle _DefaultXMTextureStyle;

	#endregion Fields

	#region Methods

	public virtual void RegisterCallback(IXMLabelCallback callback)
	{
		_Callback = callback;
	}

	public virtual void UnregisterCallback()
	{
		_Callback = null;
	}
	
	/// <summary>
	/// No change check: every call reparses and relayouts, including auto-size.
	/// </summary>
	public virtual void SetText(string text) 
	{
		_Text = text;
		ProcessText();
	}
	
	public virtual string GetText() 
	{
		return _Text;
	}
	
	/// <summary>
	/// Rebuilds objects from the existing parse so the new color reaches the default style; the
	/// control size is left alone.
	/// </summary>
	public virtual void SetTextColor(Color color)
	{
		_TextStyle.SetColor(color);
		RefreshTextObject(false);
	}
	
	public virtual bool IsMultiline()
	{
		return _IsMultiline;
	}
	
	/// <summary>
	/// Rebuilds only on an actual change, with auto-size, since wrapping changes line widths and
	/// the line count.
	/// </summary>
	public virtual void SetMultiline(bool multiline)
	{
		bool old = _IsMultiline;
		_IsMultiline = multiline;
		if (old != _IsMultiline)
		{
			RefreshTextObject(true);
		}
	}
	
	/// <summary>
	/// Only moves existing objects; no rebuild.
	/// </summary>
	public virtual void SetLineAlign(ELineAlign align)
	{
		ELineAlign old = _LineAlign;
		_LineAlign = align;
		
		if (old != _LineAlign)
		{
			ProcessAlign();
		}
	}
	
	public virtual void SetTotalAlign(ETotalAlign_H horizontal, ETotalAlign_V vertical)
	{
		ETotalAlign_H oldH = _TotalAlign._Horizontal;
		ETotalAlign_V oldV = _TotalAlign._Vertical;
		_TotalAlign._Horizontal = horizontal;
		_TotalAlign._Vertical = vertical;

		if (_TotalAlign._Horizontal != oldH ||
			_TotalAlign._Vertical != oldV)
		{
			ProcessAlign();
		}
	}
	
	/// <summary>
	/// Returns without change when _AutoSize is null. A changed flag triggers a rebuild that
	/// resizes the control.
	/// </summary>
	public virtual void SetAutoSize(bool width, bool height)
	{
		if (_AutoSize == null) {
			return;
		}
		bool oldW = _AutoSize._Width;
		bool oldH = _AutoSize._Height;
		_AutoSize._Width = width;
		_AutoSize._Height = height;
		
		if (_AutoSize._Width != oldW || _AutoSize._Height != oldH)
		{
			RefreshTextObject(true);
		}
	}
	
	public virtual int GetDefaultLineHeight()
	{
		return _DefaultLineHeight;
	}
	
	public virtual int GetDefaultLineSpace()
	{
		return _DefaultLineSpace;
	}

	/// <summary>
	/// Measures a run of text in a draw style; every wrapping decision below is based on this
	/// width.
	/// </summary>
	public static Vector2 CalcTextSize(string text, UIDrawTexFontStyle drawTexFontStyle)
	{
		return UIDraw.CalcTexFontSize(text, drawTexFontStyle);
	}

	public override void Init()
	{
		ProcessText();
	}

	/// <summary>
	/// Objects store positions relative to the control, so they are drawn inside a group at the
	/// control's rect. Rendering happens only on Repaint and only for objects whose visibility flag
	/// was set by the last Tick.
	/// </summary>
	protected override void Draw(UiRenderState renderState)
	{
        GUI.BeginGroup(GetRect());

		if (renderState.GetCurEvent() == EventType.Repaint)
		{
			XMObject xmObject = null;
			for (int i = 0; i < _XMObjectList.Count; i++)
			{
				xmObject = _XMObjectList[i];
				if (xmObject.IsSeeInHost())
				{
					xmObject.Render(renderState);
				}
			}
		}

		GUI.EndGroup();
	}
	
	/// <summary>
	/// Recomputes visibility every frame, after the base tick, so objects moved by scrolling or
	/// resizing show or hide on the next Repaint.
	/// </summary>
	public override void Tick(float deltaTime)
	{
		base.Tick(deltaTime);

		UpdateAllSeeInHost();
	}
	
	public override void OnProcessResume()
	{
	}
	
	/// <summary>
	/// Drops both the parse result and the laid-out objects; used before a full reparse.
	/// </summary>
	protected virtual void ClearAllContain()
	{
		ClearParse();
		ClearTextObject();
	}
	
	protected virtual void ClearParse()
	{
		_XMParser.ClearParse();
	}

	/// <summary>
	/// Removes the child controls and empties both lists together, keeping the line ranges from
	/// pointing at stale objects.
	/// </summary>
	protected virtual void ClearTextObject()
	{
		ClearChild();
		_XMObjectList.Clear();
		_XMLineDataList.Clear();
	}

	/// <summary>
	/// Rebuilds from the existing parse. CreateTextObject already places objects as top line, left
	/// and top alignment would, because both advance by line height plus spacing. ProcessAlign is
	/// therefore skipped unless one of the three alignments differs.
	/// </summary>
	protected virtual void RefreshTextObject(bool autoSize)
	{
		ClearTextObject();
		CreateTextObject();
		if (autoSize)
		{
			ProcessAutoSize();
		}
		if (_LineAlign != ELineAlign.Top || 
		    _TotalAlign._Horizontal != ETotalAlign_H.Left ||
		    _TotalAlign._Vertical != ETotalAlign_V.Top)
		{
			ProcessAlign();
		}
	}

	protected virtual XMTextStyle GetDefaultTextStyle()
	{
		return _DefaultXMTextStyle;
	}

	/// <summary>
	/// Creates the default style once and refreshes it from the control settings on each rebuild.
	/// Shadow and edge colors are copied only when those effects are on, so a disabled effect keeps
	/// whatever color the reused object held before.
	/// </summary>
	protected virtual void UpdateDefaultTextStyle()
	{
		if (_DefaultXMTextStyle == null) {
			_DefaultXMTextStyle = new XMTextStyle();
		}
		if (_DefaultXMTextStyle == null) {
			return;
		}

		_DefaultXMTextStyle.SetFontSize(_Font.GetFontSize());
		_DefaultXMTextStyle.SetFont(_Font.GetFont());
		_DefaultXMTextStyle.SetFontStyle(_Font.GetFontStyle());
		_DefaultXMTextStyle.SetColor(_TextStyle.GetColor());
		_DefaultXMTextStyle.SetUseShadow(_TextStyle.IsUseShadow());
		if (_TextStyle.IsUseShadow()) {
			_DefaultXMTextStyle.SetShadow(_TextStyle.GetShadowColor());
		}
		_DefaultXMTextStyle.SetUseEdge(_TextStyle.IsUseEdge());
		if (_TextStyle.IsUseEdge()) {
			_DefaultXMTextStyle.SetEdge(_TextStyle.GetEdgeColor());
		}
		_DefaultXMTextStyle.SetUseUnderline(_TextStyle.IsUseUnderline());
		if (_TextStyle.IsUseUnderline()) { 
			_DefaultXMTextStyle.SetUnderline(Color.clear);
		}
	}

	protected virtual XMTextureStyle GetDefaultTextureStyle()
	{
		return _DefaultXMTextureStyle;
	}

	/// <summary>
	/// Auto alpha blending is on unless the alpha setting is forced; the blend value is copied
	/// either way.
	/// </summary>
	protected virtual void UpdateDefaultTextureStyle()
	{
		if (_DefaultXMTextureStyle == null) {
			_DefaultXMTextureStyle = new XMTextureStyle();
		}
		if (_DefaultXMTextureStyle == null) {
			return;
		}

		_DefaultXMTextureStyle.SetDrawType(_TextureDrawType._DrawType);
		_DefaultXMTextureStyle.SetAlignVertical(_TextureDrawType._TexAlignVertical);
		_DefaultXMTextureStyle.SetAlignHorizontal(_TextureDrawType._TexAlignHorizontal);
		_DefaultXMTextureStyle.SetAutoAlphaBlend(!_TextureAlphaSetting._IsForce);
		_DefaultXMTextureStyle.SetAlphaBlend(_TextureAlphaSetting._AlphaBlend);
	}
	
	/// <summary>
	/// Records the current line, then resets the cursor for the next one. The line's objects must
	/// already be at the tail of _XMObjectList, since the range is read from there. Example: 5
	/// objects, 2 on this line, gives last index 4 and first 3. A line with no objects stores -1
	/// for both, so alignment skips it while still advancing by its height.
	/// </summary>
	protected virtual void CompleteNewLine(ProcessParam processParam)
	{
		if (processParam == null) {
			return;
		}

		int lineIndex = _XMLineDataList.Count;
		int lastObjectIndex = -1;
		if (_XMObjectList.Count > 0) {
			lastObjectIndex = _XMObjectList.Count - 1;
		}
		int firstObjectIndex = -1;
		if (lastObjectIndex != -1) {
			firstObjectIndex = lastObjectIndex + 1 - processParam.GetRowCount();
		}

		XMLineData lineData = new XMLineData();
		lineData.SetIndex(lineIndex);
		lineData.SetMaxWidth(processParam.GetCurLineWidth());
		lineData.SetMaxHeight(processParam.GetCurMaxHeight());
		lineData.SetObjectCount(processParam.GetRowCount());
		if (processParam.IsBlankLine()) {
			lineData.SetFirstObjectIndex(-1);
			lineData.SetLastObjectIndex(-1);
		} else {
			lineData.SetFirstObjectIndex(firstObjectIndex);
			lineData.SetLastObjectIndex(lastObjectIndex);
		}
		_XMLineDataList.Add(lineData);
		
		processParam.CompleteNewLine();
	}
	
	/// <summary>
	/// Order matters: clear old state, parse the current _Text, then build, size and align.
	/// </summary>
	protected virtual void ProcessText()
	{
		ClearAllContain();
		ParserText();

		RefreshTextObject(true);
	}

	private void ParserText()
	{
		_XMParser.SetText(_Text);
		_XMParser.BeginParse();
	}
	
	/// <summary>
	/// Default styles are refreshed first because the style helpers fall back to them. Wrapping
	/// uses the current width truncated to int. The last line is closed only if it holds objects,
	/// so a trailing line break adds no extra empty line. All objects are added as children in one
	/// call at the end.
	/// </summary>
	private void CreateTextObject()
	{
		UpdateDefaultTextStyle();
		UpdateDefaultTextureStyle();

		ProcessParam processParam = new ProcessParam();
		processParam.SetLineMaxWidth((int)GetWidth());
		processParam.SetAutoSizeWidth(_AutoSize._Width);
		processParam.SetLineSpace(GetDefaultLineSpace());
		List<XMElement> elementList = _XMParser.GetElementList();
		for (int i = 0; i < elementList.Count; i++)
		{
			ProcessElement(elementList[i], processParam);
		}
		if (!processParam.IsBlankLine()) {
			CompleteNewLine(processParam);
		}

		AddChild(_XMObjectList.ToArray());
	}

	/// <summary>
	/// Style precedence: the element's own style over the running style set by the last style
	/// element, then the control default. Each level is passed the lower ones to fill gaps. Returns
	/// null only when processParam is null.
	/// </summary>
	protected virtual UIDrawTexFontStyle CreateUIDrawTexFontStyle(XMTextStyle myStyle, ProcessParam processParam)
	{
		if (processParam == null) {
			return null;
		}

		UIDrawTexFontStyle ret = null;
		XMTextStyle defaultStyle = GetDefaultTextStyle();
		XMTextStyle curStyle = processParam.GetCurTextStyle();
		if (myStyle != null) {
			ret = myStyle.GetUIDrawTexFontStyle(curStyle, defaultStyle);
		} else if (curStyle != null) {
			ret = curStyle.GetUIDrawTexFontStyle(defaultStyle);
		} else if (defaultStyle != null) {
			ret = defaultStyle.ToUIDrawTexFontStyle();
		} else {
			ret = new UIDrawTexFontStyle();
		}
		return ret;
	}

	/// <summary>
	/// Like CreateUIDrawTexFontStyle, but inserts the button's normal style between the state style
	/// and the running style. Hover and press therefore inherit anything the normal style sets.
	/// </summary>
	protected virtual UIDrawTexFontStyle CreateUIDrawTexFontStyle_FromNormal(XMTextStyle myStyle, XMTextStyle normalStyle, ProcessParam processParam)
	{
		if (processParam == null) {
			return null;
		}
		
		UIDrawTexFontStyle ret = null;
		XMTextStyle defaultStyle = GetDefaultTextStyle();
		XMTextStyle curStyle = processParam.GetCurTextStyle();
		if (myStyle != null) {
			ret = myStyle.GetUIDrawTexFontStyle(normalStyle, curStyle, defaultStyle);
		} else if (normalStyle != null) {
			ret = normalStyle.GetUIDrawTexFontStyle(curStyle, defaultStyle);
		} else if (curStyle != null) {
			ret = curStyle.GetUIDrawTexFontStyle(defaultStyle);
		} else if (defaultStyle != null) {
			ret = defaultStyle.ToUIDrawTexFontStyle();
		} else {
			ret = new UIDrawTexFontStyle();
		}
		return ret;
	}

	/// <summary>
	/// Same precedence as the text version: the element's texture style, then the running texture
	/// style, then the default.
	/// </summary>
	protected virtual UIDrawTextureStyle CreateUIDrawTextureStyle(XMTextureStyle myStyle, ProcessParam processParam)
	{
		if (processParam == null) {
			return null;
		}
		
		UIDrawTextureStyle ret = null;
		XMTextureStyle defaultStyle = GetDefaultTextureStyle();
		XMTextureStyle curStyle = processParam.GetCurTextureStyle();
		if (myStyle != null) {
			ret = myStyle.GetUIDrawTextureStyle(curStyle, defaultStyle);
		} else if (curStyle != null) {
			ret = curStyle.GetUIDrawTextureStyle(defaultStyle);
		} else if (defaultStyle != null) {
			ret = defaultStyle.ToUIDrawTextureStyle();
		} else {
			ret = new UIDrawTextureStyle();
		}
		return ret;
	}
	
	/// <summary>
	/// Texture counterpart of the normal-fallback chain, with the normal style inserted under the
	/// element's style.
	/// </summary>
	protected virtual UIDrawTextureStyle CreateUIDrawTextureStyle_FromStyle(XMTextureStyle myStyle, XMTextureStyle normalStyle, ProcessParam processParam)
	{
		if (processParam == null) {
			return null;
		}
		
		UIDrawTextureStyle ret = null;
		XMTextureStyle defaultStyle = GetDefaultTextureStyle();
		XMTextureStyle curStyle = processParam.GetCurTextureStyle();
		if (myStyle != null) {
			ret = myStyle.GetUIDrawTextureStyle(normalStyle, curStyle, defaultStyle);
		} else if (normalStyle != null) {
			ret = normalStyle.GetUIDrawTextureStyle(curStyle, defaultStyle);
		} else if (curStyle != null) {
			ret = curStyle.GetUIDrawTextureStyle(defaultStyle);
		} else if (defaultStyle != null) {
			ret = defaultStyle.ToUIDrawTextureStyle();
		} else {
			ret = new UIDrawTextureStyle();
		}
		return ret;
	}

	/// <summary>
	/// Dispatches by element type; unknown types are logged and skipped, so one bad element does
	/// not stop layout.
	/// </summary>
	protected virtual void ProcessElement(XMElement element, ProcessParam processParam)
	{
		if (element == null) {
			return;
		}

		if (element.GetEleType() == XMElement.EType.Text) {
			ProcessElement_Text(element, processParam);
		} else if (element.GetEleType() == XMElement.EType.TextStyle) {
			ProcessElement_TextStyle(element, processParam);
		} else if (element.GetEleType() == XMElement.EType.Image) {
			ProcessElement_Image(element, processParam);
		} else if (element.GetEleType() == XMElement.EType.BR) {
			ProcessElement_BR(element, processParam);
		} else if (element.GetEleType() == XMElement.EType.TextBtn) {
			ProcessElement_TextBtn(element, processParam);
		} else {
			DebugLog.Error("Can not process element type :" + element.GetEleType());
		}
	}

	/// <summary>
	/// Three modes. With auto width the whole string becomes one unwrapped object. Without
	/// multiline it is also one object, even if wider than the control. In multiline mode the text
	/// is wrapped character by character.
	/// </summary>
	protected virtual void ProcessElement_Text(XMElement orgElement, ProcessParam processParam)
	{
		XMElement_Text element = orgElement as XMElement_Text;
		if (element == null) {
			return;
		}
		
		string strText = element.GetText();
		if (string.IsNullOrEmpty(strText)) {
			return;
		}
		
		XMTextStyle curStyle = element.GetTextStyle();
		UIDrawTexFontStyle drawStyle = CreateUIDrawTexFontStyle(curStyle, processParam);
		if (drawStyle == null) {
			DebugLog.Error("Can not get UIDrawTexFontStyle");
			return;
		}

		string curString = string.Empty;
		Vector2 curSize = Vector2.zero;
		if (processParam.IsAutoSizeWidth())
		{
			curSize = CalcTextSize(strText, drawStyle);
			_AddTextObject(element, strText, drawStyle, curSize, processParam);
		}
		else if (IsMultiline())
		{
			Vector2 afterSize = Vector2.zero;
			// Grows the run one character at a time. When it reaches the rest of the line (>=, so
			// an exact fit also wraps), the run without the new character is placed and the line
			// is closed. Example: rest 100 and widths 40, 80, 120 for "a", "ab", "abc": "ab" is
			// placed at width 80 and "c" starts the next line.
			for (int i = 0; i < strText.Length; i++)
			{
				curString = curString + strText[i];
				afterSize = CalcTextSize(curString, drawStyle);
				if (afterSize.x >= processParam.GetRestLineWidth()) {
					// A single character that does not fit on an empty line is placed anyway and
					// the line closed; otherwise the loop could never advance.
					if (curString.Length == 1 && processParam.IsCurLineFirst()) {
						_AddTextObject(element, curString, drawStyle, curSize, processParam);
						CompleteNewLine(processParam);
						
						curString = string.Empty;
						curSize = Vector2.zero;
					} else {
						curString = curString.Remove(curString.Length - 1, 1);
						_AddTextObject(element, curString, drawStyle, curSize, processParam);
						CompleteNewLine(processParam);
						
						curString = string.Empty;
						curString = curString + strText[i];
						curSize = CalcTextSize(curString, drawStyle);
					}
				} else {
					curSize = afterSize;
				}
			}
			// The leftover run stays on the open line, so following elements continue after it.
			if (!string.IsNullOrEmpty(curString)) {
				_AddTextObject(element, curString, drawStyle, curSize, processParam);
			}
		}
		else
		{
			curSize = CalcTextSize(strText, drawStyle);
			_AddTextObject(element, strText, drawStyle, curSize, processParam);
		}
	}

	/// <summary>
	/// Places the object at the cursor, appends it to _XMObjectList and then advances the cursor.
	/// Appending first is what lets CompleteNewLine find the line's range at the list tail. Returns
	/// false only if the factory gives no text object.
	/// </summary>
	protected virtual bool _AddTextObject(XMElement_Text element, string text, UIDrawTexFontStyle drawStyle, Vector2 textSize, ProcessParam processParam)
	{
		XMObject_Text xmObj = XMObjectFactory.CreateXMObject(XMObject.EType.Text) as XMObject_Text;
		if (xmObj == null) {
			DebugLog.Error("Can not create XMObject_Text");
			return false;
		}

		xmObj.SetHost(this);
		xmObj.SetElement(element);
		xmObj.SetRect(processParam.GetCurX(), processParam.GetCurY(), textSize.x, textSize.y);
		xmObj.SetText(text);
		xmObj.SetDrawTextStyle(drawStyle);

		_XMObjectList.Add(xmObj);
		processParam.AddObjectInLine(xmObj);

		return true;
	}
	
	/// <summary>
	/// Sets the running style for all following elements until the next style element; an empty
	/// style clears it so the control default applies again.
	/// </summary>
	protected virtual void ProcessElement_TextStyle(XMElement orgElement, ProcessParam processParam)
	{
		XMElement_TextStyle element = orgElement as XMElement_TextStyle;
		if (element == null) {
			return;
		}
		
		XMTextStyle curStyle = element.GetTextStyle();
		if (XMTextStyle.IsNullOrEmpty(curStyle)) {
			processParam.SetCurTextStyle(null);
		} else {
			processParam.SetCurTextStyle(curStyle);
		}
	}
	
	/// <summary>
	/// Images with a zero or negative size are dropped. In multiline mode an image that does not
	/// fit moves to a new line, unless the line is empty. Images are never split, so one wider than
	/// the control sits alone and overflows. The test is &gt; rather than the &gt;= used for text.
	/// </summary>
	protected virtual void ProcessElement_Image(XMElement orgElement, ProcessParam processParam)
	{
		XMElement_Image element = orgElement as XMElement_Image;
		if (element == null) {
			return;
		}
		if (element.GetTextureWidth() <= 0 || element.GetTextureHeight() <= 0) {
			return;
		}
		
		XMTextureStyle curStyle = element.GetTextureStyle();
		UIDrawTextureStyle drawStyle = CreateUIDrawTextureStyle(curStyle, processParam);
		if (drawStyle == null) {
			DebugLog.Error("Can not get UIDrawTextureStyle");
			return;
		}
		
		if (processParam.IsAutoSizeWidth())
		{
			_AddImageObject(element, drawStyle, processParam);
		} 
		else if (IsMultiline())
		{
			if (element.GetTextureWidth() > processParam.GetRestLineWidth() && !processParam.IsCurLineFirst())
			{
				CompleteNewLine(processParam);
			}
			_AddImageObject(element, drawStyle, processParam);
		}
		else 
		{
			_AddImageObject(element, drawStyle, processParam);
		}		
	}
	
	/// <summary>
	/// The object size comes straight from the element's texture width and height, not from a
	/// loaded texture.
	/// </summary>
	protected virtual bool _AddImageObject(XMElement_Image element, UIDrawTextureStyle drawStyle, ProcessParam processParam)
	{
		XMObject_Image xmObj = XMObjectFactory.CreateXMObject(XMObject.EType.Image) as XMObject_Image;
		if (xmObj == null) {
			DebugLog.Error("Can not create XMObject_Image");
			return false;
		}
		
		float width = element.GetTextureWidth();
		float height = element.GetTextureHeight();
		string path = element.GetTexturePath();

		xmObj.SetHost(this);
		xmObj.SetElement(element);
		xmObj.SetRect(processParam.GetCurX(), processParam.GetCurY(), width, height);
		xmObj.SetTexturePath(path);
		xmObj.SetDrawTextureStyle(drawStyle);
		
		_XMObjectList.Add(xmObj);
		processParam.AddObjectInLine(xmObj);
		
		return true;
	}
	
	/// <summary>
	/// Line breaks do nothing outside multiline mode. On an empty line the height is the given one
	/// or the default, so two breaks in a row leave a 12-pixel blank line by default. On a
	/// non-empty line a given height can only raise the line height, never lower it.
	/// </summary>
	protected virtual void ProcessElement_BR(XMElement orgElement, ProcessParam processParam)
	{
		XMElement_BR element = orgElement as XMElement_BR;
		if (element == null) {
			return;
		}
		
		if (IsMultiline()) {
			if (processParam.IsCurLineFirst()) {
				if (element.IsSpecifyHeight()) {
					processParam.UpdateCurLineHeight(element.GetSpecifyHeight());
				} else {
					processParam.UpdateCurLineHeight(GetDefaultLineHeight());
				}
			} else {
				if (element.IsSpecifyHeight()) {
					processParam.UpdateCurLineHeight(element.GetSpecifyHeight());
				}
			}
			CompleteNewLine(processParam);
		}
	}

	/// <summary>
	/// Builds normal, hover and press draw styles, with hover and press falling back to normal.
	/// Width is always measured with the normal style. Wrapping follows the same rules as plain
	/// text, so one button may become several pieces across lines.
	/// </summary>
	protected virtual void ProcessElement_TextBtn(XMElement orgElement, ProcessParam processParam)
	{
		XMElement_TextBtn element = orgElement as XMElement_TextBtn;
		if (element == null) {
			return;
		}
		
		string strText = element.GetText();
		if (string.IsNullOrEmpty(strText)) {
			return;
		}
		
		XMTextStyle normalStyle = element.GetTextStyle_Normal();
		UIDrawTexFontStyle drawStyle_Normal = CreateUIDrawTexFontStyle(normalStyle, processParam);
		if (drawStyle_Normal == null) {
			DebugLog.Error("Can not get UIDrawTexFontStyle normal");
			return;
		}
		
		XMTextStyle hoverStyle = element.GetTextStyle_Hover();
		UIDrawTexFontStyle drawStyle_Hover = CreateUIDrawTexFontStyle_FromNormal(hoverStyle, normalStyle, processParam);
		if (drawStyle_Hover == null) {
			DebugLog.Error("Can not get UIDrawTexFontStyle hover");
			return;
		}

		XMTextStyle pressStyle = element.GetTextStyle_Press();
		UIDrawTexFontStyle drawStyle_Press = CreateUIDrawTexFontStyle_FromNormal(pressStyle, normalStyle, processParam);
		if (drawStyle_Press == null) {
			DebugLog.Error("Can not get UIDrawTexFontStyle press");
			return;
		}
		
		string curString = string.Empty;
		Vector2 curSize = Vector2.zero;
		if (processParam.IsAutoSizeWidth())
		{
			curSize = CalcTextSize(strText, drawStyle_Normal);
			_AddTextBtnObject(element, strText, curSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press, processParam, null);
		}
		else if (IsMultiline())
		{
			List<XMObject_TextBtn> xmObjList = new List<XMObject_TextBtn>();
			Vector2 afterSize = Vector2.zero;
			for (int i = 0; i < strText.Length; i++)
			{
				curString = curString + strText[i];
				afterSize = CalcTextSize(curString, drawStyle_Normal);
				if (afterSize.x >= processParam.GetRestLineWidth()) {
					if (curString.Length == 1 && processParam.IsCurLineFirst()) {
						_AddTextBtnObject(element, curString, curSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press, processParam, xmObjList);
						CompleteNewLine(processParam);
						
						curString = string.Empty;
						curSize = Vector2.zero;
					} else {
						curString = curString.Remove(curString.Length - 1, 1);
						_AddTextBtnObject(element, curString, curSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press, processParam, xmObjList);
						CompleteNewLine(processParam);
						
						curString = string.Empty;
						curString = curString + strText[i];
						curSize = CalcTextSize(curString, drawStyle_Normal);
					}
				} else {
					curSize = afterSize;
				}
			}
			if (!string.IsNullOrEmpty(curString)) {
				_AddTextBtnObject(element, curString, curSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press, processParam, xmObjList);
			}
			// Every piece of a wrapped button gets the same array of all pieces, including itself.
			// An unsplit button gets no array.
			if (xmObjList.Count > 1) {
				XMObject_TextBtn[] xmObjectArray = xmObjList.ToArray();
				for (int i = 0; i < xmObjList.Count; i++) {
					xmObjList[i].SetBrothers(xmObjectArray);
				}
			}
		}
		else
		{
			curSize = CalcTextSize(strText, drawStyle_Normal);
			_AddTextBtnObject(element, strText, curSize, drawStyle_Normal, drawStyle_Hover, drawStyle_Press, processParam, null);
		}
	}
	
	/// <summary>
	/// xmObjList is null in the unwrapped modes. Tips are enabled in white with the element's text
	/// only when the element has tips. As with text, the object is appended before the cursor
	/// advances.
	/// </summary>
	protected virtual bool _AddTextBtnObject(XMElement_TextBtn element, string text, Vector2 textSize, UIDrawTexFontStyle drawStyle_Normal, UIDrawTexFontStyle drawStyle_Hover, UIDrawTexFontStyle drawStyle_Press, ProcessParam processParam, List<XMObject_TextBtn> xmObjList)
	{
		XMObject_TextBtn xmObj = XMObjectFactory.CreateXMObject(XMObject.EType.TextBtn) as XMObject_TextBtn;
		if (xmObj == null) {
			DebugLog.Error("Can not create XMObject_Text");
			return false;
		}
		
		xmObj.SetHost(this);
		xmObj.SetElement(element);
		xmObj.SetRect(processParam.GetCurX(), processParam.GetCurY(), textSize.x, textSize.y);
		xmObj.SetText(text);
		xmObj.SetDrawTextStyle_Normal(drawStyle_Normal);
		xmObj.SetDrawTextStyle_Hover(drawStyle_Hover);
		xmObj.SetDrawTextStyle_Press(drawStyle_Press);
		if (element.HasTips()) {
			xmObj._TipsInfo._EnableTips = true;
			xmObj._TipsInfo._ContainColor = Color.white;
			xmObj._TipsInfo._Contain = element.GetTipsText();
		}
		
		_XMObjectList.Add(xmObj);
		if (xmObjList != null) {
			xmObjList.Add(xmObj);
		}
		processParam.AddObjectInLine(xmObj);
		
		return true;
	}

	protected virtual void ProcessAlign()
	{
		Vector2 curPos = Vector2.zero;
		
		int i = 0;
		if (_TotalAlign._Vertical != ETotalAlign_V.Top)
		{
			int rowCount = 0;
			for (i = 0; i < _XMLineDataList.Count; i++)
			{
				rowCount += _XMLineDataList[i].GetMaxHeight() + GetDefaultLineSpace();
			}
			rowCount = rowCount - GetDefaultLineSpace();
			
			if (_TotalAlign._Vertical == ETotalAlign_V.Center) {
				curPos.y = curPos.y + (GetHeight() - rowCount) * 0.5f;
			} else if (_TotalAlign._Vertical == ETotalAlign_V.Bottom) {
				curPos.y = curPos.y + (GetHeight() - rowCount);
			}
		}
		
		XMLineData lineData = null;
		for (i = 0; i < _XMLineDataList.Count; i++)
		{
			lineData = _XMLineDataList[i];
			// Empty lines only advance y by their height plus spacing; they have no object range
			// to place.
			if (lineData.IsBlank()) {
				curPos.x = 0;
				curPos.y = curPos.y + (lineData.GetMaxHeight() + GetDefaultLineSpace());
				continue;
			}

			if (_TotalAlign._Horizontal != ETotalAlign_H.Left)
			{
				int offsetX = (int)(GetWidth() - GetLineObjectTotalWidth(i));
				if (_TotalAlign._Horizontal == ETotalAlign_H.Center) {
					offsetX = Mathf.RoundToInt(offsetX * 0.5f);
				} else if (_TotalAlign._Horizontal == ETotalAlign_H.Right) {
				}
				curPos.x = curPos.x + offsetX;
			}

			XMObject xmObject = null;
			// Within a line, Center and Bottom move an object down by half or all of the gap
			// between the line height and its own height.
			for (int j = lineData.GetFirstObjectIndex(); j <= lineData.GetLastObjectIndex(); j++)
			{
				if (!IsObjectIndexValid(j)) {
					break;
				}
				xmObject = _XMObjectList[j];
				xmObject.SetX(curPos.x);
				if (_LineAlign == ELineAlign.Top) {
					xmObject.SetY(curPos.y);
				} else if (_LineAlign == ELineAlign.Center) {
					xmObject.SetY(curPos.y + (lineData.GetMaxHeight() - xmObject.GetHeight()) * 0.5f);
				} else if (_LineAlign == ELineAlign.Bottom) {
					xmObject.SetY(curPos.y + (lineData.GetMaxHeight() - xmObject.GetHeight()));
				}
				curPos.x = curPos.x + xmObject.GetWidth();
			}

			curPos.x = 0;
			curPos.y = curPos.y + (lineData.GetMaxHeight() + GetDefaultLineSpace());
		}
	}
	
	/// <summary>
	/// Width becomes the widest line's accumulated width; height is the sum of line heights with
	/// spacing only between lines. With no lines both are 0. Only the flagged dimensions are set.
	/// </summary>
	protected virtual void ProcessAutoSize()
	{
		if (_AutoSize._Width || _AutoSize._Height) {
			int maxWidth = 0;
			int maxHeight = 0;
			for (int i = 0; i < _XMLineDataList.Count; i++)
			{
				if (_XMLineDataList[i].GetMaxWidth() > maxWidth) {
					maxWidth = _XMLineDataList[i].GetMaxWidth();
				}
				maxHeight += (_XMLineDataList[i].GetMaxHeight() + GetDefaultLineSpace());
			}
			if (_XMLineDataList.Count > 0) {
				maxHeight = maxHeight - GetDefaultLineSpace();
			}
			
			if (_AutoSize._Width) {
				SetWidth(maxWidth);
			}
			if (_AutoSize._Height) {
				SetHeight(maxHeight);
			}
			
			SaveState_CurPosition();
		}
	}
		
	/// <summary>
	/// Rejects the -1 stored for empty lines and any index past the current object list.
	/// </summary>
	protected virtual bool IsObjectIndexValid(int index)
	{
		if (index >= 0) {
			if (index < _XMObjectList.Count) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Sums the widths of a line's objects, truncating after each addition. Returns 0 for an
	/// out-of-range line.
	/// </summary>
	protected virtual int GetLineObjectTotalWidth(int lineIndex)
	{
		if (lineIndex < 0 || lineIndex >= _XMLineDataList.Count) {
			return 0;
		}
		
		XMLineData lineData = _XMLineDataList[lineIndex];
		if (lineData == null) {
			return 0;
		}
		
		int totalWidth = 0;
		for (int i = lineData.GetFirstObjectIndex(); i <= lineData.GetLastObjectIndex(); i++)
		{
			if (!IsObjectIndexValid(i)) {
				break;
			}
			if (_XMObjectList[i] != null) {
				totalWidth = (int)(totalWidth + _XMObjectList[i].GetWidth());
			}
		}
		return totalWidth;
	}
	
	/// <summary>
	/// Checks only the vertical span. An object counts as seen unless it is entirely above the top
	/// (its bottom is below 0) or starts below the control's height. Example: height 100, y -30 and
	/// height 20 gives bottom -10, so hidden; y exactly 100 still counts as seen because the test
	/// is &gt;.
	/// </summary>
	protected virtual bool IsSeeInHost(XMObject xmObject)
	{
		if (xmObject == null) {
			return false;
		}
		int bottom = (int)(xmObject.GetY() + xmObject.GetHeight());
		if (bottom < 0) {
			return false;
		} else if (xmObject.GetY() > GetHeight()) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// ChangeSeeInHost is called only when the stored flag differs from the computed one.
	/// </summary>
	protected virtual void UpdateAllSeeInHost()
	{
		bool bSee = false;
		XMObject xmObject = null;
		for (int i = 0; i < _XMObjectList.Count; i++) 
		{
			xmObject = _XMObjectList[i];
			if (xmObject == null) {
				continue;
			}
			bSee = IsSeeInHost(xmObject);
			if (xmObject.IsSeeInHost() != bSee) {
				xmObject.ChangeSeeInHost(bSee);
			}
		}
	}

	/// <summary>
	/// Any exception from the callback is caught and discarded, so it never reaches the object that
	/// reported the click.
	/// </summary>
	protected virtual void RaiseTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex)
	{
		try 
		{
			if (_Callback != null) {
				_Callback.XMLabel_OnTextBtnClick(this, textBtn, fingerIndex);
			}
		}
		catch (Exception) 
		{
		}
	}

	/// <summary>
	/// Passes false, so this rebuild re-wraps to the new size without auto-size resizing the
	/// control again.
	/// </summary>
	protected override void OnSizeChanged()
	{
		if (_RefreshWhenSizeChanged) {
			RefreshTextObject(false);
		}
	}

	#endregion Methods

	#region Interface_Implements

	/// <summary>
	/// Lets child objects read the control's default text style through the host interface.
	/// </summary>
	public virtual XMTextStyle XMObjectHost_GetDefaultTextStyle() 
	{
		return GetDefaultTextStyle();
	}

	/// <summary>
	/// Forwards a click reported by a button piece to the registered callback.
	/// </summary>
	public virtual void XMObjectHost_OnTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex)
	{
		RaiseTextBtnClick(textBtn, fingerIndex);
	}

	#endregion Interface_Implements

	#region Inner_Class

	[Serializable]
	private partial class XMLineData
	{
		#region Constructors and Destructors

		/// <summary>
		/// One laid-out line: an inclusive index range into _XMObjectList (-1 for both when empty),
		/// the object count, the accumulated object width and the tallest height.
		/// </summary>
		public XMLineData()
		{
			mIndex = 0;
			mMaxWidth = 0;
			mMaxHeight = 0;
			mFisrtObjectIndex = -1;
			mLastObjectIndex = -1;
			mObjectCount = 0;
		}

		#endregion Constructors and Destructors

		private int mIndex;
		private int mMaxWidth;
		private int mMaxHeight;
		private int mFisrtObjectIndex;
		private int mLastObjectIndex;
		private int mObjectCount;

		#region Methods

		public virtual void SetIndex(int index)
		{
			mIndex = index;
		}

		public virtual int GetIndex()
		{
			return mIndex;
		}

		public virtual void SetMaxWidth(int maxWidth)
		{
			mMaxWidth = maxWidth;
		}

		public virtual int GetMaxWidth()
		{
			return mMaxWidth;
		}

		public virtual void SetMaxHeight(int maxHeight)
		{
			mMaxHeight = maxHeight;
		}

		public virtual int GetMaxHeight()
		{
			return mMaxHeight;
		}

		public virtual void SetFirstObjectIndex(int firstObjectIndex)
		{
			mFisrtObjectIndex = firstObjectIndex;
		}

		public virtual int GetFirstObjectIndex()
		{
			return mFisrtObjectIndex;
		}

		public virtual void SetLastObjectIndex(int lastObjectIndex)
		{
			mLastObjectIndex = lastObjectIndex;
		}

		public virtual int GetLastObjectIndex()
		{
			return mLastObjectIndex;
		}

		public virtual void SetObjectCount(int count)
		{
			mObjectCount = count;
		}

		public virtual int GetObjectCount()
		{
			return mObjectCount;
		}

		/// <summary>
		/// A line is blank by its object count, not by its index range.
		/// </summary>
		public virtual bool IsBlank()
		{
			return (mObjectCount == 0);
		}

		#endregion Methods
	}

	[Serializable]
	protected partial class ProcessParam
	{
		#region Constructors and Destructors

		/// <summary>
		/// Layout cursor for a single rebuild. It tracks the current position, the open line's
		/// object count, accumulated width and tallest height, and the running text and texture
		/// styles. CompleteNewLine resets the per-line values.
		/// </summary>
		public ProcessParam()
		{
			mLineMaxWidth = 0;
			mLineSpace = 0;
			mLineIndex = 0;
			mRowCount = 0;
			mCurX = 0;
			mCurY = 0;
			mCurLineWidth = 0;
			mCurMaxHeight = 0;
			mAutoSizeWidth = false;
			mCurXMTextStyle = null;
			mCurXMTextureStyle = null;
		}

		#endregion Constructors and Destructors

		private int mLineMaxWidth;
		private int mLineSpace;
		private int mLineIndex;
		private int mRowCount;
		private int mCurX;
		private int mCurY;
		private int mCurLineWidth;
		private int mCurMaxHeight;
		private bool mAutoSizeWidth;
		private XMTextStyle mCurXMTextStyle;
		private XMTextureStyle mCurXMTextureStyle;

		#region Methods

		public virtual int GetCurX()
		{
			return mCurX;
		}

		public virtual int GetCurY()
		{
			return mCurY;
		}

		/// <summary>
		/// Same test as IsBlankLine: no object has been placed on the open line yet.
		/// </summary>
		public virtual bool IsCurLineFirst()
		{
			return (mRowCount == 0);
		}

		public virtual bool IsBlankLine()
		{
			return (mRowCount == 0);
		}

		public virtual int GetRowCount()
		{
			return mRowCount;
		}

		public virtual int GetCurLineWidth()
		{
			return mCurLineWidth;
		}

		public virtual int GetCurMaxHeight()
		{
			return mCurMaxHeight;
		}

		public virtual bool IsAutoSizeWidth()
		{
			return mAutoSizeWidth;
		}

		public virtual void SetAutoSizeWidth(bool auto)
		{
			mAutoSizeWidth = auto;
		}

		public virtual XMTextStyle GetCurTextStyle()
		{
			return mCurXMTextStyle;
		}

		public virtual void SetCurTextStyle(XMTextStyle style)
		{
			mCurXMTextStyle = style;
		}

		public virtual XMTextureStyle GetCurTextureStyle()
		{
			return mCurXMTextureStyle;
		}

		public virtual void SetCurTextureStyle(XMTextureStyle style)
		{
			mCurXMTextureStyle = style;
		}

		public virtual void SetLineMaxWidth(int width)
		{
			mLineMaxWidth = width;
		}

		public virtual int GetLineMaxWidth()
		{
			return mLineMaxWidth;
		}

		public virtual void SetLineSpace(int space)
		{
			mLineSpace = space;
		}

		public virtual int GetLineSpace()
		{
			return mLineSpace;
		}

		/// <summary>
		/// Space left on the open line. It can be zero or negative once the line is overfull, which
		/// makes the next text wrap at once.
		/// </summary>
		public virtual int GetRestLineWidth()
		{
			return (mLineMaxWidth - mCurX);
		}

		/// <summary>
		/// Float sizes are truncated to int here, so cursor positions and line widths are whole
		/// pixels. A null object is ignored.
		/// </summary>
		public virtual void AddObjectInLine(XMObject xmObject)
		{
			if (xmObject == null) {
				return;
			}

			mRowCount += 1;
			UpdateCurLineInfo((int)xmObject.GetWidth(), (int)xmObject.GetHeight());
		}

		/// <summary>
		/// Moves down by the finished line's tallest height plus spacing. Example: y 0, height 20,
		/// spacing 4 gives the next line y 24.
		/// </summary>
		public virtual void CompleteNewLine()
		{
			mLineIndex += 1;
			mRowCount = 0;
			mCurX = 0;
			mCurY = (mCurY + mCurMaxHeight + mLineSpace);
			mCurLineWidth = 0;
			mCurMaxHeight = 0;
		}

		/// <summary>
		/// Both x and the line width grow by the object width; the line height only grows.
		/// </summary>
		public virtual void UpdateCurLineInfo(int width, int height)
		{
			mCurX += width;
			mCurLineWidth += width;
			if (height > mCurMaxHeight)
			{
				mCurMaxHeight = height;	
			}
		}
		
		/// <summary>
		/// Only raises the line height, so a smaller requested height leaves a taller line
		/// unchanged.
		/// </summary>
		public virtual void UpdateCurLineHeight(int height)
		{
			if (height > mCurMaxHeight) {
				mCurMaxHeight = height;
			}
		}

		#endregion Methods
	}

	[Serializable]
	private partial class AutoSize
	{
		/// <summary>
		/// Both dimensions start off; the copy constructor copies both flags.
		/// </summary>
		public AutoSize()
		{
			_Width = false;
			_Height = false;
		}

		public bool _Width;
		public bool _Height;

		public AutoSize(AutoSize other)
		{
			_Width = other._Width;
			_Height = other._Height;
		}
	}

	[Serializable]
	public partial class TotalAlign
	{
		/// <summary>
		/// Defaults to left and top. With top line align as well, RefreshTextObject skips
		/// ProcessAlign.
		/// </summary>
		public TotalAlign()
		{
			_Horizontal = ETotalAlign_H.Left;
			_Vertical = ETotalAlign_V.Top;
		}

		public ETotalAlign_H _Horizontal;
		public ETotalAlign_V _Vertical;

		public TotalAlign(TotalAlign other)
		{
			_Horizontal = other._Horizontal;
			_Vertical = other._Vertical;
		}
	}

	#endregion Inner_Class
}

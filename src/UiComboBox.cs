/*
 * Implements a drop-down list built from an edit box, a button and a separate UiComboBoxList page
 * added to the parent page's game object. UiComboBox holds the items and the selected index, which
 * is -1 for no selection. Clicking the button shows the list page one z-order above the parent. On
 * repaint the combo box then places the page under the edit box, sized for at most
 * _dropDownMaxItem rows. Each event, the list page reads its style, items and scroll position back
 * from the combo box and draws them as a one-column selection grid in a scroll view. It writes the
 * chosen index back, notifies on change and hides after a consumed mouse-up. While shown, it holds
 * the UiManager mouse capture and gives it back when hidden, destroyed or clicked outside.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One list entry: display text plus an integer chosen by the caller, which GetCurSelUserData
/// returns for the selected entry.
/// </summary>
[System.Serializable]
public class UiComboxBoxItem
{
    public string mText;
    public int mUserData;
	public UiComboxBoxItem(string text, int userData)
	{
	    mText = text;
		mUserData = userData;
	}
	
	public virtual string GetText() {return mText;}
	public virtual int GetUserData() {return mUserData;}
}

[System.Serializable]
public class UiComboBox : UiControl
{
    public UiEdit _edit;
    public UiButtonEx _button;
    public int _dropDownMaxItem;		//下拉列表框最多显示多少项
    public int _ItemWidth;			//下拉列表框的项的宽度， -1代表项的宽度和编辑框相同
    public int _ItemHeight;			//下拉列表框的项的高度
    public Texture2D _listBackground;
    public TexDrawType _listBackgroundDrawType;
    
    public Color _listNormalColor;			//下拉列表框每一项的背景正常颜色
    public Texture2D _listNormalTexture;		//下拉列表框每一项的背景正常纹理
    public Color _listHoverColor;			//下拉列表框每一项当前鼠标所在地项的背景颜色
    public Texture2D _listHoverTexture;		//下拉列表框每一项当前鼠标所在地项的背景纹理
    public Color _listSelectedColor;		//下拉列表框每一项当前被选中项的背景颜色
    public Texture2D _listSelectedTexture;		//下拉列表框每一项当前被选中项的背景纹理
    public Font _listFont;
    public int _listFontSize;
    public FontStyle _listFontStyle;
    public TextAnchor _listTextAlignment;
    
    public UiOffset _ListOffset;
    public RectOffset _ListBorder;
    public bool _alwaysShowHorizontal;
    public bool _alwaysShowVertial;
    /*
    当UiComboBox需要由选中的项，而不对其进行修改的时候，通过GetCurSelUserData函数获得数据
    这里的数据可能是某个item的索引值，也可能是自定义的一个数值，或者是字符串得 Hash值，
    关键是用户来定的*/
     
    // Private UiComboBox Members
    private Vector2 _scrollPosition;
    /// <summary>
    /// Index into _ContainItem, or -1 for no selection; SetCurSel turns any out-of-range value into
    /// -1.
    /// </summary>
    private int _curSel;
    private List<UiComboxBoxItem> _ContainItem;
    
    // Runtime Style
    private GUIStyle _guiWindowStyle;
    private GUIStyle _guiListButtonStyle;
    
    // UiComboBoxList
    private int _curListWidth;
    private int _curListHeight;
    private int _curWindowWidth;
    private int _curWindowHeight;
    private int _realTotalHeight;
    
    /// <summary>
    /// Created once in Init; while it is null, clicking the button opens nothing.
    /// </summary>
    private UiComboBoxList _ListPage;
    
	public UiComboBox()
	{
		_dropDownMaxItem	= 5;
		_listBackgroundDrawType		= TexDrawType.Normal;
		
		
		_listNormalColor	= Color.black;
	    _listHoverColor		= Color.black;
	    _listSelectedColor  = Color.black;
	    
	    
		
		_scrollPosition		= new Vector2(0, 0);
		
		_curSel				= -1;
		_ContainItem		= new List<UiComboxBoxItem>();
	    
	    _guiWindowStyle		= new GUIStyle();
	    _guiListButtonStyle	= new GUIStyle();
	    
	    _ItemWidth = -1;
	    _ItemHeight = 20;
	}
	
	/// <summary>
	/// Clones the edit and button and copies the list styling, but starts with no items, no
	/// selection and no list page, so the copy needs its own AddString and Init calls.
	/// </summary>
	public UiComboBox(UiComboBox other)
		: base(other)
	{
		_listBackgroundDrawType		= TexDrawType.Normal;
		_scrollPosition		= new Vector2(0, 0);
		_curSel				= -1;
		_ContainItem		= new List<UiComboxBoxItem>();
	    _guiWindowStyle		= new GUIStyle();
	    _guiListButtonStyle	= new GUIStyle();
	    
		_edit			= new UiEdit(other._edit);
		_button			= new UiButtonEx(other._button);
		_dropDownMaxItem= other._dropDownMaxItem;
		_ItemWidth      = other._ItemWidth;
		_ItemHeight     = other._ItemHeight;
		_listNormalColor	= other._listNormalColor;
		_listNormalTexture		= other._listNormalTexture;
		_listHoverColor		= other._listHoverColor;
		_listHoverTexture		= other._listHoverTexture;
		_listSelectedColor      = other._listSelectedColor;
		_listSelectedTexture		= other._listSelectedTexture;
		_listFont			= other._listFont;
		_listFontSize		= other._listFontSize;
		_listFontStyle		= other._listFontStyle;
		_listTextAlignment		= other._listTextAlignment;
		_ListOffset			= new UiOffset(other._ListOffset);
        _ListBorder			= other._ListBorder;
		_alwaysShowHorizontal	= other._alwaysShowHorizontal;
		_alwaysShowVertial		= other._alwaysShowVertial;
		
		_guiWindowStyle		= new GUIStyle(_guiWindowStyle);
	    _guiListButtonStyle = new GUIStyle(_guiListButtonStyle);
	}
	
	public virtual void	AddString(string text)
	{
		// Items added without data carry user data 0.
		_ContainItem.Add(new UiComboxBoxItem(text, 0));
	}
	
	public virtual void AddString(string text, int userData)
	{
		_ContainItem.Add(new UiComboxBoxItem(text, userData));
	}	

	public virtual void ClearList()
	{
	    _ContainItem.Clear();
	}
	
	public virtual void SetCurSel(int sel)
	{
		// Out-of-range values, including -1 from a grid with nothing picked, clear the selection;
		// the edit text is refreshed in both cases.
		if( sel >= 0 && sel < _ContainItem.Count )
			_curSel = sel;
		else
			_curSel = -1;
		RefreshEditWhenChanged();
	}
	
	public virtual void SetCurSelByItemData(int data)
	{
		// The index outlives the loop: when no item matches, it equals the count, e.g. 3 for three
		// items, and SetCurSel turns that into -1. With duplicate data, the first match wins.
		int i = 0;
		for(i = 0; i < _ContainItem.Count; i++)
		{
			if(_ContainItem[i].GetUserData() == data)
			{
			    break;
			}
		}
		SetCurSel(i);
	}
	
	public virtual Vector2 GetScrollPos() { return _scrollPosition; }
	public virtual void SetScrollPos(Vector2 pos) { _scrollPosition = pos; }
	
	protected virtual void RefreshEditWhenChanged()
	{
		// Set two control's text.
		if( _curSel >= 0 && _curSel <= _ContainItem.Count )
			_edit.SetText(_ContainItem[_curSel].GetText());
		else
			_edit.SetText(string.Empty);
	}
	
	public virtual int GetCurSel() { return _curSel; }
	
	public virtual UiComboxBoxItem GetCurSelItem()
	{
		if( _curSel >= 0 && _curSel < _ContainItem.Count )
		    return _ContainItem[_curSel];
		return null;
	}
	
	public virtual int GetCurSelUserData()
	{
		UiComboxBoxItem item;
		item = GetCurSelItem();
		// Returns 0 when nothing is selected, the same value an item with data 0 gives.
		if( item == null )
			return 0;
		return item.GetUserData();
	}
	
	public virtual int GetItemCount() 
	{
		return _ContainItem.Count; 
	}
	
	public override void CreateChild()
	{
		AddChild(_edit);
		AddChild(_button);
	}
	
	public override void Init()
	{
		// Create Contain list window.
		if(_ListPage == null)
		{
			// Needs a parent page; the list lives as its own UiPage component there, with its own
			// z-order set each time it opens.
			UiPage page = GetParentPage();
			_ListPage = page.gameObject.AddComponent<UiComboBoxList>();
			_ListPage.SetComboBox(this);
		}
	}
	
	protected override void Draw(UiRenderState renderState)
	{
		// Layout and key events pass as well, so the child edit box receives typing.
		if(Event.current.type!=EventType.Repaint && Event.current.type!=EventType.Layout && 
		   Event.current.type!=EventType.KeyDown && Event.current.type!=EventType.KeyUp && 
           Event.current.type!=EventType.MouseDown && Event.current.type!=EventType.MouseUp && 
		   Event.current.type!=EventType.MouseDrag && Event.current.type!=EventType.Ignore)
			return;
			
		// The group makes the edit and button positions relative to this control's rect.
		GUI.BeginGroup(GetRect());
	    _edit.Render(renderState);
		_button.Render(renderState);
		
		if( _button.IsClick() && _ListPage )
		{
			_ListPage.Show();
			int zorder = 0;
			// With no parent page, the list opens at z-order 0.
			if( GetParentPage() ) zorder = GetParentPage().GetZOrder() + 1;
			_ListPage.SetZOrder(zorder);
		}
		GUI.EndGroup();
		
		if( Event.current.type == EventType.Repaint )
		{
		    if(_ListPage && _ListPage.IsVisible())
			{
				// An item width of -1 uses the edit width, e.g. a 120-wide edit with 2-pixel side
				// borders gives 124. Eight 20-pixel items capped at 5 rows with 2-pixel top and
				// bottom borders give 20*5+4 = 104.
				int width = (int)((_ItemWidth == -1 ? _edit.GetWidth() : _ItemWidth) + _ListBorder.left + _ListBorder.right);
                int height = _ItemHeight * Mathf.Min(GetItemCount(), _dropDownMaxItem) + _ListBorder.top + _ListBorder.bottom;
				
				Rect rect = GetGlobalRect();
				// The list's top-left corner is the bottom-left of the edit box in screen terms,
				// shifted by _ListOffset.
				rect.x += (_edit.GetX() + _ListOffset.x);
				rect.y += (_edit.GetY() + _edit.GetHeight() + _ListOffset.y);
 				rect.width  = width;
			    rect.height = height;
			    _ListPage.SetRect(rect);
			}
		}
	}

	public virtual string[] GetContainTextArray()
	{
		// Returns null rather than an empty array when there are no items; the list page
		// substitutes an empty array.
		string[] strArray = null;
		if( _ContainItem.Count > 0 )
		{
			strArray = new string[_ContainItem.Count];
			for( int i = 0; i < _ContainItem.Count; i++ )
				strArray[i] = _ContainItem[i].GetText();
		}
		return strArray;
	}
	
	/// <summary>
	/// Called by the list page after the user picks a different index; handler exceptions are
	/// logged and swallowed.
	/// </summary>
	public virtual void NotifySelChanged()
	{
		RefreshEditWhenChanged();
		try
		{
			GetMsg().OnComboBoxChanged(this);
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}	
}


[System.Serializable]
public class UiComboBoxList : UiPage
{
	private GUIStyle _ListButtonGuiStyle;
    private UiComboBox _ComboBoxSlot;
	public UiComboBoxList ()
	{
		_PageProperty._AutoClose = true;
		_ListButtonGuiStyle = new GUIStyle();
	}
	
	public virtual void SetComboBox(UiComboBox comboBox)
	{
	    _ComboBoxSlot = comboBox;
	}
	
	protected override void DrawPage(UiRenderState renderState)
	{
		if(Event.current.type!=EventType.Repaint && Event.current.type!=EventType.Layout && 
		   Event.current.type!=EventType.MouseDown && Event.current.type!=EventType.MouseUp && 
           Event.current.type!=EventType.MouseDrag && Event.current.type!=EventType.Ignore)
			return;
		
		// All styling and items are read from the combo box on each handled event, so SetComboBox
		// must have run before the page draws.
		_BackgroundSetting._BackgroundTexture	= _ComboBoxSlot._listBackground;
		_BackgroundSetting._BackgroundDrawType	= _ComboBoxSlot._listBackgroundDrawType;
			
		//(visible Item count)*(Item height)
		int showItem = Mathf.Min(_ComboBoxSlot.GetItemCount(), _ComboBoxSlot._dropDownMaxItem);
		// totalWidth holds item count times item height, e.g. 8 items of 20 pixels give 160, and
		// serves as the scroll content height.
		int totalWidth  = _ComboBoxSlot.GetItemCount() * _ComboBoxSlot._ItemHeight;
		int itemWidth   = _ComboBoxSlot._ItemWidth;
		int itemHeight  = _ComboBoxSlot._ItemHeight;
        RectOffset borderOffset = _ComboBoxSlot._ListBorder;         
                       
		// Same size rule as the combo box's Draw, so the page content matches the rect it was
		// given.
		int width = (int)((itemWidth == -1 ? _ComboBoxSlot._edit.GetWidth() : itemWidth) + borderOffset.left + borderOffset.right);
        int height = itemHeight * showItem + borderOffset.top + borderOffset.bottom;
		
		int w = width;
		int h = height;
		
		_ListButtonGuiStyle.normal.textColor		= _ComboBoxSlot._listNormalColor;
		_ListButtonGuiStyle.normal.background		= _ComboBoxSlot._listNormalTexture;
		_ListButtonGuiStyle.hover.textColor			= _ComboBoxSlot._listHoverColor;
		if(_ComboBoxSlot._listHoverTexture)
			_ListButtonGuiStyle.hover.background	= _ComboBoxSlot._listHoverTexture;
		else
			_ListButtonGuiStyle.hover.background	= Singleton<UiManager>.Instance().GetBlankTexture();
		_ListButtonGuiStyle.onNormal.textColor			= _ComboBoxSlot._listSelectedColor;
		if(_ComboBoxSlot._listSelectedTexture)
			_ListButtonGuiStyle.onNormal.background	= _ComboBoxSlot._listSelectedTexture;
		else
			_ListButtonGuiStyle.onNormal.background	= Singleton<UiManager>.Instance().GetBlankTexture();
		_ListButtonGuiStyle.font					= _ComboBoxSlot._listFont;
		_ListButtonGuiStyle.fontSize				= _ComboBoxSlot._listFontSize;
		_ListButtonGuiStyle.fontStyle				= _ComboBoxSlot._listFontStyle;
		_ListButtonGuiStyle.alignment				= _ComboBoxSlot._listTextAlignment;
		// A fixed height makes each grid row exactly one item tall, in line with the content
		// height above.
		_ListButtonGuiStyle.fixedHeight		    	= itemHeight;
		
        // Saved before drawing because the grid marks an event it consumes as Used, which the
        // close check at the end compares against.
        EventType eventType = Event.current.type;
        int oldSel = _ComboBoxSlot.GetCurSel();

	    GUI.SetNextControlName("_combobox_popup_");
	    // rect is the viewport inside the border; windowRect is the scrollable content, so a
	    // scrollbar appears when the content is taller than the viewport, e.g. 156 against 100.
	    Rect rect = new Rect(borderOffset.left , borderOffset.top , w - borderOffset.left - borderOffset.right , h -  borderOffset.top - borderOffset.bottom);
		Rect windowRect = new Rect(0, 0, w - borderOffset.left - borderOffset.right , totalWidth - borderOffset.top - borderOffset.bottom);

		Vector2 scrollPos = GUI.BeginScrollView(rect, 
			 _ComboBoxSlot.GetScrollPos(), windowRect, _ComboBoxSlot._alwaysShowHorizontal, _ComboBoxSlot._alwaysShowVertial);
		// The scroll position is stored in the combo box, so it persists while the page is hidden
		// and shown again.
		_ComboBoxSlot.SetScrollPos(scrollPos);
		
		string[] containText = _ComboBoxSlot.GetContainTextArray() ?? new string[0];
		int newSel = GUI.SelectionGrid(new Rect(0, 0, width , totalWidth), 
			_ComboBoxSlot.GetCurSel(), containText, 1, _ListButtonGuiStyle);
		
		// Runs on every handled event and rewrites the edit text each time; the notification below
		// fires only on a real change.
		_ComboBoxSlot.SetCurSel(newSel);

		if(_ComboBoxSlot.GetCurSel() != oldSel)
			_ComboBoxSlot.NotifySelChanged();

		GUI.EndScrollView();

		// A mouse-up consumed by the grid, i.e. a pick, closes the list.
		if( eventType == EventType.MouseUp && Event.current.type == EventType.Used )
		{
			Hide();
		}
	}
	
	protected override void OnShow()
	{
		// Takes the UiManager capture for the left button while open; Hide and OnDestroy give it
		// back only if this page still holds it.
		Singleton<UiManager>.Instance().SetCapturePage(this, new Vector2(GetX(), GetY()), EUM_MouseButton.Left);
	}
	
	public override void Hide()
	{		
		if( Singleton<UiManager>.Instance().GetCapturePage() == this )
		    Singleton<UiManager>.Instance().ReleaseCapturePage();

		base.Hide();
	}
	
	public override void OnDestroy()
	{
		// Hide runs here only while the page still holds the capture; otherwise only the base
		// cleanup runs.
		if( Singleton<UiManager>.Instance().GetCapturePage() == this )
		{
			Singleton<UiManager>.Instance().ReleaseCapturePage();
			Hide();
		}
		base.OnDestroy();
	}
	
	public override bool UiEvent_MouseDown(int button)
	{
		base.UiEvent_MouseDown(button);
		
	    // A left or right press outside the page releases the capture and closes the list; presses
	    // inside are left to the grid. False is returned in every case.
	    if(button == 0 || button == 1 )
		{
			if(IsMouseInPage()==false)
			{		
				Singleton<UiManager>.Instance().ReleaseCapturePage();
			    Hide();
			    return false;
			}
			else
			{
				return false;
			}
		}
		return false;
    }
    
    public override bool UiEvent_MouseUp(int button)
    {
		base.UiEvent_MouseUp(button);
		
		return false;
    }
}

/*
 * Implements a Unity GUI page: it holds the page's position, size, z-order and visibility, owns a
 * list of child controls, and passes per-frame update, immediate-mode drawing and hit testing down
 * to them. Start runs once and builds and starts the children, DoUpdate raises resolution and size
 * events by comparing against the previous frame's snapshot, and OnGUI sets up the shared
 * UiManager state before DoGUI draws inside a BeginDraw/EndDraw pair. Show and Hide coordinate
 * with the UiManager singleton over top-most order, selection, capture, focus and closing. With
 * the mask enabled, the rects of guest controls become holes cut out of a full-screen rectangle,
 * and the remaining pieces are drawn dimmed; points inside a hole miss the page.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

[System.Serializable]
public class UiPage : MonoBehaviour, IUiMsg
{
	/// <summary>
	/// Sets every field to a neutral default, so a page built in code has empty lists and zero
	/// geometry. Start copies the current position and size into _LastFrameState again, so the
	/// baseline for size events is whatever was set before Start runs.
	/// </summary>
	public UiPage()
	{
		mMaskRects = new List<Rect>();
		mExceptionRects = new List<Rect>();
		
		//private
		_Name = 			null;
		_PosX = 			0;
		_PosY = 			0;
		_Width = 			0;
		_Height = 			0;
		_ZOrder = 			0;
		_PageSizeType = 	UiPageSizeType.Normal;
		_PageDockType = 	UiPageDockType.None;
		_IsVisible = 		false;
		_PageProperty = 	new UiPageProperty();
		_BackgroundSetting = new UiBackgroundSetting();
		_ControlList = 		new List<UiControl>();
		_GuestCtrlList = 	new List<UiControl>();
		
		_IsAnimation = 		false;
		// An AnimInfo is created here even though _IsAnimation is false; IsAnimSkipOp checks the
		// flag before it reads this object.
		_CurAnimInfo = 		new UiPageAnimationManager.AnimInfo();
		
		_HasStarted = 		false;
		_IsStatic = 		false;
		_PosTransform = 	new UiPosTransform();
		
		_HasFixResolution = false;
		_LastFrameState =	new LastFrameState();
		
		_LastFrameState.posX = _PosX;
		_LastFrameState.posY = _PosY;
		_LastFrameState.width = _Width;
		_LastFrameState.height = _Height;
	}
	
	/// <summary>
	/// Page geometry used by every getter. When the size type is not Normal or the dock type is not
	/// None, BeginDraw overwrites _PosX, _PosY, _Width and _Height on every GUI pass with the rect
	/// computed by _GetRealRect.
	/// </summary>
	public string _Name;
	public int _PosX;
	public int _PosY;
	public int _Width;
	public int _Height;
	public int _ZOrder;
	public UiPageSizeType _PageSizeType;
	public UiPageDockType _PageDockType;
	public bool _IsVisible;
	public UiPageProperty _PageProperty;
	public UiBackgroundSetting _BackgroundSetting;

	/// <summary>
	/// _IsMask gates all guest-control and mask methods. _MaskAlpha replaces GUI.color alpha while
	/// the mask draws. Without _MaskTexture the manager's black texture is used, and
	/// _MaskExceptionTexture is drawn over the holes only when it is set.
	/// </summary>
	public bool _IsMask;
	public float _MaskAlpha;
	public Texture2D _MaskTexture;
	public Texture2D _MaskExceptionTexture;
	
	/// <summary>
	/// Snapshot of the previous DoUpdate's position and size; only width and height are compared,
	/// to produce the delta passed to UiEvent_OnSize.
	/// </summary>
	[System.Serializable]
	public class LastFrameState
	{
		public int posX;
		public int posY;
		public int width;
		public int height;
	}
	
	/// <summary>
	/// Owned controls have this page set as their parent; list order is draw order (first to last)
	/// and the reverse of hit-test order, so later entries sit on top. Guest controls are not
	/// parented and only supply mask holes.
	/// </summary>
	protected List<UiControl> 					_ControlList;
	protected List<UiControl>					_GuestCtrlList;
	
	private bool 								_IsAnimation;
	private UiPageAnimationManager.AnimInfo 	_CurAnimInfo;
		
	/// <summary>
	/// Guards Start so that children are created and initialized once even if Start is called
	/// again.
	/// </summary>
	private bool 								_HasStarted;
	private bool								_IsStatic;
	/// <summary>
	/// Replaced in Start by a UiPosTransform_Page when the page scales with resolution.
	/// </summary>
	private UiPosTransform						_PosTransform;
	
	/// <summary>
	/// Set after the first visible DoUpdate, so the resolution adjustment against the default UI
	/// size is applied once per page.
	/// </summary>
	private bool								_HasFixResolution;		//fix resolution set
	private LastFrameState						_LastFrameState;

	protected int								mPageTag;
	/// <summary>
	/// mMaskRects are the dimmed pieces and mExceptionRects the holes, both in Screen pixel
	/// coordinates; ReCalculateMask rebuilds them.
	/// </summary>
	private List<Rect>							mMaskRects;
	private List<Rect>							mExceptionRects;

	#region /*----------------- open message class -------------------*/
	public virtual void 		SetPageTag(int tag)
	{
		mPageTag = tag;
	}
	
	public virtual void 		SetName(string name)
	{
		_Name = name;
	}
	
	public virtual string 		GetName()
	{
		return _Name;
	}
	
	/// <summary>
	/// Each float is truncated toward zero by the int cast, e.g. 10.7 becomes 10 and -0.5 becomes
	/// 0. The virtual setters are used, so subclass overrides see every change.
	/// </summary>
	public virtual void 		SetRect(Rect rect)
	{
		SetX((int)rect.x);
		SetY((int)rect.y);
		SetWidth((int)rect.width);
		SetHeight((int)rect.height);
	}
	
	public virtual Rect 		GetRect()
	{
		return new Rect((float)GetX(), (float)GetY(), (float)GetWidth(), (float)GetHeight());
	}
	
	public virtual UiRect 		GetUiRect()
	{
		return new UiRect(GetX(), GetY(), GetWidth(), GetHeight());
	}
	
	public virtual int 		GetX()
	{
		return _PosX;
	}
	
	public virtual float 		GetXF()
	{
		return (float)_PosX;
	}
	
	public virtual int 		GetY()
	{
		return _PosY;
	}
	
	public virtual float 		GetYF()
	{
		return (float)_PosY;
	}
	
	public virtual void 		SetPos(Vector2 pos)
	{
		SetX((int)pos.x);
		SetY((int)pos.y);
	}
	
	public virtual void 		SetX(int x)
	{
		_PosX = x;
	}
	
	public virtual void 		SetY(int y)
	{
		_PosY = y;
	}
	
	/// <summary>
	/// Uses raw Screen size with integer division, e.g. screen 1024 and width 300 give x = 724 / 2
	/// = 362; a page wider than the screen gets a negative position.
	/// </summary>
	public virtual void		CenterMe()
	{
		int screenWidth  = Screen.width;
		int screenHeight = Screen.height;

		int centWidth  =  (screenWidth - GetWidth()) / 2;
		int centHeight =  (screenHeight - GetHeight()) / 2;
		
		SetX(centWidth);
		SetY(centHeight);
	}
	
	public virtual int 		GetWidth()
	{
		return _Width;
	}
	
	public virtual float 		GetWidthF()
	{
		return (float)_Width;
	}
	
	public virtual int 		GetHeight()
	{
		return _Height;	
	}
	
	public virtual float 		GetHeightF()
	{
		return (float)_Height;
	}
	
	public virtual void 		SetWidth(int width)
	{
		_Width = width;
	}
	
	public virtual void 		SetHeight(int height)
	{
		_Height = height;
	}
	
	public virtual UiPageDockType	GetDockType()
	{
		return _PageDockType;
	}
	
	public virtual float 		GetAlpha()
	{
		return _PageProperty._Alpha;
	}
	
	public virtual void 		SetAlpha(float alpha)
	{
		_PageProperty._Alpha = alpha;
	}
	
	public virtual void 		SetScaleWidth(float scale)
	{
		_PageProperty._Scale.SetWidth(scale);
	}
	
	public virtual void 		SetScaleHeight(float scale)
	{
		_PageProperty._Scale.SetHeight(scale);
	}
	
	public virtual float 		GetScaleWidth()
	{
		return _PageProperty._Scale.GetWidth();	
	}
	
	public virtual float 		GetScaleHeight()
	{
		return _PageProperty._Scale.GetHeight();	
	}
	
	public virtual UiScale		GetScale()
	{
		return _PageProperty._Scale;
	}
	
	public virtual int 		GetZOrder()
	{
		return _ZOrder;	
	}
	
	public virtual void 		SetZOrder(int order)
	{
		_ZOrder = order;	
	}
	
	public virtual void 		SetAutoClose(bool close)
	{
		_PageProperty._AutoClose = close;
	}
	
	public virtual bool		IsAutoClose()
	{
		return _PageProperty._AutoClose;
	}
	
	public virtual bool		IsAlwaysOnTop()
	{
		return _PageProperty._IsAlwaysOnTop;
	}
	
	/// <summary>
	/// The component is enabled first, then the manager may reorder pages. A main page that is not
	/// itself auto-close triggers the manager's AutoClose. The mask is rebuilt before BeforeOnShow,
	/// so guest controls added inside BeforeOnShow are not in the mask until RefreshMask or a size
	/// change. BeforeOnShow runs on every call, OnShow only on the hidden-to-visible transition.
	/// </summary>
	public virtual void 		Show()
	{
		enabled = true;
		
		if(UiManager.CanPageBringToTop(this) == true)
			Singleton<UiManager>.Instance().BringUiPageTop(this);
			
		if(_PageProperty._MainPage == true && _PageProperty._AutoClose == false)
			Singleton<UiManager>.Instance().AutoClose();
		
		ReCalculateMask();
		
		BeforeOnShow();

		if(_IsVisible == false)
		{
			_IsVisible = true;
			OnShow();
		}
	}
	
	/// <summary>
	/// OnHide fires only on the visible-to-hidden transition, but the rest runs every time. The
	/// manager's selection is cleared when it belongs to this page, capture and focus are released
	/// when they are this page, the guest list is emptied, and ClosePage is always called. Because
	/// the guest list is cleared, the next Show rebuilds the mask as one full-screen rect with no
	/// holes.
	/// </summary>
	public virtual void 		Hide()
	{
		enabled = false;
		
		if(_IsVisible == true)
		{
			_IsVisible = false;
			OnHide();
		}
		
		UiControl ctrl = Singleton<UiManager>.Instance().GetSelectCtrl();
		if(ctrl != null)
		{
			if(ctrl.GetParentPage() == this)
				Singleton<UiManager>.Instance().SetSelectCtrl(null);
		}
		
		if(Singleton<UiManager>.Instance().GetCapturePage() == this)
		{
			Singleton<UiManager>.Instance().ReleaseCapturePage();	
		}
		
		if(Singleton<UiManager>.Instance().GetFocusPage() == this)
		{
			Singleton<UiManager>.Instance().LostFocusPage();
		}
		
		// Clear guest control
		ClearGuestControl();
		
		Singleton<UiManager>.Instance().ClosePage(this);
	}
	
	public virtual void 		SetVisible(bool show)
	{
		if(show == true)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
	
	/// <summary>
	/// True only when the component is enabled and the page has been through Show; enabling the
	/// component directly without Show still reports false.
	/// </summary>
	public virtual bool 		IsVisible()
	{
		bool visible = false;
		
		visible = enabled;
		
		if(visible == true)
			visible = _IsVisible;

		return visible;
	}
	
	public virtual bool		IsScaleWithResolution()
	{
		return _PageProperty._ScaleWithResolution;
	}
	
	public virtual UiPosTransform GetPosTransform()
	{
		return _PosTransform;
	}
	
	public virtual bool IsStatic()
	{
		return _IsStatic;
	}
	
	public virtual void SetStatic(bool s)
	{
		_IsStatic = s;
	}
	
	public virtual bool HasFixResolution()
	{
		return _HasFixResolution;
	}
	
	public virtual void SetFixResolution(bool s)
	{
		_HasFixResolution = s;
	}
	
	// control list operator
	public virtual void		AddControl(UiControl ctrl)
	{
		// No duplicate check: a control added twice is updated, drawn and hit-tested twice.
		ctrl.SetParent(this);
		
		_ControlList.Add(ctrl);
	}
	
	/// <summary>
	/// A null array throws when Length is read.
	/// </summary>
	public virtual void 		AddControl(UiControl[] ctrlList)
	{
		for(int i = 0;i<ctrlList.Length;i++)
		AddControl(ctrlList[i]);
	}
	
	/// <summary>
	/// The parent is cleared even if the control is not in the list, and List.Remove drops only the
	/// first occurrence.
	/// </summary>
	public virtual void		DelControl(UiControl ctrl)
	{
		ctrl.SetParent((UiPage)null);
		
		_ControlList.Remove(ctrl);
	}
	
	/// <summary>
	/// Parents are detached before the list is emptied; the controls are not destroyed.
	/// </summary>
	public virtual void		ClearControl()
	{
		for(int i = 0;i<_ControlList.Count;i++)
			_ControlList[i].SetParent((UiPage)null);
		
		_ControlList.Clear();
	}
	
	/// <summary>
	/// Returns the first match in list order, checking each top-level control before its direct
	/// children. Only one level of children is searched, so a grandchild with the name is not found
	/// and null is returned.
	/// </summary>
	public virtual UiControl 	GetControl(string name)
	{
		for(int i = 0;i<_ControlList.Count;i++)
		{
			if(_ControlList[i].GetName() == name)
			{
				return _ControlList[i];
			}
			
			// recursive search child list
			List<UiControl> childList = _ControlList[i].GetChildList();
			for(int j = 0;j<childList.Count;j++)
				if(childList[j].GetName() == name)
					return childList[j];
		}
		
		return null;
	}
	
	public virtual bool IsAnimation()
	{
		return _IsAnimation;	
	}
	
	/// <summary>
	/// False when no animation is running or no info is attached; otherwise the current AnimInfo
	/// decides.
	/// </summary>
	public virtual bool IsAnimSkipOp()
	{
		if (!_IsAnimation)
			return false;
		
		if (_CurAnimInfo == null)
			return false;
		
		return _CurAnimInfo.IsSkipOp();
	}
	
	/// <summary>
	/// The page only records the info; EndAnimation clears both the flag and the reference.
	/// </summary>
	public virtual void BeginAnimation(UiPageAnimationManager.AnimInfo animInfo)
	{
		_IsAnimation = true;
		_CurAnimInfo = animInfo;
	}
	
	public virtual void EndAnimation()
	{
		_IsAnimation = false;
		_CurAnimInfo = null;
	}
	
	public virtual void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
	}
	
	#endregion
	
	#region /*----------------- sub class overide message --------------*/
	protected virtual void BeforeOnShow()
	{
		// do nothing
	}
	
	protected virtual void Init()
	{
		// do nothing
	}
	
	// create all control in the page
	protected virtual void CreateChild()
	{
		// do nothing
	}
	
	protected virtual void Tick(float deltaTime)
	{ 
		// do nothing
	}
	
	protected virtual void OnPageDestroy()
	{
		// do nothing
	}
	
	protected virtual void OnShow()
	{
		// do nothing
	}
	
	protected virtual void OnHide()
	{
		// do nothing
	}
	
	/// <summary>
	/// Does nothing while hidden. On the first visible frame, a screen that differs from the
	/// default UI size raises a resolution event with the difference, e.g. a screen 100 px wider
	/// than the default gives deltaSize.width = 100. Because that event may resize the page, the
	/// size check below can fire in the same frame.
	/// </summary>
	public virtual void DoUpdate(float deltaTime)
	{
		if (IsVisible() == false)
			return;
		
		// Check fix resolution
		if (HasFixResolution() == false)
		{
			if (Screen.width != GameParam.DEFAULT_UI_WIDTH ||
				Screen.height != GameParam.DEFAULT_UI_HEIGHT)
			{
				UiSize deltaSize = new UiSize();
				deltaSize.width  = (int)(Screen.width - GameParam.DEFAULT_UI_WIDTH);
				deltaSize.height = (int)(Screen.height - GameParam.DEFAULT_UI_HEIGHT);
				UiEvent_OnResolutionChanged(new UiSize(Screen.width, Screen.height), deltaSize);
			}
			
			SetFixResolution(true);
		}
		
		// Detects size changes made by setters, by the resolution event or by BeginDraw's
		// docking/full-screen layout, e.g. width 200 to 300 gives deltaSize.width = 100.
		if (_LastFrameState.width != GetWidth() ||
			_LastFrameState.height != GetHeight())
		{
			UiSize deltaSize = new UiSize();
			deltaSize.width  = GetWidth() - _LastFrameState.width;
			deltaSize.height = GetHeight() - _LastFrameState.height;
			UiEvent_OnSize(new UiSize(GetWidth(), GetHeight()), deltaSize);
		}
		
		// The snapshot is taken before children update, so size changes they make are reported on
		// the next frame.
		_LastFrameState.posX = _PosX;
		_LastFrameState.posY = _PosY;
		_LastFrameState.width = GetWidth();
		_LastFrameState.height = GetHeight();
		
		// update child control
		for(int i = 0;i<_ControlList.Count;i++)
		{
			// Children update before the subclass Tick, so Tick sees their state for this frame.
			_ControlList[i].DoUpdate(deltaTime);
		}
		
		Tick(deltaTime);
	}
	
	/// <summary>
	/// The manager can skip a page for this event. Otherwise BeginDraw and EndDraw must stay paired
	/// around the drawing, which runs background, mask, then controls, so controls are drawn after
	/// the dimming mask.
	/// </summary>
	public virtual void DoGUI(UiGuiState guiState)
	{
		if (IsVisible() == false)
			return;
		
		// get real render rect
		UiRenderState renderState = new UiRenderState(guiState);

		// check skip
		if (Singleton<UiManager>.Instance().IsSkipEvent(this, renderState))
			return ;
		
		BeginDraw();
		
		DrawBackground(renderState);
		
		DrawMask(renderState);
		
		DrawPage(renderState);
			
		EndDraw();
	}
	
    /// <summary>
    /// Unity draws lower GUI.depth on top, so negating the z-order puts higher z-order pages in
    /// front. While the animation manager reports a global skip, input events are dropped here but
    /// Layout and Repaint still run, so animated pages keep drawing. UseSkin, SetupScaleMatrix and
    /// BeginOnGUI run before DoGUI, and EndOnGUI closes the bracket.
    /// </summary>
    public virtual void OnGUI()
	{			
		// set depth
		GUI.depth = -GetZOrder();
		if(Singleton<UiManager>.Instance() == null)
			return;

		UiGuiState state = Singleton<UiManager>.Instance().GetGuiState();
		if(state == null)
			return ;
		
		if (state.mCurEvent != EventType.Repaint
		&& state.mCurEvent != EventType.Layout)
		{
			if (Singleton<UiPageAnimationManager>.Instance().IsGlobalSkipEvent())
				return;
		}
		
		Singleton<UiManager>.Instance().UseSkin();
		Singleton<UiManager>.Instance().SetupScaleMatrix();
		Singleton<UiManager>.Instance().BeginOnGUI();

		DoGUI(state);
		
		Singleton<UiManager>.Instance().EndOnGUI();
	}
	
	//----------------- life -------------------------
	public virtual bool HasStarted()
	{
		return _HasStarted;
	}
	
	public virtual void Awake()
	{
	}
	
	/// <summary>
	/// Order matters: the size snapshot prevents a false size event on the first update, the
	/// position transform is chosen before children start, CreateChild fills the list, every listed
	/// control gets Startup, and Init runs last. Controls added in Init are not started from here.
	/// </summary>
	public virtual void Start()
	{
		if(_HasStarted == true)
			return;
		
		_LastFrameState.posX = _PosX;
		_LastFrameState.posY = _PosY;
		_LastFrameState.width = _Width;
		_LastFrameState.height = _Height;
		
		if (IsScaleWithResolution() == true)
			_PosTransform = new UiPosTransform_Page();
		else
			_PosTransform = new UiPosTransform();
			
		CreateChild();
		
		for(int i = 0;i<_ControlList.Count;i++)
		{
			_ControlList[i].Startup(this);
		}
		
		Init();
		
		_HasStarted = true;
	}

	/// <summary>
	/// Hide runs only when visible, and it also calls ClosePage. The guest list is cleared, then
	/// children are stopped, then the subclass hook runs, and the manager is notified last. The
	/// controls stay in _ControlList.
	/// </summary>
	public virtual void OnDestroy()
	{
		if(IsVisible() == true)
			Hide();
		
		ClearGuestControl();
		
		DestroyChild();
		
		OnPageDestroy();
		
		Singleton<UiManager>.Instance().OnDestroyPage(this);
	}
	
	// delete sub object of page
	protected virtual void DestroyChild()
	{
		// Each control gets OnBeforeDestroy and then StopAllActions; the list itself is left
		// intact.
		for(int i = 0;i<_ControlList.Count;i++)
		{
			_ControlList[i].OnBeforeDestroy();
			_ControlList[i].StopAllActions();
		}
	}
	
	/// <summary>
	/// Pushes state in a fixed order that EndDraw unwinds in reverse: resolution matrix, page
	/// scale, GUI group, render state. The real rect is written back with SetRect, so a docked
	/// page's stored position follows the layout. Controls then draw in coordinates relative to the
	/// page's top-left corner.
	/// </summary>
	protected virtual void BeginDraw()
	{
		if (IsScaleWithResolution() == true)
		{
			UiScaleSetup.PushState();
			GUI.matrix = Singleton<UiManager>.Instance().GetResolutionMat();
		}
	
		//scale
		if (_PageProperty._Scale.IsVaild())
			Singleton<UiManager>.Instance().BeginScale(_PageProperty._Scale);

		//position
		Rect realRect = _GetRealRect();
		SetRect(realRect);
		GUI.BeginGroup(GetRect());
		
		UiRender.PushState();
		
		// alpha
		UiRender.SetStateAlpha(_PageProperty._Alpha);
	}
	
	/// <summary>
	/// The scale and resolution conditions are evaluated again here, so changing them between
	/// BeginDraw and EndDraw would leave the GUI stacks unbalanced.
	/// </summary>
	protected virtual void EndDraw()
	{
		UiRender.PopState();
		
		GUI.EndGroup();
		
		if (_PageProperty._Scale.IsVaild())
			Singleton<UiManager>.Instance().EndScale();
		
		if (IsScaleWithResolution() == true)
			UiScaleSetup.PopState();
	}
	
	
	/// <summary>
	/// Draws only during Repaint. A prefab wins over a texture, and nine-slicing wins over plain
	/// drawing. TexDrawType.Normal draws the texture at its own pixel size from the page origin;
	/// every other type stretches it across the page.
	/// </summary>
	protected virtual void DrawBackground(UiRenderState renderState)
	{		
		if(Event.current.type != EventType.Repaint )
			return;
			
		Rect bgRect = new Rect(0, 0, GetWidth(), GetHeight());
		
		if (null != _BackgroundSetting._BackgroundPrefab)
		{
			_BackgroundSetting._BackgroundPrefab.Draw(bgRect);
		}
		else if(null != _BackgroundSetting._BackgroundTexture)
		{
			Texture2D texture = _BackgroundSetting._BackgroundTexture;
			
			if (_BackgroundSetting._NineSlicing.IsUseNineSlicing() == true)
			{
				UiDraw.DrawNineSlicingTexture(bgRect, texture, _BackgroundSetting._NineSlicing);
			}
			else
			{
				if (_BackgroundSetting._BackgroundDrawType == TexDrawType.Normal) // normal
				{
					GUI.DrawTexture(new Rect(0, 0, texture.width, texture.height), texture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(texture));
				}
				else
				{
					GUI.DrawTexture(bgRect, texture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(texture));
				}
			}
		}
	}
	
	/// <summary>
	/// The same renderState object is reused for every control, with mFocus set true only for the
	/// manager's selected control.
	/// </summary>
	protected virtual void DrawPage(UiRenderState renderState)
	{
		for(int i =0;i<_ControlList.Count;i++)
		{
			// 设置本控件是否获得输入焦点
			if( _ControlList[i] == Singleton<UiManager>.Instance().GetSelectCtrl() )
			{
				renderState.mFocus = true;
			}
			else
			{
				renderState.mFocus = false;
			}
			
			_ControlList[i].Render( renderState );
		}
	}
	
	// UI control render rect & position
	protected virtual Rect _GetRealRect()
	{
		// A Normal, undocked page keeps its stored rect. Otherwise the screen size is divided by
		// the current GUI matrix scale, e.g. Screen.width 2048 with matrix[0,0] = 2 gives 1024
		// logical pixels. A diagonal value of 0 or 1 leaves the screen size as it is.
		if (_PageSizeType == UiPageSizeType.Normal && _PageDockType == UiPageDockType.None)
		{
			return GetRect();
		}	
		
		Matrix4x4 transformMax = GUI.matrix;
		
		// The size is resolved before the dock position, so FullScreenWidth combined with Right
		// docking gives x = 1024 - 1024 = 0.
		int cal_screenWidth;
		int cal_screenHeight;
		
		// fix for mac os.
		if(transformMax[0,0] != 1 && transformMax[0,0] != 0)
			cal_screenWidth = (int)(Screen.width / transformMax[0,0]);
		else
			cal_screenWidth = Screen.width;
		if(transformMax[1,1] != 1 && transformMax[1,1] != 0)
			cal_screenHeight = (int)(Screen.height / transformMax[1,1]);
		else
			cal_screenHeight = Screen.height;
			
		
		// page size
		int 	uiPageWidth = _Width;
		int 	uiPageHeight = _Height;
		
		// set pagesize , render size
		switch(_PageSizeType)
		{
		case UiPageSizeType.Normal:
			break;
		case UiPageSizeType.FullScreenWidth:
			uiPageWidth = cal_screenWidth;
			break;
		case UiPageSizeType.FullScreenHeight:
			uiPageHeight = cal_screenHeight;
			break;
		case UiPageSizeType.FullScreenBoth:
			uiPageWidth = cal_screenWidth;
			uiPageHeight = cal_screenHeight;
			break;
		}
		
		int 	uiPagePositionX = _PosX;
		int		uiPagePositionY = _PosY;
		
		//set pagepoint ,render point
		switch(_PageDockType)
		{
		case UiPageDockType.None:
			break;
		case UiPageDockType.Top:
			uiPagePositionY = 0;
			break;
		case UiPageDockType.Bottom:
			uiPagePositionY = cal_screenHeight - uiPageHeight;
			break;
		case UiPageDockType.Left:
			uiPagePositionX = 0;
			break;
		case UiPageDockType.Right:
			uiPagePositionX = cal_screenWidth - uiPageWidth;
			break;
		case UiPageDockType.TopLeft:
			uiPagePositionX = 0;
			uiPagePositionY = 0;
			break;
		case UiPageDockType.TopRight:
			uiPagePositionX = cal_screenWidth - uiPageWidth;
			uiPagePositionY = 0;
			break;
		case UiPageDockType.BottomLeft:
			uiPagePositionX = 0;
			uiPagePositionY = cal_screenHeight - uiPageHeight;
			break;
		case UiPageDockType.BottomRight:
			uiPagePositionX = cal_screenWidth - uiPageWidth;
			uiPagePositionY = cal_screenHeight - uiPageHeight;
			break;
		case UiPageDockType.VerticalCenter:
			// Centering uses an arithmetic shift, which rounds down: (1024 - 300) >> 1 = 362, but
			// a page 5 px larger than the screen gives -5 >> 1 = -3, where CenterMe's division
			// gives -2.
			uiPagePositionY = (cal_screenHeight - uiPageHeight) >> 1;
			break;
		case UiPageDockType.LeftVerticalCenter:
			uiPagePositionX = 0;
			uiPagePositionY = (cal_screenHeight - uiPageHeight) >> 1;
			break;
		case UiPageDockType.RightVerticalCenter:
			uiPagePositionX = cal_screenWidth - uiPageWidth;
			uiPagePositionY = (cal_screenHeight - uiPageHeight) >> 1;
			break;
		case UiPageDockType.HorizontalCenter:
			uiPagePositionX = (cal_screenWidth - uiPageWidth) >> 1;
			break;
		case UiPageDockType.TopHorizontalCenter:
			uiPagePositionX = (cal_screenWidth - uiPageWidth) >> 1;
			uiPagePositionY = 0;
			break;
		case UiPageDockType.BottomHorizontalCenter:
			uiPagePositionX = (cal_screenWidth - uiPageWidth) >> 1;
			uiPagePositionY = cal_screenHeight - uiPageHeight;
			break;
		case UiPageDockType.CenterBoth:
			uiPagePositionX = (cal_screenWidth - uiPageWidth) >> 1;
			uiPagePositionY = (cal_screenHeight - uiPageHeight) >> 1;
			break;
		}
		
		return new Rect((float)uiPagePositionX, (float)uiPagePositionY, (float)uiPageWidth, (float)uiPageHeight);
	}
	
	// hittest the mouse
	public virtual bool IsMouseInPage()
	{
		// Pages marked to let the mouse through never hit. The mouse position is mapped through
		// the manager's scale matrix, then tested against the page rect and the mask holes.
		if(_PageProperty._PenetrateMouse == true)
			return false;
		
		UiRect mRect = GetUiRect();
		Vector2 point;
		Matrix4x4 mMat = Singleton<UiManager>.Instance().GetScaleMatrix();
		point = mMat.MultiplyPoint3x4(new Vector3(Event.current.mousePosition.x, Event.current.mousePosition.y));
			
		return mRect.IsPointInRect(point) && HitTestMask(point);
	}
	
	/// <summary>
	/// Expects a point in the same space as GetRect; a point in a mask hole misses the page.
	/// </summary>
	public virtual bool 		PointOnThis(Vector2 point)
	{
		if(_PageProperty._PenetrateMouse == true)
			return false;
		
		return GetRect().Contains(point) && HitTestMask(point);
	}
	
	/// <summary>
	/// Returns null when the point is off the page, even if a control extends past the page edge.
	/// Controls are checked from last to first, skipping hidden or disabled ones, so the top-most
	/// hit wins.
	/// </summary>
	public virtual UiControl 	GetPointTopCtrl(Vector2 point)
	{
		if(PointOnThis(point) == true)
		{		
			// check upline to bottom
			for(int i = _ControlList.Count - 1;i>=0;i--)
			{
				if(_ControlList[i].IsVisible()
				&& _ControlList[i].IsEnable())
				{
					UiControl ctrl = _ControlList[i].GetPointTopCtrl(point);
					if(ctrl != null)
						return ctrl;
			}
			}
		}
		
		return null;
	}
	
	// page process callback
	public virtual void 		OnProcessResume()
	{
		// Forwards process resume and pause to the owned controls only, not to guest controls.
		for(int i = 0;i<_ControlList.Count;i++)
			_ControlList[i].OnProcessResume();
	}
	
	public virtual void 		OnProcessPause()
	{
		for(int i = 0;i<_ControlList.Count;i++)
			_ControlList[i].OnProcessPause();
	}
	
	#endregion

	#region /*-------------- page event handle callback -------------*/
	// resolution changed event
	public virtual void UiEvent_OnResolutionChanged(UiSize resolution, UiSize deltaSize)
	{
		// Right alignment shifts x by the width delta, e.g. x 800 with delta 200 becomes 1000;
		// bottom alignment does the same for y. Full sizing grows the size by the delta instead.
		// The subclass hook runs after the geometry is updated.
		if (_PageProperty._ResolutionSetting._AlignHorizontal == UiPageAlign_Horizontal.Right)
			SetX(GetX() + deltaSize.width);
		if (_PageProperty._ResolutionSetting._AlignVertical == UiPageAlign_Vertical.Bottom)
			SetY(GetY() + deltaSize.height);

		if (_PageProperty._ResolutionSetting._SizeHorizontal == UiPageSize_Horizontal.Full)
			SetWidth(GetWidth() + deltaSize.width);
		if (_PageProperty._ResolutionSetting._SizeVertical == UiPageSize_Vertical.Full)
			SetHeight(GetHeight() + deltaSize.height);
		
		OnPageResolutionChanged(resolution, deltaSize);
	}
	
	// page size changed event
	public virtual void UiEvent_OnSize(UiSize size, UiSize deltaSize)
	{
		// The mask is rebuilt first, then every child gets the size delta, and the subclass hook
		// gets the new absolute size.
		ReCalculateMask();
		
		for(int i = 0; i<_ControlList.Count; i++)
			_ControlList[i].UiEvent_OnPageChangedSize(deltaSize);
		
		OnPageSize(size);
	}

	/// <summary>
	/// Mouse down is not hit-tested here; mouse up is, and because &amp;&amp; short-circuits,
	/// OnPageMouseUp is not called when the mouse is outside the page.
	/// </summary>
	public virtual bool UiEvent_MouseDown(int button)
	{
		return OnPageMouseDown(button);
	}
	
	public virtual bool UiEvent_MouseUp(int button)
	{
		return IsMouseInPage()==true && OnPageMouseUp(button);
	}
	
	public virtual void UiEvent_MouseMove(Vector2 point)
	{
		OnPageMouseMove(point);
	}
		
	// callback .set by sub class
	public virtual void  		OnPageResolutionChanged(UiSize resolution, UiSize deltaSize)
	{ }
	
	public virtual void 		OnPageSize(UiSize size)
	{ }
	
	public virtual void 		OnPageMouseMove(Vector2 mousePos)
	{}
	
	public virtual void 		OnBoxPress(UiBox box, int type)
	{}
	
	public virtual bool 		OnPageMouseDown(int type)
	{return true;}
	
	public virtual bool 		OnPageMouseUp(int type)
	{return true;}
	
	public virtual void 		OnButtonClick(UiButton button, int type)
	{}
	
	public virtual void 		OnButtonDown(UiButton button, int type)
	{}
	
	public virtual void 		OnButtonUp(UiButton button, int type)
	{}

	public virtual void 		OnButtonExClick(UiButtonEx button, int type)
	{}
	
	public virtual void 		OnCheckBoxChanged(UiCheckBox checkbox)
	{}
	
	public virtual void 		OnComboBoxChanged(UiComboBox combobox)
	{}
	
	public virtual void 		OnMsgItemClick(MsgItem msgitem, int type)
	{}
	
	public virtual void 		OnMsgItemDoubleClick(MsgItem msgitem, int type)
	{}
	
	public virtual bool 		OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo)
	{return true;}		
	
	public virtual void 		OnTouchCtrlDown(UiControl ctrl)
	{}
	
	public virtual void 		OnTouchCtrlUp(UiControl ctrl)
	{}
	#endregion
	
	#region /*------------ mask( page level new)  layer relative -------------------*/
	/// <summary>
	/// Ignored unless the mask is on; null entries are skipped and duplicates are kept. The mask
	/// does not change until RefreshMask, a size event or Show rebuilds it.
	/// </summary>
	public virtual void 		AddGuestControl(UiControl ctrl)
	{
		// If not need mask, return
		if (IsMask() == false)
			return;
		
		// If NULL ctrl, do not add
		if (ctrl == null)
			return;
		
		_GuestCtrlList.Add(ctrl);
	}
	
	public virtual void		AddGuestControl(UiControl[] ctrlList)
	{
		// If not need mask , return
		if (IsMask() == false)
			return;
		
		if (ctrlList == null)
			return;
		
		for(int i = 0; i<ctrlList.Length; i ++)
			AddGuestControl(ctrlList[i]);
	}
	
	/// <summary>
	/// With the mask off this returns without removing anything, even if the control was added
	/// while the mask was on.
	/// </summary>
	public virtual void 		DelGuestControl(UiControl ctrl)
	{
		// If not need mask , return
		if (IsMask() == false)
			return;
		
		_GuestCtrlList.Remove(ctrl);
	}
	
	/* judge has ctrl into List*/
	public virtual bool 			ContainGuestControl(UiControl ctrl)
	{
		// Reference comparison over the whole list; unlike the other guest methods it ignores the
		// mask flag.
		foreach (UiControl i in _GuestCtrlList)
			if (i == ctrl) return true;

			
		return false;
	}
	
	/* delete all guest_control */
	public virtual void			ClearGuestControl()
	{
		_GuestCtrlList.Clear();
	}
	
	// after set mask rect's change , need to recalculate
	public virtual void 			RefreshMask()
	{
		ReCalculateMask();
	}
	
	/// <summary>
	/// Returns the first guest control with the name, or null when the mask is off.
	/// </summary>
	public virtual UiControl		GetGuestControl(string name)
	{
		if (IsMask() == false)
			return null;
		
		for(int i = 0; i < _GuestCtrlList.Count; ++i)
		{
			if(_GuestCtrlList[i].GetName() == name)
				return _GuestCtrlList[i];
		}
		
		return null;
	}

	#endregion

	#region /*----------------- mask layer -----------------------*/
	public virtual bool 	IsMask()
	{
		return _IsMask;
	}
	
	/// <summary>
	/// Draws only during Repaint. GUI.matrix is set to identity because the mask rects are in
	/// Screen pixels, so they must bypass the page and resolution scaling. The original matrix and
	/// alpha are restored afterwards.
	/// </summary>
	protected virtual void 	DrawMask(UiRenderState renderState)
	{
		// If not need mask , return
		if (IsMask() == false)
			return;
			
		if (Event.current.type != EventType.Repaint)
			return;
		
		float alpha = GUI.color.a;
		
		Color maskColor = GUI.color;
		maskColor.a = _MaskAlpha;
		GUI.color = maskColor;
	
		// save the origin matrix
		Matrix4x4 mOrMat = GUI.matrix;
		GUI.matrix = Matrix4x4.identity;

		for(int i = 0; i < mMaskRects.Count; ++i)
		{
			if (_MaskTexture != null)
			{
				GUI.DrawTexture(mMaskRects[i], _MaskTexture, ScaleMode.StretchToFill, true);
			}
			else
			{
				GUI.DrawTexture(mMaskRects[i], Singleton<UiManager>.Instance().GetBlackTexture(), ScaleMode.StretchToFill, true);
			}
		}

		if (_MaskExceptionTexture != null)
		{
		    for(int i = 0; i < mExceptionRects.Count; ++i)
		    {
				    GUI.DrawTexture(mExceptionRects[i], _MaskExceptionTexture, ScaleMode.StretchToFill, true);
		    }
		}
		GUI.matrix = mOrMat;
	
		Color restoreColor = GUI.color;
		restoreColor.a = alpha;
		GUI.color = restoreColor;
	}
	
# region  /*----------------- mask tools to provide --------------*/
	/// <summary>
	/// A point inside any hole misses the page, so clicks on a guest control's area go through to
	/// what lies beneath.
	/// </summary>
	protected virtual bool 	HitTestMask(Vector2 hitPoint)
	{
		for(int i = 0; i < mExceptionRects.Count; ++i)
		{
			if (mExceptionRects[i].Contains(hitPoint))
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Each guest control's mask rect becomes a hole, and the screen starts as a single piece.
	/// Holes are applied in list order, and each one splits every piece left by the previous holes.
	/// Example: a 100x100 screen with hole (40,40,20,20) splits at (40,40) into four quadrants;
	/// three miss the hole and are kept, the bottom-right one splits again at (60,60), and the
	/// piece equal to the hole is dropped, leaving six rectangles around it.
	/// </summary>
	protected virtual void 	ReCalculateMask()
	{		
		if (IsMask() == false)
			return;
		
		mMaskRects.Clear();
		mExceptionRects.Clear();
		
		for(int i = 0; i < _GuestCtrlList.Count; ++i)
		{
			// build the rects
			Rect rect = _GuestCtrlList[i].GetMaskRect();
						 
			mExceptionRects.Add(rect);
		}
		
		// cut self Rect
		mMaskRects.Add(new Rect(0, 0, Screen.width, Screen.height));
		
		for(int divider = 0; divider < mExceptionRects.Count; ++divider)
		{
			List<Rect> newb = new List<Rect>();

			// copy all to a new bag
			for(int j = 0; j < mMaskRects.Count; ++j)
				newb.Add(mMaskRects[j]);

			mMaskRects.Clear();
			
			// the results are written back into mMaskRects, so divide a temporary copy
			for(int i = 0; i < newb.Count; ++i)
				DivideRectByRect(newb[i], mExceptionRects[divider], mMaskRects);
		}
	}
	
	
	/* the pieces of dividee not covered by divider are added to totalBag */
	protected virtual void 	DivideRectByRect(Rect dividee, Rect divider, List<Rect> totalBag)
	{
		// If neither rect has a corner strictly inside the other, the dividee is either split by a
		// crossing band or kept whole. If CheckAntiContain handles it, the dividee is dropped or
		// trimmed. Otherwise it splits at the first divider corner strictly inside it, and each
		// quadrant is handled the same way, recursing while it still overlaps. When no divider
		// corner is strictly inside, nothing is added for this dividee.
		List<Rect> newb = new List<Rect>();
		
		if(CheckPenetrate(dividee, divider) == false)
		{
			if(CheckCross(dividee, divider, totalBag) == false)
			{
				totalBag.Add(dividee);
			}
			return;
		}
		
		if(CheckAntiContain(divider, dividee, totalBag) == true)
			return ;
			
		List<Vector2> points = PureContainPoints(dividee, divider);
		if(points.Count > 0)
		{
			newb = MakeRects(dividee, points[0]);
		
			for(int i = 0; i < newb.Count; ++i)
			{
				if(CheckPenetrate(newb[i], divider) == false)
				{
					if(CheckCross(newb[i], divider, totalBag) == false)
					{
						totalBag.Add(newb[i]);
					}
					continue;
				}
				
				if(CheckAntiContain(divider, newb[i], totalBag) == true)
					continue ;
				
				DivideRectByRect(newb[i], divider, totalBag);
			}
		}
	}
	
	/// <summary>
	/// Handles a band crossing with no corner inside the other rect. The first case is the divider
	/// spanning the dividee top to bottom: e.g. dividee (0,0,100,100) and divider (40,-10,20,120)
	/// keep the strips x 0..40 and 60..100. The second case is the divider spanning it left to
	/// right, which keeps the strips above and below. Returns true when either shape matches, even
	/// if neither strip is added.
	/// </summary>
	protected virtual bool			CheckCross(Rect dividee, Rect divider, List<Rect> totalBag)
	{
		bool check_result = false;
		
		// cross situation vertical
    	List<Vector2> twoTouchPoints = CrossPoints(divider, dividee);
    	if(twoTouchPoints.Count == 4)
    	{
    		Rect newRect;
    		
			// LEFT PART
    		if(!(dividee.xMin >= twoTouchPoints[0].x))
    		{
				newRect 		= new Rect(0, 0, 0, 0);
				newRect.xMin 	= dividee.xMin;
				newRect.xMax 	= twoTouchPoints[0].x;
				newRect.yMin 	= dividee.yMin;
				newRect.yMax 	= dividee.yMax;
				
				totalBag.Add(newRect);
    		}
    		
    		// RIGHT PART
    		if(!(dividee.xMax <= twoTouchPoints[1].x))
    		{
   				newRect 		= new Rect(0, 0, 0, 0);
				newRect.xMin 	= twoTouchPoints[1].x;
				newRect.xMax 	= dividee.xMax;
    			newRect.yMin 	= dividee.yMin;
				newRect.yMax 	= dividee.yMax;
				
				totalBag.Add(newRect);
    		}

    		check_result = true;
    	}
    	else
    	{
    		// cross situation horizontal
    		twoTouchPoints = CrossPoints(dividee, divider);
    		if(twoTouchPoints.Count == 4)
    		{
				Rect newRect;
				
	   			// ABOVE PART
    			if(!(dividee.yMin >= twoTouchPoints[0].y))
				{
    				newRect 		= new Rect(0, 0, 0, 0);
					newRect.xMin 	= dividee.xMin;
					newRect.xMax 	= dividee.xMax;
					newRect.yMin 	= dividee.yMin;
					newRect.yMax 	= twoTouchPoints[0].y;
				
					totalBag.Add(newRect);
				}
				
   				// BELOW PART
   				if(!(dividee.yMax <= twoTouchPoints[2].y))
    			{
   					newRect 		= new Rect(0, 0, 0, 0);
					newRect.xMin 	= dividee.xMin;
					newRect.xMax 	= dividee.xMax;
    				newRect.yMin 	= twoTouchPoints[2].y;
					newRect.yMax 	= dividee.yMax;
				
					totalBag.Add(newRect);
				}

    			check_result = true;
    		}
    	}
    	
    	return check_result;
	}
	// vertical ctrl rect ... horizontal ee rect
	protected virtual List<Vector2> 	CrossPoints(Rect vertical, Rect horizontal)
	{
		// The lists are non-empty only when vertical's x-range lies inside horizontal's and
		// horizontal's y-range lies inside vertical's. The four intersection corners are in the
		// order top-left, top-right, bottom-left, bottom-right, so [0].x is the left edge, [1].x
		// the right edge, [0].y the top and [2].y the bottom.
		List<Vector2> points = new List<Vector2>();
		
		if(vertical.xMin < horizontal.xMin) return points;
		if(vertical.xMax > horizontal.xMax) return points;
		if(horizontal.yMin < vertical.yMin) return points;
		if(horizontal.yMax > vertical.yMax) return points;
		
		points.Add(new Vector2(vertical.xMin, horizontal.yMin));
		points.Add(new Vector2(vertical.xMax, horizontal.yMin));
		points.Add(new Vector2(vertical.xMin, horizontal.yMax));
		points.Add(new Vector2(vertical.xMax, horizontal.yMax));
		
		return points;
	}

	/// <summary>
	/// Counts the dividee corners inside the divider. With 4, the dividee is fully covered and is
	/// dropped by returning true with nothing added. With 2, one side is covered and the uncovered
	/// part is kept: e.g. dividee (0,0,100,50) and divider (80,-10,50,100) contain the corners at x
	/// = 100, so the left part x 0..80 is kept. Any other count returns false.
	/// </summary>
	protected virtual bool		CheckAntiContain(Rect divider, Rect dividee, List<Rect> totalBag)
	{	
        	// (1) all contain mask count == 4
        	// (2) pos_dx == neg_dx AND pos_dy == neg_dy count == 2
        	List<Vector2> contains = ContainPoints(divider, dividee);
        
        	if(contains.Count == 4)
        	{
        		return true;
        	}
        	else if(contains.Count == 2)
        	{
        		// When the contained corners share an x, a vertical side of the dividee is
        		// covered. A shared y means the top or bottom side is covered, and the kept part
        		// is above or below the divider.
        		if(contains[0].x == contains[1].x)
        		{
        			if(!(dividee.xMin >= contains[0].x))
        			{
        				// XX keep _left and section no change_XX
        				Rect newRect = new Rect(0,0,0,0);
        				newRect.xMin = dividee.xMin;
						newRect.xMax = divider.xMin;
						newRect.yMin = dividee.yMin;
						newRect.yMax = dividee.yMax;
						
						if(IsRectLegal(newRect))
							totalBag.Add(newRect);
        			}
        			else if(!(dividee.xMax <= contains[0].x))
        			{
        				// XX keep _right and section no change_XX
        				Rect newRect = new Rect(0,0,0,0);
        				newRect.xMin = divider.xMax;
						newRect.xMax = dividee.xMax;
						newRect.yMin = dividee.yMin;
						newRect.yMax = dividee.yMax;
						
						if(IsRectLegal(newRect))
							totalBag.Add(newRect);
        			}
        		}
        		// Top , edge contain point
        		else if(contains[0].y == contains[1].y)
        		{
        			if(!(dividee.yMin >= contains[0].y))
        			{
        				// XX keep _above and section no change_XX
        				Rect newRect = new Rect(0,0,0,0);
        				
        				newRect.xMin = dividee.xMin;
						newRect.xMax = dividee.xMax;
						newRect.yMin = dividee.yMin;
						newRect.yMax = divider.yMin;
						
						if(IsRectLegal(newRect))
							totalBag.Add(newRect);
        			}
        			else if(!(dividee.yMax <= contains[0].y))
        			{
        				
        				// XX keep _below and section no change_XX
        				Rect newRect = new Rect(0,0,0,0);
        				
        				newRect.xMin = dividee.xMin;
						newRect.xMax = dividee.xMax;
						newRect.yMin = divider.yMax;
						newRect.yMax = dividee.yMax;

						if(IsRectLegal(newRect))
							totalBag.Add(newRect);
        			}
        		}
        		return true;
        	}
        
			return false;
	}
	
	// avoid rect.x = -x;
	protected virtual bool		IsRectLegal(Rect rect)
	{
		// Rejects zero or negative width or height, e.g. when divider.xMin lies left of
		// dividee.xMin.
		return rect.xMin < rect.xMax && rect.yMin < rect.yMax;
	}
	
	// jugement done by check_cross
	// split content by vertical and horizontal
	// Mobile this dividee from four orientation
	protected virtual List<Rect>  MakeRects(Rect dividee, Vector2 divider)
	{
		// Callers pass a point strictly inside the dividee, so all four quadrants have positive
		// size and together tile the dividee exactly.
		List<Rect> rects = new List<Rect>();
		

		// Top left
		// eg. divider(390, 389), dividee(23,123) . result => (23,123); (390, 123); (23,389); (390, 389)
		Rect newRect 	= new Rect(0, 0, 0, 0);
		newRect.xMin = dividee.xMin;
		newRect.xMax = divider.x;
		newRect.yMin = dividee.yMin;
		newRect.yMax = divider.y;
		rects.Add(newRect);
		
		// Top right
		newRect 	= new Rect(0, 0, 0, 0);
		newRect.xMin = divider.x;
		newRect.xMax = dividee.xMax;
		newRect.yMin = dividee.yMin;
		newRect.yMax = divider.y;
		rects.Add(newRect);
		
		// Bottom left
		newRect 	= new Rect(0, 0, 0, 0);
		newRect.xMin = dividee.xMin;
		newRect.xMax = divider.x;
		newRect.yMin = divider.y;
		newRect.yMax = dividee.yMax;
		rects.Add(newRect);
		
		// Bottom right
		newRect 	= new Rect(0, 0, 0, 0);
		newRect.xMin = divider.x;
		newRect.xMax = dividee.xMax;
		newRect.yMin = divider.y;
		newRect.yMax = dividee.yMax;
		rects.Add(newRect);
		
		return rects;
	}
	
    protected virtual List<Vector2> 	ContainPoints(Rect er, Rect ee)
    {
        // Unity's Rect.Contains includes the min edges and excludes the max edges, so a corner on
        // er's right or bottom edge is not counted. Points are added in top-left, top-right,
        // bottom-left, bottom-right order.
        List<Vector2> collection = new List<Vector2>();

        if (er.Contains(new Vector2(ee.xMin, ee.yMin)) == true)
            collection.Add(new Vector2(ee.xMin, ee.yMin));
        if (er.Contains(new Vector2(ee.xMax, ee.yMin)) == true)
            collection.Add(new Vector2(ee.xMax, ee.yMin));
        if (er.Contains(new Vector2(ee.xMin, ee.yMax)) == true)
            collection.Add(new Vector2(ee.xMin, ee.yMax));
        if (er.Contains(new Vector2(ee.xMax, ee.yMax)) == true)
            collection.Add(new Vector2(ee.xMax, ee.yMax));

        return collection;
    }

    protected virtual List<Vector2> 	PureContainPoints(Rect er, Rect ee)
    {
        // Keeps only corners strictly inside er; these are the split points DivideRectByRect uses.
        List<Vector2> collection = new List<Vector2>();

        Vector2 point = new Vector2(ee.xMin, ee.yMin);
        if (er.Contains(point) == true && NotContactEdge(er, point) == true)
            collection.Add(point);

        point = new Vector2(ee.xMax, ee.yMin);
        if (er.Contains(point) == true && NotContactEdge(er, point) == true)
            collection.Add(point);

        point = new Vector2(ee.xMin, ee.yMax);
        if (er.Contains(point) == true && NotContactEdge(er, point) == true)
            collection.Add(point);

        point = new Vector2(ee.xMax, ee.yMax);
        if (er.Contains(point) == true && NotContactEdge(er, point) == true)
            collection.Add(point);

        return collection;
    }

    protected virtual bool 	NotContactEdge(Rect er, Vector2 ee)
    {
        // Exact float comparison against each edge line; a point lying on the extension of an edge
        // outside the rect also counts as touching.
        bool result = true;

        if (ee.x == er.xMin)
        {
            result = false;
        }
        if (result == true && ee.x == er.xMax)
        {
            result = false;
        }
        if (result == true && ee.y == er.yMin)
        {
            result = false;
        }
        if (result == true && ee.y == er.yMax)
        {
            result = false;
        }
        return result;
    }

    // check if two rects is contained by each other
    protected virtual bool 	CheckPenetrate(Rect lhs, Rect rhs)
    {
        // True when either rect has a corner strictly inside the other. Rects that only touch, or
        // whose corners all sit on edges, do not count. A plus-shaped crossing has no corner
        // inside either rect, which is why CheckCross exists.
        bool result = CheckPureContain(lhs, rhs);
        if (result == false)
        {
            result = CheckPureContain(rhs, lhs);
        }
        return result;
    }

    /// <summary>
    /// A corner of ee counts only if it is inside er and not on any of er's edge lines.
    /// </summary>
    protected virtual bool 	CheckPureContain(Rect er, Rect ee)
    {
        List<Vector2> collection = ContainPoints(er, ee);
		
        for(int i = 0 ; i < collection.Count; ++i)
        {
        	if(NotContactEdge(er, collection[i]))
        		return true;
        }
        
        return false;
    }

	#endregion
	// -------------------------------------------------
	#endregion
	
	#region /*--------- push, pop property ----------*/
	public virtual void OnPageHistoryPush()
	{
	}
	
	public virtual void OnPageHistoryPop()
	{
	}
	#endregion 
	
	#region IUiMsg Members


	public virtual void OnDisableChatBox(UiChatBox chatbox)
	{
	}

	public virtual void OnEnableChatBox(UiChatBox chatbox)
	{
	}

	#endregion
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the game's UI pages: makes each page on first use (its game object with the page
/// component; no prefab needed), updates them, keeps their z-order (a shown page goes on top),
/// the modal dialogs, the history that ShowNextPage pushes and PopPrePage pops, and the mouse
/// capture, focus and selection that the controls share. Pages draw themselves in their own
/// OnGUI, ordered by z-order; the manager's two GUI hooks open the GUI pass and route the page
/// level mouse events to the top page.
/// </summary>
[Serializable]
public class UiManager
{
	// Always-on-top pages are ordered above every other page.
	protected const int ALWAYS_ON_TOP_ZORDER = 100000;

	[NonSerialized] private static int mCtrlIdSeed = 0;

	protected Dictionary<string, UiPage> mPageDict = new Dictionary<string, UiPage>();
	protected List<UiPage> mPageList = new List<UiPage>();
	protected List<UiPage> mCreatedPages = new List<UiPage>();
	protected List<string> mPageHistory = new List<string>();
	protected string mCurPage;
	protected List<UiPage> mModalList = new List<UiPage>();
	protected int mTopZOrder = 0;
	protected int mTopAlwaysZOrder = ALWAYS_ON_TOP_ZORDER;

	protected UiPage mFocusPage;
	protected UiPage mCapturePage;
	protected EUM_MouseButton mCapturePageBtn;
	protected Vector2 mCaptureMousePos;
	protected UiControl mCaptureCtrl;
	protected UiControl mSelectCtrl;
	protected UiControl mFocusCtrl;
	protected UiControl mHoverCtrl;
	protected UiMenu mCurMenu;
	protected UiPage mCurGuiPage;
	protected Event mMouseTopEvent;
	protected UiPage mMouseTopPage;

	protected UiGuiState mGuiState = new UiGuiState();
	protected Matrix4x4 mResolutionMat = Matrix4x4.identity;
	protected int mMatScreenWidth = -1;
	protected int mMatScreenHeight = -1;
	protected Stack<Matrix4x4> mScaleStack = new Stack<Matrix4x4>();
	protected Matrix4x4 mSavedGuiMatrix;
	protected Color mSavedGuiColor;

	protected GUISkin mSkin;
	protected Texture2D mBlankTexture;
	protected Texture2D mBlackTexture;
	protected GameObject mGuiHookObject;

	public static UiManager Instance()
	{
		return Singleton<UiManager>.Instance();
	}

	public virtual void Initialize()
	{
		UiScaleSetup.Initialize();
		UiRender.Initialize();
		if (mGuiHookObject)
		{
			return;
		}
		UiDraw.Initialize();
		// A new start of the game begins with no page history or capture; pages of an earlier
		// start are gone.
		mPageHistory.Clear();
		mCurPage = null;
		OnDestroyScene();
		mSkin = Resources.Load("Ui/Skin/UiSkin", typeof(GUISkin)) as GUISkin;
		mBlankTexture = MakeTexture(Color.clear);
		mBlackTexture = MakeTexture(Color.black);
		// The two hooks open and close every GUI pass; they live as long as the game.
		mGuiHookObject = new GameObject("UiManagerGUI");
		mGuiHookObject.AddComponent<UIOnGUI_MaxDepth>();
		mGuiHookObject.AddComponent<UIOnGUI_MinDepth>();
		UnityEngine.Object.DontDestroyOnLoad(mGuiHookObject);
	}

	protected virtual Texture2D MakeTexture(Color color)
	{
		Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		tex.SetPixel(0, 0, color);
		tex.Apply();
		return tex;
	}

	#region pages
	public virtual UiPage GetUiPage(Type pageType)
	{
		if (pageType == null)
		{
			return null;
		}
		return GetUiPage(pageType, pageType.Name);
	}

	public virtual UiPage GetUiPage(string pageName)
	{
		if (string.IsNullOrEmpty(pageName))
		{
			return null;
		}
		UiPage page = FindLoadedPage(pageName);
		if (page)
		{
			return page;
		}
		return GetUiPage(Type.GetType(pageName), pageName);
	}

	protected virtual UiPage GetUiPage(Type pageType, string pageName)
	{
		UiPage page = FindLoadedPage(pageName);
		if (page)
		{
			return page;
		}
		page = LoadPage(pageType, pageName);
		if (page)
		{
			mPageDict[pageName] = page;
		}
		return page;
	}

	/// <summary>
	/// A new page of the type besides the one GetUiPage keeps, e.g. a second system dialog; it is
	/// destroyed when it is hidden.
	/// </summary>
	public virtual UiPage CreateUiPage(Type pageType)
	{
		UiPage page = LoadPage(pageType, pageType.Name);
		if (page)
		{
			mCreatedPages.Add(page);
		}
		return page;
	}

	public virtual bool IsUiPageLoaded(Type pageType)
	{
		return FindLoadedPage(pageType.Name) != null;
	}

	protected virtual UiPage FindLoadedPage(string pageName)
	{
		UiPage page;
		if (mPageDict.TryGetValue(pageName, out page))
		{
			if (page)
			{
				return page;
			}
			mPageDict.Remove(pageName);
		}
		return null;
	}

	/// <summary>
	/// Makes the page's object (from the path table when it names one), gives it the page
	/// component, hides it and starts it, so its controls exist at once.
	/// </summary>
	protected virtual UiPage LoadPage(Type pageType, string pageName)
	{
		GameObject obj = UiPathManager.Instance().GetUiObject(pageName);
		UiPage page = null;
		if (obj)
		{
			page = (pageType != null ? obj.GetComponent(pageType) : obj.GetComponent(typeof(UiPage))) as UiPage;
		}
		if (!page)
		{
			if (pageType == null || !typeof(UiPage).IsAssignableFrom(pageType))
			{
				Debug.LogError("Can't find ui page: " + pageName);
				return null;
			}
			if (!obj)
			{
				obj = new GameObject(pageName);
			}
			page = obj.AddComponent(pageType) as UiPage;
		}
		if (string.IsNullOrEmpty(page.GetName()))
		{
			page.SetName(pageName);
		}
		RegisterPage(page);
		return page;
	}

	protected virtual void RegisterPage(UiPage page)
	{
		if (mPageList.Contains(page))
		{
			return;
		}
		mPageList.Add(page);
		if (!page.HasStarted())
		{
			// A page is hidden until it is shown (a scene's page may be set up visible).
			page.enabled = page._IsVisible;
			page.Start();
		}
	}

	/// <summary>
	/// Registers the pages that the loaded scene holds itself.
	/// </summary>
	public virtual void LoadUiPageOnLoadScene()
	{
		UnityEngine.Object[] pages = UnityEngine.Object.FindObjectsOfType(typeof(UiPage));
		for (int i = 0; i < pages.Length; i++)
		{
			UiPage page = pages[i] as UiPage;
			if (page && !mPageList.Contains(page))
			{
				if (!mPageDict.ContainsKey(page.GetType().Name))
				{
					mPageDict[page.GetType().Name] = page;
				}
				RegisterPage(page);
			}
		}
	}

	/// <summary>
	/// The old scene's pages are gone: drop them and every capture, focus and modal they held.
	/// The page history stays, so the next menu can go back.
	/// </summary>
	public virtual void OnDestroyScene()
	{
		mPageList.RemoveAll(p => !p);
		mCreatedPages.RemoveAll(p => !p);
		List<string> dead = new List<string>();
		foreach (KeyValuePair<string, UiPage> pair in mPageDict)
		{
			if (!pair.Value)
			{
				dead.Add(pair.Key);
			}
		}
		for (int i = 0; i < dead.Count; i++)
		{
			mPageDict.Remove(dead[i]);
		}
		mModalList.Clear();
		mFocusPage = null;
		mCapturePage = null;
		mCaptureCtrl = null;
		mSelectCtrl = null;
		mFocusCtrl = null;
		mHoverCtrl = null;
		mCurMenu = null;
		mCurGuiPage = null;
	}

	public virtual void OnDestroyPage(UiPage page)
	{
		mPageList.Remove(page);
		mCreatedPages.Remove(page);
		string name = page.GetType().Name;
		UiPage kept;
		if (mPageDict.TryGetValue(name, out kept) && kept == page)
		{
			mPageDict.Remove(name);
		}
		if (mPageDict.TryGetValue(page.GetName() ?? string.Empty, out kept) && kept == page)
		{
			mPageDict.Remove(page.GetName());
		}
		mModalList.Remove(page);
		if (mFocusPage == page) mFocusPage = null;
		if (mCapturePage == page) mCapturePage = null;
		if (mCurMenu == page) mCurMenu = null;
		if (mCurGuiPage == page) mCurGuiPage = null;
		if (mCaptureCtrl != null && mCaptureCtrl.GetParentPage() == page) mCaptureCtrl = null;
		if (mSelectCtrl != null && mSelectCtrl.GetParentPage() == page) mSelectCtrl = null;
		if (mHoverCtrl != null && mHoverCtrl.GetParentPage() == page) mHoverCtrl = null;
	}

	public virtual void Update(float deltaTime)
	{
		UiPage[] pages = mPageList.ToArray();
		for (int i = 0; i < pages.Length; i++)
		{
			if (pages[i])
			{
				pages[i].DoUpdate(deltaTime);
			}
		}
	}

	public virtual void OnProcessPause()
	{
		for (int i = 0; i < mPageList.Count; i++)
		{
			if (mPageList[i])
			{
				mPageList[i].OnProcessPause();
			}
		}
	}

	public virtual void OnProcessResume()
	{
		for (int i = 0; i < mPageList.Count; i++)
		{
			if (mPageList[i])
			{
				mPageList[i].OnProcessResume();
			}
		}
	}

	/// <summary>
	/// A static page keeps the z-order it was given.
	/// </summary>
	public static bool CanPageBringToTop(UiPage page)
	{
		return page != null && !page.IsStatic();
	}

	public virtual void BringUiPageTop(UiPage page)
	{
		if (page.IsAlwaysOnTop())
		{
			if (page.GetZOrder() != mTopAlwaysZOrder)
			{
				page.SetZOrder(++mTopAlwaysZOrder);
			}
		}
		else if (page.GetZOrder() != mTopZOrder || mTopZOrder == 0)
		{
			page.SetZOrder(++mTopZOrder);
		}
		if (page is UiMenu)
		{
			mCurMenu = (UiMenu)page;
		}
	}

	/// <summary>
	/// A main page coming up closes the pages marked auto-close.
	/// </summary>
	public virtual void AutoClose()
	{
		UiPage[] pages = mPageList.ToArray();
		for (int i = 0; i < pages.Length; i++)
		{
			if (pages[i] && pages[i].IsAutoClose() && pages[i].IsVisible())
			{
				pages[i].Hide();
			}
		}
	}

	/// <summary>
	/// Called by every page that hides. A page made by CreateUiPage goes away with it.
	/// </summary>
	public virtual void ClosePage(UiPage page)
	{
		if (mCurMenu == page)
		{
			mCurMenu = null;
		}
		if (mCreatedPages.Remove(page))
		{
			mPageList.Remove(page);
			UnityEngine.Object.Destroy(page.gameObject);
		}
	}
	#endregion

	#region page history
	/// <summary>
	/// Gets the next page and records the current one as the page to go back to.
	/// </summary>
	public virtual UiPage GetNextPage(Type curPage, string nextPage)
	{
		UiPage page = GetUiPage(nextPage);
		if (page && curPage != null)
		{
			PushHistory(curPage.Name);
		}
		if (page)
		{
			mCurPage = nextPage;
		}
		return page;
	}

	public virtual UiPage ShowNextPage(Type curPage, Type nextPage)
	{
		return ShowNextPage(curPage, nextPage.Name);
	}

	/// <summary>
	/// Hides the current page, records it, and shows the next one.
	/// </summary>
	public virtual UiPage ShowNextPage(Type curPage, string nextPage)
	{
		UiPage page = GetNextPage(curPage, nextPage);
		if (!page)
		{
			return null;
		}
		UiPage cur = curPage != null ? FindLoadedPage(curPage.Name) : null;
		if (cur && cur != page && cur.IsVisible())
		{
			cur.Hide();
		}
		page.Show();
		return page;
	}

	/// <summary>
	/// Goes back: takes the last recorded page off the history and shows it again when it is
	/// loaded in this scene (a page of another scene is only taken off).
	/// </summary>
	public virtual UiPage PopPrePage()
	{
		if (mPageHistory.Count == 0)
		{
			return null;
		}
		string name = mPageHistory[mPageHistory.Count - 1];
		mPageHistory.RemoveAt(mPageHistory.Count - 1);
		mCurPage = name;
		UiPage page = FindLoadedPage(name);
		if (page)
		{
			page.Show();
			page.OnPageHistoryPop();
		}
		return page;
	}

	/// <summary>
	/// The page that the last step of the history led to (a next page, or the page gone back
	/// to), while it is shown; null on a page reached outside the history, such as home.
	/// </summary>
	public virtual UiPage GetCurPage()
	{
		UiPage page = mCurPage != null ? FindLoadedPage(mCurPage) : null;
		return page && page.IsVisible() ? page : null;
	}

	/// <summary>
	/// The page that PopPrePage would go back to, or null.
	/// </summary>
	public virtual string GetPrePage()
	{
		return mPageHistory.Count > 0 ? mPageHistory[mPageHistory.Count - 1] : null;
	}

	protected virtual void PushHistory(string pageName)
	{
		if (mPageHistory.Count > 0 && mPageHistory[mPageHistory.Count - 1] == pageName)
		{
			return;
		}
		mPageHistory.Add(pageName);
		UiPage page = FindLoadedPage(pageName);
		if (page)
		{
			page.OnPageHistoryPush();
		}
	}
	#endregion

	#region modal, focus, capture
	public virtual void OpenModal(UiPage page)
	{
		mModalList.Remove(page);
		mModalList.Add(page);
		SetFocusPage(page);
	}

	public virtual void CloseModal(UiPage page)
	{
		mModalList.Remove(page);
		if (mFocusPage == page)
		{
			mFocusPage = mModalList.Count > 0 ? mModalList[mModalList.Count - 1] : null;
		}
	}

	public virtual bool IsModaling()
	{
		for (int i = mModalList.Count - 1; i >= 0; i--)
		{
			if (!mModalList[i])
			{
				mModalList.RemoveAt(i);
			}
		}
		return mModalList.Count > 0;
	}

	/// <summary>
	/// True when a modal dialog other than this page lies above it: the page draws, takes no input.
	/// </summary>
	protected virtual bool IsBehindModal(UiPage page)
	{
		if (!IsModaling())
		{
			return false;
		}
		UiPage top = mModalList[mModalList.Count - 1];
		return top != page && page.GetZOrder() <= top.GetZOrder();
	}

	protected virtual bool IsInputEvent(EventType type)
	{
		return type != EventType.Repaint && type != EventType.Layout;
	}

	/// <summary>
	/// Called as a page begins its GUI pass: marks it behind a modal dialog, and skips input
	/// while the page animates with input blocked.
	/// </summary>
	public virtual bool IsSkipEvent(UiPage page, UiRenderState renderState)
	{
		mCurGuiPage = page;
		renderState.mRenderBackModal = IsBehindModal(page) || IsUnderMouseTopPage(page);
		return IsInputEvent(renderState.GetCurEvent()) && page.IsAnimSkipOp();
	}

	/// <summary>
	/// For a mouse event: another page with a control under the mouse lies above this one, so
	/// that page takes the mouse (pages get their GUI pass in any order).
	/// </summary>
	protected virtual bool IsUnderMouseTopPage(UiPage page)
	{
		Event evt = Event.current;
		if (evt == null || (evt.type != EventType.MouseDown && evt.type != EventType.MouseUp && evt.type != EventType.MouseDrag))
		{
			return false;
		}
		if (evt != mMouseTopEvent)
		{
			mMouseTopEvent = evt;
			mMouseTopPage = null;
			Vector2 point = ScreenToGUIPoint(InputManager.GetMousePosition());
			for (int i = 0; i < mPageList.Count; i++)
			{
				UiPage p = mPageList[i];
				if (p && p.IsVisible() && !IsBehindModal(p) && (!mMouseTopPage || p.GetZOrder() > mMouseTopPage.GetZOrder()) && p.GetPointTopCtrl(point) != null)
				{
					mMouseTopPage = p;
				}
			}
		}
		return mMouseTopPage && mMouseTopPage != page;
	}

	public virtual bool IsSkipEventModal(UiPage page, UiRenderState renderState)
	{
		return IsSkipEvent(page, renderState);
	}

	public virtual UiPage GetFocusPage()
	{
		return mFocusPage;
	}

	public virtual void SetFocusPage(UiPage page)
	{
		mFocusPage = page;
	}

	public virtual void LostFocusPage()
	{
		mFocusPage = null;
	}

	public virtual UiControl GetSelectCtrl()
	{
		return mSelectCtrl;
	}

	public virtual void SetSelectCtrl(UiControl ctrl)
	{
		mSelectCtrl = ctrl;
	}

	/// <summary>
	/// Moves the keyboard focus of the GUI to the control (by its name), or clears it.
	/// </summary>
	public virtual void SetCtrlFocus(UiControl ctrl)
	{
		mFocusCtrl = ctrl;
		GUI.FocusControl(ctrl != null ? ctrl.GetName() : string.Empty);
	}

	public virtual UiControl GetCaptureCtrl()
	{
		return mCaptureCtrl;
	}

	public virtual void SetCaptureCtrl(UiControl ctrl)
	{
		mCaptureCtrl = ctrl;
	}

	public virtual void ReleaseCaptureCtrl()
	{
		mCaptureCtrl = null;
	}

	public virtual UiPage GetCapturePage()
	{
		return mCapturePage;
	}

	public virtual EUM_MouseButton GetCapturePage_Btn()
	{
		return mCapturePageBtn;
	}

	public virtual void SetCapturePage(UiPage page, Vector2 mousePos, EUM_MouseButton button)
	{
		mCapturePage = page;
		mCaptureMousePos = mousePos;
		mCapturePageBtn = button;
	}

	public virtual void ReleaseCapturePage()
	{
		mCapturePage = null;
	}

	/// <summary>
	/// How far the mouse moved since the capture began or since the last call.
	/// </summary>
	public virtual Vector2 GetMouseDelta()
	{
		Vector2 pos = Event.current != null ? Event.current.mousePosition : mCaptureMousePos;
		Vector2 delta = pos - mCaptureMousePos;
		mCaptureMousePos = pos;
		return delta;
	}

	public virtual UiMenu GetCurMenu()
	{
		return mCurMenu;
	}

	public virtual void HideMenu()
	{
		UiMenu menu = mCurMenu;
		mCurMenu = null;
		if (menu && menu.IsVisible())
		{
			menu.Hide();
		}
	}

	public virtual void ShowTips(UiTipsInfo tipsInfo)
	{
		UitTips tips = GetUiPage(typeof(UitTips)) as UitTips;
		if (tips)
		{
			tips.SetContain(tipsInfo);
			tips.Show();
		}
	}

	public virtual void HideTips()
	{
		UiPage tips = FindLoadedPage(typeof(UitTips).Name);
		if (tips && tips.IsVisible())
		{
			tips.Hide();
		}
	}

	public static string GenerateCtrlID()
	{
		return "UiCtrl" + (++mCtrlIdSeed);
	}
	#endregion

	#region GUI pass
	public virtual UiGuiState GetGuiState()
	{
		mGuiState.Setup(Event.current);
		return mGuiState;
	}

	public virtual GUISkin GetSkin()
	{
		return mSkin;
	}

	public virtual void UseSkin()
	{
		if (mSkin)
		{
			GUI.skin = mSkin;
		}
	}

	public virtual Font GetSkinFont()
	{
		return mSkin ? mSkin.font : null;
	}

	public virtual Texture2D GetSkinCheckBoxNormalBg()
	{
		Texture2D tex = mSkin ? mSkin.toggle.normal.background : null;
		return tex ? tex : mBlankTexture;
	}

	public virtual Texture2D GetSkinCheckBoxCheckBg()
	{
		Texture2D tex = mSkin ? mSkin.toggle.onNormal.background : null;
		return tex ? tex : mBlankTexture;
	}

	public virtual Texture2D GetBlankTexture()
	{
		return mBlankTexture;
	}

	public virtual Texture2D GetBlackTexture()
	{
		return mBlackTexture;
	}

	/// <summary>
	/// The matrix from the 1200x720 design size to the screen, for pages that scale with it.
	/// </summary>
	public virtual Matrix4x4 GetResolutionMat()
	{
		if (Screen.width != mMatScreenWidth || Screen.height != mMatScreenHeight)
		{
			mMatScreenWidth = Screen.width;
			mMatScreenHeight = Screen.height;
			mResolutionMat = Matrix4x4.Scale(new Vector3(Screen.width / GameParam.DEFAULT_UI_WIDTH, Screen.height / GameParam.DEFAULT_UI_HEIGHT, 1f));
		}
		return mResolutionMat;
	}

	public virtual Matrix4x4 GetScaleMatrix()
	{
		return GetResolutionMat();
	}

	/// <summary>
	/// Every page starts its pass from the plain screen matrix.
	/// </summary>
	public virtual void SetupScaleMatrix()
	{
		GetResolutionMat();
		GUI.matrix = Matrix4x4.identity;
	}

	public virtual void BeginOnGUI()
	{
		mSavedGuiMatrix = GUI.matrix;
		mSavedGuiColor = GUI.color;
	}

	public virtual void EndOnGUI()
	{
		GUI.matrix = mSavedGuiMatrix;
		GUI.color = mSavedGuiColor;
		mCurGuiPage = null;
	}

	/// <summary>
	/// Scales what is drawn next about the centre of the page being drawn.
	/// </summary>
	public virtual void BeginScale(UiScale scale)
	{
		mScaleStack.Push(GUI.matrix);
		Vector3 pivot = mCurGuiPage ? new Vector3(mCurGuiPage.GetX() + mCurGuiPage.GetWidth() * 0.5f, mCurGuiPage.GetY() + mCurGuiPage.GetHeight() * 0.5f, 0f)
			: new Vector3(GameParam.DEFAULT_UI_WIDTH * 0.5f, GameParam.DEFAULT_UI_HEIGHT * 0.5f, 0f);
		float sx = scale.IsScaleWidthVaild() ? scale.GetWidth() : 1f;
		float sy = scale.IsScaleHeigthVaild() ? scale.GetHeight() : 1f;
		GUI.matrix = GUI.matrix * Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(sx, sy, 1f)) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
	}

	public virtual void EndScale()
	{
		if (mScaleStack.Count > 0)
		{
			GUI.matrix = mScaleStack.Pop();
		}
	}

	/// <summary>
	/// A point of the screen (origin bottom-left) in GUI space (origin top-left), where the
	/// controls hit-test.
	/// </summary>
	public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
	{
		return new Vector2(screenPoint.x, Screen.height - screenPoint.y);
	}

	/// <summary>
	/// Opens the GUI pass (drawn below every page). At the repaint, a control still holding the
	/// capture though the button is up (released off it) is told of the release.
	/// </summary>
	public virtual void OnGUI_MaxDepth()
	{
		GetGuiState();
		mScaleStack.Clear();
		if (mGuiState.mCurEvent == EventType.Repaint && mCaptureCtrl != null && !Input.GetMouseButton(0))
		{
			UiControl ctrl = mCaptureCtrl;
			mCaptureCtrl = null;
			ctrl.OnMouseButtonUp(EUM_MouseButton.Left, ScreenToGUIPoint(InputManager.GetMousePosition()));
		}
	}

	/// <summary>
	/// The top of the GUI pass (drawn above every page): a mouse press or release goes to the
	/// page that captured the mouse, else to the top page under it; moving the mouse tells
	/// controls it entered or left them.
	/// </summary>
	public virtual void OnGUI_MinDepth()
	{
		Event evt = Event.current;
		if (evt == null)
		{
			return;
		}
		Vector2 point = ScreenToGUIPoint(InputManager.GetMousePosition());
		switch (evt.type)
		{
		case EventType.MouseDown:
		{
			UiPage page = mCapturePage ? mCapturePage : GetTopPageAt(point);
			if (page)
			{
				page.UiEvent_MouseDown(evt.button);
			}
			break;
		}
		case EventType.MouseUp:
		{
			UiPage page = mCapturePage ? mCapturePage : GetTopPageAt(point);
			if (page)
			{
				page.UiEvent_MouseUp(evt.button);
			}
			break;
		}
		case EventType.MouseMove:
		case EventType.MouseDrag:
		{
			UiPage page = GetTopPageAt(point);
			UiControl hover = page ? page.GetPointTopCtrl(point) : null;
			if (hover != mHoverCtrl)
			{
				if (mHoverCtrl != null)
				{
					mHoverCtrl.UiEvent_MouseLeave();
				}
				mHoverCtrl = hover;
				if (hover != null)
				{
					hover.UiEvent_MouseEnter();
				}
			}
			if (hover != null)
			{
				hover.UiEvent_MouseMove(point);
			}
			if (page)
			{
				page.UiEvent_MouseMove(point);
			}
			break;
		}
		}
	}

	/// <summary>
	/// The visible page with the highest z-order under the point that takes input now.
	/// </summary>
	protected virtual UiPage GetTopPageAt(Vector2 point)
	{
		UiPage top = null;
		for (int i = 0; i < mPageList.Count; i++)
		{
			UiPage page = mPageList[i];
			if (page && page.IsVisible() && !IsBehindModal(page) && page.PointOnThis(point))
			{
				if (!top || page.GetZOrder() > top.GetZOrder())
				{
					top = page;
				}
			}
		}
		return top;
	}
	#endregion
}

/*
 * Two scrolling UI controls built on UiControl and Unity's immediate-mode GUI. UiScrollBar builds
 * two end buttons and a drag button from a UiScrollBarPrefab and lays them out along a vertical or
 * horizontal track. It also stores range, page and position values that its owner pushes in.
 * UiScrollCtrl is a container that keeps a content size and a view offset, creates or deletes its
 * own scroll bars in PlaceScrollBar, and draws subclass content through DrawContain inside a
 * clipping group shifted by the offset. Every scroll request ends in SetScrollOffset, which clamps
 * the offset with AdjustScrollOffset, stores it and mirrors it into the visible bars.
 */
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Scroll bar made of three child buttons: one at the left or top end, one at the right or bottom
/// end, and a drag button on the track between them. Init must run, with _ScrollBarPrefab set,
/// before MoveSize, because MoveSize reads all three buttons without null checks.
/// </summary>
[System.Serializable]
public class UiScrollBar : UiControl {
    
    /// <summary>
    /// Chooses the layout branch in Init and MoveSize; the vertical branch takes the bar's width
    /// from the prefab and the horizontal branch takes its height.
    /// </summary>
    public UiScrollBar.EType _ScrollType;
    
    /// <summary>
    /// The range, position and page fields are written by SetMin, SetMax, SetPos, SetPage and the
    /// copy constructor; the layout code in Init and MoveSize does not read them.
    /// </summary>
    public int _MinVal;
    
    public int _MaxVal;
    
    public int _CurPos;
    
    public int _PageSize;
    
    /// <summary>
    /// Source of the button textures and the bar thickness; Init reads it without a null check,
    /// while MoveSize tests it with Unity's object-to-bool conversion first.
    /// </summary>
    public UiScrollBarPrefab _ScrollBarPrefab;
    
    public UiScrollBar.EBtnType _ScrollBarButtonType;
    
    /// <summary>
    /// Track area between the two end buttons, in the bar's own coordinates; the right or bottom
    /// button is placed at its far edge and the drag button at its near edge.
    /// </summary>
    private UiRect _DragButtonRect;
    
    private UiButton _LTButton;
    
    private UiButton _RBButton;
    
    private UiButton _DragButton;
    
    /// <summary>
    /// Defaults give a vertical bar with an empty range; the buttons stay null until Init creates
    /// them.
    /// </summary>
    public UiScrollBar() {
        _ScrollType = UiScrollBar.EType.Vertical;
        _MinVal = 0;
        _MaxVal = 0;
        _CurPos = 0;
        _PageSize = 0;
        _ScrollBarPrefab = null;
        _ScrollBarButtonType = UiScrollBar.EBtnType.MoveAndDrag;
        _DragButtonRect = new UiRect();
        _LTButton = null;
        _RBButton = null;
        _DragButton = null;
    }
    
    /// <summary>
    /// The rect and the buttons are duplicated through their own copy constructors, so the copy
    /// does not share them with the source, while the prefab reference is shared.
    /// </summary>
    public UiScrollBar(UiScrollBar other) : 
            base(other) {
        _ScrollType = other._ScrollType;
        _MinVal = other._MinVal;
        _MaxVal = other._MaxVal;
        _CurPos = other._CurPos;
        _PageSize = other._PageSize;
        _ScrollBarPrefab = other._ScrollBarPrefab;
        _ScrollBarButtonType = other._ScrollBarButtonType;
        _DragButtonRect = new UiRect(other._DragButtonRect);
        _LTButton = ((other._LTButton == null) ? null : new UiButton(other._LTButton));
        _RBButton = ((other._RBButton == null) ? null : new UiButton(other._RBButton));
        _DragButton = ((other._DragButton == null) ? null : new UiButton(other._DragButton));
    }
    
    /// <summary>
    /// Builds the left or top button with auto-size off. When the prefab's normal texture exists,
    /// its pixel width and height become the button size; Unity's bool conversion is false for a
    /// null texture, and the button then keeps its starting size. The button is added as a child
    /// before Startup receives the parent page, and then gets its four state textures.
    /// </summary>
    private void CreateLeftTopButton() {
        _LTButton = new UiButton();
        _LTButton.SetAutoSize(false);
        if (_ScrollBarPrefab._LTButtonNormal) {
            _LTButton.SetWidth(((float)(_ScrollBarPrefab._LTButtonNormal.width)));
            _LTButton.SetHeight(((float)(_ScrollBarPrefab._LTButtonNormal.height)));
        }
        AddChild(_LTButton);
        _LTButton.Startup(GetParentPage());
        _LTButton.SetTextureNormal(_ScrollBarPrefab._LTButtonNormal);
        _LTButton.SetTextureHover(_ScrollBarPrefab._LTButtonHover);
        _LTButton.SetTexturePressed(_ScrollBarPrefab._LTButtonPressed);
        _LTButton.SetTextureDisable(_ScrollBarPrefab._LTButtonDisable);
    }
    
    /// <summary>
    /// Same steps as CreateLeftTopButton for the right or bottom button, using the prefab's RB
    /// textures.
    /// </summary>
    private void CreateRightBottomButton() {
        _RBButton = new UiButton();
        _RBButton.SetAutoSize(false);
        if (_ScrollBarPrefab._RBButtonNormal) {
            _RBButton.SetWidth(((float)(_ScrollBarPrefab._RBButtonNormal.width)));
            _RBButton.SetHeight(((float)(_ScrollBarPrefab._RBButtonNormal.height)));
        }
        AddChild(_RBButton);
        _RBButton.Startup(GetParentPage());
        _RBButton.SetTextureNormal(_ScrollBarPrefab._RBButtonNormal);
        _RBButton.SetTextureHover(_ScrollBarPrefab._RBButtonHover);
        _RBButton.SetTexturePressed(_ScrollBarPrefab._RBButtonPressed);
        _RBButton.SetTextureDisable(_ScrollBarPrefab._RBButtonDisable);
    }
    
    /// <summary>
    /// Same steps for the drag button, except that only the normal, hover and pressed textures are
    /// assigned.
    /// </summary>
    private void CreateDragButton() {
        _DragButton = new UiButton();
        _DragButton.SetAutoSize(false);
        if (_ScrollBarPrefab._DragButtonNormal) {
            _DragButton.SetWidth(((float)(_ScrollBarPrefab._DragButtonNormal.width)));
            _DragButton.SetHeight(((float)(_ScrollBarPrefab._DragButtonNormal.height)));
        }
        AddChild(_DragButton);
        _DragButton.Startup(GetParentPage());
        _DragButton.SetTextureNormal(_ScrollBarPrefab._DragButtonNormal);
        _DragButton.SetTextureHover(_ScrollBarPrefab._DragButtonHover);
        _DragButton.SetTexturePressed(_ScrollBarPrefab._DragButtonPressed);
    }
    
    /// <summary>
    /// The three buttons are created first because their sizes define the track used by the layout
    /// below.
    /// </summary>
    public override void Init() {
        CreateLeftTopButton();
        CreateRightBottomButton();
        CreateDragButton();
        // Vertical layout, for example with control height 200 and end buttons 16 high: the track
        // starts at y 16 and is 168 high. The bottom button goes at the track's bottom edge, and
        // the drag button at the track's top.
        if ((_ScrollType == UiScrollBar.EType.Vertical)) {
            _DragButtonRect.x = 0;
            _DragButtonRect.y = ((int)(_LTButton.GetHeight()));
            _DragButtonRect.width = ((int)(_DragButton.GetWidth()));
            // The track length depends on the control height at the moment Init runs; MoveSize
            // recomputes it whenever the bar is resized.
            _DragButtonRect.height = ((int)(((GetHeight() - _LTButton.GetHeight()) 
                            - _RBButton.GetHeight())));
            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(0, _DragButtonRect.GetBottom());
            _DragButton.SetPos(0, _DragButtonRect.y);
            SetWidth(((float)(_ScrollBarPrefab._Size.width)));
        }
        else {
            // Horizontal layout mirrors the vertical one along x: the track begins after the left
            // button and spans the width minus both end buttons, and the height comes from the
            // prefab.
            _DragButtonRect.x = ((int)(_LTButton.GetWidth()));
            _DragButtonRect.y = 0;
            _DragButtonRect.width = ((int)(((GetWidth() - _LTButton.GetWidth()) 
                            - _RBButton.GetWidth())));
            _DragButtonRect.height = ((int)(_DragButton.GetHeight()));
            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(_DragButtonRect.GetRight(), 0);
            _DragButton.SetPos(_DragButtonRect.x, 0);
            SetHeight(((float)(_ScrollBarPrefab._Size.height)));
        }
    }
    
    /// <summary>
    /// Renders the three buttons inside a GUI group at the control rect, so their positions count
    /// from the bar's top-left corner.
    /// </summary>
    protected override void Draw(UiRenderState renderState) {
        // Only repaint, mouse down, mouse up, mouse drag and Ignore events reach the buttons;
        // every other event type returns at once.
        if ((((((Event.current.type != UnityEngine.EventType.Repaint) 
                    && (Event.current.type != UnityEngine.EventType.MouseDown)) 
                    && (Event.current.type != UnityEngine.EventType.MouseUp)) 
                    && (Event.current.type != UnityEngine.EventType.MouseDrag)) 
                    && (Event.current.type != UnityEngine.EventType.Ignore))) {
            return;
        }
        GUI.BeginGroup(GetRect());
        if ((_LTButton != null)) {
            _LTButton.Render(renderState);
        }
        if ((_RBButton != null)) {
            _RBButton.Render(renderState);
        }
        if ((_DragButton != null)) {
            _DragButton.Render(renderState);
        }
        GUI.EndGroup();
    }
    
    /// <summary>
    /// Each setter stores its value only; nothing is clamped against the other range values and the
    /// buttons are not laid out again.
    /// </summary>
    public virtual  void SetMin(int val) {
        _MinVal = val;
    }
    
    public virtual  void SetMax(int val) {
        _MaxVal = val;
    }
    
    public virtual  void SetPos(int val) {
        _CurPos = val;
    }
    
    public virtual  void SetPage(int val) {
        _PageSize = val;
    }
    
    /// <summary>
    /// Moves and resizes the bar, then repeats the button layout of Init. The vertical branch
    /// ignores the width argument and uses the prefab width when a prefab is set; the horizontal
    /// branch ignores the height the same way, which lets UiScrollCtrl pass -1 for them.
    /// </summary>
    public virtual  void MoveSize(int x, int y, int width, int height) {
        if ((_ScrollType == UiScrollBar.EType.Vertical)) {
            SetX(((float)(x)));
            SetY(((float)(y)));
            // Unity's bool conversion is false for a null or destroyed prefab, so the current
            // width is kept.
            if (((bool)(_ScrollBarPrefab))) {
                SetWidth(((float)(_ScrollBarPrefab._Size.width)));
            }
            SetHeight(((float)(height)));
            _DragButtonRect.x = 0;
            _DragButtonRect.y = ((int)(_LTButton.GetHeight()));
            _DragButtonRect.width = ((int)(_DragButton.GetWidth()));
            _DragButtonRect.height = ((int)(((GetHeight() - _LTButton.GetHeight()) 
                            - _RBButton.GetHeight())));
            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(0, _DragButtonRect.GetBottom());
            _DragButton.SetPos(0, _DragButtonRect.y);
        }
        else {
            SetX(((float)(x)));
            SetY(((float)(y)));
            SetWidth(((float)(width)));
            if (((bool)(_ScrollBarPrefab))) {
                SetHeight(((float)(_ScrollBarPrefab._Size.height)));
            }
            _DragButtonRect.x = ((int)(_LTButton.GetWidth()));
            _DragButtonRect.y = 0;
            _DragButtonRect.width = ((int)(((GetWidth() - _LTButton.GetWidth()) 
                            - _RBButton.GetWidth())));
            _DragButtonRect.height = ((int)(_DragButton.GetHeight()));
            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(_DragButtonRect.GetRight(), 0);
            _DragButton.SetPos(_DragButtonRect.x, 0);
        }
    }
    
    /// <summary>
    /// Button behaviour choice held in _ScrollBarButtonType; it is copied but not read by the
    /// layout code in this class.
    /// </summary>
    [System.Serializable]
    public enum EBtnType {
        
        MoveAndDrag = 0,
        
        SingleDrag = 1,
    }
    
    [System.Serializable]
    public enum EType {
        
        Vertical = 0,
        
        Horizontal = 1,
    }
}

/// <summary>
/// Scrollable container: content of size _ContainSize is viewed through the client area, which is
/// the control rect minus the space taken by visible scroll bars. Subclasses draw content by
/// overriding DrawContain and report its size with SetContainSize.
/// </summary>
[System.Serializable]
public class UiScrollCtrl : UiControl {
    
    /// <summary>
    /// Full content size in pixels; AdjustScrollOffset limits the offset to this size minus the
    /// client size.
    /// </summary>
    public UiSize _ContainSize;
    
    /// <summary>
    /// Which bars PlaceScrollBar may show; the two always-show flags keep an allowed bar visible
    /// even when the content fits.
    /// </summary>
    public UiScrollCtrl.EShowType _ScrollBarShowType;
    
    public bool _AlwaysShowVerticalBar;
    
    public bool _AlwaysShowHorizontalBar;
    
    public UiScrollBarPrefab _VerticalBarPrefab;
    
    public UiScrollBarPrefab _HorizontalBarPrefab;
    
    private UiRect _ClientRect;
    
    private UiScrollBar _VerticalScroll;
    
    private UiScrollBar _HorizontalScroll;
    
    /// <summary>
    /// Current scroll position, the content pixel shown at the client area's top-left;
    /// SetScrollOffset and SetContainSize both clamp it before storing.
    /// </summary>
    private UiOffset _ViewOffset;
    
    /// <summary>
    /// Per-axis step sizes for line and page scrolling, filled by SetScrollLine and SetScrollPage
    /// and read by the Scroll methods.
    /// </summary>
    private UiSize _SizeLine;
    
    private UiSize _SizePage;
    
    /// <summary>
    /// Both bars are allowed but neither is forced; no bars exist yet, and the offset and step
    /// sizes start at zero.
    /// </summary>
    public UiScrollCtrl() {
        _ScrollBarShowType = UiScrollCtrl.EShowType.Both;
        _AlwaysShowVerticalBar = false;
        _AlwaysShowHorizontalBar = false;
        _VerticalBarPrefab = null;
        _HorizontalBarPrefab = null;
        _ClientRect = new UiRect();
        _VerticalScroll = null;
        _HorizontalScroll = null;
        if ((_ViewOffset == null)) {
            _ViewOffset = new UiOffset(0, 0);
        }
        if ((_SizeLine == null)) {
            _SizeLine = new UiSize(0, 0);
        }
        if ((_SizePage == null)) {
            _SizePage = new UiSize(0, 0);
        }
    }
    
    /// <summary>
    /// Sizes, rects and existing bars are copied into new objects, while the two bar prefab
    /// references are shared with the source.
    /// </summary>
    public UiScrollCtrl(UiScrollCtrl other) : 
            base(other) {
        _ContainSize = new UiSize(other._ContainSize);
        _ScrollBarShowType = other._ScrollBarShowType;
        _AlwaysShowVerticalBar = other._AlwaysShowVerticalBar;
        _AlwaysShowHorizontalBar = other._AlwaysShowHorizontalBar;
        _VerticalBarPrefab = other._VerticalBarPrefab;
        _HorizontalBarPrefab = other._HorizontalBarPrefab;
        _ClientRect = new UiRect(other._ClientRect);
        _VerticalScroll = ((other._VerticalScroll == null) ? null : new UiScrollBar(other._VerticalScroll));
        _HorizontalScroll = ((other._HorizontalScroll == null) ? null : new UiScrollBar(other._HorizontalScroll));
        _ViewOffset = new UiOffset(other._ViewOffset);
        _SizeLine = new UiSize(other._SizeLine);
        _SizePage = new UiSize(other._SizePage);
    }
    
    /// <summary>
    /// Left empty: the scroll bars are created on demand in PlaceScrollBar.
    /// </summary>
    public override void CreateChild() {
    }
    
    /// <summary>
    /// Setup is only the bar placement, which decides visibility from the current offset, content
    /// size and control size.
    /// </summary>
    public override void Init() {
        PlaceScrollBar();
    }
    
    /// <summary>
    /// Draws the bars first, then the content inside a nested group; both groups are relative to
    /// this control's rect.
    /// </summary>
    protected override void Draw(UiRenderState renderState) {
        if ((((((Event.current.type != UnityEngine.EventType.Repaint) 
                    && (Event.current.type != UnityEngine.EventType.MouseDown)) 
                    && (Event.current.type != UnityEngine.EventType.MouseUp)) 
                    && (Event.current.type != UnityEngine.EventType.MouseDrag)) 
                    && (Event.current.type != UnityEngine.EventType.Ignore))) {
            return;
        }
        GUI.BeginGroup(GetRect());
        if ((_VerticalScroll != null)) {
            _VerticalScroll.Render(renderState);
        }
        if ((_HorizontalScroll != null)) {
            _HorizontalScroll.Render(renderState);
        }
        // The content group sits at minus the offset, so content drawn at the offset's coordinates
        // lands at the client's top-left. Its size is offset plus client size, so its edges stop
        // at the client area. Example: offset (0, 120) and client 280 by 200 give a group at (0,
        // -120) sized 280 by 320, showing content rows 120 to 319.
        UiSize clientSize = GetClientSize();
        GUI.BeginGroup(new Rect(((float)(-_ViewOffset.x)), ((float)(-_ViewOffset.y)), ((float)((_ViewOffset.x + clientSize.width))), ((float)((_ViewOffset.y + clientSize.height)))));
        DrawContain(renderState);
        GUI.EndGroup();
        GUI.EndGroup();
    }
    
    /// <summary>
    /// Hook for subclasses, called inside the shifted and clipped group; the base draws nothing.
    /// </summary>
    protected virtual  void DrawContain(UiRenderState renderState) {
    }
    
    /// <summary>
    /// Control size minus the width of a visible vertical bar and the height of a visible
    /// horizontal bar; a bar that exists but is hidden takes no space. Example: 300 by 200 with a
    /// visible 16-wide vertical bar gives 284 by 200.
    /// </summary>
    protected virtual  UiSize GetClientSize() {
        UiSize cxy = new UiSize(((int)(GetWidth())), 
                ((int)(GetHeight())));
        if (((_VerticalScroll != null) && _VerticalScroll.IsVisible())) {
            cxy.width = ((int)((cxy.width - _VerticalScroll.GetWidth())));
        }
        if (((_HorizontalScroll != null) && _HorizontalScroll.IsVisible())) {
            cxy.height = ((int)((cxy.height - _HorizontalScroll.GetHeight())));
        }
        return cxy;
    }
    
    /// <summary>
    /// Same subtraction as GetClientSize applied to the rect from GetUiRect, so the position is
    /// kept and only width and height shrink.
    /// </summary>
    protected virtual  UiRect GetClientRect() {
        UiRect rt = GetUiRect();
        if (((_VerticalScroll != null) && _VerticalScroll.IsVisible())) {
            rt.width = ((int)((rt.width - _VerticalScroll.GetWidth())));
        }
        if (((_HorizontalScroll != null) && _HorizontalScroll.IsVisible())) {
            rt.height = ((int)((rt.height - _HorizontalScroll.GetHeight())));
        }
        return rt;
    }
    
    /// <summary>
    /// Resolves a step size. Zero means the default: max divided by div with integer division,
    /// raised to at least 1, so max 250 and div 100 give 2 and max 50 gives 1. A non-zero value is
    /// capped at max, so 300 with max 250 gives 250; a negative value is returned unchanged.
    /// </summary>
    protected static  int CalcLineOrPage(int val, int max, int div) {
        if ((val == 0)) {
            val = max / div;
            if ((val < 1)) {
                val = 1;
            }
        }
        else {
            if ((val > max)) {
                val = max;
            }
        }
        return val;
    }
    
    /// <summary>
    /// Clamps the passed offset in place to the range 0 to content minus client size, per axis.
    /// Example: content width 500 and client 300 give a limit of 200, so 250 becomes 200 and -10
    /// becomes 0. When content is narrower than the client the limit is negative, and any positive
    /// offset becomes 0.
    /// </summary>
    protected virtual  bool AdjustScrollOffset(UiOffset offset) {
        int x = offset.x;
        int y = offset.y;
        UiSize cxy = GetClientSize();
        int lim = _ContainSize.GetWidth() - cxy.GetWidth();
        if ((offset.x > lim)) {
            offset.x = ((0 <= lim) ? lim : 0);
        }
        else {
            if ((offset.x < 0)) {
                offset.x = 0;
            }
        }
        lim = _ContainSize.GetHeight() - cxy.GetHeight();
        if ((offset.y > lim)) {
            offset.y = ((0 <= lim) ? lim : 0);
        }
        else {
            if ((offset.y < 0)) {
                offset.y = 0;
            }
        }
        // True when either axis was changed by the clamping.
        return ((offset.x != x) || (offset.y != y));
    }
    
    /// <summary>
    /// Moves one axis according to scrollCode and applies the result through SetScrollOffset. Only
    /// the line codes read cxySizeLine and only the page codes read cxySizePage.
    /// </summary>
    protected virtual  void DoScroll(UiScrollCtrl.EScrollType type, 
            UiScrollCtrl.EScrollCode scrollCode, int cxyOffset, int cxySizeContain, 
            int cxySizePage, int cxySizeLine) {
        UiRect rt = GetClientRect();
        int ltrb;
        if ((type != UiScrollCtrl.EScrollType.Vert)) {
            ltrb = rt.GetRight();
        }
        else {
            ltrb = rt.GetBottom();
        }
        // size is the largest offset for this axis, the content extent minus the client rect's
        // right or bottom edge; content smaller than that edge leaves nothing to scroll.
        int size = cxySizeContain - ltrb;
        if ((size < 0)) {
            return;
        }
        int delta = 0;
        if ((scrollCode == UiScrollCtrl.EScrollCode.TopOrLeft)) {
            delta = cxyOffset;
            cxyOffset = 0;
        }
        else {
            if ((scrollCode == UiScrollCtrl.EScrollCode.BottomOrRight)) {
                delta = cxyOffset - size;
                cxyOffset = size;
            }
            else {
                if ((scrollCode == UiScrollCtrl.EScrollCode.LineUpOrLeft)) {
                    if ((cxyOffset >= cxySizeLine)) {
                        delta = cxySizeLine;
                        cxyOffset -= cxySizeLine;
                    }
                    else {
                        delta = cxyOffset;
                        cxyOffset = 0;
                    }
                }
                else {
                    if ((scrollCode == UiScrollCtrl.EScrollCode.LineDownOrRight)) {
                        if ((cxyOffset < (size - cxySizeLine))) {
                            delta = -cxySizeLine;
                            cxyOffset += cxySizeLine;
                        }
                        else {
                            delta = cxyOffset - size;
                            cxyOffset = size;
                        }
                    }
                    else {
                        if ((scrollCode == UiScrollCtrl.EScrollCode.PageUpOrLeft)) {
                            if ((cxyOffset >= cxySizePage)) {
                                delta = cxySizePage;
                                cxyOffset -= cxySizePage;
                            }
                            else {
                                delta = cxyOffset;
                                cxyOffset = 0;
                            }
                        }
                        else {
                            if ((scrollCode == UiScrollCtrl.EScrollCode.PageDownOrRight)) {
                                if ((cxyOffset < (size - cxySizePage))) {
                                    delta = -cxySizePage;
                                    cxyOffset += cxySizePage;
                                }
                                else {
                                    delta = cxyOffset - size;
                                    cxyOffset = size;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Only a real change is applied; SetScrollOffset keeps the other axis's current value and
        // clamps again.
        if ((delta != 0)) {
            if ((type == UiScrollCtrl.EScrollType.Vert)) {
                SetScrollOffset(_ViewOffset.x, cxyOffset);
            }
            else {
                SetScrollOffset(cxyOffset, _ViewOffset.y);
            }
        }
    }
    
    /// <summary>
    /// Creates the vertical bar once and returns early while it exists; the prefab is handed over
    /// before Startup runs.
    /// </summary>
    protected virtual  void CreateVerticalBar() {
        if ((_VerticalScroll != null)) {
            return;
        }
        _VerticalScroll = new UiScrollBar();
        _VerticalScroll._ScrollType = UiScrollBar.EType.Vertical;
        _VerticalScroll._ScrollBarPrefab = _VerticalBarPrefab;
        _VerticalScroll.Startup(GetParentPage());
        AddChild(_VerticalScroll);
    }
    
    /// <summary>
    /// Hides the bar, removes it from the children and clears the field, so the next
    /// CreateVerticalBar builds a new one; callers check for null first, as PlaceScrollBar does.
    /// </summary>
    protected virtual  void DeleteVerticalBar() {
        _VerticalScroll.Hide();
        DeleteChild(_VerticalScroll);
        _VerticalScroll = null;
    }
    
    /// <summary>
    /// Horizontal counterpart of CreateVerticalBar, using the horizontal prefab.
    /// </summary>
    protected virtual  void CreateHorizontalBar() {
        if ((_HorizontalScroll != null)) {
            return;
        }
        _HorizontalScroll = new UiScrollBar();
        _HorizontalScroll._ScrollType = UiScrollBar.EType.Horizontal;
        _HorizontalScroll._ScrollBarPrefab = _HorizontalBarPrefab;
        _HorizontalScroll.Startup(GetParentPage());
        AddChild(_HorizontalScroll);
    }
    
    protected virtual  void DeleteHorizontalBar() {
        _HorizontalScroll.Hide();
        DeleteChild(_HorizontalScroll);
        _HorizontalScroll = null;
    }
    
    /// <summary>
    /// Decides per axis whether a bar is shown. Unless its always-show flag is set, an allowed bar
    /// is hidden when the content fits the control from the current position. With height 200 and
    /// offset 0, content 180 hides the vertical bar and content 250 shows it; with offset -30,
    /// content 180 needs 210 and shows it.
    /// </summary>
    protected virtual  void PlaceScrollBar() {
        bool showVertical = new bool();
        bool showHorizontal = new bool();
        if ((_ScrollBarShowType == UiScrollCtrl.EShowType.None)) {
            showVertical = false;
            showHorizontal = false;
        }
        else {
            if ((_ScrollBarShowType == UiScrollCtrl.EShowType.Vertical)) {
                showHorizontal = false;
                showVertical = true;
                if (!(_AlwaysShowVerticalBar)) {
                    if ((_ViewOffset.y < 0)) {
                        if (((-_ViewOffset.y + _ContainSize.height) 
                                    <= GetHeight())) {
                            showVertical = false;
                        }
                    }
                    else {
                        if (((_ViewOffset.y == 0) 
                                    && (_ContainSize.height <= GetHeight()))) {
                            showVertical = false;
                        }
                    }
                }
            }
            else {
                if ((_ScrollBarShowType == UiScrollCtrl.EShowType.Horizontal)) {
                    showVertical = false;
                    showHorizontal = true;
                    if (!(_AlwaysShowHorizontalBar)) {
                        if ((_ViewOffset.x < 0)) {
                            if (((-_ViewOffset.x + _ContainSize.width) 
                                        <= GetWidth())) {
                                showHorizontal = false;
                            }
                        }
                        else {
                            if (((_ViewOffset.x == 0) 
                                        && (_ContainSize.width <= GetWidth()))) {
                                showHorizontal = false;
                            }
                        }
                    }
                }
                else {
                    if ((_ScrollBarShowType == UiScrollCtrl.EShowType.Both)) {
                        showVertical = true;
                        if (!(_AlwaysShowVerticalBar)) {
                            if ((_ViewOffset.y < 0)) {
                                if (((-_ViewOffset.y + _ContainSize.height) 
                                            <= GetHeight())) {
                                    showVertical = false;
                                }
                            }
                            else {
                                if (((_ViewOffset.y == 0) 
                                            && (_ContainSize.height <= GetHeight()))) {
                                    showVertical = false;
                                }
                            }
                        }
                        showHorizontal = true;
                        if (!(_AlwaysShowHorizontalBar)) {
                            if ((_ViewOffset.x < 0)) {
                                if (((-_ViewOffset.x + _ContainSize.width) 
                                            <= GetWidth())) {
                                    showHorizontal = false;
                                }
                            }
                            else {
                                if (((_ViewOffset.x == 0) 
                                            && (_ContainSize.width <= GetWidth()))) {
                                    showHorizontal = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Hidden bars are deleted rather than only hidden, so GetClientSize and GetClientRect give
        // their space back; shown bars are created if needed and then moved into place.
        if (!(showVertical)) {
            if ((_VerticalScroll != null)) {
                DeleteVerticalBar();
            }
        }
        else {
            CreateVerticalBar();
            // The vertical bar spans the full control height at the right edge, with x taken from
            // the bar's width before MoveSize runs; the -1 width is ignored by the vertical branch
            // of MoveSize.
            _VerticalScroll.MoveSize(((int)((GetWidth() - _VerticalScroll.GetWidth()))), 
                    0, -1, ((int)(GetHeight())));
            _VerticalScroll.Show();
        }
        if (!(showHorizontal)) {
            if ((_HorizontalScroll != null)) {
                DeleteHorizontalBar();
            }
        }
        else {
            CreateHorizontalBar();
            // The horizontal bar spans the full control width along the bottom edge; the -1 height
            // is ignored by the horizontal branch of MoveSize.
            _HorizontalScroll.MoveSize(0, ((int)((GetHeight() - _HorizontalScroll.GetHeight()))), ((int)(GetWidth())), -1);
            _HorizontalScroll.Show();
        }
    }
    
    /// <summary>
    /// A zero argument gives one hundredth of the control width or height, at least 1; a larger
    /// argument is capped at that extent.
    /// </summary>
    public virtual  void SetScrollLine(int cxLine, int cyLine) {
        _SizeLine.width = CalcLineOrPage(cxLine, ((int)(GetWidth())), 100);
        _SizeLine.height = CalcLineOrPage(cyLine, ((int)(GetHeight())), 100);
    }
    
    /// <summary>
    /// With div 1 a zero argument gives the full control width or height as the page step.
    /// </summary>
    public virtual  void SetScrollPage(int cxPage, int cyPage) {
        _SizePage.width = CalcLineOrPage(cxPage, ((int)(GetWidth())), 1);
        _SizePage.height = CalcLineOrPage(cyPage, ((int)(GetHeight())), 1);
    }
    
    /// <summary>
    /// Every scroll path ends here: the requested offset is clamped, stored, and written into each
    /// visible bar so its position matches; missing or hidden bars are skipped.
    /// </summary>
    public virtual  void SetScrollOffset(int x, int y) {
        UiOffset offset = new UiOffset(x, y);
        AdjustScrollOffset(offset);
        _ViewOffset = offset;
        if ((_HorizontalScroll != null) && _HorizontalScroll.IsVisible()) {
            _HorizontalScroll.SetPos(_ViewOffset.x);
        }
        if ((_VerticalScroll != null) && _VerticalScroll.IsVisible()) {
            _VerticalScroll.SetPos(_ViewOffset.y);
        }
    }
    
    /// <summary>
    /// Sets the content size and clamps the current offset again, because smaller content can leave
    /// the old offset past the new limit. Example: content height 1000 shrinking to 300 with a
    /// 200-high client turns offset 700 into 100. Bar visibility is left as it is here;
    /// PlaceScrollBar decides it.
    /// </summary>
    public virtual  void SetContainSize(int cx, int cy) {
        _ContainSize.width = cx;
        _ContainSize.height = cy;
        // The clamping works on a copy, which then replaces _ViewOffset.
        UiOffset offset = new UiOffset(_ViewOffset);
        AdjustScrollOffset(offset);
        _ViewOffset = offset;
        // Each visible bar gets the range 0 to content size minus 1, the client extent as its
        // page, and the clamped offset as its position.
        UiRect rt = GetClientRect();
        if ((_HorizontalScroll != null) && _HorizontalScroll.IsVisible()) {
            _HorizontalScroll.SetMin(0);
            _HorizontalScroll.SetMax((_ContainSize.width - 1));
            _HorizontalScroll.SetPage(rt.width);
            _HorizontalScroll.SetPos(_ViewOffset.x);
        }
        if ((_VerticalScroll != null) && _VerticalScroll.IsVisible()) {
            _VerticalScroll.SetMin(0);
            _VerticalScroll.SetMax((_ContainSize.height - 1));
            _VerticalScroll.SetPage(rt.height);
            _VerticalScroll.SetPos(_ViewOffset.y);
        }
        // Passing zero resets the line and page steps to the defaults: one hundredth of the
        // control width or height for a line and the full width or height for a page, at least 1.
        SetScrollLine(0, 0);
        SetScrollPage(0, 0);
    }
    
    /// <summary>
    /// Each vertical command passes the y offset, content height and vertical step sizes to
    /// DoScroll and differs only in the scroll code.
    /// </summary>
    public virtual  void ScrollLineDown() {
        DoScroll(UiScrollCtrl.EScrollType.Vert, UiScrollCtrl.EScrollCode.LineDownOrRight, _ViewOffset.y, 
                _ContainSize.height, _SizePage.height, _SizeLine.height);
    }
    
    public virtual  void ScrollLineUp() {
        DoScroll(UiScrollCtrl.EScrollType.Vert, UiScrollCtrl.EScrollCode.LineUpOrLeft, _ViewOffset.y, 
                _ContainSize.height, _SizePage.height, _SizeLine.height);
    }
    
    public virtual  void ScrollPageDown() {
        DoScroll(UiScrollCtrl.EScrollType.Vert, UiScrollCtrl.EScrollCode.PageDownOrRight, _ViewOffset.y, 
                _ContainSize.height, _SizePage.height, _SizeLine.height);
    }
    
    public virtual  void ScrollPageUp() {
        DoScroll(UiScrollCtrl.EScrollType.Vert, UiScrollCtrl.EScrollCode.PageUpOrLeft, _ViewOffset.y, 
                _ContainSize.height, _SizePage.height, _SizeLine.height);
    }
    
    public virtual  void ScrollTop() {
        DoScroll(UiScrollCtrl.EScrollType.Vert, UiScrollCtrl.EScrollCode.TopOrLeft, _ViewOffset.y, 
                _ContainSize.height, _SizePage.height, _SizeLine.height);
    }
    
    public virtual  void ScrollBottom() {
        DoScroll(UiScrollCtrl.EScrollType.Vert, UiScrollCtrl.EScrollCode.BottomOrRight, _ViewOffset.y, 
                _ContainSize.height, _SizePage.height, _SizeLine.height);
    }
    
    /// <summary>
    /// Each horizontal command passes the x offset, content width and horizontal step sizes to
    /// DoScroll.
    /// </summary>
    public virtual  void ScrollLineRight() {
        DoScroll(UiScrollCtrl.EScrollType.Horz, UiScrollCtrl.EScrollCode.LineDownOrRight, _ViewOffset.x, 
                _ContainSize.width, _SizePage.width, _SizeLine.width);
    }
    
    public virtual  void ScrollLineLeft() {
        DoScroll(UiScrollCtrl.EScrollType.Horz, UiScrollCtrl.EScrollCode.LineUpOrLeft, _ViewOffset.x, 
                _ContainSize.width, _SizePage.width, _SizeLine.width);
    }
    
    public virtual  void ScrollPageRight() {
        DoScroll(UiScrollCtrl.EScrollType.Horz, UiScrollCtrl.EScrollCode.PageDownOrRight, _ViewOffset.x, 
                _ContainSize.width, _SizePage.width, _SizeLine.width);
    }
    
    public virtual  void ScrollPageLeft() {
        DoScroll(UiScrollCtrl.EScrollType.Horz, UiScrollCtrl.EScrollCode.PageUpOrLeft, _ViewOffset.x, 
                _ContainSize.width, _SizePage.width, _SizeLine.width);
    }
    
    public virtual  void ScrollLeft() {
        DoScroll(UiScrollCtrl.EScrollType.Horz, UiScrollCtrl.EScrollCode.TopOrLeft, _ViewOffset.x, 
                _ContainSize.width, _SizePage.width, _SizeLine.width);
    }
    
    public virtual  void ScrollRight() {
        DoScroll(UiScrollCtrl.EScrollType.Horz, UiScrollCtrl.EScrollCode.BottomOrRight, _ViewOffset.x, 
                _ContainSize.width, _SizePage.width, _SizeLine.width);
    }
    
    public virtual  void ScrollToView(UiOffset pt) {
        // A point becomes an empty rect positioned at that point, taken as it stands by the
        // UiRect constructor.
        UiRect rect = new UiRect(pt.x, pt.y, 0, 0);
        ScrollToView(rect);
    }
    
    /// <summary>
    /// Scrolls each axis only as far as needed to show the rect: a leading edge before the offset
    /// becomes the new offset, and a trailing edge past the offset plus the client's right or
    /// bottom edge is aligned to that edge. Example: offset 0, client right 300 and a rect from 350
    /// to 400 give x = 100.
    /// </summary>
    public virtual  void ScrollToView(UiRect rect) {
        UiRect clt = GetClientRect();
        int x = _ViewOffset.x;
        if ((rect.x < _ViewOffset.x)) {
            x = rect.x;
        }
        else {
            if ((rect.GetRight() > (_ViewOffset.x + clt.GetRight()))) {
                x = rect.GetRight() - clt.GetRight();
            }
        }
        int y = _ViewOffset.y;
        if ((rect.GetTop() < _ViewOffset.y)) {
            y = rect.GetTop();
        }
        else {
            if ((rect.GetBottom() > (_ViewOffset.y + clt.GetBottom()))) {
                y = rect.GetBottom() - clt.GetBottom();
            }
        }
        // SetScrollOffset clamps the result, so a rect past the content end stops at the largest
        // offset.
        SetScrollOffset(x, y);
    }
    
    /// <summary>
    /// Scroll commands shared by both axes; the Up and Left parts lower the offset, the Down and
    /// Right parts raise it.
    /// </summary>
    [System.Serializable]
    public enum EScrollCode {
        
        TopOrLeft = 0,
        
        BottomOrRight = 1,
        
        LineUpOrLeft = 2,
        
        LineDownOrRight = 3,
        
        PageUpOrLeft = 4,
        
        PageDownOrRight = 5,
    }
    
    /// <summary>
    /// Axis selector for DoScroll, choosing the client edge it measures against and the offset
    /// component it changes.
    /// </summary>
    [System.Serializable]
    public enum EScrollType {
        
        Vert = 0,
        
        Horz = 1,
    }
    
    /// <summary>
    /// Which bars PlaceScrollBar may consider showing; None removes both bars.
    /// </summary>
    [System.Serializable]
    public enum EShowType {
        
        None = 0,
        
        Vertical = 1,
        
        Horizontal = 2,
        
        Both = 3,
    }
}

/*
 * A scrollable viewport control that draws its content offset by _ScrollPosition and adds
 * proportional scroll bars. Draw reserves room for the bars, then clips and shifts the content. It
 * then sizes and places each thumb and handles mouse events in the same pass. A mouse-down on a
 * bar makes this control the UiManager capture owner and records the mouse and scroll positions.
 * Later drag events move the scroll position relative to that snapshot, and mouse-up releases the
 * capture. Init must run before use so that a prefab's bars replace the defaults and the touch
 * gesture starts listening.
 */
using UnityEngine;

[System.Serializable]
public class UiTouchScrollView : UiControl
{
    [System.Serializable]
    public enum ECaptureCtrl 
    {
        Contain = 0, 
        VerticalBar, 
        HorizontalBar,
        VerticalBlank, 
        HorizontalBlank, 
    }
    
	/// <summary>
	/// Readonly, so these can be assigned only in the constructor.
	/// </summary>
	public readonly float DecelerationRateNormal;
    public readonly float DecelerationRateFast;

    protected int _MoveSensitive;
    protected bool _IsTracking;
    protected bool _IsDecelerating;
    protected bool _IsDragging;
     

    public float _DecelerationRate;
    public bool _DelaysContentTouches;

    public bool _ShowsHorizontalScrollIndicator;
    public bool _ShowsVerticalScrollIndicator;
    public bool _Bounces;
    public bool _AlwaysBounceHorizontal;
    public bool _AlwaysBounceVertical;

    public UiScrollType _ScrollType;
    public UiTouchScrollBarPrefab _ScrollBarPrefab;

    public UiTouchScrollBar _ScrollbarVertical;
    public UiTouchScrollBar _ScrollbarHorizontal;
    public UiSize _ContentSize;
    /// <summary>
    /// Offset of the visible window into the content, in pixels from the content's top-left; the
    /// content is drawn shifted by its negation.
    /// </summary>
    protected UiOffset _ScrollPosition;

    protected UiTouchGesture _TouchGesture;
    
    #region Capture Member
    
    /// <summary>
    /// Mouse point and scroll offset saved at mouse-down. Drag moves are measured from these
    /// values, not from the previous frame.
    /// </summary>
    protected Vector2 _CaptureMousePos;
    protected Vector2 _CaptureScrollPos;
    /// <summary>
    /// Which part of a bar the captured mouse-down hit. Only VerticalBar and HorizontalBar captures
    /// scroll on drag.
    /// </summary>
    protected ECaptureCtrl _CaptureCtrl;

    #endregion

    public UiTouchScrollView()  
    {
        DecelerationRateNormal = 0.998f; 
        DecelerationRateFast = 0.99f;  

        _MoveSensitive = 5;
        _DecelerationRate = 0.992f;
        _DelaysContentTouches = true;

        _ScrollType = UiScrollType.Vertical;
        _ScrollbarVertical = new UiTouchScrollBar(UiTouchScrollBar.Type.Vertical);
        _ScrollbarHorizontal = new UiTouchScrollBar(UiTouchScrollBar.Type.Horizontal);
        _ContentSize = new UiSize();
        _ScrollPosition = new UiOffset();

        _TouchGesture = new UiTouchGesture();
    }

	public override void Init()
	{
	    // Taking the bars from the prefab replaces the default ones built in the constructor.
	    if( _ScrollBarPrefab )
        {
            _ScrollbarVertical = _ScrollBarPrefab.GetVertical();
            _ScrollbarHorizontal = _ScrollBarPrefab.GetHorizontal();
        }            
        _TouchGesture.StartListen( GetUiRect() );
	}
 	
	protected override void Draw( UiRenderState renderState )
	{
        // The viewport loses the bar's thickness on the side of each active scroll axis, so the
        // bars sit just outside the content area.
        Rect selfRect = GetRect();

        if( _ScrollType == UiScrollType.Vertical )
        {
            selfRect.width -= _ScrollbarVertical.GetWidth();
        }
        else if( _ScrollType == UiScrollType.Horizontal )
        {
            selfRect.height -= _ScrollbarHorizontal.GetHeight();
        }
        else if( _ScrollType == UiScrollType.Both )
        {
            selfRect.width -= _ScrollbarVertical.GetWidth();
            selfRect.height -= _ScrollbarHorizontal.GetHeight();
        }

		// The outer group clips the content to the viewport. The inner group moves the content
		// origin to minus the scroll offset, so scrolling down by 300 draws content row 300 at the
		// viewport's top.
		GUI.BeginGroup( selfRect );
        GUI.BeginGroup( new Rect( -_ScrollPosition.x, -_ScrollPosition.y, _ContentSize.width, _ContentSize.height ) );
        DrawContain( renderState );
        GUI.EndGroup();
        GUI.EndGroup();

        bool needToDrawVertical = false;
        bool needToDrawHorizontal = false;
        Rect dragbarVRect = new Rect();
        Rect dragbarHRect = new Rect();
        Rect dragVbarRect = new Rect();
        Rect dragHbarRect = new Rect();

        // These stay 0 when the content fits; the drag code relies on that to skip scrolling.
        float heightPropor = 0;
        float widthPropor = 0;

        int dragHeight;
        int dragWidth;
        int dragYBarPos;
        int dragXBarPos;

		if( _ScrollType == UiScrollType.Vertical )
        {
            // The thumb length is the visible fraction times the track length, and its position is
            // the scroll offset scaled by the same fraction. For a 200-high viewport over 800 of
            // content, the fraction is 0.25, the thumb is 50 long, and a scroll of 300 puts it at
            // 75.
            if( selfRect.height < _ContentSize.height ) 
            {
                heightPropor = selfRect.height / _ContentSize.height;
                dragHeight = (int)( heightPropor * selfRect.height );
                dragYBarPos = (int)( _ScrollPosition.y * heightPropor );
                // When truncation or a large scroll pushes the thumb past the track end, it is
                // shortened to fit. If even the bar's GetHeight value would not fit from that
                // position, the height is set to 0 and the position is pinned to the track length
                // minus that value.
                if( dragYBarPos + dragHeight > selfRect.height)
                {
                    if( dragYBarPos + _ScrollbarVertical.GetHeight() <= selfRect.height )
                        dragHeight = (int)( selfRect.height - dragYBarPos );
                    else 
                    {
                        dragHeight = 0;
                        dragYBarPos = (int)(selfRect.height - _ScrollbarVertical.GetHeight());
                    }
                } 
                needToDrawVertical = true;
                dragbarVRect = _ScrollbarVertical.Draw( (int)(selfRect.x + selfRect.width), (int)(selfRect.y + dragYBarPos), dragHeight );
                // Hit area for the whole vertical track beside the viewport. The rect returned by
                // the bar's Draw is kept separately and used to test for a hit on the thumb
                // itself.
                dragVbarRect = new Rect( selfRect.x + selfRect.width, selfRect.y, _ScrollbarVertical.GetWidth(),  selfRect.height);
            }
        }
        else if( _ScrollType == UiScrollType.Horizontal )
        {
            // Horizontal counterpart of the vertical sizing: fraction, length and position come
            // from the widths, and the bar sits below the viewport.
            if( selfRect.width < _ContentSize.width )
            {
                widthPropor = selfRect.width / _ContentSize.width;
                dragWidth = (int)( widthPropor * selfRect.width );
                dragXBarPos = (int)( _ScrollPosition.x * widthPropor );
                if( dragXBarPos + dragWidth > selfRect.width)
                {
                    if( dragXBarPos + _ScrollbarHorizontal.GetWidth() <= selfRect.width )
                        dragWidth = (int)( selfRect.width - dragXBarPos );
                    else 
                    {
                        dragWidth = 0;
                        dragXBarPos = (int)(selfRect.width - _ScrollbarHorizontal.GetWidth());
                    }
                }
                needToDrawHorizontal = true;
                dragbarHRect = _ScrollbarHorizontal.Draw( (int)(selfRect.x + dragXBarPos), (int)(selfRect.y + selfRect.height ), dragWidth );
                dragHbarRect = new Rect(selfRect.x, selfRect.y + selfRect.height ,selfRect.width ,  _ScrollbarHorizontal.GetHeight() );
            }
        }
        else if( _ScrollType == UiScrollType.Both )
        {
            // Applies the same vertical and horizontal logic as the single-axis cases, each axis
            // independently.
            if( selfRect.height < _ContentSize.height ) 
            {
                heightPropor = selfRect.height / _ContentSize.height;
                dragHeight = (int)( heightPropor * selfRect.height );
                dragYBarPos = (int)( _ScrollPosition.y * heightPropor );
                if( dragYBarPos + dragHeight > selfRect.height)
                {
                    if( dragYBarPos + _ScrollbarVertical.GetHeight() <= selfRect.height )
                        dragHeight = (int)( selfRect.height - dragYBarPos );
                    else 
                    {
                        dragHeight = 0;
                        dragYBarPos = (int)(selfRect.height - _ScrollbarVertical.GetHeight());
                    }
                } 
                needToDrawVertical = true;
                dragbarVRect = _ScrollbarVertical.Draw( (int)(selfRect.x + selfRect.width), (int)(selfRect.y + dragYBarPos), dragHeight );
                dragVbarRect = new Rect( selfRect.x + selfRect.width, selfRect.y, _ScrollbarVertical.GetWidth(),  selfRect.height);
            }

            if( selfRect.width < _ContentSize.width )
            {
                widthPropor = selfRect.width / _ContentSize.width;
                dragWidth = (int)( widthPropor * selfRect.width );
                dragXBarPos = (int)( _ScrollPosition.x * widthPropor );
                if( dragXBarPos + dragWidth > selfRect.width)
                {
                    if( dragXBarPos + _ScrollbarHorizontal.GetWidth() <= selfRect.width )
                        dragWidth = (int)( selfRect.width - dragXBarPos );
                    else 
                    {
                        dragWidth = 0;
                        dragXBarPos = (int)(selfRect.width - _ScrollbarHorizontal.GetWidth());
                    }
                }
                needToDrawHorizontal = true;
                dragbarHRect = _ScrollbarHorizontal.Draw( (int)(selfRect.x + dragXBarPos), (int)(selfRect.y + selfRect.height ), dragWidth );
                dragHbarRect = new Rect(selfRect.x, selfRect.y + selfRect.height ,selfRect.width ,  _ScrollbarHorizontal.GetHeight() );
            }
        }

        if( Event.current.type == EventType.mouseDown )
        {
            // The vertical track is tested before the horizontal one, and a hit needs a thumb with
            // nonzero size. A hit on the thumb captures as Bar, and a hit elsewhere on the track
            // captures as Blank.
            Vector2 point = UiManager.ScreenToGUIPoint( InputManager.GetMousePosition() );
            if( needToDrawVertical && dragbarVRect.height > 0 && dragVbarRect.Contains( point ) )
            {
                _CaptureMousePos = point;
                _CaptureScrollPos = _ScrollPosition.GetVector();

                if( dragbarVRect.Contains( point ) ) 
                    _CaptureCtrl = ECaptureCtrl.VerticalBar;
                else 
                    _CaptureCtrl = ECaptureCtrl.VerticalBlank;

                // Becoming the capture owner is what lets the mouseUp and mouseDrag branches act
                // for this control. Use() consumes the event.
                Singleton<UiManager>.Instance().SetCaptureCtrl( this );
                Debug.Log("Down In the bar");
                Event.current.Use();
            }
            else if( needToDrawHorizontal && dragbarHRect.width > 0 && dragHbarRect.Contains( point ) )
            {
                _CaptureMousePos = point;
                _CaptureScrollPos = _ScrollPosition.GetVector();

                if( dragbarHRect.Contains( point ) ) 
                    _CaptureCtrl = ECaptureCtrl.HorizontalBar;
                else                 
                    _CaptureCtrl = ECaptureCtrl.HorizontalBlank;              
                
                Singleton<UiManager>.Instance().SetCaptureCtrl( this );
                Debug.Log("Down In the bar");
                Event.current.Use();
            }
        }
        else if( Event.current.type == EventType.mouseUp )
        {
            // Releases only the capture this control owns, so a mouse-up that belongs to another
            // control is left alone.
            if( Singleton<UiManager>.Instance().GetCaptureCtrl() == this )
            {
                _CaptureMousePos = Vector2.zero;
                Singleton<UiManager>.Instance().ReleaseCaptureCtrl();
                Event.current.Use();
            }
        }
        else if( Event.current.type == EventType.mouseDrag )
        {
            if( Singleton<UiManager>.Instance().GetCaptureCtrl() == this )
            {
                if( _CaptureCtrl == ECaptureCtrl.VerticalBar )
                {
                    if( needToDrawVertical && dragbarVRect.height > 0  && heightPropor != 0 )
                    {
                        // The mouse delta is divided by the fraction to map thumb movement to
                        // content movement. With a fraction of 0.25, dragging 10 pixels scrolls
                        // 40, and the result is truncated to int.
                        _ScrollPosition.y = (int)( (float)_CaptureScrollPos.y + (float)(Event.current.mousePosition.y - _CaptureMousePos.y)/heightPropor );
                        
                        // Clamps to the range 0 to content minus viewport; for 800 of content in a
                        // 200-high viewport, the maximum is 600.
                        if( _ScrollPosition.y < 0 ) 
                            _ScrollPosition.y = 0;
                        else if( _ScrollPosition.y + selfRect.height >  _ContentSize.height )
                            _ScrollPosition.y = (int)( _ContentSize.height - selfRect.height );
                    }
                }

                if( _CaptureCtrl == ECaptureCtrl.HorizontalBar )
                {
                    if( needToDrawHorizontal && dragbarHRect.width > 0 && widthPropor != 0 )
                    {
                        // Same mapping and clamping as the vertical drag, using widths.
                        _ScrollPosition.x = (int)(  (float)_CaptureScrollPos.x + (float)(Event.current.mousePosition.x - _CaptureMousePos.x) / widthPropor );
                        
                        if( _ScrollPosition.x < 0 ) 
                            _ScrollPosition.x = 0;
                        else if( _ScrollPosition.x + selfRect.width >  _ContentSize.width )
                            _ScrollPosition.x = (int)( _ContentSize.width - selfRect.width );
                    }
                }
            }
        }
	}

    public override void Tick( float deltaTime )
    {
        
    }
    
    /// <summary>
    /// Default content fills the whole content size with one texture and calls the loader on every
    /// draw; subclasses override this to draw their own content.
    /// </summary>
    protected virtual void DrawContain( UiRenderState renderState )
    {
        Texture2D tex = ObjectLoader.LoadTexture2D("UiTexture/Map/Afd");
        GUI.DrawTexture( new Rect(0, 0, _ContentSize.width, _ContentSize.height ), tex );
    }

    protected virtual void Click( int x, int y )
    {
        
    }
    
}

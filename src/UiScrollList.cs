/*
 * Arranges child controls in one row or column inside a GUI scroll view, drags that view with
 * touch input and draws optional textures as scroll bars. AutoCaclContainRect places every child,
 * sizes the content rect and rebuilds the culling rect; AddControl does not do this, so layout
 * only changes when it runs. Draw takes the scroll position back from GUI.BeginScrollView each
 * frame, draws only the children inside the control and stores the render state. Tick changes the
 * same scroll position from touch drags, but only after Draw has stored a render state.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiScrollList : UiControl
{
    /// <summary>
    /// Content size, set by AutoCaclContainRect or SetContainSize; it is the view rect given to
    /// BeginScrollView, so it decides how far the list can scroll.
    /// </summary>
    UiRect _containRect;    //child list contain rect
    /// <summary>
    /// Only y is used in vertical mode and only x in horizontal mode, added between neighbours but
    /// not before the first child.
    /// </summary>
    public Vector2 _scrolloffset = Vector2.zero; //offset between every child
    /// <summary>
    /// Chooses both the layout axis and the only axis that touch drags scroll.
    /// </summary>
    public bool _isHorizontalScroll = false;

    public bool _alwaysShowVertial = false;
    public bool _alwaysShowHorizontal = false;

    //! [Editor] Vertial bar image
    public Texture2D _vertialBarImage;
    //! [Editor] Horizontal bar image
    public Texture2D _horizontalBarImage;
    //! [Editor] Vertial/ Horizontal bar scroll offset
    public Vector2 _scrollBarOffset = Vector2.zero;
    //! [Editor] Move factor
    public float _moveFactor = 2;

    /// <summary>
    /// In content coordinates: BeginScrollView overwrites it in Draw, and Tick changes it by touch
    /// between frames.
    /// </summary>
    private Vector2 _scrollPosition = Vector2.zero;    //list scroll position

    /// <summary>
    /// Starts at 0,0 because DrawScrollControl tests child positions after subtracting the scroll
    /// offset.
    /// </summary>
    UiRect _ctrlRect;       //This control rect
    private Rect _vertiBarImgRect = new Rect(0, 0, 0, 0);     //vertial bar image rect
    private Rect _horziBarImgRect = new Rect(0, 0, 0, 0);     //horizontal bar image rect

    /// <summary>
    /// Drag anchor, moved only when a drag passes the 3 pixel threshold, so slow movement builds up
    /// instead of being lost.
    /// </summary>
    private Vector2 mTLast;             //last touch position
    /// <summary>
    /// Stays null until the first Draw, and Tick does no touch scrolling while it is null.
    /// </summary>
    private UiRenderState mRenderState; //last render state
    private bool mMousePressed;         //touch pressed on this control

    public UiScrollList()
    {
        _containRect = new UiRect();
        _ctrlRect = new UiRect();
    }

    //! Add a control to list
    public virtual void AddControl(UiControl ctrl)
    {
        // A null control is ignored; the others get Init before joining the list and Startup with
        // this list's page afterwards.
        if (ctrl == null)
            return;
        ctrl.Init();
        //add to list
        AddChild(ctrl);
        //process it
        ctrl.Startup(GetParentPage());
    }
    //! Add a control to list
    public virtual void AddControl(UiControl[] ctrlList)
    {
        if (ctrlList == null)
            return;

        // Each element goes through the same Init, AddChild and Startup steps as the single
        // overload; layout is not recomputed.
        for (int i = 0; i < ctrlList.Length; i++)
        {
            ctrlList[i].Init();
            //add to list
            AddChild(ctrlList[i]);
            ctrlList[i].Startup(GetParentPage());
        }
    }
    //! Open vertial bar manually
    public virtual void OpenVertialBarManual()
    {
        // Only with a bar texture and content taller than the control. Example: content 500,
        // control 200 gives a range of 300, and scroll y 150 with _Height 200 gives y 100. Draw
        // recomputes y with its own formula.
        if (_vertialBarImage
            && _containRect.height > GetHeight())
        {
            float vertialBarHeight = _containRect.height - GetHeight();
            // The texture width is an int, so a 9 pixel wide image is moved back by 4.
            float x = (_Width - _vertialBarImage.width / 2);
            float y = _Height * _scrollPosition.y / vertialBarHeight;
            _vertiBarImgRect = new Rect(x + _scrollBarOffset.x,
                y + _scrollBarOffset.y,
                _vertialBarImage.width,
                _vertialBarImage.height);
        }
    }
    //! Delete all control
    public virtual void DelAllControl()
    {
        ClearChild();
        // Scrolling restarts at the top; the content rect keeps its size until it is recomputed.
        _scrollPosition = Vector2.zero;
    }
    //! Get Children Count
    public virtual uint GetChildrenCnt()
    {
        return (uint)_ChildList.Count;
    }

    //! Calculate control rect
    public virtual void CalControlRect()
    {
        _ctrlRect = new UiRect((int)0, (int)0, (int)GetWidth(), (int)GetHeight());
    }

    //! Auto cacl contain rect
    /*!
     *  auto caculate contain rect depend control alignment
     */
    public virtual void AutoCaclContainRect()
    {
        // Cleared first, so the size reflects only the current children; with no children it stays
        // 0 by 0.
        _containRect.width = 0;
        _containRect.height = 0;

        //! Vertial direction scroll
        if (_isHorizontalScroll == false)
        {
            // Example: heights 40 and 60 with offset y 10 put the children at y 0 and 50 and give
            // a content height of 110; the width is the widest child.
            int cacluHeight = 0, i;
            int cacluWidth = 0;

            for (i = 0; i < _ChildList.Count; i++)
            {
                if (i > 0)
                    cacluHeight = (int)(cacluHeight + _scrolloffset.y);

                // Each child's y is its running top edge, set before its own height is added; the
                // casts drop fractional offsets.
                _ChildList[i].SetY(cacluHeight);
                cacluHeight += (int)_ChildList[i].GetHeight();

                //choose the max width to caculate the contain width
                if ((int)_ChildList[i].GetWidth() > cacluWidth)
                    cacluWidth = (int)_ChildList[i].GetWidth();
            }
            _containRect.height = cacluHeight;
            _containRect.width = cacluWidth;
        }
        //! Horizontal direction scroll
        else
        {
            // Mirrors the vertical case: x positions come from widths and gaps, and the height is
            // the tallest child.
            int cacluWidth = 0, i;
            int cacluHeight = 0;

            for (i = 0; i < _ChildList.Count; i++)
            {
                if (i > 0)
                    cacluWidth = (int)(cacluWidth + _scrolloffset.x);

                _ChildList[i].SetX(cacluWidth);
                cacluWidth += (int)_ChildList[i].GetWidth();

                //choose the max height to caculate the contain height
                if ((int)_ChildList[i].GetHeight() > cacluHeight)
                    cacluHeight = (int)_ChildList[i].GetHeight();
            }
            _containRect.width = cacluWidth;
            _containRect.height = cacluHeight;
        }

        _ctrlRect = new UiRect((int)0, (int)0, (int)GetWidth(), (int)GetHeight());

        // Same placement as OpenVertialBarManual, recomputed now that the content size is known.
        if (_vertialBarImage
            && _containRect.height > GetHeight())
        {
            float vertialBarHeight = _containRect.height - GetHeight();
            float x = (_Width - _vertialBarImage.width / 2);
            float y = _Height * _scrollPosition.y / vertialBarHeight;
            _vertiBarImgRect = new Rect(x + _scrollBarOffset.x,
                y + _scrollBarOffset.y,
                _vertialBarImage.width,
                _vertialBarImage.height);
        }

        // Example: content width 800, control 400 gives a range of 400, and scroll x 100 with
        // _Width 400 gives x 100. The bar sits half its height above the bottom edge.
        if (_horizontalBarImage
            && _containRect.width > GetWidth())
        {
            float horiBarWidth = _containRect.width - GetWidth();
            float x = _Width * _scrollPosition.x / horiBarWidth;
            float y = (_Height - _horizontalBarImage.height / 2);
            _horziBarImgRect = new Rect(x + _scrollBarOffset.x,
                y + _scrollBarOffset.y,
                _horizontalBarImage.width,
                _horizontalBarImage.height);

        }
    }
    //! Set contain rect size
    public virtual void SetContainSize(float width, float height)
    {
        _containRect.width = (int)width;
        _containRect.height = (int)height;
    }

    //! Draw
    protected override void Draw(UiRenderState renderState)
    {

        if (this.mIsVisible && this.mIsEnable)
        {
            // The returned position replaces _scrollPosition, so changes made through the GUI
            // scroll view override the value that Tick set.
            _scrollPosition = GUI.BeginScrollView(GetRect(), _scrollPosition, _containRect.ToRect(), _alwaysShowHorizontal, _alwaysShowVertial);
            DrawScrollControl(renderState);
            GUI.EndScrollView();
        }

        //! Draw vertial scroll bar
        float vertialBarHeight = _containRect.height - GetHeight();
        if (this.mIsVisible && this.mIsEnable
            && _vertialBarImage
            && vertialBarHeight > 0)
        {
            // The group starts at the control and reaches one image size past its right and bottom
            // edges, so a bar near the edge is not clipped.
            GUI.BeginGroup(new Rect(
                    GetX(),
                    GetY(),
                    GetWidth() + _vertialBarImage.width,
                    GetHeight() + _vertialBarImage.height));

            // Maps the scroll range onto a track of _Height minus the image height. With _Height
            // 200, image 20 and scroll 150 of 300, y is 180 × 0.5 = 90; at full scroll the bar
            // touches the bottom.
            _vertiBarImgRect.y = (_Height - _vertialBarImage.height) * _scrollPosition.y / vertialBarHeight;

            GUI.DrawTexture(_vertiBarImgRect, _vertialBarImage, ScaleMode.StretchToFill, true);
            GUI.EndGroup();
        }

        //! Draw horizontal scroll bar
        float horiBarWidth = _containRect.width - GetWidth();
        if (this.mIsVisible && this.mIsEnable
            && _horizontalBarImage
            && horiBarWidth > 0)
        {
            GUI.BeginGroup(new Rect(
                    GetX(),
                    GetY(),
                    GetWidth() + _horziBarImgRect.width,
                    GetHeight() + _horizontalBarImage.height));

            // Same mapping on x: with _Width 400, image 40 and scroll 100 of 400, x is 360 × 0.25
            // = 90.
            _horziBarImgRect.x = (_Width - _horizontalBarImage.width) * _scrollPosition.x / horiBarWidth;

            GUI.DrawTexture(_horziBarImgRect, _horizontalBarImage, ScaleMode.StretchToFill, true);
            GUI.EndGroup();
        }

        // Stored even when hidden or disabled, and this is what lets Tick start scrolling.
        mRenderState = renderState;
    }
    //! Draw scroll control
    protected virtual void DrawScrollControl(UiRenderState renderState)
    {
        for (int i = 0; i < _ChildList.Count; i++)
        {
            UiControl pChild = _ChildList[i];

            // Children are drawn in content coordinates inside the scroll view; the scroll is
            // subtracted here only for the visibility test.
            float x = pChild.GetX() - _scrollPosition.x;
            float y = pChild.GetY() - _scrollPosition.y;
            //! Only render childs which in our rect
            if (_ctrlRect.IsRectInRect(x, y, pChild.GetWidth(), pChild.GetHeight()))
            {
                pChild.Render(renderState);
                // Only children that were drawn receive the new offset.
                pChild.SetScrollOffset(_scrollPosition);
            }
        }

    }

    //-------------- OnTick -------------
    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);

        CalculateScrollPos();
    }

    //! Calculate scroll position
    void CalculateScrollPos()
    {
        // The mouse position stands in for the touch position; only the phase of touch 0 is read.
        Vector2 mousePosition = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // A drag starts only when the touch begins on this control, and a touch that ends
            // anywhere releases it.
            if (touch.phase == TouchPhase.Began && PointOnThis(mousePosition))
            {
                mTLast = mousePosition;
                mMousePressed = true;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                mMousePressed = false;
            }

            if (mMousePressed)
            {
                if (mRenderState == null)
                    return;

                // Drags are ignored while the last render state has mRenderBackModal set; the
                // press stays active.
                if (mRenderState.mRenderBackModal == true)
                    return;

                Vector2 delEvent = Vector2.zero;

                delEvent.x = mousePosition.x - mTLast.x;
                delEvent.y = mousePosition.y - mTLast.y;

                //! Horizontal 
                if (_isHorizontalScroll && Mathf.Abs(delEvent.x) >= 3)
                {
                    _scrollPosition.x -= delEvent.x * _moveFactor;
                    mTLast = mousePosition;
                }


                //! Vertial 
                if (!_isHorizontalScroll && Mathf.Abs(delEvent.y) >= 3)
                {
                    _scrollPosition.y -= delEvent.y * _moveFactor;
                    mTLast = mousePosition;
                }
            }
        }
        
    }
    //------------ OnTick End --------------

    //Get the child control list
    public override List<UiControl> GetChildList()
    {
        // Returns the live list, so callers can change the children directly.
        return _ChildList;
    }
    //! Called by engine when data is property
    public override void OnProcessResume()
    {
        // Only forwards the call to each child.
        for (int i = 0; i < _ChildList.Count; i++)
            _ChildList[i].OnProcessResume();
    }
    //! Exchange to unity rect
    public virtual Rect GetContainRect()
    {
        return new Rect(_containRect.x,
          _containRect.y,
          _containRect.width,
          _containRect.height);
    }
    //! Get contain rect
    public virtual UiRect GetContain()
    {
        return _containRect;
    }

    //! Is him on this
    public override bool PointOnThis(Vector2 point)
    { 
        //Trans
        point = GetPosTransform().GetVector2(point);
        // The point is moved into this control's space before it is tested against the global
        // rect.
        return GetGlobalRect().Contains(point);
    }
}

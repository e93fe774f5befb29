/*
 * Presents a scrollable vertical list of task buttons, each overlaid with a lock icon or a row of
 * stars, plus a highlight over the selected one. Buttons and their TaskUiData live in two
 * index-aligned lists filled by AddControl and then SetStarCount and SetTaskTitle.
 * AutoCaclContainRect stacks the buttons and sizes the scroll content. Tick turns touch drags into
 * scroll movement, turns flicks into an animated scroll and clicks into selection changes, and
 * notifies the parent when the selection changes. Draw renders the rows, and after a drag it
 * discards the click that the release produced.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiTaskSelect : UiControl
{
    [System.Serializable]
    public class TaskUiData
    {
        public Texture2D titleImage;
        public Texture2D lockTitleImage;

        public int starCount;
        public bool isLock;

        public TaskUiData()
        {
            titleImage = null;
            lockTitleImage = null;

            starCount = 0;
            // New entries start locked, so a row shows the lock icon until SetStarCount unlocks
            // it.
            isLock = true;
        }
    }

    public UiRect _containRect;
    public UiOffset _containOffset;

    public Texture2D _taskBtnNormal;
    public Texture2D _taskBtnHover;
    public Texture2D _taskBtnPressed;

    public Texture2D _taskSelected;
    public UiOffset _taskSelectedOffset;

    public Texture2D _starBg;
    public UiOffset _starBgOffset;

    public Texture2D _starImage;
    public UiOffset _starImageOffset;
    public int _starImageInv;

    public Texture2D _lockImage;
    public UiOffset _lockImageOffset;

    public UiOffset _titleImageOffset;

    /// <summary>
    /// -1 means no selection. mOldSelected lets Tick see a change from a click or from SetCurSel
    /// and react once.
    /// </summary>
    private int mCurSelected = -1;
    private int mOldSelected = -1;

    //滚动条
    private Vector2 mScrollPosition = Vector2.zero;
    private UiScrollAnim mScrollAnim = null;
    private UiScrollTouch mScrollTouch = null;
    private bool _moveState = false;

    private IUiTaskSelectNotify mNotifyParent = null;

    private List<TaskUiData> _taskUiData = null;
    private List<UiButtonEx> _controlList = null;

    public UiTaskSelect()
    {
        mScrollAnim = new UiScrollAnim();
        mScrollTouch = new UiScrollTouch();

        _taskUiData = new List<TaskUiData>();
        _controlList = new List<UiButtonEx>();
    }

    public override void Init()
    {
        mScrollTouch.StartTouch(this.GetUiRect());
    }

    public virtual void SetNotify(IUiTaskSelectNotify notify)
    {
        mNotifyParent = notify;
    }

    public virtual int GetCurSel()
    {
        return mCurSelected;
    }

    public virtual void SetCurSel(int sel)
    {
        // Out-of-range values clear the selection. For example, 5 with three items gives -1, which
        // Tick then reports as a change.
        if (sel >= 0 && sel < _controlList.Count && sel != -1)
            mCurSelected = sel;
        else
            mCurSelected = -1;
    }

    public virtual int GetItemCount()
    {
        return _controlList.Count;
    }

    public virtual void AddControl()
    {
        UiButtonEx newButton = new UiButtonEx();
        newButton.SetTextureNormal(_taskBtnNormal);
        newButton.SetTextureHover(_taskBtnHover);
        newButton.SetTexturePressed(_taskBtnPressed);
        // Every button starts at the content offset. AutoCaclContainRect later assigns the real y
        // positions.
        newButton.SetX(_containOffset.x);
        newButton.SetY(_containOffset.y);
        newButton.Init();

        TaskUiData newUiData = new TaskUiData();

        _taskUiData.Add(newUiData);
        _controlList.Add(newButton);
    }

    public virtual void SetStarCount(int index, int count, bool isLock)
    {
        if (index < 0 || index >= _taskUiData.Count)
            return;

        _taskUiData[index].starCount = count;
        _taskUiData[index].isLock = isLock;
    }

    public virtual void SetTaskTitle(int index, Texture2D title, Texture2D locktitle)
    {
        if (index < 0 || index >= _taskUiData.Count)
            return;

        _taskUiData[index].titleImage = title;
        _taskUiData[index].lockTitleImage = locktitle;
    }

    public virtual void AutoCaclContainRect()
    {
        _containRect.width = 0;
        _containRect.height = 0;
        int ypos = _containOffset.y;
        int maxWidth = 0;
        for (int ix = 0; ix < _controlList.Count; ix++)
        {
            _controlList[ix].SetY(ypos);
            // Rows are packed with no spacing. For example, three buttons of height 60 with offset
            // y 8 sit at 8, 68 and 128, and the content height is 180 + 16 = 196.
            ypos += (int)_controlList[ix].GetHeight();

            _containRect.height += (int)_controlList[ix].GetHeight();

            if (maxWidth < _controlList[ix].GetWidth())
                maxWidth = (int)_controlList[ix].GetWidth();
        }

        _containRect.height += (_containOffset.y << 1);
        _containRect.width = maxWidth + (_containOffset.x << 1);
    }

    protected override void Draw(UiRenderState renderState)
    {

        bool checkpillow = false;
        // A mouse release inside the control that ends a vertical drag sets checkpillow. The click
        // that the release registers on a button is then cleared in the row loop instead of
        // changing the selection.
        if (Event.current.type == EventType.MouseUp)
        {
            //需要判断，只有鼠标拖动此按钮时，来处理
            UiRect rect = this.GetUiRect();
            if (rect.IsPointInRect(Event.current.mousePosition) && mScrollTouch.GetLastTouchY().IsEnd() && mScrollTouch.GetLastTouchY().HasMoved())
            {
                checkpillow = true;
                // Resetting the drag record keeps a later plain click from being treated as the
                // end of this drag.
                mScrollTouch.ResetLastTouchY();
            }
        }


        Vector2 cur = GUI.BeginScrollView(this.GetRect(), mScrollPosition, _containRect.ToRect());
        if (cur != mScrollPosition)
        {
            // The view was moved through the scroll view itself, so a running animation is stopped
            // to keep Tick from writing over the new position.
            if (mScrollAnim.IsScrolling())
                mScrollAnim.StopScroll();
            mScrollPosition = cur;
        }

        for (int ix = 0; ix < _controlList.Count; ix++)
        {
            _controlList[ix].Render(renderState);

            if (_taskUiData[ix].isLock)
            {
                // Locked rows get the lock icon at an offset from the button, and no stars.
                GUI.DrawTexture(new Rect(_controlList[ix].GetX() + _lockImageOffset.x,
                                         _controlList[ix].GetY() + _lockImageOffset.y,
                                         _lockImage.width,
                                         _lockImage.height), _lockImage, ScaleMode.StretchToFill, true);
                if (_taskUiData[ix].lockTitleImage)
                {
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(_controlList[ix].GetX() + _starBgOffset.x,
                                         _controlList[ix].GetY() + _starBgOffset.y,
                                         _starBg.width,
                                         _starBg.height), _starBg, ScaleMode.StretchToFill, true);

                for (int iy = 0; iy < _taskUiData[ix].starCount; iy++)
                {
                    // Stars run left to right from the star background, each _starImageInv pixels
                    // after the last. For example, background offset 10, star offset 4 and spacing
                    // 20 place the third star at button x + 54.
                    GUI.DrawTexture(new Rect(_controlList[ix].GetX() + _starBgOffset.x + _starImageOffset.x + (iy * _starImageInv),
                                             _controlList[ix].GetY() + _starBgOffset.y + _starImageOffset.y,
                                             _starImage.width,
                                             _starImage.height), _starImage, ScaleMode.StretchToFill, true);
                }

                if (_taskUiData[ix].titleImage)
                {
                }
            }

            if (checkpillow && _controlList[ix].IsClick())
                _controlList[ix].ResetClick();
        }

        // Drawn after all rows so the highlight sits on top of them.
        if (mCurSelected != -1 && mCurSelected >= 0 && mCurSelected < _controlList.Count)
            GUI.DrawTexture(new Rect(_controlList[mCurSelected].GetX() + _taskSelectedOffset.x,
                                     _controlList[mCurSelected].GetY() + _taskSelectedOffset.y,
                                     _taskSelected.width,
                                     _taskSelected.height), _taskSelected, ScaleMode.StretchToFill, true);

        GUI.EndScrollView();
    }

    public override void Tick(float deltaTime)
    {
        //主动调数据处理
        if (mScrollTouch.IsListen())
        {
            // The touch state is sampled before and after the touch tick, so a touch that starts
            // this frame stops any running scroll animation and the finger takes over.
            bool laststate = mScrollTouch.IsTouch();
            mScrollTouch.Tick(deltaTime);
            //上帧未触摸，本帧已触发
            bool curstate = mScrollTouch.IsTouch();
            if (laststate == false)
            {
                if (curstate && mScrollAnim.IsScrolling()) mScrollAnim.StopScroll();
            }


            if (mScrollTouch.IsMoveY())
                mScrollPosition.y += mScrollTouch.GetMoveY();

            if (mScrollTouch.GetLastRunInfoY().IsRun())
            {
                // A flick becomes an animated scroll of its run distance over its run time. The
                // run is then reset so the animation starts only once per flick.
                mScrollAnim.StartScroll(mScrollPosition.y, mScrollPosition.y + mScrollTouch.GetLastRunInfoY().GetRunDistance(), mScrollTouch.GetLastRunInfoY().GetRunTime());
                mScrollTouch.ResetRunTouchY();
            }
        }

        for (int ix = 0; ix < _controlList.Count; ix++)
        {
            if (_controlList[ix].IsClick())
            {
                // Clicking the item that is already selected does not change the selection, so it
                // is scrolled into view here instead.
                if (mCurSelected == ix)
                    ShowItem(ix);

                mCurSelected = ix;

                _controlList[ix].ResetClick();
                // Only the first clicked button is handled per tick. Any other clicked button
                // keeps its click for a later tick.
                break;
            }
        }

        if (mCurSelected != mOldSelected)
        {
            // A new selection is scrolled into view, and the parent is notified once per change.
            ShowItem(mCurSelected);
            mOldSelected = mCurSelected;
            if (mNotifyParent != null)
                mNotifyParent.OnTaskSelectChanged(this);
        }

        if (mScrollAnim.IsScrolling())
        {
            mScrollAnim.Tick(deltaTime);
            // The animation runs after touch handling, so its value replaces the scroll position
            // for this tick.
            mScrollPosition.y = mScrollAnim.GetCurValue();
        }
    }

    private void ShowItem(int index)
    {
        // Scrolls only when the item sticks out of the view, over 0.4 seconds. An item that is
        // fully visible leaves the view unchanged.
        if (index < 0 || index >= _controlList.Count)
            return;

        float scrollPosition;
        if (_controlList[index].GetY() < mScrollPosition.y)
        {
            scrollPosition = _controlList[index].GetY() + (_taskSelectedOffset.y >> 1);
            mScrollAnim.StartScroll(mScrollPosition.y, scrollPosition, 0.4f);
        }
        else if (_controlList[index].GetY() + _controlList[index].GetHeight() > mScrollPosition.y + GetHeight())
        {
            // Aligns the item's bottom with the view's bottom. For example, item y 300, height 60,
            // view height 200, highlight offset y 10 and scroll 0 give a target of 300 + 60 - 200
            // - 5 = 155.
            scrollPosition = _controlList[index].GetY() +
                             _controlList[index].GetHeight() -
                             GetHeight() -
                             (_taskSelectedOffset.y >> 1);

            mScrollAnim.StartScroll(mScrollPosition.y, scrollPosition, 0.4f);
        }
    }
}

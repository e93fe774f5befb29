/*
 * Keeps a vertical, scrollable list of MsgItem children built from a template item, stacks them
 * top to bottom and draws them inside an IMGUI scroll view. Every add or remove ends the same way:
 * the item is added to or removed from the children, the private list is updated, the public
 * msgItems array is rebuilt from it, and CalculatePos recomputes each item's Y and the scroll
 * content rect. Draw reads that content rect and the scroll position each frame, so layout has to
 * be current before drawing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MsgList : UiControl
{
    /// <summary>
    /// Template handed to the MsgItem constructor for every new item.
    /// </summary>
    public MsgItem msgItem;

    /// <summary>
    /// Array snapshot of msgList, rebuilt after each add and remove.
    /// </summary>
    public MsgItem[] msgItems;

    public UiOffset mOffset;

    //for arrange
    public int _ItemSpace = 0;

    //animation
    private UiScrollAnim mScrollAnim = new UiScrollAnim();

    //God's Hands
    private UiScrollTouch mScrollTouch = new UiScrollTouch();

    //scroll postion
    public Vector2 mScrollPosition = Vector2.zero;

    /// <summary>
    /// The list that sets the item order; CalculatePos lays items out in this order.
    /// </summary>
    private List<MsgItem> msgList = new List<MsgItem>();

    /// <summary>
    /// Next automatic id. Only the overloads without an id advance it, and Clear sets it back to 0,
    /// so items added that way get 0, 1, 2 and so on.
    /// </summary>
    public int mIndex = 0;

    /// <summary>
    /// Content rect for the scroll view: the control's width and the summed height from
    /// CalculatePos.
    /// </summary>
    private Rect rectContainRect;

    public Vector2 mLastPos;
    public Vector2 inputPos;

    public bool CanDrag = false;

    public override void CreateChild()
    {
    }

    public virtual MsgItem AddItem(string title)
    {
        return AddItem(title, mIndex++);
    }
    public virtual MsgItem AddItem(byte[] title)
    {
        return AddItem(title, mIndex++);
    }

    public virtual MsgItem AddItem(string title, int id)
    {
        return AddItem(title, string.Empty, string.Empty, id, false);
    }
    /// <summary>
    /// Builds the item, applies text, page and id, optionally marks it read, then appends it and
    /// redoes the layout, so the returned item is already positioned.
    /// </summary>
    public virtual MsgItem AddItem(string title, string rank, string score, int id, bool read)
    {
        MsgItem newItem = new MsgItem(msgItem);
        newItem.SetText(rank, title, score);
        newItem.Startup(GetParentPage());
        newItem.SetId(id);
        if (read)
            newItem.Read();
        AddChild(newItem);
        msgList.Add(newItem);
        
        msgItems = msgList.ToArray();
        CalculatePos();
        return newItem;
    }
    /// <summary>
    /// In this variant the title is decoded with StringEx.FromUnicodeByte, and the item is never
    /// marked read here.
    /// </summary>
    public virtual MsgItem AddItem(byte[] title, int id)
    {
        MsgItem newItem = new MsgItem(msgItem);
        newItem.SetTitle( StringEx.FromUnicodeByte( title ) );
        newItem.Startup(GetParentPage());
        newItem.SetId(id);
        AddChild(newItem);
        msgList.Add(newItem);

        msgItems = msgList.ToArray();
        CalculatePos();
        return newItem;

    }
    /// <summary>
    /// Removes only the first item with a matching id. With no match the list is unchanged, but the
    /// array and layout are still rebuilt.
    /// </summary>
    public virtual void Remove(int id)
    {
        MsgItem m=null;
        foreach (MsgItem i in msgList)
        {
            if (i.GetId() == id)
            {
                m = i;
                break;
            }
        }
        if (m!=null)
        {
            DeleteChild(m);
            msgList.Remove(m);

        }
        msgItems = msgList.ToArray();
        CalculatePos();
    }
    public virtual void Remove(MsgItem item)
    {
        if (msgList.Contains(item))
        {
            DeleteChild(item);
            msgList.Remove(item);
        }
        msgItems = msgList.ToArray();
        CalculatePos();
    }
    public virtual void Clear()
    {
        msgList.Clear();
        ClearChild();
        mIndex = 0;
        CalculatePos();
    }

    /// <summary>
    /// Clears the click state of every item whose id differs. Items with the matching id keep
    /// whatever state they have and are not set to clicked here.
    /// </summary>
    public virtual void Reset(int id)
    {
        foreach (MsgItem i in msgList)
        {
            if (i.GetId() != id)
                i.SetClick(false);
        }
    }
    public virtual void Reset(MsgItem target)//移除旗下所有对象成点击状态
    {
        foreach (MsgItem i in msgList)
        {
            if (i != target)
                i.SetClick(false);
        }
    }
    public virtual int GetCount()
    {
        return msgList.Count;
    }

    public virtual void SetReadById(int id)
    {
        for (int i = 0; i < msgList.Count; i++)
        {
            if (msgList[i].GetId() == id)
            {
                msgList[i].Read();
                break;
            }
        }
    }
    public override void Tick(float deltaTime)
    {
        if (mIsVisible && mIsEnable)
        {
        }
    }
    protected override void Draw( UiRenderState renderState )
    {
        if (mIsVisible && mIsEnable)
        {
            UiRect aRect = GetUiRect();
            // Only wheel events over this control change the scroll position. A negative mouse Y
            // is replaced by the last stored position.
            if (Event.current.type == EventType.ScrollWheel && aRect.IsPointInRect(InputManager.GetMousePosition()))
            {
                inputPos = InputManager.GetMousePosition();
                if (inputPos.y < 0)
                    inputPos = mLastPos;
                // Scroll amount is the vertical wheel delta of this event, scaled by 5; a delta
                // larger than half the control height is dropped, e.g. height 200 and a delta of
                // 150 gives 0.
                int mInput = (int)Event.current.delta.y;
                if (Mathf.Abs(mInput) > GetHeight() / 2)
                    mInput = 0;
                mScrollPosition.y += mInput * 5;
                mLastPos = inputPos;
                
            }
            // BeginScrollView returns the possibly changed position, which is stored so the next
            // frame starts from it.
            mScrollPosition = UnityEngine.GUI.BeginScrollView( GetRect() , mScrollPosition , rectContainRect );

            foreach (MsgItem i in msgList)
            {
                if (i._PosY < mScrollPosition.y && i._PosY + i.GetHeight() > mScrollPosition.y + GetRect().height)
                    continue;
                i._ScrollPos = mScrollPosition;
                i.Render(renderState);
            }
            
            UnityEngine.GUI.EndScrollView();
        }
    }

    /// <summary>
    /// Stacks items in list order. Item i's Y is the sum of the earlier heights and spacing plus i
    /// * mOffset.y, and the content height adds height + mOffset.y + _ItemSpace for each item. With
    /// heights 40 and 60, offset 5 and spacing 10, the Y values are 0 and 55 and the content height
    /// is 130.
    /// </summary>
    private void CalculatePos()
    {
        int totalHeight = 0;
        int pHeight = 0;
        for (int i = 0; i < msgList.Count; i++)
        {
            msgList[i].SetY(pHeight + i * mOffset.y);
            pHeight = (int)(pHeight + msgList[i].GetHeight());
            totalHeight = (int)(totalHeight + (msgList[i].GetHeight() + mOffset.y));
            pHeight += _ItemSpace;
            totalHeight += _ItemSpace;
        }
        rectContainRect.x = 0;
        rectContainRect.y = 0;
        rectContainRect.height = totalHeight;
        rectContainRect.width = GetWidth();
    }
}

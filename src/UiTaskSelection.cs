/*
 * Holds message items built from one template and shows a window of mCount of them in a row,
 * starting at mStartIndex. Adding, removing, clearing and moving the window each call
 * CalculatePos, which sets x only for the items in the window. Draw renders the same window inside
 * a group at this control's rect. Ids come from the mIndex counter or from the caller, and Remove,
 * Reset and MoveReset find items by id or by reference.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiTaskSelection : UiControl   
{
    //Use this item as a template
    public MsgItem msgItem;
    /// <summary>
    /// Only AddItem(string, int) fills it, with a copy of msgList at that moment.
    /// </summary>
    public MsgItem[] msgItems;

    public UiOffset mOffset;        //Offset between every msgItem
    /// <summary>
    /// Size of the visible window.
    /// </summary>
    public int mCount;          //How many msgItems show time

    /// <summary>
    /// The order of this list is the order on screen.
    /// </summary>
    List<MsgItem> msgList;
    /// <summary>
    /// Next automatic id; Clear sets it back to 0.
    /// </summary>
    int mIndex;
    int mEndPos;
    /// <summary>
    /// Index of the first visible item, kept in range by MoveLeft and MoveRight.
    /// </summary>
    int mStartIndex = 0;
    public UiTaskSelection()
    {
        msgList = new List<MsgItem>();

    }

    //! No children
    public override void CreateChild()
    {
    }
    //! Add a new item to container
    public virtual MsgItem AddItem(string title)
    {
        // Each new item is built from the msgItem template.
        MsgItem msgitem = new MsgItem(msgItem);

        msgitem.SetTitle(title);
        msgitem.Startup(GetParentPage());
        // Automatic ids are 0, 1, 2 and so on. Overloads that take an id do not advance mIndex, so
        // mixing them can repeat an id, and lookups by id then find the first match.
        msgitem.SetId(mIndex);
        AddChild(msgitem);

        msgList.Add(msgitem);

        mIndex++;
        CalculatePos();
        return msgitem;
    }

    //! Add a new item to container
    public virtual MsgItem AddItem(byte[] title)
    {
        MsgItem msgitem = new MsgItem(msgItem);

        // The title bytes are turned into text by StringEx.FromUnicodeByte.
        msgitem.SetTitle(StringEx.FromUnicodeByte(title));
        msgitem.Startup(GetParentPage());
        msgitem.SetId(mIndex);
        AddChild(msgitem);

        msgList.Add(msgitem);

        mIndex++;
        CalculatePos();
        return msgitem;
    }
    //! AddItem
    public virtual MsgItem AddItem(string title, int id)
    {
        MsgItem msgitem = new MsgItem(msgItem);

        msgitem.SetTitle(title);
        msgitem.Startup(GetParentPage());
        msgitem.SetId(id);
        AddChild(msgitem);

        msgList.Add(msgitem);

        CalculatePos();
        msgItems = msgList.ToArray();
        return msgitem;
    }

    //! AddItem
    public virtual MsgItem AddItem(byte[] title, int id)
    {
        MsgItem msgitem = new MsgItem(msgItem);

        msgitem.SetTitle(StringEx.FromUnicodeByte(title));
        msgitem.Startup(GetParentPage());
        msgitem.SetId(id);
        AddChild(msgitem);

        msgList.Add(msgitem);
        CalculatePos();
        return msgitem;
    }
    //! Remove an item
    public virtual void Remove(int id)
    {
        // The first item with this id is the one removed.
        MsgItem tMsgItem = null;
        //update

        foreach(MsgItem msg in msgList)
        {
            if(msg.GetId() == id)
            {
                tMsgItem = msg;
                break;
            }
        }

        msgList.Remove(tMsgItem);
        DeleteChild(tMsgItem);

        // mStartIndex is not changed, so the window keeps its start after a removal.
        CalculatePos();
    }
    //! Remove an item
    public virtual void Remove(MsgItem item)
    {
        // Removes only an item that is in the list, but positions are recomputed either way.
        if(msgList.Contains(item))
        {
            msgList.Remove(item);
            DeleteChild(item);
        }

        CalculatePos();
    }
    //! Clear items
    public virtual void Clear()
    {
        msgList.Clear();
        ClearChild();

        // Both the id counter and the window start are reset.
        mIndex = 0;
        mStartIndex = 0;
        CalculatePos();
    }

    //! Reset
    public virtual void Reset(int id)
    {
        //update
        foreach (MsgItem msg in msgList)
        {
            // Clears every item whose id differs; items sharing the id keep their state.
            if(msg.GetId() != id)
                msg.SetClick(false);
        }
    }

    //! Reset
    public virtual void Reset(MsgItem target)
    {
        //update
        foreach (MsgItem msg in msgList)
        {
            if(msg != target)
                msg.SetClick(false);
        }
    }
    //! Auto move by id
    public virtual int MoveReset(int id)
    {
        int index = 0;
        //update
        for(index = 0; index < msgList.Count; index++)
        {
            if(msgList[index].GetId() == id)
                break;
        }

        //Valid
        if(index >= msgList.Count)
            return -1;

        //When range 
        if(index < mStartIndex ||
           index >= (mStartIndex + mCount))
        {
           msgList[index].SetClick(false);
           return -1;
        }

        return id;
    }
    //! Reset
    public virtual void Reset()
    {
        //update
        foreach (MsgItem msg in msgList)
        {
            msg.SetClick(false);
        }
    }
    //! Get count items
    public virtual int GetCount()
    {
        return (int)msgList.Count;
    }
    
    //! MoveLeft
    public virtual void MoveLeft()
    {
        // Stops at 0.
        if(--mStartIndex < 0)
           ++mStartIndex;

        CalculatePos();
    }
    //! MoveRight
    public virtual void MoveRight()
    {
        // The window end cannot pass the list end: with 7 items and count 3, the start tops out at
        // 4. A list shorter than the window keeps the start at 0.
        if(++mStartIndex + mCount > msgList.Count)
            --mStartIndex;

        CalculatePos();
    }

    //! Draw
    protected override void Draw( UiRenderState renderState )
    {
        // Items are placed relative to this control's rect.
        GUI.BeginGroup(GetRect());
        for(int i = mStartIndex; i < (mStartIndex + mCount); i++)
        {
            if(i > (msgList.Count - 1)){
                break;
            }
            msgList[i].Render(renderState);
        }
        GUI.EndGroup();
    }
    //! Caculate show pos
    void CalculatePos()
    {
        int x, y;
        x = 0; y = 0;

        // Only the visible window is placed, so hidden items keep their last x.
        for(int i = mStartIndex; i < (mStartIndex + mCount); i++)
        {
            if(i > (msgList.Count - 1)){
                return;
            }

            // The offset is counted once in x, so the gap stays equal for each
            // slot: two 100-wide items with offset 10 sit at x 0 and 110.
            msgList[i].SetX(x);
            
            // The width of the normal background texture is used when there is one, otherwise the
            // control width.
            if(msgList[i]._mBgNormal)
                x += msgList[i]._mBgNormal.width + mOffset.x;
            else
                x += (int)(msgList[i].GetWidth() + mOffset.x);
        }
    }
}

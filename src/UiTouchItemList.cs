/*
 * Builds a scroll view whose content is a vertical list of items. The data interface supplies the
 * item count. The custom view supplies each item's size and draws it into a rect that DrawContain
 * moves down by each item's height. Selection is an index that SetCurSel clamps to valid items and
 * reports changes through the notify interface.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTouchItemList : UiTouchScrollView
{
    protected IUiTouchItemListCustomView _CustomView;
    protected IUiTouchItemListData _DataInterface;
    protected IUiTouchItemNotify _NotifyInterface;
    protected int _CurSelected;

    public UiTouchItemList()
    {
        this._CurSelected = -1;
    }
    public virtual void SetCustomView(IUiTouchItemListCustomView view)
    {
        this._CustomView = view;
    }
    public virtual void SetDataInterface(IUiTouchItemListData data)
    {
        this._DataInterface = data;
    }
    public virtual void SetNotifyInterface(IUiTouchItemNotify data)
    {
        this._NotifyInterface = data;
    }
    protected override void DrawContain(UiRenderState renderState)
    {
        // Nothing is drawn until both the view and the data interfaces are set.
        if ((_CustomView == null) || (_DataInterface == null))
        {
            return;
        }
        int x = 0;
        int currentY = 0;
        // One ItemState is reused for every item, so DrawItem must not keep the instance past its
        // call.
        ItemState itemState = new ItemState();
        int itemCount = _DataInterface.GetCount();
        for (int i = 0; i < itemCount; i++)
        {
            itemState.renderRect.SetSize(_CustomView.GetItemSize(i));
            itemState.renderRect.x = x;
            itemState.renderRect.y = currentY;
            _CustomView.DrawItem(i, itemState, renderState);
            // Items stack with no gaps. The next item's y is the sum of the heights of all earlier
            // items.
            currentY += itemState.renderRect.GetHeight();
        }
    }
    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
    }
    public virtual int GetCurSel()
    {
        return this._CurSelected;
    }
    public virtual void SetCurSel(int sel)
    {
        var lastVal = this._CurSelected;
        // Any index outside the range 0 to count minus 1 clears the selection to -1. For example,
        // with 5 items, SetCurSel(7) gives -1. The data interface must be set first.
        if ((sel != -1) && (sel >= 0) && (sel < this._DataInterface.GetCount()))
        {
            this._CurSelected = sel;
        }
        else
        {
            this._CurSelected = -1;
        }
        // The notify call fires only when the value actually changes, so setting the same index
        // twice gives one callback.
        if ((lastVal != this._CurSelected) && (this._NotifyInterface != null))
        {
            this._NotifyInterface.OnSelectChanged();
        }
    }
    public virtual int GetItemCount()
    {
        return this._DataInterface.GetCount();
    }

    [Serializable]
    public class ItemState
    {
        public UiRect renderRect;
        public bool selected;

        public ItemState()
        {
            this.renderRect = new UiRect();
        }
    }
}

/*
 * Keeps a vertical list of rank rows inside a scroll view. AddItem builds each row from shared
 * templates (background, time style, map rect) and appends a matching RankUiData entry, so index
 * ix in both lists refers to the same map. AutoCaclContainRect stacks the rows and sizes the
 * scroll content, and it has to be called after items are added for Draw to scroll over the right
 * area. SetMapBestTime finds a row by map ID and updates both its stored time and its displayed
 * counter.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiLocalRankList : UiControl
{
    [System.Serializable]
    public class RankUiData
    {
        public int mMapID;
        public float mTime;

        public RankUiData()
        {
            mMapID = 0;
            mTime = 0;
        }
    }

    public UiRect mContainRect;
    public UiOffset mContainOffset;

    public int mContainSpace;
    public Texture2D mItemBackground;
    public UiTimeCount mItemTime;

    public UiRect mMapImageRect;

    private Vector2 mScrollPosition = Vector2.zero;

    /// <summary>
    /// Kept index-aligned with mRankItem, which SetMapBestTime relies on to reach the row for a
    /// given data entry.
    /// </summary>
    private List<RankUiData> mRankUiDataList;
    private List<UiLocalRankItem> mRankItem;

    public UiLocalRankList()
    {
        mRankUiDataList = new List<RankUiData>();
        mRankItem = new List<UiLocalRankItem>();
    }

    public virtual void SetMapBestTime(int mapID, float bestTime)
    {
        // This is a linear search. Only the first row with a matching map ID is updated, so later
        // rows with the same ID keep their old time.
        for (int ix = 0; ix < mRankUiDataList.Count; ix++)
        {
            if (mRankUiDataList[ix].mMapID == mapID)
            {
                mRankUiDataList[ix].mTime = bestTime;
                mRankItem[ix].mTime.SetTime((float)bestTime);
                break;
            }
        }
    }

    public virtual UiLocalRankItem AddItem(int mapID)
    {
        UiLocalRankItem newItem = new UiLocalRankItem();
        newItem.Init();

        newItem.mTime.CopyFrom(mItemTime);

        newItem.mBackground = mItemBackground;
        // Row size comes from the background texture, so mItemBackground must be assigned before
        // AddItem is called.
        newItem.SetWidth(mItemBackground.width);
        newItem.SetHeight(mItemBackground.height);
        newItem.SetMapRect(mMapImageRect);

        RankUiData uiData = new RankUiData();
        uiData.mMapID = mapID;

        mRankUiDataList.Add(uiData);
        mRankItem.Add(newItem);

        return newItem;
    }

    public virtual void AutoCaclContainRect()
    {
        mContainRect.width = 0;
        mContainRect.height = 0;
        int ypos = mContainOffset.y;
        int maxWidth = 0;
        for (int ix = 0; ix < mRankItem.Count; ix++)
        {
            mRankItem[ix].SetY(ypos);
            // Rows are spaced by mContainSpace, and the content height below includes the
            // gaps between rows.
            ypos += (int)(mRankItem[ix].GetHeight() + mContainSpace);

            // Height counts the gaps only between rows. For example, two rows of height 40 with
            // space 5 and offset y 10 sit at y 10 and 55, and the height becomes 40 + 40 + 5 + 20
            // = 105.
            mContainRect.height += (int)mRankItem[ix].GetHeight();
            if (ix > 0)
                mContainRect.height += mContainSpace;

            if (maxWidth < mRankItem[ix].GetWidth())
                maxWidth = (int)mRankItem[ix].GetWidth();
        }

        mContainRect.height += (mContainOffset.y << 1);
        // Width is the widest row plus equal left and right margins.
        mContainRect.width = maxWidth + (mContainOffset.x << 1);
    }

    protected override void Draw(UiRenderState renderState)
    {
        Vector2 cur = GUI.BeginScrollView(GetRect(), mScrollPosition, mContainRect.ToRect());
        // Keeps the user's scroll position across frames, because BeginScrollView returns the
        // moved offset rather than storing it.
        if (cur != mScrollPosition)
            mScrollPosition = cur;
        {
            for (int ix = 0; ix < mRankItem.Count; ix++)
            {
                mRankItem[ix].Render(renderState);
            }
        }
        GUI.EndScrollView();
    }
}

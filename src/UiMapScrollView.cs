/*
 * Scrolls horizontally through map boxes cloned from mTemplate, one per data item given to
 * SetupList. ReCalculateContainsRect lays the visible boxes out left to right and sizes the scroll
 * content. Selecting a box through SelectIndexButton or GetIndexByButton marks it, sets a scroll
 * target and starts a timed move, which Tick carries out while calling the observer's ScrollEnd.
 * The left and right arrow buttons show only where more boxes lie in that direction. Draw renders
 * only boxes overlapping the visible span.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UiMapScrollView : UiControl
{
	public UiMapBox mTemplate;
    public UiButton mLeftBox;
    public UiButton mRightBox;
    /// <summary>
    /// Gap in pixels between boxes, also used as the left margin and in the scroll target.
    /// </summary>
    public int mItemInterval = 0;
    public float mMoveTime = 0.5f;

    private float mTimePass = 0;
    private bool mMove = false;

    private Vector2 mScrollPosition = new Vector2(0, 0);
    private int mCurSelectIndex = 0;
    public List<UiMapBox> mMapBoxList = new List<UiMapBox>();
    private List<UiMapBoxData> mMapDataList = new List<UiMapBoxData>();
    private Vector2 mTargetPos = new Vector2(0, 0);
    
    private Rect mRectContainRect = new Rect();

    /// <summary>
    /// Optional observer told through ScrollEnd as a move ends.
    /// </summary>
    private IMapScroll mOb;
	
	public UiMapScrollView():base()
	{
	
	}

    public virtual void SetOB(IMapScroll ob)
    {
        mOb = ob;
    }

    public override void Init()
    {
        
    }

    public override void CreateChild()
    {        
        AddChild(mLeftBox);
        AddChild(mRightBox);        
    }
        
    public override void Tick(float deltaTime)
    {
        if (!IsVisible())
        {
            return;
        }        
        
        // Only visible boxes get per-frame updates.
        for (int i = 0; i < mMapBoxList.Count; ++i)
        {
            if (mMapBoxList[i] != null && mMapBoxList[i].IsVisible())
            {
                mMapBoxList[i].DoUpdate(deltaTime);
            }
        }

        if (mMove)
        {            
            mTimePass += deltaTime;
            // Each frame lerps from the already moved position with a growing fraction, so the
            // motion eases out and lands on the target once mTimePass reaches mMoveTime.
            mScrollPosition = Vector2.Lerp(mScrollPosition, mTargetPos, mTimePass / mMoveTime);                 
            
            // ScrollEnd fires on every tick from 60% of the move time until the end: with
            // mMoveTime 0.5 that is each frame from 0.3s to 0.5s.
            if (mTimePass >= mMoveTime * 0.6f)
            {
                if (mOb != null)
                {
                    mOb.ScrollEnd();
                }
                if (mTimePass >= mMoveTime)
                {
                    mTimePass = 0;
                    mMove = false;
                }
            }
        }
    }

    public virtual UiMapBox GetControlByIndex(int index)
    {
        return (index >= 0 && index <= mMapBoxList.Count - 1) ? mMapBoxList[index] : null;
    }

    public virtual void ResetEnable(bool enable)
    {
        for (int i = 0; i < mMapBoxList.Count; ++i)
        {
            if (mMapBoxList[i] != null)            
                mMapBoxList[i].Enable(enable);            
        }
    }

    /// <summary>
    /// Out-of-range indices are ignored; GetIndexByButton is called for its scroll and selection
    /// side effects, then only the chosen box is left disabled.
    /// </summary>
    public virtual void SelectIndexButton(int index)
    {   
        if (index < 0 || index > mMapBoxList.Count - 1)
        {
            return;       
        }

        GetIndexByButton(mMapBoxList[index]);
        ResetEnable(true);
        mMapBoxList[index].Enable(false);
    }        
	
    public virtual int GetIndexByButton(UiButton button)
    {
        int hintIndex = -1;
        for (int i = 0; i < mMapBoxList.Count; ++i)
        {
            // Matches by reference. Under the layout from ReCalculateContainsRect, a template
            // width of 200 and interval 10, the third box sits at 100 + 10 + 420 = 530, so the
            // target is 530 - 100 - 10 = 420.
            if (mMapBoxList[i] == button)
            {
                mTargetPos.x = mMapBoxList[i].GetX() - mMapBoxList[i].GetWidth() / 2 - mItemInterval;
                mTimePass = 0;
                mMove = true;
                mMapBoxList[i].ChangeSelect(true);

                hintIndex = i;
            }
            else
            {
                mMapBoxList[i].ChangeSelect(false);
            }
        }

        if (hintIndex != -1)
        {
            // The first box shows only the right arrow and the last only the left; a single box
            // counts as first.
            if (hintIndex == 0)
            {
                mRightBox.Show();
                mLeftBox.Hide();
            }
            else if (hintIndex == mMapBoxList.Count - 1)
            {
                mLeftBox.Show();
                mRightBox.Hide();
            }
            else
            {
                mRightBox.Show();
                mLeftBox.Show();
            }
        }

        return hintIndex;
    }

    public virtual UiMapBoxData GetData(int index)
    {
        return (index >= 0 && index <= mMapDataList.Count - 1) ? mMapDataList[index] : null;
    }
    
    /// <summary>
    /// Both lists are cleared even for null input, which leaves the view empty.
    /// </summary>
    public virtual void SetupList(UiMapBoxData[] mapDataList)
    {        
        mMapDataList.Clear();
        mMapBoxList.Clear();
        if (mapDataList == null)
        {
            return;
        }

        mMapDataList.AddRange(mapDataList);
        CreateMapBoxList();
    }

    protected override void Draw(UiRenderState renderState)
    {        
        Vector2 newScrollPosition = GUI.BeginScrollView(GetRect(), mScrollPosition, mRectContainRect);
        // Picks up scrolling done by the user through the GUI scroll view.
        if (newScrollPosition != mScrollPosition)
        {
            mScrollPosition = newScrollPosition;
        }
        for (int i = 0; i < mMapBoxList.Count; i++)
        {
            mMapBoxList[i].SetScrollOffset(mScrollPosition);
            // Renders a box only if its span [x, x + width] overlaps [scroll x, scroll x + view
            // width].
            if (mMapBoxList[i].GetX() + mMapBoxList[i].GetWidth() >= mScrollPosition.x &&
                mScrollPosition.x + GetWidth() >= mMapBoxList[i].GetX())
            {
                mMapBoxList[i].Render(renderState);
            }
        }
        GUI.EndScrollView();
		
        // Runs after the scroll view is closed, so this drawing is not clipped or offset by it.
        base.Draw(renderState);
    }

    private void CreateMapBoxList()
    {
        if (mMapDataList.Count == 0)
        {
            return;
        }

        mScrollPosition = Vector2.zero;
        for (int i = 0; i < mMapDataList.Count; ++i)
        {            
            // Each box is a copy of the template, parented to this view, filled from its data and
            // started on the parent page.
            UiMapBox mapBox = new UiMapBox(mTemplate);
            mapBox.SetParent(this);
            mapBox.Setup(mMapDataList[i]);
            mapBox.Startup(GetParentPage());
            mMapBoxList.Add(mapBox);
        }

        // Arrows stay hidden until a box is selected.
        mLeftBox.Hide();
        mRightBox.Hide();

        ReCalculateContainsRect();
    }

    private void ReCalculateContainsRect()
    {
        mRectContainRect = new Rect(0, 0, 0, GetHeight());
        for (int i = 0; i < mMapBoxList.Count; ++i)
        {
            if (mMapBoxList[i] != null && mMapBoxList[i].IsVisible())
            {
                // Box x is half the template width plus the gap plus the width used so far: with
                // template 200, boxes 200 and gap 10, x runs 110, 320, 530; hidden boxes take no
                // place.
                mMapBoxList[i].SetX(mTemplate.GetWidth() / 2 + mItemInterval + mRectContainRect.width);
                mRectContainRect.width += (mMapBoxList[i].GetWidth() + mItemInterval);
            }
        }
        // Trailing room of one template width so the last box can scroll into place.
        mRectContainRect.width += mTemplate.GetWidth();
    }
    
    public override void OnProcessResume()
    {
        for (int i = 0; i < mMapBoxList.Count; ++i)
        {			
            mMapBoxList[i].OnProcessResume();
        }
    }
}

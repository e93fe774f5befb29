/*
 * Holds one vertical and one horizontal touch scroll bar, created in the constructor. The getters
 * return these stored instances, so a UiTouchScrollView that takes them in Init shares the same
 * objects as this prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTouchScrollBarPrefab : MonoBehaviour
{	
    public UiTouchScrollBar mScrollbarVertical;
	public UiTouchScrollBar mScrollbarHorizontal;
	
	public UiTouchScrollBarPrefab()
	{
		mScrollbarVertical = new UiTouchScrollBar( UiTouchScrollBar.Type.Vertical );
        mScrollbarHorizontal = new UiTouchScrollBar( UiTouchScrollBar.Type.Horizontal);
	}
		
	public virtual UiTouchScrollBar GetVertical()
	{
	    return mScrollbarVertical;
	}
	
	public virtual UiTouchScrollBar GetHorizontal()
	{
	    return mScrollbarHorizontal;
	}
	
}

/*
 * Lays the buttons out in a grid of mXCount columns and shows them in an IMGUI scroll view whose
 * vertical offset follows touch drags and flick animations. Init must run after the list is
 * filled, because it places the buttons, sizes the content rect and then starts touch tracking
 * over the control's rect. Tick turns touch input into mScrollPosition.y, moving it directly while
 * dragging and through mScrollAnim after a flick, and it eases mScrollAlpha. Draw applies that
 * alpha to the scroll view and takes back any offset that the view itself changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UiScrollButton : UiControl
{
	public List<UiButtonEx> mButtonList = new List<UiButtonEx>();
	public UiOffset mOffset;
	public float mAlphaSpeed;

	private UiScrollAnim mScrollAnim = new UiScrollAnim();
	private UiScrollTouch mScrollTouch = new UiScrollTouch();
	private Vector2 mScrollPosition = Vector2.zero;
	private Rect mRectContainRect;
	private bool mIsHide;

	public int mXCount;

	private float mScrollAlpha = 1;

	public override void CreateChild()
	{
		for (int i = 0; i < mButtonList.Count; ++i)
		{
			AddChild(mButtonList[i]);
		}
	}

	public override void Init()
	{
		CalcuPos();
		mScrollTouch.StartTouch(GetUiRect());
	}

	public virtual void ResetButton()
	{
		for (int i = 0; i < mButtonList.Count; ++i)
		{
			mButtonList[i].Enable(true);
		}
	}

	public virtual UiButtonEx GetById(int id)
	{
		for (int i = 0; i < mButtonList.Count; ++i)
		{
			if (mButtonList[i].GetUserData() == id)
			{
				return mButtonList[i];
			}
		}
		return null;
	}

	public override void Tick(float deltaTime)
	{
		if (mIsVisible && mIsEnable)
		{
			if (mScrollTouch.IsListen())
			{
				// Comparing the touch state before and after the tracker's tick detects a new
				// touch, which halts any flick still animating so the finger takes over.
				bool lastTouch = mScrollTouch.IsTouch();
				mScrollTouch.Tick(deltaTime);
				bool curTouch = mScrollTouch.IsTouch();
				if (!lastTouch)
				{
					if (curTouch && mScrollAnim != null)
					{
						mScrollAnim.StopScroll();
					}
				}

				if (mScrollTouch.IsMoveY())
				{
					mScrollPosition.y += mScrollTouch.GetMoveY();
				}

				// A finished flick is handed to mScrollAnim as a move from the current offset by
				// the run distance over the run time. Resetting the run info keeps the same flick
				// from restarting the animation on the next frame.
				if (mScrollTouch.GetLastRunInfoY().IsRun())
				{
					mScrollAnim.StartScroll(mScrollPosition.y, mScrollPosition.y +
						mScrollTouch.GetLastRunInfoY().GetRunDistance(),
						mScrollTouch.GetLastRunInfoY().GetRunTime());
					mScrollTouch.ResetRunTouchY();
				}
			}

			if (mScrollAnim.IsScrolling())
			{
				mScrollAnim.Tick(deltaTime);
				mScrollPosition.y = mScrollAnim.GetCurValue();
			}

			// While mIsHide is set by a left press inside the rect in Draw, alpha eases toward 1;
			// otherwise it eases toward 0.
			if (mIsHide)
			{
				FadeOut(deltaTime);
			}
			else
			{
				FadeIn(deltaTime);
			}
		}
	}

	void FadeIn(float deltaTime)
	{
		mScrollAlpha = Mathf.Lerp(mScrollAlpha, 0.0f, deltaTime * mAlphaSpeed);
	}

	void FadeOut(float deltaTime)
	{
		mScrollAlpha = Mathf.Lerp(mScrollAlpha, 1.0f, deltaTime * mAlphaSpeed);
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (mIsVisible && mIsEnable)
		{
			bool touchEnd = false;
			UiRect rect = GetUiRect();
			// Clearing the last touch after a moved release inside the rect keeps that same
			// release from matching again on later events.
			if (Event.current.type == EventType.MouseUp &&
				rect.IsPointInRect(Event.current.mousePosition) &&
				mScrollTouch.GetLastTouchY().IsEnd() && mScrollTouch.GetLastTouchY().HasMoved())
			{
				touchEnd = true;
				mScrollTouch.ResetLastTouchY();
			}

			if (Event.current.type == EventType.MouseDown)
			{
				if (Input.GetMouseButton(0))
				{
					if (rect.IsPointInRect(Event.current.mousePosition))
					{
						mIsHide = true;
					}
					else
					{
						mIsHide = false;
					}
				}
			}

			// mScrollAlpha only applies to what BeginScrollView itself draws, and the earlier
			// alpha is put back before the buttons render.
			float lastAlpha = GUI.color.a;

			float curAlpha = mScrollAlpha;
			Color col = GUI.color;
			col.a = curAlpha;
			GUI.color = col;

			Vector2 pos = GUI.BeginScrollView(GetRect(), mScrollPosition, mRectContainRect);

			float curBarAlpha = lastAlpha;
			Color barCol = GUI.color;
			barCol.a = curBarAlpha;
			GUI.color = barCol;

			// An offset changed by the scroll view itself wins over a running animation.
			if (pos != mScrollPosition)
			{
				if (mScrollAnim.IsScrolling())
					mScrollAnim.StopScroll();

				mScrollPosition = pos;
			}

			for (int i = 0; i < mButtonList.Count; ++i)
			{
				mButtonList[i].Render(renderState);
			}
			
			GUI.EndScrollView();
		}
	}

	/// <summary>
	/// This needs at least one button and a nonzero mXCount. For example, with mXCount 2, 100x40
	/// buttons and offset (10,5), the buttons go to (0,5), (110,5) and (0,45), and the content rect
	/// is 100 wide and 2*40 = 80 high.
	/// </summary>
	private void CalcuPos()
	{
		int curXPos = 0;
		int curYPos = 0;
		int countCol = 0;
		for (int i = 0; i < mButtonList.Count; ++i)
		{
			if (i % mXCount == 0)
			{
				curXPos = 0;
				curYPos = (int)(mButtonList[i].GetHeight() * countCol + mOffset.y);
				countCol++;
			}
			mButtonList[i].SetX(curXPos);
			mButtonList[i].SetY(curYPos);
			curXPos = (int)(curXPos + (mButtonList[i].GetWidth() + mOffset.x));
		}

		mRectContainRect.x = 0;
		mRectContainRect.y = 0;
		mRectContainRect.height = countCol * mButtonList[0].GetHeight();
		mRectContainRect.width = mButtonList[0].GetWidth();
	}
}

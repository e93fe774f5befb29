/*
 * Tracks one finger that begins inside a listened rect and exposes its vertical movement.
 * StartListen sets the rect and turns listening on. Each Tick does one of three things. While no
 * finger is held, it adopts the first touch in its Began phase that lands inside the rect.
 * Otherwise it follows the held finger by id and copies its data into TouchInfo, releasing it when
 * the finger is gone, ends or is cancelled. When a touch ends, the rect is replaced by a 0×0 rect
 * while listening stays on, so StartListen must supply an area again.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTouchGesture
{
    private bool mIsListen;
    private UiRect mListenRect;
    private int mCurTouchID;
    private TouchInfo mTouchInfo;

    public UiTouchGesture()
    {
        this.mCurTouchID = -1;
        this.mTouchInfo = new TouchInfo();
        this.mIsListen = false;
        this.mListenRect = new UiRect();
    }
    public virtual void StartListen(UiRect rect)
    {
        this.mIsListen = true;
        this.mListenRect = rect;
    }
    public virtual void StopListen()
    {
        this.mIsListen = false;
        // StopListen also drops any held finger, so IsTouch is false right after this call.
        this.EndTouch();
    }
    public virtual bool IsListen()
    {
        return this.mIsListen;
    }
    public virtual bool IsTouch()
    {
        return this.mCurTouchID != -1;
    }
    private void EndTouch()
    {
        this.mCurTouchID = -1;
        // Clearing the rect means that, after one touch ends, new touches are tested against a 0×0
        // rect until StartListen is called again.
        this.mListenRect = new UiRect(0, 0, 0, 0);
    }
    public virtual bool IsMoveY()
    {
        return this.IsTouch() && this.mTouchInfo.GetPhase() == TouchPhase.Moved;
    }
    public virtual bool IsMoveX()
    {
        return this.IsTouch() && this.mTouchInfo.GetPhase() == TouchPhase.Moved;
    }
    public virtual float GetMoveY()
    {
        // This is the held finger's last raw y delta, in screen units, and 0 when no finger is
        // held.
        return !this.IsTouch() ? ((float)0) : this.mTouchInfo.GetDeltaMoveY();
    }
    public virtual void Tick(float deltaTime)
    {
        if (!this.mIsListen)
        {
            return;
        }
        if (this.mCurTouchID == -1)
        {
            // Only touches in their Began phase qualify, so a finger that slides in from outside
            // the rect is ignored.
            Touch[] touchArray = Input.touches;
            for (int i = 0; i < touchArray.Length; i++)
            {
                if (touchArray[i].phase != TouchPhase.Began)
                {
                    continue;
                }
                Vector2 point = UiManager.ScreenToGUIPoint(touchArray[i].position);
                if (this.mListenRect.IsPointInRect(point))
                {
                    this.mCurTouchID = touchArray[i].fingerId;
                    this.mTouchInfo.BeginTouch(touchArray[i]);
                    break;
                }
            }
        }
        else if (InputManager.FindTouchIndex(this.mCurTouchID) == -1)
        {
            this.EndTouch();
        }
        else
        {
            Touch touch = Input.GetTouch(InputManager.FindTouchIndex(this.mCurTouchID));
            // The touch data is updated before the end check, so the final frame's delta and phase
            // are recorded before release.
            this.mTouchInfo.MoveTouch(touch);
            if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
            {
                this.EndTouch();
            }
        }
    }

    [Serializable]
    public class TouchInfo
    {
        public TouchPhase mTouchPhase;
        private UiTouchGesture.ETouchVerticalDir mVerticalDir;
        private UiTouchGesture.ETouchHorizontalDir mHorizontalDir;
        public Vector2 mCurPos;
        public Vector2 mDeltaPos;
        public float mDeltaTime;
        /// <summary>
        /// Holds the absolute size of the last delta on each axis, while mDeltaPos keeps the sign.
        /// </summary>
        public Vector2 mDeltaVolume;

        public TouchInfo()
        {
            this.mTouchPhase = TouchPhase.Ended;
            this.mVerticalDir = UiTouchGesture.ETouchVerticalDir.None;
            this.mHorizontalDir = UiTouchGesture.ETouchHorizontalDir.None;
        }
        public virtual void BeginTouch(Touch touch)
        {
            this.mTouchPhase = touch.phase;
            this.mVerticalDir = UiTouchGesture.ETouchVerticalDir.None;
            this.mHorizontalDir = UiTouchGesture.ETouchHorizontalDir.None;
            this.mCurPos = touch.position;
            this.mDeltaPos = touch.deltaPosition;
            this.mDeltaTime = touch.deltaTime;
            this.mDeltaVolume = new Vector2((float)0, (float)0);
        }
        public virtual void MoveTouch(Touch touch)
        {
            this.mTouchPhase = touch.phase;
            this.mCurPos = touch.position;
            this.mDeltaPos = touch.deltaPosition;
            this.mDeltaTime = touch.deltaTime;
            // A zero delta counts as Down or Left. Example: deltaPosition (-3, 5) gives a volume
            // of (3, 5), with Up and Left.
            if (this.mDeltaPos.y > (float)0)
            {
                this.mDeltaVolume.y = this.mDeltaPos.y;
                this.mVerticalDir = UiTouchGesture.ETouchVerticalDir.Up;
            }
            else
            {
                this.mDeltaVolume.y = -this.mDeltaPos.y;
                this.mVerticalDir = UiTouchGesture.ETouchVerticalDir.Down;
            }
            if (this.mDeltaPos.x > (float)0)
            {
                this.mDeltaVolume.x = this.mDeltaPos.x;
                this.mHorizontalDir = UiTouchGesture.ETouchHorizontalDir.Right;
            }
            else
            {
                this.mDeltaVolume.x = -this.mDeltaPos.x;
                this.mHorizontalDir = UiTouchGesture.ETouchHorizontalDir.Left;
            }
        }
        public virtual TouchPhase GetPhase()
        {
            return this.mTouchPhase;
        }
        public virtual float GetDeltaMoveY()
        {
            return this.mDeltaPos.y;
        }
    }

    [Serializable]
    public enum ETouchHorizontalDir
    {
        None,
        Left,
        Right
    }

    [Serializable]
    public enum ETouchVerticalDir
    {
        None,
        Up,
        Down
    }
}

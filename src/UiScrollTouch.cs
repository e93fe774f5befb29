using System;
using UnityEngine;

/// <summary>
/// Tracks one finger inside a listen rect, reports per-frame deltas on each axis and computes a
/// fling when the finger lifts.
/// </summary>
[Serializable]   
//!  Scroll Touch
/*!
   get touch move distance/direction
*/
public class UiScrollTouch
{
    [Serializable]   
    public enum ETouchVerticalDir
    {
        None,
        Up,
        Down,
    };

    [Serializable]   
    public enum ETouchHorizontalDir
    {
        None,
        Left,
        Right,
    };

    [Serializable]   
    /*!
        LastTouchInfo
    */
    public class LastTouchInfo
    {
        public bool mIsEnd;  //is this touch end?
        public bool mHasMoved;   //is this touch has moved?
        public TouchPhase mTouchPhase;   //what phase?
        /// <summary>
        /// Holds the last per-frame delta of the touch, not the total since finger down.
        /// </summary>
        public float mDeltaMove;      //delta move distance(compare with last fingerdown position)

        public LastTouchInfo()
        {
            mTouchPhase = TouchPhase.Ended;
        }

        public virtual void Reset()
        {
            mIsEnd = false;
            mHasMoved = false;
            mTouchPhase = TouchPhase.Ended;
            mDeltaMove = 0.0f;
        }
        public virtual void SetTouchEnd(bool isEnd)
        {
            mIsEnd = isEnd;
        }
        public virtual void SetTouchMove(bool isMove)
        {
            mHasMoved = isMove;
        }
        public virtual void SetDeltaMove(float move)
        {
            mDeltaMove = move;
        }
        public virtual void SetPhase(TouchPhase phase)
        {
            mTouchPhase = phase;
        }

        public virtual bool IsEnd()
        {
            return mIsEnd;
        }
        public virtual bool HasMoved()
        {
            return mHasMoved;
        }
        public virtual float GetDeltaMove()
        {
            return mDeltaMove;
        }
        public virtual TouchPhase GetPhase()
        {
            return mTouchPhase;
        }
    }
    //! Last time run info
    [Serializable]
    public class LastRunInfo
    {
        public bool mIsRun;  //should run?
        public float mDeltaRunDistance;  //delta run distance
        public float mRunTime;   //run how long time?

        public LastRunInfo()
        {
        }
        public virtual void Reset()
        {
            mIsRun = false;
            mDeltaRunDistance = 0.0f;
            mRunTime = 0;
        }
        public virtual void Run(float distance, float time)
        {
            mIsRun = true;
            mDeltaRunDistance = distance;
            mRunTime = time;
        }
        public virtual bool IsRun()
        {
            return mIsRun;
        }
        public virtual float GetRunDistance()
        {
            return mDeltaRunDistance;
        }
        public virtual float GetRunTime()
        {
            return mRunTime;
        }
    }


    private readonly float RUN_TIME = 0.5f;       // run time
    private readonly float MIN_RUN_SPEED = 550.0f;     // min speed to run
    /// <summary>
    /// Never assigned, so the minimum move distance stays at 0 unless SetMinMoveDistance is called.
    /// </summary>
    private readonly float MIN_MOVE_DISTANCE;     // min move distance


    private UiRect mListenRect;     //ui touch region

    private bool mIsListen;     //listenning or not?
    private int mCurTouchID = -1;      //current touch ID

    private LastTouchInfo mLastTouchInfoY = new LastTouchInfo();
    private LastRunInfo mLastRunInfoY = new LastRunInfo();

    private LastTouchInfo mLastTouchInfoX = new LastTouchInfo();
    private LastRunInfo mLastRunInfoX = new LastRunInfo();

    private float mUseTimeY;       //last touch use time?
    private float mDistanceY;      //last touch distance?
    private ETouchVerticalDir mVerticalDir = ETouchVerticalDir.None;     //last touch direction

    private float mUseTimeX;       //last touch use time?
    private float mDistanceX;      //last touch distance?
    private ETouchHorizontalDir mHorizontalDir = ETouchHorizontalDir.None;     //last touch direction

    private float mMinRunAwaySpeed;    //run away min speed
    private float mMinMoveDistance;    //min move distance

    public UiScrollTouch()
    {
        mMinRunAwaySpeed = MIN_RUN_SPEED;
        mMinMoveDistance = MIN_MOVE_DISTANCE;
    }

    //! StartTouch
    /*!
        Start Touch to listenning
        \param UiRect
    */
    public virtual void StartTouch(UiRect rect)
    {
        mIsListen = true;
        mListenRect = rect;
    }
    //! StopTouch
    /*!
        stop touch
    */
    public virtual void StopTouch()
    {
        mIsListen = false;
        EndTouch();
    }
    //! SetMinRunAwaySpeed
    /*!
        set min run away speed
        \param speed
    */
    public virtual void SetMinRunAwaySpeed(float speed)
    {
        mMinRunAwaySpeed = speed;
    }
    //! SetMinMoveDistance
    /*!
        set min move distance
        \param distance
    */
    public virtual void SetMinMoveDistance(float distance)
    {
        mMinMoveDistance = distance;
    }
    //! IsListen
    /*!
        Is listenning
    */
    public virtual bool IsListen()
    {
        return mIsListen;
    }
    //! IsTouch
    /*!
        Is touch
    */
    public virtual bool IsTouch()
    {
        // -1 means no finger is being tracked.
        return (mCurTouchID != -1);
    }
    //! GetLastTouchY
    /*!
        Get last touch info Y
    */
    public virtual LastTouchInfo GetLastTouchY()
    {
        return mLastTouchInfoY;
    }
    //! GetLastTouchX
    /*!
        Get last touch info X
    */
    public virtual LastTouchInfo GetLastTouchX()
    {
        return mLastTouchInfoX;
    }
    //! ResetLastTouchY
    /*!
        reset the last touch info Y
    */
    public virtual void ResetLastTouchY()
    {
        mLastTouchInfoY.Reset();
    }
    //! ResetLastTouchX
    /*!
        reset the last touch info X
    */
    public virtual void ResetLastTouchX()
    {
        mLastTouchInfoX.Reset();
    }
    //! GetLastRunInfoY
    /*!
        GetLastRunInfoY
    */
    public virtual LastRunInfo GetLastRunInfoY()
    {
        return mLastRunInfoY;
    }
    //! GetLastRunInfoX
    /*!
        GetLastRunInfoX
    */
    public virtual LastRunInfo GetLastRunInfoX()
    {
        return mLastRunInfoX;
    }
    //! ResetRunTouchY
    /*!
        reset run touch y
    */
    public virtual void ResetRunTouchY()
    {
        mLastRunInfoY.Reset();
    }
    //! ResetRunTouchX
    /*!
        reset run touch x
    */
    public virtual void ResetRunTouchX()
    {
        mLastRunInfoX.Reset();
    }
    //! IsMoveY
    /*!
        IsMoveY
    */
    public virtual bool IsMoveY()
    {
        // True only while a finger is tracked and its last phase was Moved.
        return (IsTouch() && mLastTouchInfoY.GetPhase() == TouchPhase.Moved);
    }
    //! IsMoveX
    /*!
        IsMoveX
    */
    public virtual bool IsMoveX()
    {
        return (IsTouch() && mLastTouchInfoX.GetPhase() == TouchPhase.Moved);
    }
    //! GetMoveY
    /*!
        GetMoveY
    */
    public virtual float GetMoveY()
    {
        // Returns 0 until the total move on this axis passes the minimum move distance.
        if (IsTouch() && mLastTouchInfoY.HasMoved())
        {
            return mLastTouchInfoY.GetDeltaMove();
        }
        return 0.0f;
    }
    //! GetMoveX
    /*!
        GetMoveX
    */
    public virtual float GetMoveX()
    {
        if (IsTouch() && mLastTouchInfoX.HasMoved())
        {
            return mLastTouchInfoX.GetDeltaMove();
        }
        return 0.0f;
    }

    //---------------Tick--------------

    //! Tick
    public virtual void Tick(float deltaTime)
    {
        // Nothing is tracked unless StartTouch has been called.
        if (!mIsListen)
            return;

        if (mCurTouchID == -1)
        {
            Touch[] touches = Input.touches;

            for (int i = 0, iend = touches.Length; i < iend; i++)
            {
                if (touches[i].phase == TouchPhase.Began)
                {
                    //! NOTE: Response coordinate
                  Vector2 vec = UiManager.ScreenToGUIPoint(touches[i].position);
                  // Only the first new touch that starts inside the listen rect is taken; the rest
                  // are ignored.
                  if (mListenRect.IsPointInRect(vec))
                  {
                      mCurTouchID = touches[i].fingerId;

                      //! Record the last touch info
                      //! update at the end only
                      mLastTouchInfoY.SetPhase(touches[i].phase);
                      mLastTouchInfoX.SetPhase(touches[i].phase);

                      // These resets set the phase back to Ended, so the Began phase set just
                      // above does not survive.
                      mLastTouchInfoY.Reset();
                      mLastRunInfoY.Reset();

                      mLastTouchInfoX.Reset();
                      mLastRunInfoX.Reset();
                      break;
                  }
                }
            }
        }
        else
        {
            // The touch is looked up by its finger id; when that finger is no longer present,
            // tracking ends without a fling.
            int touchIndex = InputManager.FindTouchIndex(mCurTouchID);
            if (touchIndex < 0)
                EndTouch();
            else
            {
                Touch tChange = Input.GetTouch(touchIndex);

                //! Record the last touch info
                //! update at the end only
                mLastTouchInfoY.SetPhase(tChange.phase);
                mLastTouchInfoX.SetPhase(tChange.phase);

                mLastTouchInfoY.SetDeltaMove(tChange.deltaPosition.y);
                mLastTouchInfoX.SetDeltaMove(tChange.deltaPosition.x);

                if (tChange.phase == TouchPhase.Canceled ||
                    tChange.phase == TouchPhase.Ended)
                {
                    mLastTouchInfoY.SetTouchEnd(true);
                    mLastTouchInfoX.SetTouchEnd(true);

                    // A fling needs accumulated distance, accumulated time and a speed above the
                    // minimum.
                    float speed = 0.0f;
                    float distance = 0.0f;
                    float useTime = 0.0f;
                    float moveSpeed = 0.0f;

                    if (mDistanceY > 0 && mUseTimeY > 0)
                    {
                        //! Calucate run away speed
                        speed = mDistanceY / mUseTimeY;
                        if (speed > mMinRunAwaySpeed && speed > 0 && mListenRect.height > 0)
                        {
                            // Scales the fling by how much of the listen rect the stroke covered;
                            // speed 1000 over a stroke of half the height gives distance 1000
                            // times 0.5 times 0.5, which is 250.
                            moveSpeed = mListenRect.height <= 0 ? 1.0f : mDistanceY / mListenRect.height;

                            distance = speed * RUN_TIME * moveSpeed;
                            // This reduces to RUN_TIME, so a fling always lasts 0.5 seconds.
                            useTime = distance / (speed * moveSpeed);

                            // Upward strokes give a positive fling distance and downward strokes a
                            // negative one.
                            if (mVerticalDir == ETouchVerticalDir.Down)
                                distance = -distance;

                            mLastRunInfoY.Run(distance, useTime);
                        }
                    }

                    if (mDistanceX > 0 && mUseTimeX > 0)
                    {
                        speed = mDistanceX / mUseTimeX;
                        if (speed > mMinRunAwaySpeed && speed > 0 && mListenRect.width > 0)
                        {
                            moveSpeed = mListenRect.width <= 0 ? 1.0f : mDistanceX / mListenRect.width;
                            distance = speed * RUN_TIME * moveSpeed;
                            useTime = distance / (speed * moveSpeed);
                            // On the x axis the sign is flipped for Left, so the fling follows the
                            // sign of the drag deltas.
                            if (mHorizontalDir == ETouchHorizontalDir.Left)
                                distance = -distance;

                            mLastRunInfoX.Run(distance, useTime);
                        }
                    }
                    // Clears the accumulators and the tracked id; the run info set above stays for
                    // the caller to read.
                    EndTouch();
                }
                else if (tChange.phase == TouchPhase.Moved)
                {
                    ETouchVerticalDir lastVerticalDir = mVerticalDir;
                    ETouchHorizontalDir lastHorizontalDir = mHorizontalDir;

                    float deltaMoveY = 0.0f;
                    float deltaMoveX = 0.0f;

                    //caculate move distance current time
                    if (tChange.deltaPosition.y > 0)
                    {
                        deltaMoveY = tChange.deltaPosition.y;
                        mVerticalDir = ETouchVerticalDir.Up;
                    }
                    else
                    {
                        deltaMoveY = -tChange.deltaPosition.y;
                        mVerticalDir = ETouchVerticalDir.Down;
                    }

                    //recalucate when direction change
                    if (lastVerticalDir != mVerticalDir)
                    {
                        //! This time 
                        mDistanceY = deltaMoveY;
                        mUseTimeY = tChange.deltaTime;
                    }
                    else
                    {
                        //! add to total distance
                        //! add to total time
                        mDistanceY += deltaMoveY;
                        mUseTimeY += tChange.deltaTime;
                    }

                    //caculate move distance current time
                    if (tChange.deltaPosition.x > 0)
                    {
                        deltaMoveX = tChange.deltaPosition.x;
                        mHorizontalDir = ETouchHorizontalDir.Right;
                    }
                    else
                    {
                        deltaMoveX = -tChange.deltaPosition.x;
                        mHorizontalDir = ETouchHorizontalDir.Left;
                    }

                    //recalucate when direction change
                    if (lastHorizontalDir != mHorizontalDir)
                    {
                        //! This time 
                        mDistanceX = deltaMoveX;
                        mUseTimeX = tChange.deltaTime;
                    }
                    else
                    {
                        //! add to total distance
                        //! add to total time
                        mDistanceX += deltaMoveX;
                        mUseTimeX += tChange.deltaTime;
                    }

                    //! set has moved 
                    if (!mLastTouchInfoY.mHasMoved && mDistanceY > mMinMoveDistance)
                        mLastTouchInfoY.SetTouchMove(true);

                    if (!mLastTouchInfoX.mHasMoved && mDistanceX > mMinMoveDistance)
                        mLastTouchInfoX.SetTouchMove(true);
                }
            }
        }
    }
    //-------------End Tick--------------
    //End Touch
    void EndTouch()
    {
        // Must run before a new touch can be taken, because Tick looks for a new finger only while
        // the id is -1.
        mCurTouchID = -1;

        mUseTimeY = 0.0f;
        mDistanceY = 0.0f;
        mVerticalDir = ETouchVerticalDir.None;

        mUseTimeX = 0.0f;
        mDistanceX = 0.0f;
        mHorizontalDir = ETouchHorizontalDir.None;
    }
}

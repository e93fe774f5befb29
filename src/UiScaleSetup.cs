using System;
using UnityEngine;
/**
 * @brief 缩放设置.
 *
 * @warning
 * @see
 */
[Serializable]
public class UiScaleSetup
{
    /**
     * @brief Scale状态.
     *
     * @warning
     * @see
     */
    [Serializable]
    public class State
    {
        public Matrix4x4 mScaleMat;
        /**
         * @brief 保存状态.
         *
         * @return
         * @warning
         * @see
         */
        public virtual void PushState()
        {
            mScaleMat = GUI.matrix;
        }
        /**
         * @brief 恢复状态.
         *
         * @return
         * @warning
         * @see
         */
        public virtual void PopState()
        {
            GUI.matrix = mScaleMat;
        }
    }

    [NonSerialized]
    const int MAX_STATE = 25;
    [NonSerialized]
    static private State[] mScaleState = new State[MAX_STATE];
    [NonSerialized]
    static int mCurState = -1;

    /**
    * @brief 初始化.
    *
    * @return
    * @warning
    * @see
    */
    public static void Initialize()
    {
        // Initialize must run before use. Until then the slots are null.
        for (int i = 0; i < MAX_STATE; ++i)
            mScaleState[i] = new State();

        mCurState = -1;
    }
    /**
    * @brief 保存状态.
    *
    * @return
    * @warning
    * @see
    */
    public static void PushState()
    {
        mCurState++;

        if (mCurState >= 0 && mCurState < MAX_STATE)
            mScaleState[mCurState].PushState();
        else Debug.LogError("PushState overflow!!!");
    }
    /**
    * @brief 恢复状态.
    *
    * @return
    * @warning
    * @see
    */
    public static void PopState()
    {
        if (mCurState >= 0)
        {
            if (mCurState < MAX_STATE)
                mScaleState[mCurState].PopState();
            mCurState--;
        }
        else Debug.LogError("PushState and PopState not match pair!!!");
    }
}

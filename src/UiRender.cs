/*
 * Wraps immediate-mode GUI drawing with a fixed-size stack of saved colour and matrix states. It
 * also provides helpers for cropped texture drawing, CPU-side texture blending, and rotation and
 * scaling about a pivot. Initialize must run before the first PushState, since the stack slots
 * start as null. Each PushState must be matched by a PopState. The rotate and scale helpers change
 * GUI.matrix in place and leave restoring it to such a pair.
 */
using System;

using UnityEngine;
/***************************GUI渲染*************************/
/**
 * @brief UI渲染.
 *
 * @warning
 * @see
 */
[System.Serializable]
public class UiRender
{
    /**
     * @brief 渲染状态.
     *
     * @warning
     * @see
     */
    [System.Serializable]
    public class State
    {
        /// <summary>
        /// These fields hold one snapshot, taken by PushState and written back by PopState.
        /// </summary>
        public Color mGuiColor;
        public Color mGuiContentColor;
        public Color mGuiBackgroundColor;
		public Matrix4x4 _GUIMatrix;
        /**
        * @brief 保存状态.
        *
        * @return
        * @warning
        * @see
        */
        public virtual void PushState()
        {
            mGuiColor = GUI.color;
            mGuiContentColor = GUI.contentColor;
            mGuiBackgroundColor = GUI.backgroundColor;
			_GUIMatrix = GUI.matrix;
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
            GUI.color = mGuiColor;
            GUI.contentColor = mGuiContentColor;
            GUI.backgroundColor = mGuiBackgroundColor;
			GUI.matrix = _GUIMatrix;
        }
    }

    /// <summary>
    /// Nesting deeper than 50 still counts levels but saves and restores nothing for them.
    /// </summary>
    [System.NonSerialized]
    const int MAX_STATE = 50;
    [System.NonSerialized]
    static private State[] mRenderState = new State[MAX_STATE];
    [System.NonSerialized]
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
        for (int i = 0; i < MAX_STATE; ++i)
            mRenderState[i] = new State();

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
        // The depth is raised even past the array end so later pops stay paired; only in-range
        // slots are saved.
        mCurState++;

        if (mCurState >= 0 && mCurState < MAX_STATE)
            mRenderState[mCurState].PushState();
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
        // Popping with nothing pushed logs an error and leaves the depth at -1 instead of going
        // lower.
        if (mCurState >= 0)
        {
            if (mCurState < MAX_STATE)
                mRenderState[mCurState].PopState();
            mCurState--;
        }
        else Debug.LogError("PushState and PopState not match pair!!!");
    }

    /**
     * @brief 设置颜色.
     *
     * @warning
     * @see
     */
    public static void SetColor(Color col)
    {
        GUI.color = col;
        GUI.contentColor = col;
        GUI.backgroundColor = col;
    }
    /***
    * @brief 设置透明度.
    *
    * @param[in] alpha 透明度
     * @return
     * @warning
     * @see
     */
    public static void SetStateAlpha(float alpha)
    {
        // Only the alpha channel of each of the three GUI colours is replaced; their RGB stays as
        // it was.
        Color col = GUI.color;
        col.a = alpha;
        GUI.color = col;
        col = GUI.contentColor;
        col.a = alpha;
        GUI.contentColor = col;
        col = GUI.backgroundColor;
        col.a = alpha;
        GUI.backgroundColor = col;
    }
    /***
    * @brief 获取透明度.
    *
    * @return
    * @warning
    * @see
    */
    public static float GetStateAlpha()
    {
        return GUI.color.a;
    }

    /**
    * @brief 绘制图片.
    *
    * @param[in] position 渲染区域
    * @param[in] image 渲染图片
    * @param[in] imagePos 渲染区域
    * @return
    * @warning
    * @see
    */
    public static void DrawTexture(Rect position, Texture image, Rect imagePos, bool alphaBlend)
    {
        // A zero or negative source size returns early, which also keeps the ratios below from
        // dividing by zero.
        if (imagePos.width <= 0 || imagePos.height <= 0)
            return;

        Rect clipRect = new Rect();
        if ((position.width != imagePos.width) || (position.height != imagePos.height))
        {
            // imagePos is the part of the image, in pixels, to show inside position; the image is
            // scaled by position over imagePos and shifted so that part lands at the group origin.
            // Position 100x50, imagePos (20,10,50,25) and a 200x100 image give ratio 2 and
            // clipRect (-40,-20,400,200).
            float ratioX = position.width / imagePos.width;
            float ratioY = position.height / imagePos.height;
            clipRect = new Rect(-(imagePos.x * ratioX), -(imagePos.y * ratioY), ratioX * image.width, ratioY * image.height);
        }
        else
        {
            clipRect = new Rect(-imagePos.x, -imagePos.y, image.width, image.height);
        }
        // The group clips everything that falls outside position.
        GUI.BeginGroup(position);
        GUI.DrawTexture(clipRect, image);
        GUI.EndGroup();
    }
    public static void DrawTexture(Rect position, Texture image, Rect imagePos)
    {
        DrawTexture(position, image, imagePos, true);
    }
    /**
    * @brief 混合图片.
    *
    * @param[in] dest 目的图片
    * @param[in] destX 目的图片区域
    * @param[in] destY 目的图片区域
    * @param[in] src 源图片
    * @param[in] srcX 源图片区域
    * @param[in] srcY 源图片区域
    * @param[in] width 宽
    * @param[in] height 高
    * @return 
    * @warning
    * @see
    */
    public static void AlphaBlend(Texture2D dest, int destX, int destY, Texture2D src, int srcX, int srcY, int width, int height)
    {
        // Offsets are measured from the top-left; a start beyond either texture's edge blends
        // nothing.
        if (destX > dest.width || destY > dest.height)
            return;
        if (srcX > src.width || srcY > src.height)
            return;

        // The region is trimmed to fit both textures, and the smaller width and height is used:
        // dest 100 wide, destX 90 and width 20 give destW 10, so 10 columns are blended.
        int destW = width;
        int destH = height;
        if (destX + width > dest.width)
            destW = dest.width - destX;
        if (destY + height > dest.height)
            destH = dest.height - destY;

        int srcW = width;
        int srcH = height;
        if (srcX + width > src.width)
            srcW = src.width - srcX;
        if (srcY + height > src.height)
            srcH = src.height - srcY;

        if (destW != width || srcW != width || destW != srcW)
            width = Mathf.Min(destW, srcW);
        if (destH != height || srcH != height || destH != srcH)
            height = Mathf.Min(destH, srcH);

        // GetPixels counts rows from the bottom, so the top-based offset is flipped: dest height
        // 100, destY 10 and height 20 read from row 70. Both textures must be readable for
        // GetPixels and SetPixels to work.
        Color[] destPixle = dest.GetPixels(destX, dest.height - destY - height, width, height);
        Color[] srcPixle = src.GetPixels(srcX, src.height - srcY - height, width, height);
        Debug.Log("AlphaBlend: " + destX + "," + (dest.height - destY - height) + "," + width + "," + height + " src: " + srcX + "," + (src.height - srcY - height) + "," + width + "," + height);
        for (int i = 0; i < destPixle.Length; i++)
        {
            // Colour is mixed by source alpha, so alpha 0.25 keeps three quarters of the
            // destination colour. The result's alpha is replaced by the source alpha rather than
            // combined.
            destPixle[i].r = srcPixle[i].r * srcPixle[i].a + (1 - srcPixle[i].a) * destPixle[i].r;
            destPixle[i].g = srcPixle[i].g * srcPixle[i].a + (1 - srcPixle[i].a) * destPixle[i].g;
            destPixle[i].b = srcPixle[i].b * srcPixle[i].a + (1 - srcPixle[i].a) * destPixle[i].b;
            destPixle[i].a = srcPixle[i].a;
        }

        dest.SetPixels(destX, dest.height - destY - height, width, height, destPixle);
        // Apply uploads the changed pixels so that later draws show them.
        dest.Apply();
    }

    /**
     * @brief 旋转.
     *
     * @param[in] angle 角度
     * @return
     * @warning
     * @see
     */
    public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
    {
        Matrix4x4 oldMatrix = GUI.matrix;

        // Switch to GUI space - this is not the default space
        GUI.matrix = Matrix4x4.identity;
        // The pivot is converted while the matrix is identity, so the current GUI transform does
        // not affect it.
        Vector3 pivot = GUIUtility.GUIToScreenPoint(pivotPoint);
        // Do rotation
        Matrix4x4 rotationAdjust = Matrix4x4.TRS(pivot, Quaternion.Euler(0.0F, 0.0F, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
        // The rotation moves the pivot to the origin, turns about z by angle degrees and moves
        // back. Appending it to the old matrix keeps any scaling already in effect.
        GUI.matrix = oldMatrix * rotationAdjust;
    }
    /**
     * @brief 缩放.
     *
     * Do something.
     *
     * @return 
     * @see
     * @warning
     */
    public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
    {
        // A zero on either axis resets both axes to 1, so the matrix never collapses; (0, 2)
        // becomes (1, 1).
        if (scale.x == 0 || scale.y == 0)
            scale = Vector2.one;

        Matrix4x4 oldMatrix = GUI.matrix;

        // Switch to GUI space - this is not the default space
        GUI.matrix = Matrix4x4.identity;
        Vector3 pivot = GUIUtility.GUIToScreenPoint(pivotPoint);
        // Do scaling
        Matrix4x4 rotationAdjust = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1.0F))
            * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
        GUI.matrix = oldMatrix * rotationAdjust;
    }
}

using System;


using UnityEngine;
/**
 * @brief 坐标转换,将编辑器中的 x,y坐标转换成实际绘制坐标.
 *
 * @see
 * @warning
 */
[System.Serializable]
public class UiPosTransform
{
    /**
     * @brief 实例.
     *
     * Do something.
     *
     * @return UiPosTransform 
     * @see
     * @warning
     */
    [System.NonSerialized]
    static private UiPosTransform mInstance;
    /// <summary>
    /// Lazily created single instance; the transform is the identity, so design and screen
    /// coordinates are the same.
    /// </summary>
    static public UiPosTransform GetInstance()
    {
        if (mInstance == null)
            mInstance = new UiPosTransform();
        return mInstance;
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] x
     * @return
     * @see
     * @warning
     */
    public virtual int GetX(int x)
    {
        return x;
    }
    public virtual int SetX(int x)
    {
        return x;
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] y
     * @return
     * @see
     * @warning
     */
    public virtual int GetY(int y)
    {
        return y;
    }
    public virtual int SetY(int y)
    {
        return y;
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] width
     * @return
     * @see
     * @warning
     */
    public virtual int GetWidth(int width)
    {
        return width;
    }
    public virtual int SetWidth(int width)
    {
        return width;
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] height
     * @return
     * @see
     * @warning
     */
    public virtual int GetHeight(int height)
    {
        return height;
    }
    public virtual int SetHeight(int height)
    {
        return height;
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] rect
     * @return
     * @see
     * @warning
     */
    public virtual Rect GetRect(Rect rect)
    {
        return rect;
    }
    /**
    * @brief 转换.
    *
    * Do something.
    *
    * @param[in] vec
    * @return
    * @see
    * @warning
    */
    public virtual Vector2 GetVector2(Vector2 vec)
    {
        return vec;
    }
}
/**
 * @brief 作为UI控件使用的坐标转换.
 *
 * @see
 * @warning
 */
[System.Serializable]
public class UiPosTransform_Page : UiPosTransform
{
    /**
     * @brief 实例.
     *
     * Do something.
     *
     * @return UiPosTransform 
     * @see
     * @warning
     */
    [System.NonSerialized]
    static private UiPosTransform_Page mInstance;
    /// <summary>
    /// Hides the base GetInstance, so the result depends on which class name the call goes through.
    /// </summary>
    static new public UiPosTransform GetInstance()
    {
        if (mInstance == null)
            mInstance = new UiPosTransform_Page();
        return mInstance;
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] x
     * @return
     * @see
     * @warning
     */
    public override int GetX(int x)
    {
        // Get methods divide by the resolution matrix scale, turning screen units into design
        // units. With m00 = 2, x = 100 gives 50. The int cast truncates, so 101 gives 50 as well.
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)x / mat.m00);
    }
    public override int SetX(int x)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        // Set methods multiply, the reverse of Get. Because of truncation, Get followed by Set may
        // not return the value it started with.
        return (int)((float)x * mat.m00);
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] y
     * @return
     * @see
     * @warning
     */
    public override int GetY(int y)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)y / mat.m11);
    }
    public override int SetY(int y)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)y * mat.m11);
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] width
     * @return
     * @see
     * @warning
     */
    public override int GetWidth(int width)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)width / mat.m00);
    }
    public override int SetWidth(int width)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)width * mat.m00);
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] height
     * @return
     * @see
     * @warning
     */
    public override int GetHeight(int height)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)height / mat.m11);
    }
    public override int SetHeight(int height)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();
        return (int)((float)height * mat.m11);
    }
    /**
     * @brief 转换.
     *
     * Do something.
     *
     * @param[in] rect
     * @return
     * @see
     * @warning
     */
    public override Rect GetRect(Rect rect)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();

        // Rect and Vector2 are structs, so the caller's value is left unchanged and the scaled
        // copy is returned.
        rect.x = rect.x / mat.m00;
        rect.y = rect.y / mat.m11;
        rect.width = rect.width / mat.m00;
        rect.height = rect.height / mat.m11;
		
        return rect;
    }
	/**
    * @brief 转换.
    *
    * Do something.
    *
    * @param[in] vec
    * @return
    * @see
    * @warning
    */
    public override Vector2 GetVector2(Vector2 vec)
    {
        Matrix4x4 mat = UiManager.Instance().GetResolutionMat();

        vec.x = vec.x / mat.m00;
        vec.y = vec.y / mat.m11;

        return vec;
    }
}

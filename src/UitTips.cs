/*
 * Sizes a tip panel around a single label: the text wraps at mMaxWidth, and a tip that fits on one
 * line shrinks to the width it actually needs, plus the border.
 */
using UnityEngine;
using System;

[Serializable]
public class UitTips : UiTips
{
    public UitTips() { }


    public UiLabel mContain;		    // tips的文字内容
    public int mMaxWidth;
    public RectOffset mBorder;		// 边界


    protected override void CreateChild() { AddControl(mContain); }
    protected override void Init() { }
    public virtual void SetContain(UiTipsInfo info)
    {
        mContain.SetText(info.GetContain());
        mContain.SetTextColor(info.GetContainColor());

        int lineheight = mContain.GetLineHeight();
        // 让文字按照最大宽度折行，计算高度
        int width = mMaxWidth, height = mContain.CalcContainHeight(mMaxWidth);
        // Example: mMaxWidth 200 and line height 20. If the wrapped height is 20, the width
        // becomes the text's own width, say 120, so the panel is 120 plus mBorder.horizontal wide.
        if (height <= lineheight)
            width = (int)mContain.CalcContainSize().x;

        // 重设子控件
        mContain.SetX(mBorder.left);
        mContain.SetY(mBorder.top);
        mContain.SetWidth(width);
        mContain.SetHeight(height);

        SetWidth(width + mBorder.horizontal);
        SetHeight(height + mBorder.vertical);
    }
}

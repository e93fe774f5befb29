/*
 * Draws a render texture inside the control's rectangle, optionally cropped to a sub-rectangle, at
 * its native size or stretched to fit. Alpha blending is recomputed before each draw and each
 * GetAlphablendState call. A forced setting wins; otherwise blending follows whether the texture
 * has alpha.
 */
using System;

using UnityEngine;
/**
 * @brief 渲染Box.
 *
 * @warning
 * @see
 */
[Serializable]
public class UiRenderBox: UiControl
{
	public RenderTexture _texture = null;
    //剪裁区域.
    public UiRect _clipRect;
    //绘制方式.
    public TexDrawType _drawType = TexDrawType.Normal;
    //图片alpha混合
    public ForceAlphaBlend _alphablendSetting = new ForceAlphaBlend();
    /// <summary>
    /// Cached result of UpdateAlphaBlendState, meaningful right after that method runs.
    /// </summary>
    private bool _alphablendState;
	
	/**
    * @brief 构造函数.
    *
    * Do something.
    *
    * @return 
    * @see
    * @warning
    */
    public UiRenderBox()
    {

    }

    /**
    * @brief 构造函数.
    *
    * Do something.
    *
    * @param[in] other UiControl
    * @return 
    * @see
    * @warning
    */
    public UiRenderBox(UiRenderBox other)
        : base(other)
    {
        _texture = other._texture;
        _clipRect = new UiRect(other._clipRect);
        _drawType = other._drawType;
        _alphablendSetting = new ForceAlphaBlend(other._alphablendSetting);
        _alphablendState = other._alphablendState;
    }

	public virtual void SetTexture(RenderTexture tex) { _texture = tex; }
	public virtual RenderTexture GetTexture() { return _texture; }
	public virtual bool GetAlphablendState() { UpdateAlphaBlendState(); return _alphablendState; }
	public virtual TexDrawType GetDrawType() { return _drawType; }
	
    /**
    * @brief 渲染.
    *
    * Do something.
    *
    * @param 
    * @return 
    * @see attack_eft_item.Draw()
    * @see ZXPage.zx_bg.Draw()
    * @see ZXPage.fight_playout.Draw()
    * @see ZXPage.head_bar.Draw()
    * @warning
    */
    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.repaint)
            return;

        if (_texture == null)
            return;

        // A clip rect with zero or negative width or height means no cropping.
        bool needClip = _clipRect.width > 0 && _clipRect.height > 0;
        int drawPosX = 0;
        int drawPosY = 0;
        UpdateAlphaBlendState();

        Rect rect = GetRect();
        GUI.BeginGroup(rect);

        if (needClip)
        {
            // The clip group opens inside the control group, and the texture is drawn at minus the
            // clip origin. This keeps the texture aligned to the control's origin while only the
            // part under the clip rect is visible.
            GUI.BeginGroup(_clipRect.ToRect());
            drawPosX -= _clipRect.x;
            drawPosY -= _clipRect.y;
        }

        // Normal uses the texture's own size; any other draw type stretches it to the control's
        // rectangle.
        if (_drawType == TexDrawType.Normal)
            GUI.DrawTexture(new Rect(drawPosX, drawPosY, _texture.width, _texture.height), _texture, ScaleMode.StretchToFill, _alphablendState);
        else
            GUI.DrawTexture(new Rect(drawPosX, drawPosY, rect.width, rect.height), _texture, ScaleMode.StretchToFill, _alphablendState);


        if (needClip)
            GUI.EndGroup();

        GUI.EndGroup();
    }
    private void UpdateAlphaBlendState()
    {
        if (_alphablendSetting._isForce)
            _alphablendState = _alphablendSetting._alphablend;
        else
        {
            if (GuiCtrl.HasAlpha(_texture))
                _alphablendState = true;
            else
                _alphablendState = false;
        }
    }
}

/*
 * Draws a value bar: a background box, then a fill box cropped in proportion to where the current
 * value sits between minimum and maximum, then a pulsing splash box at the fill's edge. Draw turns
 * the value into a ratio and skips non-repaint events and empty fills. DrawFill turns the ratio
 * into a crop rectangle according to the bar direction. It then places the texture so it is either
 * revealed in place or pushed in. Values are stored as ints but set and read as uint through
 * casts.
 */
using System;

using UnityEngine;
/**
 * @brief 图片填充方式.
 *
 * @see
 * @warning
 */
[Serializable]
public class UiProcessBarFillSetting
{
	/// <summary>
	/// When true, DrawFill crops within _fillRect, given in the fill box's own coordinates, instead
	/// of within the whole fill box rectangle.
	/// </summary>
	public bool _setFillClipRect;
	public Rect _fillRect;
	public UiProcessBarFillSetting()
	{
		
	}
	/// <summary>
	/// Copies field by field; other must not be null, since its fields are read directly.
	/// </summary>
	public UiProcessBarFillSetting(UiProcessBarFillSetting other)
	{
		_setFillClipRect = other._setFillClipRect;
		_fillRect = other._fillRect;
	}
}
/**
 * @brief 进度条.
 *
 * @see QuestPage
 * @see ArmyPage
 * @warning
 */
[Serializable]
public class UiProcessBar : UiControl
{
	/// <summary>
	/// Clip shows a fixed texture through a growing window; Push slides the texture so its far end
	/// stays at the moving edge.
	/// </summary>
	[Serializable]
	public enum EFillType
	{
		Clip = 0
        , Push
	}
    public UiProcessBarType _processBarType = UiProcessBarType.Horizontal_LeftToRight;
    public UiBox _backgroundTexture;
    public UiBox _fillTexture;
    public UiBox _Splash;
    public UiProcessBarFillSetting _fillSetting;
    //当前数值.
    public int _curValue;
    //最小数值.
    public int _minValue;
    //最大数值.
    public int _maxValue = 100;
	public EFillType _FillType = EFillType.Clip;

    /**
    * @brief 构造函数.
    *
    * Do something.
    *
    * @return 
    * @see
    * @warning
    */
    public UiProcessBar()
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
    public UiProcessBar(UiProcessBar other): base(other)
    {
        _processBarType = other._processBarType;
        _backgroundTexture = new UiBox(other._backgroundTexture);
        _fillTexture = new UiBox(other._fillTexture);
        // Reading the fields of other's fill setting means other._fillSetting must not be null
        // here.
        _fillSetting = new UiProcessBarFillSetting(other._fillSetting);
        _Splash = new UiBox(other._Splash);
        _curValue = other._curValue;
        _minValue = other._minValue;
        _maxValue = other._maxValue;
		_FillType = other._FillType;
    }

    /**
     * @brief 设置范围.
     *
     * Do something.
     *
     * @param[in] min
	 * @param[in] max
     * @return
     * @see
     * @warning
     */
    public virtual void SetMinMaxValue(uint min, uint max)
    {
        _minValue = (int)min;
        _maxValue = (int)max;
    }
    /**
     * @brief 设置范围.
     *
     * Do something.
     *
     * @param[in] min
     * @return
     * @see
     * @warning
     */
    public virtual void SetMinValue(uint min)
    {
        _minValue = (int)min;
    }
    /**
     * @brief 设置范围.
     *
     * Do something.
     *
     * @param[in] max
     * @return
     * @see
     * @warning
     */
    public virtual void SetMaxValue(uint max)
    {
        _maxValue = (int)max;
    }
    /**
     * @brief 设置变量.
     *
     * Do something.
     *
     * @param[in] value
     * @return
     * @see
     * @warning
     */
    public virtual void SetCurValue(uint value)
    {
        _curValue = (int)value;
    }
    /**
     * @brief 获取范围.
     *
     * Do something.
     *
     * @return uint
     * @see
     * @warning
     */
    public virtual uint GetMinValue()
    {
        return (uint)_minValue;
    }
    /**
     * @brief 获取范围.
     *
     * Do something.
     *
     * @return uint
     * @see
     * @warning
     */
    public virtual uint GetMaxValue()
    {
        return (uint)_maxValue;
    }
    /**
     * @brief 获取变量.
     *
     * Do something.
     *
     * @return uint
     * @see
     * @warning
     */
    public virtual uint GetCurValue()
    {
        return (uint)_curValue;
    }
    /**
     * @brief 设置类型.
     *
     * Do something.
     *
     * @param[in] type 类型
     * @return 
     * @see
     * @warning
     */
    public virtual void SetProcessBarType(UiProcessBarType type)
    {
        _processBarType = type; 
    }
	/**
    * @brief 获取背景.
    *
    * Do something.
    *
    * @return UiBox
    * @see
    * @warning
    */
	public virtual UiBox GetBackgrounBox() { return _backgroundTexture; }
    /**
    * @brief 获取填充.
    *
    * Do something.
    *
    * @return UiBox
    * @see
    * @warning
    */
	public virtual UiBox GetFillBox() { return _fillTexture; }
    /**
    * @brief 渲染.
    *
    * Do something.
    *
    * @param 
    * @return 
    * @see ArmyCounter.Draw()
    * @warning
    */
    protected override void Draw(UiRenderState renderState)
    {
        // Only repaint events draw; layout and input events passing through the same call return
        // early.
        if (Event.current.type != EventType.repaint)
            return;

        if (_backgroundTexture == null && _fillTexture == null)
            return;

        GUI.BeginGroup(GetRect());
        _backgroundTexture.Render(renderState);

        // A zero current value, or a fill box with no texture, leaves only the background visible.
        if (_fillTexture.GetTexture() && _curValue != 0)
        {
            // Values at or above the maximum draw full, and values at or below the minimum draw
            // nothing; with min 0 and max 100, cur 25 gives ratio 0.25 and cur 150 gives 1.
            if (_curValue >= _maxValue)
            {
                DrawFill(1.0f, renderState);
            }
            else if (_curValue > _minValue)
            {
                float fCur = (float)_curValue;
                // fCur is a float, so the division is done in floating point rather than as
                // integer division.
                float fRatio = (float)((fCur - _minValue) / (_maxValue - _minValue));
                if (fRatio > 0) DrawFill(fRatio, renderState);
            }
        }
        GUI.EndGroup();
    }
    /**
     * @brief 绘制填充.
     *
     * Do something.
     *
     * @param[in] radio 百分比
     * @return 
     * @see ProcessBar.Draw()
     * @warning
     */
    private void DrawFill(float radio, UiRenderState renderState)
    {
        // Coordinates below are local to the fill box group opened here, which also clips all
        // drawing to the fill box.
        Rect processRect = _fillTexture.GetRect();

        GUI.BeginGroup(processRect);
        Rect drawRect = new Rect();
        // With a clip rect 200 wide and ratio 0.25, the crop keeps the rect's origin and becomes
        // 50 wide for left-to-right, or also moves 150 right for right-to-left so the fill grows
        // from the far edge; the vertical cases do the same on height.
        if (_fillSetting._setFillClipRect)
        {
            drawRect = _fillSetting._fillRect;
            switch (_processBarType)
            {
                case UiProcessBarType.Horizontal_LeftToRight:
                    drawRect.width = Mathf.Round(_fillSetting._fillRect.width * radio);
                    break;
                case UiProcessBarType.Horizontal_RightToLeft:
                    drawRect.width = Mathf.Round(_fillSetting._fillRect.width * radio);
                    drawRect.x = drawRect.x + (_fillSetting._fillRect.width - drawRect.width);
                    break;
                case UiProcessBarType.Vertical_BottomToTop:
                    drawRect.height = Mathf.Round(_fillSetting._fillRect.height * radio);
                    drawRect.y = drawRect.y + (_fillSetting._fillRect.height - drawRect.height);
                    break;
                case UiProcessBarType.Vertical_TopToBottom:
                    drawRect.height = Mathf.Round(_fillSetting._fillRect.height * radio);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Without a clip rect the crop starts as the whole fill box; right-to-left and
            // bottom-to-top anchor it at the far edge, so a box 80 high at ratio 0.5 gives y 40.
            drawRect = new Rect(0, 0, processRect.width, processRect.height);
            switch (_processBarType)
            {
                case UiProcessBarType.Horizontal_LeftToRight:
                    drawRect.width = Mathf.Round(processRect.width * radio);
                    break;
                case UiProcessBarType.Horizontal_RightToLeft:
                    drawRect.width = Mathf.Round(processRect.width * radio);
                    drawRect.x = processRect.width - drawRect.width;
                    break;
                case UiProcessBarType.Vertical_BottomToTop:
                    drawRect.height = Mathf.Round(processRect.height * radio);
                    drawRect.y = processRect.height - drawRect.height;
                    break;
                case UiProcessBarType.Vertical_TopToBottom:
                    drawRect.height = Mathf.Round(processRect.height * radio);
                    break;
                default:
                    break;
            }
        }
        // This inner group does the cropping; drawing the texture at -drawRect.x, -drawRect.y
        // cancels the group offset, so the texture stays anchored to the fill box origin.
        GUI.BeginGroup(drawRect); 

		Texture2D tex = _fillTexture.GetTexture();
		
		if(_FillType == EFillType.Clip)
		{
			// The Normal draw type uses the texture's own size; any other type stretches it to the
			// fill box.
			if(_fillTexture.GetDrawType() == TexDrawType.Normal)
		        GUI.DrawTexture(new Rect(-drawRect.x, -drawRect.y, tex.width, tex.height), tex, ScaleMode.StretchToFill, _fillTexture.GetAlphablendState());
			else
                GUI.DrawTexture(new Rect(-drawRect.x, -drawRect.y, processRect.width, processRect.height), tex, ScaleMode.StretchToFill, _fillTexture.GetAlphablendState());
		}
		else if(_FillType == EFillType.Push)
		{
			// Push shifts the texture left by its width minus the visible width, so its right end
			// shows: a texture 200 wide with a 50-wide crop at x 0 is drawn at -150. For other
			// draw types Push draws the same as Clip.
			if(_fillTexture.GetDrawType() == TexDrawType.Normal)
            	GUI.DrawTexture(new Rect(-drawRect.x - (tex.width - drawRect.width), -drawRect.y, tex.width, tex.height), tex, ScaleMode.StretchToFill, _fillTexture.GetAlphablendState());
			else
                GUI.DrawTexture(new Rect(-drawRect.x, -drawRect.y, processRect.width, processRect.height), tex, ScaleMode.StretchToFill, _fillTexture.GetAlphablendState());
		}
        GUI.EndGroup();
        
        GUI.EndGroup();

        // Both groups are closed, so the splash is placed in the bar's coordinates, centred on x =
        // drawRect.width; a 50-wide fill and a 20-wide splash give x 40. PingPong on time makes
        // its alpha rise from 0 to 1 and back every two seconds.
        _Splash.SetX(drawRect.width - _Splash.GetWidth() / 2.0f);
        _Splash.SetAlpha(Mathf.PingPong(Time.time, 1.0f));
		_Splash.Render(renderState);
    }

}

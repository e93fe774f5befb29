/*
 * Wraps Unity's GUI horizontal or vertical slider as an integer control with custom textures and a
 * change callback. Init sizes the thumb from the normal thumb texture and pads it on the axis of
 * travel. Draw applies the textures to the styles, turns the slider's float result into an int and
 * calls _notify when the value changed during that call.
 */
using System;
using UnityEngine;

[Serializable]
public class UiSlider:UiControl
{
    //Slider direction
    public UiSliderDir _sliderDir = UiSliderDir.Horizontal;
    //Current value
    public int          _curValue = 0;
    //Could't less than this value
    public int          _minValue = 0;
    //Could't more than this value
    public int          _maxValue = 100;
    //Background texture
    public Texture2D   _SliderTex = null;
    //Thumb normal texture
    public Texture2D   _SliderThumbNormal = null;
    //Thumb hover texture
    public Texture2D   _SliderThumbHover = null;
    //Thumb press texture
    public Texture2D   _SliderThumbActive = null;
    //Thumb padding
    public int         _ThumbPadding = 5;
    //value change notify
    public ISliderNotify       _notify;


    /// <summary>
    /// Created once and reused; Draw reapplies the textures each time, so new textures in the
    /// fields take effect.
    /// </summary>
    GUIStyle _sliderStyle = new GUIStyle();
    GUIStyle _thumbStyle = new GUIStyle();

    //! Init
    public override void Init()
    {
        // Padding goes on the axis the thumb moves along: right for horizontal, bottom for
        // vertical.
        switch (_sliderDir)
        {
            case UiSliderDir.Horizontal:
                _thumbStyle.padding.right = _ThumbPadding;
                break;
            case UiSliderDir.Vertical:
                _thumbStyle.padding.bottom = _ThumbPadding;
                break;
            default:
                break;
        }
        // _SliderThumbNormal has to be assigned before Init, because the thumb's fixed size is
        // read from it.
        _thumbStyle.fixedWidth = _SliderThumbNormal.width;
        _thumbStyle.fixedHeight = _SliderThumbNormal.height;
    }
    //! SetNotify
    public virtual void SetNotify(ISliderNotify notify)
    {
        _notify = notify;
    }
    //! Get cur-value
    public virtual int GetCurValue()
    {
        return _curValue;
    }
    //! SetCurValue
    /**
     * \param val
     */
    public virtual void SetCurValue(int val)     
    {
        // Sets the value without calling _notify and without clamping to the range; only a change
        // made in Draw notifies.
        _curValue = val;
    }
    //! SetMinValue
    /**
     * \param val
     */
    public virtual void SetMinValue(int val)  
    {
        _minValue = val;
    }
    //! SetMaxValue
    /**
     * \param val
     */
    public virtual void SetMaxValue(int val)    
    { 
        _maxValue = val;
    }
    //! SetDir
    /**
     * \param dir
     */
    public virtual void SetDir(UiSliderDir dir)       
    {
        _sliderDir = dir;
    }

    //Draw 
    protected override void Draw(UiRenderState renderState)
    {
        // Only repaint, mouse down, up and drag and ignored events reach the slider; layout, key
        // and other events return early.
        if(Event.current.type != EventType.Repaint &&
            Event.current.type != EventType.MouseDown &&
            Event.current.type != EventType.MouseUp &&
           Event.current.type != EventType.MouseDrag &&
           Event.current.type != EventType.Ignore)
            return;

        if(_SliderTex)
            _sliderStyle.normal.background = _SliderTex;
        if(_SliderThumbNormal)
            _thumbStyle.normal.background = _SliderThumbNormal;
        if(_SliderThumbHover)
            _thumbStyle.hover.background = _SliderThumbHover;
        if(_SliderThumbActive)
            _thumbStyle.active.background = _SliderThumbActive;

        // The value before the GUI call, compared afterwards to detect a change.
        int val = _curValue;

        //Render UI
        if(_sliderDir == UiSliderDir.Horizontal)
            _curValue = (int)GUI.HorizontalSlider(GetRect(), _curValue, _minValue, _maxValue,
                _sliderStyle, _thumbStyle);
        else
            _curValue = (int)GUI.VerticalSlider(GetRect(), _curValue, _maxValue, _minValue,
                _sliderStyle, _thumbStyle);
        //Active notify
        if(val != _curValue && _notify != null)
        {
            // The slider itself is passed, so the listener can read the new value.
            _notify.OnChange(this);
        }
    }
}

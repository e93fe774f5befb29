/*
 * Displays a time as three two-digit numbers separated by two split images, laid out from a
 * UiTimePrefab. SetTime splits a float into minutes, seconds and hundredths, or into hours,
 * minutes and seconds when _AccToMilliSecond is false. A value of -1 shows the largest value of
 * that format. InitTimePos places the parts from the prefab's metrics and does nothing without a
 * prefab, so Init or CopyFrom must run once the prefab is set. Draw paints only during repaint,
 * inside the control's rect.
 */
using UnityEngine;

[System.Serializable]
public class UiTimeCount : UiControl
{
    public bool _AccToMilliSecond = true;
    
    private UiNumber _minuteNum = null;
    private UiNumber _secondNum = null;
    private UiNumber _millisecondNum = null;

    public UiTimePrefab _TimePrefab;

    private UiBox _minuteSplit = null;
    private UiBox _secondSplit = null;

    /// <summary>
    /// Holds the last value given to the float SetTime. The three-int overload leaves it unchanged.
    /// </summary>
    private float _currTime;

    public UiTimeCount()
    {
        _minuteNum = new UiNumber();
        _secondNum = new UiNumber();
        _millisecondNum = new UiNumber();

        _minuteSplit = new UiBox();
        _secondSplit = new UiBox();
    }

    public UiTimeCount(UiTimeCount other)
    : base(other)
    {
        _minuteNum = new UiNumber();
        _secondNum = new UiNumber();
        _millisecondNum = new UiNumber();

        _minuteSplit = new UiBox();
        _secondSplit = new UiBox();

        _TimePrefab = other._TimePrefab;
        _AccToMilliSecond = other._AccToMilliSecond;
    }

    public virtual float GetTime()
    {
        return _currTime;
    }
    public virtual void SetTime(float time)
    {
        _currTime = time;

        int minutes = 0;
        int seconds = 0;
        int ms = 0;

        // -1 is shown as the format's maximum: 59:59:99 with hundredths, or 23:59:59 otherwise.
        if (time != -1)
        {
            if (_AccToMilliSecond)
            {
                //time in seconds
                minutes = (int)Mathf.Clamp(time / 60, 0, 59);
                // For example, 125.5 gives 2, 5 and 50. Minutes clamp at 59 while seconds still
                // wrap, so 4000 shows 59 and 40.
                seconds = (int)(time % 60);
                ms = (int)((time - Mathf.Floor(time)) * 100);
            }
            else
            {//time in minutes
                // Here the three fields hold hours, minutes and seconds. For example, 3725 gives
                // 1, then 62.08 - 60 truncated to 2, then 5, and hours clamp at 23.
                minutes = (int)Mathf.Clamp(time / 3600, 0, 23);
                seconds = (int)(time / 60 - minutes * 60);
                ms = (int)(time % 60);
            }
        }
        else
        {
            if (_AccToMilliSecond)
            {
                minutes = 59;
                seconds = 59;
                ms = 99;
            }
            else
            {
                minutes = 23;
                seconds = 59;
                ms = 59;
            }
        }

        _minuteNum.SetCurValue(minutes);
        _secondNum.SetCurValue(seconds);
        _millisecondNum.SetCurValue(ms);
    }

    public virtual void SetTime(int minute, int second, int millisecond)
    {
        _minuteNum.SetCurValue(minute);
        _secondNum.SetCurValue(second);
        _millisecondNum.SetCurValue(millisecond);
    }

    public virtual void CopyFrom(UiTimeCount other)
    {
        // Copies only the rect and prefab, then lays the parts out again. _AccToMilliSecond and
        // the current time are not copied.
        SetRect(other.GetRect());
        _TimePrefab = other._TimePrefab;

        InitTimePos();
    }

    public override void Init()
    {
        InitTimePos();
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;

        GUI.BeginGroup(GetRect());

        _minuteNum.Render(renderState);
        _secondNum.Render(renderState);
        _millisecondNum.Render(renderState);
        _minuteSplit.Render(renderState);
        _secondSplit.Render(renderState);

        GUI.EndGroup();
    }

    protected virtual void InitTimePos()
    {
        if (!_TimePrefab)
            return;

        // Each number field is two digits wide plus one gap. For example, digit width 10 and space
        // 2 give w = 22.
        int w = (_TimePrefab.GetNumberWidth() << 1) + _TimePrefab.GetNumberSpace();
        int h = _TimePrefab.GetNumberHeight();
        int splitWidth = _TimePrefab.GetSplitWidth();
        int splitHeight = _TimePrefab.GetSplitHeight();
        int splitLeftSpace = _TimePrefab.GetSplitLeftSpace();
        int splitRightSpace = _TimePrefab.GetSplitRightSpace();
        int splitOffsety = _TimePrefab.GetSplitOffsetY();

        if (_minuteNum == null)
            _minuteNum = new UiNumber();

        _minuteNum._NumberPrefab = _TimePrefab;
        _minuteNum._padSetting._needPad = true;
        _minuteNum._padSetting._maxDigitCount = 2;
        _minuteNum.SetRect(0, 0, w, h);

        //second number config
        if (_secondNum == null)
            _secondNum = new UiNumber();

        _secondNum._NumberPrefab = _TimePrefab;
        _secondNum._padSetting._needPad = true;
        _secondNum._padSetting._maxDigitCount = 2;
        // Starts after the minutes, the split and both split margins. With w 22, split width 4 and
        // margins 1 and 1, that is x 28.
        _secondNum.SetRect(w + splitWidth + splitLeftSpace + splitRightSpace, 0, w, h);

        //millisecond number config 		
        if (_millisecondNum == null)
            _millisecondNum = new UiNumber();

        _millisecondNum._NumberPrefab = _TimePrefab;
        _millisecondNum._padSetting._needPad = true;
        _millisecondNum._padSetting._maxDigitCount = 2;
        // Sits at twice that stride: 2 × (22 + 4 + 1 + 1) = 56.
        _millisecondNum.SetRect((w << 1) + (splitWidth << 1) + (splitLeftSpace << 1) + (splitRightSpace << 1), 0, w, h);

        //minute,second split box
        if (_minuteSplit == null)
            _minuteSplit = new UiBox();

        _minuteSplit._texture = _TimePrefab.GetSplitTexture();
        // Each split sits one left margin past the end of the field before it. With the numbers
        // above, the first is at x 23 and the second at 44 + 4 + 2 + 1 = 51, which is 28 + 22 + 1.
        _minuteSplit.SetRect(w + splitLeftSpace, splitOffsety, splitWidth, splitHeight);

        if (_secondSplit == null)
            _secondSplit = new UiBox();

        _secondSplit._texture = _TimePrefab.GetSplitTexture();
        _secondSplit.SetRect((w << 1) + splitWidth + (splitLeftSpace << 1) + splitRightSpace, splitOffsety, splitWidth, splitHeight);
    }
}

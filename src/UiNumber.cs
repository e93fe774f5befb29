/*
 * Draws a non-negative integer as digit images cut from one strip texture supplied by
 * UiNumberPrefab. Draw splits the value into decimal digits, optionally reserves leading slots up
 * to a digit count or centres the digits as UiNumberPadSetting says, and DrawNumberAt blits each
 * digit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Padding and placement options read by UiNumber.Draw.
/// </summary>
[System.Serializable]
public class UiNumberPadSetting
{
    /// <summary>
    /// With _needPad on, values with fewer than _maxDigitCount digits get leading slots.
    /// </summary>
    public bool _needPad = false;
    public int _maxDigitCount = 0;

    /// <summary>
    /// With this off, pad slots are left blank but still take their width.
    /// </summary>
    public bool _showPad = true;

    /// <summary>
    /// Centring replaces the start offset, which discards the advance made by any pad slots.
    /// </summary>
    public bool _centerDraw = false;

    public UiNumberPadSetting()
    {
    }

    public UiNumberPadSetting( UiNumberPadSetting other )
    {
        _needPad = other._needPad;
        _maxDigitCount = other._maxDigitCount;
        _showPad = other._showPad;
        _centerDraw = other._centerDraw;
    }
};

[System.Serializable]
public class UiDdddd : UiControl
{

    public UiDdddd()
    {
    }

    public virtual void UiNumber( UiNumber other )
    {
    }
}

[System.Serializable]
public class UiNumber : UiControl
{
    public UiNumberPrefab _NumberPrefab = null;

    public UiNumberPadSetting _padSetting = new UiNumberPadSetting();

    public int _curValue = 0;

    public UiNumber()
        : base()
    {
        SetPenetrateMouse(true);
    }

    public UiNumber(UiNumber other)
        : base(other)
    {
        _NumberPrefab = other._NumberPrefab;
        
        // The copy gets its own pad settings object.
        _padSetting = new UiNumberPadSetting( other._padSetting );

        _curValue = other._curValue;
    }

    public virtual void SetCurValue(int val)
    {
        _curValue = val;
    }

    public virtual int GetCurValue() { return _curValue; }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;

        if (!_NumberPrefab)
            return;

        // Negative values draw nothing.
        if (_curValue < 0)
            return;

        List<int> drawNumbers = new List<int>();
        // Zero is added as its own digit, since the loop below yields none for it.
        if (_curValue == 0)
        {
            drawNumbers.Add(_curValue);
        }
        else
        {    
            int res = _curValue;
            int mod = 0;
            // Collects digits lowest first: 305 gives [5, 0, 3].
            while (res > 0)
            {
                mod = res % 10;
                drawNumbers.Add(mod);

                res = res / 10;
            }
        }

        int offsetXAccum = 0;
        int w = _NumberPrefab.GetNumberWidth();
        GUI.BeginGroup(GetRect());
        // draw pad
        if (_padSetting._needPad == true && drawNumbers.Count < _padSetting._maxDigitCount)
        {
            // With _maxDigitCount 5 and three digits there are two slots, each drawn as digit 0
            // when _showPad is on, each advancing by width plus spacing.
            int needPadCount = _padSetting._maxDigitCount - drawNumbers.Count;
            for (int i = 0; i < needPadCount; ++i)
            {
                if( _padSetting._showPad == true )
                    DrawNumberAt(offsetXAccum, 0);

                offsetXAccum += (w + _NumberPrefab.GetNumberSpace());
            }
        }
        
        if (drawNumbers.Count > 0)
        {
            if (_padSetting._centerDraw)
            {
                // Width 100, digits 10 wide, spacing 2 and three digits give (100 - (30 + 4)) / 2
                // = 33.
                offsetXAccum = (int)((GetWidth() - ( drawNumbers.Count * w
                + (drawNumbers.Count-1) * _NumberPrefab.GetNumberSpace())) / 2);
            }

            // Walks the list backwards so the highest digit is drawn first, at the left.
            for (int index = drawNumbers.Count - 1; index >= 0; --index)
            {
                DrawNumberAt(offsetXAccum, drawNumbers[index]);

                offsetXAccum += (w + _NumberPrefab.GetNumberSpace());
            }
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// The texture is a horizontal strip of equal-width digit cells, and digit n's cell starts at n
    /// * width, so digit 7 with 10-pixel cells starts at x = 70. Values outside 0..9 draw nothing.
    /// </summary>
    void DrawNumberAt(int posx, int num)
    {
        if (num > 9 || num < 0)
            return;

        if (_NumberPrefab)
        {
            Texture2D numberImage = _NumberPrefab.GetNumberTexture();
            int w = _NumberPrefab.GetNumberWidth();
            int h = _NumberPrefab.GetNumberHeight();
            int numpos = num * w;

            UiRender.DrawTexture(new Rect(posx, 0, w, h), numberImage, new Rect(numpos, 0, w, h));
        }
    }
}

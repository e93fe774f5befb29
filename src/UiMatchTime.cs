/*
 * Draws a fixed layout of six digit cells and two separators as one texture built in memory. On
 * each repaint UpdateTexture creates that texture once, sized from UiTimePrefab's metrics but no
 * larger than the control, clears it to transparent, and DrawSplit blends the separator image into
 * it; Draw then paints the texture at its own size inside the control's rect. Nothing is drawn
 * until the prefab supplies both the number and separator textures.
 */
using UnityEngine;
[System.Serializable]
public class UiMatchTime : UiControl
{
    public UiTimePrefab _TimePrefab = null;
    public float _Time;

    Texture2D _DrawTexture = null;

    [System.Serializable]
    public struct NumberBit
    {
        /// <summary>
        /// Sets all six fields to the same value; _NumberBit starts with every one of them at -1.
        /// </summary>
        public NumberBit( int num )
        {
            num1H = num;
            num1L = num;
            num2H = num;
            num2L = num;
            num3H = num;
            num3L = num;
        }

        public int num1H;
        public int num1L;
        public int num2H;
        public int num2L;
        public int num3H;
        public int num3L;
    }

    NumberBit _NumberBit = new NumberBit(-1);

    public override void Init()
    {
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;

        UpdateTexture();
        if (_DrawTexture)
        {
            GUI.BeginGroup(GetRect());
            GUI.DrawTexture(new Rect(0, 0, _DrawTexture.width, _DrawTexture.height), _DrawTexture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(_DrawTexture));
            GUI.EndGroup();
        }
    }

    void UpdateTexture()
    {
        // The prefab and both of its textures are required; without any of them no texture is
        // built.
        if (!_TimePrefab)
            return;

        Texture2D tex = _TimePrefab.GetNumberTexture();
        if (!tex)
            return;

        Texture2D splitTex = _TimePrefab.GetSplitTexture();
        if (!splitTex)
            return;

        Rect rt = GetRect();
        if (!_DrawTexture)
        {
            // Room for six digits, three digit spaces and two separators: digits 20 wide, spaces 4
            // and separators 8 give 120 + 12 + 16 = 148 pixels, cut to the rect width if that is
            // smaller.
            int needWidth = _TimePrefab.GetNumberWidth() * 6 + _TimePrefab.GetNumberSpace() * 3
                + _TimePrefab.GetSplitWidth() * 2;
            int width = (int)Mathf.Min(rt.width, needWidth);

            int needHeight = _TimePrefab.GetNumberHeight();
            int height = (int)Mathf.Min(rt.height, needHeight);

            // A zero-sized rect creates no texture, so the next repaint tries again.
            if (width == 0 || height == 0)
                return;

            _DrawTexture = new Texture2D(width, height,TextureFormat.ARGB32,false);
            _DrawTexture.wrapMode = TextureWrapMode.Clamp;
            // Every pixel starts as Color.clear, so only blended images show.
            for (int x = 0; x < width; ++x)
            {
                for (int y = 0; y < height; ++y)
                {
                    _DrawTexture.SetPixel(x, y, Color.clear);
                }
            }
        }

        DrawSplit();
    }
    void DrawSplit()
    {
        if( !_DrawTexture )
            return;

        // first
        int offsetx = _TimePrefab.GetNumberWidth()*2 + _TimePrefab.GetNumberSpace() + _TimePrefab.GetSplitLeftSpace();
        // The first separator follows two digits, one digit space and the prefab's left margin:
        // digits 20, space 4 and margin 3 give 2 * 20 + 4 + 3 = 47.
        int offsety = _TimePrefab.GetSplitOffsetY();

        Texture2D splitImage = _TimePrefab.GetSplitTexture();
        // Blends the whole separator image at that position.
        UiRender.AlphaBlend(_DrawTexture,
            offsetx, offsety,
            splitImage,
            0,0,
            splitImage.width, splitImage.height);

        // second
        offsetx += splitImage.width + _TimePrefab.GetSplitRightSpace() + offsetx;

        UiRender.AlphaBlend(_DrawTexture,
            offsetx, offsety,
            splitImage,
            0,0,
            splitImage.width,splitImage.height );
    }
}

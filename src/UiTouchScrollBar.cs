/*
 * Draws a scroll bar thumb from a single texture that can be stretched along one axis. With no
 * stretch rect, the whole image is stretched to the requested length. With a stretch rect, the
 * texture is split into a head, a stretchable middle band and a tail. The head and tail keep their
 * pixel size and the middle band fills the remaining length. Drawing happens only during Repaint,
 * inside a pushed render state that carries the alpha. The returned rect is computed for every
 * event type.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTouchScrollBar
{
    protected Type _Type;
    public Texture2D _ThumbImage;
    /// <summary>
    /// Only y and height are used for a vertical bar, and only x and width for a horizontal one.
    /// </summary>
    public UiRect _StretchRect;

    public UiTouchScrollBar(Type type)
    {
        // The Vertical value is always replaced by the type argument on the next lines.
        this._Type = Type.Vertical;
        this._StretchRect = new UiRect();
        this._Type = type;
    }

    public virtual int GetWidth()
    {
        if (this._Type == Type.Vertical)
        {
            return (!this._ThumbImage
                ? 0
                : this._ThumbImage.width);
        }
        if (this._Type == Type.Horizontal)
        {
            // For a horizontal bar the width given is only the fixed head and tail, without the
            // stretchable band. GetHeight does the same for a vertical bar.
            return (this._ThumbImage.width - this._StretchRect.width);
        }
        return 0;
    }
    public virtual int GetHeight()
    {
        if (this._Type == Type.Horizontal)
        {
            return (!this._ThumbImage
                ? 0
                : this._ThumbImage.height);
        }
        if (this._Type == Type.Vertical)
        {
            return (this._ThumbImage.height - this._StretchRect.height);
        }
        return 0;
    }
    public virtual Rect Draw(int posX, int posY, int length)
    {
        return this.Draw(posX, posY, length, 1f);
    }
    public virtual Rect Draw(int posX, int posY, int length, float alpha)
    {
        if (!this._ThumbImage)
        {
            return new Rect((float)0, (float)0, (float)0, (float)0);
        }
        Rect rect = new Rect((float)0, (float)0, (float)0, (float)0);
        // The state push here and the pop at the end are both tied to Repaint, so they always come
        // in pairs.
        if (Event.current.type == EventType.Repaint)
        {
            UiRender.PushState();
            UiRender.SetStateAlpha(alpha);
        }
        if (this._Type == Type.Vertical)
        {
            if (this._StretchRect.height <= 0)
            {
                if (length > 0)
                {
                    rect = new Rect((float)posX, (float)posY, (float)this._ThumbImage.width, (float)length);
                    if (Event.current.type == EventType.Repaint)
                    {
                        GUI.DrawTexture(rect, this._ThumbImage, ScaleMode.StretchToFill);
                    }
                }
            }
            else
            {
                int headSize = this._StretchRect.y;
                int tailSize = this._ThumbImage.height - (this._StretchRect.y + this._StretchRect.height);
                // Example: thumb 32 pixels tall, stretch y 8 and height 16 give a head of 8 and a
                // tail of 8. A length of 100 then leaves a middle of 84, which the texture rows 8
                // to 24 fill.
                int middleSize = (length - headSize) - tailSize;
                if (middleSize < 0)
                {
                    // When length is shorter than head plus tail, the middle is dropped and the
                    // bar keeps its fixed size. In the example above that size is 16.
                    middleSize = 0;
                }
                if (Event.current.type == EventType.Repaint)
                {
                    if (headSize > 0)
                    {
                        UiRender.DrawTexture(new Rect((float)posX, (float)posY, (float)this._ThumbImage.width, (float)headSize), this._ThumbImage,
                            new Rect((float)0, (float)0, (float)this._ThumbImage.width, (float)headSize));
                    }
                    if (middleSize > 0)
                    {
                        UiRender.DrawTexture(new Rect((float)posX, (float)(posY + headSize), (float)this._ThumbImage.width, (float)middleSize),
                            this._ThumbImage,
                            new Rect((float)0, (float)this._StretchRect.y, (float)this._ThumbImage.width, (float)this._StretchRect.height));
                    }
                    if (tailSize > 0)
                    {
                        UiRender.DrawTexture(new Rect((float)posX, (float)(posY + headSize + middleSize), (float)this._ThumbImage.width, (float)tailSize),
                            this._ThumbImage,
                            new Rect((float)0, (float)(this._StretchRect.y + this._StretchRect.height), (float)this._ThumbImage.width, (float)tailSize));
                    }
                }
                // The height returned is the size actually drawn, which can be larger than length
                // when the middle was clamped.
                rect = new Rect((float)posX, (float)posY, (float)this._ThumbImage.width, (float)((headSize + middleSize) + tailSize));
            }
        }
        else if (this._StretchRect.width <= 0)
        {
            if (length > 0)
            {
                rect = new Rect((float)posX, (float)posY, (float)length, (float)this._ThumbImage.height);
                if (Event.current.type == EventType.Repaint)
                {
                    GUI.DrawTexture(rect, this._ThumbImage, ScaleMode.StretchToFill);
                }
            }
        }
        else
        {
            int headSize = this._StretchRect.x;
            int tailSize = this._ThumbImage.width - (this._StretchRect.x + this._StretchRect.width);
            // This is the horizontal version of the vertical split, using x and width in place of
            // y and height.
            int middleSize = (length - headSize) - tailSize;
            if (middleSize < 0)
            {
                middleSize = 0;
            }
            if (Event.current.type == EventType.Repaint)
            {
                if (headSize > 0)
                {
                    UiRender.DrawTexture(new Rect((float)posX, (float)posY, (float)headSize, (float)this._ThumbImage.height), this._ThumbImage,
                        new Rect((float)0, (float)0, (float)headSize, (float)this._ThumbImage.height));
                }
                if (middleSize > 0)
                {
                    UiRender.DrawTexture(new Rect((float)(posX + headSize), (float)posY, (float)middleSize, (float)this._ThumbImage.height),
                        this._ThumbImage,
                        new Rect((float)this._StretchRect.x, (float)0, (float)this._StretchRect.width, (float)this._ThumbImage.height));
                }
                if (tailSize > 0)
                {
                    UiRender.DrawTexture(new Rect((float)(posX + headSize + middleSize), (float)posY, (float)tailSize, (float)this._ThumbImage.height),
                        this._ThumbImage,
                        new Rect((float)(this._StretchRect.x + this._StretchRect.width), (float)0, (float)tailSize, (float)this._ThumbImage.height));
                }
            }
            // The width returned likewise includes the head and tail even when length was smaller.
            rect = new Rect((float)posX, (float)posY, (float)((headSize + middleSize) + tailSize), (float)this._ThumbImage.height);
        }
        if (Event.current.type == EventType.Repaint)
        {
            UiRender.PopState();
        }
        return rect;
    }

    [Serializable]
    public enum Type
    {
        Vertical,
        Horizontal
    }
}

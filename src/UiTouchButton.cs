/*
 * Implements a touch button with separate textures for normal, pressed and disabled states. Each
 * Tick reads Unity touches, or none while the UI manager is modal. It tracks a single finger by id
 * and hit-tests that finger against the button's rect and an optional alpha mask. It moves the
 * state between Normal and Pressed and reports down and up events through the control's message
 * target. Draw picks the texture for the current state. When mPressScaleAnim is set, the pivot
 * scale eases toward 0.8 while pressed and back to 1 otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTouchButton : UiControl
{
    public Texture2D _NormalTexture;
    public Texture2D _PressedTexture;
    public Texture2D _DisableTexture;
    public bool _AutoFitSize;
    public Texture2D _AlphaHitTest;
    public bool _useShowRect;
    public Rect _showRect;
    private EState _CurState;
    /// <summary>
    /// This is -1 when no finger is tracked. IsTouching and ResetTouch use that value to decide if
    /// a press is in progress.
    /// </summary>
    private int _LastFingerId;
    public bool mPressScaleAnim;
    private Vector2 mPressScale;
    private float mTest;
    private bool dm;

    public UiTouchButton()
    {
        if (!this.dm)
        {
            this.mPressScale = new Vector2(0.8f, 0.8f);
            this.mTest = 13f;
            this.dm = true;
        }
        this._NormalTexture = null;
        this._PressedTexture = null;
        this._DisableTexture = null;
        this._AutoFitSize = true;
        this._AlphaHitTest = null;
        this._CurState = EState.Normal;
        this._LastFingerId = -1;
    }

    public UiTouchButton(UiTouchButton other) : base(other)
    {
        if (!this.dm)
        {
            this.mPressScale = new Vector2(0.8f, 0.8f);
            this.mTest = 13f;
            this.dm = true;
        }
        this._NormalTexture = other._NormalTexture;
        this._PressedTexture = other._PressedTexture;
        this._DisableTexture = other._DisableTexture;
        this._AutoFitSize = other._AutoFitSize;
        this._AlphaHitTest = other._AlphaHitTest;
        this.mPressScaleAnim = other.mPressScaleAnim;
        this._CurState = other._CurState;
        // Touch tracking is not copied, so a cloned button starts out untouched even if its state
        // was copied as Pressed.
        this._LastFingerId = -1;
    }
    public virtual void SetTextureNormal(Texture2D tex)
    {
        this._NormalTexture = tex;
    }
    public virtual Texture2D GetTextureNormal()
    {
        return this._NormalTexture;
    }
    public virtual void SetTexturePressed(Texture2D tex)
    {
        this._PressedTexture = tex;
    }
    public virtual Texture2D GetTexturePressed()
    {
        return this._PressedTexture;
    }
    public virtual void SetTextureDisable(Texture2D tex)
    {
        this._DisableTexture = tex;
    }
    public virtual Texture2D GetTextureDisable()
    {
        return this._DisableTexture;
    }
    public virtual void SetAutoSize(bool auto)
    {
        this._AutoFitSize = auto;
    }
    public virtual bool IsTouching()
    {
        return this._LastFingerId != -1;
    }
    public override bool PointOnThis(Vector2 point)
    {
        // The point goes through the control's position transform first, so the rect test and the
        // mask lookup use the same space as GetGlobalRect.
        point = base.GetPosTransform().GetVector2(point);
        Rect rect = base.GetGlobalRect();
        if (!rect.Contains(point))
        {
            return false;
        }
        if (this._AlphaHitTest)
        {
            int x = (int)(point.x - rect.x);
            int y = (int)(point.y - rect.y);
            // Texture rows count up from the bottom while GUI y counts down, so y is flipped.
            // Example: mask height 64, rect at (100,50) and point (110,60) give x 10 and y 10, so
            // row 54 is sampled. A pixel with zero alpha counts as a miss.
            if (this._AlphaHitTest.GetPixel(x, this._AlphaHitTest.height - y).a == 0f)
            {
                return false;
            }
        }
        return true;
    }

    public override void Init()
    {
        if (!this._AutoFitSize)
        {
            return;
        }
        if (!this._NormalTexture)
        {
            return;
        }
        // Only runs when auto-fit is on and a normal texture exists. The control then takes that
        // texture's pixel size.
        base.SetWidth((float)this._NormalTexture.width);
        base.SetHeight((float)this._NormalTexture.height);
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
        Rect rect = base.GetRect();
        // Auto-fit also overrides the drawn size every frame, so later SetWidth or SetHeight calls
        // do not change what is drawn.
        if (this._AutoFitSize && this._NormalTexture)
        {
            rect.width = (float)this._NormalTexture.width;
            rect.height = (float)this._NormalTexture.height;
        }
        Texture2D curStateTexture = this.GetCurStateTexture();
        if ((Event.current.type != EventType.Repaint) || !curStateTexture)
        {
            // A missing texture for the current state, such as no disabled texture, means nothing
            // is drawn.
            return;
        }
        if (!this._useShowRect)
        {
            GUI.DrawTexture(rect, curStateTexture, ScaleMode.StretchToFill, true);
        }
        else
        {
            GUI.DrawTexture(this._showRect, curStateTexture, ScaleMode.StretchToFill, true);
        }
    }
    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
        // While a modal page is up, zero touches are used, so any press in progress is released
        // with an up event.
        int touchCount = !Singleton<UiManager>.Instance().IsModaling() ? Input.touchCount : 0;
        if (touchCount == 0)
        {
            this.ResetTouch();
        }
        else
        {
            for (int i = 0; i < touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 point = UiManager.ScreenToGUIPoint(touch.position);
                bool onThis = this.PointOnThis(point);
                // The tracked id is saved before any finger is adopted. A -1 here marks a fresh
                // press and triggers exactly one down event.
                int lastFingerId = this._LastFingerId;
                // A finger over the button takes tracking even from another finger that already
                // holds it. Touches later in the array therefore win.
                if (onThis && (this._LastFingerId == -1 || this._LastFingerId != touch.fingerId))
                {
                    this._LastFingerId = touch.fingerId;
                }
                if (this._LastFingerId != touch.fingerId)
                {
                    continue;
                }
                // The tracked finger moving off the button releases it just as lifting does.
                // ResetTouch sends the up event.
                if (!onThis || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    this.ResetTouch();
                }
                else
                {
                    if (lastFingerId == -1)
                    {
                        this.NotifyOnTouchDown();
                    }
                    this.TouchOnMe();
                }
            }
        }
        if (this.mPressScaleAnim)
        {
            if (EState.Pressed == this._CurState)
            {
                // The blend factor is deltaTime times mTest. At 60 fps that is about 0.22 of the
                // remaining gap per frame, so the scale settles within a few tenths of a second.
                this._PivotRotateAndScale._Scale = Vector2.Lerp(this._PivotRotateAndScale._Scale, this.mPressScale, deltaTime * this.mTest);
            }
            else
            {
                this._PivotRotateAndScale._Scale = Vector2.Lerp(this._PivotRotateAndScale._Scale, Vector2.one, deltaTime * this.mTest);
            }
        }
    }

    protected virtual void NotifyOnTouchDown()
    {
        // Exceptions from the handler are logged and swallowed so touch handling in Tick carries
        // on.
        try
        {
            base.GetMsg().OnTouchCtrlDown(this);
        }
        catch (Exception exception)
        {
            Debug.LogError(exception);
        }
    }
    protected virtual void NotifyOnTouchUp()
    {
        try
        {
            base.GetMsg().OnTouchCtrlUp(this);
        }
        catch (Exception exception)
        {
            Debug.LogError(exception);
        }
    }
    protected virtual Texture2D GetCurStateTexture()
    {
        // The disabled texture wins over any touch state.
        if (!base.IsEnable())
        {
            return this._DisableTexture;
        }
        switch (this._CurState)
        {
            case EState.Normal:
                return this._NormalTexture;

            case EState.Pressed:
                return this._PressedTexture;

            default:
                return this._NormalTexture;
        }
    }
    private void ResetTouch()
    {
        // An up event is sent only if a finger was tracked, so repeated resets with no touches
        // stay silent.
        if (this._LastFingerId != -1)
        {
            this.NotifyOnTouchUp();
        }
        this._CurState = EState.Normal;
        this._LastFingerId = -1;
    }
    private void TouchOnMe()
    {
        if (this._CurState != EState.Normal)
        {
            return;
        }
        this._CurState = EState.Pressed;
    }

    [Serializable]
    public enum EState
    {
        Normal,
        Pressed,
        Disable
    }
}

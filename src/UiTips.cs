/*
 * Shows a tooltip page that follows the mouse and fades in. BeforeOnShow sets the page alpha to
 * zero and rewinds the nested FadeShow timer. FadeShow's Tick then raises its current value toward
 * 1 over _UseTime seconds. AutoMoveTo places the page beside the cursor and flips it to the
 * cursor's other side when it would run past the screen edge.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTips : UiPage
{
    [NonSerialized]
    private const int MOUSE_WIDTH = 15;
    [NonSerialized]
    private const int MOUSE_HEIGHT = 15;
    private UiTips.FadeShow _FadeShow;

    public UiTips()
    {
        this._FadeShow = new UiTips.FadeShow();
    }
    protected override void BeforeOnShow()
    {
        this.SetAlpha(0f);
        // Rewinding here makes each show start the fade from zero rather than from where the last
        // one stopped.
        this._FadeShow.Reset();
    }
    private void AutoMoveTo()
    {
        Vector2 mousePosition = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
        // The page sits 15 units right of and below the cursor if it fits. Otherwise it sits to
        // the left or above, with its edge at the cursor. Example: screen width 800, cursor x 700,
        // page width 120 gives 835, which is past 800, so X becomes 580.
        if (mousePosition.x + (float)15 + this.GetWidth() <= (float)Screen.width)
        {
            this.SetX((int)(mousePosition.x + (float)15));
        }
        else
        {
            this.SetX((int)(mousePosition.x - this.GetWidth()));
        }
        if (mousePosition.y + (float)15 + this.GetHeight() <= (float)Screen.height)
        {
            this.SetY((int)(mousePosition.y + (float)15));
        }
        else
        {
            this.SetY((int)(mousePosition.y - this.GetHeight()));
        }
    }

    [Serializable]
    public class FadeShow
    {
        public float _UseTime;
        private float _ProcessVal;
        private float _CurVal;

        public FadeShow()
        {
            this._UseTime = 0.2f;
            this._ProcessVal = (float)0;
            this._CurVal = (float)0;
        }
        public virtual void Reset()
        {
            this._ProcessVal = (float)0;
            this._CurVal = (float)0;
        }
        public virtual float GetCurValue()
        {
            return this._CurVal;
        }
        public virtual bool IsFinish()
        {
            return !(this._ProcessVal < 1f);
        }
        public virtual void Tick(float deltaTime)
        {
            if (!this.IsFinish())
            {
                // With the default 0.2 s, a 0.05 s frame adds 0.25, so four frames finish the
                // fade.
                this._ProcessVal += deltaTime / this._UseTime;
                this._CurVal = MathExf.EaseLinear((float)0, 1f, this._ProcessVal);
            }
        }
    }
}

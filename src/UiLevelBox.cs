/*
 * Draws a texture tinted by a color that fades between two set colors. ChangeSelect picks the
 * target color, Tick moves the current tint toward it over mChangeTime seconds, and Draw applies
 * the tint through GUI.color. Whether the texture is drawn with alpha blending is worked out on
 * each draw from the forced setting or from the texture itself. With _AutoSize on, SetTexture and
 * Init resize the control to the texture.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UiLevelBox : UiControl
{
	public Texture2D _texture = null;
	public bool _AutoSize = false;
	public TexDrawType _drawType = TexDrawType.Normal;
	public ForceAlphaBlend _alphablendSetting = new ForceAlphaBlend();

	/// <summary>
	/// Cached blend decision, refreshed by UpdateAlphaBlendState.
	/// </summary>
	private bool _alphablendState = false;

	public Color mColor1 = new Color();
	public Color mColor2 = new Color();
	public float mChangeTime = 0.5f;
	/// <summary>
	/// Tint used by Draw; it moves toward mTargetColor while mPlay is set.
	/// </summary>
	private Color mColorPass = new Color();
	private Color mTargetColor = new Color();
	private float mTimePass = 0;
	private bool mPlay = false;

	public UiLevelBox()
		: base()
	{
		SetPenetrateMouse(true);
		SetCaptureMouse(false);
	}

	public UiLevelBox(UiLevelBox other)
		: base(other)
	{
		_texture = other._texture;
		_AutoSize = other._AutoSize;
		this._Alpha = other._Alpha;
		_drawType = other._drawType;
		_alphablendSetting = new ForceAlphaBlend(other._alphablendSetting);

		mColor1 = other.mColor1;
		mColor2 = other.mColor2;
		mChangeTime = other.mChangeTime;
		// A copy starts settled on mColor2, the unselected color, with no fade running.
		mColorPass = mColor2;
		mTargetColor = mColor2;

		_alphablendState = other._alphablendState;
	}

	public virtual void SetTexture(Texture2D tex)
	{
		_texture = tex;
		if (_texture && _AutoSize)
		{
			this.SetWidth(_texture.width);
			this.SetHeight(_texture.height);
		}
	}

	public virtual float GetAlpha()
	{
		return this._Alpha;
	}
	public override void SetAlpha(float alpha)
	{
		_Alpha = alpha;
	}
	public virtual Texture2D GetTexture()
	{
		return _texture;
	}
	public virtual bool GetAlphablendState()
	{
		UpdateAlphaBlendState();
		return _alphablendState;
	}
	public virtual TexDrawType GetDrawType() { return _drawType; }

	public override void Init()
	{
		if (_AutoSize && _texture)
		{
			this.SetWidth(_texture.width);
			this.SetHeight(_texture.height);
		}
	}

	/// <summary>
	/// Restarts the fade from the current tint; if the target already equals that tint, no fade
	/// runs.
	/// </summary>
	public virtual void ChangeSelect(bool select)
	{
		mPlay = true;
		mTimePass = 0;
		mTargetColor = (select) ? mColor1 : mColor2;
		if (mTargetColor == mColorPass)
			mPlay = false;
	}

	public override void Tick(float deltaTime)
	{
		if (IsVisible() && mPlay)
		{
			mTimePass += deltaTime;
			// Lerps from the already-moved color, so each frame covers a growing share of what
			// remains: with mChangeTime 0.5 and 0.1-second frames the factors are 0.2, 0.4, 0.6,
			// 0.8, then 1.0 at 0.5 seconds.
			mColorPass = Color.Lerp(mColorPass, mTargetColor, mTimePass / mChangeTime);
			if (mTimePass >= mChangeTime)
			{
				// The final snap makes the tint land exactly on the target.
				mColorPass = mTargetColor;
				mPlay = false;
			}
		}
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (Event.current.type != EventType.Repaint)
			return;

		if (!_texture)
			return;

		UpdateAlphaBlendState();

		Rect rt = GetRect();
		Color saveColor = GUI.color;
		GUI.color = mColorPass;

		// In Normal mode the texture keeps its own size: it fills rt only when the sizes match,
		// otherwise it is drawn unscaled at the rect's top-left and clipped to rt. Other draw
		// types stretch it over rt.
		if (_drawType == TexDrawType.Normal)
		{
			if (rt.width == _texture.width && rt.height == _texture.height)
			{
				GUI.DrawTexture(rt, _texture, ScaleMode.StretchToFill, _alphablendState);
			}
			else
			{
				GUI.BeginGroup(rt);
				GUI.DrawTexture(new Rect(0, 0, _texture.width, _texture.height), _texture, ScaleMode.StretchToFill, _alphablendState);
				GUI.EndGroup();
			}
		}
		else
			GUI.DrawTexture(rt, _texture, ScaleMode.StretchToFill, _alphablendState);
		// Restores the caller's GUI.color so the tint does not leak into later controls.
		GUI.color = saveColor;
	}

	/// <summary>
	/// A forced setting wins; otherwise blending follows whether GuiCtrl.HasAlpha reports alpha in
	/// the texture.
	/// </summary>
	private void UpdateAlphaBlendState()
	{
		if (_alphablendSetting._isForce)
		{
			_alphablendState = _alphablendSetting._alphablend;
		}
		else if (GuiCtrl.HasAlpha(_texture))
		{
			_alphablendState = true;
		}
		else
		{
			_alphablendState = false;
		}
	}
}

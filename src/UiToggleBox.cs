/*
 * A button whose normal texture blinks on a timer and which draws an extra box over itself that
 * changes texture while pressed. Tick swaps the normal texture every mTimeInterval. Draw picks the
 * face from focus, hover, press and enable state, handles left-click capture through the UiManager
 * singleton, paints on Repaint events and then renders mBox inside the button's rect.
 */
using System;
using UnityEngine;

[Serializable]
public class UiToggleBox : UiButton
{
	public int mTexSubCount;
	public float mTimeInterval;
	public Color mColor;
	public Texture2D mNormalTexture1;
	public Texture2D mNormalTexture2;
	public Texture2D mBoxTexuter1;
	public Texture2D mBoxTexture2;

	public UiBox mBox;

	private float mTimePass;
	private int mCurrentIndex;
	private float mTexInterval;

	public override void Init()
	{
		base.Init();
		mCurrentIndex = 0;
		mTexInterval = 1.0f / mTexSubCount;
	}

	public override void Tick(float deltaTime)
	{
		base.Tick(deltaTime);
		mTimePass += deltaTime;
		// mTimePass restarts at zero, so any overshoot is dropped. With mTexSubCount 3, steps one
		// and two show mNormalTexture2, and step three shows mNormalTexture1 and wraps the index,
		// so texture 1 appears once every three intervals.
		if (mTimePass >= mTimeInterval)
		{
			mTimePass = 0;
			mCurrentIndex++;
			if (mCurrentIndex >= mTexSubCount)
			{
				SetTextureNormal(mNormalTexture1);
				mCurrentIndex = 0;
			}
			else
			{
				SetTextureNormal(mNormalTexture2);
			}
		}
	}

	protected override void Draw(UiRenderState renderState)
	{
		// Events of any other type, such as layout or key events, are skipped entirely.
		if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown &&
			Event.current.type != EventType.MouseUp && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.Ignore)
		{
			return;
		}

		Rect rect = GetRect();
		if (_AutoFitSize)
		{
			if (mNormalTexture)
			{
				rect.width = mNormalTexture.width;
				rect.height = mNormalTexture.height;
			}
		}

		Texture2D tex = mNormalTexture;

		if (renderState.IsFocus())
		{
			if (mHoverTexture)
				tex = mHoverTexture;
		}

		if (IsEnable())
		{
			if (!renderState.mRenderBackModal)
			{
				// The box goes back to its first texture on each handled event. It only switches
				// to the second texture on a repaint with the left button held and a pressed
				// texture set.
				mBox.SetTexture(mBoxTexuter1);

				Vector2 mouse = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition() + _ScrollOffset);
				if (PointOnThis(mouse))
				{
					// Capturing on press means the later release raises the up and click
					// notifications only if this control still holds the capture.
					if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
					{
						Singleton<UiManager>.Instance().SetCaptureCtrl(this);
						Event.current.Use();
						Singleton<UiManager>.Instance().SetCtrlFocus(null);
						NotifyOnLeftButtonDown();
					}
					if (Event.current.type == EventType.Repaint)
					{
						if (Input.GetMouseButton(0))
						{
							if (mPressedTexture)
							{
								tex = mPressedTexture;
								mBox.SetTexture(mBoxTexture2);
							}
						}
						else
						{
							if (_State == EState.Hover && mHoverTexture)
								tex = mHoverTexture;
						}
					}
					if (Event.current.type == EventType.MouseUp && Event.current.button == 0 && Singleton<UiManager>.Instance().GetCaptureCtrl() == this)
					{
						Singleton<UiManager>.Instance().ReleaseCaptureCtrl();
						NotifyOnLeftButtonUp();
						NotifyOnLeftButtonClick();
						Event.current.Use();
					}
				}
			}
		}
		else
		{
			tex = mDisableTexture;
		}
		if (Event.current.type == EventType.Repaint)
		{
			if (tex)
			{
				if (mNineSlicing.mUseNineSlicing)
				{
					if (_useShowRect)
						UiDraw.DrawNineSlicingTexture(_showRect, tex, mNineSlicing);
					else
						UiDraw.DrawNineSlicingTexture(rect, tex, mNineSlicing);
				}
				else
				{
					if (_useShowRect)
						UnityEngine.GUI.DrawTexture(_showRect, tex, ScaleMode.StretchToFill, true, 0);
					else
						UnityEngine.GUI.DrawTexture(rect, tex, ScaleMode.StretchToFill, true, 0);
				}
			}
		}

		GUI.BeginGroup(GetRect());
		mBox.Render(renderState);
		GUI.EndGroup();
	}
}

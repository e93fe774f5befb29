using System;
using UnityEngine;

/// <summary>
/// The state passed down the render calls of one page: the OnGUI event, whether the control being
/// drawn has the input focus, and whether the page lies behind a modal dialog (drawn, no input).
/// </summary>
[Serializable]
public class UiRenderState
{
	public UiGuiState mGuiState;
	public bool mFocus;
	public bool mRenderBackModal;

	public UiRenderState(UiGuiState guiState)
	{
		mGuiState = guiState;
		mFocus = false;
		mRenderBackModal = false;
	}

	public virtual bool IsFocus()
	{
		return mFocus;
	}

	/// <summary>
	/// The event being handled now: a control may have used the event since the pass began.
	/// </summary>
	public virtual EventType GetCurEvent()
	{
		if (Event.current != null)
		{
			return Event.current.type;
		}
		return mGuiState != null ? mGuiState.mCurEvent : EventType.Layout;
	}
}

using System;
using UnityEngine;

/// <summary>
/// What the UI manager knows of the current OnGUI pass, handed to every page it draws.
/// </summary>
[Serializable]
public class UiGuiState
{
	public EventType mCurEvent;
	public Vector2 mMousePosition;

	public virtual void Setup(Event evt)
	{
		mCurEvent = evt != null ? evt.type : EventType.Layout;
		mMousePosition = evt != null ? evt.mousePosition : Vector2.zero;
	}
}

using System;

/// <summary>
/// Event numbers that controls pass to their page's handlers as the type argument.
/// </summary>
[Serializable]
public class UiEventDef
{
	// A plain left click: the type UiButton hands OnButtonClick.
	public const int BUTTON_EVENTFLAG_CLICK = 0;
}

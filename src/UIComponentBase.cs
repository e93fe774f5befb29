using System;
using UnityEngine;

/// <summary>
/// Base of the UI settings components (fonts): the hooks a component fills in to set itself up,
/// load its resources, tell whether it is usable, and let go before it is destroyed.
/// </summary>
[Serializable]
public class UIComponentBase
{
	protected virtual bool OnValid()
	{
		return false;
	}

	protected virtual void OnBeforeDestroy()
	{
	}

	protected virtual void OnInit()
	{
	}

	protected virtual void OnInitRes()
	{
	}
}

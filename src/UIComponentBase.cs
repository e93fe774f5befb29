using System;
using UnityEngine;

// SKELETON: declarations only, so that the build reaches the method bodies; the members are
// written for real from their callers.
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

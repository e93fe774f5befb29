using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the 3D actions given to transforms, one entry per target; each frame every unpaused action
/// steps, and a finished action is stopped and dropped.
/// </summary>
[Serializable]
public class ActionManager3D : Singleton<ActionManager3D>
{
	protected List<ActionElem3D> mElems = new List<ActionElem3D>();

	public virtual void Initialize()
	{
		mElems.Clear();
	}

	public virtual void AddAction3D(Action3D action, Transform target, bool paused)
	{
		if (action == null || !target) return;
		ActionElem3D elem = mElems.Find(e => e.mTarget == target);
		if (elem == null)
		{
			elem = ActionElem3D.Create();
			elem.mTarget = target;
			mElems.Add(elem);
		}
		elem.mIsPause = paused;
		elem.mActions.Add(action);
		action.StartWithTarget(target);
	}

	public virtual void RemoveAction3DByTarget(Transform target)
	{
		ActionElem3D elem = mElems.Find(e => e.mTarget == target);
		if (elem == null) return;
		foreach (Action3D action in elem.mActions) action.Stop();
		mElems.Remove(elem);
	}

	public virtual void Update(float deltaTime)
	{
		foreach (ActionElem3D elem in mElems.ToArray())
		{
			// A destroyed target drops its actions without stepping them.
			if (!elem.mTarget)
			{
				mElems.Remove(elem);
				continue;
			}
			if (elem.mIsPause) continue;
			foreach (Action3D action in elem.mActions.ToArray())
			{
				elem.mCurAction = action;
				action.Step(deltaTime);
				if (action.IsDone())
				{
					action.Stop();
					elem.mActions.Remove(action);
				}
			}
			elem.mCurAction = null;
			if (elem.mActions.Count == 0) mElems.Remove(elem);
		}
	}
}

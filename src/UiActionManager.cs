using System;
using System.Collections.Generic;

/// <summary>
/// Runs the Ui* actions that controls start with RunUiAction: steps them every frame (also while
/// the game is paused, on real time) and drops each one when it is done.
/// </summary>
[Serializable]
public class UiActionManager
{
	[Serializable]
	protected class ActionEntry
	{
		public UiAction mAction;
		public UiControl mTarget;
		public bool mPaused;
		public bool mRemoved;
	}

	[NonSerialized]
	private static UiActionManager mInstance = null;

	protected List<ActionEntry> mActionList = new List<ActionEntry>();

	public static UiActionManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new UiActionManager();
		}
		return mInstance;
	}

	public virtual void Initialize()
	{
		mActionList.Clear();
	}

	/// <summary>
	/// Starts the action on the target at once; a paused action waits until it is resumed.
	/// </summary>
	public virtual void AddUiAction(UiAction action, UiControl target, bool paused)
	{
		if (action == null || target == null)
		{
			return;
		}
		ActionEntry entry = new ActionEntry();
		entry.mAction = action;
		entry.mTarget = target;
		entry.mPaused = paused;
		mActionList.Add(entry);
		action.StartWithTarget(target);
	}

	public virtual void RemoveUiActionByTarget(UiControl target)
	{
		for (int i = mActionList.Count - 1; i >= 0; i--)
		{
			ActionEntry entry = mActionList[i];
			if (entry.mTarget == target)
			{
				entry.mRemoved = true;
				mActionList.RemoveAt(i);
				entry.mAction.Stop();
			}
		}
	}

	public virtual void Update(float deltaTime)
	{
		Tick(deltaTime);
	}

	/// <summary>
	/// Runs while the game is paused, with real time, so UI animations keep going.
	/// </summary>
	public virtual void UpdatePause(float deltaTime)
	{
		Tick(deltaTime);
	}

	/// <summary>
	/// Steps a snapshot of the list: an action's callback may start or stop actions meanwhile.
	/// </summary>
	protected virtual void Tick(float deltaTime)
	{
		ActionEntry[] entries = mActionList.ToArray();
		for (int i = 0; i < entries.Length; i++)
		{
			ActionEntry entry = entries[i];
			if (entry.mRemoved || entry.mPaused)
			{
				continue;
			}
			entry.mAction.Step(deltaTime);
			if (!entry.mRemoved && entry.mAction.IsDone())
			{
				entry.mRemoved = true;
				mActionList.Remove(entry);
				entry.mAction.Stop();
			}
		}
	}
}

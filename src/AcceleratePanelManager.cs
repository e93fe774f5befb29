using System;

/// <summary>
/// Keeps whether the speedometer of the race page is shown and updated.
/// </summary>
[Serializable]
public class AcceleratePanelManager : Singleton<AcceleratePanelManager>
{
	private bool mActivity = true;

	public virtual void SetActivity(bool active)
	{
		mActivity = active;
	}

	public virtual bool IsActivity()
	{
		return mActivity;
	}
}

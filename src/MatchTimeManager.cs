/// <summary>
/// Singleton flag for whether match time is active, starting true. SetActivity stores the flag and
/// shows or hides the match time on the in-race page when that page exists.
/// </summary>
[System.Serializable]
public class MatchTimeManager : Singleton<MatchTimeManager>
{
	private bool mActivity;
	
	public MatchTimeManager()
	{
		mActivity = true;
	}
	
	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		UpdateUI();
	}
	
	public virtual bool IsActivity()
	{
		return mActivity;
	}
	
	public virtual void UpdateUI()
	{
		UipInRace uipInRace = UiManager.Instance().GetUiPage("UipInRace") as UipInRace;
		if(uipInRace)
			uipInRace.ShowMatchTime(mActivity);
	}
}

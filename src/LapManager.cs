/*
 * Singleton whose on/off flag, true at construction, is passed to the lap display of the UipInRace
 * page each time SetActivity runs.
 */
using System;
using UnityEngine;

[Serializable]
public  class LapManager : Singleton<LapManager> {
	bool mActivity;
	
	public		LapManager () :base() {
			mActivity = true;
		}
	
	public virtual void SetActivity (bool active ) {
		mActivity = active;
		UpdateUI();
	}
	
	
	public virtual bool  IsActivity () {
		return mActivity;
	}
	
	public virtual void  UpdateUI () {
			// If the page is missing or not a UipInRace, the cast yields null and nothing is
			// shown.
			UipInRace i = UiManager.Instance().GetUiPage("UipInRace") as UipInRace;
		
			if(i)
				i.ShowLap(mActivity);
		}
}

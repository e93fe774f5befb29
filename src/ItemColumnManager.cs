/*
 * Singleton holding an on/off flag that is true at construction; SetActivity stores the flag and
 * calls UpdateUI, which is virtual and empty here.
 */
using System;
using UnityEngine;

[Serializable]
public  class ItemColumnManager : Singleton<ItemColumnManager> {
	bool mActivity;
	
	public		ItemColumnManager () :base() {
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
	}

}

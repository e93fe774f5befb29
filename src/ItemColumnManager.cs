using System;
using UnityEngine;

[Serializable]
public  class ItemColumnManager : Singleton<ItemColumnManager> {
	bool mActivity;
	
	public		ItemColumnManager () :base() {
			mActivity = true;
		}
	
	public override void SetActivity (bool active ) {
		mActivity = active;
		UpdateUI();
	}
	
	
	public override bool  IsActivity () {
		return mActivity;
	}
	
	
	public override void  UpdateUI () {
	}

}

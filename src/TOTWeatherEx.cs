/*
 * Turns the WeatherManager entry named by mTag on or off, depending on whether a watched craft, or
 * the main camera, is inside any of this tag's trigger sections. Trigger enter and exit keep
 * mStayInSections current and set mNeedToRefresh. InternalUpdate then applies the change once and
 * clears the flag. CheckSectionChange rebuilds the list from the camera position instead, and it
 * runs on resume and on each suspended update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TOTWeatherEx : TOTrigger {
	protected List<GameObject> mStayInSections;
	
	protected bool mNeedToRefresh;
	
	protected bool mOperatePositive;
	
	public TOTWeatherEx() {
		mStayInSections = new List<GameObject>();
	}
	
	protected override void InternalTerminate() {
		mStayInSections.Clear();
	}
	
	protected override void InternalResume() {
		CheckSectionChange();
		mNeedToRefresh = true;
	}
	/// <summary>
	/// Only colliders whose parent has a CraftBehaviour of a player with IsBeingWatched true are
	/// counted. Entering the same section twice adds it twice.
	/// </summary>
	public override void OnTriggerEnter(GameObject obj, GameObject other) {
		if (other.transform.parent == null) {
			return;
		}
		CraftBehaviour craftBehaviour = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if (craftBehaviour == null) {
			return;
		}
		Player player = craftBehaviour.GetCraft().GetPlayer();
		if (player == null || !player.IsBeingWatched()) {
			return;
		}
		mStayInSections.Add(obj);
		mNeedToRefresh = true;
	}
	
	public override void OnTriggerExit(GameObject obj, GameObject other) {
		if (other.transform.parent == null) {
			return;
		}
		CraftBehaviour craftBehaviour = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if (craftBehaviour == null) {
			return;
		}
		Player player = craftBehaviour.GetCraft().GetPlayer();
		if (player == null || !player.IsBeingWatched()) {
			return;
		}
		// Every entry equal to obj is removed, going back to front so that the earlier indices
		// stay valid.
		List<int> list = new List<int>();
		for (int i = 0; i < mStayInSections.Count; i++) {
			if (mStayInSections[i] == obj) {
				list.Add(i);
			}
		}
		for (int num = list.Count - 1; num >= 0; num--) {
			mStayInSections.RemoveAt(list[num]);
		}
		mNeedToRefresh = true;
	}
	
	protected override void InternalUpdate(float deltaTime) {
		if (!mNeedToRefresh) {
			return;
		}
		// When mOperatePositive is true the weather runs only while inside a section. When it is
		// false the weather runs only while outside all of them.
		if (mStayInSections.Count == 0) {
			if (mOperatePositive) {
				Singleton<WeatherManager>.Instance().Suspend(mTag);
			}
			else {
				Singleton<WeatherManager>.Instance().Resume(mTag);
			}
		}
		else if (mOperatePositive) {
			Singleton<WeatherManager>.Instance().Resume(mTag);
		}
		else {
			Singleton<WeatherManager>.Instance().Suspend(mTag);
		}
		mNeedToRefresh = false;
	}
	
	protected override void InternalSuspendUpdate(float deltaTime) {
		CheckSectionChange();
		InternalUpdate(deltaTime);
	}
	
	protected virtual void CheckSectionChange() {
		if (Camera.main == null) {
			return;
		}
		// With no main camera the list is left as it is. A section counts when the first Collider
		// found on it or its children has bounds that contain the camera.
		mStayInSections.Clear();
		foreach (GameObject mObject in mObjects) {
			Collider componentInChildren = mObject.GetComponentInChildren<Collider>();
			if (componentInChildren != null && componentInChildren.bounds.Contains(Camera.main.transform.position)) {
				mStayInSections.Add(mObject);
			}
		}
		mNeedToRefresh = true;
	}
}

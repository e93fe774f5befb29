/*
 * A singleton registry of tag objects that builds them, drives their per-frame Update and tears
 * them down. Initialize registers a fixed set of sixteen and initializes them only after all have
 * been added, while AddTagObject initializes one at once. The observer camera hooks suspend and
 * resume three specific types.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

[System.Serializable]
public class TagObjectManager : Singleton<TagObjectManager> {
	protected List<TagObject> mObjects;

	public TagObjectManager() {
		mObjects = new List<TagObject>();
	}
	
	/// <summary>
	/// Calling this again without Terminate adds a second copy of every object.
	/// </summary>
	public virtual void Initialize() {
		TagObject tagObject = null;
		tagObject = new TODAAlpha1();
		mObjects.Add(tagObject);
		tagObject = new TOTAccelerate1();
		mObjects.Add(tagObject);
		tagObject = new TOTReset1();
		mObjects.Add(tagObject);
		tagObject = new TOTSectionVision();
		mObjects.Add(tagObject);
		tagObject = new TOTWeaSnow();
		mObjects.Add(tagObject);
		tagObject = new TOTWeaLeaf();
		mObjects.Add(tagObject);
		tagObject = new TOTWeaFire();
		mObjects.Add(tagObject);
		tagObject = new TOTWeaFlower();
		mObjects.Add(tagObject);
		tagObject = new TOCSlowDown1();
		mObjects.Add(tagObject);
		tagObject = new TOTForce1();
		mObjects.Add(tagObject);
		tagObject = new TOTMoney();
		mObjects.Add(tagObject);
		tagObject = new TOTChest();
		mObjects.Add(tagObject);
		tagObject = new TOTFragment();
		mObjects.Add(tagObject);
		tagObject = new TOTHinder();
		mObjects.Add(tagObject);
		tagObject = new TOTForce2();
		mObjects.Add(tagObject);
		tagObject = new TOTForceInside1();
		mObjects.Add(tagObject);
		foreach (TagObject mObject in mObjects) {
			mObject.Initialize();
		}
	}
	
	public virtual bool AddTagObject(TagObject obj) {
		if (obj != null) {
			mObjects.Add(obj);
			obj.Initialize();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A linear search by GetTagName: the first match registered wins, and null means there is no
	/// match.
	/// </summary>
	public virtual TagObject GetTagObject(string name) {
		foreach (TagObject tagObject in mObjects) {
			if (tagObject.GetTagName() == name) {
				return tagObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Terminates each object before clearing the list, so Initialize can rebuild it afterwards.
	/// </summary>
	public virtual void Terminate() {
		foreach (TagObject mObject in mObjects) {
			mObject.Terminate();
		}
		mObjects.Clear();
	}
	
	public virtual void Update(float deltaTime) {
		foreach (TagObject mObject in mObjects) {
			mObject.Update(deltaTime);
		}
	}
	
	public virtual void OnShiftCameraToOBMode() {
		foreach (TagObject tagObject in mObjects) {
			Type type = tagObject.GetType();
			// Types are compared exactly, so subclasses are not suspended, and neither are the
			// leaf, fire and flower weather types.
			if (type == typeof(TODAAlpha1) || type == typeof(TOTSectionVision) || type == typeof(TOTWeaSnow)) {
				tagObject.Suspend();
			}
		}
	}
	
	public virtual void OnShiftCameraFromOBMode() {
		foreach (TagObject tagObject in mObjects) {
			Type type = tagObject.GetType();
			if (type == typeof(TODAAlpha1) || type == typeof(TOTSectionVision) || type == typeof(TOTWeaSnow)) {
				tagObject.Resume();
			}
		}
	}
}

/*
 * Puts each tagged object on the RealPhsObj layer and binds a TagObjectBehaviour to it, reusing
 * one already attached, so that Unity collision and trigger messages reach this tag object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TOCollider : TagObject {
	public TOCollider() {
	}
	
	protected override void InternalInitialize() {
		foreach (GameObject mObject in mObjects) {
			mObject.layer = LayerMask.NameToLayer("RealPhsObj");
			TagObjectBehaviour tagObjectBehaviour = null;
			tagObjectBehaviour = mObject.GetComponent<TagObjectBehaviour>();
			if (tagObjectBehaviour == null) {
				tagObjectBehaviour = mObject.AddComponent<TagObjectBehaviour>();
			}
			tagObjectBehaviour.Initialize(this);
		}
	}
}

/*
 * A Unity component that forwards its GameObject's collision and trigger messages to the TagObject
 * bound by Initialize. It passes its own GameObject first and the other one second. Until a
 * TagObject is bound, every message is dropped.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class TagObjectBehaviour : MonoBehaviour {
	private TagObject mTO;
	
	public TagObjectBehaviour() {
	}
	
	public virtual void Initialize(TagObject obj) {
		mTO = obj;
	}
	
	public virtual TagObject GetTO() {
		return mTO;
	}
	public virtual void OnCollisionEnter(Collision collision) {
		if (mTO == null) {
			return;
		}
		// Collisions with another RealPhsObj object are ignored. TOCollider puts its own objects
		// on that layer, so tagged objects do not fire on each other. Trigger messages have no
		// such filter.
		if (collision.collider.gameObject.layer == LayerMask.NameToLayer("RealPhsObj")) {
			return;
		}
		mTO.OnCollisionEnter(collision, gameObject, collision.gameObject);
	}
	
	public virtual void OnCollisionStay(Collision collision) {
		if (mTO == null) {
			return;
		}
		if (collision.collider.gameObject.layer == LayerMask.NameToLayer("RealPhsObj")) {
			return;
		}
		mTO.OnCollisionStay(collision, gameObject, collision.gameObject);
	}
	
	public virtual void OnCollisionExit(Collision collision) {
		if (mTO == null) {
			return;
		}
		if (collision.collider.gameObject.layer == LayerMask.NameToLayer("RealPhsObj")) {
			return;
		}
		mTO.OnCollisionExit(collision, gameObject, collision.gameObject);
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (mTO == null) {
			return;
		}
		mTO.OnTriggerEnter(gameObject, other.gameObject);
	}
	
	public virtual void OnTriggerStay(Collider other) {
		if (mTO == null) {
			return;
		}
		mTO.OnTriggerStay(gameObject, other.gameObject);
	}
	
	public virtual void OnTriggerExit(Collider other) {
		if (mTO == null) {
			return;
		}
		mTO.OnTriggerExit(gameObject, other.gameObject);
	}
	
	public virtual void Main() {
	}
}

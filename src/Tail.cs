/*
 * A base trail with no-op hooks. IsDead reports false, so a plain Tail never counts as dead.
 * TailMark overrides all six of its methods.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Tail {
	public Tail() {
	}
	
	public virtual void UpdateMesh(float deltaTime) {
	}
	
	public virtual void EnableSpawn() {
	}
	
	public virtual void DisableSpawn() {
	}
	
	public virtual bool IsDead() {
		return false;
	}
	
	public virtual void SetSpeedControl(CraftBase craft) {
	}
	
	public virtual void Terminate() {
	}
}

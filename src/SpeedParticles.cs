/*
 * Turns this GameObject's particle emitter around its local Y axis to follow the craft's drift
 * side. Init must first be given a craft; until then, or if no ParticleEmitter is found, Update
 * does nothing.
 */
using System;
using CarPhy;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class SpeedParticles : MonoBehaviour {
	public ParticleEmitter mParticleEmitter;
	
	private CraftBase mCraftBase;
	
	public SpeedParticles() {
	}
	
	public virtual void Init(CraftBase craftBase) {
		mParticleEmitter = transform.gameObject.GetComponent<ParticleEmitter>();
		if (!mParticleEmitter) {
			DebugLog.Warning("Missing ParticleEmitter");
		}
		else {
			mCraftBase = craftBase;
		}
	}
	
	public virtual void Update() {
		if (mCraftBase == null || !mParticleEmitter) {
			return;
		}
		AIBase carAi = mCraftBase.GetCarAi();
		if (carAi == null) {
			return;
		}
		// The yaw is -28 degrees per unit of LastDriftSide, so 1 gives -28 and -0.5 gives 14.
		float num = -carAi.LastDriftSide * 28f;
		Vector3 localEulerAngles = mParticleEmitter.transform.localEulerAngles;
		localEulerAngles.y = num;
		mParticleEmitter.transform.localEulerAngles = localEulerAngles;
	}
}

/*
 * A skid trail that loads a GameObject by name through ObjectLoader and tracks an anchor
 * transform. While alive, UpdateMesh adds a skidmark at the anchor on each call, with an intensity
 * taken from the craft's drift state, and keeps the SmokeRoot child at the anchor. EnableSpawn and
 * DisableSpawn switch the marks, the particle emitters and the Trigger child on and off together.
 * SetSpeedControl must supply the craft before any marks are drawn.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class TailMark : Tail {
	private GameObject mObject;
	
	private Transform mAnchor;
	
	private bool mIsDead;
	
	private CraftBase mCraft;
	
	private int mLastSkid;
	
	private string mLastTerrainName;
	
	private bool mInitialized;
	
	public TailMark(string name, Transform anchor) {
		if (!mInitialized) {
			mLastSkid = -1;
			mLastTerrainName = string.Empty;
			mInitialized = true;
		}
		mObject = ObjectLoader.LoadGameObject(name);
		mAnchor = anchor;
	}
	
	/// <summary>
	/// With a null craftBase nothing is loaded. Otherwise every SpeedParticles under the loaded
	/// object is given the craft.
	/// </summary>
	public TailMark(string name, Transform anchor, CraftBase craftBase) {
		if (!mInitialized) {
			mLastSkid = -1;
			mLastTerrainName = string.Empty;
			mInitialized = true;
		}
		if (craftBase == null) {
			return;
		}
		mObject = ObjectLoader.LoadGameObject(name);
		mAnchor = anchor;
		InitParticles(craftBase);
	}
	
	public override void UpdateMesh(float deltaTime) {
		if (mIsDead) {
			return;
		}
		UpdateSkidmark();
		Transform smokeRoot = mObject.transform.Find("SmokeRoot");
		if (smokeRoot) {
			// The anchor's world rotation and position are copied into SmokeRoot's local
			// transform.
			smokeRoot.gameObject.transform.localRotation = mAnchor.rotation;
			smokeRoot.gameObject.transform.localPosition = mAnchor.position;
		}
	}
	
	public override void EnableSpawn() {
		mIsDead = false;
		mLastTerrainName = string.Empty;
		StartSkidMark();
		EnableParticle();
	}
	
	public override void DisableSpawn() {
		mIsDead = true;
		StopSkidMark();
		DiableParticle();
	}
	
	/// <summary>
	/// Returns true only when a previous name exists and differs from the new one: "grass" then
	/// "sand" gives true, but an empty old name gives false. This means the first update after
	/// EnableSpawn keeps the current mark index.
	/// </summary>
	protected virtual bool IsNewTerrain(string oldName, string newName) {
		bool result = !string.IsNullOrEmpty(oldName);
		if (result) {
			result = !oldName.Equals(newName);
		}
		return result;
	}
	
	protected virtual void UpdateSkidmark() {
		if (mCraft == null) {
			return;
		}
		if (IsNewTerrain(mLastTerrainName, mCraft.GetCarAi().CURRENT_GROUND_NAME)) {
			StartSkidMark();
		}
		// Intensity is 0.3, plus a tenth of the absolute drift side while drifting, so DriftSide
		// -2 gives 0.5. Mathf.Lerp(0, 1, t) clamps the value, so DriftSide 8 (1.1) yields 1.
		float intensity = 0f;
		if (mCraft != null) {
			intensity = 0.3f;
			if (mCraft.GetCarAi().CURRENT_CAR_STATE == CarPhy.ECAR_STATE.DRIFT) {
				intensity += Mathf.Abs(mCraft.GetCarAi().DriftSide) * 0.1f;
			}
		}
		Skidmarks skidmarks = mObject.GetComponentInChildren<Skidmarks>();
		if (skidmarks) {
			// The returned index is passed back on the next call. After StartSkidMark it is -1.
			mLastSkid = skidmarks.AddSkidMark(mAnchor.position, mAnchor.up, Mathf.Lerp(0f, 1f, intensity), mLastSkid);
		}
		mLastTerrainName = string.Copy(mCraft.GetCarAi().CURRENT_GROUND_NAME);
	}
	
	protected virtual void StartSkidMark() {
		mLastSkid = -1;
	}
	
	protected virtual void StopSkidMark() {
		Skidmarks skidmarks = mObject.GetComponentInChildren<Skidmarks>();
		if (skidmarks) {
			skidmarks.NotifyStop();
		}
	}
	
	private void InitParticles(CraftBase craftBase) {
		SpeedParticles[] speedParticles = mObject.GetComponentsInChildren<SpeedParticles>();
		if (speedParticles == null) {
			DebugLog.Warning("Missing Particles");
			return;
		}
		for (int i = 0; i < speedParticles.Length; i++) {
			speedParticles[i].Init(craftBase);
		}
	}
	
	private void EnableParticle() {
		ParticleEmitter[] emitters = mObject.GetComponentsInChildren<ParticleEmitter>();
		if (emitters != null) {
			foreach (ParticleEmitter emitter in emitters) {
				emitter.emit = true;
			}
		}
		Transform trigger = mObject.transform.Find("Trigger");
		if (trigger) {
			trigger.gameObject.SetActiveRecursively(true);
		}
	}
	
	private void DiableParticle() {
		ParticleEmitter[] emitters = mObject.GetComponentsInChildren<ParticleEmitter>();
		if (emitters != null) {
			foreach (ParticleEmitter emitter in emitters) {
				emitter.emit = false;
			}
		}
		Transform trigger = mObject.transform.Find("Trigger");
		if (trigger) {
			trigger.gameObject.SetActiveRecursively(false);
		}
	}
	
	public override bool IsDead() {
		return mIsDead;
	}
	
	public override void SetSpeedControl(CraftBase craft) {
		mCraft = craft;
	}
	
	public override void Terminate() {
		UnityEngine.Object.Destroy(mObject);
		mObject = null;
	}
}

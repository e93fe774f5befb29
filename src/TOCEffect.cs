/*
 * Handles a craft hitting one of this tag's objects. On the host it may start a co-effect aimed at
 * that player, and then on every side it pushes the hit object with CollideMe. CheckRepeatable
 * skips the effect when repeats are off and EffectManager already reports this template's kind for
 * that player.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class TOCEffect : TOCollider {
	protected int mColliderEffectTemplateID;
	
	protected bool mIsRepeatable;
	
	public TOCEffect() {
	}
	
	protected virtual bool CheckRepeatable(uint other) {
		if (mIsRepeatable) {
			return true;
		}
		if (Singleton<EffectManager>.Instance().IsCoEffectKindExist(mColliderEffectTemplateID, other)) {
			return false;
		}
		return true;
	}
	public override void OnCollisionEnter(Collision collision, GameObject obj, GameObject other) {
		CraftBehaviour craftBehaviour = other.gameObject.GetComponent<CraftBehaviour>();
		if (!craftBehaviour) {
			return;
		}
		Player player = craftBehaviour.GetCraft().GetPlayer();
		if (player != null) {
			if (player.IsHost() && CheckRepeatable((uint)player.GetPlayerId())) {
				CoEffectDesc coEffectDesc = new CoEffectDesc();
				coEffectDesc.mTemplateID = mColliderEffectTemplateID;
				coEffectDesc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)player.GetPlayerId());
				Singleton<EffectManager>.Instance().CreateCoEffect(coEffectDesc);
			}
			CollideMe(collision, obj, other, player);
		}
	}
	
	protected virtual void CollideMe(Collision collision, GameObject obj, GameObject other, Player player) {
		if (obj == null || player == null) {
			return;
		}
		ContactPoint[] contacts = collision.contacts;
		if (contacts.Length <= 0) {
			return;
		}
		Rigidbody rigidbody = obj.GetComponent<Rigidbody>();
		if (rigidbody == null) {
			return;
		}
		// The impulse points from the craft to the hit object, and its size is the player's
		// velocity projected on that line: direction (1,0,0) and velocity (3,4,0) give (3,0,0). A
		// negative projection pulls the object toward the craft.
		Vector3 vector = obj.transform.position - other.transform.position;
		vector = vector.normalized;
		Vector3 val = vector * Vector3.Dot(player.GetVelocity(), vector);
		rigidbody.AddForce(val, ForceMode.Impulse);
	}
}

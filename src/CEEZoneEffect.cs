/*
 * Shows a loaded effect object for a local player and switches it on or off each update by speed
 * and pick height. Activate attaches the object according to EffectAttachType. Type 1 parents it
 * under the actor and restores its loaded local transform. Type 2 moves it to the pick position
 * and rotation on each update and can scale particle emission with speed. mIsActivated gates
 * InternalUpdate between Activate and Deactivate, and Deactivate destroys the object and deletes
 * any sound handle.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CEEZoneEffect : CoEffectElement
{
	protected bool mIsActivated = false;
	protected bool mOnlyForHost;
	protected int mEffectAttachType = 0;//效果绑定类型
	protected float mTerrainHeightLimit = 0;//地图高度限制
	protected float mSpeedLimit = 0;//速度限制
	protected bool mControlParticle;//微粒是否可控制
	protected float mParticleFloor;//微粒最小发生频率值
	protected float mParticleCeiling;//微粒最大发生频率值
	protected float mSpeedFloor;//速度最小值
	protected float mSpeedCeiling;//速度最大值

	protected string mEffectName = null;//效果名
	protected string mSoundName = null;//音效名
	protected Color mTerrainColor = Color.black;//地图颜色
	protected GameObject mZoneEffect = null;//区域效果
	protected Sound mSoundPlayer = null;

	protected float mZonePickHeight = 0;//地图高度
	protected Vector3 mZonePickPos = Vector3.zero;//地图采集点位置
	protected Vector3 mZonePickRotForward = Vector3.forward;//地图采集的前向量（正常）
	protected Vector3 mZonePickRotUp = Vector3.up;//地图采集的上（z）向量
	protected Vector3 mZonePickRotRight = Vector3.right;//地图采集的右（x）向量
	protected Color[] mZonePickColor = new Color[3];//区域挑选颜色

	protected Vector3 mZoneEffectLocalPos = Vector3.zero;
	protected Quaternion mZoneEffectLocalRot = Quaternion.identity;
	protected Vector3 mZoneEffectLocalScl = Vector3.zero;

	protected float mPrePlay;		// prebaked time for effect

	public CEEZoneEffect(CoEffect owner)
		: base(owner)
	{
		mEffectAttachType = 0;
		mTerrainColor = Color.black;//初始化地图颜色
		mZonePickPos = Vector3.zero;
		mZonePickRotForward = Vector3.forward;
		mZonePickRotUp = Vector3.up;
		mZonePickRotRight = Vector3.right;
		mZonePickColor = new Color[3];
		mZoneEffectLocalPos = Vector3.zero;
		mZoneEffectLocalRot = Quaternion.identity;
		mZoneEffectLocalScl = Vector3.zero;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		//初始化
		this.mOnlyForHost = cfg.GetFloat("OnlyForHost") != 0;//是否只有主玩家使用
		mEffectAttachType = (int)cfg.GetFloat("EffectAttachType");//效果绑定类型
		mTerrainHeightLimit = cfg.GetFloat("TerrainHeightLimit");//获取地图高度
		mSpeedLimit = cfg.GetFloat("SpeedLimit");//获取速度值
		mEffectName = cfg.GetString("EffectName");//获取需要播放的效果名
		mSoundName = cfg.GetString("SoundName");//获取音效名
		this.mControlParticle = cfg.GetFloat("ControlParticle") != 0;
		mParticleFloor = cfg.GetFloat("ParticleFloor");
		mParticleCeiling = cfg.GetFloat("ParticleCeiling");
		mSpeedFloor = cfg.GetFloat("SpeedFloor");
		mSpeedCeiling = cfg.GetFloat("SpeedCeiling");

		mPrePlay = cfg.GetFloat("PrePlay");
		return true;
	}

	protected virtual void ExtractQua(Vector3 vel, Vector3 up)
	{//计算出区域选择点的某种抽象的向量
		// A zero velocity, or one parallel to up, gives a zero cross product and no usable forward
		// direction, so the previous basis is kept.
		if (Vector3.Cross(vel.normalized, up) == Vector3.zero) return;
		// Removing the component along up projects the velocity onto the surface plane. For
		// example, a velocity of (3,4,0) with an up of (0,1,0) gives (3,0,0), which normalizes to
		// (1,0,0).
		mZonePickRotForward = vel - up * Vector3.Dot(vel, up);//计算结果为速度-（的作用力）道路向量
		mZonePickRotForward.Normalize();//正向量
		mZonePickRotUp = up;//道路的法向量
		// Right and then forward are rebuilt from cross products, so forward, right and up end up
		// mutually perpendicular.
		mZonePickRotRight = Vector3.Cross(mZonePickRotUp, mZonePickRotForward);//求Vector3的叉积
		mZonePickRotForward = Vector3.Cross(mZonePickRotRight, mZonePickRotUp);
	}

	protected virtual void ExtractColor(RaycastHit hit)
	{
	}

	protected virtual bool CheckSpeed()
	{
		bool returnResult;
		// With ControlParticle on, the speed check always passes; speed instead drives the
		// emission rate in AttachTerrain.
		if (mControlParticle)
		{//控制微粒时
			returnResult = true;
		}
		else
		{//速度比速度限制值大
			CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);//获取效果行动者
			if (effectActor == null)
			{
				returnResult = false;
			}
			else
			{
				Player player = effectActor.GetPlayer();//获取玩家
				if (player != null && (!mOnlyForHost || player.IsBeingWatched()))
				{//若玩家存在且满足观看条件
					// A speed equal to the limit passes. With a SpeedLimit of 30, a shown speed of
					// 30 returns true and 29.9 returns false.
					returnResult = player.GetCurShowSpeed() < mSpeedLimit ? false : true;//结果为玩家速度是否大于速度限制
				}
				else
				{
					returnResult = false;
				}
			}
		}
		return returnResult;
	}

	protected virtual bool CheckHeight()
	{//若地图高度小于地图高度限制值
		// A height equal to the limit passes. With a limit of 2, a pick height of 2 returns true
		// and 2.1 returns false.
		return !(mZonePickHeight > mTerrainHeightLimit);
	}

	public override void InternalUpdate(float deltaTime)
	{
		if (!mIsActivated) return;

		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);//根据效果行动者的ID获取CoEffectActor
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null || player.IsRemote()) return;
		if (mOnlyForHost && !player.IsBeingWatched()) return;

		// Only terrain-attached effects are repositioned each frame; a type-1 effect moves with
		// its parent.
		if (mZoneEffect != null && mEffectAttachType == 2)
			AttachTerrain(deltaTime, false);

		if (CheckSpeed() && CheckHeight())
		{
			if (mZoneEffect != null)
				mZoneEffect.SetActiveRecursively(true);
		}
		else
		{
			if (mZoneEffect != null)
				mZoneEffect.SetActiveRecursively(false);
		}
	}

	private void AttachTerrain(float deltaTime, bool first)
	{
		mZoneEffect.transform.position = mZonePickPos;

		Quaternion curRotation = mZoneEffect.transform.rotation;

		Quaternion dstRotation = Quaternion.LookRotation(mZonePickRotForward, mZonePickRotUp);

		float interval = Mathf.Abs(Quaternion.Angle(curRotation, dstRotation));
		float speed = 360.0f;
		// The rotation is eased with a fraction of 360 * deltaTime / (angle + 1), clamped to 1. At
		// a deltaTime of 0.02 and a 71-degree gap, this gives 7.2 / 72 = 0.1 of the way. The +1
		// keeps the divisor nonzero when the rotations are already aligned, and the first call
		// snaps fully.
		float lerpPct = first == false ? Mathf.Clamp(speed * deltaTime / (interval + 1), 0, 1.0f) : 1.0f;

		mZoneEffect.transform.rotation = Quaternion.Lerp(curRotation, dstRotation, lerpPct);

		if (!mControlParticle) return;//如果不控制微粒
		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null) return;
		if (mOnlyForHost && !player.IsBeingWatched()) return;

		// Speed maps linearly from the speed range onto the particle range. For example, with a
		// speed floor of 10, a ceiling of 50, particle limits of 0 and 100, and a shown speed of
		// 30, the fraction is 0.5 and the emission is 50.
		float sortableOutput = Mathf.Clamp((player.GetCurShowSpeed() - mSpeedFloor) / (mSpeedCeiling - mSpeedFloor), 0, 1.0f);
		float pct = Mathf.Lerp(mParticleFloor, mParticleCeiling, sortableOutput);
		ParticleEmitter[] emiters = mZoneEffect.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
		//首先获取组件，然后根据是否为空，循环将计算后的数值赋给个数组的最大发射率和最小发射率
		if (emiters != null)
		{
			int idx = 0;
			ParticleEmitter[] vArray = emiters;
			int vArrayLength = vArray.Length;
			while (idx < vArrayLength)
			{
				vArray[idx].minEmission = pct;
				vArray[idx].maxEmission = pct;
				// On the first placement, each emitter is pre-simulated for mPrePlay seconds, so
				// its particles start already in progress instead of from empty.
				if (first) vArray[idx].Simulate(mPrePlay);//Simulate按预播放时间模拟粒子
				idx++;
			}
		}
	}

	public override void Activate()
	{//根据mEffectActorID获得行动者的玩家属性条件下，按照属性初始化zone效果，并将该效果绑定到CoEffectActor或它的地形上
		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null || player.IsRemote()) return;
		if (mOnlyForHost && !player.IsBeingWatched()) return;

		// A failed load leaves mZoneEffect null. The element still becomes activated, and the null
		// checks in InternalUpdate then skip the object.
		mZoneEffect = ObjectLoader.LoadGameObject(mEffectName);
		if (mZoneEffect)
		{
			mZoneEffect.SetActiveRecursively(true);
			// The loaded local transform is saved first because reparenting in Unity keeps the
			// world pose and changes these values. The saved values are restored after the parent
			// change.
			mZoneEffectLocalPos = mZoneEffect.transform.localPosition;
			mZoneEffectLocalRot = mZoneEffect.transform.localRotation;
			mZoneEffectLocalScl = mZoneEffect.transform.localScale;

			if (mEffectAttachType == 1)
			{//分别绑定actor效果之下和CoEffectActor地形之下，将该效果绑到zone动作
				mZoneEffect.transform.parent = effectActor.GetActor().transform;

				mZoneEffect.transform.localPosition = mZoneEffectLocalPos;
				mZoneEffect.transform.localRotation = mZoneEffectLocalRot;
				mZoneEffect.transform.localScale = mZoneEffectLocalScl;
			}

			if (mEffectAttachType == 2)
				AttachTerrain(0, true);
		}

		mIsActivated = true;//zone调用初始化状态为true
	}

	public override void Deactivate()
	{//删除该zone效果音效动作
		if (mZoneEffect)
		{
			// Destroy takes effect only at the end of the frame in Unity, so unparenting first
			// removes the object from the actor's hierarchy right away.
			mZoneEffect.transform.parent = null;
			GameObject.Destroy(mZoneEffect);
			mZoneEffect = null;
		}

		if (mSoundPlayer != null)
		{
			mSoundPlayer.Delete();
			mSoundPlayer = null;
		}

		mIsActivated = false;
	}
}

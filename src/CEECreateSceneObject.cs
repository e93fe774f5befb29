/*
 * On the host, builds a scene object description positioned relative to the effect actor's player
 * and passes it to CreateSceneObject. The offset type read at initialization decides the
 * placement. Type 1 rotates a vector in the player's local space by the player's rotation. Type 2
 * passes a distance to the player's CP location and rotation lookups. Ignore and anchor actor IDs
 * are also read, and they are resolved during Activate.
 */
using System;
using Boo.Lang.Runtime;

//场景对象创建
[Serializable]
public class CEECreateSceneObject : CoEffectElement
{
	protected int mSOTemplateID;//场景对象模板ID
	protected int mOffsetType;//偏移量类型
	protected int mOffsetDistance;//偏移量
	protected UnityEngine.Vector3 mOffsetSpace;//偏移空间
	protected bool mDropToGround;//是否落到地面
	protected int mIgnoreActorId = 0;//无视行动者的ID
	protected int mAnchorActorId = 0;//锚点行动者的ID

	public CEECreateSceneObject(CoEffect owner)
		: base(owner)
	{
		mOffsetSpace = UnityEngine.Vector3.zero;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mSOTemplateID = (int)cfg.GetFloat("SceneObjectTemplatID");//获取场景对象模块ID
		mOffsetType = (int)cfg.GetFloat("OffsetType");
		// Only the config key for the selected offset type is read, so the other offset field
		// keeps its default of a zero vector or zero distance.
		if (mOffsetType == 1)
		{//设置偏移属性
			CDArray tmpArray = cfg.GetArray("OffsetSpace");//若mOffsetType为1的获取偏移量
			if (tmpArray != null)
			{//偏移量获得
				mOffsetSpace.x = tmpArray.GetFloat(0);
				mOffsetSpace.y = tmpArray.GetFloat(1);
				mOffsetSpace.z = tmpArray.GetFloat(2);
			}
		}
		else
			if (mOffsetType == 2)//若mOffsetType为2，
				mOffsetDistance = (int)cfg.GetFloat("OffsetDistance");
		
		this.mDropToGround = cfg.GetFloat("DropToGround") != 0;
		mIgnoreActorId = (int)cfg.GetFloat("IgnoreActorId");//获取无视行动者的ID
		mAnchorActorId = (int)cfg.GetFloat("AnchorActorId");//获取锚点行动者的ID

		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{}

	public override void Activate()
	{//根据属性创建场景对象SODesc
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;//根据mEffectActorID来获取行动者
		Player player = effectActor.GetPlayer();
		// A missing player or a player that is not host stops here, so only the host goes on to
		// describe the object.
		if (player == null || !player.IsHost()) return;//获得玩家并判断是否为主玩家

		SODesc soDesc = new SODesc();//场景对象描述
		UnityEngine.Vector3 tmpPosition = UnityEngine.Vector3.zero;
		UnityEngine.Quaternion tmpRotation = UnityEngine.Quaternion.identity;
		if (mOffsetType == 1)//发射点到车偏移
		{
			tmpRotation = player.GetRotation();
			// Rotating the local offset by the player's rotation makes it follow the car's
			// heading. For example, an offset of (0,0,5) with the player turned 90 degrees about Y
			// lands 5 units along world X from the player.
			tmpPosition = player.GetPosition() + tmpRotation * mOffsetSpace;
		}
		else
			if (mOffsetType == 2)//获取偏移后的摄影点Location和Rotation
			{
				tmpPosition = player.GetCPLocation(mOffsetDistance, true);
				tmpRotation = player.GetCPRotation(mOffsetDistance, true);
			}
		soDesc.mTemplateID = mSOTemplateID;//和场景对象属性
		CoEffectActor ignoreEA = GetActor(mIgnoreActorId);//获得忽视行动者
		if (ignoreEA != null && ignoreEA.GetPlayer() != null)
		{
		}
		CoEffectActor anchorEA = GetActor(mAnchorActorId);//获得锚点行动者
		if (anchorEA != null && anchorEA.GetPlayer() != null)
		{
		}
		// With any type other than 1 or 2, the object starts at the world origin with no rotation.
		soDesc.mInitPosition = tmpPosition;
		soDesc.mInitRotation = tmpRotation;
		CreateSceneObject(soDesc);//创建场景对象
	}

	private void CreateSceneObject(SODesc soDesc)
	{
	}

	public override void Deactivate()
	{
	}
}

/*
 * Links a Unity GameObject to a CraftBase unit and turns Unity collision callbacks into physics
 * input for the craft's car AI. Initialize attaches the craft, and OnDestroy destroys it along
 * with the object. Enter and stay contacts share one handler. That handler ignores remote crafts
 * and, for box-collider hits between crafts, builds a PhsCollisionInput. On the first contact the
 * host also triggers one-shot effects.
 */
using UnityEngine;
using System;
using CarPhy;

/// <summary>
/// Craft 实体行为
/// </summary>
[Serializable]
public class CraftBehaviour : MonoBehaviour
{
    // attach 的 Craft 单位
    private CraftBase mCraftBase;

    /// <summary>
    /// The collision handler returns early until this has attached a craft, so no contact is
    /// processed before it runs.
    /// </summary>
    public virtual void Initialize(CraftBase obj)
    {
        mCraftBase = obj;
    }

    /// <summary>
    /// Destroying the component destroys the attached craft as well, so the craft does not outlive
    /// its GameObject.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (mCraftBase != null)
            mCraftBase.Destroy();
    }

    public virtual CraftBase GetCraft()
    {
        return mCraftBase;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        NotifyCollisionEnter(collision, true);
    }

    public virtual void OnCollisionStay(Collision collision)
    {
        NotifyCollisionEnter(collision, false);
    }

    /// <summary>
    /// isEnter is true only for the first contact; stay frames resend the physics input but skip
    /// the host's one-shot CollisionFire and SmallJet.
    /// </summary>
    void NotifyCollisionEnter(Collision collision, bool isEnter)
    {
        if (collision.gameObject == null)
            return;

        // Remote crafts skip contact handling, as does a behaviour that has no craft yet.
        if (mCraftBase == null || mCraftBase.GetPlayer().IsRemote())
            return;


        // 本地及时相应物理碰撞
        mCraftBase.GetCarAi().OnCollisionEnter(collision);

        // - 只有 BoxCollider 的碰撞判断是否属于 Car
        if (!(collision.collider is BoxCollider))
            return;


        if (mCraftBase.CanCollision())
        {
            // The other craft is found on the root of the hit collider's hierarchy, so a box
            // collider on any child object counts as that craft.
            CraftBehaviour craftBehaviour = collision.collider.gameObject.transform.root.gameObject.GetComponent<CraftBehaviour>();

            if (craftBehaviour)
            {
                // 存在可碰撞的两个载具

                CraftBase craftTarget = craftBehaviour.GetCraft();

                if (craftTarget.IsInvincible())
                    return;

                // 远端无敌有敌的时候，
                //  无敌单位不发送状态，有敌的发送状态，此时无敌单位不应碰撞，否则跳动
                if (!mCraftBase.GetPlayer().IsHost() && mCraftBase.IsInvincible())
                    return;

                // A local z of zero or below means the other object is level with or behind this
                // craft; then the hit only counts if the target can also collide.
                if (gameObject.transform.InverseTransformPoint(collision.gameObject.transform.position).z <= 0)
                {
                    if (!craftTarget.CanCollision())
                        return;
                }

                if (mCraftBase.GetPlayer().IsHost())
                {
                    // 远端不纠结碰撞点
                    if (isEnter)
                        mCraftBase.CollisionFire(collision.contacts[0].point);
                }

                // 本地、远端执行
                PhsCollisionInput input = new PhsCollisionInput {
                    mCollisionPos = collision.contacts[0].point,
                    mCollisionNormal = collision.contacts[0].normal,
                    mOtherPos = collision.gameObject.transform.position,
                    mOtherRot = collision.gameObject.transform.rotation,
                    mTargetDeltaTime = craftTarget.GetCarAi().DeltaTime,
                    mSpeedUp = craftTarget.GetCarAi().SPEED_UP,
                    mOtherSize = (collision.collider as BoxCollider).size,
                    // 远端 AI 处理需要，本地、远端的判定保证一致性
                    mFreeze = !craftTarget.GetCarAi().EnableControl, // 对方无控制导致方向盘没有回复
                    mOtherPlayerID = craftTarget.GetPlayer().GetPlayerId(),
                };

                mCraftBase.GetCarAi().OnCollisionEnter(input);
            }
        }
        else if (mCraftBase.GetPlayer().IsHost())
        {
            // When this craft cannot collide, only the host reacts, and only on the entering
            // contact.
            if (isEnter)
                mCraftBase.SmallJet();
        }
    }

    public virtual void OnCollisionExit(Collision collisionInfo)
    {
        // Exit events reach the car AI only on the host.
        if (!mCraftBase.GetPlayer().IsHost())
            return;

        mCraftBase.GetCarAi().OnCollisionExit(collisionInfo);
    }
   

    public virtual void OnTriggerEnter(Collider other)
    {
    }

    public virtual void OnTriggerStay(Collider other)
    {
    }

}

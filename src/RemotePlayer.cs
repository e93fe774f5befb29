/*
 * Represents a player whose craft is driven from elsewhere. It reports itself as remote, never
 * triggers props, always gives room position 0, shows its shadow only near the host, and offers a
 * rotation with the craft's roll removed.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Player player. You have to init it mannual and call
/// the update function per frame.
/// </summary>
[Serializable]
public class RemotePlayer : Player
{
    private bool mSetPos;
    public RemotePlayer(int id)
        : base(id)
    {
    }

    public override bool IsPropTriggerable()
    {
        return false;
    }

    public override bool IsRemote()
    {
        return true;
    }

    public override Quaternion GetDeRollRotation()
    {
        if (mPlayerCraft != null)
        {
            // 叉乘 z轴水平面的朝向
            Vector3 axisZ = Vector3.Cross(Vector3.up, mPlayerCraft.GetNative().forward);

            // A forward vector pointing straight up or down makes the cross product zero, so no
            // roll can be measured and the identity is returned.
            if (axisZ == Vector3.zero)
                return Quaternion.identity;

            float angle = Vector3.Angle(axisZ, mPlayerCraft.GetNative().right);
            Vector3 v = Vector3.Cross(axisZ, mPlayerCraft.GetNative().right);

            // The roll is the angle between the level side axis and the craft's actual right
            // vector; its sign comes from which way their cross product points along forward.
            // Rotating by the negated angle about local forward cancels the roll, so a level craft
            // gets angle 0 and keeps its own rotation.
            float dir = Vector3.Dot(v, mPlayerCraft.GetNative().forward) > 0 ? 1.0f : -1.0f;

            return (mPlayerCraft.GetNative().rotation * Quaternion.AngleAxis(-dir * angle, Vector3.forward));
        }
        else
            return Quaternion.identity;
    }

    public override void BlindOthers()
    {
        Player player = PlayerManager.Instance().GetHostPlayer();
        if (player == null || player.IsInvincibleToProp())
            return;
        else
        {
            CoEffectDesc desc = new CoEffectDesc();
            desc.mTemplateID = EffectFactory.PROP_START_ID + 5;

            EffectManager.Instance().CreateCoEffect(desc);
        }
    }

    public override int GetRoomPos()
    {
        return 0;
    }

    private Vector3 CalDistForce(Vector3 distVec, float velDura, float dt)
    {
        return distVec / Mathf.Clamp(velDura, 0.001f, 2f) / Mathf.Clamp(dt, 0.03f, 0.05f);
    }

    public override void UpdateShadow()
    {
        Player mHostPlayer = PlayerManager.Instance().GetHostPlayer();
        if (mHostPlayer != null)
        {
            Vector3 hostToMePos = this.GetPosition() - mHostPlayer.GetPosition();
            // Example: a remote player 20 units from the host hides its shadow, while one 10 units
            // away shows it.
            mPlayerCraft.ShowShadow(hostToMePos.magnitude > 16f ? false : true);
        }
    }
}

/*
 * Gives computer-controlled players their prop behaviour. Aiming goes through the prop's fake aim
 * calls. Start and end of aiming call them directly. Each tick, TickAimingProp scans the players
 * from PlayerManager and drops itself, null slots, shadows and anyone beyond the prop template's
 * range. It then passes the player most directly ahead to TickAimFake. Zone detection registers
 * the player id with ZoneObjectManager, and removing the aimed prop ends its fake aim before
 * PropManager destroys it.
 */
using System;
using UnityEngine;
using CarPhy;
using Object = UnityEngine.Object;

[Serializable]
public class AiPlayer : Player
{
    protected float mPropHitPercentage = 0.8f;
    protected float mPropHitAngle = 80;

    /// ###################################
    public AiPlayer(int id)
        : base(id)
    {
        mRaceInfo = new AiRaceInfo();
    }

    public override bool IsAI()
    {
        return true;
    }

    public override void BlindOthers()
    {
        // Blinding only reaches the host player; nothing happens when there is no host or the host
        // is invincible to props.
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

    protected override bool IsPropAbleToStartAim(Prop prop)
    {
        return prop.StartAimFake();
    }

    protected override void TickAimingProp()
    {
        if (mAimingProp != null)
        {
            int aim = 0;
            int aimTarget = 0;
            // Scores are dot products in [-1, 1], so starting at -1 lets any in-range target win
            // except one exactly behind; aim stays 0 when nothing qualifies.
            float maxAngle = -1;
            Player[] mAllPlayer = PlayerManager.Instance().GetAllPlayerArray();

            for (int i = 0; i < mAllPlayer.Length; ++i)
            {
                Player player = mAllPlayer[i];
                if (player == null)
                    continue;

                if (player == this)
                    continue;

                if (!IsInHitRangeOf(mAimingProp, player))
                    continue;

                if (player.IsShadow())
                    continue;

                float currentAngle = GetHitRangeAngle(mAimingProp, player);

                // Strictly greater keeps the earliest of tied players. Example: scores 0.2 then
                // 0.9 leave aimTarget holding the second player's id.
                if (currentAngle > maxAngle)
                {
                    maxAngle = currentAngle;
                    aim = 1;
                    aimTarget = player.GetPlayerId();
                }
            }

            mAimingProp.TickAimFake(aim, aimTarget);
        }
    }

    protected override bool IsPropAbleToEndAim(Prop prop)
    {
        return prop.EndAimFake();
    }

    protected virtual bool IsInHitRangeOf(Prop prop, Player player)
    {
        if (prop == null || player == null)
        {
            return false;
        }

        Vector3 posTarget = player.GetPlayerCraftPosition();

        Vector3 posMe = this.GetPlayerCraftPosition();

        Vector3 dirToTarget = posTarget - posMe;
        Vector3 dirNTarget = dirToTarget;
        dirNTarget.Normalize();

        Vector3 dirNMe = this.GetDirection();
        dirNMe.Normalize();

        // Squared lengths avoid a square root. Example: mAbleRange 30 and a target 20 away compare
        // 400 against 900, so the target is in range.
        if (dirToTarget.sqrMagnitude > prop.GetTemplate().mAbleRange * prop.GetTemplate().mAbleRange)
            return false;

        return true;
    }

    protected virtual float GetHitRangeAngle(Prop prop, Player player)
    {
        if (prop == null || player == null)
        {
            return 0;
        }

        Vector3 posTarget = player.GetPlayerCraftPosition();

        Vector3 posMe = this.GetPlayerCraftPosition();

        Vector3 dirToTarget = posTarget - posMe;
        Vector3 dirNTarget = dirToTarget;
        dirNTarget.Normalize();

        Vector3 dirNMe = this.GetDirection();
        dirNMe.Normalize();

        // The result is the cosine of the angle between heading and target direction, not an
        // angle: 1 straight ahead, 0 to the side, -1 behind.
        float resultValue = Vector3.Dot(dirNMe, dirNTarget);

        return resultValue;
    }

    /// ###################################
    protected override void AddZoneDetector()
    {
        ZoneObjectManager.Instance().AddTarget((UInt32)GetPlayerId());
    }

    protected override void RemoveZoneDetector()
    {
        ZoneObjectManager.Instance().RemoveTarget((UInt32)GetPlayerId());
    }

    public override void RemoveAimingProp()
    {
        if (mAimingProp == null)
            return;

        // The fake aim is ended before the prop is destroyed and the field cleared, so a second
        // call returns early.
        mAimingProp.EndAimFake();

        PropManager.Instance().DestroyProp(mAimingProp);
        mAimingProp = null;
    }
}

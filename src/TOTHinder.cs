/*
 * Handles collisions with live obstacles. For the host craft that can collide, it slows the craft,
 * or applies a pet-skill speed-up or shrug-off instead, then kills the obstacle. A host craft that
 * cannot collide gets a small jet instead. Non-host crafts within 310 distance units of the host
 * are slowed and also destroy the obstacle.
 */
using UnityEngine;
using CarPhy;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：撞击障碍物
/// </summary>
public class TOTHinder : TOTEffect
{
    public TOTHinder()
        : base()
    {
        mTag = "THinder";
    }

    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        if (!obj)
            return;

        HinderBehaviour cBeh = obj.GetComponent<HinderBehaviour>();
        if (!cBeh)
            return;
        // Obstacles already dead are ignored, so one obstacle is processed at most once while
        // alive.
        if (!cBeh.IsAlive())
            return;

        if (other.transform.root)
        {
            CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();
            if (cb)
            {
                Player player = cb.GetCraft().GetPlayer();
                if (player != null && player.IsHost())
                {
                    float rateDown = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_AntiSpeedDown);
                    // This roll decides whether the slowdown is shrugged off by the pet skill. Its
                    // flag also decides whether the hit vibrates.
                    bool mMagnete = ChanceEx.HitTarget((int)(rateDown * 1000000));

                    float rateUp = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_CrashSpeedUp);
                    if (cb.GetCraft() != null && cb.GetCraft().CanCollision())
                    {
                        // Any positive crash speed-up ratio always wins, with no roll. The craft
                        // speeds up, and the flag is forced true, which also suppresses vibration.
                        if (rateUp > 0f)
                        {
                            cb.GetCraft().CollisionSpeedUp();
                            mMagnete = true;
                        }
                        else if (mMagnete)
                        {
                            PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_AntiSpeedDown);
                        }
                        else
                        {
                            // With no pet skill active, the craft is slowed using a factor of 0.5.
                            cb.GetCraft().SlowDown(0.5f);
                        }

                        //瞬间消失
                        cb.GetCraft().DestroyHinder();
                        // The obstacle is checked for being alive again before counting the hit
                        // and killing it. It is passed the craft's current speed for its death.
                        if (cBeh.IsAlive())
                        {
                            player.UpdateHitHinder();
                            if (!mMagnete)
                            {
                                CarPhy.VibrateManager.Instance().Vibrate();
                            }
                            cBeh.Die(other, obj.transform.position, cb.GetCraft().GetCurSpeed());
                        }
                    }
                    else if (!cb.GetCraft().CanCollision())
                    {
                        cb.GetCraft().SmallJet();
                    }
                }
                else if (player != null)
                {
                    Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
                    if (hostPlayer == null)
                        return;

                    // This compares remaining distances. Host 1000 and other 1200 give -200, and
                    // an absolute value of 200 is within 310, so the hit is handled. A gap over
                    // 310 is ignored.
                    float restDist = hostPlayer.GetRaceInfo().GetRestDistance() - player.GetRaceInfo().GetRestDistance();
                    if (Mathf.Abs(restDist) > 310f)
                        return;

                    if (cb.GetCraft() != null)
                    {
                        cb.GetCraft().SlowDown(0.5f);
                        // For remote crafts the obstacle dies at the craft's position with a fixed
                        // speed of 50 instead of a measured one.
                        if (cBeh.IsAlive()) cBeh.Die(other, other.transform.position, 50f);
                    }
                }
            }
        }
    }
}

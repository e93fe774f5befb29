/*
 * Handles a pickup trigger for the local host player's craft. It speeds the craft up and records
 * an achievement count. It rolls for a free stored prop and reports active pet skills. It then
 * plays a pickup effect and sound on the car body and turns on the craft's extra shadow. Craft and
 * non-host contacts do nothing.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Trigger On Trigger：吃N2O （加速1）
/// </summary>
public class TOTAccelerate1 : TOTEffect
{
    public TOTAccelerate1()
        : base()
    {
        mTag = "TAccelerate1";

		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 7;
		mIsRepeatable = true;
    }
    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        // The craft is found through the root of the touching collider, not its parent as in
        // TOTEffect, so the CraftBehaviour must sit on the root object.
        if (other.transform.root)
        {
            CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();
            if (cb)
            {
                Player player = cb.GetCraft().GetPlayer();
                // Only the host player's own craft reacts, so a remote player touching the pickup
                // changes nothing locally.
                if (player != null && player.IsHost())
                {
                    cb.GetCraft().SceneSpeedUp();
                    AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_N2OPick, 1u);

                    float rate = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_GetPropRatioUp);
                    // The base chance is 0.5, raised by the pet ratio, and the roll gets it scaled
                    // by a million. A ratio of 0.1 gives 0.6, which is passed as 600000.
                    float chance = 0.5f + rate;
                    if (ChanceEx.HitTarget((int)(chance * 1000000)))
                    {
                        int prop_id = PropFactory.GetPropID(player);
                        // A prop id of -1 means no prop was handed out, so nothing is stored.
                        if (-1 != prop_id)
                            player.AddStoreProp(prop_id, player.IsHost());
                    }

                    // The pet skill is reported whenever its ratio is positive, whether or not the
                    // prop roll hit.
                    if (rate > 0)
                        PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_GetPropRatioUp);

                    rate = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_ExtraAccTimeAdd);
                    if (rate > 0)
                        PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_ExtraAccTimeAdd);

                    int inContainerID = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("GetAcc",
                        Vector3.zero, Vector3.zero, 1f);
                    Effect n2o = Singleton<EffectManager>.Instance().GetEffect(inContainerID);
                    if (n2o != null)
                    {
                        Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.PickProp);
                        n2o.AttachTo(player.GetPlayerCraft().GetCarBodyNode());
                        // Resetting the local transform after attaching puts the effect exactly at
                        // the car body node's origin, with the node's orientation.
                        n2o.mNativeObj.transform.localPosition = Vector3.zero;
                        n2o.mNativeObj.transform.localRotation = Quaternion.identity;
                    }
                    cb.GetCraft().SetExtraShadow();
                }
            }
        }
    }
}

/*
 * Base trigger that starts a co-effect from the template id on the host player's craft when it
 * enters. Subclasses set the template id and whether it may repeat. They can add runtime
 * parameters through the OnCreateCoEffect hook, which runs after the target id is set and before
 * the co-effect is created.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：用于效果
/// </summary>
public class TOTEffect : TOTrigger
{
    protected int mTriggerEffectTemplateID;
    /// <summary>
    /// When false, a new co-effect is refused while one of the same template already exists for the
    /// player.
    /// </summary>
    protected bool mIsRepeatable = false;
    public TOTEffect()
        : base()
    {
    }
    protected virtual bool CheckRepeatable(uint other)
    {
        // The call passes if the trigger is repeatable or no co-effect of this template exists yet
        // for the given player id. For example, with mIsRepeatable false and an active effect,
        // entering again does nothing.
        return (mIsRepeatable || 
               !Singleton<EffectManager>.Instance().IsCoEffectKindExist(mTriggerEffectTemplateID, other))
            ? true 
            : false;
    }
    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        // The craft is looked up on the collider's parent, so the CraftBehaviour must be on the
        // direct parent of the touching collider.
        if (other.transform.parent)
        {
            CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
            if (cb)
            {
                Player player = cb.GetCraft().GetPlayer();
                if (player != null && player.IsHost())
                {
                    if (!CheckRepeatable((uint)player.GetPlayerId()))
                        return;
                    CoEffectDesc coEffectDesc = new CoEffectDesc();
                    coEffectDesc.mTemplateID = mTriggerEffectTemplateID;
                    coEffectDesc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)player.GetPlayerId());
                    // The hook must run before CreateCoEffect so that any parameters it adds are
                    // part of the description used to create the effect.
                    OnCreateCoEffect(coEffectDesc, obj);
                    Singleton<EffectManager>.Instance().CreateCoEffect(coEffectDesc);
                }
            }
        }
    }
    protected virtual void OnCreateCoEffect(CoEffectDesc eDesc, GameObject obj)
    {
    }
}

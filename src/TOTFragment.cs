/*
 * Handles a fragment pickup for the host player while their match is not finished. It hides the
 * fragment and stops its rotation. It plays the fragment effect and sound on the car body. It then
 * adds one fragment to both the player and FragmentManager.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：吃碎片
/// </summary>
public class TOTFragment : TOTEffect
{
    public TOTFragment()
        : base()
    {
        mTag = "TOTFragment";
    }
    protected override void InternalUpdate(float deltaTime)
    {
        base.InternalUpdate(deltaTime);
    }
    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        if (other.transform.root)
        {
            CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();
            if (cb)
            {
                Player player = cb.GetCraft().GetPlayer();
                // The finish check here asks the player's craft through IsFinishMatch, not the
                // race info as the chest trigger does.
                if (player != null && player.IsHost()
                    && !player.GetPlayerCraft().IsFinishMatch())
                {
                    // The object is hidden and its autoRotate stopped only when the object exists.
                    if (obj)
                    {
                        obj.SetActiveRecursively(false);
                        autoRotate wingsComp = obj.GetComponent<autoRotate>();
                        if (wingsComp)
                            wingsComp.Kill();
                    }
                    //按理应该是走player的封装接口的 但目前项目后期怎么改少怎么改导致一些逻辑没有走玩家身上去做true道具数量都是在singleton上
                    ShowCoin(player);
                    //因右侧UI对象与这里分别是playeruipane和playerinfomanager 所以不这样写表现和数据会出现不一致
                    player.AddFrgment(1);
                    FragmentManager.Instance().AddFragmentCnt(1);
                }
            }
        }
    }

    private void ShowCoin(Player player)
    {
        // The effect is created with zero position and rotation and a lifetime argument of 1. It
        // is then attached to the car body node, so it follows the craft.
        int inContainerID = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("GetFragment",
            Vector3.zero, Vector3.zero, 1f);
        Effect frag = Singleton<EffectManager>.Instance().GetEffect(inContainerID);
        if (frag != null)
        {
            Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.PickProp);
            frag.AttachTo(player.GetPlayerCraft().GetCarBodyNode());
        }
    }
}

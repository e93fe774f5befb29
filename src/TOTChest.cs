/*
 * Handles a treasure-chest trigger for the host player while their race is not finished. It hides
 * the chest object and stops its autoRotate component. It plays the chest effect and sound on the
 * car body. It then adds the chest to both the player and PlayerInfoManager and enables the
 * craft's extra shadow.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：吃宝箱
/// </summary>
public class TOTChest : TOTEffect
{
    public TOTChest()
        : base()
    {
        mTag = "TOTChest";
    }

    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        if (other.transform.root)
        {
            CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();
            if (cb)
            {
                Player player = cb.GetCraft().GetPlayer();
                // Once IsFinish reports the race as done, chests are ignored, so nothing is
                // counted after the finish.
                if (player != null && player.IsHost()
                    && !player.GetRaceInfo().IsFinish())
                {
                    // SetActiveRecursively(false) hides the chest and all its children, so the
                    // same trigger cannot be seen or collected again until it is reactivated.
                    if (obj)
                        obj.SetActiveRecursively(false);
                    autoRotate wingsComp = obj.GetComponent<autoRotate>();
                    if (wingsComp)
                        wingsComp.Kill();
                    //按理应该是走player的封装接口的 但目前项目后期怎么改少怎么改导致一些逻辑没有走玩家身上去做true道具数量都是在singleton上
                    ShowCoin(player);
                    //因右侧UI对象与这里分别是playeruipane和playerinfomanager 所以不这样写表现和数据会出现不一致
                    player.AddChest(1);
                    PlayerInfoManager.Instance().ChestAddition(3);
                    cb.GetCraft().SetExtraShadow();
                }
            }
        }
    }

    /// <summary>
    /// The effect is only attached and the sound only played when the manager returns an effect for
    /// the new id. A null effect skips both.
    /// </summary>
    private void ShowCoin(Player player)
    {
        int inContainerID = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("GetBaoXiang",
            Vector3.zero, Vector3.zero, 1f);
        Effect baoXiang = Singleton<EffectManager>.Instance().GetEffect(inContainerID);
        if (baoXiang != null)
        {
            Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.PickProp);
            baoXiang.AttachTo(player.GetPlayerCraft().GetCarBodyNode());
        }
    }
}

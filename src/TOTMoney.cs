/*
 * Handles coin pickup for the host player while the match is not finished. It hides the coin and
 * plays the coin effect and sound. It gives the player 10 money, or 20 when the pet double-gold
 * roll hits, and tells the in-race UI page the same amount.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：吃金币
/// </summary>
public class TOTMoney : TOTEffect
{
    int mMoneyAdd = 10;
    int mGetCoinCount = 0;
    int mLastGetCoinCount = 0;
    float mResetTimePass = 0f;
    private UipInRace mGamePage = null;
    public TOTMoney()
        : base()
    {
        mTag = "TMoney";
    }
    protected override void InternalUpdate(float deltaTime)
    {
        base.InternalUpdate(deltaTime);

        // The timer runs only on frames where the counter differs from the previous frame's value.
        // Past one second it resets the counter to zero. On any unchanged frame the timer goes
        // back to zero.
        if (mLastGetCoinCount != mGetCoinCount)
        {
            mResetTimePass += deltaTime;
            if (mResetTimePass > 1f)
            {
                mGetCoinCount = 0;
            }
        }
        else
        {
            mResetTimePass = 0;
        }
        mLastGetCoinCount = mGetCoinCount;
    }
    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        if (other.transform.root)
        {
            CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();
            if (cb)
            {
                Player player = cb.GetCraft().GetPlayer();
                if (player != null && player.IsHost()
                    && !player.GetPlayerCraft().IsFinishMatch())
                {
                    if (obj)
                    {
                        obj.SetActiveRecursively(false);

                        autoRotate wingsComp = obj.GetComponent<autoRotate>();
                        if (wingsComp)
                            wingsComp.Kill();
                    }
                    //按理应该是走player的封装接口的 但目前项目后期怎么改少怎么改导致一些逻辑没有走玩家身上去做true道具数量都是在singleton上
                    ShowCoin(player);

                    //  增加金币数量
                    float rate = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_DoubleGold);
                    // The pet ratio is scaled by a million for the roll. A ratio of 0.25 is passed
                    // as 250000.
                    bool double_add = ChanceEx.HitTarget((int)(rate * 1000000));
                    int gold_add = double_add ? 2 * mMoneyAdd : mMoneyAdd;
                    player.AddMoney(gold_add);

                    // The UI gets the actual amount added, including the doubled value, so the
                    // display matches the player's money.
                    NotifyGamePage(gold_add);

                    // The pet skill is reported only when the double actually hit.
                    if (double_add)
                        PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_DoubleGold);
                }
            }
        }
    }

    private void ShowCoin(Player player)
    {
        int inContainerID = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("GetCoin",
            Vector3.zero, Vector3.zero, 1f);
        Effect getCoin = Singleton<EffectManager>.Instance().GetEffect(inContainerID);
        if (getCoin != null)
        {
            Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.PickProp);
            getCoin.AttachTo(player.GetPlayerCraft().GetCarBodyNode());
        }
    }

    private void NotifyGamePage(int moneyAdd)
    {
        // The UI page is looked up once and cached. The lookup is tried again on later pickups
        // while no page is held.
        if (!mGamePage)
            mGamePage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;

        if (mGamePage)
            mGamePage.AdditionGoldNumber(moneyAdd);
    }
}

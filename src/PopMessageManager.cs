/*
 * Chooses at most one popup per PopGiftBag call, and shows nothing for players in their first
 * game. A cheat-forced gift comes first, then a lucky bag. Otherwise, while a budget of three pops
 * remains, the first available bag among high car, role, spring and item is shown and uses one
 * pop, with the automatic push unit as the last choice.
 */
using System;
using UnityEngine;


[Serializable]
public class PopMessageManager : Singleton<PopMessageManager>
{
	readonly int MAX_POP_GIFT_COUNT;
			
	private bool mShowOnce;
	private bool mShowLucky;
	private bool mShowCar;
	private bool mShowSB;
	private bool mShowPusheMessage;
	
	private int mPopCountPerGift;
	
	public PopMessageManager()
	{
		MAX_POP_GIFT_COUNT = 3;
		
		mShowOnce = true;
		mPopCountPerGift = MAX_POP_GIFT_COUNT;
	}
	
	public virtual void PopGiftBag()
	{
		if (!PlayerInfoManager.Instance().GetIsFirstInGame())
		{	

			if (CheatManager.Instance().IsPopHighCarGift())
			{
				GiftDispatcher.Instance().mCallFunc = null;
				GiftDispatcher.Instance().DispatchGiftByType(CheatManager.Instance().GetPopGiftType(),null);
			}
			else
			{
                // Lucky bags spend no budget, so they can keep appearing after it runs out.
                if (PlayerInfoManager.Instance().IsLuckyBag())
                {
                    PlayerInfoManager.Instance().ShowGiftLuckyBagPage();
                }
                else
                {
                    // Starting from 3, the third counted popup leaves 0. After that, only the
                    // cheat gift and lucky bag branches can show anything until ResetPopCount
                    // runs.
                    if (mPopCountPerGift > 0)
                    {
                        if (PlayerInfoManager.Instance().IsHighCarBag2())
                        {
						    PlayerInfoManager.Instance().ShowHighCarPage(1);
						    mPopCountPerGift--;
					    }
					    else if (PlayerInfoManager.Instance().IsRoleBag())
                        {
						    PlayerInfoManager.Instance().ShowGiftRoleBagPage();
						    mPopCountPerGift--;
					    }
					    else if (PlayerInfoManager.Instance().IsSpringBag())
                        {
						    PlayerInfoManager.Instance().ShowSBInGarage(1);
						    mPopCountPerGift--;	
					    }
					    else if (PlayerInfoManager.Instance().IsItemBag())
                        {
						    PlayerInfoManager.Instance().RemindItemBag();
						    mPopCountPerGift--;
						}
					    else if(GamePusherManager.Instance().IsAutoShow())
                        {
                            if (!mShowPusheMessage)
                            {
                                ShowPushMessage();
                            }
                        }
					}
				}
			}
		}
	}

    public virtual void ShowPushMessage()
    {
        if (GamePusherManager.Instance().IsAutoShow())
        {
            if (!mShowPusheMessage)
            {
                GamePusherManager.Instance().GameShowPushUnit();

                // Nothing in this class clears this flag, so the push unit shows at most once per
                // manager instance, whether reached from PopGiftBag or called directly.
                mShowPusheMessage = true;
            }
        }
	}
    public virtual void ResetPopCount()
    {
        mPopCountPerGift = MAX_POP_GIFT_COUNT;
    }
	

}

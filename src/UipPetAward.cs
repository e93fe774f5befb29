/*
 * Lets the player open one of two pet eggs: the junior egg is free once its timer has run out and
 * otherwise costs 50000 money, and the senior egg costs 100 gems. OnShow registers with
 * PetManager, starts looping decoration and egg wobble animations, slides both panes in from
 * off-screen and sets their starting text, after which Tick feeds the junior countdown every
 * frame. Clicks go through DoButtonAction, which records mLastOperation so DoLastOperation can
 * repeat the click and the new-pet page knows which egg was used. On a shortfall, the wallet's
 * twice-confirm flag picks between going straight to purchase and offering a buy dialog.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UipPetAward : UiPageValteLin, IPet
{
	public UiBox mBg;
	public UiBox mDecorate1;
	public UiBox mDecorate2;
	/// <summary>
	/// Decoration 1 swings between this angle and its negative; mDecorateRotate2 and
	/// mDecRotateTime2 do the same for decoration 2.
	/// </summary>
	public float mDecorateRotate = -35.0f;
	public float mDecRotateTime= 3.0f;
	
	public float mDecorateRotate2 = -15.0f;
	public float mDecRotateTime2 = 3.0f;
	public float mElemMoveTi = 1.2f;
	/// <summary>
	/// How far past the top and bottom edges the two panes start before sliding in over
	/// mElemMoveTi.
	/// </summary>
	public float mElemMoveDistance = 1000.0f;

	public UiPetJuniorElem mJuniorElem;
	public UiPetSeniorElem mSeniorElem;
	
	private PetManager mPetMgr;
	/// <summary>
	/// Set by every egg click before the outcome is known, so it holds the last pressed egg even
	/// when payment falls short; it is passed on to the new-pet page.
	/// </summary>
	private ELastOperation mLastOperation = ELastOperation.LO_None;

	protected override void CreateChild ()
	{
		AddControl(mBg);
		AddControl(mDecorate1);
		AddControl(mDecorate2);
		AddControl(mJuniorElem);
		AddControl(mSeniorElem);
	}
	
	protected override void OnShow()
	{
		// Cached here; OnHide, Tick and the unlock paths use it, so they rely on OnShow having
		// run.
		mPetMgr = PetManager.Instance();
		mPetMgr.RegisterNotify(this);
		
		UiIntervalAction leftUnit = UiSequence.Create(new UiIntervalAction[] {
			UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
			UiRotateTo.Create(mDecRotateTime, -mDecorateRotate),
		});
		
		mDecorate1.RunUiAction(
			UiRepeatForever.Create(leftUnit)
		);

		UiIntervalAction rightUnit = UiSequence.Create(new UiIntervalAction[] {
			UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
			UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2),
		});
		
		mDecorate2.RunUiAction(
			UiRepeatForever.Create(rightUnit)
		);
		
		// By default the senior pane is placed at y = -1000 and the junior pane at 720 + 1000 =
		// 1720, with 720 used as the page height; each then moves back, with elastic-out easing,
		// to the position GetPos returned when OnShow ran.
		UiSequence seniorElemAction = UiSequence.Create(new UiFiniteTimeAction[] {
			UiPlace.Create(new Vector2(mSeniorElem.GetX(), 0 - mElemMoveDistance)),
			UiMoveTo.Create(mElemMoveTi, mSeniorElem.GetPos()),
		});
		float entireHeight = 720f;
		UiSequence juniorElemAction = UiSequence.Create(new UiFiniteTimeAction[] {
			UiPlace.Create(new Vector2(mJuniorElem.GetX(), entireHeight + mElemMoveDistance)),
			UiMoveTo.Create(mElemMoveTi, mJuniorElem.GetPos()),
		});
		
		mJuniorElem.RunUiAction(
			UiEaseElasticOut.Create(juniorElemAction)
		);
		mSeniorElem.RunUiAction(
			UiEaseElasticOut.Create(seniorElemAction)
		);

		// Eight small rotation steps whose second arguments sum to zero, so each wobble ends where
		// it began. The junior egg wobbles and then waits 1.0, while the senior egg waits first,
		// so the two eggs start out of step.
		UiSequence juniorUnlockAction = UiSequence.Create(new UiRotateBy[] {
			UiRotateBy.Create(0.1f, 5),
			UiRotateBy.Create(0.1f, -5),
			UiRotateBy.Create(0.1f, -5, 0),
			UiRotateBy.Create(0.1f, 5, 0),
			UiRotateBy.Create(0.1f, 5, 0),
			UiRotateBy.Create(0.1f, -5, 0),
			UiRotateBy.Create(0.1f, -5, 0),
			UiRotateBy.Create(0.1f, 5, 0),
		});
		juniorUnlockAction = UiSequence.Create(new UiIntervalAction[] {
			UiEaseBounceOut.Create(juniorUnlockAction),
			UiDelayTime.Create(1.0f),
		});		
		
		UiSequence seniorUnlockAction = UiSequence.Create(new UiRotateBy[] {
			UiRotateBy.Create(0.1f, 5),
			UiRotateBy.Create(0.1f, -5),
			UiRotateBy.Create(0.1f, -5, 0),
			UiRotateBy.Create(0.1f, 5, 0),
			UiRotateBy.Create(0.1f, 5, 0),
			UiRotateBy.Create(0.1f, -5, 0),
			UiRotateBy.Create(0.1f, -5, 0),
			UiRotateBy.Create(0.1f, 5, 0),
		});
		seniorUnlockAction = UiSequence.Create(new UiIntervalAction[] {
			UiDelayTime.Create(1.0f),
			UiEaseBounceOut.Create(seniorUnlockAction),
		});
		
		mJuniorElem.mEggImage.RunUiAction(
			UiRepeatForever.Create(juniorUnlockAction)
		);
		mSeniorElem.mEggImage.RunUiAction(
			UiRepeatForever.Create(seniorUnlockAction)
		);
		
		mSeniorElem.SetSRarityTime(mPetMgr.GetSRarityPetTimes());
		FlushJuniorTime();
	}
	
	/// <summary>
	/// Repeats the last egg click; with LO_None, the starting value, it does nothing.
	/// </summary>
	public virtual void DoLastOperation()
	{
		if(mLastOperation == ELastOperation.LO_ClickJuniorBtn)
		{
			DoButtonAction(mJuniorElem.mAwardBtn);
		}
		else if(mLastOperation == ELastOperation.LO_ClickSeniorBtn)
		{
			DoButtonAction(mSeniorElem.mAwardBtn);
		}
	}
	
	protected override void OnHide()
	{
		mPetMgr.UnRegisterNotify(this);
	}
	
	/// <summary>
	/// Only the countdown is fed here; switching the junior pane to its ended state is left to
	/// FlushJuniorTime and the OnFreePetTimeEnd callback.
	/// </summary>
	protected override void Tick (float deltaTime)
	{
		mJuniorElem.SetFreePetTime(mPetMgr.GetFreePetTimeLeft());
	}

	/// <summary>
	/// Always returns false. Junior: with time left it pays money; with none it restarts the free
	/// timer and unlocks for free. Senior: pays gems. The pet ids returned are not used here;
	/// OnPetUnlocked refreshes the page and shows the new pet.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if(button == mJuniorElem.mAwardBtn)
		{
			mLastOperation = ELastOperation.LO_ClickJuniorBtn;
			
			if(mPetMgr.GetFreePetTimeLeft() > 0)
			{
					UnlockNormalPetByMoney();					
			}
			else
			{
				mPetMgr.ResetFreePetTime();
				mPetMgr.UnlockNormalPets();
				
			}
		}
		else if(button == mSeniorElem.mAwardBtn)
		{
			mLastOperation = ELastOperation.LO_ClickSeniorBtn;
			
			UnlockGoodPetByGem();
		}	
		
		return false;
	}
	
	/// <summary>
	/// Cost is 50000. With enough money it deducts first, then unlocks and returns the pet id.
	/// Otherwise it returns 0: without twice-confirm it opens a purchase for the shortfall from
	/// GetDeltaMoney at once; with it, a dialog appears only when an IAP unit matches the shortfall
	/// and the buy page exists and is hidden.
	/// </summary>
	private uint UnlockNormalPetByMoney()
	{
		uint moneyCount = 50000;
		int currMoney = (int)WalletManager.Instance().GetCurrMoney();
		uint petId = 0;
		if(currMoney >= (int)moneyCount)
		{
			WalletManager.Instance().MoneyAddition(-(int)moneyCount);
			petId = mPetMgr.UnlockNormalPets(); 
		}
		else
		{
			// 不够钱，弹出对话框，加钱
			int deltaMoney = GarageManager.Instance().GetDeltaMoney((int)moneyCount);

			if(!WalletManager.Instance().GetIsTwiceConfirm())
			{
				GotoMoneyPurchase(deltaMoney);
			}
			else
			{	
				string moneyCountStr = string.Empty;
				
				CallSysDialog msg = new CallSysDialog();
				msg.mObject = deltaMoney;
				msg.mTitle = GameMessageManager.Instance().GetString(11015); //金币不足
				msg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(11016), moneyCount, moneyCountStr);
				IAPCodeUnit iapUnit = PurchaseManager.Instance().GetIAPUnit(deltaMoney);
				if (iapUnit != null)
				{
					msg.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1120), iapUnit.mValue, iapUnit.mDesc);
					msg.mOKCallBack = GotoMoneyPurchase;
                    UipBuyItems pageBuy = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));	    
        	        if (pageBuy && !pageBuy.IsVisible())
        	        {
						pageBuy.CreateWindow(msg, false, 1);
					}
				}
			}

			return 0;
		}		
		
		return petId;
	}
	
	/// <summary>
	/// Cost is 100 gems and the flow follows the money path, but both purchase routes pass the full
	/// cost gemCount, and deltaGem only picks the IAP unit. Title, text and callback are set only
	/// when that unit exists.
	/// </summary>
	private uint UnlockGoodPetByGem()
	{
		uint gemCount = 100;
		int currGem = (int)WalletManager.Instance().GetCurrentGem();
		uint petId = 0;
		if(currGem >= gemCount)
		{
			
			//扣钱
			WalletManager.Instance().GemAddition(-(int)gemCount);
            petId = mPetMgr.UnlockPetsByGem();
		}
		else
		{
			if (!WalletManager.Instance().GetIsTwiceConfirm())
			{
				GotoGemPurchase(gemCount);
			}
			else
			{
				string gemCountStr = string.Empty;
	
				// 不够宝石，弹出对话框，加宝石
				CallSysDialog msg = new CallSysDialog();
				int deltaGem = GarageManager.Instance().GetDeltaGem((int)gemCount);
				IAPCodeUnit iapUnit = PurchaseManager.Instance().GetIAPUnit(deltaGem);
				if (iapUnit != null)
				{
					msg.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1261), iapUnit.mValue, iapUnit.mDesc);
					msg.mObject = gemCount;
					msg.mTitle = GameMessageManager.Instance().GetString(11015);
					msg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(11017), gemCount, gemCountStr);
					msg.mOKCallBack = GotoGemPurchase;
                    UipBuyItems pageBuy = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));	    
        	        if (pageBuy && !pageBuy.IsVisible())
        	        {
						pageBuy.CreateWindow( msg, false, 7);
					}
				}
			}
			return 0;
		}

		return petId;
	}

	private void FlushJuniorTime()
	{
		if(mPetMgr.GetFreePetTimeLeft() <= 0)
		{
			mJuniorElem.OnFreePetTimeEnd();
		}
		else
		{
			mJuniorElem.OnFreePetTimeStart();
		}
	}
	/// <summary>
	/// A pet id of 0 means nothing was unlocked, so no page opens; otherwise mLastOperation tells
	/// the new-pet page which egg was used.
	/// </summary>
	private void ShowUnlockAnim(uint petId, bool isNewPet, bool isMaxLevel)
	{
		if(petId == 0)
		{
			return;
		}
		UipGetNewPet uiGetNewPet = (UipGetNewPet)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGetNewPet));
		uiGetNewPet.ShowGetNewPet(PetManager.Instance().GetPetInfo(petId), mLastOperation, isNewPet, isMaxLevel);
	}
	
	private bool GotoMoneyPurchase(object obj)
	{
		WalletManager.Instance().PurchaseOrderMoney(Convert.ToInt32(obj));
		return false;
	}
	
	private bool GotoGemPurchase(object obj)
	{
		WalletManager.Instance().PurchaseOrderByGem(Convert.ToInt32(obj),null,null);
		return false;
	}
	
	
	public override void OnButtonClick (UiButton button, int type)
	{
		if(type == 0)
		{
			DoButtonAction(button);
		}
	}

	public virtual void OnFreePetTimeEnd ()
	{
		mJuniorElem.OnFreePetTimeEnd();
	}

	/// <summary>
	/// Refreshes the senior count and the junior timer state before opening the new-pet page, so
	/// the panes are current behind it.
	/// </summary>
	public virtual void OnPetUnlocked(uint petId, bool isNewPet, bool isMaxLevel)
	{
		mSeniorElem.SetSRarityTime(mPetMgr.GetSRarityPetTimes());
		FlushJuniorTime();
		ShowUnlockAnim(petId, isNewPet, isMaxLevel);
	}

	
}

/// <summary>
/// Junior egg pane; the page switches it between a running countdown and an ended label.
/// </summary>
[System.Serializable]
public class UiPetJuniorElem:UiControl
{
	public UiBox mBgImage;
	public UiBox mTitleBanner;
	public UiBox mTitleImg;
	public UiBox mEggImageDi;
	public UiBox mEggImage;
	public UiLabel mEggFont;
	public UiBox mHoldImg;
	public UiLabel mHoldFont;
	public UiLabel mTimeEndLbl;
	public UiTimeCount mTimeCountDown;
	public UiFancyButton mAwardBtn;

	public override void CreateChild ()
	{
		AddChild(mBgImage);
		AddChild(mTitleBanner);
		AddChild(mTitleImg);
		AddChild(mEggImageDi);
		AddChild(mEggImage);
		AddChild(mEggFont);
		AddChild(mHoldImg);
		AddChild(mHoldFont);
		AddChild(mTimeCountDown);
		AddChild(mAwardBtn);
		AddChild(mTimeEndLbl);
	}


	public virtual void SetFreePetTime(float timeLeft)
	{
		mTimeCountDown.SetTime(timeLeft);
	}
	
	//call this function when ever free time is over
	public virtual void OnFreePetTimeEnd()
	{
		mTimeEndLbl.Show();
		mHoldFont.Hide();
		mTimeCountDown.Hide();
	}
	
	public virtual void OnFreePetTimeStart()
	{
		mTimeEndLbl.Hide();
		mHoldFont.Show();
		mTimeCountDown.Show();
	}
}


[System.Serializable]
public class UiPetSeniorElem:UiControl
{
	public UiBox mBgImage;
	public UiBox mTitleBanner;
	public UiBox mTitleImg;
	public UiBox mEggImageDi;
	public UiBox mEggImage;
	public UiLabel mEggFont;
	public UiBox mHoldImg;
	public UiLabel mHoldFont;
	public UiLabel mHoldFontMid;
	public UiFancyButton mAwardBtn;
	
	public override void CreateChild ()
	{
		AddChild(mBgImage);
		AddChild(mTitleBanner);
		AddChild(mTitleImg);
		AddChild(mEggImageDi);
		AddChild(mEggImage);
		AddChild(mEggFont);
		AddChild(mHoldImg);
		AddChild(mHoldFont);
		AddChild(mHoldFontMid);
		AddChild(mAwardBtn);
	}

	/// <summary>
	/// Above zero, message 11005 is filled with the count; at zero, the fixed message 11009 is
	/// shown instead.
	/// </summary>
	public virtual void SetSRarityTime(uint times)
	{
		if(times >0)
		{
			mHoldFont.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(11005),times));	
		}
		else
		{
			mHoldFont.SetText(GameMessageManager.Instance().GetString(11009));
		}
	}
}

/*
 * A recharge dialog listing up to MAX_RECHARGE_TYPE purchase items built from the coin
 * configuration. CreateChild copies the mBuyCoinItem template once for each config and spreads the
 * copies across the range from mItemStartX to mItemEndX. It stores each config's IAP code as the
 * copy's user data. OnShow plays the show animations, registers for wallet notifications that
 * OnHide unregisters, and picks the title. A click on an item orders by that user data. Hiding is
 * deferred: BeginHide starts a "Hide" animation, and the dialog is hidden only when AnimCallBack
 * receives it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

	[Serializable]
	public class UipRecharge : UiDialogValteLin, IWallet
	{
		
		/// <summary>
		/// Caps the number of items shown, whatever the number of configs.
		/// </summary>
		private readonly int MAX_RECHARGE_TYPE;
		public UiBox mBg;
		public UiBox mTitle;
		public UiRecharge[] mRechargeItem;
		public UiRecharge mBuyCoinItem;
		public UiButton mCancelBtn;
		public UiButton mPrivilegeBtn;
		public UiBox mTitleDiTex;
		public UiLabel mTips;
		public List<UiRecharge> mBuyCoinItemList;
		/// <summary>
		/// X of the first item and, when there is more than one, of the last item.
		/// </summary>
		public float mItemStartX;
		public float mItemEndX;
		public Texture2D mTitleTex1;
		public Texture2D mTitleTex2;
		
		public UipRecharge()
		{
			MAX_RECHARGE_TYPE = 5;
			mRechargeItem = new UiRecharge[MAX_RECHARGE_TYPE];
			mItemStartX = 152;
			mItemEndX = 900;
		}
		
		protected override void CreateChild()
		{
			AddControl( mBg );
			AddControl( mTitleDiTex );
			AddControl( mTitle );
			AddControl( mCancelBtn );
			AddControl( mPrivilegeBtn );
			AddControl( mTips );
			
			var beginX = 0;
			var coinCfgList = CoinCfgManager.Instance().GetValidCfgList();
			mBuyCoinItemList = new List<UiRecharge>();
			// Zero configs produce no items.
			var num = Mathf.Min( coinCfgList.Count, MAX_RECHARGE_TYPE );
			var canFrist = WalletManager.Instance().CanFristPurchase();
			for( var i = 0; i < num; i++ )
			{
				var cfg = coinCfgList[ i ];
				var ctrl = new UiRecharge( mBuyCoinItem );
				ctrl.SetX( (int)( mItemStartX + beginX ) );
				ctrl.SetPriceStr( cfg.mPriceDesc );
				ctrl.SetContentStr( cfg.mDescribe.ToString()  );	
				ctrl.SetDiscountStr( cfg.mDecountDesc );
				ctrl.SetCoinBG( cfg.mCoinBgPath );
				ctrl.IsDoubleValue( canFrist );
				mBuyCoinItemList.Add( ctrl );
				// Each step is mItemStartX plus an equal share of what remains. For 5 items, (900
				// - 152*5) / 4 = 35, so the step is 187 and the items land at 152, 339, 526, 713
				// and 900. For any count above one, the last item reaches mItemEndX, apart from
				// int truncation.
				if( num > 1 )
					beginX = (int)( beginX + ( mItemStartX + ( mItemEndX - mItemStartX * num  ) / ( num - 1 ) ) );
				else
					beginX = (int)( mItemEndX - mItemStartX );
				// This IAP code is what OnButtonClick passes to PurchaseOrderGem.
				ctrl.SetUserData( (int)cfg.mIAPCode );
			}
			
			coinCfgList.Clear();
			// The list stays reversed after this line, so later walks over mBuyCoinItemList start
			// from the last-placed item.
			mBuyCoinItemList.Reverse();
			AddControl( mBuyCoinItemList.ToArray() );		
		}
			
		protected override void Init()
		{
		}
		
		protected override void OnShow()
		{
			// Bonus labels are turned on before the page animates in.
			RefreshBonus();
			UiPageAnimationManager.AnimInfo animInfo = null;
    		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
			// Both show animations set mDependsTime to false, and BeginHide does the same for the
			// hide animations.
			animInfo.mDependsTime = false;
			animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup( this, "Show",
			UiPageAnimationManager.EaseType.easeInQuad,
			UiPageAnimationManager.EaseType.easeOutQuad,
			80, 60,
			30, 30,
			0.2f, 0.2f );
			animInfo.mDependsTime = false;
			// Paired with UnRegisterNotify in OnHide, so wallet callbacks arrive only while the
			// dialog is shown.
			WalletManager.Instance().RegisterNotify( this );
			// The title texture and its position are chosen together on each show, from whether a
			// first purchase is available.
			if( WalletManager.Instance().CanFristPurchase() )
			{
				mTitle.SetPos( 462, 167 );
				mTitle.SetTexture( mTitleTex1 );
			}
			else
			{
				mTitle.SetPos( 478, 156 );
				mTitle.SetTexture( mTitleTex2 );
			}
		}
		
		protected override void OnHide()
		{
			WalletManager.Instance().UnRegisterNotify( this );
		}
		
		public override void OnButtonClick( UiButton button, int type )
		{
			// Only click type 0 is handled.
			if( type != 0 )	
				return;
			if( mCancelBtn == button )
			{
				BeginHide();
			}
			else if( mPrivilegeBtn == button )
			{
				PurchaseManager.Instance().ShowPrivilege();
			}
			else
			{
				// Asks each item in turn whether the button belongs to it. The first item that
				// claims it places the order and starts hiding, and the loop then stops.
				foreach( UiRecharge item in mBuyCoinItemList )
				{
					if( item.OnButtonClick( button ) )
					{
						WalletManager.Instance().PurchaseOrderGem( item.GetUserData() );
						BeginHide();
						break;
					}
				}	
			}
		}
		
		
		/// <summary>
		/// This walks the purchase items built in CreateChild.
		/// </summary>
		public virtual void SetBonusIsShow( bool isShow )
		{
			// Every caller in this class passes true, through RefreshBonus on show and on each
			// wallet change.
			foreach( UiRecharge ctrl in mBuyCoinItemList )
			{
				ctrl.VisibleBonus( isShow );
			}
		}
		
		public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
		{
			// Only the "Hide" animation started by BeginHide ends here in Hide. Alpha is then set
			// back to 1.
			if( animInfo.mAnimName == "Hide" )
			{
				Hide();
				SetAlpha( 1.0f );
			}
		}				
	
		private void BeginHide()
		{
			UiPageAnimationManager.AnimInfo animInfo = null;
			animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear );
			animInfo.mDependsTime = false;
			// Uses the show popup's scale values with the start and end pairs swapped.
			animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup( this, "Hide",
			UiPageAnimationManager.EaseType.easeInQuad,
			UiPageAnimationManager.EaseType.easeOutQuad,
			30, 30,
			80, 60,
			0.2f, 0.2f );
			animInfo.mDependsTime = false;
		}
		
		private void RefreshBonus()
		{
			SetBonusIsShow( true );
		}
		
		/// <summary>
		/// Arrives only while registered, that is between OnShow and OnHide.
		/// </summary>
		public virtual void OnChangeWallet( int curValue )
		{
			RefreshBonus();
		}
		
		public virtual void OnChangeGem( int curValue )
		{
		}
		
		public virtual void OnExchangeGoldSuccess( int curValue )
		{
		}
		
		public virtual void OnExchangeGoldFail()
		{
		}
		
	}

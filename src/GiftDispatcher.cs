/*
 * Coordinates one gift-bag purchase page at a time and runs a caller-supplied callback once that
 * flow is over. Callers assign mCallFunc and then call DispatchGiftByType. If the player qualifies
 * for that gift, its page opens and the dispatcher remembers the type; otherwise the callback runs
 * at once. When the page closes, EndDispatchByType or EndDispatchGift runs the callback and resets
 * the callback, target and type to their defaults.
 */
using System;

[Serializable]
public class GiftDispatcher
{
  [NonSerialized]
  private static GiftDispatcher mInstance = null;

  /// <summary>
  /// Public so callers can set the continuation before dispatching; DefaultFunc keeps it non-null
  /// when nobody does.
  /// </summary>
  public NoneParaCallback mCallFunc;

  private Object mCallTarget;

  private bool mDispatching;

  private EGiftType mGiftType;

  public GiftDispatcher()
  {
    mCallFunc = new NoneParaCallback(DefaultFunc);
    mGiftType = EGiftType.None;
  }

  public static GiftDispatcher Instance()
  {
    if (mInstance == null)
      mInstance = new GiftDispatcher();

    return mInstance;
  }

  /// <summary>
  /// Resets to the same defaults as EndDispatchGift but never runs the callback.
  /// </summary>
  public virtual void Initialize()
  {
    mCallFunc = new NoneParaCallback(DefaultFunc);
    mCallTarget = null;
    mDispatching = false;
    mGiftType = EGiftType.None;
  }

  /// <summary>
  /// Each branch checks eligibility through PlayerInfoManager, opens the matching page, records the
  /// type and darkens that page's modal backdrop to alpha 0.8 when the page exists.
  /// </summary>
  public virtual void DispatchGiftByType(EGiftType type, Object callBackTarget)
  {
    mCallTarget = callBackTarget;
    EGiftType eGiftType = type;
    if (eGiftType == EGiftType.GT_NewComer)
    {
      if (PlayerInfoManager.Instance().IsSpringBag())
      {
        PlayerInfoManager.Instance().ShowSB();
        mDispatching = true;
        mGiftType = type;

        UipNewYearGiftBag pick = (UipNewYearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNewYearGiftBag));
        if (pick) pick.SetModalAlpha(0.8f);

      }
    }
    else if (eGiftType == EGiftType.GT_Role)
    {
      if (PlayerInfoManager.Instance().IsRoleBag())
      {
        PlayerInfoManager.Instance().ShowGiftRoleBagPage();
        mDispatching = true;
        mGiftType = type;
        UipGiftRole pick = (UipGiftRole)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftRole));
        if (pick) pick.SetModalAlpha(0.8f);


      }
    }
    else if (eGiftType == EGiftType.GT_HighCar)
    {
      if (PlayerInfoManager.Instance().IsHighCarBag2())
      {
        PlayerInfoManager.Instance().ShowHighCarPage();
        mDispatching = true;
        mGiftType = type;
        UipGiftHighCar pick = (UipGiftHighCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftHighCar));
        if (pick) pick.SetModalAlpha(0.8f);
      }
    }
    else if (eGiftType == EGiftType.GT_LuckyGift)
    {
      if (PlayerInfoManager.Instance().IsLuckyBag())
      {
        PlayerInfoManager.Instance().ShowGiftLuckyBagPage();
        mDispatching = true;
        mGiftType = type;
        UipGiftLucky pick = (UipGiftLucky)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftLucky));
        if (pick) pick.SetModalAlpha(0.8f);
      }
    }
    else if (eGiftType == EGiftType.GT_SuperGift)
    {
      if (PlayerInfoManager.Instance().canBuySuperGift())
      {
        PlayerInfoManager.Instance().ShowSuperGiftPage();
        mDispatching = true;
        mGiftType = type;
        UipSuperGiftBag pick = (UipSuperGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSuperGiftBag));
        if (pick) pick.SetModalAlpha(0.8f);
      }
    }
    else if (eGiftType == EGiftType.GT_RoleQiangGift)
    {
      if (PlayerInfoManager.Instance().canBuyRoleQiangGift())
      {
        PlayerInfoManager.Instance().ShowRoleQiangGiftPage();
        mDispatching = true;
        mGiftType = type;
        UipRoleQiangGiftBag pick = (UipRoleQiangGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRoleQiangGiftBag));
        if (pick) pick.SetModalAlpha(0.8f);
      }
    }
    else if (eGiftType == EGiftType.GT_RoleLittleBearGift)
    {
      if (PlayerInfoManager.Instance().canBuyRoleLittleBearGift())
      {
        PlayerInfoManager.Instance().ShowRoleLittleBearGiftPage();
        mDispatching = true;
        mGiftType = type;
        UipRoleLittleBearGiftBag pick = (UipRoleLittleBearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRoleLittleBearGiftBag));
        if(pick) pick.SetModalAlpha(0.8f);
      }
    }
    // Reached with mDispatching false when the type is unlisted, such as None, or the player does
    // not qualify; the callback then runs immediately but is not reset. If an earlier dispatch is
    // still open, mDispatching stays true and the callback does not run here.
    if (!mDispatching && null != mCallFunc)
    {
      mCallFunc();
      mCallTarget = null;
    }
  }

  public virtual void EndDispatchByType(EGiftType giftType)
  {
    // A mismatched type is ignored, so closing one gift page cannot end another gift's dispatch.
    if (giftType == mGiftType)
      EndDispatchGift();
  }

  public virtual void EndDispatchGift()
  {
    // The callback runs only when a target was supplied and a page is open; the reset below
    // happens either way.
    if (Boo.Lang.Runtime.RuntimeServices.ToBool(mCallTarget) && mDispatching)
      mCallFunc();
    mCallTarget = null;
    mCallFunc = new NoneParaCallback(DefaultFunc);
    mDispatching = false;
    mGiftType = EGiftType.None;
  }

  private void DefaultFunc()
  {
  }
}

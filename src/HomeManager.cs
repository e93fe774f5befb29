/*
 * Tracks whether the home page should show the raid tip, subscribing itself to RaidManager
 * notifications when first created through Instance().
 */
using System;

[Serializable]
public class HomeManager : IRaidMatch
{
  [NonSerialized]
  private static HomeManager mInstance = null;

  private bool mShowRaidTip;

  public HomeManager()
  {
    RaidManager.Instance().RegisterNotify(this);
  }

  public static HomeManager Instance()
  {
    if (mInstance == null)
      mInstance = new HomeManager();
    return mInstance;
  }

  public virtual void SetShowRaidTip(bool status)
  {
    mShowRaidTip = status;
  }

  public virtual bool IsShowRaidTip()
  {
    return mShowRaidTip;
  }

  public virtual void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
  {
    uint num = msgCode;
    if (num == 1u)
      return;
    if (num == 1007u)
      return;
    if (num == 1009u)
    {
    }
  }

  /// <summary>
  /// When the raid countdown ends, the flag is raised and the home page, if one exists, refreshes
  /// its tip.
  /// </summary>
  public virtual void OnCountDownFinished()
  {
    SetShowRaidTip(true);
    UipHome home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
    if (home)
      home.ReFlashRaidTip();
  }
}

/*
 * Holds the most recent server notice and opens the promote page with its content, using message
 * 1133 when no notice has arrived. ShowPushUnit tries to open the page at most once for the life
 * of the instance, while GameShowPushUnit tries on every call. Both go through InternalShowPage,
 * which picks the page tag from the notice's dialog type.
 */
using UnityEngine;
using System;

[Serializable]
public class GamePusherManager
{
  [NonSerialized]
  private static GamePusherManager mInstance = null;

  private bool mShowPush;

  private G2C_NoticeMsg mPushUnit;

  private bool mCareerShowPush;

  public GamePusherManager()
  {
  }

  public static GamePusherManager Instance()
  {
    if (mInstance == null)
      mInstance = new GamePusherManager();

    return mInstance;
  }

  public virtual void ReceivePushUnit(G2C_NoticeMsg unit)
  {
    mPushUnit = unit;
  }

  public virtual void ShowPushUnit()
  {
    if (!mShowPush)
      InternalShowPage();
    // mShowPush is set here and never cleared, so every later ShowPushUnit call does nothing.
    mShowPush = true;
  }

  public virtual void GameShowPushUnit()
  {
    InternalShowPage();
  }

  public virtual bool IsAutoShow()
  {
    return mPushUnit != null && 1 == mPushUnit.ucSwitch;
  }

  private void InternalShowPage()
  {
    string content = null;
    int pageTag = 0;
    if (mPushUnit != null)
    {
      content = mPushUnit.GetContent();
      // Only notices with ucSwitch 1 pick a page tag: dialog type 1 gives 0, type 2 gives 1, and
      // any other type keeps 0.
      if (1 == mPushUnit.ucSwitch)
      {
        CallSysDialog dia = new CallSysDialog();
        dia.mTitle = mPushUnit.GetTitle();
        dia.mText = mPushUnit.GetContent();
        dia.mObject = mPushUnit.GetLink();
        dia.mOKCallBack = OnPushOKClick;
        dia.mCancelCallBack = OnPushCancelClick;
        switch (mPushUnit.ucDialogType)
        {
          case 1:
            pageTag = 0;
            break;
          case 2:
            pageTag = 1;
            break;
        }
      }
    }
    else
    {
      content = GameMessageManager.Instance().GetString(1133);
    }
    UipPromotePage promotePage = (UipPromotePage)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPromotePage));
    // The page opens only if it exists and is not already visible, so repeated calls while it is
    // up change nothing.
    if (promotePage && !promotePage.IsVisible())
    {
      promotePage.SetContent(content);
      promotePage.SetPageTag(pageTag);
      promotePage.ShowModal();
    }
  }
  public virtual bool OnPushOKClick(object obj)
  {
    // The link opens only for dialog type 2 with a non-empty link; the method returns true in
    // every case.
    if (mPushUnit != null && 2 == mPushUnit.ucDialogType && !string.IsNullOrEmpty(mPushUnit.GetLink()))
    {
      SystemCaller.Instance().OpenWebSite(mPushUnit.GetLink());
    }
    return true;
  }
  private bool OnPushCancelClick(object obj)
  {
    return true;
  }
}

/*
 * A settings page. OnShow sets the sound, music, gravity and vibrate checkboxes from stored
 * settings and looks up the about and help pages. Each checkbox change goes through
 * DoCheckBoxChange to a handler that stores the new value and applies it at once. The about and
 * help boxes open their pages if hidden. OnHide saves player settings and hides those pages if
 * they are open.
 */
using UnityEngine;
using System;
using CarPhy;

[Serializable]
public class UipSystem : UiPageValteLin
{
    #region texture
    public UiBox mBackground;
    public UiBox mTitle;
    public UiBox[] mBtnBg;
    public UiBox[] mBtnContext;

    public UiCheckBox mSoundSetting;
    public UiCheckBox mMusicSetting;
    public UiCheckBox mGravitySetting;
    public UiCheckBox mVibrateSetting;

    public UiCheckBox mAbout;
    public UiCheckBox mHelp;
    public UiCheckBox mDeleteAll;
    #endregion

    /// <summary>
    /// Looked up in OnShow, so they stay null until the page is first shown; every use checks them
    /// first.
    /// </summary>
    UipAbout mAboutPage;
    UipHelp mHelpPage;

    protected override void CreateChild()
    {
        AddControl(mBackground);
        AddControl(mTitle);
        AddControl(mBtnBg);
        AddControl(mBtnContext);
        AddControl(mSoundSetting);
        AddControl(mMusicSetting);
        AddControl(mGravitySetting);
        AddControl(mVibrateSetting);
        AddControl(mAbout);
        AddControl(mHelp);
    }

    protected override void OnShow()
    {
        // Checkbox states are reloaded from storage on each show, so they always reflect the saved
        // values.
        mSoundSetting.SetCheck(PlayerSetting.GetSoundOn());
        mMusicSetting.SetCheck(PlayerSetting.GetMusicOn());
        mGravitySetting.SetCheck(GravityManager.Instance().GetGravity());
        mVibrateSetting.SetCheck(PlayerSetting.GetVibrate());
        mAboutPage = (UipAbout)UiManager.Instance().GetUiPage(typeof(UipAbout));
        mHelpPage = (UipHelp)UiManager.Instance().GetUiPage(typeof(UipHelp));
    }

    protected override void OnHide()
    {
        // Player settings are written when the page hides; gravity is saved separately as soon as
        // it changes.
        PlayerSettingsManager.Instance().Save();

        if (mAboutPage && mAboutPage.IsVisible())
            mAboutPage.Hide();

        if (mHelpPage && mHelpPage.IsVisible())
            mHelpPage.Hide();
    }

    void DoCheckBoxChange(UiCheckBox checkBox)
    {
        // A null checkbox is ignored.
        if (checkBox == null)
            return;

        if (checkBox == mSoundSetting)
        {
            DoChangeSoundSetting(checkBox.IsCheck());
        }
        else if (checkBox == mMusicSetting)
        {
            DoChangeMusicSetting(checkBox.IsCheck());
        }
        else if (checkBox == mGravitySetting)
        {
            DoChangeGravitySetting(checkBox.IsCheck());
        }
        else if(checkBox == mVibrateSetting)
        {
            DoChangeVibrateSetting(checkBox.IsCheck());
        }
        else if (checkBox == mAbout)
        {
            // The about page is shown only when it was found and is not already visible, so
            // repeated clicks do nothing extra.
            if (mAboutPage && !mAboutPage.IsVisible())
                mAboutPage.Show();
        }
        else if (checkBox == mHelp)
        {
            if (mHelpPage && !mHelpPage.IsVisible())
                mHelpPage.Show();
        }
        else if (checkBox == mDeleteAll)
        {
            if (HotBloodRacing.Instance().IsDebug)
            {
            }
        }

    }

    bool ClearUp(object obj)
    {
        // Only in debug mode: wipes every stored player setting and quits the application; the
        // result is true either way.
        if (HotBloodRacing.Instance().IsDebug)
        {

            PlayerSettingsManager.Instance().DeleteAll();

            Application.Quit();
        }
        return true;
    }

    void DoChangeVibrateSetting(bool data)
    {
        PlayerSetting.SetVibrate(data);
        // Vibrate is called after every change, whether the option was switched on or off.
        CarPhy.VibrateManager.Instance().Vibrate();
    }
    void DoChangeGravitySetting(bool data)
    {
        GravityManager.Instance().SetGravity(data);
        GravityManager.Instance().SaveGravity();
    }


    void DoChangeMusicSetting(bool data)
    {
        PlayerSetting.SetMusicOn(data);

        // Checked gives 1 and unchecked gives 0; the value is stored globally and then applied to
        // the background music player's volume.
        G.MusicMax = data == true ? 1 : 0;

        Singleton<BgMusicPlayerManager>.Instance().SetVolume(G.MusicMax);
    }

    void DoChangeSoundSetting(bool data)
    {
        PlayerSetting.SetSoundOn(data);
        // Only the stored flag and the global maximum change here; no player is called.
        G.SoundMax = data == true ? 1 : 0;
    }

    public override void OnCheckBoxChanged(UiCheckBox checkbox)
    {
        // Every checkbox change on this page is routed through DoCheckBoxChange.
        DoCheckBoxChange(checkbox);
    }
}

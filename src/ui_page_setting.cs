/*
 * Settings page. On show it sets each check box from the stored sound, music, gravity and vibrate
 * settings, moves the six setting boxes in from offset positions, and starts two decorations
 * rocking without end. A toggled box goes through OnCheckBoxChanged to a handler that stores the
 * new value and applies it at once. The about and help boxes hide this page and open another one.
 * Settings are saved when the page hides.
 */
using UnityEngine;

[System.Serializable]
public class UipSetting : UiPageValteLin 
{

	public UiBox mBackground;
    public UiBox mDecorate1;
    public UiBox mDecorate2;

    /// <summary>
    /// Angle and leg time for the first decoration. With -35 and 3 seconds it swings to -35, then
    /// to 35, taking 3 seconds for each leg.
    /// </summary>
    public float mDecorateRotate = -35;
    public float mDecRotateTime = 3.0f;

    /// <summary>
    /// The same pair for the second decoration, which swings between -15 and 15.
    /// </summary>
    public float mDecorateRotate2 = -15;
    public float mDecRotateTime2 = 3.0f;

	public UiBox mDecoration;
	public UiBox mTitle;

	public UiSettingBox mSoundSettingBox;
	public UiSettingBox mMusicSettingBox;
	public UiSettingBox mGravitySettingBox;
	public UiSettingBox mVibrateSettingBox;
	public UiSettingBox mAboutBox;
	public UiSettingBox mHelpBox;
	
	
	protected override void CreateChild()
	{
		AddControl(mBackground);
        AddControl(mDecorate1);
        AddControl(mDecorate2);
        AddControl(mDecoration);
        AddControl(mTitle);
        AddControl(mSoundSettingBox);
        AddControl(mMusicSettingBox);
        AddControl(mGravitySettingBox);
        AddControl(mVibrateSettingBox);
        AddControl(mAboutBox);
        AddControl(mHelpBox);
		
	}


    protected override void OnShow()
    {
        mSoundSettingBox.mBtnBox.SetCheck(PlayerSetting.GetSoundOn());
        mMusicSettingBox.mBtnBox.SetCheck(PlayerSetting.GetMusicOn());
        mGravitySettingBox.mBtnBox.SetCheck(GravityManager.Instance().GetGravity());
        mVibrateSettingBox.mBtnBox.SetCheck(PlayerSetting.GetVibrate());

		// Each box is moved out by an offset, then eased back over 0.8 seconds to its layout
		// position while it fades in. Sound and vibrate come from -200 on x, about and help from
		// +200, music and gravity from 0. The top three come from -200 on y and the bottom three
		// from +200. Example: sound laid out at (100,50) starts at (-100,-150).
		Vector2 pos, startPos;
		{
			pos = mSoundSettingBox.GetPos();
			startPos = GlobalFunc.Vector2Add(pos, new Vector2(-200,-200));
			mSoundSettingBox.SetPos(startPos);
			mSoundSettingBox.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, pos), UiFadeIn.Create(0.8f)), 0.35f));
		}

		{
			pos = mMusicSettingBox.GetPos();
			startPos = GlobalFunc.Vector2Add(pos, new Vector2(0,-200));
			mMusicSettingBox.SetPos(startPos);
			mMusicSettingBox.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, pos), UiFadeIn.Create(0.8f)), 0.35f));
		}
		{
			pos = mGravitySettingBox.GetPos();
			startPos = GlobalFunc.Vector2Add(pos, new Vector2(0,200));
			mGravitySettingBox.SetPos(startPos);
			mGravitySettingBox.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, pos), UiFadeIn.Create(0.8f)), 0.35f));
		}
		{
			pos = mVibrateSettingBox.GetPos();
			startPos = GlobalFunc.Vector2Add(pos, new Vector2(-200,200));
			mVibrateSettingBox.SetPos(startPos);
			mVibrateSettingBox.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, pos), UiFadeIn.Create(0.8f)), 0.35f));
		}
		{
			pos = mAboutBox.GetPos();
			startPos = GlobalFunc.Vector2Add(pos, new Vector2(200,-200));
			mAboutBox.SetPos(startPos);
			mAboutBox.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, pos), UiFadeIn.Create(0.8f)), 0.35f));
		}
		{
			pos = mHelpBox.GetPos();
			startPos = GlobalFunc.Vector2Add(pos, new Vector2(200,200));
			mHelpBox.SetPos(startPos);
			mHelpBox.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, pos), UiFadeIn.Create(0.8f)), 0.35f));
		}
		
		{
			// Example: with -35, the sequence bounces into -35, then turns to 35 at an even pace.
			// Repeating forever keeps the decoration rocking for as long as the page runs the
			// action.
			UiIntervalAction rotateAction = UiSequence.Create(
                                                                UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
                                                                UiRotateTo.Create(mDecRotateTime, -mDecorateRotate));
			mDecorate1.RunUiAction(UiRepeatForever.Create(rotateAction));
		}
        {
            UiIntervalAction rotateAction = UiSequence.Create(
                                                                UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
                                                                UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2));
            mDecorate2.RunUiAction(UiRepeatForever.Create(rotateAction));
        }
    }

    protected override void OnHide()
    {
        // Settings are saved only here, so changes made on the page are kept once it hides.
        PlayerSettingsManager.Instance().Save();
    }

	/// <summary>
	/// Null is ignored, and a box that matches none of the six does nothing.
	/// </summary>
	void DoCheckBoxChange(UiCheckBox checkBox)
	{
		if (checkBox == null)
			return;
		if (checkBox == mSoundSettingBox.mBtnBox)
			DoChangeSoundSetting(checkBox.IsCheck());
		else if (checkBox == mMusicSettingBox.mBtnBox)
			DoChangeMusicSetting(checkBox.IsCheck());
		else if (checkBox == mGravitySettingBox.mBtnBox)
			DoChangeGravitySetting(checkBox.IsCheck());
		else if (checkBox == mVibrateSettingBox.mBtnBox)
			DoChangeVibrateSetting(checkBox.IsCheck());
		else if (checkBox == mAboutBox.mBtnBox)
		{
			// This page hides before the next one is shown.
			Hide();
			UiManager.Instance().ShowNextPage(typeof(UipSetting),"UipAbout");
		}
		else if (checkBox == mHelpBox.mBtnBox)
		{
			Hide();
			UiManager.Instance().ShowNextPage(typeof(UipSetting),"UipHelp");
		}
	}
	
	/// <summary>
	/// Only when the debug flag is set does this delete every stored setting and quit. It returns
	/// true in either case.
	/// </summary>
	bool ClearUp(System.Object obj)
	{
		if(HotBloodRacing.Instance().IsDebug){
			PlayerSettingsManager.Instance().DeleteAll();
			Application.Quit();
		}
		return true;
	}

	void DoChangeVibrateSetting(bool data)
	{
		PlayerSetting.SetVibrate(data);
        // Vibrates once, right after storing the choice.
        CarPhy.VibrateManager.Instance().Vibrate();
    }
	
	void DoChangeGravitySetting(bool data)
	{
		GravityManager.Instance().SetGravity( data);
        GravityManager.Instance().SaveGravity();
	}
	
	void DoChangeMusicSetting(bool data)
	{
		PlayerSetting.SetMusicOn( data);

        // Music is on or off, never in between: 1 when checked, 0 otherwise. The value goes to the
        // background music player at once.
        G.MusicMax = data == false ? 0 : 1;
        BgMusicPlayerManager.Instance().SetVolume(G.MusicMax);
	}

	void DoChangeSoundSetting(bool data)
	{
		PlayerSetting.SetSoundOn( data);
        
        // Sound only updates the global maximum; no player is told here.
        G.SoundMax = data == false ? 0 : 1;
    }
	
	public   override void OnCheckBoxChanged(UiCheckBox checkbox)
	{
		DoCheckBoxChange(checkbox);
	}
}

/// <summary>
/// One row of the settings page: a background, an icon, a name, and the check box that UipSetting
/// sets on show and compares against when a box changes.
/// </summary>
[System.Serializable]
public class UiSettingBox : UiControl
{

    public UiBox mBtnBg;
    public UiBox mIcon;
    public UiBox mBtnName;
    public UiCheckBox mBtnBox;

    public override void CreateChild()
    {
		AddChild(mBtnBg);
        AddChild(mIcon);
        AddChild(mBtnName);
        AddChild(mBtnBox);
    }

}

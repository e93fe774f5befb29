/*
 * Checks these pages and helpers through typed host commands and direct button calls. The settings
 * test switches sound, music, vibration and gravity off, visits about and help and quits; a second
 * start on the same prefs file must read every setting back. Other tests answer the device's edit
 * and share prompts, read through Device.Pending, with typed answers or Device.Answer, and check
 * table strings. The last tests feed markup to XMParser and to a 100-wide UIXMLabel, then compare
 * element types and laid-out rectangles.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Settings, about and help, the game's dialogs and toasts, typed text through the device's edit
/// dialog, sharing, and the rich-text label's parser and layout.
/// </summary>
public class SettingsTests
{
	/// <summary>
	/// Every test here starts through this wrapper, so the start-up notice is answered before the
	/// test taps anything.
	/// </summary>
	static GameHost StartAtHome(string prefs)
	{
		GameHost host = TestGame.StartAtHome(prefs);
		host.Type("ok");	// the device's notice at start: no payment service here
		host.Run(0.2f);
		return host;
	}

	static float MusicVolume()
	{
		// Reads the volume of the AudioSource on the object named BackgroundMusicPlayer: 0.8 with
		// music on, 0 with it off.
		return GameObject.Find("BackgroundMusicPlayer").GetComponent<AudioSource>().volume;
	}

	[Fact]
	public void SettingsLastToTheNextRunAndAboutAndHelpOpenFromThem()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = StartAtHome(prefs);
		Assert.Equal(0.8f, MusicVolume(), 3);

		// The top bar's settings button opens the settings page over the page shown, here the
		// career's chapter page.
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		UipStory story = TestGame.Page<UipStory>();
		UipTopBar bar = TestGame.Page<UipTopBar>();
		bar.OnButtonClick(bar.mSettingBtn, 0);
		UipSetting setting = TestGame.Page<UipSetting>();
		host.Run(1f);
		Assert.True(setting.IsVisible());
		Assert.False(story.IsVisible());
		Assert.True(setting.mSoundSettingBox.mBtnBox.IsCheck() && setting.mMusicSettingBox.mBtnBox.IsCheck());
		// Each typed click toggles one box from on to off; the music one drops the player's volume
		// to 0 within the short run that follows.
		host.Type("click UipSetting mSoundSettingBox.mBtnBox");
		host.Type("click UipSetting mMusicSettingBox.mBtnBox");
		host.Type("click UipSetting mVibrateSettingBox.mBtnBox");
		host.Type("click UipSetting mGravitySettingBox.mBtnBox");
		host.Run(0.2f);
		Assert.Equal(0f, MusicVolume());
		List<string> shown = new List<string>();
		Action<string> log = EngineHost.Log;
		// While show lists each control's state, log lines go only to the list and are not passed
		// on; the old logger comes back right after.
		EngineHost.Log = shown.Add;
		host.Type("show UipSetting");
		EngineHost.Log = log;
		Assert.Contains("[host] mSoundSettingBox.mBtnBox: False", shown);

		host.Type("click UipSetting mAboutBox.mBtnBox");
		host.Run(1f);
		UipAbout about = TestGame.Page<UipAbout>();
		Assert.True(about.IsVisible());
		Assert.False(setting.IsVisible());
		Assert.Equal(VersionManager.Instance().GetVersionString() + ":" + VersionManager.Instance().GetPlatformId(), about.mSPIDLbl.GetText());
		Assert.Same(about, about.mBack.GetParentPage());
		about.OnButtonClick(about.mBack, 0);
		host.Run(1f);
		Assert.False(about.IsVisible());
		Assert.True(setting.IsVisible());

		host.Type("click UipSetting mHelpBox.mBtnBox");
		host.Run(1f);
		UipHelp help = TestGame.Page<UipHelp>();
		Assert.True(help.IsVisible());
		Assert.Same(help, help.mBack.GetParentPage());
		help.OnButtonClick(help.mBack, 0);
		host.Run(1f);
		Assert.True(setting.IsVisible());
		// The top bar's back: to the chapter page, then home.
		bar.OnButtonClick(bar.mBackBtn, 0);
		host.Run(1f);
		Assert.False(setting.IsVisible());
		Assert.True(story.IsVisible());
		bar.OnButtonClick(bar.mBackBtn, 0);
		host.Run(1f);
		Assert.True(home.IsVisible());
		TestGame.Quit(host);

		// The second run plays nothing: the music stays silent and a sound plays at volume 0.
		host = StartAtHome(prefs);
		// The second start reads the four settings from the prefs file, and all are off.
		Assert.False(PlayerSetting.GetSoundOn() || PlayerSetting.GetMusicOn() || PlayerSetting.GetVibrate());
		Assert.False(GravityManager.Instance().GetGravity());
		Assert.Equal(0f, MusicVolume());
		Sound sound = Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
		// Sound keeps its AudioSource in the private field mSource, so it is read by reflection.
		// Volume 0 shows that the saved sound-off setting applies to new sounds.
		Assert.Equal(0f, ((AudioSource)typeof(Sound).GetField("mSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sound)).volume);

		bar = TestGame.Page<UipTopBar>();
		bar.OnButtonClick(bar.mSettingBtn, 0);
		setting = TestGame.Page<UipSetting>();
		host.Run(1f);
		Assert.False(setting.mSoundSettingBox.mBtnBox.IsCheck() || setting.mMusicSettingBox.mBtnBox.IsCheck() || setting.mVibrateSettingBox.mBtnBox.IsCheck());
		host.Type("click UipSetting mMusicSettingBox.mBtnBox");
		host.Run(0.2f);
		// Turning music back on restores the 0.8 volume.
		Assert.Equal(0.8f, MusicVolume(), 3);
	}

	[Fact]
	public void DialogButtonsRunTheirCallbacksAndAToastShowsThenGoes()
	{
		GameHost host = StartAtHome(TestGame.NewPrefsFile());
		List<string> calls = new List<string>();
		// Both callbacks record their name so the order of calls can be compared, and each returns
		// true.
		CallSysDialog call = new CallSysDialog();
		call.mOKCallBack = o => { calls.Add("ok"); return true; };
		call.mCancelCallBack = o => { calls.Add("cancel"); return true; };
		SystemCaller.Instance().CreateSysDialog(call);
		host.Run(0.5f);
		UipSystemDialog dialog = TestGame.Page<UipSystemDialog>();
		Assert.True(dialog.IsVisible() && dialog.mOKButton.IsVisible() && dialog.mCancelButton.IsVisible());
		SystemCaller.Instance().CreateSysDialog(new CallSysDialog());	// dropped while one is up
		dialog.OnButtonClick(dialog.mCancelButton, 0);
		host.Run(0.5f);
		Assert.False(dialog.IsVisible());
		// Only the cancel callback ran, and the dropped second dialog added no call.
		Assert.Equal(new[] { "cancel" }, calls);

		// The warning dialog has the OK button only.
		SystemCaller.Instance().CreateWarningDialog(call);
		host.Run(0.5f);
		// The visible dialog is picked out of all UipSystemDialog objects by its visibility.
		UipSystemDialog warning = (UipSystemDialog)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UipSystemDialog)), d => ((UipSystemDialog)d).IsVisible());
		Assert.False(warning.mCancelButton.IsVisible());
		host.Type("click UipSystemDialog mCancelButton");	// not shown: no tap reaches it
		host.Type("click UipSystemDialog mOKButton");
		host.Run(0.5f);
		Assert.False(warning.IsVisible());
		// OK ran once after the earlier cancel; the hidden cancel button added nothing.
		Assert.Equal(new[] { "cancel", "ok" }, calls);

		// The pet button of the home page is locked on a first run: it says so in a toast.
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mPetBtn, 0);
		host.Run(0.5f);
		UitSysTips tips = TestGame.Page<UitSysTips>();
		Assert.True(tips.IsVisible());
		// The toast's text is table message 1257, and after 3.5 s more it is hidden.
		Assert.Equal(GameMessageManager.Instance().GetString(1257), tips.mLabel.GetText());
		host.Run(3.5f);
		Assert.False(tips.IsVisible());
	}

	[Fact]
	public void TypedTextComesThroughTheDeviceEditDialogAndAnEmptyCodeIsRefused()
	{
		GameHost host = StartAtHome(TestGame.NewPrefsFile());
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mActiveExchangeBtn, 0);
		host.Run(0.5f);
		UipActiveExchange page = TestGame.Page<UipActiveExchange>();
		Assert.True(page.IsVisible());
		// The field gets a known rectangle, 100 to 300 across and 100 to 140 down, so the tap at
		// 200,120 lands inside it.
		page.mCodeEdit.SetPos(100, 100);	// where the page's layout would put the field
		page.mCodeEdit.SetWidth(200);
		page.mCodeEdit.SetHeight(40);

		host.Type("tap 200 120");
		host.Run(0.5f);
		// Device.Pending holds the prompt the device shows, and it must name the code length
		// limit.
		Assert.StartsWith("edit dialog", Device.Pending);
		Assert.Contains("up to " + ActiveExChangeManager.CDKEY_MAX_INPUT_LEN, Device.Pending);
		// With an edit dialog pending, typed text is its answer and lands in the field.
		host.Type("123456");
		host.Run(0.2f);
		Assert.Equal("123456", page.mCodeEdit.GetText());

		host.Type("click UipActiveExchange mCodeEdit");
		host.Run(0.5f);
		// Cancelling the device dialog keeps the field's earlier text.
		host.Type("cancel");
		host.Run(0.2f);
		Assert.Equal("123456", page.mCodeEdit.GetText());

		host.Type("tap 200 120");
		host.Run(0.5f);
		Device.Answer("");	// the device's dialog closed with nothing typed
		host.Run(0.2f);
		Assert.Equal("", page.mCodeEdit.GetText());
		page.OnButtonClick(page.mOKBtn, 0);
		host.Run(0.2f);
		// An empty code is refused on the page itself: warning text 1217 shows and the page stays
		// open.
		Assert.Equal(GameMessageManager.Instance().GetString(1217), page.mWarnLbl.GetText());
		Assert.True(page.IsVisible());
		page.OnButtonClick(page.mCancelBtn, 0);
		host.Run(0.2f);
		Assert.False(page.IsVisible());
	}

	[Fact]
	public void ShareTakesTheDeviceAnswerAndIsKeptForTheDay()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = StartAtHome(prefs);
		// The result pages as a race ends in them; their share button is tapped.
		UipRaceResult race = TestGame.Page<UipRaceResult>();
		race.Show();
		host.Run(1f);
		Assert.True(race.mWXReward.IsVisible());
		host.Type("click UipRaceResult mBtnShareWX");
		host.Run(0.2f);
		// The share prompt quotes message 10010, adds message 10012 and waits for ok or cancel.
		Assert.Equal("share \"" + GameMessageManager.Instance().GetString(10010) + "\" " + GameMessageManager.Instance().GetString(10012) + ": ok or cancel", Device.Pending);
		host.Type("cancel");
		host.Run(0.2f);
		Assert.True(race.mWXReward.IsVisible());
		// A cancelled share keeps the reward marker and isn't recorded for the day.
		Assert.False(ShareManager.Instance().isShareToday());
		race.Hide();

		UipGoldResult result = TestGame.Page<UipGoldResult>();
		result.Show();
		host.Run(1f);
		host.Type("click UipGoldResult mBtnShareWX");
		host.Run(0.2f);
		host.Type("ok");
		host.Run(0.2f);
		// An accepted share hides the reward marker and shows toast text 10019.
		Assert.False(result.mWXReward.IsVisible());
		Assert.Equal(GameMessageManager.Instance().GetString(10019), TestGame.Page<UitSysTips>().mLabel.GetText());
		TestGame.Quit(host);

		StartAtHome(prefs);
		// The share is read back from the prefs file on the next start.
		Assert.True(ShareManager.Instance().isShareToday());
	}

	[Fact]
	public void QuotedTextsOfTheTablesKeepTheirSpaces()
	{
		TestGame.Start(TestGame.NewPrefsFile());
		// Table texts whose quotes hold a trailing or leading space must keep that space.
		Assert.Equal("Clear reward: ", GameMessageManager.Instance().GetString(1215));
		Assert.Equal(" received", GameMessageManager.Instance().GetString(1103));
	}

	static List<XMElement> Parse(string text)
	{
		// The text is set before BeginParse, and GetElementList returns what that parse produced.
		XMParser parser = new XMParser();
		parser.SetText(text);
		parser.BeginParse();
		return parser.GetElementList();
	}

	[Fact]
	public void TheRichTextParserReadsTagsEscapesAndKeepsBrokenTagsAsText()
	{
		// A backslash escapes the next <, > or backslash, and the line break is dropped. The
		// unknown tag FOO stays as literal text, all in a single text element.
		List<XMElement> e = Parse("a\\<b\\\\c\\>d\nx<FOO/>y");
		Assert.Single(e);
		Assert.Equal("a<b\\c>dx<FOO/>y", ((XMElement_Text)e[0]).GetText());

		// A tag with no end is kept as text, angle bracket included.
		Assert.Equal("<TXT>open", ((XMElement_Text)Parse("<TXT>open")[0]).GetText());

		// Known tags become typed elements carrying their attributes, and the text between tags is
		// an element of its own.
		e = Parse("<TXT FontSize=\"20\">big</TXT>tail<BR H=\"30\"/><BR/><IMG W=\"3\" H=\"4\" >p.png</IMG><TXTBTN Name=\"go\">Go on</TXTBTN>");
		Assert.Equal(new[] { XMElement.EType.Text, XMElement.EType.Text, XMElement.EType.BR, XMElement.EType.BR, XMElement.EType.Image, XMElement.EType.TextBtn },
			e.ConvertAll(x => x.GetEleType()).ToArray());
		Assert.Equal("big", ((XMElement_Text)e[0]).GetText());
		Assert.Equal(20, ((XMElement_Text)e[0]).GetTextStyle().mXMSFontSize.GetSize());
		Assert.Equal("tail", ((XMElement_Text)e[1]).GetText());
		Assert.Equal(30, ((XMElement_BR)e[2]).GetSpecifyHeight());
		Assert.False(((XMElement_BR)e[3]).IsSpecifyHeight());
		XMElement_Image image = (XMElement_Image)e[4];
		Assert.Equal("p.png 3x4", image.GetTexturePath() + " " + image.GetTextureWidth() + "x" + image.GetTextureHeight());
		Assert.Equal("go:Go on", e[5].GetName() + ":" + ((XMElement_TextBtn)e[5]).GetText());
	}

	static string Layout(UIXMLabel label)
	{
		// One row per child control, giving object type, top-left corner and size, joined so a
		// whole layout compares as one string.
		List<string> rows = new List<string>();
		foreach (UiControl c in label.GetChildList())
		{
			Rect r = c.GetRect();
			rows.Add(((XMObject)c).GetObjType() + " " + r.x + "," + r.y + " " + r.width + "x" + r.height);
		}
		return string.Join("; ", rows);
	}

	[Fact]
	public void TheRichTextLabelWrapsBreaksPlacesImagesAndAligns()
	{
		TestGame.Start(TestGame.NewPrefsFile());
		UIXMLabel label = TestGame.Page<UipXMLabel>().mText;
		label.SetWidth(100);
		label.SetMultiline(true);
		// At font size 20 a letter is 10 wide and a line 25 high.
		label.SetText("<TXTS FontSize=\"20\"/>abcdefghijklmno<BR/><BR H=\"30\"/><IMG W=\"50\" H=\"40\">i</IMG>xyz<IMG W=\"50\" H=\"10\">j</IMG><TXTBTN Name=\"more\">mnopqrs</TXTBTN>");
		// The 15-letter run is 150 wide: 9 letters fill row one, and 6 go to row two at y 25. The
		// first BR ends that row at y 50, and the 30-high one moves on to y 80. The 40-high image
		// sets that row's height, so the next row starts at 120. The button's 7 letters split 4
		// and 3, the last 3 on a row at y 145.
		Assert.Equal(
			"Text 0,0 90x25; Text 0,25 60x25; " +	// a run is cut where it reaches the line's end
			"Image 0,80 50x40; Text 50,80 30x25; " +	// after a blank line of 30
			"Image 0,120 50x10; TextBtn 50,120 40x25; TextBtn 0,145 30x25",	// an image that doesn't fit starts a line
			Layout(label));

		label.SetTotalAlign(ETotalAlign_H.Center, ETotalAlign_V.Top);
		// Centred in 100: a 90-wide row starts at 5, a 60-wide one at 20, and the image row of 50
		// + 30 = 80 at 10.
		Assert.StartsWith("Text 5,0 90x25; Text 20,25 60x25; Image 10,80", Layout(label));

		label.SetMultiline(false);	// one row: breaks are ignored and nothing wraps
		label.SetTotalAlign(ETotalAlign_H.Left, ETotalAlign_V.Top);
		// On one row each item starts where the last ended: 150, then 150 + 50 = 200, 200 + 30 =
		// 230, 230 + 50 = 280, and the button keeps its whole 70.
		Assert.Equal("Text 0,0 150x25; Image 150,0 50x40; Text 200,0 30x25; Image 230,0 50x10; TextBtn 280,0 70x25", Layout(label));
	}
}

using System;
using UnityEngine;

/// <summary>
/// The tutorial race: a normal speed race (it uses the normal-speed data) run as the Tutorial
/// mode, so the tutorial's traffic and tips apply. Once the countdown is over it shows the in-race
/// lessons one after another (step 5 steering, 6 nitro, 7 missile, 8 shadow, 9 shield; UipInRace
/// shows each and its button answers it) and, when the result is up, hands on to step 10.
/// </summary>
[Serializable]
public class GCTutorial : GCNormalSpeed
{
	public float mLessonWait = 2f;

	private bool mPlaying;
	private float mWait;

	public GCTutorial()
	{
		SetMode(EGameCtrlMode.Tutorial);
	}

	/// <summary>
	/// Starts the first run's race on the first career stage, as CareerManager starts a stage, in
	/// the Tutorial mode.
	/// </summary>
	public static bool Begin()
	{
		CareerData career = CareerManager.Instance().GetCareer(1);
		CareerChildData ccd = career == null ? null : career.mChildData[0];
		LevelData levelData = ccd == null ? null : LevelDataManager.Instance().GetData(ccd.mMapId);
		if (levelData == null)
			return false;
		Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Tutorial);
		// As CareerBegin: the result page leaves the story race through the last career stage.
		CareerManager.Instance().SetLastCareerChildData(ccd);
		CareerManager.Instance().DoNormalSpeed(ccd, levelData);
		return true;
	}

	public override void OnMatchBeginCountDown()
	{
		base.OnMatchBeginCountDown();
		mPlaying = true;
		mWait = 0f;
	}

	public override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		TutorialMaskManager tutorial = TutorialMaskManager.Instance();
		int step = tutorial.GetCurrStep();
		UiPage result = Singleton<UiManager>.Instance().GetUiPage(typeof(UipRaceResult));
		if (step < 10 && result && result.IsVisible())
		{
			tutorial.GoOnTutorial(10);
			return;
		}
		if (!mPlaying || step >= 9 && !tutorial.GetUipTutorialMask().IsVisible())
			return;
		// A lesson on screen holds the race (time is stopped) until its own input answers it: a tap
		// on the steering hint (UipTutorialMask), the lesson's button (UipInRace).
		if (tutorial.GetUipTutorialMask().IsVisible())
		{
			mWait = 0f;
			return;
		}
		mWait += deltaTime;
		if (mWait < mLessonWait)
			return;
		mWait = 0f;
		step = step < 5 ? 5 : step + 1;
		if (step == 7)
			tutorial.CreateSampleCar();
		else if (step == 9)
			tutorial.CreateMissile();
		tutorial.GoOnTutorial(step);
	}
}

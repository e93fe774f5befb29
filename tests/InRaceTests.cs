// owner: inrace
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static RaceTests;

/// <summary>
/// Inside a normal speed race (career stage 1-1): pickups, props, combos, zones, trigger objects,
/// weather and effects, driven through the game's own handlers.
/// </summary>
public class InRaceTests : IDisposable
{
	readonly List<string> mLog = new List<string>();
	readonly Action<string> mOldLog = EngineHost.Log;

	public InRaceTests() { EngineHost.Log = s => mLog.Add(s); }
	public void Dispose() { EngineHost.Log = mOldLog; }

	void NoException() { string e = mLog.Find(l => l.Contains("Exception")); Assert.True(e == null, e); }

	/// <summary>Home, career stage 1-1 with the first car bought, tips closed, countdown run out.</summary>
	GameHost StartRace()
	{
		GameHost host = RaceTests.CareerRace(TestGame.NewPrefsFile());
		host.Run(4.5f);
		return host;
	}

	/// <summary>The in-race prop buttons with props in stock: the missile fired from the back of
	/// the grid stops the car ranked just ahead, the accelerate prop takes the host past its top
	/// speed; each use takes one prop from the stock.</summary>
	[Fact]
	public void AMissileStopsTheCarAheadAndTheAcceleratePropSpeedsTheHostUp()
	{
		GameHost host = StartRace();
		UipInRace page = TestGame.Page<UipInRace>();
		PlayerInfoManager.Instance().PropAddition(1, 1);
		PlayerInfoManager.Instance().PropAddition(2, 1);
		Drive(host, 1f);
		List<Player> ranks = PlayerRankManager.Instance().GetRankPlayerList();
		Player ahead = ranks[ranks.IndexOf(Host()) - 1];
		host.Type("show UipInRace");
		Assert.Contains("[host] mRankNumber._curRound: " + (ranks.IndexOf(Host()) + 1), mLog);
		Assert.Contains("[host] mRoundNumber._totalRound: 2", mLog);
		int missiles = PlayerInfoManager.Instance().GetPropCount(2);

		page.OnTouchCtrlDown(page.mAttackBtn);
		Assert.Equal(missiles - 1, PlayerInfoManager.Instance().GetPropCount(2));
		bool hit = false;
		for (int k = 0; k < 50 && !hit; k++)
		{
			Drive(host, 0.1f);
			hit = ahead.GetPlayerCraft().IsInvincible() && ahead.GetPlayerCraft().GetCurSpeed() == 0f;
		}
		Assert.True(hit);
		Assert.All(ranks.FindAll(p => p != ahead), p => Assert.False(p.GetPlayerCraft().IsInvincible()));

		Drive(host, 2f);
		float top = Host().GetPlayerCraft().GetCurSpeed();
		int accs = PlayerInfoManager.Instance().GetPropCount(1);
		page.OnTouchCtrlDown(page.mAccBtn);
		Drive(host, 1f);
		Assert.True(Host().GetPlayerCraft().GetCurSpeed() > top * 1.2f);
		Assert.Equal(accs - 1, PlayerInfoManager.Instance().GetPropCount(1));
		NoException();
		TestGame.Quit(host);
	}

	/// <summary>The car as its model would carry it: a box collider child, the craft's behaviour on
	/// the root (CraftBase adds it only when the model has the collider; blank models have none).</summary>
	static GameObject CarCollider()
	{
		CraftBase craft = Host().GetPlayerCraft();
		GameObject box = new GameObject("collider");
		box.transform.parent = craft.GetNativeObj().transform;
		box.AddComponent<BoxCollider>();
		craft.GetNativeObj().AddComponent<CraftBehaviour>().Initialize(craft);
		return box;
	}

	/// <summary>The engine's trigger call for the car entering a scene object of the tag.</summary>
	static void Enter(string tag, GameObject car)
	{
		GameObject item = new GameObject(tag);
		item.AddComponent<TagObjectBehaviour>().Initialize(TagObjectManager.Instance().GetTagObject(tag));
		item.GetComponent<TagObjectBehaviour>().OnTriggerEnter(car.GetComponent<BoxCollider>());
	}

	/// <summary>Pickups met on the track: a gas canister boosts the host and may hand it a prop whose
	/// effect the item button starts, coins and a fragment are counted, a reset trigger stops the car;
	/// the coins show on the result page and reach the wallet with the rank reward.</summary>
	[Fact]
	public void PickupsOnTheTrackBoostTheHostGiveItPropsAndCoinsPaidAtTheEnd()
	{
		GameHost host = StartRace();
		uint money = WalletManager.Instance().GetCurrMoney();
		UipInRace page = TestGame.Page<UipInRace>();
		CraftBase craft = Host().GetPlayerCraft();
		GameObject car = CarCollider();
		Drive(host, 3f);
		float top = craft.GetCurSpeed();

		Enter("TAccelerate1", car);
		Drive(host, 0.5f);
		Assert.True(craft.GetCurSpeed() > top * 1.2f);
		// Half the canisters hand a prop, a quarter of those the N2O one; a new prop replaces the held one.
		for (int i = 0; i < 200 && Field<int>(page, "mPickupItemID") != 1; i++) Enter("TAccelerate1", car);
		Assert.Equal(1, Field<Prop>(Host(), "mStoreProps").GetTemplate().mID);
		Drive(host, 4f);
		Assert.Equal(top, craft.GetCurSpeed(), 1);
		page.OnTouchCtrlDown(page.mUseItemTouch);
		Drive(host, 0.5f);
		Assert.True(EffectManager.Instance().IsCoEffectKindExist(EffectFactory.PROP_START_ID + 3, (uint)Host().GetPlayerId()));
		Assert.Equal(-1, Field<int>(page, "mPickupItemID"));
		Assert.Null(Field<Prop>(Host(), "mStoreProps"));

		for (int i = 0; i < 3; i++) Enter("TMoney", car);
		Enter("TOTFragment", car);
		Assert.Equal(30, Host().GetMoney());
		Assert.Equal(1, Host().GetFrgment());
		Drive(host, 4f);
		Enter("TReset1", car);
		Drive(host, 0.5f);
		Assert.Equal(0f, craft.GetCurSpeed());

		for (int i = 0; i < 200 && !TestGame.Page<UipRaceResult>().IsVisible(); i++) Drive(host, 1f);
		host.Run(4f);
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		Assert.True(result.IsVisible());
		Assert.Equal(30u, result.mMidPad.mPickUpMoney.GetTargetValue());
		Assert.Equal(money + 30u + result.mMidPad.mLvlMoney.GetTargetValue(), WalletManager.Instance().GetCurrMoney());
		NoException();
		TestGame.Quit(host);
	}

	/// <summary>A slow-down box that the car runs into takes from its speed while its effect lasts;
	/// a force column facing against the car brakes it, one facing along pushes it ahead, and so
	/// does a water column.</summary>
	[Fact]
	public void ASlowDownBoxAndForceColumnsBrakeOrPushTheHost()
	{
		GameHost host = StartRace();
		CraftBase craft = Host().GetPlayerCraft();
		GameObject car = CarCollider();
		Drive(host, 3f);
		float top = craft.GetCurSpeed();
		GameObject box = new GameObject("TSlowDown1");
		box.AddComponent<TagObjectBehaviour>().Initialize(TagObjectManager.Instance().GetTagObject("TSlowDown1"));
		box.GetComponent<TagObjectBehaviour>().OnCollisionEnter(new Collision { collider = craft.GetNativeObj().AddComponent<BoxCollider>() });
		Drive(host, 0.4f);
		Assert.True(craft.GetCurSpeed() < top);
		Drive(host, 2f);
		Assert.Equal(top, craft.GetCurSpeed(), 1);

		Func<string, float, float> column = (tag, turn) =>
		{
			GameObject go = new GameObject(tag);
			go.transform.rotation = craft.GetRotation() * Quaternion.Euler(0, turn, 0);
			go.AddComponent<TagObjectBehaviour>().Initialize(TagObjectManager.Instance().GetTagObject(tag));
			go.GetComponent<TagObjectBehaviour>().OnTriggerEnter(car.GetComponent<BoxCollider>());
			Drive(host, 0.3f);
			float ahead = Vector3.Dot(craft.GetVelocity(), craft.GetRotation() * Vector3.forward);
			Drive(host, 2f);
			return ahead;
		};
		Assert.True(column("TForce2", 180f) < top - 5f);
		Assert.True(column("TForce2", 0f) > top + 5f);
		Assert.True(column("TForce1", 0f) > top + 5f);
		NoException();
		TestGame.Quit(host);
	}

	static EComboType Combo(UiComboDataPad pad) { return Field<EComboType>(pad, "mCurType"); }

	/// <summary>The combo pad of the race page: five seconds without a crash count one, a hard turn
	/// at speed drifts and counts the drift's length until the car straightens (the drift counter
	/// then starts again from nothing), and a ghosted car passing through another counts an
	/// overtake with its small jet.</summary>
	[Fact]
	public void CleanDrivingDriftsAndOvertakesCountOnTheComboPad()
	{
		GameHost host = StartRace();
		UipInRace page = TestGame.Page<UipInRace>();
		UiComboDataPad pad = page.mComboPad;
		host.Type("hold UpArrow");
		host.Run(5f);
		Assert.Equal(EComboType.ECT_CraftCrash, Combo(pad));
		Assert.Equal(1, pad.mComboValue.GetCurValue());

		host.Type("hold LeftArrow");
		host.Run(2f);
		Assert.Equal(CarPhy.ECAR_STATE.DRIFT, Host().GetPlayerCraft().GetCarAi().CURRENT_CAR_STATE);
		Assert.Equal(EComboType.ECT_CraftDrift, Combo(pad));
		int drift = pad.mComboValue.GetCurValue();
		Assert.True(drift > 50);
		host.Type("release LeftArrow");
		host.Run(0.5f);
		Assert.Equal(CarPhy.ECAR_STATE.NORMAL, Host().GetPlayerCraft().GetCarAi().CURRENT_CAR_STATE);
		Assert.Equal(0f, Field<float>(Field<CraftDriftData>(ComboDataCollector.Instance(), "mCraftDriftData"), "mComboValue"));
		host.Run(4f);
		Assert.Equal(EComboType.ECT_None, Combo(pad));

		PlayerInfoManager.Instance().PropAddition(3, 1);
		host.Run(0.1f);
		page.OnTouchCtrlDown(page.mShadowBtn);
		Assert.False(Host().GetPlayerCraft().CanCollision());
		CarCollider();
		GameObject other = new GameObject("collider");
		other.transform.parent = PlayerManager.Instance().GetAllPlayerArray()[1].GetPlayerCraft().GetNativeObj().transform;
		Collision hit = new Collision { collider = other.AddComponent<BoxCollider>() };
		hit.contacts = new[] { new ContactPoint { point = Host().GetPosition() } };
		Host().GetPlayerCraft().GetNativeObj().GetComponent<CraftBehaviour>().OnCollisionEnter(hit);
		host.Run(0.1f);
		Assert.Equal(EComboType.ECT_CraftSurpass, Combo(pad));
		Assert.Equal(1, pad.mComboValue.GetCurValue());
		NoException();
		TestGame.Quit(host);
	}

	/// <summary>Reset zones, as ZoneObjectManager starts them for a car on their colour: the
	/// immediate one stops the host at once, the delayed one after its warning; both are for the
	/// host only, so a computer car on them drives on.</summary>
	[Fact]
	public void ResetZonesStopTheHostAtOnceOrAfterTheirWarningButNotTheComputerCars()
	{
		GameHost host = StartRace();
		List<ZoneObjectTemplate> zones = Field<List<ZoneObjectTemplate>>(ZoneObjectManager.Instance(), "mTemplates");
		ZoneObjectTemplate imme = zones.Find(t => t.mType == ZoneType.ResetImme), delay = zones.Find(t => t.mType == ZoneType.ResetDelay);
		CraftBase craft = Host().GetPlayerCraft();
		Drive(host, 3f);

		ZoneObject zone = imme.CreateInstance((uint)Host().GetPlayerId());
		zone.Initialize();
		Drive(host, 0.3f);
		Assert.Equal(0f, craft.GetCurSpeed());
		zone.Terminate();
		Drive(host, 5f);
		float top = craft.GetCurSpeed();
		Assert.True(top > 50f);

		zone = delay.CreateInstance((uint)Host().GetPlayerId());
		zone.Initialize();
		Drive(host, 0.5f);
		Assert.Equal(top, craft.GetCurSpeed());
		Drive(host, 1.5f);
		Assert.Equal(0f, craft.GetCurSpeed());
		zone.Terminate();

		Player ai = PlayerManager.Instance().GetAllPlayerArray()[1];
		float aiSpeed = ai.GetPlayerCraft().GetCurSpeed();
		zone = imme.CreateInstance((uint)ai.GetPlayerId());
		zone.Initialize();
		host.Run(0.3f);
		Assert.True(ai.GetPlayerCraft().GetCurSpeed() >= aiSpeed && aiSpeed > 0f);
		NoException();
		TestGame.Quit(host);
	}

	/// <summary>Force zones, as ZoneObjectManager starts them for the host: the persistent
	/// accelerate zone's forward push (the terrain N2O) carries the host well past its top speed
	/// while it lasts, the gravity zone pushes it down; both fade once the zone ends.</summary>
	[Fact]
	public void AccelerateAndGravityZonesPushTheHost()
	{
		GameHost host = StartRace();
		List<ZoneObjectTemplate> zones = Field<List<ZoneObjectTemplate>>(ZoneObjectManager.Instance(), "mTemplates");
		CraftBase craft = Host().GetPlayerCraft();
		Drive(host, 4f);
		Func<float> ahead = () => Vector3.Dot(craft.GetVelocity(), craft.GetRotation() * Vector3.forward);
		float top = craft.GetCurSpeed();
		Assert.InRange(ahead(), top - 1f, top + 1f);

		ZoneObject zone = zones.Find(t => t.mType == ZoneType.AcceleratePersist).CreateInstance((uint)Host().GetPlayerId());
		zone.Initialize();
		Drive(host, 2f);
		Assert.True(ahead() > top * 1.2f);
		zone.Terminate();
		Drive(host, 3f);
		Assert.InRange(ahead(), top - 1f, top + 1f);

		zone = zones.Find(t => t.mType == ZoneType.GravityPersist).CreateInstance((uint)Host().GetPlayerId());
		zone.Initialize();
		Drive(host, 0.5f);
		Assert.True(craft.GetVelocity().y < -5f);
		zone.Terminate();
		Drive(host, 3f);
		Assert.Equal(0f, craft.GetVelocity().y, 1);
		NoException();
		TestGame.Quit(host);
	}

	/// <summary>The race's weathers run from the scene's start and follow the camera; a weather
	/// section (here the snow's) stops that weather's particles while the watched host is inside it
	/// and lets them fall again once it leaves; the other weathers go on.</summary>
	[Fact]
	public void AWeatherSectionStopsItsWeatherWhileTheHostIsInside()
	{
		GameHost host = StartRace();
		List<Weather> weathers = Field<List<Weather>>(WeatherManager.Instance(), "mWeathers");
		WeatherEffect snow = Field<List<WeatherEffect>>(weathers.Find(w => w is WFSnow), "mEffects")[0];
		WeatherEffect leaf = Field<List<WeatherEffect>>(weathers.Find(w => w is WFLeaf), "mEffects")[0];
		Assert.All(weathers, w => Assert.True(w.IsStart()));
		// The emitters that the particle prefabs would carry.
		ParticleEmitter snowing = Field<GameObject>(snow, "mGameObject").AddComponent<ParticleEmitter>();
		ParticleEmitter leaves = Field<GameObject>(leaf, "mGameObject").AddComponent<ParticleEmitter>();
		Drive(host, 1f);
		Assert.Equal(-4f, snowing.localVelocity.y, 1);
		Assert.True((Field<GameObject>(snow, "mGameObject").transform.position - Camera.main.transform.position).magnitude < 30f);

		GameObject car = CarCollider();
		GameObject section = new GameObject("TWeaSnow1");
		section.AddComponent<TagObjectBehaviour>().Initialize(TagObjectManager.Instance().GetTagObject("TWeaSnow1"));
		section.GetComponent<TagObjectBehaviour>().OnTriggerEnter(car.GetComponent<BoxCollider>());
		Drive(host, 0.5f);
		Assert.False(snowing.emit);
		Assert.True(leaves.emit);
		section.GetComponent<TagObjectBehaviour>().OnTriggerExit(car.GetComponent<BoxCollider>());
		Drive(host, 0.5f);
		Assert.True(snowing.emit);
		NoException();
		TestGame.Quit(host);
	}

	/// <summary>Prop boxes stand at the level's prop points from the race's start; the host
	/// driving into one gets a prop and the box is gone, and it comes back at its point five
	/// seconds later.</summary>
	[Fact]
	public void PropBoxesStandAtTheLevelsPointsAndComeBackAfterTheHostTakesOne()
	{
		GameHost host = StartRace();
		SceneObject box = SceneObjectManager.Instance().GetSceneObject(PropBoxManager.Instance().GetSOID(0));
		Assert.NotNull(SceneObjectManager.Instance().GetSceneObject(PropBoxManager.Instance().GetSOID(1)));
		Assert.Equal(new Vector3(150, 0, 150), box.GetActor().transform.position);
		GameObject car = CarCollider();
		Drive(host, 1f);
		Assert.Null(Field<Prop>(Host(), "mStoreProps"));

		box.GetActor().GetComponent<SceneObjectBehaviour>().OnTriggerEnter(car.GetComponent<BoxCollider>());
		Drive(host, 0.5f);
		Assert.NotNull(Field<Prop>(Host(), "mStoreProps"));
		Assert.Equal(0, PropBoxManager.Instance().GetSOID(0));
		Assert.False(box.GetActor());
		Drive(host, 5f);
		SceneObject again = SceneObjectManager.Instance().GetSceneObject(PropBoxManager.Instance().GetSOID(0));
		Assert.Equal(new Vector3(150, 0, 150), again.GetActor().transform.position);
		NoException();
		TestGame.Quit(host);
	}
}

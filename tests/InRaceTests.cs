// owner: inrace
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Inside a normal speed race (career stage 1-1): pickups, props, combos, zones, trigger objects,
/// weather and effects, driven through the game's own handlers.
/// </summary>
public class InRaceTests
{
	readonly List<string> mLog = new List<string>();

	static T Field<T>(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new MissingFieldException(name);
	}
	static Player Host() { return PlayerManager.Instance().GetHostPlayer(); }

	/// <summary>Home, career stage 1-1 with the first car bought, tips closed, countdown run out.</summary>
	GameHost StartRace()
	{
		GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
		if (Device.Pending != null) host.Type("ok");
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		UipStory story = TestGame.Page<UipStory>();
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(2f);
		UipSubCareer sub = TestGame.Page<UipSubCareer>();
		sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
		host.Run(1f);
		UipRaceReady ready = TestGame.Page<UipRaceReady>();
		if (!GarageManager.Instance().IsSelectedCarBuy())
		{
			ready.OnButtonClick(Field<UiButton>(ready, "mGoOnBtn"), 0);
			UipSystemDialog dialog = (UipSystemDialog)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UipSystemDialog)), o => ((UipSystemDialog)o).IsVisible());
			dialog.OnButtonClick(dialog.mOKButton, 0);
			host.Run(1f);
			UipCarShop shop = TestGame.Page<UipCarShop>();
			shop.OnButtonClick(shop.mBuyBtn, 0);
			host.Run(1f);
			shop.OnButtonClick(shop.mBackBtn, 0);
			host.Run(1f);
		}
		ready.OnButtonClick(Field<UiButton>(ready, "mGoOnBtn"), 0);
		for (int i = 0; i < 10 && !TestGame.Page<UipNormalSpeedTips>().IsVisible(); i++) host.Run(1f);
		UipNormalSpeedTips tips = TestGame.Page<UipNormalSpeedTips>();
		if (tips.IsVisible()) tips.OnButtonClick(tips.mOKBtn, 0);
		host.Run(4.5f);
		return host;
	}

	/// <summary>Holds the accelerator and steers toward the checkpoint after the host's last one.</summary>
	static void Drive(GameHost host, float seconds)
	{
		host.Type("hold UpArrow");
		for (float t = 0; t < seconds; t += GameHost.FrameStep)
		{
			Player p = Host();
			CheckPoint[] cps = LevelManager.Instance().GetCurrentLevel().GetCheckpointList();
			int next = (p.GetRaceInfo().GetCurCheckPointID() + 1) % cps.Length;
			Vector3 to = cps[next].GetPoint() - p.GetPosition();
			if (to.magnitude < 25f) to = cps[(next + 1) % cps.Length].GetPoint() - p.GetPosition();
			float side = Vector3.Cross(p.GetRotation() * Vector3.forward, to.normalized).y;
			host.Type((side > 0.05f ? "hold" : "release") + " RightArrow");
			host.Type((side < -0.05f ? "hold" : "release") + " LeftArrow");
			host.Run(GameHost.FrameStep);
		}
	}

	/// <summary>The in-race prop buttons with props in stock: the missile fired from the back of
	/// the grid stops the car ranked just ahead, the accelerate prop takes the host past its top
	/// speed; each use takes one prop from the stock.</summary>
	[Fact]
	public void AMissileStopsTheCarAheadAndTheAcceleratePropSpeedsTheHostUp()
	{
		Action<string> old = EngineHost.Log;
		EngineHost.Log = s => mLog.Add(s);
		try
		{
			GameHost host = StartRace();
			UipInRace page = TestGame.Page<UipInRace>();
			PlayerInfoManager.Instance().PropAddition(1, 1);
			PlayerInfoManager.Instance().PropAddition(2, 1);
			Drive(host, 1f);
			List<Player> ranks = PlayerRankManager.Instance().GetRankPlayerList();
			Player ahead = ranks[ranks.IndexOf(Host()) - 1];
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
			Assert.DoesNotContain(mLog, l => l.Contains("Exception"));
			TestGame.Quit(host);
		}
		finally { EngineHost.Log = old; }
	}

	/// <summary>The host's boost flames, built on its tail pipe: each boost kind plays its own unit
	/// (the scene speed-up its 2 s flame, the small jet its 0.5 s one).</summary>
	[Fact]
	public void EachBoostKindPlaysItsOwnFlame()
	{
		GameHost host = StartRace();
		CraftBase craft = Host().GetPlayerCraft();
		Transform node = craft.GetNativeObj().transform;
		foreach (string n in (CarEffectManager.mEffectRootStr + "TailPipe/Pipe1").Split('/'))
		{
			Transform c = node.Find(n);
			if (c == null) { c = new GameObject(n).transform; c.parent = node; }
			node = c;
		}
		CarEffectManager.Instance().InitEffects();
		EffectUnit[] all = Field<Dictionary<int, CarEffectUnit>>(CarEffectManager.Instance(), "mDictCarEffect")[Host().GetPlayerId()].mUnits;
		Assert.Equal(3, all.Length);
		Assert.Equal(2f, all[CarEffectType.GetIndex((int)ECAR_EFFECT_TYPE.SceneSpeedUp)].mEffects[0].mLifeTime);
		Assert.Equal(0.5f, all[CarEffectType.GetIndex((int)ECAR_EFFECT_TYPE.SmallJet)].mEffects[0].mLifeTime);
		TestGame.Quit(host);
	}

	[Fact]
	public void ProbePickup()
	{
		Action<string> old = EngineHost.Log;
		System.IO.StreamWriter w = new System.IO.StreamWriter("/tmp/inrace/probe2.txt") { AutoFlush = true };
		EngineHost.Log = s => { mLog.Add(s); w.WriteLine("[" + Time.time.ToString("F2") + "] " + s); };
		try
		{
			GameHost host = StartRace();
			UipInRace page = TestGame.Page<UipInRace>();
			CraftBase craft = Host().GetPlayerCraft();
			GameObject car = craft.GetNativeObj();
			car.AddComponent<BoxCollider>();
			car.AddComponent<CraftBehaviour>().Initialize(craft);
			Drive(host, 3f);
			EngineHost.Log("=== before speed " + craft.GetCurSpeed());
			TagObject acc = TagObjectManager.Instance().GetTagObject("TAccelerate1");
			GameObject can = ObjectLoader.LoadGameObject("Effect/Prop/DanQiGuan/DanQiGuan");
			UnityEngine.Random.seed = 1;
			for (int k = 0; k < 6; k++)
			{
				acc.OnTriggerEnter(can, car.GetComponentInChildren<BoxCollider>().gameObject);
				for (int j = 0; j < 6; j++) { Drive(host, 0.1f); EngineHost.Log("=== speed " + craft.GetCurSpeed() + " item " + Field<int>(page, "mPickupItemID") + " store " + (Field<Prop>(Host(), "mStoreProps") == null ? 0 : Field<Prop>(Host(), "mStoreProps").GetTemplate().mID)); }
			}
			page.OnTouchCtrlDown(page.mUseItemTouch);
			for (int j = 0; j < 30; j++) { Drive(host, 0.1f); EngineHost.Log("=== used speed " + craft.GetCurSpeed() + " item " + Field<int>(page, "mPickupItemID") + " shield " + Host().GetProperty(2) + " col " + craft.CanCollision()); }
		}
		finally { EngineHost.Log = old; w.Close(); }
	}
}

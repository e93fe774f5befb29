using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's online requests against the game server's stand-in (a process on the port that
/// config/ip.csv names), and with it stopped.
/// </summary>
public class OnlineTests
{
	const int Port = 18600;

	/// <summary>Runs frames, taking some real time, until done (the stand-in answers in real time).</summary>
	static void RunUntil(GameHost host, Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.ElapsedMilliseconds < 10000)
		{
			host.Run(0.1f);
			Thread.Sleep(10);
		}
		host.Run(0.2f);
	}

	static UipSystemDialog Dialog()
	{
		return Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UipSystemDialog)), d => ((UipSystemDialog)d).IsVisible()) as UipSystemDialog;
	}

	static string DialogText(GameHost host)
	{
		RunUntil(host, () => Dialog() != null);
		UipSystemDialog dialog = Dialog();
		Assert.NotNull(dialog);
		string text = dialog.mText.GetText();
		dialog.OnButtonClick(dialog.mOKButton, 0);
		host.Run(0.5f);
		return text;
	}

	static string Text(int id)
	{
		return GameMessageManager.Instance().GetString(id);
	}

	/// <summary>
	/// TestGame.Start, with the network's static state also as a new process has it (no game
	/// server address known yet).
	/// </summary>
	static GameHost Start(string prefs)
	{
		NetworkManager.SetGSAddr(null);
		G.GameClient_GS = null;
		return TestGame.Start(prefs);
	}

	static UipHome Home(GameHost host)
	{
		UipFirstMain first = TestGame.Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		return TestGame.Page<UipHome>();
	}

	[Fact]
	public void EachRequestShowsTheServersAnswerInTheGame()
	{
		using (GameServerProcess server = GameServerProcess.Start(Port))
		{
			// The start asks the directory for the game server, then sends the player's data and
			// gets the switches, with the server's notice; the promotion button shows it.
			GameHost host = Start(TestGame.NewPrefsFile());
			RunUntil(host, () => GamePusherManager.Instance().IsAutoShow());
			Assert.True(server.WaitFor("user data", 1000));
			Assert.Contains(server.Lines(), l => l.StartsWith("user info"));
			UipHome home = Home(host);
			home.OnButtonClick(home.mPromoteBtn, 0);
			host.Run(0.5f);
			Assert.True(TestGame.Page<UipPromotePage>().IsVisible());
			Assert.Equal(GameServerStandIn.NoticeText, TestGame.Page<UipPromotePage>().mContent.GetText());
			TestGame.Page<UipPromotePage>().Hide();
			// As a pop-up message the notice shows once.
			Singleton<PopMessageManager>.Instance().ShowPushMessage();
			Assert.True(TestGame.Page<UipPromotePage>().IsVisible());
			TestGame.Page<UipPromotePage>().Hide();
			Singleton<PopMessageManager>.Instance().ShowPushMessage();
			Assert.False(TestGame.Page<UipPromotePage>().IsVisible());

			// The stations page shows the rank race the server runs; the challenge asks for the
			// rank list, then for the player's mobile number.
			home.ShowStations();
			UipStations stations = TestGame.Page<UipStations>();
			RunUntil(host, () => PlayerRankerManager.Instance().IsGotRankingInfo());
			Assert.Equal(Singleton<CraftDataManager>.Instance().GetData((int)GameServerStandIn.RankCarId).GetDisplayName(), stations.mLeftPad.mCarNameTxt.GetText());
			stations.OnButtonClick(stations.mRightPad.mBattleBtn, 0);
			UipRecordUserInfo record = TestGame.Page<UipRecordUserInfo>();
			RunUntil(host, () => record.IsVisible());
			Assert.True(record.IsVisible());
			record.OnButtonClick(record.mOKBtn, 0);
			Assert.Equal(Text(1216), record.mMsgLbl.GetText());
			record.mMobileEdit.SetText("13800138000");
			record.OnButtonClick(record.mOKBtn, 0);
			// A later list, as a rank page asks for it, starts no challenge unasked.
			PlayerRankerManager.Instance().RequestRankingList();
			host.Run(0.5f);
			Assert.False(TestGame.Page<UipRaceReady>().IsVisible());
			Assert.True(stations.IsVisible());

			// A rank race's result uploads the score (as GCRank hands it on); the rank list then
			// shows the player first with it, and the winner list names the player.
			stations.OnButtonClick(stations.mRightPad.mRankBtn, 0);
			UipRankList rankList = TestGame.Page<UipRankList>();
			PlayerRankerManager.Instance().SetCurScore(4321);
			TestGame.Page<UipRankResult>().ShowRankResult(0, 4321, 100, 90f, 1, 0);
			RunUntil(host, () => rankList.mRightPad.mMyRankLabel.GetCurValue() == 1);
			Assert.Equal(4321u, PlayerRankerManager.Instance().GetBestScore());
			Assert.Contains(server.Lines(), l => l.StartsWith("score 4321 from") && l.EndsWith("13800138000"));
			Assert.Equal(4321, rankList.mRightPad.mMyScore.GetCurValue());
			Assert.Equal(1u, rankList.mLeftPad.mRankList.GetChildrenCnt());
			Assert.Equal("13800138000", rankList.mRightPad.mMyMobileLabel.mContext.GetText());
			UipWinnerList winners = TestGame.Page<UipWinnerList>();
			winners.ShowModal();
			RunUntil(host, () => winners.mWinnerList.GetChildrenCnt() > 0);
			Assert.Equal(1u, winners.mWinnerList.GetChildrenCnt());
			Assert.Equal("Winners of the weekly rank race", winners.mMsgLbl.GetText());
			winners.Hide();

			// Customer service: the message goes to the server and its answer is shown.
			home.OnButtonClick(home.mRightPad.mCustomService.mSendCustomServiceBtn, 0);
			UipCustomService service = TestGame.Page<UipCustomService>();
			service.mContentEdit.SetText("My car is stuck");
			service.OnButtonClick(service.mOKBtn, 0);
			Assert.Equal(Text(1252), DialogText(host));
			Assert.Contains("customer service: My car is stuck", server.Lines());
		}
	}

	[Fact]
	public void WithoutTheServerOrWithAnOldVersionEachRequestTakesItsFailurePath()
	{
		// Held: nothing listens on the port meanwhile, but the stand-ins started here.
		using (GameServerProcess.HoldPort(Port))
		{
			// Nothing listens: the refused connection fails each request with its own dialog.
			GameHost host = Start(TestGame.NewPrefsFile());
			UipHome home = Home(host);
			home.ShowStations();
			Assert.Equal("Could not reach the server. Please try again later.", DialogText(host));
			Assert.False(PlayerRankerManager.Instance().IsGotRankingInfo());
			TestGame.Page<UipStations>().Hide();
			home.OnButtonClick(home.mRightPad.mCustomService.mSendCustomServiceBtn, 0);
			UipCustomService service = TestGame.Page<UipCustomService>();
			service.mContentEdit.SetText(string.Empty);
			service.OnButtonClick(service.mOKBtn, 0);
			Assert.Equal(Text(1249), service.mWarnLbl.GetText());
			service.mContentEdit.SetText("hello");
			service.OnButtonClick(service.mOKBtn, 0);
			Assert.Equal(Text(1253), DialogText(host));

			// A server that stops before it answers: the lost connection is told, and the
			// loading block is taken down.
			using (GameServerProcess server = GameServerProcess.Start(Port, "--silent " + (int)eWebMSGID.eWebCmd_SendCustomService))
			{
				home.OnButtonClick(home.mRightPad.mCustomService.mSendCustomServiceBtn, 0);
				service.mContentEdit.SetText("anyone there?");
				service.OnButtonClick(service.mOKBtn, 0);
				RunUntil(host, () => Array.Exists(server.Lines(), l => l.StartsWith("customer service")));
				Assert.True(TestGame.Page<UipSystemBlock>().IsVisible());
				bool told = false;
				Action<string> log = EngineHost.Log;
				EngineHost.Log = line => { told |= line.Contains(Text((int)TextForMATLID.TEXT_NETWORK_INTERRUPT_RECONNECT)); log(line); };
				server.Stop();
				RunUntil(host, () => G.GameClient_GS == null);
				EngineHost.Log = log;
				Assert.True(told);
				Assert.Null(G.GameClient_GS);
				Assert.False(TestGame.Page<UipSystemBlock>().IsVisible());
			}

			// The directory refuses this client version: the update dialog, at the start.
			using (GameServerProcess server = GameServerProcess.Start(Port, "--version 9.9.9.9"))
			{
				host = Start(TestGame.NewPrefsFile());
				Assert.Equal(Text((int)TextForMATLID.TEXT_VERSION_NOT_MATCH), DialogText(host));
				Assert.Contains("server list for version 1.1.0.0: refused", server.Lines());
				Assert.False(NetworkManager.IsVaildAddr());
			}
		}
	}

	[Fact]
	public void PacketsCrossTheWireBothWaysInTheGamesFormat()
	{
		using (GameServerProcess.HoldPort(Port))
			PacketsCrossTheWire();
	}

	void PacketsCrossTheWire()
	{
		GameHost host = Start(TestGame.NewPrefsFile());
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		GameClient_GameServer client = new GameClient_GameServer();
		client.RegisterNotify(Singleton<NetworkManager>.Instance());
		Assert.True(client.Create());
		Assert.True(client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port));
		using (Socket server = listener.AcceptSocket())
		{
			RunUntil(host, () => { client.Update(0.02f); return client.IsConnected(); });
			Assert.Same(client, G.GameClient_GS);

			// Client to server: the header names the request, device and platform; the body is
			// masked, and its checksum is in the header.
			client.SendData((int)eWebMSGID.eWebCmd_ExChangeCDKey, new C2G_ExchangeCDKey("ABC-123"));
			byte[] buff = new byte[4096];
			int size = 0, used = 0;
			byte[] body = null;
			OnlinePacket packet = null;
			Stopwatch watch = Stopwatch.StartNew();
			server.ReceiveTimeout = 5000;
			while (watch.ElapsedMilliseconds < 5000)
			{
				packet = GameServerStandIn.Unpack(buff, size, out used, out body);
				if (packet != null && packet.GetMsgId() == (int)eWebMSGID.eWebCmd_ExChangeCDKey)
					break;
				// The player's data goes first on a new link.
				if (packet != null)
					Buffer.BlockCopy(buff, used, buff, 0, size -= used);
				else
					size += server.Receive(buff, size, buff.Length - size, SocketFlags.None);
			}
			Assert.NotNull(body);
			Assert.Equal(SysInfo.GetDeviceId(), packet.GetIMEICode());
			Assert.Equal(VersionManager.Instance().GetPlatformId(), packet.GetSPId());
			Assert.Equal(50 + body.Length, used);
			Assert.NotEqual(body, new ArraySegment<byte>(buff, 50, body.Length).ToArray());
			C2G_ExchangeCDKey sent = new C2G_ExchangeCDKey();
			sent.SetBytes(body);
			Assert.Equal("ABC-123", StringEx.FromUnicodeByte(sent.caCDKey));

			// A packet is read only once whole, and one with a wrong checksum is refused.
			Assert.Null(GameServerStandIn.Unpack(buff, used - 1, out size, out body));
			buff[used - 1] ^= 1;
			Assert.NotNull(GameServerStandIn.Unpack(buff, used, out size, out body));
			Assert.Null(body);

			// Server to client, in two pieces: the reply's code says the key was used.
			byte[] reply = GameServerStandIn.Pack((int)eWebMSGID.eWebCmd_ExChangeCDKey, 1014, new G2C_ExchangeCDKey().GetBytes());
			server.Send(reply, 0, 30, SocketFlags.None);
			for (int i = 0; i < 20; i++, Thread.Sleep(5))
				client.Update(0.02f);
			Assert.Null(Dialog());
			server.Send(reply, 30, reply.Length - 30, SocketFlags.None);
			RunUntil(host, () => { client.Update(0.02f); return Dialog() != null; });
			Assert.Equal(Text(1225), DialogText(host));

			// A notice pushed on this link (not only on the second one) is kept for the notice page.
			G2C_NoticeMsg notice = new G2C_NoticeMsg { ucSwitch = 1, caContent = new byte[GameServerStandIn.NoticeText.Length * 2 + 2] };
			StringEx.ToUnicodeByte(GameServerStandIn.NoticeText, notice.caContent);
			Assert.False(GamePusherManager.Instance().IsAutoShow());
			server.Send(GameServerStandIn.Pack((int)eWebMSGID.eWebCmd_GetPushNotice, (uint)ServerReturnCode.Success, notice.GetBytes()));
			RunUntil(host, () => { client.Update(0.02f); return GamePusherManager.Instance().IsAutoShow(); });
			Assert.True(GamePusherManager.Instance().IsAutoShow());
		}
		client.RealEndSocket();
		listener.Stop();
	}

	[Fact]
	public void ActivitiesAndGiftCodesPayTheirRewardsOnce()
	{
		string prefs = TestGame.NewPrefsFile();
		using (GameServerProcess server = GameServerProcess.Start(Port))
		{
			GameHost host = Start(prefs);
			UipHome home = Home(host);
			WalletManager wallet = WalletManager.Instance();

			// The activity list from the server, with each one's time left; the Viper is not
			// owned, so its button opens the car shop.
			home.OnButtonClick(home.mExtentDownContainer.mActivityBtn, 0);
			UipActivity page = TestGame.Page<UipActivity>();
			RunUntil(host, () => page.IsVisible());
			Assert.Equal(2u, page.mLeftScroll.GetChildrenCnt());
			UiActivity viper = (UiActivity)page.mLeftScroll.GetChildList()[1];
			Assert.Equal("Viper week", viper.mTitle.GetText());
			Assert.Equal("3 days left", viper.mDeathLine.GetText());
			Assert.Equal(EActivityState.AS_Active, viper.GetUnit().GetState());
			page.OnButtonClick(viper, (int)ButtonActiontype.eButtonAction_Click);
			page.OnButtonClick(page.mAcceptBtn, (int)ButtonActiontype.eButtonAction_Click);
			host.Run(1f);
			Assert.True(TestGame.Page<UipCarShop>().IsVisible());

			// Gift codes: an empty one is refused before sending, an unknown one by the server;
			// the welcome code pays once (with the Viper), and a second time is refused.
			UipActiveExchange exchange = TestGame.Page<UipActiveExchange>();
			exchange.SetupPage(string.Empty);
			exchange.OnButtonClick(exchange.mOKBtn, 0);
			Assert.Equal(Text(1217), exchange.mWarnLbl.GetText());
			exchange.mCodeEdit.SetText("NOPE");
			exchange.OnButtonClick(exchange.mOKBtn, 0);
			Assert.Equal(Text(1221), DialogText(host));
			uint gold = wallet.GetCurrMoney(), gems = wallet.GetCurrentGem();
			exchange.SetupPage("WELCOME2024");
			exchange.OnButtonClick(exchange.mOKBtn, 0);
			Assert.StartsWith(Text(1223), DialogText(host));
			Assert.Equal(gold + 1000, wallet.GetCurrMoney());
			Assert.Equal(gems + 10, wallet.GetCurrentGem());
			Assert.True(GarageManager.Instance().IsBuyCar(12002));
			exchange.SetupPage("WELCOME2024");
			exchange.OnButtonClick(exchange.mOKBtn, 0);
			Assert.Equal(Text(1225), DialogText(host));
			Assert.Equal(gold + 1000, wallet.GetCurrMoney());
			Assert.DoesNotContain(server.Lines(), l => l.StartsWith("gift code :"));

			// Now the Viper activity's reward waits: it is paid once, then refused.
			ActivityManager.Instance().RequestAndShowActivity();
			host.Run(0.5f);
			UiActivity first = (UiActivity)page.mLeftScroll.GetChildList()[0];
			Assert.Equal(EActivityState.AS_WaitForReward, first.GetUnit().GetState());
			page.OnButtonClick(page.mAcceptBtn, (int)ButtonActiontype.eButtonAction_Click);
			page.OnButtonClick(page.mAcceptBtn, (int)ButtonActiontype.eButtonAction_Click);
			Assert.Equal(gold + 1500, wallet.GetCurrMoney());
			Assert.Equal(gems + 30, wallet.GetCurrentGem());
			Assert.Equal(EActivityState.AS_Finished, first.GetUnit().GetState());
			TestGame.Quit(host);

			// A second run keeps the claim.
			host = Start(prefs);
			home = Home(host);
			home.OnButtonClick(home.mExtentDownContainer.mActivityBtn, 0);
			RunUntil(host, () => TestGame.Page<UipActivity>().IsVisible());
			Assert.Equal(EActivityState.AS_Finished, ActivityManager.Instance().GetActivityList()[1].GetState());
			Assert.Equal(gold + 1500, WalletManager.Instance().GetCurrMoney());
		}
	}
}

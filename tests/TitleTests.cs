/*
 * Checks the title scene: account creation on first launch, flags fetched on later launches and
 * presents delivered once. It also covers the share and link buttons, the tap that leaves the
 * title and the debug buttons. A non-fresh Play.Start reuses the last PlayerPrefs, which is how a
 * later launch of the same player is made.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TitleTests
{
	const string Key = "FixCamera/TitleScene/KeyVisual";

	[Fact]
	public void FirstLaunchCreatesAnAccountAndBecomesReady()
	{
		Start();
		// The saved user_id must name an account on the StubServer, and the saved login_hash must
		// match it.
		Assert.True(Server.accounts.ContainsKey(int.Parse(Saved("user_id"))));
		Assert.Equal(Account.loginHash, Saved("login_hash"));
		Assert.Equal(3, Data.pbData.Count);
		Assert.NotNull(Find(Key).GetComponent<MypageTitleStartView>());
		Assert.Contains("\"powerBall\":0,\"energy\":30", Saved("user_data"));
	}

	[Fact]
	public void LaterLaunchFetchesInitInfoFlags()
	{
		Start();
		// Flags set on the account between launches come back through the Init call into etcData.
		Account.analyzed = true;
		Account.serial = true;
		Account.loginBonusDay = DateTime.Today;
		Start(fresh: false);
		Assert.Contains("state:Init", Output);
		Assert.True(Data.etcData.analyzeFlg);
		Assert.True(Data.etcData.serialFlg);
		Assert.True(Data.etcData.loginFlg);
		Assert.False(Data.appleFlg);
		Assert.Equal(3, Data.pbData.Count);
		// The review flag lives in the StubServer's private data; finally resets it because the
		// server is shared by all tests in the process.
		Field<System.Text.Json.Nodes.JsonObject>(Server, "data")["review"] = true;
		try { Start(fresh: false); }
		finally { Field<System.Text.Json.Nodes.JsonObject>(Server, "data")["review"] = false; }
		Assert.True(Data.appleFlg);
	}

	[Fact]
	public void WaitingPresentsAreAddedSavedAndShownOnce()
	{
		Start();
		// The second launch of the same player is where the waiting presents arrive, 3 of item 1
		// and 50 powerBall, listed in PopupPresent.
		Start(fresh: false);
		Assert.Equal(3, Data.GetHasItemData(1).hasCount);
		Assert.Equal(50u, Data.userData.powerBall);
		Assert.Contains("\"powerBall\":50", Saved("user_data"));
		Assert.Equal("ダッシュ3 個\nパワーボール 50 個\n", Label("FixCamera/PopupPresent/DetailContents/TextItemName"));
		Do("tap FixCamera/PopupPresent/DetailContents/OkBtn", "wait 0.5");
		Assert.False(Exists("FixCamera/PopupPresent"));
		// A third launch neither adds the items again nor shows the popup.
		Start(fresh: false);
		Assert.Equal(3, Data.GetHasItemData(1).hasCount);
		Assert.False(Exists("FixCamera/PopupPresent"));
	}

	[Fact]
	public void LineButtonOpensLineWithTheEscapedMessage()
	{
		Start();
		Do("tap " + Key + "/Line");
		// The message is URL-escaped as UTF-8 before being opened, and the test matches the whole
		// escaped text.
		Assert.Contains("OpenURL: http://line.me/R/msg/text/?" + WWW.EscapeURL("レスキューグライドアクション「レスキューロケット」を開始しました！ブラストオフ！！\nhttp://game-home.example/hp/", System.Text.Encoding.UTF8), Output);
	}

	[Fact]
	public void OthersPopupOpensTermsPrivacyAndMailThenCloses()
	{
		Start();
		Do("tap " + Key + "/Others", "wait 1.2");
		string popup = Key + "/PopupTitleOther/DetailContents";
		Do("tap " + popup + "/TermsOfService", "tap " + popup + "/PrivacyPolicy", "tap " + popup + "/ContactUs", "wait 0.5");
		Assert.Contains("OpenURL: " + "http://game-server.example/hp/terms.html", Output);
		Assert.Contains("OpenURL: " + "http://game-server.example/hp/privacy.html", Output);
		Assert.Contains("OpenURL: mailto:support@game-support.example?subject=", Output);
		Do("tap " + popup + "/CloseBtn", "wait 0.5");
		Assert.False(Exists(Key + "/PopupTitleOther"));
	}

	[Fact]
	public void TapStartsTheMypageOrTheInterruptedMission()
	{
		Start();
		Do("tap " + Key, "wait 1");
		Assert.True(Exists("FixCamera/MypageScene"));
		Assert.False(Exists("FixCamera/TitleScene"));

		Start();
		// With interruptMid set before the tap, the title goes straight to the mission scene with
		// no BlackOutScreen left behind.
		Data.etcData.interruptMid = 1;
		Do("tap " + Key, "wait 1");
		Assert.True(Exists("FixCamera/MissionMainScene"));
		Assert.False(Exists("FixCamera/BlackOutScreen"));
	}

	[Fact]
	public void DebugButtonsToggleInvincibleRefillEnergyAndAddPowerballs()
	{
		Start();
		Data.userData.energy = 3;
		// Each debug button is tapped once: mutekiFlg on, energy refilled from 3 to 30 and
		// powerBall up by 10; a second DebugMuteki tap turns the flag off.
		Do("tap " + Key + "/DebugMuteki", "tap " + Key + "/DebugRecorverEnergy", "tap " + Key + "/DebugPlusPb");
		Assert.True(Data.mutekiFlg);
		Assert.Equal("button_on", Sprite(Key + "/DebugMuteki/Background"));
		Assert.Equal(30u, Data.userData.energy);
		Assert.Equal(10u, Data.userData.powerBall);
		Do("tap " + Key + "/DebugMuteki");
		Assert.False(Data.mutekiFlg);
	}
}

/*
 * Covers the rules behind the screens through the same Play commands. These are new-player
 * defaults, energy regained across a restart, an unreachable server, the once-a-day login bonus
 * and equipment limits. Mission retry kinds, the random retry ad and what a replay keeps are
 * covered too. Mission helpers such as ToMission, Launch, ReachCheckpoint and the Stage, Hero and
 * UI paths come in through the static import of MissionTests.
 */
using UnityEngine;
using Xunit;
using static MissionTests;
using static Play;

/// <summary>The rules, branches and error paths that the screens rest on.</summary>
public class RuleTests
{
	const string BG = "FixCamera/MypageScene/Mypage/BackGround";

	[Fact]
	public void NewPlayerStartsWithTheDefaults()
	{
		Start();
		Assert.Equal(30u, Data.userData.energy);
		Assert.Equal(0u, Data.userData.powerBall);
		Assert.Equal(1, Data.GetHasCharaDataActive().heroId);
		Assert.Single(Data.hasCharaData);
		Assert.Equal(new[] { 1 }, Data.userMissionData.Keys);
		// Define_CONFIG_HANDED_RIGHT is a local constant of 1, declared just below this test.
		Assert.Equal(Define_CONFIG_HANDED_RIGHT, Data.etcData.handMode);
		Assert.False(SoundManager.Instance.volume.bgmMute);
		Assert.False(SoundManager.Instance.volume.seMute);
	}
	const int Define_CONFIG_HANDED_RIGHT = 1;

	[Fact]
	public void SavedProgressComesBackWithEnergyRecoveredForTheTimeAway()
	{
		Start();
		Data.userData.energy = 10;
		// Energy 10 with recvTime 5 min 30 s back: five full minutes give 10 + 5 = 15 after the
		// restart, and the remaining 30 s add nothing.
		Data.userData.recvTime = DateTime.Now.AddSeconds(-5 * 60 - 30);
		Data.SetHasCharaData(3, new CommonHasCharacterData { heroId = 3 });
		Data.SetHasCharaDataActive(3);
		Data.SetHasItemData(104, new CommonHasItemData { itemId = 104, itemType = 2, hasCount = 2 });
		Data.SetCharaPassiveItem(0, new LoadXmlDataProbe().Item(104));
		// SaveAllData writes everything to PlayerPrefs, which the non-fresh start then reads back.
		Find("SaveLoadManageController").GetComponent<SaveLoadManageController>().SaveAllData();
		Start(fresh: false);
		Assert.Equal(15u, Data.userData.energy);
		Assert.Equal(3, Data.GetHasCharaDataActive().heroId);
		Assert.False(Data.GetHasCharaData(1).active);
		Assert.Equal(2, Data.GetHasItemData(104).hasCount);
		Assert.Equal(104, Data.charaSetPasItem[0].itemId);
		Assert.Null(Data.charaSetActItem[0]);
	}

	[Fact]
	public void AServerThatCannotBeReachedLeavesTheTitleWaiting()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		// Points the game at a loopback port the StubServer does not use, so the first server call
		// fails.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/");
		try
		{
			Start();
			Assert.Contains("server error:", Output);
			Assert.False(PlayerPrefs.HasKey("login_hash"));
			// Without a login the title key visual gets no MypageTitleStartView and cannot be
			// tapped through.
			Assert.Null(Find("FixCamera/TitleScene/KeyVisual").GetComponent<MypageTitleStartView>());
		}
		finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", url); }
	}

	[Fact]
	public void TodaysLoginBonusIsNotOfferedTwice()
	{
		// With loginFlg already set, no bonus popup appears; the second ToMypage starts a fresh
		// player, so the popup does appear.
		ToMypage(d => d.etcData.loginFlg = true);
		Assert.False(Exists(BG + "/PopupLoginBonus"));
		ToMypage();
		Assert.True(Exists(BG + "/PopupLoginBonus"));
	}

	[Fact]
	public void EquipmentRulesRefuseASameEffectPassiveAndAThirdActive()
	{
		ToMypage(d =>
		{
			foreach (int id in new[] { 1, 2, 4, 101, 102 })
				d.SetHasItemData(id, new CommonHasItemData { itemId = id, itemType = id > 100 ? 2 : 1, hasCount = 1 });
			d.SetCharaActiveItem(0, new LoadXmlDataProbe().Item(1));
		});
		string items = BG + "/ChgItemContents/GrayLayer/";
		Do("send MypageManageController CreateDetailContents 1", "wait 0.3", "send MypageManageController CreateChgItemContents", "wait 0.3");
		Assert.Equal("1", Label(items + "ActiveList/Title/Count"));
		// Passive 102 after 101 is refused with the passive message; active 2 fills the second
		// slot and active 4 is refused with the active message.
		Do("tap " + items + "PassiveList/BgWindow/IconList/PassiveItem_101", "tap " + items + "PassiveList/BgWindow/IconList/PassiveItem_102",
			"tap " + items + "ActiveList/BgWindow/IconList/ActiveItem_2", "tap " + items + "ActiveList/BgWindow/IconList/ActiveItem_4");
		Assert.Equal("同じタイプのアイテムが、既に\n選択されているぞ！", Label(items + "PassiveList/BgWindow/DetailTextWindow/Message"));
		Assert.Equal("これ以上持ち込めない！\n必要なアイテムを厳選するんだ！", Label(items + "ActiveList/BgWindow/DetailTextWindow/Message"));
		Do("tap " + items + "PassiveList/SetBtn", "wait 0.4");
		// SetBtn keeps only the accepted picks: actives 1 and 2, passive 101.
		Assert.Equal(new[] { 1, 2 }, Data.charaSetActItem.Select(i => i.itemId));
		Assert.Equal(new[] { 101 }, Data.charaSetPasItem.Values.Select(i => i.itemId));
	}

	[Fact]
	public void RetryTypesKeepOrResetMedalsAndTheCheckpoint()
	{
		ToMission();
		Launch();
		// Collecting the 1_1 medal before the checkpoint lets each retry kind show whether it
		// keeps or resets medalCount.
		Do("hit " + Hero + " " + Stage + "/1_1/MissionMedal/MedalObject");
		ReachCheckpoint();
		Do("wait 1.1");
		// Kind 1 keeps the checkpoint and the collected medal; kind 3 resets medalCount at orderId
		// 2; kind 0 returns to cpOrder 1 with the medal back in the stage.
		Do("send MissionManageController RetryMission 1", "wait 0.1");
		Assert.Equal(1, Mission.orderId);
		Assert.Equal(2, Mission.cpOrder);
		Assert.Equal(1, Field<int>(Mission, "medalCount"));
		Assert.False(Exists(Stage + "/1_1/MissionMedal"));
		Do("send MissionManageController RetryMission 3", "wait 0.1");
		Assert.Equal(2, Mission.orderId);
		Assert.Equal(0, Field<int>(Mission, "medalCount"));
		Do("send MissionManageController RetryMission 0", "wait 0.1");
		Assert.Equal(1, Mission.orderId);
		Assert.Equal(1, Mission.cpOrder);
		Assert.True(Exists(Stage + "/1_1/MissionMedal"));
		Do("send MissionManageController RetryMission 3", "wait 0.1");
		// Kind 3 after a full restart places the hero at x = -450.
		Assert.Equal(-450f, HeroView.transform.localPosition.x);
	}

	[Fact]
	public void TheRetryAdIsOfferedOnlyPastACheckpointAndOnARollOfFifteenInAHundred()
	{
		ToMission();
		Launch();
		// Before a checkpoint, 20 crashes give no offer; after it, 100 crashes are expected to
		// give about 15, and the wide 3..40 range keeps random rolls from failing the test.
		Assert.Equal(0, Crashes(20, untilOffered: false));
		ReachCheckpoint();
		Assert.InRange(Crashes(100, untilOffered: false), 3, 40);
		// Up to 200 crashes, stopping at the first offer; the chance of none at 15 % is 0.85^200,
		// about 8e-15, and the popup stays open for the AdsButton tap.
		Assert.Equal(1, Crashes(200, untilOffered: true));
		Do("tap " + UI + "/PopupRetry/Background/AdsButton", "wait 0.1");
		Assert.Contains("Ad shown: rewardedVideo", Output);
		// Watching the ad resumes play at orderId 2 with missionStatus 0, brings back the reticle
		// and closes the popup.
		Assert.Equal(0, Mission.missionStatus);
		Assert.Equal(2, Mission.orderId);
		Assert.True(Exists("FixCamera/MissionMainScene/StageContents/CharaView/CannonReticle"));
		Assert.False(Exists(UI + "/PopupRetry"));
	}

	/// <summary>
	/// Counts retry popups whose AdsButton is active over count crashes, stopping early when
	/// untilOffered is set.
	/// </summary>
	static int Crashes(int count, bool untilOffered)
	{
		int offers = 0;
		for (int i = 0; i < count; i++)
		{
			Do("send MissionManageController CrushCharacter");
			// Transform.FindChild is used because GameObject.Find returns only active objects, and
			// an inactive AdsButton must still be found to read activeSelf.
			if (Find(UI).transform.FindChild("PopupRetry/Background/AdsButton").gameObject.activeSelf)
			{
				offers++;
				if (untilOffered) break;
			}
			// Destroying the popup and waiting 0.04 s clears the way for the next crash.
			UnityEngine.Object.Destroy(Find(UI + "/PopupRetry"));
			Do("wait 0.04");
		}
		return offers;
	}

	[Fact]
	public void AReplayKeepsTheNextMissionsRecordAndTheBestMedals()
	{
		ToMypage(d =>
		{
			// Mission 1 is cleared with 3 medals and mission 2 is already played, so the replay
			// must not lower the medals, reset mission 2 or unlock mission 3.
			d.GetUserMissionData(1).clearFlg = true;
			d.GetUserMissionData(1).medalCount = 3;
			d.SetUserMissionData(2, new UserMissionData { missionId = 2, playFlg = true });
		});
		Do("send MypageManageController ExecGoToMission 1", "wait 2.2");
		Launch();
		Do("hit " + Hero + " " + Stage + "/1_1/OrderSensor", "hit " + Hero + " " + Stage + "/1_2/MissionPeople/PeopleObject", "wait 2.1",
			"tap " + UI + "/MissionClearScene/BlackLayer/ResultBg/SkipBtn", "wait 2");
		// Only one MissionResultLayerView may be on the gray layer after skipping the result.
		Assert.Single(Find(UI + "/MissionClearScene/GrayLayer").GetComponents<MissionResultLayerView>());
		Do("tap " + UI + "/MissionClearScene/GrayLayer", "wait 1.2");
		Assert.Equal(3, Data.GetUserMissionData(1).medalCount);
		Assert.True(Data.GetUserMissionData(2).playFlg);
		Assert.Null(Data.GetUserMissionData(3));
	}
}

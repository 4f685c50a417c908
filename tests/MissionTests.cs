/*
 * Tests drive a new player's mission through the Play helpers: setup code edits the saved data
 * before the mission opens, then Do runs commands (tap, hit, leave, send, wait), and the asserts
 * read objects by path, their sprites and labels, and the player data. ToMission must come first
 * in every test, and Launch follows it wherever the hero has to be flying. Some tests call
 * ToMission again partway through to try further missions.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MissionTests
{
	/// <summary>
	/// Course segments under Stage are named like 1_1 and 1_2, and their first number matches the
	/// mission id each test opens.
	/// </summary>
	public const string UI = "FixCamera/MissionUIScene";
	public const string Stage = "FixCamera/MissionMainScene/StageContents/MissionStage";
	public const string Hero = "FixCamera/MissionMainScene/StageContents/CharaView/CharacterSsObj";

	/// <summary>
	/// This is looked up again on every read, so after ToMission or a retry it gives the object
	/// that exists at that moment.
	/// </summary>
	public static MissionManageController Mission => Find("MissionManageController").GetComponent<MissionManageController>();
	/// <summary>
	/// This is also looked up on every read, because the hero object can be replaced during play,
	/// as the second half of EachSetActiveItemWorksOnce checks.
	/// </summary>
	public static MissionCharacterView HeroView => Find(Hero).GetComponent<MissionCharacterView>();

	/// <summary>A new player's mission, past its start animation.</summary>
	internal static void ToMission(int missionId = 1, Action<CharacterGameDataController> setUp = null)
	{
		ToMypage(d =>
		{
			// The loop starts at 2, so ToMission(1) adds no entry. ToMission(3) adds entries for
			// missions 2 and 3, and setUp runs after the loop so it can change them.
			for (int m = 2; m <= missionId; m++) d.SetUserMissionData(m, new UserMissionData { missionId = m });
			setUp?.Invoke(d);
		});
		// After the 2.2 s wait the first test expects MissionStartScene to be gone and the cannon
		// reticle to be shown.
		Do("send MypageManageController ExecGoToMission " + missionId, "wait 2.2");
	}

	internal static void Launch()
	{
		// The tap before launch fires the hero. After one second
		// TapLaunchesTheHeroAndBoostSpendsFuel expects missionStatus 2 and moveFlg set.
		Do("tap " + UI + "/MenuObject/BoostButton", "wait 1");
	}

	/// <summary>Mission 1: into its second segment and through its checkpoint.</summary>
	internal static void ReachCheckpoint()
	{
		// In every hit command the first path is the hero's collider and the second is the object
		// it touches. The 1_1 order sensor is hit before the 1_2 checkpoint.
		Do("hit " + Hero + " " + Stage + "/1_1/OrderSensor", "hit " + Hero + " " + Stage + "/1_2/CheckPoint/CheckPointObject");
	}

	[Fact]
	public void StartBuildsCourseHeroMenuMetersAndThenTheReticle()
	{
		// Hero 3 is made the active hero, and the asserts below expect icon suffix 03 and a fuel
		// maximum of 900 (600 × 1.5), with the tank starting full.
		ToMission(1, d => { d.SetHasCharaData(3, new CommonHasCharacterData { heroId = 3 }); d.SetHasCharaDataActive(3); });
		Assert.True(Exists(Stage + "/1_1/MissionMedal"));
		Assert.True(Exists(Hero));
		Assert.True(Exists(UI + "/MenuObject/BoostButton"));
		Assert.Equal("mission_chara_icon_03", Sprite(UI + "/CharaStatusMeter/CharaIcon"));
		Assert.Equal(600f * 1.5f, HeroView.charaFuelMax);
		Assert.Equal(HeroView.charaFuelMax, HeroView.charaFuel);
		Assert.True(Exists("FixCamera/MissionMainScene/BackLayerCamera/Panel/1_2"));
		Assert.False(Exists(UI + "/MissionStartScene"));
		Assert.True(Exists("FixCamera/MissionMainScene/StageContents/CharaView/CannonReticle"));
	}

	[Fact]
	public void TapLaunchesTheHeroAndBoostSpendsFuel()
	{
		ToMission();
		Do("tap " + UI + "/MenuObject/BoostButton");
		Vector3 hero = Find(Hero).transform.localPosition, reticle = Find("FixCamera/MissionMainScene/StageContents/CharaView/CannonReticle").transform.localPosition;
		// The hero faces the reticle's direction less 60°, brought into 0–360 because
		// localEulerAngles reports that range. Example: with the reticle straight above, atan2
		// gives 90°, so z is 30. With the reticle straight below, −90 − 60 = −150 becomes 210.
		float angle = Mathf.Atan2(reticle.y - hero.y, reticle.x - hero.x) * Mathf.Rad2Deg - 60f;
		Assert.Equal((angle + 360f) % 360f, Find(Hero).transform.localEulerAngles.z, 1);
		Do("wait 1");
		Assert.Equal(2, Mission.missionStatus);
		Assert.True(HeroView.moveFlg);
		Assert.False(Exists("FixCamera/MissionMainScene/StageContents/CharaView/CannonReticle"));
		// The boost is held for half a second with the OnPress messages. The 0.1 s wait lets the
		// gauge catch up before the slider is compared with the fuel ratio to two decimals.
		Do("send " + UI + "/MenuObject/BoostButton OnPress true", "wait 0.5", "send " + UI + "/MenuObject/BoostButton OnPress false", "wait 0.1");
		Assert.True(HeroView.charaFuel < HeroView.charaFuelMax);
		Assert.Equal(HeroView.charaFuel / HeroView.charaFuelMax, Find(UI + "/CharaStatusMeter/FuelGauge/Slider").GetComponent<UISlider>().value, 2);
	}

	[Fact]
	public void EachSetActiveItemWorksOnce()
	{
		ToMission(1, d =>
		{
			d.SetHasItemData(1, new CommonHasItemData { itemId = 1, itemType = 1, hasCount = 1 });
			d.SetHasItemData(6, new CommonHasItemData { itemId = 6, itemType = 1, hasCount = 1 });
			d.SetCharaActiveItem(0, new LoadXmlDataProbe().Item(6));
			d.SetCharaActiveItem(1, new LoadXmlDataProbe().Item(1));
		});
		// Tapping an item before launch leaves its slot filled, so items can only be spent in
		// flight.
		Do("tap " + UI + "/MenuObject/ItemButton_01");
		Assert.NotNull(Data.charaSetActItem[0]);
		Launch();
		Do("tap " + UI + "/MenuObject/ItemButton_01", "tap " + UI + "/MenuObject/ItemButton_02", "wait 0.1");
		// Items 6 and 1 used together must give 5 s of invincibility and double rocket speed, and
		// both slots are emptied.
		Assert.Equal(5f, HeroView.invicibleTime, 1);
		Assert.Equal(HeroView.rocketSpeed * 2, HeroView.speed);
		Assert.Equal("item_icon_used", Sprite(UI + "/MenuObject/ItemButton_01"));
		Assert.Null(Data.charaSetActItem[0]);
		Assert.Null(Data.charaSetActItem[1]);
		// A retry after both items are spent must still launch normally.
		Do("send MissionManageController RetryMission 0", "wait 0.1");
		Launch();
		Assert.True(HeroView.moveFlg);

		ToMission(1, d =>
		{
			d.SetHasItemData(5, new CommonHasItemData { itemId = 5, itemType = 1, hasCount = 1 });
			d.SetHasItemData(3, new CommonHasItemData { itemId = 3, itemType = 1, hasCount = 1 });
			d.SetCharaActiveItem(0, new LoadXmlDataProbe().Item(5));
			d.SetCharaActiveItem(1, new LoadXmlDataProbe().Item(3));
		});
		Launch();
		// Item 5 gives the hero a 5_ItemEffect child, and a medal touched by that child is
		// collected like one touched by the hero.
		Do("tap " + UI + "/MenuObject/ItemButton_01", "hit " + Hero + "/5_ItemEffect/5_ItemEffect " + Stage + "/1_1/MissionMedal/MedalObject", "wait 1");
		Assert.Equal("mission_fuelgage_medal", Sprite(UI + "/CharaStatusMeter/MedalObj/Medal_1"));
		GameObject hero = Find(Hero);
		Do("tap " + UI + "/MenuObject/ItemButton_02");
		// This waits frame by frame, at most 90 frames of about 1/30 s (roughly 3 s), and stops as
		// soon as item 3 has replaced the hero object.
		for (int frame = 0; Find(Hero) == hero && frame < 90; frame++) Do("wait 0.0333");
		Do("tap " + UI + "/MenuObject/BoostButton");
		Assert.NotEqual(hero, Find(Hero));
	}

	[Fact]
	public void CourseContactsGiveMedalsOpenSegmentsAndSetTheCheckpoint()
	{
		ToMission();
		Launch();
		HeroView.charaFuel = 0;
		// Fuel is emptied first, so after two hits on the same medal the fuel is exactly 5 % of
		// the maximum. The second hit adds nothing.
		Do("hit " + Hero + " " + Stage + "/1_1/MissionMedal/MedalObject", "hit " + Hero + " " + Stage + "/1_1/MissionMedal/MedalObject", "wait 0.1");
		Assert.Equal("mission_fuelgage_medal", Sprite(UI + "/CharaStatusMeter/MedalObj/Medal_1"));
		Assert.Equal(HeroView.charaFuelMax * 0.05f, HeroView.charaFuel, 1);
		ReachCheckpoint();
		Do("wait 1.2");
		// Passing the checkpoint moves both the current order and the checkpoint order to 2 and
		// removes the first segment's medal.
		Assert.Equal(2, Mission.orderId);
		Assert.Equal(2, Mission.cpOrder);
		Assert.False(Exists(Stage + "/1_1/MissionMedal"));

		ToMission(2);
		// FindChild gives null here, so no wind icon exists before launch.
		Assert.Null(Find(Stage + "/2_1/Wind_1").transform.FindChild("GimmickWindIcon_1"));
		Launch();
		float gravity = Find(Hero).GetComponent<Rigidbody2D>().gravityScale;
		Do("hit " + Hero + " " + Stage + "/2_1/Wind_1", "wait 1.2");
		// While the hero is inside the wind its gravity scale is 1.3 times higher. After it
		// leaves, the warp removes the wind and puts the hero at the warp's x.
		Assert.Equal(gravity * 1.3f, Find(Hero).GetComponent<Rigidbody2D>().gravityScale, 3);
		Do("leave " + Hero + " " + Stage + "/2_1/Wind_1", "hit " + Hero + " " + Stage + "/2_1/Warp_1", "wait 1.1");
		Assert.False(Exists(Stage + "/2_1/Wind_1"));
		Assert.Equal(Find(Stage + "/2_1/Warp_1").transform.position.x, Find(Hero).transform.position.x, 3);

		ToMission(3);
		Transform wall = Find(Stage + "/3_1/MoveWall_1").transform;
		Launch();
		float y = wall.localPosition.y;
		Do("wait 0.3");
		Assert.NotEqual(y, wall.localPosition.y);
		// The pause tap freezes the moving wall, so two readings 0.3 s apart must match.
		Do("tap " + UI + "/PauseObject/Sprite", "wait 0.2");
		y = wall.localPosition.y;
		Do("wait 0.3");
		Assert.Equal(y, wall.localPosition.y);
		ToMission(4);
		Launch();
		Assert.NotEqual(0f, Find(Stage + "/4_1/RotateWall_1").transform.localEulerAngles.z);
	}

	[Fact]
	public void CrashShowsTheRetryPopupAndRetryRestartsFromTheCheckpoint()
	{
		ToMission();
		Launch();
		ReachCheckpoint();
		Do("hit " + Hero + " " + Stage + "/1_2/DeathWall_1", "wait 0.7");
		Assert.Equal("Mission001", Label(UI + "/PopupRetry/Background/MissionTitle"));
		// The popup shows the mission title and an energy label of "29".
		Assert.Equal("29", Label(UI + "/PopupRetry/Background/EnergyInfo/Label"));
		Do("tap " + UI + "/PopupRetry/Background/RetryBtn/Button", "wait 0.3");
		// The Retry button restarts at order 1. The later RetryMission 3 resumes at order 2, with
		// 1_1 gone, the checkpoint kept and the reticle back.
		Assert.Equal(1, Mission.orderId);
		Assert.False(Exists(UI + "/PopupRetry"));
		Launch();
		ReachCheckpoint();
		Do("hit " + Hero + " " + Stage + "/1_2/DeathWall_1", "wait 0.7");
		Do("send MissionManageController RetryMission 3", "wait 0.1");
		Assert.Equal(2, Mission.orderId);
		Assert.Equal(-450f + 1136f, HeroView.transform.localPosition.x);
		Assert.False(Exists(Stage + "/1_1"));
		Assert.True(Exists(Stage + "/1_2/CheckPoint"));
		Assert.True(Exists("FixCamera/MissionMainScene/StageContents/CharaView/CannonReticle"));
	}

	[Fact]
	public void PauseTogglesSoundResumesAndGoesBackToTheMypage()
	{
		ToMission(1, d =>
		{
			d.SetHasItemData(1, new CommonHasItemData { itemId = 1, itemType = 1, hasCount = 1 });
			d.SetCharaActiveItem(0, new LoadXmlDataProbe().Item(1));
		});
		Launch();
		string icons = UI + "/PopupMissionPause/Background/Background2/IconList/";
		Do("tap " + UI + "/PauseObject/Sprite", "wait 0.3");
		// Pausing stops the hero. The Bgm and Sound taps must set bgmMute and seFlg and switch the
		// Bgm icon.
		Assert.False(HeroView.moveFlg);
		Do("tap " + icons + "Bgm", "tap " + icons + "Sound", "wait 0.2");
		Assert.True(SoundManager.Instance.volume.bgmMute);
		Assert.True(Data.etcData.seFlg);
		Assert.Equal("config_icon_bgm_cut", Sprite(icons + "Bgm"));
		Do("tap " + icons + "Retire", "wait 0.2");
		// Retire opens the retry popup under FixCamera, outside MissionUIScene, and Play then
		// closes only the pause popup.
		Assert.Equal("Mission001", Label("FixCamera/PopupRetry/Background/MissionTitle"));
		Do("tap " + icons + "Play", "wait 0.5");
		Assert.True(HeroView.moveFlg);
		Assert.False(Exists(UI + "/PopupMissionPause"));
		// The item set in slot 0 is taken from stock once the mission starts. Retiring gives it
		// back, returns to the Mypage and removes the mission UI.
		Assert.Equal(0, Data.GetHasItemData(1).hasCount);
		Do("tap FixCamera/PopupRetry/Background/RetireBtn", "wait 1.2");
		Assert.Equal(1, Data.GetHasItemData(1).hasCount);
		Assert.False(Exists("FixCamera/PopupRetry"));
		Assert.True(Exists("FixCamera/MypageScene"));
		Assert.False(Exists("FixCamera/MissionUIScene"));
	}

	[Fact]
	public void ClearShowsTheResultUnlocksTheNextMissionAndGoesBack()
	{
		ToMission();
		Launch();
		Do("hit " + Hero + " " + Stage + "/1_1/MissionMedal/MedalObject", "hit " + Hero + " " + Stage + "/1_1/OrderSensor",
			"hit " + Hero + " " + Stage + "/1_2/MissionMedal/MedalObject", "hit " + Hero + " " + Stage + "/1_2/MissionPeople/PeopleObject", "wait 1.1",
			"tap " + UI + "/MissionClearScene/BlackLayer/ResultBg/SkipBtn", "tap " + UI + "/MissionClearScene/BlackLayer/ResultBg/SkipBtn", "wait 3");
		Assert.True(Find(UI + "/MissionClearScene/BlackLayer/ResultBg/Stamp").activeSelf);
		Assert.True(Find(UI + "/MissionClearScene/BlackLayer/ResultBg/Stars/Star2").activeSelf);
		// Assert.Single fails if the result view was added to GrayLayer more than once.
		Assert.Single(Find(UI + "/MissionClearScene/GrayLayer").GetComponents<MissionResultLayerView>());
		Do("tap " + UI + "/MissionClearScene/GrayLayer", "wait 1.2");
		Assert.True(Data.GetUserMissionData(1).clearFlg);
		Assert.Equal(2, Data.GetUserMissionData(1).medalCount);
		Assert.NotNull(Data.GetUserMissionData(2));
		Assert.Equal(0, Data.etcData.interruptMid);
		// Clearing saves mission 1 with its 2 medals, adds an uncleared entry for mission 2 to the
		// saved data, resets interruptMid to 0 and removes the result effects.
		Assert.Contains("{\"missionId\":2,\"clearFlg\":false", Saved("user_mission_data"));
		Assert.True(Exists("FixCamera/MypageScene"));
		Assert.False(Exists("ResultStar_1") || Exists("ResultFireWorks"));
	}
}

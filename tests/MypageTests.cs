/*
 * Drives the mypage screen end to end through the Play helpers. Each test starts a new player with
 * ToMypage and may seed CharacterGameDataController in its callback before the title is tapped. It
 * then issues tap, hit, send and wait commands and checks labels, sprites, PlayerPrefs strings and
 * the StubServer account. Items equipped after ToMypage are set before CreateDetailContents is
 * sent, so the detail view that send builds can show them. Node paths are built from the BG,
 * Header and Detail constants.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MypageTests
{
	/// <summary>
	/// Root of the mypage hierarchy; Header and Detail extend it, so a renamed scene node means
	/// changing only these paths.
	/// </summary>
	const string BG = "FixCamera/MypageScene/Mypage/BackGround";
	const string Header = BG + "/Header/BackGround";
	const string Detail = BG + "/DetailContents/GrayLayer";

	[Fact]
	public void HeaderShowsPowerballsAndEnergyComesBackOneAMinute()
	{
		// Energy 28 with recvTime 61 seconds back means one full minute has passed, so entering
		// the mypage is expected to recover one unit, 28 to 29.
		ToMypage(d => { d.userData.powerBall = 12; d.userData.energy = 28; d.userData.recvTime = DateTime.Now.AddSeconds(-61); });
		Assert.Equal("12", Label(Header + "/PbLabel"));
		Assert.Equal(29u, Data.userData.energy);
		// Pushing recvTime 61 seconds back again makes the next recovery, within the 0.2 s wait,
		// add one more, so the header label reads 30.
		Data.userData.recvTime = DateTime.Now.AddSeconds(-61);
		Do("wait 0.2");
		Assert.Equal("30", Label(Header + "/EneCountLabel"));
	}

	[Fact]
	public void MissionListShowsUnlockedMissionsAndPages()
	{
		// A new player has only mission 1; adding mission 2 unlocks a second icon, while the third
		// icon carries no MypageSelectMissionIconView and so cannot be selected.
		ToMypage(d => d.SetUserMissionData(2, new UserMissionData { missionId = 2 }));
		string list = BG + "/MainContents/Scroll View/SelectMissionContents/";
		Assert.Equal("001", Label(list + "MissionIcon_01/LabelShadow"));
		Assert.Equal("002", Label(list + "MissionIcon_02/LabelShadow"));
		Assert.Null(Find(list + "MissionIcon_03").GetComponent<MypageSelectMissionIconView>());
		// RightBtn moves the rail to page 02; the 1.2 s wait lets the slide finish before the
		// pager and the now active LeftBtn are read.
		Do("tap " + BG + "/MainContents/RailContents/RightBtn", "wait 1.2");
		Assert.Equal("02", Label(BG + "/MainContents/RailContents/MissionPager/Current"));
		Assert.True(Find(BG + "/MainContents/RailContents/LeftBtn").activeSelf);
	}

	[Fact]
	public void MissionDetailShowsThumbnailGimmicksItemsAndHero()
	{
		ToMypage(d =>
		{
			d.SetHasItemData(1, new CommonHasItemData { itemId = 1, itemType = 1, hasCount = 1 });
			d.SetHasItemData(104, new CommonHasItemData { itemId = 104, itemType = 2, hasCount = 1 });
			// Energy 0 is what makes the NotEnough marker show on the start button and leaves the
			// button without its launch view.
			d.userData.energy = 0;
		});
		Data.SetCharaActiveItem(0, new LoadXmlDataProbe().Item(1));
		Data.SetCharaPassiveItem(0, new LoadXmlDataProbe().Item(104));
		Do("send MypageManageController CreateDetailContents 2", "wait 0.3");
		Assert.Equal("stage2_stage_0", Sprite(Detail + "/LeftDetail/Thumbnail/ScreenShot/Bg1"));
		Assert.True(Exists(Detail + "/LeftDetail/Thumbnail/ScreenShot/GimmickIcons/GimmickIcon2"));
		Assert.Equal("item_icon_1", Sprite(Detail + "/RightDetail/ItemWindow/ActiveIcon/ActiveIcon_1"));
		Assert.Equal("ロケットちゃん", Label(Detail + "/LeftDetail/CharacterSelectWindow/CharacterTextWindow/TextContents/Name"));
		Assert.True(Find(Detail + "/RightDetail/StartBtn/NotEnough").activeSelf);
		string items = Detail + "/RightDetail/ItemWindow/";
		// Tapping the active icon and then the passive one leaves the single cursor on the passive
		// icon, and the text box shows that item's text, so only the last tap counts.
		Do("tap " + items + "ActiveIcon/ActiveIcon_1", "tap " + items + "PassiveIcon/PassiveIcon_1", "wait 0.1");
		Assert.Equal("燃料1.5倍", Label(items + "ItemText/Scroll View/Text"));
		Assert.False(Exists(items + "ActiveIcon/ActiveIcon_1/ItemIconCursor"));
		Assert.True(Exists(items + "PassiveIcon/PassiveIcon_1/ItemIconCursor"));
		// OnPress true, a 0.2 s hold, then OnPress false scrolls the passive row; the test only
		// requires it to have moved left past x = -20.
		Do("send " + Detail + "/RightDetail/ItemWindow/ItemArrowRight OnPress true", "wait 0.2", "send " + Detail + "/RightDetail/ItemWindow/ItemArrowRight OnPress false");
		Assert.True(Find(Detail + "/RightDetail/ItemWindow/PassiveIcon").transform.localPosition.x < -20f);
		Assert.Null(Find(Detail + "/RightDetail/StartBtn").GetComponent<MypageGoToMissionBtnView>());
	}

	[Fact]
	public void GoToMissionSpendsEnergyUsesSetItemsAndOpensTheMission()
	{
		// Two of item 1 owned and one equipped: starting mission 1 should consume one of them and
		// spend one energy, 30 to 29.
		ToMypage(d => d.SetHasItemData(1, new CommonHasItemData { itemId = 1, itemType = 1, hasCount = 2 }));
		Data.SetCharaActiveItem(0, new LoadXmlDataProbe().Item(1));
		Do("send MypageManageController CreateDetailContents 1", "wait 0.3", "tap " + Detail + "/RightDetail/StartBtn", "wait 1.8");
		Assert.Equal(29u, Data.userData.energy);
		Assert.Equal(1, Data.GetHasItemData(1).hasCount);
		// interruptMid records the mission being entered and is saved in etc_data before the
		// mission scene opens; the title tap in TitleTests goes straight to the mission scene when
		// this value is 1.
		Assert.Equal(1, Data.etcData.interruptMid);
		Assert.Contains("\"interruptMid\":1", Saved("etc_data"));
		Assert.True(Exists("FixCamera/MissionMainScene"));
	}

	[Fact]
	public void ChangeHeroSetsTheActiveHeroAndDropsClashingPassives()
	{
		ToMypage(d =>
		{
			d.SetHasCharaData(2, new CommonHasCharacterData { heroId = 2 });
			d.SetHasItemData(101, new CommonHasItemData { itemId = 101, itemType = 2, hasCount = 1 });
		});
		// Passive 101 is equipped and saved first, so the later empty set_pas_item_data shows that
		// the hero change cleared and saved it again.
		Data.SetCharaPassiveItem(0, new LoadXmlDataProbe().Item(101));
		Do("send SaveLoadManageController SaveSetPasItemData");
		string chara = BG + "/ChgCharaContents/GrayLayer/";
		// Opens the hero picker from the detail view, then hits the cursor with hero 2's window to
		// select it; the 1 s wait lets the selection settle before the name label is read.
		Do("send MypageManageController CreateDetailContents 1", "wait 0.3",
			"tap " + Detail + "/LeftDetail/CharacterSelectWindow/CharaIcon", "wait 0.6",
			"hit " + chara + "HorizontalLine/CharaCursor \"" + chara + "VerticalLine/CharaScrollView/WrapContents/CharaWindow_2/Sprite\"", "wait 1");
		Assert.Equal("レスQ", Label(chara + "HorizontalLine/CharacterTextWindow/TextContents/Name"));
		Do("tap " + chara + "HorizontalLine/SetBtnBg/Sprite", "wait 0.4");
		Assert.Equal(2, Data.GetHasCharaDataActive().heroId);
		Assert.Contains("{\"heroId\":2,\"active\":true}", Saved("has_chara_data"));
		// Switching to hero 2 empties the passive set, saves it as {} and shows
		// PopupChgCharaNotice.
		Assert.Empty(Data.charaSetPasItem);
		Assert.Equal("{}", Saved("set_pas_item_data"));
		Assert.True(Exists(BG + "/PopupChgCharaNotice"));
	}

	[Fact]
	public void ChangeEquipmentSetsChosenItemsAndSaves()
	{
		ToMypage(d =>
		{
			// Four of active item 1 and one passive item 104 are owned; active item 2 is not.
			d.SetHasItemData(1, new CommonHasItemData { itemId = 1, itemType = 1, hasCount = 4 });
			d.SetHasItemData(104, new CommonHasItemData { itemId = 104, itemType = 2, hasCount = 1 });
		});
		string items = BG + "/ChgItemContents/GrayLayer/";
		Do("send MypageManageController CreateDetailContents 1", "wait 0.3",
			"tap " + Detail + "/RightDetail/ItemWindow/ChangeEquipBtn", "wait 0.5",
			"tap " + items + "ActiveList/BgWindow/IconList/ActiveItem_1",
			"tap " + items + "PassiveList/BgWindow/IconList/PassiveItem_104",
			"tap " + items + "ActiveList/BgWindow/IconList/ActiveItem_2");
		// Tapping the unowned ActiveItem_2 only shows this message and leaves the selection
		// unchanged, as the saved set below confirms.
		Assert.Equal("このアイテムは持っていないようだ。\nアイテムショップを見てみよう。", Label(items + "ActiveList/BgWindow/DetailTextWindow/Message"));
		Do("tap " + items + "PassiveList/SetBtn", "wait 0.4");
		Assert.Equal(1, Data.charaSetActItem[0].itemId);
		Assert.Equal(104, Data.charaSetPasItem[0].itemId);
		// The active set saves as a two-slot array, with the unused slot written as 0.
		Assert.Equal("[1,0]", Saved("set_act_item_data"));
		// After SetBtn the detail view's first passive icon shows item 104.
		Assert.Equal("item_icon_104", Sprite(Detail + "/RightDetail/ItemWindow/PassiveIcon/PassiveIcon_1"));
	}

	[Fact]
	public void SurveySendsSexAndAgeAndGrantsOneOfEveryItem()
	{
		// Uses Start rather than ToMypage because this test answers the survey popup that ToMypage
		// dismisses.
		Start();
		// Contents1 on PopupAnalyze opens the input; ButtonWoman and Button3 are expected to reach
		// the StubServer account as sex 1 and age 3.
		Do("tap FixCamera/TitleScene/KeyVisual", "wait 1.5",
			"tap " + BG + "/PopupAnalyze/Background/Contents1/Background", "wait 0.6",
			"tap " + BG + "/PopupAnalyze/BackgroundInput/GroupInput/GroupSex/ButtonWoman",
			"tap " + BG + "/PopupAnalyze/BackgroundInput/GroupInput/GroupAge/Button3",
			"tap " + BG + "/PopupAnalyze/BackgroundInput/GroupInput/OkBtn", "wait 0.3");
		Assert.True(Account.analyzed);
		Assert.Equal(1, Account.sex);
		Assert.Equal(3, Account.age);
		// Answering grants one of each of 13 items, item 107 among them, and saves has_item_data.
		Assert.Equal(13, Data.hasItemData.Count);
		Assert.All(Data.hasItemData.Values, i => Assert.Equal(1, i.hasCount));
		Assert.Contains("\"itemId\":107", Saved("has_item_data"));
	}

	[Fact]
	public void PreRegistrationCodeGrantsHeroTwoAndAWrongCodeIsRefused()
	{
		Start();
		string pre = BG + "/PopupPreReg/BackgroundInput/GroupInput/";
		// Contents3 dismisses the survey and Contents1 on PopupPreReg opens the code input;
		// CloseBtn closes only the input group, leaving the popup background in place.
		Do("tap FixCamera/TitleScene/KeyVisual", "wait 1.5",
			"tap " + BG + "/PopupAnalyze/Background/Contents3/Background", "wait 0.6",
			"tap " + BG + "/PopupPreReg/Background/Contents1/Background", "wait 0.6", "tap " + pre + "CloseBtn", "wait 0.5");
		Assert.False(Exists(pre + "OkBtn"));
		Assert.True(Exists(BG + "/PopupPreReg/Background"));
		// Lower-case resq is refused and TextWrong shows, so the code check is case sensitive.
		Do("tap " + BG + "/PopupPreReg/Background/Contents1/Background", "wait 0.6",
			"type " + pre + "InputBox/Input resq", "tap " + pre + "OkBtn", "wait 0.3");
		Assert.True(Find(pre + "TextWrong").activeSelf);
		// Typing ResQ and then tapping InputBox/Button before OkBtn grants nothing; the test
		// expects hero 2 still missing afterwards.
		Do("type " + pre + "InputBox/Input ResQ", "tap " + pre + "InputBox/Button", "tap " + pre + "OkBtn", "wait 0.3");
		Assert.Null(Data.GetHasCharaData(2));
		// Typing ResQ and tapping OkBtn directly adds hero 2 as inactive, sets serialFlg, saves
		// has_chara_data and marks the account serial.
		Do("type " + pre + "InputBox/Input ResQ", "tap " + pre + "OkBtn", "wait 0.3");
		Assert.NotNull(Data.GetHasCharaData(2));
		Assert.True(Data.etcData.serialFlg);
		Assert.Contains("{\"heroId\":2,\"active\":false}", Saved("has_chara_data"));
		Assert.True(Account.serial);
	}

	[Fact]
	public void LoginBonusRouletteGrantsTheRewardUnderTheCursor()
	{
		ToMypage();
		string win = BG + "/PopupLoginBonus/Window/";
		// The first OkBtn tap starts the roulette and relabels the button STOP!.
		Do("tap " + win + "OkBtn", "wait 1.3");
		Assert.Equal("STOP!", Label(win + "OkBtn/Text"));
		// Hitting the cursor with Icon_2 and stopping: after 3 s the wheel rests on a multiple of
		// 30 degrees to two decimals, and the reward is granted (powerBall 6, bonusType 3,
		// loginBonusDay today, loginFlg set).
		Do("hit " + win + "Cursor " + win + "ItemRotate/Icon_2", "tap " + win + "OkBtn", "wait 3");
		Assert.Equal(0f, Find(win + "ItemRotate").transform.localEulerAngles.z % 30f, 2);
		Assert.Equal(6u, Data.userData.powerBall);
		Assert.True(Data.etcData.loginFlg);
		Assert.Contains("\"powerBall\":6", Saved("user_data"));
		Assert.Equal(3, Account.bonusType);
		Assert.Equal(DateTime.Today, Account.loginBonusDay);
		Assert.Equal("5個", Label(BG + "/PopupLoginBonus/LoginBonusConfirmContents/DetailContents/TextCount"));
	}

	[Fact]
	public void FreePowerballAdGrantsPowerballsWithAPopup()
	{
		ToMypage();
		string win = BG + "/PopupLoginBonus/Window/";
		// Runs the login bonus with Icon_1 and closes its confirm popup, so that the later tap
		// reaches the header's GetPbFree button.
		Do("tap " + win + "OkBtn", "wait 1.3", "hit " + win + "Cursor " + win + "ItemRotate/Icon_1", "tap " + win + "OkBtn", "wait 3",
			"tap " + BG + "/PopupLoginBonus/LoginBonusConfirmContents/DetailContents/OkBtn", "wait 1");
		// powerBall is read after the bonus so that the free grant can be checked as exactly one
		// more.
		uint before = Data.userData.powerBall;
		Assert.True(Find(Header + "/GetPbFree").activeSelf);
		Do("tap " + Header + "/GetPbFree");
		Assert.Equal(before + 1, Data.userData.powerBall);
		Assert.Equal("パワーボールを1個獲得しました", Label(BG + "/PopupFreePb/DetailContents/TextConfirm"));
		Assert.False(Exists(Header + "/GetPbFree"));
		Assert.Contains("\"powerBall\":" + (before + 1), Saved("user_data"));
	}

	[Fact]
	public void ConfigMutesSwitchesHandSharesAndSaves()
	{
		ToMypage();
		string icons = BG + "/MainContents/PopupMypageConfig/Background/Background2/IconList/";
		// Each config icon toggles one setting; Handed moves handMode from its default of 1 to 2.
		Do("tap " + Header + "/ConfigButton/Button", "wait 0.3",
			"tap " + icons + "Bgm", "tap " + icons + "Sound", "tap " + icons + "Handed", "tap " + icons + "Twitter", "wait 0.4");
		Assert.True(SoundManager.Instance.volume.bgmMute);
		Assert.True(SoundManager.Instance.volume.seMute);
		Assert.Equal(2, Data.etcData.handMode);
		Assert.Contains("\"handMode\":2,\"bgmFlg\":true,\"seFlg\":true", Saved("etc_data"));
		// The share icon is observed only through the OpenURL line written to the console output.
		Assert.Contains("OpenURL: http://twitter.com/intent/tweet?text=", Output);
		// A non-fresh start reloads the same PlayerPrefs file, so the mute here must come from the
		// saved etc_data.
		Start(fresh: false);
		Assert.True(SoundManager.Instance.volume.bgmMute);
	}

	[Fact]
	public void HelpOpensFromConfigAndCloses()
	{
		ToMypage();
		Do("tap " + Header + "/ConfigButton/Button", "wait 0.3",
			"tap " + BG + "/MainContents/PopupMypageConfig/Background/Background2/IconList/Close", "wait 0.6");
		Assert.True(Exists(BG + "/HelpContents"));
		Do("tap " + BG + "/HelpContents/CloseBtn", "wait 0.1");
		Assert.False(Exists(BG + "/HelpContents"));
	}

	[Fact]
	public void TitleButtonGoesBackToTheTitle()
	{
		ToMypage();
		Do("tap " + Header + "/TitleButton/Button", "wait 1");
		Assert.True(Exists("FixCamera/TitleScene"));
		Assert.False(Exists("FixCamera/MypageScene"));
	}
}

/// <summary>The master data as the game loads it.</summary>
public class LoadXmlDataProbe
{
	/// <summary>
	/// Reads an item's master record from the LoadXmlData on the scene's XmlDataController, so
	/// tests equip the same record the game loaded; it throws if that object is not in the scene.
	/// </summary>
	public CommonItemData Item(int id) => GameObject.Find("XmlDataController").GetComponent<LoadXmlData>().GetCommonItemInfo(id);
}

/*
 * Exercises the shop from the mypage header. OpenShopPage reaches a new player's mypage and opens
 * the shop top and one of its pages. Each test then buys through the list and confirm popups and
 * checks owned counts, powerBall, saved user data and the StubServer account. It also checks the
 * refusals for a full stack, a shortfall and an owned hero.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ShopTests
{
	const string BG = "FixCamera/MypageScene/Mypage/BackGround";
	const string Top = BG + "/ShopContents/TopContents/";

	/// <summary>
	/// page is the name of the top-page node whose Frame/Button opens it: Item, Character or
	/// PowerBall.
	/// </summary>
	static void OpenShopPage(string page, Action<CharacterGameDataController> setUp = null)
	{
		ToMypage(setUp);
		Do("tap " + BG + "/Header/BackGround/ShopButton/Button", "wait 0.4", "tap " + Top + page + "/Frame/Button", "wait 0.6");
	}

	[Fact]
	public void ShopOpensItsPagesAndCloses()
	{
		OpenShopPage("Item");
		Assert.True(Exists(BG + "/ShopContents/ShopItemContents/ActiveList/IconList/ShopItemListObj_1"));
		// Opening a page removes TopContents, and closing the page brings it back.
		Assert.False(Exists(BG + "/ShopContents/TopContents"));
		Do("tap " + BG + "/ShopContents/ShopItemContents/CloseBtn", "wait 0.5");
		Assert.False(Exists(BG + "/ShopContents/ShopItemContents"));
		Assert.True(Exists(BG + "/ShopContents/TopContents"));
		Do("tap " + Top + "CancelBtn", "wait 0.5");
		Assert.False(Exists(BG + "/ShopContents"));
	}

	[Fact]
	public void BuyingAnItemSpendsPowerballsAndIsRefusedWhenFullOrTooDear()
	{
		OpenShopPage("Item", d =>
		{
			d.userData.powerBall = 100;
			d.SetHasItemData(1, new CommonHasItemData { itemId = 1, itemType = 1, hasCount = 1 });
		});
		string list = BG + "/ShopContents/ShopItemContents/ActiveList/IconList/";
		string detail = BG + "/ShopContents/ShopItemContents/ShopConfirmContents/DetailContents/";
		// Item 1 costs 30 here: 100 powerBall becomes 70 and the owned count goes from 1 to 2.
		Do("tap " + list + "ShopItemListObj_1", "wait 0.3", "tap " + detail + "OkBtn", "wait 0.5");
		Assert.Equal(2, Data.GetHasItemData(1).hasCount);
		Assert.Equal(70u, Data.userData.powerBall);
		Assert.Contains("\"powerBall\":70", Saved("user_data"));
		Assert.Equal("2", Label(list + "ShopItemListObj_1/TextHasCount"));

		// A count of 99 is treated as full; the confirm OkBtn then has no
		// MypageShopBuyItemBtnView, so it cannot buy.
		Data.GetHasItemData(1).hasCount = 99;
		Do("tap " + list + "ShopItemListObj_1", "wait 0.3");
		Assert.Equal("所持数が一杯です", Label(detail + "TextConfirm"));
		Assert.Null(Find(detail + "OkBtn").GetComponent<MypageShopBuyItemBtnView>());
		Do("tap " + detail + "CloseBtn", "wait 0.4");

		// With 10 powerBall item 6 is too dear, and the OkBtn shows its Gray overlay.
		Data.userData.powerBall = 10;
		Do("tap " + list + "ShopItemListObj_6", "wait 0.3");
		Assert.Equal("パワーボールが不足しています", Label(detail + "TextConfirm"));
		Assert.True(Find(detail + "OkBtn/Gray").activeSelf);
	}

	[Fact]
	public void BuyingAHeroOwnsItAndIsRefusedWhenOwnedOrTooDear()
	{
		OpenShopPage("Character", d => d.userData.powerBall = 400);
		string list = BG + "/ShopContents/ShopCharacterContents/CharaList/IconList/";
		string detail = BG + "/ShopContents/ShopCharacterContents/ShopConfirmContentsChara/DetailContents/";
		// Hero 2 costs 300: 400 becomes 100, and the hero is added as inactive and marked Join in
		// the list.
		Do("tap " + list + "CharaIcon_2", "wait 0.3", "tap " + detail + "OkBtn", "wait 0.5");
		Assert.NotNull(Data.GetHasCharaData(2));
		Assert.Equal(100u, Data.userData.powerBall);
		Assert.Contains("{\"heroId\":2,\"active\":false}", Saved("has_chara_data"));
		Assert.True(Find(list + "CharaIcon_2/Join").activeSelf);

		Do("tap " + list + "CharaIcon_2", "wait 0.3");
		Assert.Equal("既に購入済です", Label(detail + "TextConfirm"));
		// The remaining 100 is not enough for hero 3, whose OkBtn gets no buy view.
		Do("tap " + detail + "CloseBtn", "wait 0.4", "tap " + list + "CharaIcon_3", "wait 0.3");
		Assert.Equal("パワーボールが不足しています", Label(detail + "TextConfirm"));
		Assert.Null(Find(detail + "OkBtn").GetComponent<MypageShopBuyCharaBtnView>());
	}

	[Fact]
	public void PowerballPurchaseIsUnpaidHereAndCreditedWhenBillingAnswersPaid()
	{
		OpenShopPage("PowerBall");
		string list = BG + "/ShopContents/ShopPowerBallContents/PbList/IconList/";
		Assert.Equal("100 PowerBall", Label(list + "ShopPbListObj_1/ItemName"));
		// Until answerPaid is set the billing manager reports no payment, so nothing is credited
		// or recorded and the loading overlay is hidden again.
		Do("tap " + list + "ShopPbListObj_1", "wait 0.5");
		Assert.Equal(0u, Data.userData.powerBall);
		Assert.Empty(Account.purchases);
		Assert.False(Find(BG + "/ShopContents/ShopManageController").GetComponent<ShopManageController>().loading.activeSelf);

		// With answerPaid the purchase reports as paid; the server records powerball_100, and 100
		// powerBall are credited and saved.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.answerPaid = true;
		Do("tap " + list + "ShopPbListObj_1", "wait 0.5");
		Assert.Equal(new[] { "powerball_100" }, Account.purchases);
		Assert.Equal(100u, Data.userData.powerBall);
		Assert.Contains("\"powerBall\":100", Saved("user_data"));
		Assert.StartsWith("パワーボールを100個獲得しました", Label(BG + "/ShopContents/ShopPowerBallContents/PopupConfirmPurchase/DetailContents/TextConfirm"));
	}
}

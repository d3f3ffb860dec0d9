/*
 * These tests cover chat, blocking, account links, shop purchases, the gacha and jackpot effects,
 * and rewarded ads. Shop tests first call ShopTable, which loads SceneLogin2 so its handler can
 * fill ItemManager from the sent rows. They then load the lobby, set money with CashRecord and
 * open the shop through EnterShop. Within this class Click hides GameTest.Click and adds a frame
 * after each press. Bought runs the shared buy, confirm and server answer sequence, and
 * WatchedToTheEnd makes an ad report finished for the length of one action.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using C = CtoS.Common;
using S = StoC.Common;

public class SocialShopTests : GameTest
{
	static UIManager UI { get { return UIManager.Instance; } }

	[Fact]
	public void ChatFromTheServerFillsTheChatListsAndAWhisperOpensARoom()
	{
		LoadScene<SceneLobby>();
		// Channel chat keeps user, nickname and text apart; room chat stores the text prefixed
		// with "[Amy] ". The two whispers from Bob share one room keyed by his nickname, which
		// holds the later text.
		Server(S.ServerChat, 7, "Zed", "hello all");
		Server(S.RoomChat, (byte)1, 8, "Amy", "ready?");
		Server(S.Whisper, 9, "Bob", "psst");
		Server(S.Whisper, 9, "Bob", "again");

		ChatData channel = ChatManager.Instance.GetData(ChatTab.Channel)[0];
		Assert.Equal(new object[] { 7, "Zed", "hello all" }, new object[] { channel.m_UserNo, channel.m_Nickname, channel.m_Message });
		Assert.Equal("[Amy] ready?", ChatManager.Instance.GetData(ChatTab.Room)[0].m_Message);
		Assert.Contains("again", WhisperRoomManager.Instance.GetData()["Bob"].m_Message);

		// The whisper tab lists Bob's room; a tap on it opens the conversation.
		OpenChat("1:1ChatTab");
		// Single holds because both whispers went into one room.
		ListItem_WhisperRoom row = UI.GetWhisperRoomListPanel().GetComponentsInChildren<ListItem_WhisperRoom>().Single();
		Assert.Equal("Bob", row.GetLabelMainText());
		Click(row, row.name);
		Assert.True(UI.GetWhisperCover().IsNickname("Bob"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ChatGoesOutWithItsBadWordsMaskedAndABanStopsItUntilLifted()
	{
		LoadScene<SceneLobby>();
		OpenChat("WorldChatTab");
		// Worked case: "You SHIT head" goes out as "you **** head"; the line is lowercased and the
		// word is replaced by one asterisk per letter.
		Say("You SHIT head");
		Assert.Equal("you **** head", Read<string>(Sent(C.RmiID_ServerChat)[0]));

		// During the ban nothing is sent, so ServerChat still has one message, and the ban notice
		// with 60 appears in the Room tab; after ChatBanOff the next line goes out as the second
		// message.
		Server(S.ChatBanOn, 60);
		Say("hello");
		Assert.Single(Sent(C.RmiID_ServerChat));
		Assert.Contains(string.Format(Text(ETextCode.CF1_CHAT_BANNED), 60), ChatManager.Instance.GetData(ChatTab.Room)[0].m_Message);
		Server(S.ChatBanOff);
		Say("hello");
		Assert.Equal("hello", Read<string>(Sent(C.RmiID_ServerChat)[1]));

		// In the battle scene chat goes out as BattleChat, and every occurrence of a masked word
		// is replaced, not only the first.
		LoadScene<SceneGameMulti>();
		Click(UnityEngine.Object.FindObjectOfType<RoomChatBtn>(), "RoomChatBtn");
		Enter(UI.GetChattingInput(), "m_Input", "nice shot, bitch");
		Assert.Equal("nice shot, *****", Read<string>(Sent(C.RmiID_BattleChat)[0]));
		Enter(UI.GetChattingInput(), "m_Input", "bitch, bitch");
		Assert.Equal("*****, *****", Read<string>(Sent(C.RmiID_BattleChat)[1]));
	}

	[Fact]
	public void BlockingFollowsTheServerAndABlockedSendersWhisperIsRefused()
	{
		LoadScene<SceneLobby>();
		Server(S.ServerChat, 9, "Bob", "hi");
		OpenChat("WorldChatTab");
		ChattingRight chat = UI.GetChattingRight();
		ListItem_ChatMessage line = chat.GetComponentsInChildren<ListItem_ChatMessage>().First(l => l.GetStringData() == "Bob");
		Click(line, line.name);	// a tap on Bob's line opens the popup
		// The block button lives in the popup that the tap on the line opened.
		Click(chat, "ChattingPopup/BlockBtn");
		Assert.Equal(9, Read<int>(Sent(C.RmiID_BlockUser)[0]));
		Server(S.BlockUser, 1);
		// After BlockUser succeeds, adding 9 and 4 and then removing 4 leaves only 9 in
		// BlockUserManager.
		Server(S.AddBlock, List(new ShareType.S_BLOCK_INFO { nUserNo = 9, strNickName = "Bob" }, new ShareType.S_BLOCK_INFO { nUserNo = 4, strNickName = "Eve" }));
		Server(S.RemoveBlock, List(4));
		Assert.Equal(Text(ETextCode.CN_SUCCESS_BLOCK_USER), Shown());
		Assert.Equal(new[] { 9 }, BlockUserManager.Instance.GetData().Keys);
		Click(Messagebox.Instance, "m_OKBtn");
		// A whisper refused because the sender is blocked gets its own text.
		Server(S.WhisperFail, (int)ShareType.E_S2C_RESULT_TYPE.FAIL_SENDER_BLOCK_LIST);
		Assert.Equal(Text(ETextCode.CN_WHISPER_FAIL_SENDER_BLOCK_LIST), Shown());
	}

	[Fact]
	public void FriendsAreStillInProgressAndAFacebookLinkSendsTheAccount()
	{
		LoadScene<SceneLobby>();
		Click(UI.GetMenuLobbyBottomLeft(), "Friend");
		Assert.Equal(Text(ETextCode.CN_IN_PROGRESS), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Click(UI.GetCommonTop(), "Option");
		OptionPopUpCenter option = UI.GetOptionPopupCenter();
		Click(option, "SystemSettingTab");
		Click(option, "AccountMangeTab");
		// Only the platform type and device id of the Facebook link are checked.
		Click(option, "FacebookBtn");
		Click(Messagebox.Instance, "m_OKBtn");
		Nettention.Proud.Message link = Sent(C.RmiID_AccountLink).Single();
		Assert.Equal(ShareType.E_PLATFORM_TYPE.E_FACE_BOOK, Read<ShareType.E_PLATFORM_TYPE>(link));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Read<string>(link));

		// The account is another player's: declining keeps the platform the game started with.
		Server(S.AccountLinkNotice, "Old", (byte)3);
		// Closing the notice instead of pressing OK keeps PlatformType unset, as the -1 default
		// shows.
		Click(Messagebox.Instance, "m_CloseBtn");
		Assert.Equal(-1, PlayerPrefs.GetInt(PlayerPrefsProp.PlatformType, -1));
	}

	[Fact]
	public void TheShopTableFillsTheShopAndCoinsAreBoughtForDia()
	{
		// Worked case: the weapon rows for item 500 are shops 3 and 4, in table order, and the
		// billing code looks up shop 5.
		ShopTable(Shop(1, ShopDBCategory.Coin, 2, 10), Shop(2, ShopDBCategory.Coin, 3, 50),
			Shop(3, ShopDBCategory.Weapon, 500, 200), Shop(4, ShopDBCategory.Weapon, 500, 20), Shop(5, ShopDBCategory.Dia, 28, 1100, "sftf_cash_001"));
		Assert.Equal(new[] { 3, 4 }, ItemManager.Instance.GetShopItemDBList(ShopDBCategory.Weapon, 500).ConvertAll(db => db.m_ShopNo));
		Assert.Equal(5, ItemManager.Instance.GetAndroidShopDB("sftf_cash_001").m_ShopNo);
		LoadScene<SceneLobby>();
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nDiaCount = 20 });
		EnterShop();
		// The byte sent here with EnterShop is 6, while in the next test the need-dia box's OK
		// sends 5.
		Assert.Equal(6, Read<byte>(Sent(C.RmiID_EnterShop)[0]));
		Shop_CoinCenter coins = UI.GetShopCoinCenter();
		// The coin and jackpot labels come from shops 1 and 2, costing 10 and 50.
		Assert.Equal(new[] { "10", "50" }, new[] { Label(coins, "m_CoinCostLabel"), Label(coins, "m_JackpotCostLabel") });
		Click(coins, "BuyCoinBtn");
		Click(Messagebox.Instance, "m_OKBtn");
		Assert.Equal(1, Read<int>(Sent(C.RmiID_BuyCoin)[0]));
		Server(S.BuyCoin, 1000, false, false);
		// The server's BuyCoin answer hides the wait indicator.
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
		Click(coins, "BuyJackpotBtn");
		// 20 dia, less anything spent, is under the jackpot's 50, so the client refuses it without
		// sending a second BuyCoin.
		Assert.Equal(Text(ETextCode.CM_POPUP_SHOP_NEED_DIA), Shown());
		Assert.Single(Sent(C.RmiID_BuyCoin));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void BuyFailuresAskForMoneyOrShowTheReason()
	{
		LoadScene<SceneLobby>();
		Server(S.BuyItem, (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_DIA);
		Assert.Equal(Text(ETextCode.CM_POPUP_SHOP_NEED_DIA), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Assert.Equal(5, Read<byte>(Sent(C.RmiID_EnterShop)[0]));

		Server(S.BuyCoinFail, (int)ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_COIN_COUNT);
		Assert.Equal(Text(ETextCode.CM_POPUP_SHOP_MAX_CASH), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		// A result of 100 has no text of its own and goes into the generic CF1 message.
		Server(S.BuyItem, 100);
		Assert.Equal(string.Format(Text(ETextCode.CF1_SHOP_BUY_ITEM_ERROR), 100), Shown());
	}

	[Fact]
	public void AGachaDrawBuysTheBoxAndItsEffectTurnsTheCardAndCloses()
	{
		ShopTable(Shop(7, ShopDBCategory.Gacha, 1, 30));
		LoadScene<SceneLobby>();
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nDiaCount = 100 });
		EnterShop();
		Click(UI.GetShopTop(), "GachaTab");
		Click(UI.GetShopGachaBottomRight(), "BuyBtn");
		Click(Messagebox.Instance, "m_OKBtn");
		// The box is bought by its shop number, 7, through BuyItem.
		Assert.Equal(7, Read<int>(Sent(C.RmiID_BuyItem)[0]));
		Server(S.AddPeriodItem, List(new ShareType.S_PERIOD_ITEM_INFO { nItemCode = 500, byPeriod = 7, nCount = 1 }));
		// The period item added just before the success answer becomes the draw's result, and it
		// is the same object ItemManager holds.
		Assert.Same(ItemManager.Instance.GetPeriodDB(500, 7), ItemManager.Instance.GetGachaResultItem());
		// The draw's effect opens on the item and plays (its clips are blank placeholders); a tap skips
		// to the box, whose card turns over by itself 3 s later.
		Server(S.BuyItem, 1);
		Popup_GachaEffect effect = UI.GetShopGachaEffect();
		Assert.True(effect.IsVisible());
		Assert.True(ItemManager.Instance.GetInvenDB(500).m_bNew);
		Click(effect, "SkipBtn");
		// The wait ends once the effect reports its end with FinishDirection.
		Until(() => 0 < Sent(C.RmiID_FinishDirection).Count);
		Click(effect, "CloseBtn");
		Assert.False(effect.IsVisible());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AJackpotCoinPlaysItsEffectAndCloses()
	{
		ShopTable(Shop(2, ShopDBCategory.Coin, 3, 50));
		LoadScene<SceneLobby>();
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nDiaCount = 50 });
		EnterShop();
		Click(UI.GetShopCoinCenter(), "BuyJackpotBtn");
		Click(Messagebox.Instance, "m_OKBtn");
		Assert.Equal(2, Read<int>(Sent(C.RmiID_BuyCoin)[0]));
		Server(S.BuyCoin, 3000, true, true);
		Popup_CoinEffect effect = UI.Shop_ShopCoinEffect();
		Assert.True(effect.IsVisible());
		// The wheels stop on 3000's digits, lowest first, and the title ends the play.
		Until(() => effect.transform.Find("m_CoinTitleObj").gameObject.activeSelf);
		// Only the first four wheels are read, and for 3000 they give 0, 0, 0, 3.
		Assert.Equal("0003", string.Concat(effect.GetComponentsInChildren<CoinRulletNumber>().Take(4).Select(n => Label(n, "m_NumberCenter"))));
		Click(effect, "CloseBtn");
		Assert.False(effect.IsVisible());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AWeaponIsBoughtForCoinFromItsRowAndDetail()
	{
		ShopTable(Shop(3, ShopDBCategory.Weapon, 500, 200, "", ShopCostType.Coin));
		LoadScene<SceneLobby>();
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nCoinCount = 300 });
		EnterShop();
		Click(UI.GetShopTop(), "WeaponTab");
		ShopListItem_Weapon row = UI.GetShopWeaponCenter().GetComponentsInChildren<ShopListItem_Weapon>().Single();
		Assert.Equal("소총", row.GetLabelMainText());
		Click(row, "m_BtnDetail");
		// A 200-coin weapon with 300 coins goes through, and the server's record leaves 100.
		Bought(UI.GetShopWeapon_Detail(), 3, new ShareType.S_CASH_RECORD { nCoinCount = 100 });
		Assert.Equal("100", Label(UI.GetCommonTop(), "m_LabelCoin"));
		Assert.False(UI.GetShopWeapon_Detail().IsVisible());
		// Buying the weapon also sends one equipment change.
		Assert.Single(Sent(C.RmiID_ChangeEquipment));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ACharacterIsBoughtForDiaFromItsRowAndDetail()
	{
		ShopTable(Shop(4, ShopDBCategory.Character, 100, 30));
		LoadScene<SceneLobby>();
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nDiaCount = 50 });
		EnterShop();
		Click(UI.GetShopTop(), "CharacterTab");
		ShopListItem_Character row = UI.GetShopCharacterCenter().GetComponentsInChildren<ShopListItem_Character>().First();
		Assert.Equal("레드 솔저", row.GetLabelMainText());
		Click(row, "DetailBtn");
		// A character at 30 dia against 50 leaves 20.
		Bought(UI.GetShopCharacter_Detail(), 4, new ShareType.S_CASH_RECORD { nDiaCount = 20 });
		Assert.Equal("20", Label(UI.GetCommonTop(), "m_LabelDia"));
		Assert.False(UI.GetShopCharacter_Detail().IsVisible());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AnItemIsBoughtForDiaFromItsRow()
	{
		ShopTable(Shop(6, ShopDBCategory.Item, 10, 5));
		LoadScene<SceneLobby>();
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nDiaCount = 8 });
		EnterShop();
		Click(UI.GetShopTop(), "ItemTab");
		ShopListItem_Item row = UI.GetShopItemCenter().GetComponentsInChildren<ShopListItem_Item>().Single();
		Assert.Equal("닉네임 변경권", row.GetLabelMainText());
		// Items are bought straight from the row, through its DetailBtn.
		Bought(row, 6, new ShareType.S_CASH_RECORD { nDiaCount = 3 }, "DetailBtn");
		Assert.Equal("3", Label(UI.GetCommonTop(), "m_LabelDia"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void NotEnoughCoinIsRefusedBeforeAsking()
	{
		ShopTable(Shop(3, ShopDBCategory.Weapon, 500, 200, "", ShopCostType.Coin));
		LoadScene<SceneLobby>();
		// The weapon is priced in coin, so 199 coins fail against 200 whatever the dia count, and
		// no BuyItem goes out.
		Server(S.CashRecord, new ShareType.S_CASH_RECORD { nCoinCount = 199, nDiaCount = 500 });
		EnterShop();
		Click(UI.GetShopTop(), "WeaponTab");
		Click(UI.GetShopWeaponCenter().GetComponentsInChildren<ShopListItem_Weapon>().Single(), "m_BtnDetail");
		Click(UI.GetShopWeapon_Detail(), "m_BuyObj");
		Assert.Equal(Text(ETextCode.CM_POPUP_SHOP_NEED_COIN), Shown());
		Assert.Empty(Sent(C.RmiID_BuyItem));
	}

	[Fact]
	public void AnUnpaidCashPurchaseShowsTheStoreErrorAndIsNotSentForPayment()
	{
		ShopTable(Shop(5, ShopDBCategory.Dia, 28, 1100, "sftf_cash_001"));
		LoadScene<SceneLobby>();
		EnterShop();
		Click(UI.GetShopTop(), "DiaTab");
		Click(UI.GetShopDiaCenter().GetComponentsInChildren<ShopListItem_Dia>().Single(), "BuyBtn");
		Click(Messagebox.Instance, "m_OKBtn");
		// A cash item first asks the server for a transaction id by shop number.
		Assert.Equal(5, Read<int>(Sent(C.RmiID_CreateItemTID)[0]));
		Server(S.CreateItemTID, 777L);
		// The store purchase started by TID 777 fails with PaymentDeclined, whose name is shown,
		// and nothing is sent for payment.
		Assert.Equal(string.Format(Text(ETextCode.CF1_SHOP_CASH_ERROR), UnityEngine.Purchasing.PurchaseFailureReason.PaymentDeclined), Shown());
		Assert.Empty(Sent(C.RmiID_BuyCashItem));
	}

	[Fact]
	public void ARewardedAdIsSkippedUnlessWatchedToTheEnd()
	{
		LoadScene<SceneLobby>();
		MenuLobbyBottomRight menu = UI.GetMenuLobbyBottomRight();
		Server(S.AddAD, List(new ShareType.S_AD_INFO { byType = 1, bActivate = true }));
		Click(menu, "AdBtn");
		// By default the ad ends skipped, which shows the error with 101 and sends no WatchAD.
		Assert.Equal(string.Format(Text(ETextCode.CF1_ADVERTISE_FAILED), 101), Shown());
		Assert.Empty(Sent(C.RmiID_WatchAD));
		Click(Messagebox.Instance, "m_OKBtn");
		WatchedToTheEnd(() => Click(menu, "AdBtn"));
		// A finished ad sends WatchAD with the ad's type byte, 1.
		Assert.Equal(1, Read<byte>(Sent(C.RmiID_WatchAD)[0]));
		Server(S.WatchAD, 1);
		Assert.Equal(Text(ETextCode.CM_AD_SUCCESS_MSG), Shown());
	}

	[Fact]
	public void TheMatchResultAdAsksForItsRewardAndShowsARefusal()
	{
		LoadScene<SceneGameMulti>();
		HUDResultReward result = UI.GetHUDResultReward();
		result.SetVisible(true);	// as the result banner's animation event leads to; animation events never fire here
		Server(S.AddAD, List(new ShareType.S_AD_INFO { byType = 2, bActivate = true }));
		WatchedToTheEnd(() => Click(result, "AdBtn"));
		Assert.Single(Sent(C.RmiID_WatchResultAD));
		// A refused reward shows the result code, 100, in the ad-failed text.
		Server(S.WatchResultAD, 100);
		Assert.Equal(string.Format(Text(ETextCode.CF1_ADVERTISE_FAILED), 100), Shown());
	}

	/// <summary>Presses the buy button, agrees, and plays the server's success and the money it leaves: the toast says so.</summary>
	static void Bought(Component screen, int shopNo, ShareType.S_CASH_RECORD left, string button = "m_BuyObj")
	{
		Click(screen, button);
		Click(Messagebox.Instance, "m_OKBtn");
		// Only the first BuyItem is read, so a test calling this must not have sent one before.
		Assert.Equal(shopNo, Read<int>(Sent(C.RmiID_BuyItem)[0]));
		Server(S.BuyItem, 1);
		Server(S.CashRecord, left);
		Assert.Equal("[00ff00]" + Text(ETextCode.CM_BUY_ITEM_SUCCESS) + "[-]", Label(UI.GetToastMessage(), "m_LabelMessage"));
	}

	/// <summary>The ad stand-in answers skipped; this plays an ad to its end.</summary>
	static void WatchedToTheEnd(Action show)
	{
		Advertisement.TestResult = ShowResult.Finished;
		try
		{
			show();
		}
		finally
		{
			// The finally block restores Skipped even if the action throws, so later steps see the
			// default answer again.
			Advertisement.TestResult = ShowResult.Skipped;
		}
	}

	/// <summary>The shop table as the server sends it during log-in, to the handler SceneLogin2 registers.</summary>
	void ShopTable(params ShareType.S_SHOP_TABLE_INFO[] rows)
	{
		LoadScene<SceneLogin2>();
		// What the log-in scene's own screen throws is not this job's.
		Exceptions.Clear();
		Server(S.ShopTable, List(rows));
	}

	static ShareType.S_SHOP_TABLE_INFO Shop(int shopNo, ShopDBCategory category, int itemCode, float cost, string billingCode = "", ShopCostType costType = ShopCostType.Dia)
	{
		// A Dia row is always priced in Won, whatever costType says, and every row sells one unit.
		return new ShareType.S_SHOP_TABLE_INFO { nShopNo = shopNo, byCategory = (byte)category, nItemCode = itemCode, nItemCount = 1,
			byCostItemType = (byte)(ShopDBCategory.Dia == category ? ShopCostType.Won : costType), fCost = cost, strBillingCode = billingCode };
	}

	static void OpenChat(string tab)
	{
		Click(UI.GetCommonTop(), "Chatting");
		Click(UI.GetChattingTopRight(), tab);
	}

	static void Say(string text)
	{
		Enter(UI.GetChattingRight(), "m_Input", text);
	}

	static void EnterShop()
	{
		// The coin display opens the shop. The wait lasts until the shop menu exists and the wait
		// indicator is off, plus one frame for it to settle.
		Click(UI.GetCommonTop(), "CoinUi");
		Server(S.EnterShop, 1);
		Until(() => UI.GetMenuShop() && !WaitProgress.Instance.gameObject.activeSelf);
		Frames();
	}

	/// <summary>GameTest's click and the frame after it.</summary>
	static new void Click(Component screen, string button)
	{
		// The base call is qualified so this hiding method does not call itself.
		GameTest.Click(screen, button);
		Frames();
	}
}

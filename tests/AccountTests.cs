/*
 * These tests drive the lobby the way the running game sees it. Server(S.X, payload) hands a
 * server-to-client message to the game's handlers, and Click and Frames act as the player and the
 * clock. The tests then check three things: the managers' data, the labels and popups that show
 * it, and the client-to-server messages that Sent(C.RmiID_X) collects. Read takes typed values out
 * of a sent message. Popups fed through a Popup* message stay hidden until S.PopupShow arrives.
 * Most tests end with Assert.Empty(Exceptions), so a handler that throws fails the test.
 */
using System.Linq;
using Nettention.Proud;
using ShareType;
using Xunit;
using S = StoC.Common;
using C = CtoS.Common;

/// <summary>The account's data in the lobby: items, equipment, records, mail, missions, attendance, ranking.</summary>
public class AccountTests : GameTest
{
	[Fact]
	public void LobbyHandlersFillItemsEquipmentAndRecords()
	{
		LoadScene<SceneLobby>();
		Server(S.AddActivateItem, List(new S_ACTIVATE_ITEM_INFO { nItemCode = 100, bActivate = true, nRemainSecond = int.MaxValue },
			new S_ACTIVATE_ITEM_INFO { nItemCode = 500, bActivate = true, bExtend = true, nRemainSecond = 3600 }));
		// Two stacks of the same code 600 with periods of 7 and 30 days merge into one inventory
		// entry: count 1 + 1 = 2, total days 7 + 30 = 37.
		Server(S.AddPeriodItem, List(new S_PERIOD_ITEM_INFO { nItemCode = 600, byPeriod = 7, nCount = 1 },
			new S_PERIOD_ITEM_INFO { nItemCode = 600, byPeriod = 30, nCount = 1 }));
		Server(S.AddItem, List(new S_ITEM_INFO { nItemCode = 900, nCount = 3 }, new S_ITEM_INFO { nItemCode = 10, nCount = 1 }));
		Server(S.SetEquipment, List(new S_EQUIPMENT_INFO { eSlot = E_EQUIP_TYPE.E_SLOT_CHARACTER_RED, nItemCode = 100 },
			new S_EQUIPMENT_INFO { eSlot = E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, nItemCode = 500 }));
		Server(S.UserRecord, new S_USER_RECORD { byLevel = 7, llExp = 1234, nRank = 12 });
		Server(S.MultiRecord, new S_MULTI_RECORD { nWin = 5, nKill = 40 });
		Server(S.CashRecord, new S_CASH_RECORD { nDiaCount = 150, nCoinCount = 3000 });

		ItemManager items = ItemManager.Instance;
		Assert.True(items.GetInvenDB(100).m_bInfinity);
		// The remaining time counts down from the 3600 seconds given on arrival, so the range
		// allows up to ten seconds to pass before the check.
		Assert.InRange(items.GetInvenDB(500).GetRemainTime(), 3590, 3600);
		Assert.Equal(2, items.GetInvenDB(600).m_PeriodCount);
		Assert.Equal(37, items.GetInvenDB(600).m_PeriodTotalDay);
		Assert.Equal(3, items.GetInvenDB(900).m_Count);
		Assert.Equal(1, items.GetInvenDB(10).m_Count);
		Assert.Equal(100, items.GetEquipItemCode(E_EQUIP_TYPE.E_SLOT_CHARACTER_RED));
		// Equipping code 500 in the main-weapon slot also marks that code's inventory entry as
		// equipped.
		Assert.True(items.GetInvenDB(500).m_bEquip);
		PlayerDB player = GameDocument.Instance.GetPlayerDB();
		Assert.Equal(7, player.GetLevel());
		Assert.Equal(1234, player.GetEXP());
		Assert.Equal(40, player.GetTotalKill());
		Assert.Equal(150, player.GetDia());
		Assert.Equal(3000, player.GetCoin());
		var gain = UIManager.Instance.GetCommonTop().transform.Find("m_UITweenerDiaObj");
		// A cash record of 150 dias turns on the gain tween on the common top bar and writes
		// "+150" into it.
		Assert.Equal((true, "+150"), (gain.gameObject.activeSelf, gain.GetComponent<UILabel>()?.text));

		// UpdateItem sets the count to the sent value rather than adding to it: 3 becomes 1.
		Server(S.UpdateItem, List(new S_ITEM_INFO { nItemCode = 900, nCount = 1 }));
		Server(S.RemoveItem, List(10));
		Assert.Equal(1, items.GetInvenDB(900).m_Count);
		Assert.Null(items.GetInvenDB(10));

		// A first stack of three counts three; a removal keeps the sum of the stacks left; a code
		// the table lacks is removed without an inventory entry.
		Server(S.AddPeriodItem, List(new S_PERIOD_ITEM_INFO { nItemCode = 700, byPeriod = 7, nCount = 3 },
			new S_PERIOD_ITEM_INFO { nItemCode = 700, byPeriod = 30, nCount = 1 }, new S_PERIOD_ITEM_INFO { nItemCode = 7777, byPeriod = 7, nCount = 1 }));
		// The total days weigh each stack by its count: 7 × 3 + 30 × 1 = 51 days over 3 + 1 = 4
		// items.
		Assert.Equal((4, 51), (items.GetInvenDB(700).m_PeriodCount, items.GetInvenDB(700).m_PeriodTotalDay));
		Server(S.RemovePeriodItem, List(new S_PERIOD_ITEM_BASE_INFO { nItemCode = 700, byPeriod = 30 }, new S_PERIOD_ITEM_BASE_INFO { nItemCode = 7777, byPeriod = 7 }));
		// Removing the 30-day stack leaves 7 × 3 = 21 days over 3 items.
		Assert.Equal((3, 21), (items.GetInvenDB(700).m_PeriodCount, items.GetInvenDB(700).m_PeriodTotalDay));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void EquipButtonSendsChangeEquipmentAndTheReplyEquips()
	{
		LoadScene<SceneLobby>();
		Server(S.AddActivateItem, List(new S_ACTIVATE_ITEM_INFO { nItemCode = 500, bActivate = true, nRemainSecond = 3600 }));
		// WeaponRow opens the inventory on the main tab, and the row's equip button sends the
		// change request.
		Click(WeaponRow("MainTab"), "m_EquipBtnObj");

		// ChangeEquipment carries an array of slot and code pairs, and the first entry is the one
		// the button asked for.
		S_EQUIPMENT_INFO sent = Read<FastArray<S_EQUIPMENT_INFO>>(Sent(C.RmiID_ChangeEquipment)[0])[0];
		Assert.Equal(E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, sent.eSlot);
		Assert.Equal(500, sent.nItemCode);
		Assert.True(WaitProgress.Instance.gameObject.activeSelf);

		// The reply comes as the server would send it: first the slot data, then the result code.
		Server(S.SetEquipment, List(sent));
		Server(S.ChangeEquipment, (int)E_S2C_RESULT_TYPE.SUCCESS);
		Assert.Equal(500, ItemManager.Instance.GetEquipItemCode(E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON));
		Assert.True(ItemManager.Instance.GetInvenDB(500).m_bEquip);
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ExpiredItemsAreListedAndLeaveTheInventory()
	{
		LoadScene<SceneLobby>();
		Popup_ExpirationFull popup = UIManager.Instance.GetPopup_ExpirationFull();
		// Both activate items arrive already at zero seconds, so the weapon row shows the expired
		// text instead of a countdown.
		Server(S.AddActivateItem, List(new S_ACTIVATE_ITEM_INFO { nItemCode = 500, bActivate = true, nRemainSecond = 0 },
			new S_ACTIVATE_ITEM_INFO { nItemCode = 600, bActivate = true, nRemainSecond = 0 }));
		Server(S.AddPeriodItem, List(new S_PERIOD_ITEM_INFO { nItemCode = 600, byPeriod = 7, nCount = 1 }));
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_REMAINTIME_EXPIRE), Label(WeaponRow("MainTab"), "m_RemainTime"));

		// The expired codes are queued for the popup, but the popup opens only on PopupShow.
		Server(S.PopupItemExpire, List(500, 600));
		Server(S.RemoveActivateItem, List(500, 600));
		Server(S.PopupShow);
		Assert.Equal(new[] { 500, 600 }, ExpirationManager.Instance.GetData());
		Assert.True(popup.IsVisible());
		Assert.Null(ItemManager.Instance.GetInvenDB(500));
		Assert.NotNull(ItemManager.Instance.GetInvenDB(600));

		Server(S.RemovePeriodItem, List(new S_PERIOD_ITEM_BASE_INFO { nItemCode = 600, byPeriod = 7 }));
		Assert.Null(ItemManager.Instance.GetInvenDB(600));
		Click(popup, "CloseBtn");
		// Closing the expiration popup clears the list of expired codes.
		Assert.Empty(ExpirationManager.Instance.GetData());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void UnusedPeriodIsPutToUseAndARefusalIsShown()
	{
		LoadScene<SceneLobby>();
		Server(S.AddPeriodItem, List(new S_PERIOD_ITEM_INFO { nItemCode = 600, byPeriod = 7, nCount = 1 }));
		ListItem_Weapon row = WeaponRow("SubTab");
		// An unused period item shows the unused text filled in with its period of 7 days,
		// together with a Use button. Using it asks for confirmation in the message box before
		// anything is sent.
		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_LISTITEM_UNUSE_ONE), 7), Label(row, "m_RemainTime"));
		Assert.True(row.transform.Find("m_Content/m_UseBtnObj").gameObject.activeSelf);
		Click(row, "m_UseBtnObj");
		Click(Messagebox.Instance, "m_OKBtn");

		S_PERIOD_ITEM_BASE_INFO sent = Read<S_PERIOD_ITEM_BASE_INFO>(Sent(C.RmiID_ActivatePeriodItem)[0]);
		Assert.Equal(600, sent.nItemCode);
		Assert.Equal(7, sent.byPeriod);
		// A not-in-inventory refusal shows its own message and also hides the wait overlay.
		Server(S.ActivatePeriodItem, (int)E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM);
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CM_INVEN_ACTIVE_NONEITEM), Shown());
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void MailArrivesIsReceivedAndRemoved()
	{
		LoadScene<SceneLobby>();
		PopUp_MailReceive popup = UIManager.Instance.GetPopUp_MailReceive();
		Server(S.AddActivateItem, List(new S_ACTIVATE_ITEM_INFO { nItemCode = 500, bActivate = true, nRemainSecond = 3600 }));
		Server(S.AddMail, List(new S_MAIL_INFO { byMailGroupType = 1, llMailNo = 11, byItemType = 1, nItemCount = 100 },
			new S_MAIL_INFO { byMailGroupType = 1, llMailNo = 12, byItemType = 5, nItemCode = 500, byItemPeriod = 7 },
			new S_MAIL_INFO { byMailGroupType = 2, llMailNo = 21, byItemType = 5, nItemCode = 600 }));
		// Mails are counted by group type, so the two group-1 mails count apart from the single
		// group-2 mail.
		Assert.Equal(2, MailBoxManager.Instance.GetMailCount(1));
		Assert.Equal(1, MailBoxManager.Instance.GetMailCount(2));

		Click(UIManager.Instance.GetCommonTop(), "Mail");
		Frames();
		MailBoxCenter center = UIManager.Instance.GetMailBoxCenter();
		// The second row of the default tab is mail 12, the weapon mail of group 1.
		Click(center.GetComponentsInChildren<ListItem_MailBoxItem>()[1], "ReceiveBtn");
		Message recv = Sent(C.RmiID_RecvMail)[0];
		// The values are read back in the order they were written: the group type byte first, then
		// the mail number.
		Assert.Equal((byte)1, Read<byte>(recv));
		Assert.Equal(12L, Read<long>(recv));

		Server(S.RecvMail, 1);
		Assert.True(popup.IsVisible());
		// Receiving mail 12, which holds weapon code 500, makes the client send an equip request
		// for the main-weapon slot on its own.
		S_EQUIPMENT_INFO equip = Read<FastArray<S_EQUIPMENT_INFO>>(Sent(C.RmiID_ChangeEquipment)[0])[0];
		Assert.Equal(E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, equip.eSlot);
		Assert.Equal(500, equip.nItemCode);
		// A successful receive clears the mail the center was waiting on.
		Assert.Null(center.GetRecvMailData());

		Server(S.RemoveMail, List(new S_MAIL_BASE_INFO { byMailGroupType = 1, llMailNo = 12 }));
		Assert.Equal(new[] { 11L }, MailBoxManager.Instance.GetMailDatas(1).Keys);
		// The mailbox's own receive button, unlike a row's, sends RecvAllMail for the current
		// group 1.
		Click(center, "ReceiveBtn");
		Assert.Equal((byte)1, Read<byte>(Sent(C.RmiID_RecvAllMail)[0]));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void TheItemTabListsTheItemMailsAndReceivesOne()
	{
		LoadScene<SceneLobby>();
		Server(S.AddMail, List(new S_MAIL_INFO { byMailGroupType = 1, llMailNo = 11, byItemType = 1, nItemCount = 100 },
			new S_MAIL_INFO { byMailGroupType = 2, llMailNo = 21, byItemType = 5, nItemCode = 600 }));
		Click(UIManager.Instance.GetCommonTop(), "Mail");
		Frames();
		MailBoxCenter center = UIManager.Instance.GetMailBoxCenter();
		// The item tab switches the list to group 2, so its single row is mail 21, and the gift
		// toggle turns off.
		Click(center, "ItemTab");
		Frames();
		Assert.False(center.transform.Find("m_Toggles/GiftTab").GetComponent<UIToggle>().value);
		Click(center.GetComponentsInChildren<ListItem_MailBoxItem>().Single(), "ReceiveBtn");
		Message recv = Sent(C.RmiID_RecvMail).Single();
		Assert.Equal(((byte)2, 21L), (Read<byte>(recv), Read<long>(recv)));
		Assert.Empty(Exceptions);
	}

	[Theory]
	[InlineData((int)E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_MAIL, ETextCode.CN_MAILBOX_RECV_FAIL_NOT_EXIST)]
	[InlineData(-3, ETextCode.CF1_MAILBOX_RECV_FAIL)]
	public void FailedMailReceiveIsShownAndEquipsNothing(int InResult, ETextCode InText)
	{
		LoadScene<SceneLobby>();
		WaitProgress.Instance.Show();
		Server(S.RecvMail, InResult);
		Assert.Equal(string.Format(LanguageManager.Instance.Get(InText), InResult), Shown());
		Assert.Empty(Sent(C.RmiID_ChangeEquipment));
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void FailedReceiveAllIsShown()
	{
		LoadScene<SceneLobby>();
		Server(S.RecvAllMail, (int)E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_RECV_MAIL);
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL_ALL), Shown());
	}

	[Fact]
	public void MissionsAreKeptInStepOrderAndTheirCompletionPops()
	{
		LoadScene<SceneLobby>();
		Popup_MissionReward popup = UIManager.Instance.GetPopup_MissionReward();
		Server(S.AddMission, List(new S_MISSION_INFO { byStep = 2, nGoal = 10, byItemType = 2, nItemCount = 5 },
			new S_MISSION_INFO { byStep = 1, nGoal = 3, byItemType = 1, nItemCount = 100 }));
		// The update changes only the progress: nNow becomes 4 while the goal of 10 from
		// AddMission stays.
		Server(S.UpdateMission, List(new S_MISSION_UPDATE_INFO { byStep = 2, nNow = 4, nRemainSecond = 60 }));
		var missions = MissionManager.Instance.GetData();
		Assert.Equal(new byte[] { 1, 2 }, missions.ConvertAll(m => m.byStep));
		Assert.Equal(4, missions[1].nNow);
		Assert.Equal(10, missions[1].nGoal);

		Server(S.RemoveMission, List((byte)1));
		Assert.Equal(2, MissionManager.Instance.GetData()[0].byStep);
		Assert.Equal(1, MissionManager.Instance.GetCount());

		// The completion popup is queued and stays hidden until PopupShow. Item type 1 picks the
		// coin reward text, filled in with the count of 100.
		Server(S.PopupMissionComplete, new S_POPUP_MISSION_COMPLETE { byStep = 1, byItemType = 1, nItemCount = 100 });
		Assert.False(popup.IsVisible());
		Server(S.PopupShow);
		Assert.True(popup.IsVisible());
		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_MISSION_REWARD_COIN), 100), Label(popup, "m_LabelReward"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AttendanceTableAndDayComeInAndTheRewardIsClaimed()
	{
		// The reward table arrives in the login scene and must still be there after the lobby
		// loads.
		LoadScene<SceneLogin2>();
		Server(S.AttendRewardTable, List(new S_ATTEND_REWARD_TABLE { byAttendDay = 1, byItemType = 1, nItemCount = 100 },
			new S_ATTEND_REWARD_TABLE { byAttendDay = 2, byItemType = 5, nItemCode = 500, byItemPeriod = 3 }));
		LoadScene<SceneLobby>();
		ToastMessage toast = UIManager.Instance.GetToastMessage();
		Popup_DailyAttendent popup = UIManager.Instance.GetPopup_DailyAttendent();
		Server(S.UserRecord, new S_USER_RECORD { llExp = 500 });
		Server(S.AttendEvent, new S_ATTEND_EVENT_INFO { byAttendDay = 1, byAttendRewardDay = 2 });
		Server(S.PopupAttendEvent);
		Server(S.PopupShow);
		Assert.True(popup.IsVisible());
		Assert.Equal(100, DailyAttendManager.Instance.GetReward(1).nItemCount);
		Assert.Equal(500, DailyAttendManager.Instance.GetReward(2).nItemCode);
		Assert.Equal(2, DailyAttendManager.Instance.GetAttendRewardDay());

		Click(popup, "Day2");
		Assert.Single(Sent(C.RmiID_RecvAttendReward));
		// A result of 1 leads to the gained-reward toast, which shows after a frame.
		Server(S.RecvAttendReward, 1);
		Frames();
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_DAILY_EVENT_GAIN), Label(toast, "m_LabelMessage"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AttendanceRefusalsAndAFailedClaimAreShown()
	{
		LoadScene<SceneLobby>();
		ToastMessage toast = UIManager.Instance.GetToastMessage();
		Popup_DailyAttendent popup = UIManager.Instance.GetPopup_DailyAttendent();
		// A reward day of 0 means nothing is claimable, so PopupShow leaves the attendance popup
		// closed.
		Server(S.AttendEvent, new S_ATTEND_EVENT_INFO { byAttendDay = 2, byAttendRewardDay = 0 });
		Server(S.PopupAttendEvent);
		Server(S.PopupShow);
		Assert.False(popup.IsVisible());
		Click(UIManager.Instance.GetCommonTop(), "Daily");
		// Clicking a day that can't be claimed sends nothing and toasts the not-gained text
		// instead.
		Click(popup, "Day2");
		Frames();
		Assert.Empty(Sent(C.RmiID_RecvAttendReward));
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_DAILY_EVENT_NOT_GAIN), Label(toast, "m_LabelMessage"));

		Click(popup, "CloseBtn");
		// A failing claim code such as 139 shows the receive-failed message box.
		Server(S.RecvAttendReward, 139);
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_DAILY_EVENT_RECV_FAIL), Shown());
	}

	[Fact]
	public void RankingButtonAsksAndTheRanksFillTheManager()
	{
		LoadScene<SceneLobby>();
		PopUp_Ranking popup = UIManager.Instance.GetPopup_Ranking();
		// A stale entry is planted first to prove that pressing the ranking button empties the
		// manager before it asks the server.
		RankingManager.Instance.Add(new S_USER_RANK_INFO { strNickName = "stale" });
		Click(UIManager.Instance.GetCommonTop(), "Ranking");
		Assert.Single(Sent(C.RmiID_InquiryUserRank));
		Assert.Empty(RankingManager.Instance.GetData());

		Server(S.AddUserRank, List(new S_USER_RANK_INFO { nUserNo = 7, strNickName = "me", nRank = 3, nKill = 9 },
			new S_USER_RANK_INFO { nUserNo = 8, strNickName = "top", nRank = 1 }));
		// The rank rows arrive before the result and are kept in arrival order, so the second row
		// is the rank-1 player.
		Server(S.InquiryUserRank, 1);
		Assert.Equal(2, RankingManager.Instance.GetData().Count);
		Assert.Equal("me", RankingManager.Instance.GetMyData().strNickName);
		Assert.Equal(1, RankingManager.Instance.GetData()[1].nRank);
		Assert.True(popup.IsVisible());
		// The popup's own rank and nickname labels show the player's own row: rank 3, "me".
		Assert.Equal(("3", "me"), (popup.transform.Find("m_LabelRank").GetComponent<UILabel>().text, popup.transform.Find("m_LabelNickname").GetComponent<UILabel>().text));
		Frames(2);
		// After two frames the list of other players holds "top" alone, without the player's own
		// row.
		Assert.Equal(new[] { "top" }, popup.GetComponentsInChildren<ListItem_OtherUserRank>().Select(r => Label(r, "m_LabelNickname")));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void FailedRankInquiryIsShown()
	{
		LoadScene<SceneLobby>();
		PopUp_Ranking popup = UIManager.Instance.GetPopup_Ranking();
		// A failing inquiry shows the failure text with the code -2 filled in and leaves the
		// ranking popup closed.
		Server(S.InquiryUserRank, -2);
		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_RANKING_FAIL), -2), Shown());
		Assert.False(popup.IsVisible());
	}

	/// <summary>The first row of the inventory's weapon list, opened with the lobby's buttons at this weapon tab.</summary>
	static ListItem_Weapon WeaponRow(string InTab)
	{
		Click(UIManager.Instance.GetMenuLobbyLeft(), "Inven");
		Frames();
		// The frames between the clicks let the inventory open and then switch tabs before the
		// list is searched for its first row.
		Click(UIManager.Instance.GetWeaponTopRight(), InTab);
		Frames(2);
		return UIManager.Instance.GetWeaponListPanel().GetComponentInChildren<ListItem_Weapon>();
	}
}

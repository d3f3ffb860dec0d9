/*
 * These tests cover the lobby's room features. They check the room list, joins and quick join, and
 * room creation and option changes. They also check wait-room seating, teams and readiness, and
 * master actions such as kick, handover and start, along with the failure text for each. Lobby
 * must run first: it sets local player 7 "Me", loads SceneLobby and fills the four UI fields the
 * other helpers read. Seat reaches the wait room's private slot arrays by reflection. Failure
 * messages are compared in order against Messages().
 */
using System.Linq;
using System.Reflection;
using Nettention.Proud;
using ShareType;
using Xunit;

public class RoomTests : GameTest
{
	/// <summary>
	/// These four fields stay null until Lobby runs, and ReadyButton and Seat use them without
	/// checking.
	/// </summary>
	SceneLobby lobby;
	MenuRoomListRight list;
	MultiPlayWaitRoomCenter center;
	MultiPlayWaitRoomRight right;

	[Fact]
	public void RoomListFillsAndARoomIsJoinedWithItsPassword()
	{
		Lobby();
		MenuRoomListPassword password = UIManager.Instance.GetMenuRoomListPassword();
		Server(StoC.Common.EnterSelectRoom, 1);
		Assert.Equal(SceneLobby.LobbyMode.RoomList, lobby.GetLobbyMode());
		// The list builds eight empty rows, inactive ones included by the true argument, before
		// any room arrives.
		Until(() => list.GetComponentsInChildren<ListItem_RoomList>(true).Length == 8);

		// Worked case: rooms 5, 3, 8 and 9 are added; 5 gets 2 of 8 players and 3 starts playing.
		// Updating 8 sets its maximum to 4, while 11, never added, shows no row. Removing 9 leaves
		// the rows 3, 5, 8, sorted by number even though 5 was added first.
		Server(StoC.Common.AddRoom, List(Room(5, RoomType.Private), Room(3, RoomType.Public), Room(8, RoomType.Practice), Room(9, RoomType.Public)));
		Server(StoC.Common.UpdateRoomPlayerCount, 5, 2, 8);
		Server(StoC.Common.UpdateRoomStatus, 3, true);
		Server(StoC.Common.UpdateRoom, List(Room(8, RoomType.Practice, 4), Room(11, RoomType.Public)));
		Server(StoC.Common.RemoveRoom, List(9));
		Frames();
		ListItem_RoomList[] rows = list.GetComponentsInChildren<ListItem_RoomList>();
		Assert.Equal(new[] { "3", "5", "8" }, rows.Select(r => r.m_LabelMain.text));
		Assert.Equal(("2/8", "0/4"), (rows[1].m_PlayerCnt.text, rows[2].m_PlayerCnt.text));
		Assert.Equal(Text(ETextCode.CN_ROOMLIST_STATUS_PLAYING), rows[0].m_Status.text);
		// The map and mode names come from the death-match type Room sets and its unset map.
		Assert.Equal(("창고", "데스매치"), (rows[0].m_MapName.text, rows[0].m_Mode.text));

		// A practice room refuses with a message; playing room 3 joins without a password, and
		// private room 5 opens the password popup.
		Click(rows[2], rows[2].name);
		Assert.Equal(new[] { Text(ETextCode.CM_NOT_JOIN_PRACTICE_ROOM) }, Messages());
		Click(rows[0], rows[0].name);
		Click(rows[1], rows[1].name);
		Assert.True(password.IsVisible());
		Enter(password, "Input", "4321");
		Click(password, "EnterBtn");
		var joins = Sent(CtoS.Common.RmiID_JoinRoom);
		Assert.Equal(2, joins.Count);
		// Read consumes each message's room number first and its password second.
		Assert.Equal((3, ""), (Read<int>(joins[0]), Read<string>(joins[0])));
		Assert.Equal((5, "4321"), (Read<int>(joins[1]), Read<string>(joins[1])));

		Server(StoC.Common.AllClearRoom);
		Frames();
		// Without the true argument only active rows count, so after AllClearRoom there are none.
		Assert.Empty(list.GetComponentsInChildren<ListItem_RoomList>());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void QuickJoinAsksForAMatchTypeAndJoinFailuresSayWhy()
	{
		Lobby();
		PopupQuickJoin quick = UIManager.Instance.GetPopupQuickJoin();
		Server(StoC.Common.EnterSelectRoom, 1);
		Click(list, "BtnEnterRoom");
		Frames();
		// BtnEnterRoom opens the quick-join popup, and choosing round match sends that type.
		Click(quick, "RoundMatch");
		Assert.Equal(E_MATCH_TYPE.E_ROUND_MATCH, Read<E_MATCH_TYPE>(Sent(CtoS.Common.RmiID_QuickJoinRoom).Single()));

		Server(StoC.Common.QuickJoinRoomFail, (int)E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_ROOM);
		// Code 150 matches no known result: quick join shows the generic CF1 text, while
		// JoinRoomFail with 150 adds no message, so five failures give four entries.
		Server(StoC.Common.QuickJoinRoomFail, 150);
		Server(StoC.Common.JoinRoomFail, (int)E_S2C_RESULT_TYPE.FAIL_INVALID_PASSWORD);
		Server(StoC.Common.JoinRoomFail, (int)E_S2C_RESULT_TYPE.FAIL_INVALID_ROOM_STATE);
		Server(StoC.Common.JoinRoomFail, 150);
		Assert.Equal(new[] { Text(ETextCode.CN_QUICK_JOIN_ROOM_FAIL_NOTEXIST), string.Format(Text(ETextCode.CF1_QUICK_JOIN_ROOM_FAIL_ANY), 150),
			Text(ETextCode.CM_INVALID_PASSWORD), Text(ETextCode.CM_INVALID_ROOM_STATE) }, Messages());
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ARoomIsCreatedEnteredAndMadePublicByItsMaster()
	{
		Lobby();
		CreateRoomPopupCenter create = UIManager.Instance.GetCreateRoomPopupCenter();
		ChangeRoomPopupCenter change = UIManager.Instance.GetChangeRoomPopupCenter();

		Server(StoC.Common.EnterSelectRoom, 1);
		Click(list, "BtnMakeRoom");
		Frames();
		DeathMatchMapList death = create.GetComponentInChildren<DeathMatchMapList>(true);
		RoundMatchMapList maps = create.GetComponentInChildren<RoundMatchMapList>(true);
		// The create popup opens on the death-match maps, and RoundMatch swaps which list is
		// active.
		Assert.Equal((true, false), (death.gameObject.activeSelf, maps.gameObject.activeSelf));
		Click(create, "RoundMatch");
		Assert.Equal((false, true), (death.gameObject.activeSelf, maps.gameObject.activeSelf));
		// The round-match toggles are built later, so the test waits for one before clicking the
		// first.
		Until(() => maps.GetComponentInChildren<UIToggle>() != null);
		Click(maps, maps.GetComponentInChildren<UIToggle>().name);
		Click(create, "m_Private");
		Click(create, "CreateBtn");
		S_ROOM_OPTION sent = Read<S_ROOM_OPTION>(Sent(CtoS.Common.RmiID_CreateRoom).Single());
		// The first round-match toggle is map index 2; a private room gets a four-digit password
		// with no leading zero, per the pattern.
		Assert.Equal((E_MATCH_TYPE.E_ROUND_MATCH, 2, (byte)RoomType.Private), (sent.eMatchType, sent.nMapIndex, sent.byType));
		Assert.Matches("^[1-9][0-9]{3}$", sent.strPassword);
		Assert.False(create.IsVisible());

		// The server's echo is room 12 state, the sent option, EnterRoom and "Me" as master, which
		// switches the lobby to Room mode.
		Server(StoC.Common.RoomState, 12, false);
		Server(StoC.Common.RoomOption, 12, sent);
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AddRoomPlayer, List(Player(7, "Me", 0, 0, true)));
		Assert.Equal(SceneLobby.LobbyMode.Room, lobby.GetLobbyMode());
		Assert.True(center.IsVisible() && right.IsVisible() && !list.IsVisible());
		Assert.Equal(("12", sent.strPassword, Text(ETextCode.CN_ROOMLIST_OPEN_PRIVATE)), (right.RoomNumber.text, right.Password.text, right.m_RoomType.text));
		// These names are the round-match texts for map index 2.
		Assert.Equal(("항구", "라운드매치", "라운드를 먼저 따내세요."), (right.MapName.text, right.ModeName.text, right.ModeGoal.text));

		Click(right, "MapSettingBtn");
		// Switching to public and applying sends the same match and map with an empty password;
		// the server's echo clears the shown password.
		Click(change, "Public");
		Click(change, "ApplyBtn");
		S_ROOM_OPTION changed = Read<S_ROOM_OPTION>(Sent(CtoS.Common.RmiID_ChangeRoomOption).Single());
		Assert.Equal((E_MATCH_TYPE.E_ROUND_MATCH, 2, (byte)RoomType.Public, ""), (changed.eMatchType, changed.nMapIndex, changed.byType, changed.strPassword));
		Server(StoC.Common.ChangeRoomOption, 1);
		Server(StoC.Common.RoomOption, 12, changed);
		Assert.Equal(("", Text(ETextCode.CN_ROOMLIST_OPEN_PUBLIC)), (right.Password.text, right.m_RoomType.text));
		Assert.Equal(Text(ETextCode.CN_WAITROOM_BTN_START), ReadyButton());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void CreateAndChangeFailuresSayWhy()
	{
		Lobby();
		Server(StoC.Common.CreateRoomFail, (int)E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_MAP);
		Server(StoC.Common.CreateRoomFail, (int)E_S2C_RESULT_TYPE.FAIL_MATCH_TYPE);
		Server(StoC.Common.CreateRoomFail, 150);
		// A failed option change formats the result cast to E_S2C_RESULT_TYPE, not the plain int.
		Server(StoC.Common.ChangeRoomOption, 150);
		Assert.Equal(new[] { Text(ETextCode.CN_CREATE_ROOM_NOT_EXIST_MAP), Text(ETextCode.CM_CREATE_ROOM_NOT_MATCH_TYPE), string.Format(Text(ETextCode.CF1_CREATE_ROOM_FAILED), 150),
			string.Format(Text(ETextCode.CN_WAITROOM_CHANGE_ROOM_OPTION_FAILED), (E_S2C_RESULT_TYPE)150) }, Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void WaitRoomSeatsPlayersWhoChangeTeamAndGetReady()
	{
		Lobby();
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AllClearRoomSlot);
		// Slots(true) locks slot 7 of each team, and UpdateRoomSlot below also locks blue slot 6.
		// That gives red 2 players of 7 open slots and blue 2 of 6, so the counts read [2/7] and
		// [2/6].
		Server(StoC.Common.AddRoomSlot, Slots(true));
		Server(StoC.Common.AllClearRoomPlayer);
		Server(StoC.Common.AddRoomPlayer, List(Player(3, "Boss", 0, 0, true), Player(9, "Other", 1, 0, false), Player(7, "Me", 0, 1, false),
			Player(5, "Fifth", 1, 1, false, E_ROOM_PLAYER_STATE.E_READY)));
		Server(StoC.Common.UpdateRoomSlot, List(new S_ROOM_SLOT { byTeam = 1, bySlot = 6, bLock = true }));
		Assert.Equal((TeamType.red, 3), (GameDocument.Instance.GetTeamType(), RoomManager.Instance.GetMasterUserNo()));
		// Each name carries a colour tag that differs for the master, the local player and the
		// rest.
		Assert.Equal(new[] { "[FF9494]Boss[-]", "[94FF94]Me[-]", "[A0EBFE]Other[-]" }, new[] { Seat(0, 0).Nickname.text, Seat(0, 1).Nickname.text, Seat(1, 0).Nickname.text });
		Assert.True(Seat(0, 0).LeaderMark.enabled && !Seat(0, 1).LeaderMark.enabled);
		Assert.Equal(("[2/7]", "[2/6]"), (Label(center, "m_LabelRedCount"), Label(center, "m_LabelBlueCount")));

		Click(right, "ChangeBtn");
		Message move = Sent(CtoS.Common.RmiID_ChangeRoomPosition).Single();
		// Blue slots 0 and 1 are taken, so the move asks for team 1, slot 2.
		Assert.Equal((1, 2), (Read<byte>(move), Read<byte>(move)));
		Server(StoC.Common.UpdateRoomPlayerTeam, List(new S_ROOM_PLAYER_TEAM { nUserNo = 7, byTeam = 1, bySlot = 2 }));
		Assert.Equal("[94FF94]Me[-]", Seat(1, 2).Nickname.text);
		// The old red seat is emptied once the server confirms the move.
		Assert.False(Seat(0, 1).inuser.activeSelf);

		Click(right, "ReadyBtn");
		Server(StoC.Common.UpdateRoomPlayerState, List(new S_ROOM_PLAYER_STATE { nUserNo = 7, eState = E_ROOM_PLAYER_STATE.E_READY }));
		Assert.Equal(Text(ETextCode.CN_WAITROOM_BTN_CANCEL_READY), ReadyButton());
		Assert.Null(Program.Reach("ChangeBtn", right.gameObject));	// greyed: its collider is off, so no tap reaches it
		Click(right, "ReadyBtn");
		Server(StoC.Common.UpdateRoomPlayerState, List(new S_ROOM_PLAYER_STATE { nUserNo = 7, eState = E_ROOM_PLAYER_STATE.E_WAIT }));
		// Ready and cancel each send one message, and the button label follows the server's state
		// echo, not the click.
		Assert.Equal((1, 1), (Sent(CtoS.Common.RmiID_Ready).Count, Sent(CtoS.Common.RmiID_UnReady).Count));

		Server(StoC.Common.RemoveRoomPlayer, List(9));
		// Removing 9 keeps the others in their order of arrival: 3, 7, 5.
		Assert.Equal(new[] { 3, 7, 5 }, Enumerable.Range(0, RoomManager.Instance.GetPlayerListCount()).Select(RoomManager.Instance.GetPlayerListUserNo));
		Assert.False(Seat(1, 0).inuser.activeSelf);
		Assert.Equal(Text(ETextCode.CN_WAITROOM_BTN_READY), ReadyButton());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AGreyedReadyIsOutOfReachWhileTheMasterLoads()
	{
		Lobby();
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AddRoomPlayer, List(Player(3, "Boss", 0, 0, true, E_ROOM_PLAYER_STATE.E_LOADING), Player(7, "Me", 0, 1, false)));
		Assert.Equal(Text(ETextCode.CN_WAITROOM_BTN_READY), ReadyButton());
		// While the master is loading, the ready button keeps its label but cannot be pressed.
		Assert.Null(Program.Reach("ReadyBtn", right.gameObject));	// greyed: its collider is off, so no tap reaches it
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void TheMasterKicksHandsOverAndStarts()
	{
		Lobby();
		WaitingRoomPopup popup = UIManager.Instance.GetWaitingRoomPopup();
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AddRoomSlot, Slots(false));
		Server(StoC.Common.AddRoomPlayer, List(Player(7, "Me", 0, 0, true), Player(9, "Other", 1, 0, false), Player(4, "Ready", 1, 1, false, E_ROOM_PLAYER_STATE.E_READY)));

		// Blue0 is Other's seat (user 9), and the ban button kicks that user.
		Click(center, "Blue0");
		Assert.True(popup.IsVisible());
		Click(popup, "BanBtn");
		Assert.Equal(9, Read<int>(Sent(CtoS.Common.RmiID_KickRoomPlayer).Single()));
		Server(StoC.Common.RemoveRoomPlayer, List(9));
		Assert.False(Seat(1, 0).inuser.activeSelf);

		// Once 9 is gone the master's button reads start, and pressing it sends Start.
		Assert.Equal(Text(ETextCode.CN_WAITROOM_BTN_START), ReadyButton());
		Click(right, "ReadyBtn");
		Assert.Single(Sent(CtoS.Common.RmiID_Start));

		Click(center, "Blue1");
		Click(popup, "ChangeHostBtn");
		Assert.Equal(4, Read<int>(Sent(CtoS.Common.RmiID_ChangeRoomMaster).Single()));
		Server(StoC.Common.ChangeRoomMaster, 1);
		// The handover needs the server's confirmation and a player update before the leader mark
		// and master number move to 4, and the local button turns back to ready.
		Server(StoC.Common.UpdateRoomPlayer, List(Player(7, "Me", 0, 0, false), Player(4, "Ready", 1, 1, true)));
		Server(StoC.Common.RoomNoticeChangeMaster, "Ready");
		Assert.Equal(4, RoomManager.Instance.GetMasterUserNo());
		Assert.True(Seat(1, 1).LeaderMark.enabled && !Seat(0, 0).LeaderMark.enabled);
		Assert.Equal(Text(ETextCode.CN_WAITROOM_BTN_READY), ReadyButton());

		Click(right, "InviteBtn");
		Assert.Equal(new[] { Text(ETextCode.CN_IN_PROGRESS) }, Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void StartAndMasterChangeFailuresSayWhy()
	{
		Lobby();
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AddRoomPlayer, List(Player(7, "Me", 0, 0, true), Player(9, "Other", 1, 0, false)));
		Server(StoC.Common.StartFail, (int)E_S2C_RESULT_TYPE.FAIL_PLAYER_COUNT);
		Server(StoC.Common.StartFail, 150);
		Server(StoC.Common.ChangeRoomMaster, 150);
		Server(StoC.Common.UpdateRoomPlayer, List(Player(7, "Me", 0, 0, false), Player(9, "Other", 1, 0, true)));
		Server(StoC.Common.StartFail, 150);
		Assert.Equal(new[] { Text(ETextCode.CN_WAITROOM_NOT_ENOUGH_PLAYER_COUNT), string.Format(Text(ETextCode.CF1_WAITROOM_FAILED_START), 150),
			string.Format(Text(ETextCode.CF1_FAIL_CHANGE_ROOM_MASTER), 150), Text(ETextCode.CN_WAITROOM_FAILED_INSTRUSION) }, Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void APublicRoomsMasterIsWarnedAndStartsOnItsOwn()
	{
		Lobby();
		// Only a public room triggers the warning, after 120 frames with 5 as its argument; 300
		// frames later the master sends Start by itself.
		ClassSingleton<GameDocument>.Instance.SetLocalRoomType(RoomType.Public);
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AddRoomSlot, Slots(false));
		Server(StoC.Common.AddRoomPlayer, List(Player(7, "Me", 0, 0, true), Player(4, "Ready", 1, 1, false, E_ROOM_PLAYER_STATE.E_READY)));
		Frames(120);
		Assert.Equal(string.Format(Text(ETextCode.CF1_MASTER_WARNIG), 5), Label(UIManager.Instance.GetMasterWarning(), "m_LabelWarning"));
		Frames(300);
		Assert.Single(Sent(CtoS.Common.RmiID_Start));
		Assert.Empty(Exceptions);
	}

	/// <summary>The lobby as its prefab loads, with the screens of its room modes.</summary>
	void Lobby()
	{
		ClassSingleton<GameDocument>.Instance.GetPlayerDB().SetPlayer(7, "Me");
		// DoOldbie is called on PracticeManager before the lobby loads.
		ClassSingleton<PracticeManager>.Instance.DoOldbie();
		lobby = LoadScene<SceneLobby>();
		list = UIManager.Instance.GetMenuRoomListRight();
		right = UIManager.Instance.GetMultiPlayWaitRoomRight();
		center = UIManager.Instance.GetMultiPlayWaitRoomCenter();
	}

	string ReadyButton()
	{
		// The tests tell the master's start, ready and cancel states apart by this label alone.
		return right.transform.Find("ReadyBtn").GetComponent<UILabel>().text;
	}

	SlotData Seat(int team, int slot)
	{
		// The slot arrays are found by private field name, and GetField returns null if one is
		// renamed; team 0 is red, and any other value is blue.
		return ((SlotData[])typeof(MultiPlayWaitRoomCenter).GetField(team == 0 ? "m_RedSlotData" : "m_BlueSlotData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(center))[slot];
	}

	/// <summary>Eight slots a team, the last of each locked if asked.</summary>
	static FastArray<S_ROOM_SLOT> Slots(bool lockLast)
	{
		// For index i the team is i / 8 and the slot is i % 8; for example, i = 15 gives team 1,
		// slot 7, which is locked when lockLast is set.
		return List(Enumerable.Range(0, 16).Select(i => new S_ROOM_SLOT { byTeam = (byte)(i / 8), bySlot = (byte)(i % 8), bLock = lockLast && i % 8 == 7 }).ToArray());
	}

	static S_ROOM_PLAYER Player(int no, string nick, byte team, byte slot, bool master, E_ROOM_PLAYER_STATE state = E_ROOM_PLAYER_STATE.E_WAIT)
	{
		return new S_ROOM_PLAYER { nUserNo = no, strNickName = nick, byTeam = team, bySlot = slot, bMaster = master, eState = state };
	}

	static S_ROOM_INFO Room(int no, RoomType type, int max = 16)
	{
		// Rooms are death matches with a maximum of 16 unless told otherwise.
		return new S_ROOM_INFO { nRoomNo = no, byType = (byte)type, eMatchType = E_MATCH_TYPE.E_DEATH_MATCH, nMaxPlayerCount = max };
	}
}

/*
 * These tests drive the login scene and the lobby through GameTest's helpers. Each test seeds
 * PlayerPrefs, loads a scene, and feeds server messages with Server. It then checks what the
 * client sent (Sent, then Read field by field), the message box text (Shown), the connection, the
 * stored prefs and the active scene. Login2, GuestAtEntryServer and Options build the common
 * starting points. The flow under test goes from the region's entry server to the best game
 * server, then through Login and nickname creation into SceneLobby. Failures, Google sign-in, the
 * lobby's server list and server move, kicks, notices and account changes in the options are
 * covered around that path.
 */
using System.Linq;
using Nettention.Proud;
using ShareType;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests : GameTest
{
	/// <summary>
	/// SceneLogin2 with the region the logo scene chose; a platform type kept from an earlier start
	/// signs in at once.
	/// </summary>
	static SceneLogin2 Login2(E_PLATFORM_TYPE? InKept, string InRegion = "Asia")
	{
		// A null kept type writes nothing, so PlatformType stays unset and the scene waits on its
		// login buttons instead of signing in (see the Google tests).
		if (null != InKept) PlayerPrefs.SetInt(PlayerPrefsProp.PlatformType, (int)InKept);
		PlayerPrefs.SetString(PlayerPrefsProp.Region, InRegion);
		RegionManager.Instance.Add("Asia", "10.0.0.1", 9000);
		return LoadScene<SceneLogin2>();
	}

	/// <summary>A guest past the first-login warning, joined to the entry server.</summary>
	static void GuestAtEntryServer()
	{
		Login2(E_PLATFORM_TYPE.E_GUEST);
		// The first-login warning must be answered with OK before two frames let the client
		// connect to the entry server; every caller relies on that connection being in place.
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CM_GUEST_LOGIN_WARNING), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Frames(2);
	}

	static bool Visible(string InWidget)
	{
		// Transform.Find returns null for a missing child name, so a renamed widget fails here
		// with a NullReferenceException; activeSelf reads the object's own flag, not whether its
		// parents are active.
		return UIManager.Instance.GetMenuLoginCenter().transform.Find(InWidget).gameObject.activeSelf;
	}

	[Fact]
	public void GuestLogsInThroughTheEntryAndGameServersIntoTheLobby()
	{
		GuestAtEntryServer();
		// The first connection goes to the address Login2 registered for the stored region.
		Assert.Equal("10.0.0.1", Client.ConnectParam.serverIP);
		Assert.Equal(9000, Client.ConnectParam.serverPort);

		Server(StoC.Common.BestGameServer, new S_NETWORK_ADDRESS { strIP = "10.0.0.2", sPort = 9100 });
		Frames(2);
		Assert.Equal("10.0.0.2", Client.ConnectParam.serverIP);
		Assert.Equal(9100, Client.ConnectParam.serverPort);
		S_LOGIN login = Read<S_LOGIN>(Sent(CtoS.Common.RmiID_Login).Single());
		// A guest with no stored PlatformID logs in with an empty id and empty auth data; the
		// server issues the id afterwards.
		Assert.Equal("", login.strID);
		Assert.Equal(E_PLATFORM_TYPE.E_GUEST, login.ePlatformType);
		Assert.Equal(E_MARKET_TYPE.E_GOOGLE_PLAY, login.eMarketType);
		Assert.Equal(SystemInfo.operatingSystem, login.strOS);
		Assert.Equal("", login.strAuthData);

		// IssueUniqueID is stored as PlatformID and FirstLogin becomes 0; GetInt's default of 1
		// makes an unset key fail the check.
		Server(StoC.Common.IssueUniqueID, "guest-7");
		Server(StoC.Common.NeedNickName);
		Assert.Equal("guest-7", PlayerPrefs.GetString(PlayerPrefsProp.PlatformID));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.FirstLogin, 1));
		Assert.True(Visible("m_PopupNickName"));

		// The nickname button sends CreateNickName with the field's text and hides the popup at
		// once, before any server answer.
		UIManager.Instance.GetMenuLoginCenter().SetNickName("Zed");
		Click(UIManager.Instance.GetMenuLoginCenter(), "Button(NickName)");
		Assert.Equal("Zed", Read<string>(Sent(CtoS.Common.RmiID_CreateNickName).Single()));
		Assert.False(Visible("m_PopupNickName"));

		// UserBase fills the player DB with user number 42 and the nickname; EnterMain then takes
		// two frames to reach SceneLobby.
		Server(StoC.Common.UserBase, 42, "Zed");
		Server(StoC.Common.EnterMain, 1);
		Frames(2);
		Assert.Equal(42, GameDocument.Instance.GetPlayerDB().GetUserNo());
		Assert.Equal("Zed", GameDocument.Instance.GetPlayerDB().GetNickname());
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ARefusedNickNameIsShownAndThePopupStays()
	{
		GuestAtEntryServer();
		Server(StoC.Common.NeedNickName);
		// The refusal code maps to its own text, and the nickname popup stays open so the player
		// can try another name.
		Server(StoC.Common.CreateNickName, (int)E_S2C_RESULT_TYPE.E_CREATE_NICKNAME_ALREADY);

		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_ALREADY), Shown());
		Assert.True(Visible("m_PopupNickName"));
		Assert.Equal("SceneLogin2", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ALoginRefusedAsAlreadyLoggedInDisconnectsAndQuits()
	{
		GuestAtEntryServer();
		// E_LOGIN_ALREADY drops the connection before the message box is answered; the OK only
		// requests quitting.
		Server(StoC.Common.Login, (int)E_S2C_RESULT_TYPE.E_LOGIN_ALREADY);

		Assert.False(Client.HasServerConnection());
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_LOGIN_ALREADY), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void NoGameServerLeavesThePlayerOnTheLoginScreenWithTheCode()
	{
		GuestAtEntryServer();
		// Without a game server the entry connection is dropped and Login is never sent; the CF1
		// text gets the result code as its one argument.
		Server(StoC.Common.BestGameServerFail, (int)E_S2C_RESULT_TYPE.FAIL_GAME_SERVER);
		Frames(2);

		Assert.False(Client.HasServerConnection());
		Assert.Empty(Sent(CtoS.Common.RmiID_Login));
		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_LOGIN_FAILED_GAME_SERVER), (int)E_S2C_RESULT_TYPE.FAIL_GAME_SERVER), Shown());
		Assert.Equal("SceneLogin2", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WithoutTheRegionItsServerTheLoginRestartsFromTheLogo()
	{
		// FirstLogin 0 marks a player who has logged in before, so the first message shown is the
		// missing-region one.
		PlayerPrefs.SetInt(PlayerPrefsProp.FirstLogin, 0);
		Login2(E_PLATFORM_TYPE.E_GUEST, "Mars");

		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CM_UDW_NO_REGION), Shown());
		Assert.Null(Client.ConnectParam);
		Click(Messagebox.Instance, "m_OKBtn");
		Frames();
		// After OK the stored region is cleared and the scene returns to SceneLogo, where a region
		// is picked again.
		Assert.Equal("", PlayerPrefs.GetString(PlayerPrefsProp.Region));
		Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AGoogleSignInLogsInWithThePlayersIdAndCode()
	{
		// No kept platform: nothing connects until a login button is pressed.
		Login2(null);
		Click(UIManager.Instance.GetMenuLoginCenter(), "GoogleButton");
		Frames(2);
		Assert.Equal("10.0.0.1", Client.ConnectParam.serverIP);
		// The entry connection alone sends no Login; it waits for BestGameServer as in the guest
		// flow.
		Assert.Empty(Sent(CtoS.Common.RmiID_Login));

		Server(StoC.Common.BestGameServer, new S_NETWORK_ADDRESS { strIP = "10.0.0.2", sPort = 9100 });
		Frames(2);
		S_LOGIN login = Read<S_LOGIN>(Sent(CtoS.Common.RmiID_Login).Single());
		Assert.Equal(E_PLATFORM_TYPE.E_GOOGLE, login.ePlatformType);
		// A Google login sends the device's unique identifier as its id and the Play Games server
		// auth code as auth data.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, login.strID);
		Assert.Equal(GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode(), login.strAuthData);
		// An empty Shown means no message box was raised on the way.
		Assert.Equal("", Shown());
	}

	[Fact]
	public void ARefusedGoogleSignInShowsTheLoginButtonsAgain()
	{
		Login2(null);
		Assert.True(Visible("m_LoginButtons"));

		// Social.refuse makes the sign-in fail; the error text is formatted with 1101, the buttons
		// stay visible and no connection is made.
		Social.refuse = true;
		Click(UIManager.Instance.GetMenuLoginCenter(), "GoogleButton");
		Frames();

		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CM_OPTION_ACCOUNTLINK_ERROR), 1101), Shown());
		Assert.True(Visible("m_LoginButtons"));
		Assert.Null(Client.ConnectParam);
	}

	[Fact]
	public void TheGameServerListFollowsTheServerAndTheLobbyMovesToTheChosenOne()
	{
		LoadScene<SceneLobby>();
		// Worked case: clear, init g1 and g2, add g3, update g2 to 99 sessions, remove g1, which
		// leaves g2:99 then g3:30 in that order.
		Server(StoC.Common.AllClearGameServer);
		Server(StoC.Common.InitGameServer, List(GameServer("g1", 1, 10), GameServer("g2", 2, 20)));
		Server(StoC.Common.AddGameServer, List(GameServer("g3", 3, 30)));
		Server(StoC.Common.UpdateGameServer, List(new S_GAME_SERVER_UPDATE_INFO { strID = "g2", nCurSessionCount = 99, nMaxSessionCount = 100 }));
		Server(StoC.Common.RemoveGameServer, List("g1"));
		Assert.Equal(new[] { "g2:99", "g3:30" }, ServerListManager.Instance.GetData().Select(d => d.strID + ":" + d.nCurSessionCount));

		Server(StoC.Common.EnterSelectRoom, 1);
		Click(UIManager.Instance.GetMenuRoomListRight(), "BtnChangeServer");
		Frames(2);
		// The "_1" clone is the second row of [g2, g3], so g3 is sent as the chosen server.
		Click(UIManager.Instance.GetPopup_ServerDropList(), "ListItem_Server(Clone)_1");
		Assert.Equal("g3", Read<string>(Sent(CtoS.Common.RmiID_EnterGameServer).Single()));

		// EnterGameServer carries the new address and the cache name and key; the client
		// reconnects and returns them in ReturnLogin.
		Server(StoC.Common.EnterGameServer, new S_NETWORK_ADDRESS { strIP = "10.0.0.3", sPort = 9200 }, "cache-3", "key-3");
		Frames(2);
		Assert.Equal("10.0.0.3", Client.ConnectParam.serverIP);
		S_RETURN_LOGIN back = Read<S_RETURN_LOGIN>(Sent(CtoS.Common.RmiID_ReturnLogin).Single());
		Assert.Equal("cache-3", back.strCacheName);
		Assert.Equal("key-3", back.strCacheKey);
		Assert.Empty(Exceptions);
	}

	static S_GAME_SERVER_INFO GameServer(string InID, int InIndex, int InCount)
	{
		// Every server built here has 100 as its maximum session count.
		return new S_GAME_SERVER_INFO { stBase = new S_GAME_SERVER_BASE { strID = InID, nIndex = InIndex }, nCurSessionCount = InCount, nMaxSessionCount = 100 };
	}

	[Fact]
	public void AFailedMoveOfServerIsShownAndTheLobbyStays()
	{
		LoadScene<SceneLobby>();
		// A failed move shows the code, makes no connection and keeps the lobby open.
		Server(StoC.Common.EnterGameServerFail, (int)E_S2C_RESULT_TYPE.FAIL_INVALID_SERVER);

		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_LOGIN_FAILED_GAME_SERVER), (int)E_S2C_RESULT_TYPE.FAIL_INVALID_SERVER), Shown());
		Assert.Null(Client.ConnectParam);
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ARefusedReturnToTheNewServerDisconnectsBackToTheLogo()
	{
		LoadScene<SceneLobby>();
		// The region is set only so the test can see OK clear it.
		PlayerPrefs.SetString(PlayerPrefsProp.Region, "Asia");
		Server(StoC.Common.ReturnLogin, (int)E_S2C_RESULT_TYPE.FAIL_INVALID_CACHE_KEY);

		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_GAMESERVER_RETURN_LOGIN_FAILED), (int)E_S2C_RESULT_TYPE.FAIL_INVALID_CACHE_KEY), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Frames();
		Assert.Equal("", PlayerPrefs.GetString(PlayerPrefsProp.Region));
		Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AKickDisconnectsAndGoesBackToTheLogo()
	{
		LoadScene<SceneLobby>();
		// A default connection gives Kick something to drop.
		Client.Connect(new NetConnectionParam());
		Frames();
		Server(StoC.Common.Kick, E_SESSION_FORCE_CLOSE_TYPE.E_ALREADY_LOGIN);

		Assert.False(Client.HasServerConnection());
		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CN_KICK_ALREADY_LOGIN), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Frames();
		Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AShutdownNoticeShowsTheMinutesLeft()
	{
		LoadScene<SceneLobby>();
		Server(StoC.Common.NoticeShutDown, 5);
		Frames();

		// Contains, not Equal, so the label may hold more than the formatted notice with 5 as its
		// argument.
		Assert.Contains(string.Format(LanguageManager.Instance.Get(ETextCode.CF1_NOTICE_SHUTDOWN), 5), Label(UIManager.Instance.GetSystemMessage_Notice(), "m_LabelMessage"));
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AnItemNoticeRunsInTheLobbysItemBanner()
	{
		LoadScene<SceneLobby>();
		// The item notice reaches the lobby's item banner; only the nickname is checked.
		Server(StoC.Common.NoticeItem, List(new ShareType.S_NOTICE_ITEM { strNickName = "P8", strType = "F", nItemCode = 10, byPeriod = 7 }));
		Frames();

		Assert.Contains("P8", Label(UIManager.Instance.GetSystemMessage_Item(), "m_LabelMessage"));
	}

	/// <summary>The options screen in the lobby, opened.</summary>
	static SystemSettingInfo Options()
	{
		LoadScene<SceneLobby>();
		// Frames after opening the option popup give it time to appear before its system tab is
		// clicked.
		Click(UIManager.Instance.GetCommonTop(), "Option");
		Frames();
		Click(UIManager.Instance.GetOptionPopupCenter(), "SystemSettingTab");
		return UIManager.Instance.GetSystemSettingInfo();
	}

	[Fact]
	public void LoggingOutToAGuestInTheOptionsWipesTheAccountAndRestartsFromTheLogo()
	{
		// A stored Google account with id and region: switching to guest must overwrite all three.
		PlayerPrefs.SetInt(PlayerPrefsProp.PlatformType, (int)E_PLATFORM_TYPE.E_GOOGLE);
		PlayerPrefs.SetString(PlayerPrefsProp.PlatformID, "g-1");
		PlayerPrefs.SetString(PlayerPrefsProp.Region, "Asia");
		SystemSettingInfo options = Options();
		Click(options, "AccountMangeTab");
		Click(options, "GuestBtn");

		Assert.Equal(LanguageManager.Instance.Get(ETextCode.CM_OPTION_GUEST_LOGIN_WARNING), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Frames();
		// A default of -1 tells an unset key apart from any platform value.
		Assert.Equal((int)E_PLATFORM_TYPE.E_GUEST, PlayerPrefs.GetInt(PlayerPrefsProp.PlatformType, -1));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.FirstLogin, 1));
		Assert.Equal("", PlayerPrefs.GetString(PlayerPrefsProp.PlatformID));
		Assert.Equal("", PlayerPrefs.GetString(PlayerPrefsProp.Region));
		Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LinkingGoogleInTheOptionsSendsTheAccountAndItsCode()
	{
		SystemSettingInfo settings = Options();
		Click(settings, "AccountMangeTab");
		Click(settings, "GoogleBtn");
		// OK confirms the link; the AccountLink message is read in order: platform type, device
		// id, then auth code.
		Click(Messagebox.Instance, "m_OKBtn");

		Nettention.Proud.Message link = Sent(CtoS.Common.RmiID_AccountLink).Single();
		Assert.Equal(E_PLATFORM_TYPE.E_GOOGLE, Read<E_PLATFORM_TYPE>(link));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Read<string>(link));
		Assert.Equal(GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode(), Read<string>(link));
	}

	[Fact]
	public void AnAcceptedAccountLinkRestartsFromTheLogo()
	{
		PlayerPrefs.SetInt(PlayerPrefsProp.PlatformType, (int)E_PLATFORM_TYPE.E_GOOGLE);
		Options();
		// The notice's name and byte fill the two-argument CF2 text; OK keeps Google as the
		// platform, sets FirstLogin to 0 and restarts from SceneLogo.
		Server(StoC.Common.AccountLinkNotice, "Old", (byte)12);

		Assert.Equal(string.Format(LanguageManager.Instance.Get(ETextCode.CF2_OPTION_ACCOUNTLINK_NOTI), "Old", 12), Shown());
		Click(Messagebox.Instance, "m_OKBtn");
		Frames();
		Assert.Equal((int)E_PLATFORM_TYPE.E_GOOGLE, PlayerPrefs.GetInt(PlayerPrefsProp.PlatformType, -1));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.FirstLogin, 1));
		Assert.Equal("SceneLogo", SceneManager.GetActiveScene().name);
	}
}

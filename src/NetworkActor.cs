/*
 * Binds a Unity component to the shared network client. Start installs error, exception and
 * server-state handlers and points the server-message stub at this class's item, record, kick,
 * mission, notice and advertisement handlers. OnDestroy clears the client handlers and copies the
 * init stub's delegates back. Update pumps the client every frame while it is active. Each message
 * handler writes its payload into a game-side manager or player store, then refreshes the matching
 * UI only if that UI exists. Errors and exceptions are uploaded as a plain-text crash report by a
 * coroutine, then shown in a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DarkTonic.MasterAudio;
using Nettention.Proud;
using StoC;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class NetworkActor : MonoBehaviour
{
	private static Action cachedCallback;

	/// <summary>
	/// Runs before OnDestroy; both fetch the same client and stub from NetworkClient.Instance, so
	/// whatever is bound here stays in force until this component is destroyed.
	/// </summary>
	private void Start()
	{
		NetClient client = NetworkClient.Instance.GetClient();

		client.ErrorHandler = OnError;
		client.WarningHandler = OnWarning;
		client.InformationHandler = OnInformation;
		client.ExceptionHandler = OnException;
		client.ServerOfflineHandler = ServerOffline;
		client.ServerOnlineHandler = ServerOnline;


		// The stub's delegates are replaced outright, so only the handler assigned last receives
		// each server message.
		Stub Stub = NetworkClient.Instance.GetStub();

		Stub.AddActivateItem = AddActivateItem;
		Stub.UpdateActivateItem = UpdateActivateItem;
		Stub.RemoveActivateItem = RemoveActivateItem;
		Stub.AddPeriodItem = AddPeriodItem;
		Stub.UpdatePeriodItem = UpdatePeriodItem;
		Stub.RemovePeriodItem = RemovePeriodItem;
		Stub.AddItem = AddItem;
		Stub.UpdateItem = UpdateItem;
		Stub.RemoveItem = RemoveItem;
		Stub.SetEquipment = SetEquipment;
		Stub.UserRecord = UserRecord;
		Stub.MultiRecord = MultiRecord;
		Stub.CashRecord = CashRecord;
		Stub.Kick = Kick;
		Stub.PopupShow = PopupShow;
		Stub.AddMission = AddMission;
		Stub.UpdateMission = UpdateMission;
		Stub.RemoveMission = RemoveMission;
		Stub.PopupMissionComplete = PopupMissionComplete;
		Stub.Notice = Notice;
		Stub.NoticeShutDown = NoticeShutDown;
		Stub.AddAD = AddAD;
		Stub.UpdateAD = UpdateAD;
	}

	/// <summary>
	/// Clears the six client handlers and copies the init stub's delegates back for the nineteen
	/// item, record, kick, popup and mission handlers, so later messages stop reaching this
	/// destroyed component.
	/// </summary>
	private void OnDestroy()
	{
		NetClient client = NetworkClient.Instance.GetClient();

		client.ErrorHandler = null;
		client.WarningHandler = null;
		client.InformationHandler = null;
		client.ExceptionHandler = null;
		client.ServerOfflineHandler = null;
		client.ServerOnlineHandler = null;

		Stub DefaultStub = NetworkClient.Instance.GetStub();

		Stub InitStub = NetworkClient.Instance.GetInitStub();

		DefaultStub.AddActivateItem = InitStub.AddActivateItem;
		DefaultStub.UpdateActivateItem = InitStub.UpdateActivateItem;
		DefaultStub.RemoveActivateItem = InitStub.RemoveActivateItem;
		DefaultStub.AddPeriodItem = InitStub.AddPeriodItem;
		DefaultStub.UpdatePeriodItem = InitStub.UpdatePeriodItem;
		DefaultStub.RemovePeriodItem = InitStub.RemovePeriodItem;
		DefaultStub.AddItem = InitStub.AddItem;
		DefaultStub.UpdateItem = InitStub.UpdateItem;
		DefaultStub.RemoveItem = InitStub.RemoveItem;
		DefaultStub.SetEquipment = InitStub.SetEquipment;
		DefaultStub.UserRecord = InitStub.UserRecord;
		DefaultStub.MultiRecord = InitStub.MultiRecord;
		DefaultStub.CashRecord = InitStub.CashRecord;
		DefaultStub.Kick = InitStub.Kick;
		DefaultStub.PopupShow = InitStub.PopupShow;
		DefaultStub.AddMission = InitStub.AddMission;
		DefaultStub.UpdateMission = InitStub.UpdateMission;
		DefaultStub.RemoveMission = InitStub.RemoveMission;
		DefaultStub.PopupMissionComplete = InitStub.PopupMissionComplete;
	}

	/// <summary>
	/// Pumps the client once per frame, only while NetworkClient reports itself active and the
	/// client exists.
	/// </summary>
	private void Update()
	{
		if ((true == NetworkClient.Instance.IsActivate()) && (null != NetworkClient.Instance.GetClient()))
		{
			NetworkClient.Instance.GetClient().FrameMove();
		}
	}

	/// <summary>
	/// Shows and logs the error like OnError, but sends no crash report, so it needs no instance
	/// and can be called statically.
	/// </summary>
	public static void OnClose(ErrorInfo errorInfo)
	{
		ShowProblem(errorInfo.GetString());
		Logger.onError("[NetworkActor] OnClose." + errorInfo.GetString());
	}

	/// <summary>
	/// Uploads the crash report first, then shows the message box; confirming it leads to
	/// CallbackDisconnect.
	/// </summary>
	private void OnError(ErrorInfo errorInfo)
	{
		SendCrash(errorInfo);

		ShowProblem(errorInfo.GetString());
		Logger.onError("[NetworkActor] OnError." + errorInfo.GetString());
	}

	private void OnWarning(ErrorInfo errorInfo)
	{
	}

	private void OnInformation(ErrorInfo errorInfo)
	{
	}

	/// <summary>
	/// The remote host ID is not used; the message and stack trace are logged as two separate
	/// lines.
	/// </summary>
	private void OnException(HostID remote, Exception e)
	{
		SendCrash(e);

		ShowProblem(e.Message);
		Logger.onError("[NetworkActor] OnException." + e.Message);
		Logger.onError("[NetworkActor] OnException." + e.StackTrace);
	}

	private void ServerOffline(RemoteOfflineEventArgs args)
	{
	}

	private void ServerOnline(RemoteOnlineEventArgs args)
	{
	}

	/// <summary>
	/// The localized template receives the error text as its only format argument, and confirming
	/// the box calls CallbackDisconnect.
	/// </summary>
	private static void ShowProblem(string InMsg)
	{
		string strMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SERVER_ERROR), InMsg);
		Messagebox.Instance.Show(strMsg, CallbackDisconnect);
	}

	/// <summary>
	/// Does nothing if no scene is registered with GameDocument when the box is confirmed.
	/// </summary>
	private static void CallbackDisconnect()
	{
		if (null != ClassSingleton<GameDocument>.Instance.GetScene())
		{
			ClassSingleton<GameDocument>.Instance.GetScene().OnDisconnect();
		}
	}

	/// <summary>
	/// A null exception returns without starting the coroutine; otherwise the report is tagged
	/// "EX".
	/// </summary>
	public void SendCrash(Exception e)
	{
		if (null == e)
		{
			return;
		}

		StartCoroutine(CoSendCrash(e.Message, e.StackTrace, e.Source, "EX"));
	}

	/// <summary>
	/// Builds a 25-line text report from the three messages plus device, screen, graphics, scene
	/// and version data, then posts it as a file to the dump URL. It yields once, until the upload
	/// finishes.
	/// </summary>
	private IEnumerator CoSendCrash(string InMessage0, string InMessage1, string InMessage2, string InTag)
	{
		// Empty or null inputs become "NULL", and an empty tag becomes "NL", so no line of the
		// report or part of the file name is blank.
		if (string.IsNullOrEmpty(InMessage0))
		{
			InMessage0 = "NULL";
		}

		if (string.IsNullOrEmpty(InMessage1))
		{
			InMessage1 = "NULL";
		}

		if (string.IsNullOrEmpty(InMessage2))
		{
			InMessage2 = "NULL";
		}

		if (string.IsNullOrEmpty(InTag))
		{
			InTag = "NL";
		}

		string activeSceneName = "NULL";

		activeSceneName = SceneManager.GetActiveScene().name;

		string strformat = string.Empty;

		// Builds "{0}\r\n{1}\r\n" up to "{24}", one line per argument. The 25 arguments below must
		// match this bound: fewer would make string.Format throw, and any extra would be dropped
		// silently.
		for (int i = 0; i < 25; ++i)
		{
			strformat += "{" + i + "}\r\n";
		}

		string debugState = "NULL";
		debugState = "LIVE";


		string data; //메세지

		// GC memory is divided by 1048576 as an integer, so 52428800 bytes reports "50MB ". Local
		// time fields are not zero-padded.
		data = string.Format(strformat, debugState //고객,베타
			, InMessage0 //메시지0  예>괄호 할당 실패
			, InMessage1 //메시지1
			, InMessage2 //메시지2
			, "DevModel - \t" + SystemInfo.deviceModel
			, "DevType - \t" + SystemInfo.deviceType
			, "DevUI - \t" + SystemInfo.deviceUniqueIdentifier
			, "OS - \t\t" + SystemInfo.operatingSystem
			, "SYSLang - \t" + Application.systemLanguage.ToString()
			, "SYSMem - \t" + SystemInfo.systemMemorySize
			, "PrcCount - \t" + SystemInfo.processorCount
			, "PrcType - \t" + SystemInfo.processorType
			, "Wid - \t\t" + Screen.currentResolution.width
			, "Hei - \t\t" + Screen.currentResolution.height
			, "DPI - \t\t" + Screen.dpi
			, "SCREEN - \t" + (Screen.fullScreen ? "FULL" : "WINDOW")
			, "GRPDev - \t" + SystemInfo.graphicsDeviceName
			, "GRPVen - \t" + SystemInfo.graphicsDeviceVendor
			, "GRPMem - \t" + SystemInfo.graphicsMemorySize
			, "SYSTex - \t" + SystemInfo.maxTextureSize
			, "Scene - \t" + activeSceneName
			, "Unity - \t" + Application.unityVersion
			, "Ver - \t\t"  + ClassSingleton<GameDocument>.Instance.Version + "::" + ClassSingleton<GameDocument>.Instance.VersionCode
			, "GCMem - \t" + (GC.GetTotalMemory(false) / 1048576L).ToString() + "MB "
			, "Local - \t" + DateTime.Now.Hour.ToString() + "H "
			+ DateTime.Now.Minute.ToString() + "M "
			+ DateTime.Now.Second.ToString() + "S"
			);

		// The name reads LIVE_tag_UniqueID_Nickname_date_time.txt, using UTC parts without zero
		// padding, so hour 9, minute 5 and second 3 appear as "953".
		string fileName = debugState + "_" +
			InTag + "_" +
			ClassSingleton<GameDocument>.Instance.UniqueID + "_" +
			ClassSingleton<GameDocument>.Instance.Nickname + "_" +
			DateTime.UtcNow.Year.ToString() + DateTime.UtcNow.Month.ToString() + DateTime.UtcNow.Day.ToString() + "_" +
			DateTime.UtcNow.Hour.ToString() + DateTime.UtcNow.Minute.ToString() + DateTime.UtcNow.Second.ToString() + ".txt";

		System.Text.Encoding encoder = System.Text.Encoding.Default;
		// The size is the encoded byte count plus one, so a 10-byte report sends MAX_FILE_SIZE 11.
		// It is always at least 1, so the branch below always runs.
		int byteDataSize = encoder.GetByteCount(data) + 1;

		if (0 < byteDataSize)
		{
			byte[] byteData = new byte[byteDataSize];
			byteData = encoder.GetBytes(data);

			// The report goes as multipart binary data under the field BINARY_DATA, with the file
			// name and the text/plain type.
			WWWForm form = new WWWForm();
			form.headers["method"] = "post";
			form.headers["enctype"] = "multipart/form-data";
			form.AddField("MAX_FILE_SIZE", byteDataSize);
			form.AddBinaryData("BINARY_DATA", byteData, fileName, "text/plain");

			// Yielding the request suspends the coroutine until the upload completes; the log line
			// below runs whether or not it succeeded.
			WWW www = new WWW(AssetBundleManager.GetDumpURL(), form);
			yield return www;

			byteData = null;
			www.Dispose();
			www = null;

			Logger.on("[" + name + "] send crash." + fileName);
		}

		yield break;
	}

	/// <summary>
	/// A null ErrorInfo returns early; otherwise the comment, the detail and error types plus the
	/// remote joined by "::", and the source fill the three message lines, tagged "EI".
	/// </summary>
	public void SendCrash(ErrorInfo ei)
	{
		if (null == ei)
		{
			return;
		}

		StartCoroutine(CoSendCrash(ei.comment, ei.detailType.ToString() + "::" + ei.errorType.ToString() + "::" + ei.remote.ToString(),
			ei.source,
			"EI"));
	}

	// ----------------------------------------------------------------------------------
	// Proud Stub 함수

	// 액티브 아이템 추가
	private bool AddActivateItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList)
	{
		// Stores the list in ItemManager, then raises REFRESH_ACTIVE_ITEM with no payload. The
		// event comes after the store, so listeners read updated data.
		ClassSingleton<ItemManager>.Instance.AddActiveItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REFRESH_ACTIVE_ITEM, null);

		return true;
	}

	private bool AddPeriodItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList)
	{
		ClassSingleton<ItemManager>.Instance.AddPeriodItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REFRESH_PERIOD_ITEM, null);

		return true;
	}

	private bool AddItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ITEM_INFO> ItemList)
	{
		ClassSingleton<ItemManager>.Instance.AddCountItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REFRESH_COUNT_ITEM, null);

		return true;
	}

	// 액티브 아이템 정보 갱신
	private bool UpdateActivateItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList)
	{
		// Uses the same AddActiveItemDB call as AddActivateItem, so the add and update messages
		// are handled identically.
		ClassSingleton<ItemManager>.Instance.AddActiveItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REFRESH_ACTIVE_ITEM, null);

		return true;
	}

	// 액티브 아이템 정보 삭제
	private bool RemoveActivateItem(HostID remote, RmiContext rmiContext, FastArray<int> ItemList)
	{
		// The list holds integer identifiers, not full item records.
		ClassSingleton<ItemManager>.Instance.RemoveActiveItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REMOVE_ACTIVE_ITEM, null);

		return true;
	}

	// 기간제 아이템 갱신
	private bool UpdatePeriodItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList)
	{
		ClassSingleton<ItemManager>.Instance.UpdatePeriodItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REFRESH_PERIOD_ITEM, null);

		// Ammo UI is refreshed only in the multiplayer scene and only when a player object exists,
		// since period items can change what that UI shows.
		if (ClassSingleton<GameDocument>.Instance.GetScene() is SceneGameMulti)
		{
			if (null != ClassSingleton<GameDocument>.Instance.GetPlayer())
			{
				ClassSingleton<GameDocument>.Instance.GetPlayer().RefreshAmmoUIAll();
			}
		}

		return true;
	}

	// 기간제 아이템 정보 삭제
	private bool RemovePeriodItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PERIOD_ITEM_BASE_INFO> ItemList)
	{
		ClassSingleton<ItemManager>.Instance.RemovePeriodItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REMOVE_PERIOD_ITEM, null);

		if (ClassSingleton<GameDocument>.Instance.GetScene() is SceneGameMulti)
		{
			if (null != ClassSingleton<GameDocument>.Instance.GetPlayer())
			{
				ClassSingleton<GameDocument>.Instance.GetPlayer().RefreshAmmoUIAll();
			}
		}

		return true;
	}

	// 수량제 아이템 정보 갱신
	private bool UpdateItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ITEM_INFO> ItemList)
	{
		// Uses AddCountItemDB like AddItem, followed by the same refresh event.
		ClassSingleton<ItemManager>.Instance.AddCountItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REFRESH_COUNT_ITEM, null);

		return true;
	}

	// 수량제 아이템 정보 삭제
	private bool RemoveItem(HostID remote, RmiContext rmiContext, FastArray<int> ItemList)
	{
		ClassSingleton<ItemManager>.Instance.RemoveCountItemDB(ItemList);

		ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.REMOVE_COUNT_ITEM, null);

		return true;
	}

	// 무기 장착정보 갱신
	private bool SetEquipment(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList)
	{
		// The equipment change is applied before any sound plays, and the sound plays only when FX
		// sound is enabled and a sound box exists.
		ClassSingleton<ItemManager>.Instance.ChangeEquipItem(EquipmentList);

		// + Sound FX : Lobby/SelectWeaponItem
		if (OptionData.Instance.GetPlayFXSound() == true
			&& null != UIManager.Instance.GetSoundBox())
		{
			// Plays one sound, for the first entry whose slot is one of the four weapon slots,
			// then stops. For entries [other, sub, main], only "SubWeapon" plays; a list with no
			// weapon slot plays nothing.
			for (int i = 0, icnt = EquipmentList.Count; i < icnt; ++i)
			{
				if (EquipmentList[i].eSlot == ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON)
				{
					UIManager.Instance.GetSoundBox().PlaySound("MainWeapon");
					break;
				}
				else if (EquipmentList[i].eSlot == ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON)
				{
					UIManager.Instance.GetSoundBox().PlaySound("SubWeapon");
					break;
				}
				else if (EquipmentList[i].eSlot == ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE)
				{
					UIManager.Instance.GetSoundBox().PlaySound("MeleenWeapon");
					break;
				}
				else if (EquipmentList[i].eSlot == ShareType.E_EQUIP_TYPE.E_SLOT_THROW)
				{
					UIManager.Instance.GetSoundBox().PlaySound("ThrowWeapon");
					break;
				}
			}
		}

		// - Sound FX : Lobby/SelectWeaponItem
		return true;
	}

	// 싱글 플레이 정보
	private bool UserRecord(HostID remote, RmiContext rmiContext, ShareType.S_USER_RECORD stUserRecord)
	{
		// The record is stored whenever a PlayerDB exists, in any scene; the top bar is redrawn
		// only in the lobby once its UI has loaded.
		PlayerDB PlayerData = ClassSingleton<GameDocument>.Instance.GetPlayerDB();

		if (PlayerData != null)
		{
			PlayerData.SetUserRecord(stUserRecord);
		}

		SceneBase Scene = ClassSingleton<GameDocument>.Instance.GetScene();

		// Returns true here too, so an early exit still reports the message as handled.
		if (null == Scene || false == Scene.isLoadedUI || !(Scene is SceneLobby))
		{
			return true;
		}

		// 재화(다이아) UI 갱신 - 미션완료, 기장교환 등
		if (null != UIManager.Instance.GetCommonTop())
		{
			UIManager.Instance.GetCommonTop().RefreshUI();
		}

		return true;
	}

	// 멀티 플레이 정보
	private bool MultiRecord(HostID remote, RmiContext rmiContext, ShareType.S_MULTI_RECORD stMultiRecord)
	{
		// Follows the same store-then-lobby-refresh pattern as UserRecord, but with the
		// multiplayer record.
		PlayerDB PlayerData = ClassSingleton<GameDocument>.Instance.GetPlayerDB();

		if (PlayerData != null)
		{
			PlayerData.SetMultiRecord(stMultiRecord);
		}

		SceneBase Scene = ClassSingleton<GameDocument>.Instance.GetScene();

		if (null == Scene || false == Scene.isLoadedUI || !(Scene is SceneLobby))
		{
			return true;
		}

		// 재화(다이아) UI 갱신 - 미션완료, 기장교환 등
		if (null != UIManager.Instance.GetCommonTop())
		{
			UIManager.Instance.GetCommonTop().RefreshUI();
		}

		return true;
	}

	// 캐시 정보 변경시
	private bool CashRecord(HostID remote, RmiContext rmiContext, ShareType.S_CASH_RECORD stCashRecord)
	{
		PlayerDB PlayerData = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
		if (PlayerData != null)
		{
			// The diamond count is read before SetCashRecord overwrites it, so the gain can be
			// computed afterwards.
			int iPrevCount = PlayerData.GetDia();

			PlayerData.SetCashRecord(stCashRecord);

			// UI 갱신
			if (ClassSingleton<GameDocument>.Instance.IsReadyUI<SceneLobby>() == true
				&& null != UIManager.Instance.GetCommonTop())
			{
				// Passes only a positive gain: 100 to 130 passes 30, while a drop or no change
				// just redraws the bar.
				if (iPrevCount < stCashRecord.nDiaCount)
				{
					UIManager.Instance.GetCommonTop().ResetToBeginning(true, (stCashRecord.nDiaCount - iPrevCount));
				}

				UIManager.Instance.GetCommonTop().RefreshUI();
			}
		}

		return true;
	}

	// Kick
	private bool Kick(HostID remote, RmiContext rmiContext, ShareType.E_SESSION_FORCE_CLOSE_TYPE eType)
	{
		string strMsg = string.Empty;

		// Maps eight known close types to localized text; any other value leaves strMsg empty and
		// falls through to the generic message below.
		switch (eType)
		{
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_INVALID_HOST_ID:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_INVALID_HOST_ID);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_INVALID_TAG:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_INVALID_TAG);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_INVALID_SERVER_TYPE:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_INVALID_SERVER_TYPE);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_ALREADY_LOGIN:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_ALREADY_LOGIN);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_CHAT_INVALID_MESSAGE:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_CHAT_INVALID_MESSAGE);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_CHAT_INVALID_STATE:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_CHAT_INVALID_STATE);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_SHUT_DOWN:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_NOTICE_SHUTDOWN_SERVER);
			break;
		case ShareType.E_SESSION_FORCE_CLOSE_TYPE.E_EXCEPTION:
			strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_EXCEPTION);
			break;
		}

		// The generic text receives the enum name as its argument, so an unmapped value still
		// produces a readable reason.
		if (string.IsNullOrEmpty(strMsg))
		{
			strMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_KICK_ERROR), eType.ToString());
		}

		// Server OffLine 제거
		NetClient Client = NetworkClient.Instance.GetClient();
		// Cleared before DisconnectServer runs, so the order matters if disconnecting raises that
		// handler.
		Client.LeaveServerHandler = null;

		NetworkClient.Instance.DisconnectServer();
		// The box appears after disconnecting; confirming it loads SceneLogo through KickCallback.
		Messagebox.Instance.Show(strMsg, KickCallback);

		return true;
	}

	// MessageBox 팝업
	private bool PopupShow(HostID remote, RmiContext rmiContext)
	{
		// Does nothing when no scene is registered.
		if (null != ClassSingleton<GameDocument>.Instance.GetScene())
		{
			ClassSingleton<GameDocument>.Instance.GetScene().PlayPopup();
		}

		return true;
	}

	/// <summary>
	/// Reloads the logo scene. The original comment notes that device authentication and options
	/// are not reset.
	/// </summary>
	private void KickCallback()
	{
		// 기기 인증정보 및 Option은 초기화 하지 않음
		SceneManager.LoadScene("SceneLogo");
	}

	// 미션정보 갱신
	private bool AddMission(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MISSION_INFO> MissionList)
	{
		// Adds each mission in list order, then redraws the mission panel only once lobby UI is
		// ready and the panel exists. An empty list changes nothing but can still trigger the
		// redraw.
		for (int i = 0, icnt = MissionList.Count; i < icnt; ++i)
		{
			ClassSingleton<MissionManager>.Instance.Add(MissionList[i]);
		}

		if (ClassSingleton<GameDocument>.Instance.IsReadyUI<SceneLobby>() == true
			&& null != UIManager.Instance.GetMissionListPanel())
		{
			UIManager.Instance.GetMissionListPanel().RefreshUI();
		}

		return true;
	}

	// 미션 업데이트
	private bool UpdateMission(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MISSION_UPDATE_INFO> MissionList)
	{
		for (int i = 0, icnt = MissionList.Count; i < icnt; ++i)
		{
			ClassSingleton<MissionManager>.Instance.Set(MissionList[i]);
		}

		if (ClassSingleton<GameDocument>.Instance.IsReadyUI<SceneLobby>() == true
			&& null != UIManager.Instance.GetMissionListPanel())
		{
			UIManager.Instance.GetMissionListPanel().RefreshUI();
		}

		return true;
	}

	// 미션 삭제
	private bool RemoveMission(HostID remote, RmiContext rmiContext, FastArray<byte> MissionList)
	{
		// Each byte is one mission identifier passed to Del.
		for (int i = 0, icnt = MissionList.Count; i < icnt; ++i)
		{
			ClassSingleton<MissionManager>.Instance.Del(MissionList[i]);
		}

		if (ClassSingleton<GameDocument>.Instance.IsReadyUI<SceneLobby>() == true
			&& null != UIManager.Instance.GetMissionListPanel())
		{
			UIManager.Instance.GetMissionListPanel().RefreshUI();
		}

		return true;
	}

	// MissionComplete Popup
	private bool PopupMissionComplete(HostID remote, RmiContext rmiContext, ShareType.S_POPUP_MISSION_COMPLETE stPopup)
	{
		if (null != UIManager.Instance.GetPopup_MissionReward())
		{
			// The reward data is set before Regist, so the popup has its content when it is
			// registered.
			UIManager.Instance.GetPopup_MissionReward().Set(stPopup);
			UIManager.Instance.GetPopup_MissionReward().Regist(true, true);
		}

		return true;
	}

	// 공지(System 메세지)
	private bool Notice(HostID remote, RmiContext rmiContext, string strMessage)
	{
		// If the notice widget does not exist, the message is dropped.
		if (null != UIManager.Instance.GetSystemMessage_Notice())
		{
			UIManager.Instance.GetSystemMessage_Notice().Add(strMessage);
		}

		return true;
	}

	// 셧다운 알림 메시지
	// 0 이하 : 기본 서버 셧다운 메시지.
	// 0 초과 : 셧다운까지 남은 시간(분).
	private bool NoticeShutDown(HostID remote, RmiContext rmiContext, int nRemainMinute)
	{
		if (null != UIManager.Instance.GetSystemMessage_Notice())
		{
			string strMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_NOTICE_SHUTDOWN));

			// Zero or negative minutes keep the default shutdown text; 5 fills the minutes
			// template with 5.
			if (0 < nRemainMinute)
			{
				strMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_NOTICE_SHUTDOWN), nRemainMinute);
			}

			UIManager.Instance.GetSystemMessage_Notice().Add(strMessage);
		}

		return true;
	}
	
	private bool AddAD(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_AD_INFO> ADList)
	{
		// Adding and updating advertisements both replace the data through SetAdvertisement with
		// the received list.
		ClassSingleton<AdvertisementMgr>.Instance.SetAdvertisement(ADList);

		return true;
	}

	private bool UpdateAD(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_AD_INFO> ADList)
	{
		// Same call as AddAD.
		ClassSingleton<AdvertisementMgr>.Instance.SetAdvertisement(ADList);

		return true;
	}
}

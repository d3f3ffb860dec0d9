/*
 * Runs the guest login scene. InitStub plugs this scene's methods into the shared server-to-client
 * stub, and DestroyStub puts the stub's default handlers back. A lobby button click connects to
 * the entry server named by the IP and port labels. BestGameServer then disconnects and reconnects
 * to the game server address it receives, and OnOpenGameServer sends a guest Login carrying the
 * stored guest ID. The game server pushes user, item, shop, block, mail and attendance data into
 * shared singletons and may ask for a nickname. EnterMain pauses the network client and loads the
 * lobby scene.
 */
using UnityEngine;
using System.Collections;
using Nettention.Proud;

public class SceneLogin : SceneBase
{
	/// <summary>
	/// Set in LoadCompletedUI from the labels under PivotIP and PivotPort. DoEnterLobby reads their
	/// text as the entry server address, so it fails if the UI has not finished loading.
	/// </summary>
	UILabel				m_IP;
	UILabel				m_Port;
	
	/// <summary>
	/// The guest ID persists in PlayerPrefs between runs. GetGuestID returns an empty string when
	/// none is stored, and IssueUniqueID overwrites it with whatever ID the server sends.
	/// </summary>
	public void SetGuestID(string InID)								{ PlayerPrefs.SetString(PlayerPrefsProp.GuestID, InID); }
	public string GetGuestID()										{ return PlayerPrefs.GetString(PlayerPrefsProp.GuestID, string.Empty); }
	
	void Awake()
	{
		// Keeps the application updating while unfocused, so network callbacks are still processed
		// in the background.
		Application.runInBackground = true;	
		Initialize();
	}
	
	void OnDestroy()
	{
		m_IP				= null;
		m_Port				= null;

		Destroy();
	}
		
	/// <summary>
	/// Each handler assigned here has a matching reset in DestroyStub. A handler added to one
	/// method but not the other would leave a delegate pointing at this scene after it is
	/// destroyed.
	/// </summary>
	protected override void InitStub()
	{
		StoC.Stub stub = NetworkClient.Instance.GetStub();
		stub.BestGameServer	= BestGameServer;
		stub.BestGameServerFail = BestGameServerFail;
		stub.Login			= Login;
		stub.IssueUniqueID	= IssueUniqueID;
		stub.NeedNickName	= NeedNickName;
		stub.CreateNickName	= CreateNickName;
		stub.NeedRestoreItem	= NeedRestoreItem;
		stub.UserBase		= UserBase;
		stub.UserHostID		= UserHostID;
		stub.ServerInfo		= ServerInfo;
		stub.EnterMain		= EnterMain;
		stub.Equipment		= Equipment;
		stub.ShopTable		= ShopTable;
		stub.AddBlock		= AddBlock;
		stub.RemoveBlock	= RemoveBlock;
		stub.AddMail		= AddMail;
		stub.RemoveMail		= RemoveMail;
		stub.AttendRewardTable	= AttendRewardTable;
		stub.AttendEvent		= AttendEvent;
	}

	protected override void DestroyStub()
	{
		StoC.Stub stub = NetworkClient.Instance.GetStub();
		// GetInitStub supplies the default delegates. Copying them back detaches every method of
		// this scene from the shared stub.
		StoC.Stub empty = NetworkClient.Instance.GetInitStub();
		
		stub.BestGameServer	= empty.BestGameServer;
		stub.BestGameServerFail = empty.BestGameServerFail;
		stub.Login			= empty.Login;
		stub.IssueUniqueID	= empty.IssueUniqueID;
		stub.NeedNickName	= empty.NeedNickName;
		stub.CreateNickName	= empty.CreateNickName;
		stub.NeedRestoreItem	= empty.NeedRestoreItem;
		stub.UserBase		= empty.UserBase;
		stub.UserHostID		= empty.UserHostID;
		stub.ServerInfo		= empty.ServerInfo;
		stub.EnterMain		= empty.EnterMain;
		stub.Equipment		= empty.Equipment;
		stub.ShopTable		= empty.ShopTable;
		stub.AddBlock		= empty.AddBlock;
		stub.RemoveBlock	= empty.RemoveBlock;
		stub.AddMail		= empty.AddMail;
		stub.RemoveMail		= empty.RemoveMail;
		stub.AttendRewardTable	= empty.AttendRewardTable;
		stub.AttendEvent		= empty.AttendEvent;
	}

	protected override void InitPlugin()
	{
		base.InitPlugin();
		
		// Initializes billing only when it reports not initialized, so re-entering this scene does
		// not initialize it twice.
		if (BillingPlugin.Instance.IsInit() == EPLUGIN_RESULT.FALSE)
			BillingPlugin.Instance.Initialize();
	}
	
	public override void LoadCompletedUI()
	{
		base.LoadCompletedUI();

		// GameObject.Find returns null when the object is missing, so a renamed pivot makes this
		// line throw a NullReferenceException.
		m_IP				= GameObject.Find("PivotIP").GetComponentInChildren<UILabel>();
		m_Port				= GameObject.Find("PivotPort").GetComponentInChildren<UILabel>();

		StartCoroutine(CoLoadMessageBox());
        
        UIManager.Instance.GetMenuLoginCenter().SetNickName(GetGuestID());
		WaitProgress.Instance.Hide();
		// Clears the mailbox, inventory and period data, so data pushed on the next login does not
		// mix with a previous session's data.
		ClassSingleton<MailBoxManager>.Instance.Clear();
		ClassSingleton<ItemManager>.Instance.ClearInven();
		ClassSingleton<ItemManager>.Instance.ClearPeriodDB();
		UIManager.Instance.GetMenuLoginCenter().SetPopupNickName(false);
	}
	
	IEnumerator CoLoadMessageBox()
	{
		// Returns early if the message box already exists, so returning to this scene does not
		// load the bundle a second time.
		if (null != Messagebox.Instance)
			yield break;
		
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "Messagebox"));		
        Messagebox.Instance.Initialize();
	}

	protected override void OnClick()
	{
		// UIButton.current is only set while a button callback is running, so a null value means
		// OnClick was reached some other way.
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[MenuLogin] OnClick." + UIButton.current.name);
		
		switch (UIButton.current.name)
		{
		case "BtnEnterLobby":
			DoEnterLobby();
			break;

		case "BtnResetID":
			// Storing an empty ID means the next Login sends an empty strID, and IssueUniqueID
			// then stores the ID the server sends back.
			SetGuestID(string.Empty);
			UIManager.Instance.GetMenuLoginCenter().ResetID();
			break;
			
        case "Button(NickName)":
            // Sends only when the login center exists and a nickname has been typed. The popup
            // closes and the wait indicator stays up until the CreateNickName reply reopens the
            // popup or other messages follow.
            if (UIManager.Instance.GetMenuLoginCenter() && false == string.IsNullOrEmpty(UIManager.Instance.GetMenuLoginCenter().GetNickName()))
            {
			    WaitProgress.Instance.Show();
                UIManager.Instance.GetMenuLoginCenter().SetPopupNickName(false);            
			    NetworkClient.Instance.GetProxy().CreateNickName(HostID.HostID_Server, RmiContext.SecureReliableSend,
										    UIManager.Instance.GetMenuLoginCenter().GetNickName());
            }
            break;
		}
	}
	
	void DoEnterLobby()
	{
		WaitProgress.Instance.Show();	
		ClassSingleton<GameDocument>.Instance.SetPreviousSceneName(this.name); 

		NetClient client			= NetworkClient.Instance.GetClient();
		// The join handler must be set before Connect so the result of this connection reaches
		// OnOpenEntryServer. Convert.ToUInt16 throws for non-numeric port text or values above
		// 65535, such as "70000".
		client.JoinServerCompleteHandler = OnOpenEntryServer;
		StartCoroutine(NetworkClient.Instance.Connect(m_IP.text, System.Convert.ToUInt16(m_Port.text)));
	}
	
	void OnOpenEntryServer(ErrorInfo info, ByteArray replyFromServer)
	{
		switch (info.errorType) 
		{
		case ErrorType.ErrorType_Ok:
		{
			NetClient client		= NetworkClient.Instance.GetClient();
			// LeaveServerHandler is attached only after a successful join, so a later disconnect
			// goes to NetworkActor.OnClose.
			client.LeaveServerHandler = NetworkActor.OnClose;
		}
		break;

		default:
			WaitProgress.Instance.Hide();
			
			// Every failed join, including a version mismatch, quits the application when the
			// message box is dismissed. Only the wording differs: other errors insert the error
			// type name into the text.
			if (info.errorType == ErrorType.ErrorType_ProtocolVersionMismatch)
				Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_INVALID_SERVER_VERSION), CallbackDisconnect);
			else
			{
				string text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOGIN_FAILED_ENTRY_SERVER), info.errorType.ToString());			
				Messagebox.Instance.Show(text, CallbackDisconnect);
			}
			break;
		}
	}
	
	void CallbackDisconnect()
	{
		Application.Quit();
	}

	bool BestGameServer(HostID remote, RmiContext rmiContext, ShareType.S_NETWORK_ADDRESS stAddress)
	{
		NetClient client				= NetworkClient.Instance.GetClient();
		// LeaveServerHandler is cleared before DisconnectServer, so the deliberate drop from the
		// entry server is not handled as a lost connection. The join handler is swapped so the
		// next connect reports to OnOpenGameServer.
		client.LeaveServerHandler		= null;
		client.JoinServerCompleteHandler = OnOpenGameServer;
		
		NetworkClient.Instance.DisconnectServer();		
		StartCoroutine(NetworkClient.Instance.Connect(stAddress.strIP, stAddress.sPort));
		
		return true;		
	}
	
	bool BestGameServerFail(HostID remote, RmiContext rmiContext, int nResult)
	{
		// Unlike the join failures, this passes a null callback, so the application stays on the
		// login screen with the connection closed and the button can be pressed again.
		WaitProgress.Instance.Hide();
		
		NetClient client				= NetworkClient.Instance.GetClient();
		client.LeaveServerHandler		= null;
		NetworkClient.Instance.DisconnectServer();	
		
		string text	= string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOGIN_FAILED_GAME_SERVER), nResult);
		Messagebox.Instance.Show(text, null);
		
		return true;		
	}

	void OnOpenGameServer(ErrorInfo info, ByteArray replyFromServer)
	{
		switch (info.errorType) 
		{
		case ErrorType.ErrorType_Ok:
		{
			// The device model and OS strings from Unity's SystemInfo are sent inside the login
			// request.
			string strDevice			= SystemInfo.deviceModel;
			string strOS				= SystemInfo.operatingSystem;

			NetClient client				= NetworkClient.Instance.GetClient();
			client.LeaveServerHandler		= NetworkActor.OnClose;
			
			// Logs in as a guest with the PlayerPrefs ID and empty auth data; an empty ID is sent
			// as is.
			NetworkClient.Instance.GetProxy().Login(HostID.HostID_Server, RmiContext.SecureReliableSend,
									new ShareType.S_LOGIN()
									{																		
										strID				= GetGuestID(),
										ePlatformType		= ShareType.E_PLATFORM_TYPE.E_GUEST,
										eMarketType			= GlobalValue.Instance.GetMarketType(),
										eDeviceType			= GlobalValue.Instance.GetOsType(),
										strDevice			= strDevice,
										strOS				= strOS,
										strAuthData			= string.Empty,
									});			
		}
		break;

		default:
			WaitProgress.Instance.Hide();
		
			if (info.errorType == ErrorType.ErrorType_ProtocolVersionMismatch)
				Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_INVALID_SERVER_VERSION), CallbackDisconnect);
			else
			{
				string text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOGIN_FAILED_GAME_SERVER), info.errorType.ToString());			
				Messagebox.Instance.Show(text, CallbackDisconnect);		
			}
			break;
		}
	}

	/// <summary>
	/// Every call ends the session: it clears the leave handler, disconnects, and shows a message.
	/// A duplicate login quits the application on dismiss; any other code, for example 5, is shown
	/// in the text and leaves the user on this screen.
	/// </summary>
	bool Login(HostID remote, RmiContext rmiContext, int nResult)
	{
		WaitProgress.Instance.Hide();
				
		NetClient client			    = NetworkClient.Instance.GetClient();
		client.LeaveServerHandler		= null;
		NetworkClient.Instance.DisconnectServer();		
		
		switch (nResult)
		{
		case (int)ShareType.E_S2C_RESULT_TYPE.E_S2C_RESULT_DUPLICATE_LOGIN:
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_ALREADY), CallbackDisconnect);
			break;
			
		default:
			string text	= string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOGIN_FAILED),
										nResult.ToString());

			Messagebox.Instance.Show(text, null);
			break;
		}
		
		return true;
	}
	
	bool IssueUniqueID(HostID remote, RmiContext rmiContext, string strUniqueID)
	{
		SetGuestID(strUniqueID);
		return true;
	}
	
	/// <summary>
	/// Opens the nickname popup; its button sends CreateNickName from OnClick.
	/// </summary>
	bool NeedNickName(HostID remote, RmiContext rmiContext)
	{
		WaitProgress.Instance.Hide();		
        UIManager.Instance.GetMenuLoginCenter().SetPopupNickName(true);			
		return true;
	}
	
	/// <summary>
	/// Reopens the popup for every result so another name can be tried. Codes without their own
	/// message are shown by enum name, or as a plain number when the value is not a defined member.
	/// </summary>
	bool CreateNickName(HostID remote, RmiContext rmiContext, int nResult)
	{
		WaitProgress.Instance.Hide();
        
        UIManager.Instance.GetMenuLoginCenter().SetPopupNickName(true);
		
		switch (nResult)
		{
		case (int)ShareType.E_S2C_RESULT_TYPE.E_S2C_RESULT_NICKNAME_CHAR_LENGTH_OVER:
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_LENGTH), null);
			break;			
		case (int)ShareType.E_S2C_RESULT_TYPE.E_S2C_RESULT_NOT_PERMIT_NICKNAME_SPACE:
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_NOTPERMIT), null);
			break;			
		case (int)ShareType.E_S2C_RESULT_TYPE.E_S2C_RESULT_NICKNAME_HAS_ADULT_LIMIT_WORD:
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_HAS_PROHIBITED), null);
			break;			
		case (int)ShareType.E_S2C_RESULT_TYPE.E_S2C_RESULT_NICKNAME_ALREADY_USING:
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_ALREADY), null);
			break;
			
		default:
			string text	= string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_FAILED), 
										((ShareType.E_S2C_RESULT_TYPE)nResult).ToString());
			Messagebox.Instance.Show(text, null);
			break;
		}
		
		return true;
	}

	bool NeedRestoreItem(HostID remote, RmiContext rmiContext)
	{
		// Replies at once with RestoreItemComplete; no local item work happens here.
		NetworkClient.Instance.GetProxy().RestoreItemComplete(HostID.HostID_Server, RmiContext.SecureReliableSend);
		return true;
	}

	bool UserBase(HostID remote, RmiContext rmiContext, System.Int32 nUserNo, System.String strNick)
	{
		PlayerDB playerDB								= ClassSingleton<GameDocument>.Instance.GetPlayerDB();
		// The user number and nickname are dropped when GameDocument has no player DB.
		if(playerDB != null)
		{
			playerDB.SetPlayer(nUserNo, strNick);
		}
		return true;
	}
	
	bool UserHostID(HostID remote, RmiContext rmiContext, HostID nHostID)
	{
		ClassSingleton<GameDocument>.Instance.SetHostID((int)nHostID);
		return true;
	}
	
	bool ServerInfo(HostID remote, RmiContext rmiContext, ShareType.S_GAME_SERVER_BASE stBase)
	{
		ClassSingleton<GameDocument>.Instance.SetServerInfo(stBase);
		return true;
	}
	
	bool EnterMain(HostID remote, RmiContext rmiContext, System.Int32 nResult)
	{
		// Pauses the network client before loading SceneLobby, whatever nResult holds.
		NetworkClient.Instance.Pause();
		UtilFunc.LoadScene("SceneLobby");
		return true;
	}
	
	bool Equipment(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList)
	{
		ClassSingleton<ItemManager>.Instance.EquipItem(EquipmentList);
		return true;
	}

	bool ShopTable(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_SHOP_TABLE_INFO> TableList)
	{
		ClassSingleton<ItemManager>.Instance.AddShopItemDB(TableList);	
		return true;
	}
	
	bool AddBlock(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_BLOCK_INFO> BlockList)
	{
        // Adds each blocked user in list order, then refreshes the block list panel only if
        // UIManager returns one.
        int nMaxCount = BlockList.Count;
        for (int i = 0; i < nMaxCount; i++)
        {
            ClassSingleton<BlockUserManager>.Instance.Add(BlockList[i].nUserNo, BlockList[i].strNickName);
        }

        if (UIManager.Instance.GetBlockUserListPanel())
            UIManager.Instance.GetBlockUserListPanel().RefreshUI();
		
		return true;
	}

	bool RemoveBlock(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<System.Int32> BlockList)
	{
        int nMaxCount = BlockList.Count;
        for (int i = 0; i < nMaxCount; i++)
        {
            ClassSingleton<BlockUserManager>.Instance.Del(BlockList[i]);
        }

        if(UIManager.Instance.GetBlockUserListPanel())
            UIManager.Instance.GetBlockUserListPanel().RefreshUI();
        
		return true;
	}
	
	bool AddMail(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_MAIL_INFO> MailList)
	{
	    // When the list is not null, the new-mail alarm is sent even if the list is empty.
	    if (MailList != null)
	    {
	        ClassSingleton<MailBoxManager>.Instance.Add(MailList);
			ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_MAIL, true);
		}
		return true;
	}
	
	bool RemoveMail(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_MAIL_BASE_INFO> MailList)
	{
	    if (MailList != null)
	    {
	        // Deletes each entry by its base info; a null list is ignored.
	        int nMaxCount = MailList.Count;
	        for (int i = 0; i < nMaxCount; i++)
	        {
	            ClassSingleton<MailBoxManager>.Instance.Del(MailList[i]);
	        }
	    }
		return true;
	}

	bool AttendRewardTable(HostID remote, RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_ATTEND_REWARD_TABLE> TableList)
	{
	    // Adds the reward rows to the attendance manager one by one, in the order received.
	    int nMaxCount = TableList.Count;
	    for (int i = 0; i < nMaxCount; i++)
	    {
	        ClassSingleton<DailyAttendManager>.Instance.AddReward(TableList[i]);
	    }
	
		return true;
	}
	
	bool AttendEvent(HostID remote, RmiContext rmiContext, ShareType.S_ATTEND_EVENT_INFO stEvent)
	{
		// Hands the attendance event straight to the attendance manager.
		ClassSingleton<DailyAttendManager>.Instance.SetAttend(stEvent);
		return true;
	}
}

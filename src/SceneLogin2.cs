/*
 * Runs the login scene: it restores the login platform saved in PlayerPrefs, signs in as a guest,
 * through Google Play Games or through Facebook, then connects to the entry server of the region
 * saved in PlayerPrefs. The entry server answers with BestGameServer; the client drops that
 * connection, connects to the given game server and sends Login with the platform ID, platform
 * type and m_AuthCode. The server handlers bound onto the shared stub in InitStub save the issued
 * ID, ask for a nickname and fill player, item, shop, block, mail and attendance data. EnterMain
 * then loads the lobby, and billing callbacks send purchases to restore to the server.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Nettention.Proud;
using StoC;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SceneLogin2 : SceneBase
{
	/// <summary>
	/// 에디터로 입력하는 접속 IP
	/// </summary>
	[SerializeField]
	private string			m_IP					= null;

	/// <summary>
	/// 에디터로 입력하는 접속 포트
	/// </summary>
	[SerializeField]
	private string			m_Port					= null;

	/// <summary>
	/// Auth data sent as strAuthData in the Login packet: empty for a guest, the server auth code
	/// for Google, and the access token for Facebook.
	/// </summary>
	private string			m_AuthCode				= string.Empty;

	/// <summary> 첫 로그인 처리 상태 </summary>
	private bool			m_bFirstLogin			= true;

	/// <summary> 플랫폼 타입 </summary>
	private ShareType.E_PLATFORM_TYPE m_PlatformType;

	//
	// MonoBehaviour interface
	private void Awake()
	{
		// Keeps the Unity player running while unfocused, so the connection and the login
		// coroutines keep going while an external sign-in screen is in front.
		Application.runInBackground = true;

		// Base-class setup of the scene.
		Initialize();
	}


	/// <summary>
	/// Clears the editor-set address fields, then runs the base teardown.
	/// </summary>
	private void OnDestroy() 
	{
		m_IP = null;
		m_Port = null;
		Destroy();
	}

	// protected virtual function
	protected override void InitStub()
	{
		// Binds server-to-client messages on the shared NetworkClient stub to this scene's
		// handlers, so every login reply arrives at the methods below while this scene exists.
		StoC.Stub stub = NetworkClient.Instance.GetStub();

		// [S => C]
		stub.BestGameServer					= new StoC.Stub.BestGameServerDelegate(				BestGameServer );
		stub.BestGameServerFail				= new StoC.Stub.BestGameServerFailDelegate(			BestGameServerFail );
		stub.Login							= new StoC.Stub.LoginDelegate(						Login );
		stub.IssueUniqueID					= new StoC.Stub.IssueUniqueIDDelegate(				IssueUniqueID );
		stub.NeedNickName					= new StoC.Stub.NeedNickNameDelegate(				NeedNickName );
		stub.CreateNickName					= new StoC.Stub.CreateNickNameDelegate(				CreateNickName );
		stub.NeedRestoreItem				= new StoC.Stub.NeedRestoreItemDelegate(			NeedRestoreItem );
		stub.UserBase						= new StoC.Stub.UserBaseDelegate(					UserBase ); 
		stub.UserHostID						= new StoC.Stub.UserHostIDDelegate(					UserHostID ); 
		stub.ServerInfo						= new StoC.Stub.ServerInfoDelegate(					ServerInfo ); 
		stub.EnterMain						= new StoC.Stub.EnterMainDelegate(					EnterMain ); 
		stub.Equipment						= new StoC.Stub.EquipmentDelegate(					Equipment ); 
		stub.ShopTable						= new StoC.Stub.ShopTableDelegate(					ShopTable ); 
		stub.AddBlock						= new StoC.Stub.AddBlockDelegate(					AddBlock );
		stub.RemoveBlock					= new StoC.Stub.RemoveBlockDelegate(				RemoveBlock );
		stub.AddMail						= new StoC.Stub.AddMailDelegate(					AddMail );
		stub.RemoveMail						= new StoC.Stub.RemoveMailDelegate(					RemoveMail );
		
		// Attendance data can already arrive during login, so it is bound here as well.
		stub.AttendRewardTable				= new StoC.Stub.AttendRewardTableDelegate(			AttendRewardTable );
		stub.AttendEvent					= new StoC.Stub.AttendEventDelegate(				AttendEvent );
}

	/// <summary>
	/// 네트워크 연결 초기화
	/// </summary>
	protected override void DestroyStub()
	{
		// Puts back the handlers held by the init stub, so the shared stub no longer points at
		// this scene's methods once it is gone.
		Stub stub								= NetworkClient.Instance.GetStub();
		Stub stubInit							= NetworkClient.Instance.GetInitStub();

		// [S => C]
		stub.BestGameServer						= stubInit.BestGameServer;
		stub.BestGameServerFail					= stubInit.BestGameServerFail;
		stub.Login								= stubInit.Login;
		stub.IssueUniqueID						= stubInit.IssueUniqueID;
		stub.NeedNickName						= stubInit.NeedNickName;
		stub.CreateNickName						= stubInit.CreateNickName;
		stub.NeedRestoreItem					= stubInit.NeedRestoreItem;
		stub.UserBase							= stubInit.UserBase;
		stub.UserHostID							= stubInit.UserHostID;
		stub.ServerInfo							= stubInit.ServerInfo;
        stub.EnterMain							= stubInit.EnterMain;
        stub.Equipment							= stubInit.Equipment;
        stub.ShopTable							= stubInit.ShopTable;
        stub.AddBlock							= stubInit.AddBlock;
        stub.RemoveBlock						= stubInit.RemoveBlock;
        stub.AddMail							= stubInit.AddMail;
        stub.RemoveMail							= stubInit.RemoveMail;
        
		stub.AttendEvent						= stubInit.AttendEvent;
	}


	// 플러그인 초기화
	protected override void InitPlugin()
	{
		// Registers the billing callbacks below, so that a purchase list reported by the plugin
		// reaches the server through RestoreItem and store prices reach the Android shop entries.
		base.InitPlugin();

		if(EPLUGIN_RESULT.SUCCESS == BillingPlugin.Instance.IsInit())
		{
			BillingPlugin.Instance.Initialize();
		}

		BillingPlugin.Instance.callbackEvent.delegateBillingErrorResult = new BillingErrorResult(CallbackBillingErrorResult);
		BillingPlugin.Instance.callbackEvent.delegateBillingPurchasedList = new BillingPurchasedList(CallbackPurchasedList);
		BillingPlugin.Instance.callbackEvent.delegateBillingPurchasedListEnd = new BillingPurchasedListEnd(CallbackPurchasedListEnd);
		BillingPlugin.Instance.callbackEvent.delegateBillingItemInfos = new BillingItemInfos(CallbackItemInfos);
		// Initialization of the advertisement manager.
		AdvertisementMgr.Instance.IsInit();
	}

	public override void LoadCompletedUI()
	{
		// Resets the mailbox, inventory and period data before a new login fills them again from
		// server messages.
		base.LoadCompletedUI();

		// 메일박스 정리
		MailBoxManager.Instance.Clear();
		ItemManager.Instance.ClearInven();
		ItemManager.Instance.ClearPeriodDB();

		WaitProgress.Instance.Hide();

		// The coroutine finishes on its first step, so the message box is ready before any login
		// error can be shown.
		base.StartCoroutine(CoLoadMessageBox());
		
		// A value of -1 is read when no platform was saved; a type that the switch in RefreshUI
		// does not match shows the login buttons instead of signing in automatically.
		m_PlatformType = (ShareType.E_PLATFORM_TYPE)PlayerPrefs.GetInt(PlayerPrefsProp.PlatformType, -1);
		// Defaults to 1, so the guest warning is shown until NeedNickName or EnterMain writes 0.
		m_bFirstLogin = 1 == PlayerPrefs.GetInt(PlayerPrefsProp.FirstLogin, 1);

		if(null != UIManager.Instance.GetMenuLoginCenter())
		{
			// Login buttons and the nickname popup start hidden; RefreshUI shows the buttons again
			// only when no platform is chosen.
			UIManager.Instance.GetMenuLoginCenter().SetLoginBtn(false);
			UIManager.Instance.GetMenuLoginCenter().SetPopupNickName(false);
			UIManager.Instance.GetMenuLoginCenter().OnOffLanguageButton(true);
		}

		RefreshUI();
	}

	private IEnumerator CoLoadMessageBox()
	{
		Messagebox.Instance.Initialize();
		yield break;
	}

	/// <summary>
	/// Starts sign-in for the current m_PlatformType; it is called on scene load with the saved
	/// type and again after a button click or a failed or cancelled login.
	/// </summary>
	private void RefreshUI()
	{
		WaitProgress.Instance.Show();

		switch(this.m_PlatformType)
		{
		case ShareType.E_PLATFORM_TYPE.E_GUEST:
			OnGuestLogin();
			break;

		case ShareType.E_PLATFORM_TYPE.E_GOOGLE:
			// Google sign-in is asynchronous and ends in CallbackGoogleLoginResult.
			CallbackGooglePlayLogin();
			break;

		case ShareType.E_PLATFORM_TYPE.E_FACE_BOOK:
			// Facebook sign-in is started through FacebookMgr with this object passed in.
			FacebookMgr.Instance.Initialize(this.gameObject);
			break;

		case ShareType.E_PLATFORM_TYPE.E_GAME_CENTER:
			break;

		default:
			// 로그인 화면
			UIManager.Instance.GetMenuLoginCenter().SetLoginBtn( true );
			WaitProgress.Instance.Hide();
			break;
		}
	}
    				
	/// <summary>
	/// 화면 클릭 함수
	/// </summary>
	protected override void OnClick()
	{
		// Clicks are told apart by the name of the button GameObject, so renaming a button in the
		// scene breaks its case here.
		if(null == UIButton.current)
		{
			Logger.on( "UIButton.current.null <- " + this.name );
			return;
		}

		Logger.on( "[SceneLogin2] OnClick." + UIButton.current.name );
		switch( UIButton.current.name )
		{
			case "GoogleButton":
			{
				// The chosen type is kept in m_PlatformType; it goes into the Login packet and is
				// saved by IssueUniqueID.
				this.m_PlatformType = ShareType.E_PLATFORM_TYPE.E_GOOGLE;
				RefreshUI();
			}
			break;

			case "FacebookButton":
			{   
				this.m_PlatformType = ShareType.E_PLATFORM_TYPE.E_FACE_BOOK;
				RefreshUI();
			}
			break;

			case "GamecenterButton":
			{   
				this.m_PlatformType = ShareType.E_PLATFORM_TYPE.E_GAME_CENTER;
				RefreshUI();
			}
			break;

			case "Button(NickName)":
			{
				// The server's answer comes back through the CreateNickName handler, which opens
				// the popup again.
				WaitProgress.Instance.Show();

				UIManager.Instance.GetMenuLoginCenter().SetPopupNickName( false );
				NetworkClient.Instance.GetProxy().CreateNickName( HostID.HostID_Server, RmiContext.SecureReliableSend, UIManager.Instance.GetMenuLoginCenter().GetNickName() );
			}
			break;

			default:
				return;
		}
	}


	/// <summary>
	/// Connects to the entry server for the region saved in PlayerPrefs; all login paths end here
	/// once the platform ID and m_AuthCode are set.
	/// </summary>
	private void DoEnterLobby()
	{
		WaitProgress.Instance.Show();
		GameDocument.Instance.SetPreviousSceneName( this.name );
		if(null != UIManager.Instance.GetMenuLoginCenter())
		{
			UIManager.Instance.GetMenuLoginCenter().OnOffLanguageButton( false );
		}

		if( null == NetworkClient.Instance.GetClient() )
		{
			Logger.on( "[SceneLogin2] DoEnterLobby.NetworkClient.Instance.GetClient().null" );
		}
		else
		{
			// The join handler has to be in place before Connect starts, or the connection result
			// would not reach OnOpenEntryServer.
			NetworkClient.Instance.GetClient().JoinServerCompleteHandler = new NetClient.JoinServerCompleteDelegate( OnOpenEntryServer );
		}

		string strRegion = PlayerPrefs.GetString( PlayerPrefsProp.Region, string.Empty );
		RegionData data = RegionManager.Instance.GetData( strRegion );
		if( null == data )
		{
			// An unknown or empty region cannot be connected to, so the user is sent back through
			// CallbackRestart.
			Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CM_UDW_NO_REGION ), CallbackRestart );

			return;
		}

		Logger.on( this.name, TintColorInConsoleInDebugLog.Tint( strRegion + ": " + data.m_IP + ":" + data.m_Port.ToString() ).Cyan );
		// Convert.ToUInt16 throws if the stored port does not fit in 0 to 65535.
		StartCoroutine( NetworkClient.Instance.Connect( data.m_IP, System.Convert.ToUInt16( data.m_Port ) ) );
	}

	private void CallbackRestart()
	{
		// Clears the saved region and returns to the logo scene, so a region can be chosen again.
		NetworkClient.Instance.DisconnectServer();
		PlayerPrefs.SetString( PlayerPrefsProp.Region, string.Empty );
		UtilFunc.LoadScene( "SceneLogo" );
	}

	/// <summary>
	/// 엔트리 서버 로그인
	/// </summary>
	private void OnOpenEntryServer( ErrorInfo info, ByteArray replyFromServer )
	{
		// On success the entry server is expected to send BestGameServer next; the leave handler
		// is armed so that a dropped connection goes to NetworkActor.OnClose.
		switch( info.errorType )
		{
			case ErrorType.ErrorType_Ok:
			{
				NetClient client = NetworkClient.Instance.GetClient();
				client.LeaveServerHandler = new NetClient.LeaveServerDelegate( NetworkActor.OnClose );
			}
			break;

			default:
			{
				WaitProgress.Instance.Hide();

				// Any failure quits the application through CallbackDisconnect once the message is
				// confirmed; a version mismatch gets its own message, and other errors show the
				// error type name.
				if( ErrorType.ErrorType_ProtocolVersionMismatch == info.errorType )
				{
					Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_INVALID_SERVER_VERSION ), CallbackDisconnect );
				}
				else
				{
					string msg = string.Format( LanguageManager.Instance.Get( ETextCode.CF1_LOGIN_FAILED_ENTRY_SERVER ), info.errorType.ToString() );
					Messagebox.Instance.Show( msg, CallbackDisconnect );
				}
			}
			break;
		}
	}

	/// <summary>
	/// The shown indicator times out after 120 seconds and then calls OnDisconnect.
	/// </summary>
	private void SetWaitUI( bool bShow )
	{
		if( bShow )
		{
			WaitProgress.Instance.Show( 120.0f, OnDisconnect );
		}
		else
		{
			WaitProgress.Instance.Hide();
		}
	}

	private void CallbackBillingErrorResult( string strResult )
	{
		Logger.on( "[BILLING_ERROR]"+ strResult );

		// Any billing error shuts the plugin down for the rest of the scene.
		BillingPlugin.Instance.Destroy();
	}

	private void CallbackPurchasedList( List<EventResponseFromBillingPlugin.BillInfo> BillList )
	{
		// Each purchase is turned into an S_BILL_INFO with its purchase data and signature, and
		// the whole list goes to the server in one RestoreItem call; an empty list sends an empty
		// array.
		FastArray<ShareType.S_BILL_INFO> restoreBillList = new FastArray< ShareType.S_BILL_INFO >();
		for( int i = 0; i < BillList.Count; i++ )
		{
			ShareType.S_BILL_INFO info = new ShareType.S_BILL_INFO();
			info.strData = BillList[ i ].strPurchaseData;
			info.strEncodeData = BillList[ i ].strSignature;
			Logger.on( "[Billing] callbackPurchasedList : " + BillList[ i ].strPurchaseData + ", " + BillList[ i ].strSignature );
			restoreBillList.Add( info );
		}

		NetworkClient.Instance.GetProxy().RestoreItem( HostID.HostID_Server, RmiContext.SecureReliableSend, restoreBillList );
	}

	private void CallbackPurchasedListEnd()
	{
		Logger.on( "[CallbackPurchasedListEnd]" );
		// Tells the server that no more purchases to restore will follow.
		NetworkClient.Instance.GetProxy().RestoreItemComplete( HostID.HostID_Server, RmiContext.SecureReliableSend );
	}

	private void CallbackItemInfos( string[] datas )
	{
		Logger.on( "[CallbackItemInfos] size : " + datas.Length.ToString() );

		// Prices are written from a coroutine because the Android shop entries may not exist yet
		// when the store answers.
		StartCoroutine( SetAndroidShopDB( datas ) );

	}

	/// <summary>
	/// datas holds SKU and price pairs in turn; fewer than two entries hold no pair, so nothing is
	/// done.
	/// </summary>
	private IEnumerator SetAndroidShopDB( string[] datas )
	{
		if( 2 > datas.Length )
		{
			yield break;
		}

		// Waits one frame at a time until at least one Android shop entry exists.
		while( 0 >= ItemManager.Instance.GetAndroidShopDBCount() )
		{
			yield return null;
		}

		int max = datas.Length / 2;

		// The loop steps two at a time: for {"s1","p1","s2","p2"}, i = 0 reads s1, i becomes 1 and
		// p1 is stored, then i = 2 reads s2 and i = 3 stores p2. With an odd length the last SKU
		// has no price and is skipped by the bounds check.
		for( int i = 0; i < datas.Length; i++ )
		{
			string sku = datas[ i ];
			i++;
			if( i < datas.Length )
			{
				ShopItemDB db = ItemManager.Instance.GetAndroidShopDB( sku );

				db.m_GooglePrice = datas[ i ];
				Logger.on( "[SetAndroidShopDB] GooglePrice : " + datas[ i ] );
			}
		}
	}

	private void CallbackGooglePlayLogin()
	{
		SetWaitUI( true );

		InitGooglePlay();
	}

	private void InitGooglePlay()
	{
		// Play Games is set up to request an ID token; the server auth code is fetched after
		// sign-in instead.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().RequestServerAuthCode( false ).RequestIdToken().Build();
		PlayGamesPlatform.InitializeInstance( config );
		PlayGamesPlatform.Activate();

		// The result arrives in CallbackGooglePlayAuthenticated.
		Social.localUser.Authenticate( CallbackGooglePlayAuthenticated );
		Logger.on( "[InitGooglePlay] Authenticate" );
	}

	/// <summary>
	/// On success a fresh server auth code is requested. If the callback reports success but the
	/// user is not authenticated, it signs out and shows an error. On failure it tries
	/// authenticating once more through CallbackGoogleAuthenticate.
	/// </summary>
	private void CallbackGooglePlayAuthenticated( bool success, string errorText )
	{
		Logger.on( "[GooglePlay] CallbackGooglePlayAuthenticated" + errorText );
		if( success )
		{
			if( true == Social.localUser.authenticated )
			{
				Logger.on( "[GooglePlay] CallbackGooglePlayAuthenticated success" );
				PlayGamesPlatform.Instance.GetAnotherServerAuthCode( true, CallbackServerAuthCode );
			}
			else
			{
				Logger.on( "[GooglePlay] CallbackGooglePlayAuthenticated Fail" );
				SetWaitUI( false );
				PlayGamesPlatform.Instance.SignOut();
				GameDocument.Instance.SetPlatformID( string.Empty );
				string errorMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 900 );
				Messagebox.Instance.Show( errorMsg, null );
			}
		}
		else
		{
			Logger.on( "[GooglePlay] Error OnGooglePlayLogin." );
			SetWaitUI( true );
			Social.localUser.Authenticate( CallbackGoogleAuthenticate );
		}
	}

	/// <summary>
	/// Second attempt: on success it reads the server auth code directly, and on failure it signs
	/// out, clears the platform ID and goes back to the platform buttons.
	/// </summary>
	private void CallbackGoogleAuthenticate( bool success, string errorText )
	{
		if( success )
		{
			Logger.on( "[GooglePlay] CallbackGoogleAuthenticate success " );
			string authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
			CallbackServerAuthCode( authCode );
		}
		else
		{
			Logger.on( "[GooglePlay] CallbackGoogleAuthenticate Fail " + errorText );
			SetWaitUI( false );
			PlayGamesPlatform.Instance.SignOut();
			GameDocument.Instance.SetPlatformID( string.Empty );
			// Called with false before the message is shown, so the platform is reset to E_NONE
			// and the buttons reappear behind the message.
			CallbackGoogleLoginError( false );
			string errorMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 1101 );
			Messagebox.Instance.Show( errorMsg, CallbackGoogleLoginError, false );
		}
	}

	/// <summary>
	/// The argument comes from the message box as an object and must be a bool; true goes to
	/// OnDisconnect, and false drops back to platform selection.
	/// </summary>
	private void CallbackGoogleLoginError( object retry )
	{
		bool bRetry = (bool)retry;
		if( true == bRetry )
		{
			OnDisconnect();
		}
		else
		{
			this.m_PlatformType = ShareType.E_PLATFORM_TYPE.E_NONE;
			RefreshUI();
		}
	}

	private void CallbackServerAuthCode( string authCode )
	{
		// An empty code from the callback falls back to the code kept by PlayGamesPlatform; only
		// if both are empty does the sign-in stop with a sign-out.
		if( string.IsNullOrEmpty( authCode ) )
		{
			authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
			if( string.IsNullOrEmpty( authCode ) )
			{
				Logger.on( "[GooglePlay] CallbackServerAuthCode Fail " );
				PlayGamesPlatform.Instance.SignOut();
				GameDocument.Instance.SetPlatformID( string.Empty );
			}
			else
			{
				Logger.on( "[GooglePlay] CallbackServerAuthCode success2 " );
				CallbackGoogleLoginResult( PlayGamesPlatform.Instance.GetUserId(), authCode );
			}
		}
		else
		{
			Logger.on( "[GooglePlay] CallbackServerAuthCode success " );
			CallbackGoogleLoginResult( PlayGamesPlatform.Instance.GetUserId(), authCode );
		}
	}

	private void CallbackGoogleLoginResult( string id, string authCode )
	{
		Logger.on( "[GooglePlay] GoogleLoginResult: " + id );
		SetWaitUI( false );
		// Both the user ID and the auth code are needed; with either one missing it signs out and
		// clears m_AuthCode, so a stale code is not sent with a later login.
		if( string.IsNullOrEmpty( authCode ) || string.IsNullOrEmpty( id ) )
		{
			PlayGamesPlatform.Instance.SignOut();
			GameDocument.Instance.SetPlatformID( string.Empty );
			m_AuthCode = string.Empty;
			string errorMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 1102 );
			Messagebox.Instance.Show( errorMsg, null );
		}
		else
		{
			GameDocument.Instance.SetPlatformID( id );
			m_AuthCode = authCode;
			DoEnterLobby();
		}
	}

	/// <summary>
	/// Starts the Facebook login once the SDK reports it is initialized.
	/// </summary>
	private void FBInitCallback()
	{
		Logger.on( "[FBInitCallback]" );

		FacebookMgr.Instance.OnLogIn();
	}

	/// <summary>
	/// An empty Facebook ID counts as failure, which logs out and shows an error; otherwise the ID
	/// and access token are used for the server login.
	/// </summary>
	private void FBLoginCallback()
	{
		Logger.on( "[FBLoginCallback]" );

		// 로그인에 성공하였으면 아이디와 이미지 데이터를 보여주자
		string platformID = FacebookMgr.Instance.GetID();
		if( false == string.IsNullOrEmpty( platformID ) )
		{
			Logger.on( "[FBLoginCallback] Success" );
			GameDocument.Instance.SetPlatformID( platformID );
			m_AuthCode = FacebookMgr.Instance.GetAccessToken();
			DoEnterLobby();
		}
		else
		{
			Logger.on( "[FBLoginCallback] fail 2" );
			FacebookMgr.Instance.OnLogout();
			WaitProgress.Instance.Hide();
			string errorMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 1103 );
			Messagebox.Instance.Show( errorMsg, null );
		}
	}

	private void FBLogoutCallBack()
	{
		Logger.on( "[FBLogoutCallBack]" );
		// After logout the platform ID is cleared and the platform buttons are shown again.
		GameDocument.Instance.SetPlatformID( string.Empty );
		this.m_PlatformType = ShareType.E_PLATFORM_TYPE.E_NONE;
		RefreshUI();
	}
	
	/// <summary>
	/// A guest logs in with the ID the server issued earlier through IssueUniqueID; on the first
	/// run nothing is stored and an empty ID is sent.
	/// </summary>
	private void OnGuestLogin()
	{
		string strPlatformID = PlayerPrefs.GetString( PlayerPrefsProp.PlatformID, string.Empty );
		GameDocument.Instance.SetPlatformID( strPlatformID );
		m_AuthCode = string.Empty;

		if( true == m_bFirstLogin )
		{
			// On a first login the guest warning must be confirmed: confirm goes on to
			// DoEnterLobby, and cancel calls CancelGuestLogin.
			Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CM_GUEST_LOGIN_WARNING ), DoEnterLobby, CancelGuestLogin );
		}
		else
		{
			DoEnterLobby();
		}
	}

	/// <summary>
	/// Resets the platform and hides the wait indicator without showing the buttons again.
	/// </summary>
	private void CancelGuestLogin()
	{
		m_PlatformType = ShareType.E_PLATFORM_TYPE.E_NONE;
		WaitProgress.Instance.Hide();
	}

	// [RMI: BestGameServer(Rmi.NoProfilingTag) from:S]
	private bool BestGameServer( HostID remote, RmiContext rmiContext, ShareType.S_NETWORK_ADDRESS stAddress )
	{
		// The leave handler is cleared before disconnecting, so closing the entry connection on
		// purpose does not go to NetworkActor.OnClose; the join handler is switched so the next
		// connection result goes to OnOpenGameServer.
		NetClient client = NetworkClient.Instance.GetClient();
		client.LeaveServerHandler = null;
		client.JoinServerCompleteHandler = new NetClient.JoinServerCompleteDelegate( OnOpenGameServer );

		NetworkClient.Instance.DisconnectServer();

		StartCoroutine( NetworkClient.Instance.Connect( stAddress.strIP, stAddress.sPort ) );
		return true;
	}


	/// <summary>
	/// The game server lookup failed: the entry connection is closed without the leave handler and
	/// the server's result code is shown.
	/// </summary>
	private bool BestGameServerFail( HostID remote, RmiContext rmiContext, int nResult )
	{
		WaitProgress.Instance.Hide();

		// Clinet 기존 서버에 끊어주고
		NetClient client = NetworkClient.Instance.GetClient();
		client.LeaveServerHandler = null;

		// 접속 종료
		NetworkClient.Instance.DisconnectServer();
		string msg = string.Format( LanguageManager.Instance.Get( ETextCode.CF1_LOGIN_FAILED_GAME_SERVER ), nResult );
		Messagebox.Instance.Show( msg, null );
		return true;
	}


	/// <summary>
	/// 게임서버 접속 성공
	/// </summary>
	private void OnOpenGameServer( ErrorInfo info, ByteArray replyFromServer )
	{
		// Once connected to the game server, the login packet carries the platform ID, the
		// platform type, the market and OS type, the device model, the OS string and m_AuthCode.
		switch( info.errorType ) 
		{
			case ErrorType.ErrorType_Ok:
			{
				string strDevice = SystemInfo.deviceModel;
				string strOS = SystemInfo.operatingSystem;

				NetClient client = NetworkClient.Instance.GetClient();
				// Re-armed here because BestGameServer cleared it before switching servers.
				client.LeaveServerHandler = new NetClient.LeaveServerDelegate( NetworkActor.OnClose );
				NetworkClient.Instance.GetProxy().Login(
					HostID.HostID_Server,
					RmiContext.SecureReliableSend,
					new ShareType.S_LOGIN()
					{
						strID = GameDocument.Instance.GetPlatformID(),
						ePlatformType = m_PlatformType,
						eMarketType = GlobalValue.Instance.GetMarketType(),
						eDeviceType = GlobalValue.Instance.GetOsType(),
						strDevice = strDevice,
						strOS = strOS,
						strAuthData = m_AuthCode
					}
				);
			}
			break;

			default:
			{
				WaitProgress.Instance.Hide();
				// Same failure handling as the entry server: the application quits once the
				// message is closed.
				if( ErrorType.ErrorType_ProtocolVersionMismatch == info.errorType )
				{
					Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_INVALID_SERVER_VERSION ), CallbackDisconnect );
				}
				else
				{
					string msg = string.Format( LanguageManager.Instance.Get( ETextCode.CF1_LOGIN_FAILED_GAME_SERVER ), info.errorType );
					Messagebox.Instance.Show( msg, CallbackDisconnect );
				}
			}
			break;
		}

	}

	// [RMI: Login(Rmi.NoProfilingTag) from:S]
	private bool Login( HostID remote, RmiContext rmiContext, int nResult )
	{
		// This message arrives only with a login result, and every result closes the connection;
		// an already-logged-in account quits the application, and other codes just show the
		// number.
		WaitProgress.Instance.Hide();

		NetClient client = NetworkClient.Instance.GetClient();
		client.LeaveServerHandler = null;
		NetworkClient.Instance.DisconnectServer();

		switch( (ShareType.E_S2C_RESULT_TYPE)nResult )
		{
			case ShareType.E_S2C_RESULT_TYPE.E_LOGIN_ALREADY:
				Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_ALREADY ), CallbackDisconnect );
				break;

			default:
			{
				string msg = string.Format( LanguageManager.Instance.Get( ETextCode.CF1_LOGIN_FAILED ), nResult.ToString() );
				Messagebox.Instance.Show( msg, null );
			}
				break;
		}

		return true;
	}

	/// <summary>
	/// Used as the confirm action of fatal login messages.
	/// </summary>
	private void CallbackDisconnect()
	{
		Application.Quit();
	}


	// [RMI: IssueUniqueID(Rmi.NoProfilingTag) from:S]
	private bool IssueUniqueID( HostID remote, RmiContext rmiContext, string strUniqueID )
	{	
		// Saves the issued ID and the current platform type, so the next launch logs in again
		// automatically through RefreshUI with the same account.
		PlayerPrefs.SetString( PlayerPrefsProp.PlatformID, strUniqueID );
		PlayerPrefs.SetInt( PlayerPrefsProp.PlatformType, (int)m_PlatformType );
		return true;
	}

	
	// [RMI: NeedNickName(Rmi.NoProfilingTag) from:S]
	private bool NeedNickName( HostID remote, RmiContext rmiContext )
	{
		// Marks the account as no longer first-login and resets the saved in-game UI layout before
		// the nickname popup is shown.
		WaitProgress.Instance.Hide();

		PlayerPrefs.SetInt( PlayerPrefsProp.FirstLogin, 0 );
		PlayerPrefs.SetInt( InGameUI.InitUIPosition, 0 );

		UIManager.Instance.GetMenuLoginCenter().SetLoginBtn( false );
		UIManager.Instance.GetMenuLoginCenter().SetPopupNickName( true );
		return true;
	}

	// [RMI: CreateNickName_Response(Rmi.NoProfilingTag) from:S]
	private bool CreateNickName( HostID remote, RmiContext rmiContext, int nResult )
	{
		// The popup is reopened for every result received here, so the user can enter another name
		// after each error message.
		WaitProgress.Instance.Hide();
		UIManager.Instance.GetMenuLoginCenter().SetPopupNickName( true );
		switch( (ShareType.E_S2C_RESULT_TYPE)nResult )
		{
			case ShareType.E_S2C_RESULT_TYPE.E_CREATE_NICKNAME_LENGTH:
				Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_NICKNAME_LENGTH ), null );
				break;

			case ShareType.E_S2C_RESULT_TYPE.E_CREATE_NICKNAME_NOTPERMIT:
				Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_NICKNAME_NOTPERMIT ), null );
				break;

			case ShareType.E_S2C_RESULT_TYPE.E_CREATE_NICKNAME_REFUSED:
				Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_NICKNAME_HAS_PROHIBITED ), null );
				break;

			case ShareType.E_S2C_RESULT_TYPE.E_CREATE_NICKNAME_ALREADY:
				Messagebox.Instance.Show( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_NICKNAME_ALREADY ), null );
				break;

			default:
			{
				// Unknown results show the enum name of the code.
				string msg = string.Format( LanguageManager.Instance.Get( ETextCode.CN_LOGIN_NICKNAME_FAILED ), ( (ShareType.E_S2C_RESULT_TYPE)nResult ).ToString() );
				Messagebox.Instance.Show( msg, null );
			}
				break;
		}
		return true;
	}

	// [RMI: NeedRestoreItem(Rmi.NoProfilingTag) from:S]
	private bool NeedRestoreItem( HostID remote, RmiContext rmiContext )
	{
		// Asks the billing plugin for purchases still to be consumed; when this call returns
		// SUCCESS, RestoreItemComplete is sent right away.
		if( EPLUGIN_RESULT.SUCCESS == BillingPlugin.Instance.OnPurchasedConsumes() )
		{
			CallbackPurchasedListEnd();
		}

		Logger.on( "[ScenLogin2] NeedRestoreItem" );
		return true;
	}

	// [RMI: UserBase() from:S]
	private bool UserBase( HostID remote, RmiContext rmiContext, int nUserNo, string strNick )
	{
		// Player data is dropped if no PlayerDB exists yet.
		PlayerDB playerDB = GameDocument.Instance.GetPlayerDB();
		if( null != playerDB )
			playerDB.SetPlayer( nUserNo, strNick );

		return true;
	}
	/// <summary>
	/// Stores the host ID the server gave this client, cast to int.
	/// </summary>
	private bool UserHostID( HostID remote, RmiContext rmiContext, HostID nHostID )
	{
		GameDocument.Instance.SetHostID( (int)nHostID );

		return true;
	}

	// [RMI: ServerInfo() from:S]
	private bool ServerInfo( HostID remote, RmiContext rmiContext, ShareType.S_GAME_SERVER_BASE stBase )
	{
		// Keeps the game server's basic info in GameDocument.
		GameDocument.Instance.SetServerInfo( stBase );
		return true;
	}

	// [RMI: EnterMain(Rmi.NoProfilingTag) from:S]
	private bool EnterMain( HostID remote, RmiContext rmiContext, int nResult )
	{
		// Login is complete: the first-login flag is cleared and the network client is paused
		// before the lobby scene is loaded.
		PlayerPrefs.SetInt( PlayerPrefsProp.FirstLogin, 0 );
		NetworkClient.Instance.Pause();

		// 로비 이동
		UtilFunc.LoadScene( "SceneLobby" );

		return true;
	}


	
	// [RMI: Equipment(Rmi.NoProfilingTag) from:S]
	private bool Equipment( HostID remote, RmiContext rmiContext, FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList )
	{
		// Equipped items are handed to ItemManager as received.
		ItemManager.Instance.EquipItem( EquipmentList );

		return true;
	}

	// [RMI: ShopTable(Rmi.AliasingTag) from:S]
	private bool ShopTable( HostID remote, RmiContext rmiContext, FastArray<ShareType.S_SHOP_TABLE_INFO> TableList )
	{
		// These entries are the ones SetAndroidShopDB waits for before writing store prices.
		ItemManager.Instance.AddShopItemDB( TableList );

		return true;
	}

	// [RMI: AddBlock() from:S]
	private bool AddBlock(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BLOCK_INFO> BlockList)
	{
		// Adds each blocked user and redraws the block list only if that panel is currently open.
		int nCount = BlockList.Count;
		for (int i = 0; i < nCount; ++i)
		{
			BlockUserManager.Instance.Add(BlockList[i].nUserNo, BlockList[i].strNickName);
		}

		if (null != UIManager.Instance.GetBlockUserListPanel())
		{
			UIManager.Instance.GetBlockUserListPanel().RefreshUI();
		}
		return true;
	}



	// [RMI: RemoveBlock() from:S]
	private bool RemoveBlock(HostID remote, RmiContext rmiContext, FastArray<int> BlockList)
	{
		// Removes each blocked user by number, then redraws the panel if it is open.
		int nCount = BlockList.Count;
		for (int i = 0; i < nCount; ++i)
		{
			BlockUserManager.Instance.Del(BlockList[i]);
		}

		if (null != UIManager.Instance.GetBlockUserListPanel())
		{
			UIManager.Instance.GetBlockUserListPanel().RefreshUI();
		}
		return true;
	}
	

	// [RMI: AddMail() from:S]
	private bool AddMail(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MAIL_INFO> MailList)
	{
		// A null list is ignored; otherwise the mail is stored, a new-mail alarm event is raised
		// and an open mailbox is redrawn.
		if (null != MailList)
		{
			MailBoxManager.Instance.Add( MailList );

			EventController.Instance.SendEventMessage( EEventType.ALARM_NEW_MAIL, true );
			if( null != UIManager.Instance.GetMailBoxCenter() )
			{
				UIManager.Instance.GetMailBoxCenter().RefreshPanelList();
			}
		}

		return true;
	}

	// [RMI: RemoveMail() from:S]
	private bool RemoveMail(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MAIL_BASE_INFO> MailList)
	{
		// Deletes each listed mail; the open mailbox is redrawn even when the list is null.
		if ( null != MailList ) 
		{
			int nCount = MailList.Count;
			for (int i = 0; i < nCount; ++i)
			{
				MailBoxManager.Instance.Del(MailList[i]);
			}
		}

		if( null != UIManager.Instance.GetMailBoxCenter() )
		{
			UIManager.Instance.GetMailBoxCenter().RefreshPanelList();
		}
		return true;
	}

	// [RMI: AttendRewardTable(Rmi.NoProfilingTag) from:S]
	private bool AttendRewardTable(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ATTEND_REWARD_TABLE> TableList)
	{
		// Adds each reward row to DailyAttendManager in the order received.
		int nCount = TableList.Count;
		for (int i = 0; i < nCount; ++i)
		{
			DailyAttendManager.Instance.AddReward(TableList[i]);
		}
		return true;
	}
	// [RMI: AttendEvent() from:S]
	private bool AttendEvent(HostID remote, RmiContext rmiContext, ShareType.S_ATTEND_EVENT_INFO stEvent)
	{
		// Passes the attendance event state to DailyAttendManager.
		DailyAttendManager.Instance.SetAttend(stEvent);
		return true;
	}

}

/*
 * Drives the settings popup: five tabs that show one panel at a time, account-link buttons that
 * reflect the platform type stored in PlayerPrefs, and the version, region and credit labels. Tab
 * and link buttons all arrive through OnClick, matched by GameObject name. A link starts when a
 * button click sets m_PlatformType, then runs a chain of Google Play Games or Facebook sign-in
 * callbacks. That chain stores the new platform type, keeps the old one in m_PrevPlatformType, and
 * sends an AccountLink request carrying m_ID and m_AuthCode. The public Complete and Cancel
 * methods then persist or roll back that shared state, and both Complete methods end in
 * OnDisconnect, which reloads SceneLogo.
 */
using UnityEngine;
using System.Text;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class SystemSettingInfo : UIBase
{
	/// <summary>
	/// The ordinals index both m_Toggles and m_SystemObjs in RefreshTab, so this order must match
	/// the inspector order of both arrays: Account is element 0 and Credit is element 4.
	/// </summary>
	private enum SystemOptionTab
	{
		Account,
		Option,
		Coupon,
		Customer,
		Credit
	}

	/// <summary>
	/// These are parallel arrays: toggle i and panel i belong to the same tab. RefreshTab walks
	/// m_Toggles.Length and indexes m_SystemObjs with the same i, so the panels array must be at
	/// least as long as the toggles array.
	/// </summary>
	public UIToggle[] m_Toggles;
	public GameObject[] m_SystemObjs;

	public UIButton			m_GoogleBtn;
	public UILabel			m_GoogleLabel;
	public UIButton			m_FacebookBtn;
	public UILabel			m_FacebookLabel;
	public UIButton			m_GameCenterBtn;
	public UILabel			m_GameCenterLabel;

	[SerializeField]
	private UILabel			m_LabelCredit;

	private SystemOptionTab m_OptionTab = SystemOptionTab.Option;
	/// <summary>
	/// m_AuthCode and m_ID hold the token and identity from the latest sign-in; both are sent with
	/// AccountLink, and m_ID is what the Complete methods save as the platform ID.
	/// </summary>
	private string			m_AuthCode = string.Empty;

	private string			m_ID;
	/// <summary>
	/// This is the platform being linked. The button click sets it before sign-in starts, and
	/// RefreshBtn, FBLogoutCallBack and CancelAccountLinkNotice reload it from PlayerPrefs.
	/// </summary>
	private ShareType.E_PLATFORM_TYPE		m_PlatformType;
	/// <summary>
	/// Holds the platform type stored before a pending link overwrote it; null means there is
	/// nothing to roll back.
	/// </summary>
	private int?			m_PrevPlatformType = null;

    [SerializeField]
    private UILabel m_LabelVersion;
	[SerializeField]
	private UILabel			m_LabelRegion;

	/// <summary>
	/// Each channel is a 0–255 byte divided by 255 to fit Color's 0–1 range; alpha defaults to 1.
	/// </summary>
	private Color			m_GoogleColor = new Color( 81.0f/255.0f, 124.0f/255.0f, 249.0f/255.0f );
	private Color			m_FacebookColor = new Color( 59.0f/255.0f, 89.0f/255.0f, 153.0f/255.0f );
	private Color			m_DisableColor = new Color( 0.5f, 0.5f, 0.5f, 1.0f );

	private void Awake()
	{
		InitEventDelegate( this, "OnClick" );
	}

	/// <summary>
	/// On the first activation Unity calls OnEnable before Start, so Start repeats the tab and
	/// button refresh in case OnEnable returned early. It also fills the version label from a fixed
	/// string, which any call to OnBundleVersion overwrites.
	/// </summary>
	private void Start()
	{
		m_OptionTab = SystemOptionTab.Option;
		RefreshTab();
		
		RefreshBtn();

        OnBundleVersion("1.0.0");
    }

	private void OnDestroy()
	{
		Util.DestroyArray<UIToggle>( ref m_Toggles );
		Util.DestroyArray<GameObject>( ref m_SystemObjs );

		m_GoogleBtn = null;
		m_GoogleLabel = null;

		m_FacebookBtn = null;
		m_FacebookLabel = null;

		m_GameCenterBtn = null;
		m_GameCenterLabel = null;

		m_LabelCredit = null;

        m_LabelVersion = null;
		m_LabelRegion = null;
	}
	
	private void OnEnable()
	{
		// Skips all setup while the scene or its UI is not loaded; on the first activation Start
		// still performs the tab and button refresh.
		if ( null == GameDocument.Instance.GetScene() ||
			false == GameDocument.Instance.GetScene().isLoadedUI )
			return;

		// Reopening the popup always returns to the Option tab.
		m_OptionTab = SystemOptionTab.Option;
		RefreshTab();
		
		RefreshBtn();
        
        // The callbacks are assigned before GetBundleVersion so its reply has a target; they
        // replace whatever delegates were set on the shared plugin callback object.
        UtilPlugin.Instance.callbackEvent.delegateBundleVersion = OnBundleVersion;
        UtilPlugin.Instance.callbackEvent.delegateBundleVersionCode = OnBundleVersionCode;

        UtilPlugin.Instance.GetBundleVersion();

		SetLabelCredit();

        // An empty stored region leaves the label's existing text in place instead of blanking it.
        string region = PlayerPrefs.GetString( PlayerPrefsProp.Region, string.Empty );
        if ( null != m_LabelRegion && !string.IsNullOrEmpty( region ) )
        {
            m_LabelRegion.text = region;
        }
    }

    private void OnBundleVersion( string InVersion )
    {
        // GameDocument.Version is updated only when the version label exists; the value is
        // formatted into the localized CF1_VERSION text.
        if (null != m_LabelVersion)
        {
			GameDocument.Instance.Version = InVersion;
			m_LabelVersion.text = string.Format( LanguageManager.Instance.Get( ETextCode.CF1_VERSION ), InVersion );
        }
    }

    private void OnBundleVersionCode( string InVersionCode )
    {
        GameDocument.Instance.VersionCode = InVersionCode;
    }

	private void SetLabelCredit()
	{
		if ( null != m_LabelCredit )
		{
			// The asset is chosen by language: a language string X loads Scripts/Credit_X from
			// Resources. A missing asset leaves the label unchanged.
			string resourcePath = "Scripts/Credit_" + LanguageManager.Instance.GetLanguageTypeString();

			TextAsset ret = Resources.Load<TextAsset>( resourcePath );
			if ( null != ret )
			{
				// Base64 디코딩
				string EncodedString = System.Convert.ToBase64String( ret.bytes );
				// Converting to Base64 and back yields the asset's original bytes, which are then
				// read as UTF-8 text.
				byte[] arr = System.Convert.FromBase64String( EncodedString );
				EncodedString = Encoding.UTF8.GetString( arr );
				
				// 크레딧 텍스트 세팅
				m_LabelCredit.text = EncodedString;

				// The collider height is set to the label's printed height so the touch area spans
				// the whole text, while width and depth stay as set. For example, a collider of
				// (600, 100, 1) with text printed 1450 high becomes (600, 1450, 1).
				BoxCollider collider = m_LabelCredit.gameObject.GetComponent<BoxCollider>();
				if ( null != collider )
				{
					Vector3 boxSize = collider.size;
					boxSize.y = m_LabelCredit.printedSize.y;
					collider.size = boxSize;
				}
			}
		}
	}

	/// <summary>
	/// Relabels by rerunning RefreshBtn, which re-reads the connected and disconnected texts from
	/// LanguageManager.
	/// </summary>
	public override void RefreshLabel()
	{
		RefreshBtn();
	}

	private void RefreshTab()
	{
		// Every tab is first cleared and its onChange delegates run; then only the selected tab's
		// toggle and panel are switched on.
		for ( int i = 0; i < m_Toggles.Length; ++i )
		{
			m_Toggles[i].Set(false, true);
			m_SystemObjs[i].SetActive(false);

			if ( EventDelegate.IsValid( m_Toggles[i].onChange ) )
				EventDelegate.Execute( m_Toggles[i].onChange );
		}

		m_Toggles[(int)m_OptionTab].Set( true, true );
		m_SystemObjs[(int)m_OptionTab].SetActive(true); 
	}

	private void RefreshBtn()
	{
		// A missing key yields -1, which matches no case and falls to default, showing every
		// button as disconnected.
		m_PlatformType = (ShareType.E_PLATFORM_TYPE)PlayerPrefs.GetInt( PlayerPrefsProp.PlatformType, -1 );
		
		// Google stays visible and GameCenter stays hidden whatever the platform; the cases below
		// only recolour and relabel.
		m_GoogleBtn.gameObject.SetActive(true);
		m_GameCenterBtn.gameObject.SetActive(false);
		
		// The connected platform's button keeps its colour in every state and is disabled, so it
		// cannot be pressed again. The other buttons handled by a case turn grey and stay
		// clickable.
		switch(m_PlatformType)
		{
			case ShareType.E_PLATFORM_TYPE.E_FACE_BOOK:
				m_GoogleBtn.defaultColor = m_DisableColor;
				m_GoogleBtn.hover = m_DisableColor;
				m_GoogleBtn.disabledColor = m_DisableColor;
				m_GoogleBtn.enabled = true;
				m_GoogleLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "Google" );

				m_GameCenterBtn.defaultColor = m_DisableColor;
				m_GameCenterBtn.hover = m_DisableColor;
				m_GameCenterBtn.disabledColor = m_DisableColor;
				m_GameCenterBtn.enabled = true;
				m_GameCenterLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "GameCenter" );

				m_FacebookBtn.defaultColor = m_FacebookColor;
				m_FacebookBtn.hover = m_FacebookColor;
				m_FacebookBtn.disabledColor = m_FacebookColor;
				m_FacebookBtn.enabled = false;
				m_FacebookLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_CONNECTED), "Facebook" );

			break;
		
			case ShareType.E_PLATFORM_TYPE.E_GOOGLE:
                m_GoogleBtn.defaultColor = m_GoogleColor;
                m_GoogleBtn.hover = m_GoogleColor;
                m_GoogleBtn.disabledColor = m_GoogleColor;
				m_GoogleBtn.enabled = false;
				m_GoogleLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_CONNECTED), "Google" );

				m_FacebookBtn.defaultColor = m_DisableColor;
				m_FacebookBtn.hover = m_DisableColor;
				m_FacebookBtn.disabledColor = m_DisableColor;
				m_FacebookBtn.enabled = true;
				m_FacebookLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "Facebook" );

			break;
		
			case ShareType.E_PLATFORM_TYPE.E_GAME_CENTER:
				m_GameCenterBtn.defaultColor = m_GoogleColor;
				m_GameCenterBtn.hover = m_GoogleColor;
				m_GameCenterBtn.disabledColor = m_GoogleColor;
				
				m_GameCenterBtn.enabled = false;
				m_GameCenterLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_CONNECTED), "GameCenter" );


				m_FacebookBtn.defaultColor = m_DisableColor;
				m_FacebookBtn.hover = m_DisableColor;
				m_FacebookBtn.disabledColor = m_DisableColor;
				m_FacebookBtn.enabled = true;
				m_FacebookLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "Facebook" );

			break;

			default:
				m_GoogleBtn.defaultColor = m_DisableColor;
				m_GoogleBtn.hover = m_DisableColor;
				m_GoogleBtn.disabledColor = m_DisableColor;
				m_GoogleBtn.enabled = true;
				m_GoogleLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "Google" );

				m_GameCenterBtn.defaultColor = m_DisableColor;
				m_GameCenterBtn.hover = m_DisableColor;
				m_GameCenterBtn.disabledColor = m_DisableColor;
				m_GameCenterBtn.enabled = true;
				m_GameCenterLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "GameCenter" );

				m_FacebookBtn.defaultColor = m_DisableColor;
				m_FacebookBtn.hover = m_DisableColor;
				m_FacebookBtn.disabledColor = m_DisableColor;
				m_FacebookBtn.enabled = true;
				m_FacebookLabel.text = string.Format( LanguageManager.Instance.Get(ETextCode.CN_OPTION_DISCONNECTED), "Facebook" );
			break;
		}
	}

	private void OnClick()
	{
		// UIButton.current is the button raising the event; without it there is nothing to
		// dispatch on.
		if ( null == UIButton.current )
		{
			Logger.info( "UIButton.current.null <- " + name );
			return;
		}

		Logger.info( "[SystemSettingInfo] OnClick." + UIButton.current.name );

		// Dispatch is by GameObject name, so renaming a button in the scene silently stops its
		// case from matching.
		switch( UIButton.current.name )
		{
			case "AccountMangeTab":
				m_OptionTab = SystemOptionTab.Account;
				RefreshTab();
				break;

			case "OptionTab":
				m_OptionTab = SystemOptionTab.Option;
				RefreshTab();
				break;
			case "CouponTab":
				m_OptionTab = SystemOptionTab.Coupon;
				RefreshTab();
				break;
			case "ServiceTab":
				m_OptionTab = SystemOptionTab.Customer;
				RefreshTab();
				break;
			case "CreditTab":
				m_OptionTab = SystemOptionTab.Credit;
				RefreshTab();
				// The credit text is reloaded each time this tab opens, so it follows the current
				// language.
				SetLabelCredit();
				break;

			case "GoogleBtn":
			{
				// m_PlatformType is set before sign-in because the later callbacks write it to
				// PlayerPrefs and send it with AccountLink.
				m_PlatformType = ShareType.E_PLATFORM_TYPE.E_GOOGLE;
				Messagebox.Instance.Show( LanguageManager.Instance.Get(ETextCode.CM_OPTION_GOOGLE_LOGIN), CallbackGooglePlayLogin );
			}
			break;

			case "FacebookBtn":
				m_PlatformType = ShareType.E_PLATFORM_TYPE.E_FACE_BOOK;
				Messagebox.Instance.Show( LanguageManager.Instance.Get(ETextCode.CM_OPTION_FACEBOOK_LOGIN), FacebookMgr.Instance.Initialize, gameObject );
			break;

			case "GamecenterBtn":
				
			break;

			case "GuestBtn":
				m_PlatformType = ShareType.E_PLATFORM_TYPE.E_GUEST;
				// Confirming wipes local settings in OnGuestLogin; cancelling only hides the wait
				// indicator.
				Messagebox.Instance.Show( LanguageManager.Instance.Get(ETextCode.CM_OPTION_GUEST_LOGIN_WARNING), OnGuestLogin, CancelGuestLogin );
			break;
			
			case "KoreaBtn":
				LanguageManager.Instance.SetLanguageType(LanguageType.ko);
				break;
			case "EnglishBtn":
				LanguageManager.Instance.SetLanguageType(LanguageType.en);
				break;

			case "ServerChoice":
			{
				// Disconnects, forgets the saved region and reloads SceneLogo; OnEnable then
				// leaves the region label's text unchanged until a region is stored again.
				NetworkClient.Instance.DisconnectServer();
                PlayerPrefs.SetString(PlayerPrefsProp.Region, string.Empty);
                UtilFunc.LoadScene("SceneLogo");
			}
			break;

			case "BtnGoService":
				Application.OpenURL( "http://community.example/game" );
				break;

		}
	}

	/// <summary>
	/// Showing the indicator passes OnDisconnect with 120f, so anything WaitProgress triggers
	/// through that callback drops the connection and reloads SceneLogo.
	/// </summary>
	private void SetWaitUI( bool bShow )
	{
		if ( bShow )
		{
			WaitProgress.Instance.Show( 120f, OnDisconnect );
		}
		else
		{
			WaitProgress.Instance.Hide();
		}
	}

	/// <summary>
	/// Clears the client's LeaveServerHandler before disconnecting, so no handler is set on that
	/// property during this disconnect, then loads SceneLogo directly. Guest login and both
	/// Complete methods end here.
	/// </summary>
	public void OnDisconnect()
	{
		var client = NetworkClient.Instance.GetClient();
		client.LeaveServerHandler = null;
		NetworkClient.Instance.DisconnectServer();

		UnityEngine.SceneManagement.SceneManager.LoadScene( "SceneLogo" );
	}

	#region GOOGLE
	/// <summary>
	/// This is the entry point of the Google chain and also the retry target of
	/// CallbackGoogleLoginError. The wait indicator stays up until a later step hides it.
	/// </summary>
	private void CallbackGooglePlayLogin()
	{
		SetWaitUI(true);

		InitGooglePlay();
	}

	void InitGooglePlay()
	{
		// A default configuration is built, installed and activated, so Social.localUser goes
		// through Google Play Games before Authenticate is called.
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
			.Build();

		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		GooglePlayGames.PlayGamesPlatform.Activate();

		// 모든 플랫폼에서 Local user 를 받고 싶을 때
		Social.localUser.Authenticate( CallbackGooglePlayAuthenticated );
		Logger.info( "[InitGooglePlay] Authenticate" );
	}

    /// <summary>
    /// There are three outcomes. Success with an authenticated user requests a server auth code.
    /// Success without one signs out and reports error 1000. Failure retries Authenticate once
    /// through CallbackGoogleAuthenticate, keeping the wait indicator shown.
    /// </summary>
    void CallbackGooglePlayAuthenticated(bool success, string errorText)
    {
        Logger.info( "[GooglePlay] CallbackGooglePlayAuthenticated" + errorText );
		
        if (success)
        {
			if ( Social.localUser.authenticated )
			{
				GooglePlayGames.PlayGamesPlatform.Instance.GetAnotherServerAuthCode( true, CallbackServerAuthCode );
			}
			else
			{
				Logger.info( "[GooglePlay] CallbackGooglePlayAuthenticated Fail" );
				SetWaitUI(false);

				GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                GameDocument.Instance.SetPlatformID(string.Empty);

				string errMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 1000 );
				Messagebox.Instance.Show( errMsg );
			}
        }
        else
        {
            Logger.info( "[GooglePlay] Error OnGooglePlayLogin." );

			SetWaitUI(true);
			Social.localUser.Authenticate( CallbackGoogleAuthenticate );
        }
    }

	/// <summary>
	/// This is the second attempt. On success the code is read directly and fed into the same path
	/// as the asynchronous request. On failure the error box hands a retry choice to
	/// CallbackGoogleLoginError.
	/// </summary>
	void CallbackGoogleAuthenticate(bool success, string errorText)
	{
		if ( success )
		{	
			Logger.info( "[GooglePlay] CallbackGoogleAuthenticate success " );
			string authCode = GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode();

			CallbackServerAuthCode( authCode );
		}
		else
		{
			Logger.info( "[GooglePlay] CallbackGoogleAuthenticate Fail " + errorText );
			SetWaitUI(false);

			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            GameDocument.Instance.SetPlatformID(string.Empty);

			string errMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 1001 );
			Messagebox.Instance.Show( errMsg, CallbackGoogleLoginError, false );
		}
	}

	void CallbackGoogleLoginError( object retry )
	{
		// The message box hands back a boxed bool: true restarts the whole Google chain, and false
		// redraws the buttons from PlayerPrefs, which this chain has not yet changed.
		bool bRetry = (bool)retry;
		if ( bRetry )
		{
			CallbackGooglePlayLogin();
		}
		else
		{
			RefreshBtn();
		}
	}

	/// <summary>
	/// An empty code from the request falls back to GetServerAuthCode; only if both are empty is
	/// the user signed out and the platform ID cleared.
	/// </summary>
	void CallbackServerAuthCode( string authCode )
	{
		if ( string.IsNullOrEmpty( authCode ) )
		{
			authCode = GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode();
			if ( string.IsNullOrEmpty( authCode ) )
			{
				Logger.info( "[GooglePlay] CallbackServerAuthCode Fail " );

				GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                GameDocument.Instance.SetPlatformID(string.Empty);
			}
			else
			{
				Logger.info( "[GooglePlay] CallbackServerAuthCode success2" );
				CallbackGoogleLoginResult( GooglePlayGames.PlayGamesPlatform.Instance.GetUserId(), authCode );
			}
		}
		else
		{
			Logger.info( "[GooglePlay] CallbackServerAuthCode success " );
			CallbackGoogleLoginResult( GooglePlayGames.PlayGamesPlatform.Instance.GetUserId(), authCode );
		}

	}

	/// <summary>
	/// Hides the wait indicator first, so both outcomes leave it closed. An empty id or code clears
	/// m_ID and m_AuthCode, signs out and reports error 1002.
	/// </summary>
	void CallbackGoogleLoginResult( string id, string authCode )
	{
		Logger.info( "GoogleLoginResult: " + id );
		SetWaitUI(false);

		if ( string.IsNullOrEmpty( authCode ) ||
			 string.IsNullOrEmpty( id ) )
		{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            GameDocument.Instance.SetPlatformID(string.Empty);

			m_ID = string.Empty;
			m_AuthCode = string.Empty;

			string errMsg = string.Format( LanguageManager.Instance.Get( ETextCode.CM_OPTION_ACCOUNTLINK_ERROR ), 1002 );
			Messagebox.Instance.Show( errMsg );
		}
		else
		{
			// The stored platform is read before it is overwritten; a stored Facebook session is
			// logged out because Google is being linked in its place.
			int platformType = PlayerPrefs.GetInt( PlayerPrefsProp.PlatformType, -1 );
			if ((int)ShareType.E_PLATFORM_TYPE.E_FACE_BOOK == platformType)
			{
				FacebookMgr.Instance.OnLogout();
			}

			m_ID = id;
			m_AuthCode = authCode;

            // The platform is saved before the server confirms the link; CancelAccountLinkNotice
            // then restores the previously saved value and reloads m_PlatformType from it.
            m_PrevPlatformType = platformType;
            PlayerPrefs.SetInt( PlayerPrefsProp.PlatformType, (int)m_PlatformType );

			// Sent with SecureReliableSend to the server host; the platform ID itself is not saved
			// until a Complete method runs.
			NetworkClient.Instance.GetProxy().AccountLink( HostID.HostID_Server, RmiContext.SecureReliableSend, m_PlatformType, m_ID, m_AuthCode );
		}
	}
	#endregion GOOGLE

	#region FACEBOOK
	private void FBInitCallback()
	{
		Logger.info( "[FBInitCallback]" );

		FacebookMgr.Instance.OnLogIn();
	}

	/// <summary>
	/// Mirrors CallbackGoogleLoginResult. A non-empty Facebook ID signs out a stored Google
	/// session, uses the access token as m_AuthCode, saves the old platform in m_PrevPlatformType
	/// and sends AccountLink. An empty ID logs out, hides the wait indicator and reports error
	/// 1003.
	/// </summary>
	private void FBLoginCallback()
    {
		Logger.info( "[FBLoginCallback]" );
        m_ID = FacebookMgr.Instance.GetID();

        if (false == string.IsNullOrEmpty(m_ID))
        {
            int platformType = PlayerPrefs.GetInt( PlayerPrefsProp.PlatformType, -1 );
            if ((int)ShareType.E_PLATFORM_TYPE.E_GOOGLE == platformType)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            }

			Logger.info( "[FBLoginCallback] Success" );

            m_AuthCode = FacebookMgr.Instance.GetAccessToken();

            m_PrevPlatformType = platformType;
            PlayerPrefs.SetInt( PlayerPrefsProp.PlatformType, (int)m_PlatformType );

            NetworkClient.Instance.GetProxy().AccountLink( HostID.HostID_Server, RmiContext.SecureReliableSend, m_PlatformType, m_ID, m_AuthCode );
        }
        else
        {
			Logger.info( "[FBLoginCallback] fail 2" );

            FacebookMgr.Instance.OnLogout();

            WaitProgress.Instance.Hide();

			string errMsg = string.Format( LanguageManager.Instance.Get(ETextCode.CM_OPTION_ACCOUNTLINK_ERROR), 1003 );
			Messagebox.Instance.Show( errMsg );
        }
    }

	/// <summary>
	/// Reloads m_PlatformType and m_ID from stored state, dropping the value the Facebook button
	/// set.
	/// </summary>
	private void FBLogoutCallBack()
	{
		Logger.info( "[FBLogoutCallBack]" );
		
		m_PlatformType = (ShareType.E_PLATFORM_TYPE)PlayerPrefs.GetInt( PlayerPrefsProp.PlatformType, -1 );
        m_ID = GameDocument.Instance.GetPlatformID();
	}
	#endregion FACEBOOK

	#region GUEST

	/// <summary>
	/// The stored platform must be read before DeleteAll, which erases it along with every other
	/// saved key, region and platform ID included. Only FirstLogin and the guest platform type are
	/// written back.
	/// </summary>
	private void OnGuestLogin()
	{
		int platformType = PlayerPrefs.GetInt( PlayerPrefsProp.PlatformType, -1 );
		if ( (int)ShareType.E_PLATFORM_TYPE.E_FACE_BOOK == platformType )
		{
			FacebookMgr.Instance.SetEventReceiver( gameObject );
			FacebookMgr.Instance.OnLogout();
		}
		if ( (int)ShareType.E_PLATFORM_TYPE.E_GOOGLE == platformType )
		{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();

		}

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(PlayerPrefsProp.FirstLogin, 0);
		PlayerPrefs.SetInt(PlayerPrefsProp.PlatformType, (int)m_PlatformType);

        OnDisconnect();
	}

	private void CancelGuestLogin()
	{
		WaitProgress.Instance.Hide();
	}
	#endregion GUEST

	/// <summary>
	/// Same as CompleteAccountLink except that it also resets FirstLogin to 0. Both persist
	/// m_PlatformType and m_ID in PlayerPrefs and GameDocument before disconnecting.
	/// </summary>
	public void CompleteAccountLinkNotice()
	{
        PlayerPrefs.SetInt(PlayerPrefsProp.FirstLogin, 0);
		PlayerPrefs.SetInt( PlayerPrefsProp.PlatformType, (int)m_PlatformType );
		GameDocument.Instance.SetPlatformID(m_ID);
 		PlayerPrefs.SetString( PlayerPrefsProp.PlatformID, m_ID );

	    OnDisconnect();
	}

	public void CancelAccountLinkNotice()
	{
		// If m_PrevPlatformType is null, nothing is written and only m_PlatformType and m_ID are
		// reloaded.
		if ( m_PrevPlatformType.HasValue )
		{
			PlayerPrefs.SetInt( PlayerPrefsProp.PlatformType, m_PrevPlatformType.Value );
			m_PrevPlatformType = null;
		}
		m_PlatformType = (ShareType.E_PLATFORM_TYPE)PlayerPrefs.GetInt( PlayerPrefsProp.PlatformType, -1 );
        m_ID = GameDocument.Instance.GetPlatformID();
	}

	public void CompleteAccountLink()
	{
		PlayerPrefs.SetInt( PlayerPrefsProp.PlatformType, (int)m_PlatformType );
 		GameDocument.Instance.SetPlatformID(m_ID);
 		PlayerPrefs.SetString( PlayerPrefsProp.PlatformID, m_ID );

		OnDisconnect();
	}

}

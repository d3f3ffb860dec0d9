/*
 * Drives the logo screen: it asks the native plugin for the bundle version and version code, posts
 * both to the UDW endpoint, and turns the reply into a region list, an update prompt or a
 * maintenance notice. The version-code callback sets m_IsReadyUDW, which CoLogo polls before it
 * starts CoRequestUDW. A successful reply with at least one region sets enableStart. Update then
 * counts down m_OpenTime and, once a saved region matches a known one, moves on through CoStart
 * and DoStart to the download or login scene. Newbies get the access-terms popup from Start
 * instead, and DoLogo starts the same flow when called.
 */
using System.Collections;
using UnityEngine;

#pragma warning disable 1591

/// <summary>
/// 로고 라벨.
/// Naming - Menu[RootName][Step1][Stepn..][Type][etc]
/// - MenuPath : Script Path Structure
///    ex) MenuLobbyLeftDown <-- LogoCenter,LobbyCenter,LobbyLeft,LobbyLeftDown
/// - RootName : Scene이랑 매치되는 경우는 독립적인 이름으로 적는다
/// - Type : button, message
/// </summary>
public class MenuLogoCenter : UIBase
{
    /// <summary>
    /// UDW 정보.
    /// </summary>
    private UDWData m_UDWData = null;
    
    /// <summary>
    /// 버젼요청이 완료됨?
    /// </summary>
    private bool m_IsReadyUDW = false;
    
    /// <summary>
    /// 한국 서버 리스폰스가 느려서 8초에 한번 자동으로 시작해주는것으로 변경.
    /// </summary>
    private float m_OpenTime = 8.0f;

    //===============================================================================
    private void Awake()
    {
        // Keeping m_UDWData null holds Update's countdown off until CoRequestUDW has parsed a
        // reply.
        m_UDWData = null;
    }

    private void Start()
    {
        // Both callbacks are set before GetBundleVersion is called so the plugin's replies reach
        // this component; OnDestroy clears them again.
        UtilPlugin.Instance.callbackEvent.delegateBundleVersion = OnBundleVersion;
	    UtilPlugin.Instance.callbackEvent.delegateBundleVersionCode = OnBundleVersionCode;
	    
	    UtilPlugin.Instance.GetBundleVersion();
        
        // For a newbie only the access-terms popup is registered and CoLogo is not started here;
        // DoLogo starts it later when called.
        if (ClassSingleton<AccessTermsManager>.Instance.IsNewbie())
		{
			if (UIManager.Instance.GetPopupAccessTerms())
			{
				UIManager.Instance.GetPopupAccessTerms().Regist(false, false);
			}
		}
		else
		{
			StartCoroutine(CoLogo());
		}

    }

	/// <summary>
	/// Starts the same version wait and UDW request that Start runs for players who are not
	/// newbies.
	/// </summary>
	public void DoLogo()
	{
		StartCoroutine(CoLogo());
	}

	private void OnDestroy()
	{
		// Unhooks the plugin callbacks so they no longer call into this destroyed component.
		UtilPlugin.Instance.callbackEvent.delegateBundleVersion = null;
		UtilPlugin.Instance.callbackEvent.delegateBundleVersionCode = null;
	}
	
	
	private void OnBundleVersion(string InVersion)
	{
	    // A null or empty version falls back to "1.0.0", so Update's Version check and the
	    // request's currentVersion field still have a value.
	    if (string.IsNullOrEmpty(InVersion))
	    {
		    InVersion = "1.0.0";
	    }
	    ClassSingleton<GameDocument>.Instance.Version = InVersion;
	    
	    WaitProgress.Instance.Hide();
	}

	private void OnBundleVersionCode(string InVersionCode)
	{
	    // An empty code becomes "1". m_IsReadyUDW is set here and not in OnBundleVersion, so
	    // CoLogo waits for the version code in particular.
	    if (string.IsNullOrEmpty(InVersionCode))
	    {
		    InVersionCode = "1";
	    }
	    ClassSingleton<GameDocument>.Instance.VersionCode = InVersionCode;
	    
	    m_IsReadyUDW = true;
    }

    private void OnEnable()
    {

    }

    private void Update()
    {
        // Nothing happens until a UDW reply has enabled start and the version is known.
        if (null == m_UDWData ||
            false == m_UDWData.enableStart ||
            string.IsNullOrEmpty(ClassSingleton<GameDocument>.Instance.Version))
        {
            return;
        }

        // The countdown runs only while m_OpenTime is positive. After CoStart has been started the
        // timer stays at or below zero, so the scene change fires once. Example: from 8.0 at 60
        // fps the block fires after about 480 frames.
        if (0.0f < m_OpenTime)
        {
            m_OpenTime -= Time.deltaTime;
            if (0.0f >= m_OpenTime)
            {
                // Without a saved region, or with one RegionManager does not know, the timer is
                // re-armed for another 8 seconds and the check repeats.
                string strRecentlyServer = PlayerPrefs.GetString(PlayerPrefsProp.Region, string.Empty);
                if (string.IsNullOrEmpty(strRecentlyServer))
                {
                    m_OpenTime = 8.0f;
                }
                else
                {
                    RegionData data = ClassSingleton<RegionManager>.Instance.GetData(strRecentlyServer);
                    if (null == data)
                    {
                        m_OpenTime = 8.0f;
                    }
                    else
                    {
                        StartCoroutine(CoStart());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls every frame until OnBundleVersionCode has run, then runs the UDW request to
    /// completion.
    /// </summary>
    private IEnumerator CoLogo()
    {
        while (!m_IsReadyUDW)
        {
            yield return null;
        }
        
        
        yield return StartCoroutine(CoRequestUDW());
    }
    
    // UDW 결과
    [System.Serializable]
    private class UDWRegionData
    {
        public string region_name;
        public string server_ip;
        public int server_port;
    }

    /// <summary>
    /// Public field names must match the reply's JSON keys for JsonUtility to fill them;
    /// enableStart is overwritten by CoRequestUDW after parsing.
    /// </summary>
    [System.Serializable]
    private class UDWData
    {
        public int result;
        public string market_url;
        public string maintenance_notice;
        public UDWRegionData[] region_info;
        public bool enableStart;

        public static UDWData CreateFromJson(string InJson)
        {
            return JsonUtility.FromJson<UDWData>(InJson);
        }
    }

    private IEnumerator CoRequestUDW()
    {
        // WWW 호출 시작하기
        m_UDWData = null;
        
        WWWForm form = new WWWForm();
        form.headers["method"] = "post";
        form.headers["enctype"] = "multipart/form-data";
        form.AddField("marketType", (int)GlobalValue.Instance.GetMarketType());
        form.AddField("currentVersion", ClassSingleton<GameDocument>.Instance.Version + "." + ClassSingleton<GameDocument>.Instance.VersionCode);

        Logger.on("[MenuLogoCenter] currentVersion:" +
            TintColorInConsoleInDebugLog.Tint(TintColorInConsoleInDebugLog.Tint(ClassSingleton<GameDocument>.Instance.Version).Cyan + "." + ClassSingleton<GameDocument>.Instance.VersionCode).Cyan);

        Logger.on(name, TintColorInConsoleInDebugLog.Tint("UDW:" + AssetBundleManager.GetUDWURL()).Green);

        WWW www = new WWW(AssetBundleManager.GetUDWURL(), form);
        // Waits frame by frame for the request to finish before reading its result.
        while ((null != www) && !www.isDone)
        {
            yield return null;
        }
        
        WaitProgress.Instance.Hide();
        
        if (null != www && string.IsNullOrEmpty(www.error))
        {
            // data transfer success
            string strUDWResult = www.text;
            m_UDWData = UDWData.CreateFromJson(strUDWResult);
            if (null != m_UDWData)
            {
                // Start is cleared first, so it is turned back on only by a result of 1 that
                // leaves RegionManager with at least one region.
                m_UDWData.enableStart = false;
                // Result 1 replaces the region list. A null region_info leaves start off without
                // any message, while an array that leaves RegionManager empty shows the no-region
                // message.
                if (1 == m_UDWData.result)
                {
                    ClassSingleton<RegionManager>.Instance.Reset();
                    if (null != m_UDWData.region_info)
                    {
                        int nCount = m_UDWData.region_info.Length;
                        for (int i = 0; i < nCount; ++i)
                        {
                            ClassSingleton<RegionManager>.Instance.Add(
                                m_UDWData.region_info[i].region_name,
                                m_UDWData.region_info[i].server_ip,
                                m_UDWData.region_info[i].server_port);
                        }

                        if (0 < ClassSingleton<RegionManager>.Instance.GetCount())
                        {
                            m_UDWData.enableStart = true;
                        }
                        else
                        {
                            // 지역 0개
                            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_UDW_NO_REGION), null);
                        }
                    }
                }
                else if (m_UDWData.result == 1000)
                {
                    // 업데이트가 필요할때
                    if (string.IsNullOrEmpty(m_UDWData.market_url))
                    {
                        // Result 1000 with no market URL shows a message only; with a URL, the
                        // update message gets CallbackOpenMarketURL as its callback.
                        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_UDW_NO_MARKET_URL), null);
                    }
                    else
                    {
                        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_INVALID_SERVER_VERSION), CallbackOpenMarketURL);
                    }
                }
                else if (m_UDWData.result == 1001)
                {
                    // 서버점검
					string strMaintenance = m_UDWData.maintenance_notice;
					// Result 1001 shows the maintenance notice after passing it through
					// Util.ArrangeString. Any other result code shows nothing and leaves start
					// disabled.
					strMaintenance = Util.ArrangeString(strMaintenance);
                    Messagebox.Instance.Show(strMaintenance, null);
                }
            }
        }
        else
        {
            // data transfer failed
            string strReason = string.Empty;
            if (null == www)
            {
                strReason = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_UDW_FAILED_REASON_WWW_NULL);
            }
            else
            {
                strReason = www.error;
            }
            string strMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_UDW_FAILED_WWW), strReason);
            Messagebox.Instance.Show(strMessage, null);
        }

        www.Dispose();
        www = null;

        // On success the region list panel is refreshed and the timer is re-armed to 8 seconds, so
        // the automatic start comes that long after the reply.
        if (null != m_UDWData)
        {
            if (m_UDWData.enableStart)
            {
                if (UIManager.Instance.GetRegionListPanel())
                {
                    UIManager.Instance.GetRegionListPanel().RefreshUI();
                }

                m_OpenTime = 8.0f;
            }
        }
    }

    // 연결할 마켓 URL
    private void CallbackOpenMarketURL()
    {
        // Reached only from the update message, which is shown only when market_url is non-empty.
        Application.OpenURL(m_UDWData.market_url);
    }

    /// <summary>
    /// Runs DoStart after one coroutine yield instead of from inside Update.
    /// </summary>
    IEnumerator CoStart()
    {
        yield return 0.5f;
        DoStart();
    }


    /// <summary>
    /// 다운로드 또는 로그인 씬으로 이동
    /// </summary>
    public void DoStart()
    {
        // The current scene is recorded as the previous one before leaving. The download scene is
        // loaded when asset bundles are in use; otherwise the login scene is loaded.
        ClassSingleton<GameDocument>.Instance.SetPreviousSceneNameByCurrent();
        Logger.on("[MenuLogoCenter] OnClick");

        if (AssetBundleManager.Instance.IsUse())
        {
            UtilFunc.LoadScene("SceneDownload");
        }
        else
        {
            UtilFunc.LoadScene("SceneLogin2");
        }
    }

    

    public void PlayLogoSound()
    {
        // Plays the AudioSource on this object only when the BGM option is on; if the object has
        // no AudioSource, nothing plays.
        if (OptionData.Instance.GetPlayBGMSound())
        {
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            if (null != audioSource)
            {
                audioSource.Play();
            }
        }
    }
}

//===============================================================================
#pragma warning restore 1591

/*
 * Shows the post-battle coin, experience and headshot rewards from the game document's battle
 * result each time the panel is enabled. After five seconds enabled, it asks the server proxy to
 * return to the room. Confirm turns on the scoreboard's touch label and hides the panel.
 * Advertisement update events, subscribed in Awake and removed in OnDestroy, reveal the ad button
 * and shift the buy button beside it.
 */
using UnityEngine;

public class HUDResultReward : UIBase
{
	#region SERIALIZE

	[SerializeField]
	private UISprite	m_SpriteMask;
	[SerializeField]
	private UILabel		m_LabelCoin;
	[SerializeField]
	private UILabel		m_LabelEXP;
	[SerializeField]
	private UILabel		m_LabelHeadshotTitle;
	[SerializeField]
	private UISprite	m_SpriteHeadshot;
	[SerializeField]
	private UILabel		m_LabelHeadshotValue;
	[SerializeField]
	private GameObject	m_AdBtnObj;

	// 돈주고 재시작
	[SerializeField]
	private Transform	m_BuyBtnTrans;

	#endregion

	#region VARIABLE

	private AdvertiseInfo m_AdvertiseInfo;

	// 5초뒤 리타언
	private const float AUTO_RETURN = 5.0f;
	private float m_AutoReturn = 0.0f;

	// 돈주고 재시작
	Vector3 m_BuyBtnPosAD	= new Vector3( -130.0f, -110.0f, 0.0f);
	Vector3 m_BuyBtnPosNoAD	= new Vector3( 0.0f, -110.0f, 0.0f);

	#endregion
	
	public HUDResultReward ()
	{
	}
	
	void Awake ()
	{
		InitEventDelegate(this, "OnClick");
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.UPDATE_ADVERTISE, UpdateAdvertise);
	}
	
	void OnEnable ()
	{
		Util.ArrangeBackground(m_SpriteMask);
		
		if( null != m_LabelCoin )
			m_LabelCoin.text = ClassSingleton<GameDocument>.Instance.GetBattleResult().nAddCoin.ToString();

		if( null != m_LabelEXP )
			m_LabelEXP.text = string.Format( ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_RESULT_REWARD_EXP), ClassSingleton<GameDocument>.Instance.GetBattleResult().nAddExp.ToString());

		// Headshot title, icon and value show only when the result grants a headshot reward, and
		// are hidden otherwise.
		if(ClassSingleton<GameDocument>.Instance.GetBattleResult().bRewardHeadShot == true)
		{
			if( null != m_LabelHeadshotTitle )		m_LabelHeadshotTitle.enabled	= true;
			if( null != m_SpriteHeadshot )			m_SpriteHeadshot.enabled		= true;
			if( null != m_LabelHeadshotValue )
			{ 
				m_LabelHeadshotValue.enabled		= true;
				m_LabelHeadshotValue.text			= ClassSingleton<GameDocument>.Instance.GetBattleResult().nRewardHeadShot.ToString();
			}
		}
		else
		{
			if( null != m_LabelHeadshotTitle )		m_LabelHeadshotTitle.enabled	= false;
			if( null != m_SpriteHeadshot )			m_SpriteHeadshot.enabled		= false;
			if( null != m_LabelHeadshotValue )		m_LabelHeadshotValue.enabled	= false;
		}	
		
		//광고
		if( null != m_AdBtnObj )
		{
			m_AdBtnObj.SetActive(false);
		}
		
		// 자동 리타언
		m_AutoReturn = 0.0f;
	}
	
	void Update ()
	{
		m_AutoReturn += Time.deltaTime;
		// Once the count reaches five seconds it restarts at zero, so while the panel stays
		// enabled and a proxy exists the return request is sent again every five seconds; with no
		// proxy nothing is sent.
		if(AUTO_RETURN <= m_AutoReturn)
		{
			m_AutoReturn = 0.0f;
			if( null != NetworkClient.Instance.GetProxy())
			{
				NetworkClient.Instance.GetProxy().ReturnRoom(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
				WaitProgress.Instance.Show();
			}
		}
	}
	
	void OnDestroy ()
	{
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.UPDATE_ADVERTISE, UpdateAdvertise);
		m_SpriteMask			= null;
		m_LabelCoin				= null;
		m_LabelEXP				= null;
		m_LabelHeadshotTitle	= null;
		m_SpriteHeadshot		= null;
		m_LabelHeadshotValue	= null;
		m_AdBtnObj				= null;
		m_BuyBtnTrans			= null;
		
		m_AdvertiseInfo			= null;
	}
	
	void OnClick ()
	{
		if( null == UIButton.current )
		{
			Logger.on("UIButton.current.null <- "+name);
			
			return;
		}
		
		switch(UIButton.current.name)
		{
		// Turning on the scoreboard label lets the scoreboard's close button send the return
		// request, since that button only acts while the label is enabled.
		case "BtnConfirm":
			// GAME OVER 글씨 위쪽에 있는 “글자 클릭하세요“ 라벨 작업
			if(UIManager.Instance.GetHUDScoreBoard())
				UIManager.Instance.GetHUDScoreBoard().OnOffLabelTouchBoard(true);

			SetVisible(false);
			break;
		case "AdBtn":
			OnAdvertise();
			break;
		}
	}

	void OnAdvertise()
	{
		StartCoroutine(ClassSingleton<AdvertisementMgr>.Instance.OnAdvertisement( AdvertisementMgr.ADPlacementID.gameResultAD, null ));
	}

	void UpdateAdvertise( object InData )
	{
		// 광고 시사
		if( InData == null || null == m_AdBtnObj || !(InData is AdvertisementMgr.ADPlacementID) )
			return;

		// Only events that carry an ad placement value for the game result placement, with a known
		// advertisement entry, get past these checks.
		AdvertisementMgr.ADPlacementID type = (AdvertisementMgr.ADPlacementID)InData;

		if( type != AdvertisementMgr.ADPlacementID.gameResultAD )
			return;

		AdvertiseDB advertisementDB = ClassSingleton<AdvertisementMgr>.Instance.GetAdvertisement(type);

		if( advertisementDB == null )
			return;

		if( null == m_AdvertiseInfo )
		{
			m_AdvertiseInfo		= m_AdBtnObj.GetComponent<AdvertiseInfo>();
		}

		// The ad button follows the entry's activation flag even when this panel is inactive. Its
		// data and the buy button's shifted position are applied only when the panel is active and
		// the button has an info component.
		m_AdBtnObj.SetActive(advertisementDB.m_isActivate);

		if( gameObject.activeSelf && null != m_AdvertiseInfo && advertisementDB.m_isActivate )
		{
			m_AdvertiseInfo.SetData(advertisementDB);

			m_BuyBtnTrans.localPosition = m_BuyBtnPosAD;
		}
		else
			m_BuyBtnTrans.localPosition = m_BuyBtnPosNoAD;
	}
}

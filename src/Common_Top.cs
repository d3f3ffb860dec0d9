/*
 * Runs the lobby top bar: nickname, level, grade, EXP bar, dia and coin totals, and a Wi-Fi
 * strength icon that refreshes on every fixed step. Clicks on its buttons go to the current scene
 * rather than to this component. From Start until OnDestroy it listens for CHANGE_LOBBY_MODE,
 * dimming the currency widgets and hiding shortcut objects depending on the mode. ResetToBeginning
 * plays a "+amount" popup with a sound for dia or coin, and the first tweener's onFinished hides
 * the popup again.
 */
using UnityEngine;

public class Common_Top : UIBase 
{
	[SerializeField]
	private UISprite m_SpriteBack;
	[SerializeField]
	private UILabel m_LabelNickname;
	[SerializeField]
	private UILabel m_LabelUserLV;
	[SerializeField]
	private UISprite m_SpriteGrade;
	[SerializeField]
	private UIProgressBar m_ProgressEXP;
	[SerializeField]
	private UILabel m_LabelEXPRate;
	[SerializeField]
	private UILabel m_LabelDia;
	[SerializeField]
	private GameObject m_UITweenerDiaObj;
	/// <summary>
	/// These are all the tweeners on the dia popup object; only element 0 gets the onFinished hook
	/// that hides the popup.
	/// </summary>
	private UITweener[] m_UITweenerDia;
	private UILabel m_LabelIncreaseDia;
	[SerializeField]
	private AudioSource m_AudioSourceDia;
	[SerializeField]
	private UILabel m_LabelCoin;
	[SerializeField]
	private GameObject m_UITweenerCoinObj;
	private UITweener[] m_UITweenerCoin;
	private UILabel m_LabelIncreaseCoin;
	[SerializeField]
	private AudioSource m_AudioSourceCoin;

	[SerializeField]
	private GameObject m_DiaUIObj;
	[SerializeField]
	private GameObject m_CoinUIObj;
	[SerializeField]
	private GameObject m_RankingObj;
	[SerializeField]
	private GameObject m_DailyObj;
	[SerializeField]
	private GameObject m_MissionObj;
	[SerializeField]
	private GameObject m_MailObj;
	[SerializeField]
	private GameObject m_ChattingObj;

	[SerializeField]
	private UISprite m_SpriteWifi;

	void Awake() 
	{
		// Button clicks go to the scene's OnClick, not to a method of this class.
		InitEventDelegate (ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");

		
		if(null != m_UITweenerDiaObj)
		{
			m_UITweenerDia = m_UITweenerDiaObj.GetComponents<UITweener>();
			m_LabelIncreaseDia = m_UITweenerDiaObj.GetComponent<UILabel>();
			if(null != m_UITweenerDia && 0 < m_UITweenerDia.Length)
			{
				EventDelegate delegateDia = new EventDelegate(this, "OnFinishedDia");
				EventDelegate.Add(m_UITweenerDia[0].onFinished, delegateDia);
			}
		}

		if(null != m_UITweenerCoinObj)
		{
			m_UITweenerCoin = m_UITweenerCoinObj.GetComponents<UITweener>();
			m_LabelIncreaseCoin = m_UITweenerCoinObj.GetComponent<UILabel>();
			if(null != m_UITweenerCoin && 0 < m_UITweenerCoin.Length)
			{
				EventDelegate delegateCoin = new EventDelegate(this, "OnFinishedCoin");
				EventDelegate.Add(m_UITweenerCoin[0].onFinished, delegateCoin);			
			}
		}
		
		Util.ArrangeBackgroundHorizon(m_SpriteBack, 86);
	}

	void Start()
	{
		// The listener is added in Start and removed in OnDestroy, so a mode change sent before
		// Start is not received.
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.CHANGE_LOBBY_MODE, ChangeLobbyMode);
	}
	void OnDestroy() 
	{
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.CHANGE_LOBBY_MODE, ChangeLobbyMode);

		m_SpriteBack = null;
		m_LabelNickname = null;
		m_LabelUserLV = null;
		m_SpriteGrade = null;
		m_ProgressEXP = null;
		m_LabelEXPRate = null;
		m_LabelDia = null;
		m_LabelCoin = null;

		m_UITweenerDiaObj = null;
		m_UITweenerCoin = null;
		Util.DestroyArray<UITweener>(ref m_UITweenerDia);
		Util.DestroyArray<UITweener>(ref m_UITweenerCoin);
		m_LabelIncreaseDia = null;
		m_LabelIncreaseCoin = null;
		m_AudioSourceDia = null;
		m_AudioSourceCoin = null;

		m_SpriteWifi = null;
	}

	public void ChangeLobbyMode(object InData)
	{
		// The Room mode gives false and every other mode gives true. Inven is also forced to false
		// while the wait-room center is visible.
		bool isInven = (SceneLobby.LobbyMode.Room != (SceneLobby.LobbyMode)InData);
 
		// 대기방 채팅 켜기일 때 Dual Top Off
		if (((SceneLobby.LobbyMode) InData) == SceneLobby.LobbyMode.Inven &&
		    null != UIManager.Instance.GetMultiPlayWaitRoomCenter() &&
		    UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible())
		{
			isInven = false;
		}

		OnOffUIObject(m_DiaUIObj, isInven);
		OnOffUIObject(m_CoinUIObj, isInven);
		
		if(null != m_RankingObj)
			m_RankingObj.SetActive(isInven);
		if(null != m_DailyObj)
			m_DailyObj.SetActive(isInven);
		if(null != m_MissionObj)
			m_MissionObj.SetActive(isInven);
		if(null != m_MailObj)
			m_MailObj.SetActive(isInven);
		if(null != m_ChattingObj)
		{
			// The chat button's visibility depends only on the local game type, not on the lobby
			// mode.
			if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
			{
				m_ChattingObj.SetActive(false);
			}
			else
			{
				m_ChattingObj.SetActive(true);
			}
		}
	}

	void OnEnable()
	{
		RefreshUI();
    }
	
	public void ResetToBeginning(bool InDia, int InAmount)
	{
		if(InDia)
		{
			if(null != m_LabelIncreaseDia)
				m_LabelIncreaseDia.text = string.Format("+{0:N0}", InAmount);
			
			if(null != m_UITweenerDia && 0 < m_UITweenerDia.Length)
			{
				// The popup is switched on before replaying, and OnFinishedDia switches it off
				// when tweener 0 finishes.
				m_UITweenerDia[0].gameObject.SetActive(true);
				for(int iCount = m_UITweenerDia.Length, index = 0; index < iCount; index ++)
				{
					// Each tweener is rewound and then toggled to run, so repeated gains play the
					// popup again.
					m_UITweenerDia[index].ResetToBeginning();
					m_UITweenerDia[index].Toggle();
				}
			}
			
			if(null != m_AudioSourceDia)
				m_AudioSourceDia.Play();
		}
		else
		{			
			if(null != m_LabelIncreaseCoin)
				m_LabelIncreaseCoin.text = string.Format("+{0:N0}", InAmount);
		
			if(null != m_UITweenerCoin && 0 < m_UITweenerCoin.Length)
			{
				m_UITweenerCoin[0].gameObject.SetActive(true);
				for(int iCount = m_UITweenerCoin.Length, index = 0; index < iCount; index ++)
				{
					m_UITweenerCoin[index].ResetToBeginning();
					m_UITweenerCoin[index].Toggle();
				}
			}
			
			if(null != m_AudioSourceCoin)
				m_AudioSourceCoin.Play();
		}	
		
		
	}
	
	void OnFinishedDia()
	{
		if(null != m_UITweenerDia && 0 < m_UITweenerDia.Length)
		{
			m_UITweenerDia[0].gameObject.SetActive(false);
		}
	}
	
	void OnFinishedCoin()
	{
		if(null != m_UITweenerCoin && 0 < m_UITweenerCoin.Length)
		{
			m_UITweenerCoin[0].gameObject.SetActive(false);
		}		
	}

	public void RefreshUI()
	{
		PlayerDB playerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
		if(null != playerDB)
		{
			if( null != m_LabelNickname )
				m_LabelNickname.text = playerDB.GetNickname();

			if( null != m_LabelUserLV )
				m_LabelUserLV.text = GlobalValue.GetStringLevel(playerDB.GetLevel());

            if( null != m_SpriteGrade )
                m_SpriteGrade.spriteName = GlobalValue.GetSpriteGradeByClass(playerDB.GetClass());

            // Util fills both the EXP bar and its rate label from the level and EXP.
            Util.SetProgressBar(m_ProgressEXP, m_LabelEXPRate, playerDB.GetLevel(), playerDB.GetEXP());
			
			if( null != m_LabelDia )
				m_LabelDia.text = string.Format("{0:N0}", playerDB.GetDia());
			
			if( null != m_LabelCoin )
				m_LabelCoin.text = string.Format("{0:N0}", playerDB.GetCoin());
		}
	}

	void FixedUpdate()
	{
		// 와이파이 연결강도 체크
		if (null != m_SpriteWifi)
		{
			// Wifi Sprite Name Look Up
			int strength = UtilPlugin.Instance.GetWifiSensitivity();
			// The sprite name ends with the strength number, so the atlas needs a sprite for every
			// value the plugin can return.
			m_SpriteWifi.spriteName = "iconconnectionstatus" + strength.ToString();
		}
	}

	void OnOffUIObject(GameObject InObj, bool InOn)
	{
		if (null == InObj)
			return;

		// Disabling the BoxCollider stops clicks. Children are tinted white when on and gray*0.75
		// when off, which is RGB 0.375 with alpha 0.75.
		BoxCollider bc = InObj.GetComponent<BoxCollider>();
		if (null != bc)
		{
			bc.enabled = InOn;
		}

		Util.SetNGUIColorOfChildren(InObj, InOn, Color.white, Color.gray * 0.75f);
	}
}

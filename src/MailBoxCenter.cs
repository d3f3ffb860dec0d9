/*
 * Frame of the mailbox window: a gift tab and an item tab driven by toggles, a receive-all button
 * and close controls. m_Tab holds the selected tab, and the list panel reads it through UIManager
 * and GetTab to choose which mails to show. Once the scene UI is loaded, enabling the window
 * resets to the gift tab, resets the toggles and refreshes the list. Toggle changes switch the
 * tab, refresh the list, show or hide the receive button and clear that tab's new-mail alarm.
 */
using UnityEngine;

public class MailBoxCenter : UIBase {
    [SerializeField] private UISprite	m_SpriteMask;
	[SerializeField] private UILabel	m_LabelNoMore;
	[SerializeField] private UIToggle[]	m_Toggles;
	[SerializeField] private GameObject m_ReceiveButtonObj;

	private MailBoxData m_MailBoxData = null;

	private MailGroupType m_Tab = MailGroupType.GiftTab;
	
	void Awake() {
		InitEventDelegate(this, "OnClick");
	}

	void Start() {
        Util.ArrangeBackground(m_SpriteMask);
	}

	void OnDestroy() {
		m_SpriteMask	= null;
		m_LabelNoMore	= null;

		Util.DestroyArray(ref m_Toggles);
	}

	/// <summary>
	/// Enabling before the scene exists or its UI is loaded leaves the tab and list untouched.
	/// </summary>
	void OnEnable() {
		// 초기화 작업이 완료되지 않았다면 리턴.
		if( null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI) {
			return;
		}

		SetTab( MailGroupType.GiftTab );
		// RefreshTab relies on m_Tab already being set, since the list refresh that follows reads
		// it.
		RefreshTab();
		RefreshPanelList();
	}


    void OnClick() {
		if(null == UIButton.current) {
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[MailBoxCenter] OnClick." + UIButton.current.name);

        switch (UIButton.current.name) {
			case "ReceiveBtn":
			{
				// Runs only with a live proxy. Before the request is sent, every mail of the
				// current tab goes into the receive popup, so the popup already holds the item
				// list when the reply comes back.
				if(null != NetworkClient.Instance.GetProxy()) {
					// 서버에 보낼 아이템 리스트를 생성하기 위한 팝업체크
					if(UIManager.Instance.GetPopUp_MailReceive()) {
						MailGroupType tab = GetTab();
						System.Collections.Generic.Dictionary<long, MailBoxData> mails = ClassSingleton<MailBoxManager>.Instance.GetMailDatas((byte)tab);
						if(null != mails && 0 < mails.Count) {
							foreach( long key in mails.Keys) {
								UIManager.Instance.GetPopUp_MailReceive().AddData(mails[key]);
							}
						}
					}

					NetworkClient.Instance.GetProxy().RecvAllMail( Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, (byte)GetTab());	

					// 해당 메세지를 보낸 후 응답이 올때까지 사용자의 조작을 막아주세요.		
					WaitProgress.Instance.Show();
				}

				break;
			}
			// The close button and the background mask both hide the window.
			case "Closebtn":
			case "Sprite(Mask)":
			{
				UIManager.Instance.GetMailBoxCenter().SetVisible(false);
				break;
			}
		}
	}

	/// <summary>
	/// Called for both the selected and the deselected toggle: a selected label turns white and a
	/// deselected one grey. Only toggles named GiftTab or ItemTab change the tab, and the receive
	/// button is shown only on the gift tab.
	/// </summary>
	public void OnChangedToggleLabelColor() {
		if(null == UIToggle.current) { return; }

		if( UIToggle.current.value ) {
			UIToggle.current.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1);

			switch (UIToggle.current.name) {
				case "GiftTab": 
				{
					SetTab(MailGroupType.GiftTab);
					RefreshPanelList();
					OnOffReceiveButton( true );

					//선물함 버튼 빨간 !! 지우기
					ClassSingleton<EventController>.Instance.SendEventMessage( EEventType.ALARM_NEW_SUB_MAIL_GIFT, false);

					break; 
				} 
				case "ItemTab": 
				{ 
					SetTab(MailGroupType.ItemTab);
					RefreshPanelList();
					OnOffReceiveButton( false );

					//아이템 버튼 빨간 !! 지우기
					ClassSingleton<EventController>.Instance.SendEventMessage( EEventType.ALARM_NEW_SUB_MAIL_ITEM, false);

					break; 
				}
			}
		} else {
			UIToggle.current.GetComponentInChildren<UILabel>().color = new Color( 0.5607843f,0.5607843f,0.5607843f);
		}
	}

	private void OnOffReceiveButton( bool InOn ) {
		if( null != m_ReceiveButtonObj ) {
			m_ReceiveButtonObj.SetActive( InOn );
		}
	}

	private void RefreshTab() {
		// Turns every toggle off and runs its onChange so each label takes the unselected colour,
		// then turns on the first one; m_Toggles must hold at least one toggle.
		for( int i = 0; i < m_Toggles.Length; ++i ) {
			m_Toggles[i].Set(false);

			if(EventDelegate.IsValid( m_Toggles[i].onChange )) {
				EventDelegate.Execute(m_Toggles[i].onChange);
			}
		}

		m_Toggles[0].Set(true);
	}

	// 외부에서 리스팅 갱신을 위한 함수 
	public void RefreshPanelList() {
		// The "no more" label shows only when the current tab has zero mails.
		if( null != m_LabelNoMore ) {
			MailGroupType tab = GetTab();
			int mailCount = ClassSingleton<MailBoxManager>.Instance.GetMailCount( (byte)tab );
			if( 0 < mailCount) {
				m_LabelNoMore.enabled = false;
			} else {
				m_LabelNoMore.enabled = true;
			}
		}

		if(UIManager.Instance.GetMailBoxListPanel()) {
			UIManager.Instance.GetMailBoxListPanel().RefreshUI();
		}
	}

	private void SetTab( MailGroupType InTab ){
		m_Tab = InTab;
	}

	public MailGroupType GetTab() {
		return m_Tab;
	}

	/// <summary>
	/// Only stores the value for GetRecvMailData; nothing in this class reads it.
	/// </summary>
	public void SetRecvMailData(MailBoxData InData) {
		m_MailBoxData = InData;
	}

	public MailBoxData GetRecvMailData() {
		return m_MailBoxData;
	}
}

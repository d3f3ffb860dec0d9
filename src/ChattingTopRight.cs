/*
 * Drives the tab strip at the top of the chat window and keeps the other chat panels in step with
 * the selected tab. Each time it is enabled it slides in, then picks a starting tab: Room if the
 * multiplayer wait-room center is visible, otherwise All. It turns off every toggle and fires its
 * onChange, selects the toggle for that tab, and then shows the matching panels. Button clicks
 * reach OnClick through the delegate set in Awake; each tab case stores m_ChatTab, reruns
 * RefreshTab and updates the normal, whisper and block-user panels through UIManager.
 * PostRefreshTab indexes toggles 2 and 3 directly, so m_Toggles must hold at least four entries.
 */
using UnityEngine;

public class ChattingTopRight : UIBase 
{
	[SerializeField]
    private UIToggle[] m_Toggles;
    
	[SerializeField]
    private UILabel m_ServerTabLabel;

    [SerializeField]
    private UILabel m_ClanTabLabel;
    
	private TweenPosition m_TweenPos;
	/// <summary>
	/// Current tab; RefreshTab casts it to int and uses it as an index into m_Toggles.
	/// </summary>
	private ChatTab m_ChatTab;
	
	
	void Awake() 
	{
        m_TweenPos = GetComponent<TweenPosition>();
        // Sends clicks from the child buttons to OnClick, looked up by method name.
        InitEventDelegate (this, "OnClick");

	}
	
	void OnDestroy() 
	{
        m_TweenPos = null;
        m_ServerTabLabel = null;
        m_ClanTabLabel = null;

		Util.DestroyArray<UIToggle>(ref m_Toggles);
	}
	
	void OnEnable()
	{
        // OnEnable 이 Awake 호출보다 먼저 되버린다(UI.TryAddUIComponent 에서)
        // 이렇게 Scene이 null 이거나, isLoadedUI 가 false 면 OnEnable 안으로 진입하지 못하도록 한다
        // 그리고 아래에 OnEnable이 있는 ChattingRight.cs 를 같이 참조하면 좋을 것 같다
        if (null == GameDocument.Instance.GetScene() ||
            !GameDocument.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        // The tween plays forward on every enable; OnDisable rewinds it so the slide-in starts
        // from the same place each time.
        if (null != m_TweenPos)
            m_TweenPos.PlayForward();

		// The order matters: PreRefreshTab chooses m_ChatTab, RefreshTab selects its toggle, and
		// PostRefreshTab then enables or disables toggles 2 and 3 and sets which panels are
		// visible.
		PreRefreshTab();

		RefreshTab();
		
		PostRefreshTab();
    }

	public override void RefreshLabel()
	{
		if (null == m_ServerTabLabel)
			return;
		
		// The localized server-tab text is a format string that takes the current server's nIndex
		// as its argument.
		m_ServerTabLabel.text =
			string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ROOMLIST_SERVER), GameDocument.Instance.GetServerInfo().nIndex);
	}


	void PreRefreshTab()
	{
		// The first operand uses Unity object truthiness, so IsVisible is only called when the
		// center UI exists and has not been destroyed.
		if (UIManager.Instance.GetMultiPlayWaitRoomCenter() &&
			UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible() )
		{
			m_ChatTab = ChatTab.Room;
			// Opening on the room tab clears both the general and the wait-room chat alarms.
			ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, false);

            // 대기실 채팅--> Alarm off
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_ROOM, false);
        }
		else
		{
			m_ChatTab = ChatTab.All;
		}

		if (null != m_ServerTabLabel)
        {
            m_ServerTabLabel.text =
                string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ROOMLIST_SERVER), GameDocument.Instance.GetServerInfo().nIndex);
        }
	}
	
	void RefreshTab()
	{
		// 채팅월에서 ChattingRight.asset 과 ChattingTopRight 의 토글 상태를 정의하고 있으면,
		// UIToggle.onChange 의 EventDelegate 에서 UIManager.GetChattingTopRight 가 호출되어 
		// 현재 초기화가 되지 않은 상태에서 내부에서 문제가 생긴다.
		// 현재 자식 UI 로 가질 수 있는 UI 에 대해 TabButton으로 정의할 수 있는 경우이다.
		// UIToggle.startsActive 플레그로 UIToggle.Start 에서 초기화시에 이 작업을 처리하지 못하는 이유는,
		// m_ChatTab 값에 의한 Toggle 조정이 추가로 필요하기 때문이다.
		// 일단 아래와 같이 이벤트 함수를 호출해서, 내부에서 문제가 되지 않도록 우선 처리한다.
		for (int i = 0; i < m_Toggles.Length; i++)
		{
			m_Toggles[i].Set(false);
			// 채팅창이 비활성화되어 있는 상태에서 Toggle 에 의한 OnChange 가 수행된다면,
			// UIToggle 에서 EventDelegate.Valid 로 검사하지 않도록 수정(Common_Widget/UIToggle.cs 참고)하였으므로,
			// 채팅창이 비활성되어 있더라도 호출될 수 있도록 조건을 추가한다.
			if( EventDelegate.IsValid(m_Toggles[i].onChange) )
				EventDelegate.Execute (m_Toggles[i].onChange);
		}

		// If the tab's integer value is not a valid index, the first toggle is selected instead.
		if( (int)m_ChatTab < m_Toggles.Length )
			m_Toggles[ (int)m_ChatTab ].Set(true);
		else
			m_Toggles[0].Set(true);
	}
	
	void PostRefreshTab()
	{

		if (UIManager.Instance.GetMultiPlayWaitRoomCenter() &&
			UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible() )
		{
			// Toggle 3 can only be used while the wait room is shown. Its onChange runs in either
			// case so listeners see the new enabled state.
			m_Toggles[3].enabled = true;
			EventDelegate.Execute (m_Toggles[3].onChange);
		}
		else
		{
			m_Toggles[3].enabled = false;
			EventDelegate.Execute (m_Toggles[3].onChange);
		}


		// 차단유저 채팅 비활성화
		m_Toggles[2].enabled = false;
		// Toggle 2 is disabled on every enable, and its listeners are told about it.
		EventDelegate.Execute (m_Toggles[2].onChange);


		OnOffNormalWithWhisperRoom(true, false, false);

		// Chat input is active only when toggle 3 is enabled. Otherwise the input is hidden and
		// true goes to ChattingRight as InShowDisableChatting.
		if(m_Toggles[3].enabled)
			SetActiveInputObj(true, false);
		else
			SetActiveInputObj(false, true);
			
		if( null != UIManager.Instance.GetWhisperCover() )
			UIManager.Instance.GetWhisperCover().SetVisible(false);
	}

	void Update()
	{
	}

	void OnDisable()
    {
        if (null == m_TweenPos)
            return;

        m_TweenPos.ResetToBeginning();

        // After the rewind, the tween runs from x=675 to x=0 at y=-110, so the next PlayForward
        // slides the strip in from the right.
        m_TweenPos.from = new Vector3(675.0f, -110.0f, 0.0f);
        m_TweenPos.to = new Vector3(0.0f, -110.0f, 0.0f);
	}
	
	void OnClick()
    {
        if (null == UIButton.current)
        {
            // A null UIButton.current means the click did not come from a UIButton, so it is
            // logged and ignored.
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        else
        {
            Logger.on("[ChattingTopRight] OnUIClick." + UIButton.current.name);
        }
	
		// The case is chosen by the clicked GameObject's name, so a renamed button stops matching
		// without any error.
		switch (UIButton.current.name)
		{
			case "CloseBtn" : 
				UIManager.Instance.GetChattingRight().SetVisible(false);
                UIManager.Instance.GetChattingTopRight().SetVisible(false);
                // Closing hides all three sub-panels as well as both chat windows.
                OnOffNormalWithWhisperRoom(false, false, false);
				break;
			case "AllChatTab" :
				SetCurTab(ChatTab.All);
			
				RefreshTab();
				OnOffNormalWithWhisperRoom(true, false, false);

				RefreshChatMessageListPanel(true);
				SetActiveInputObj(false, true);
				break;
		
			case "WorldChatTab" :
		
				SetCurTab(ChatTab.Channel);
			
				RefreshTab();
				SetActiveInputObj(true, false);

				OnOffNormalWithWhisperRoom(true, false, false);

				RefreshChatMessageListPanel(true);
				break;

			case "ClanChatTab" :
				
				// The clan tab only shows a message; m_ChatTab and the toggle states stay as they
				// were.
				Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_IN_PROGRESS));
				SetActiveInputObj(true, false);
				break;
			
			case "RoomChatTab" :
			
				if( UIManager.Instance.GetMultiPlayWaitRoomCenter() &&
					UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible() )
				{
					SetCurTab(ChatTab.Room);
				
					RefreshTab();
					SetActiveInputObj(true, false);

					OnOffNormalWithWhisperRoom(true, false, false);
	
					RefreshChatMessageListPanel(true);
				}
				else
				{
					// m_ChatTab has not changed, so RefreshTab selects the previous tab's toggle
					// again and cancels the room-tab selection.
					Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_CHAT_TAB_FOR_WAITINGROOM));
					RefreshTab();
				}

				// The alarms are cleared whether or not the switch to the room tab worked.
				ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, false);
                // 대기실 채팅--> Alarm off
				ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_ROOM, false);
				break;
			
			case "1:1ChatTab" :

				// This goes through the public ChangeTab so that outside callers get the same
				// whisper setup.
				ChangeTab(ChatTab.Whisper);
				SetActiveInputObj(true, false);

				ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, false);
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_WHISPER, false);
				break;
			
			case "ManageTab" :

				SetCurTab(ChatTab.Manage);
				RefreshTab();
				// The manage tab shows only the block-user panel, and false means the input gets
				// no caret.
				OnOffNormalWithWhisperRoom(false, false, true);
				RefreshChatMessageListPanel(false);
				break;
		}
	}
	
	/// <summary>
	/// Only ChatTab.Whisper is handled; any other value does nothing.
	/// </summary>
	public void ChangeTab(ChatTab InTab)
	{
		if (InTab == ChatTab.Whisper)
		{
			SetCurTab(InTab);
		
			RefreshTab();

			OnOffNormalWithWhisperRoom(false, true, false);
	
			RefreshChatMessageListPanel(false);
		}
	}

	/// <summary>
	/// Forwards to ChattingRight; if that UI is missing, nothing happens.
	/// </summary>
	void SetActiveInputObj(bool InActive, bool InShowDisableChatting)
	{
		if (null != UIManager.Instance.GetChattingRight())
		{
            UIManager.Instance.GetChattingRight().SetActiveInputObj(InActive, InShowDisableChatting);
		}
	}
	
	/// <summary>
	/// Each panel's visibility is set on its own, and any panel UIManager does not return is
	/// skipped.
	/// </summary>
	public void OnOffNormalWithWhisperRoom(bool InNormal, bool InWhisperRoom, bool InBlockUser)
	{
		if (null != UIManager.Instance.GetNormalChat())
		{
            UIManager.Instance.GetNormalChat().SetVisible(InNormal);
		}

		if (null != UIManager.Instance.GetWhisperChattingRoom())
		{
            UIManager.Instance.GetWhisperChattingRoom().SetVisible(InWhisperRoom);
		}

		if (null != UIManager.Instance.GetBlockUser())
		{
            UIManager.Instance.GetBlockUser().SetVisible(InBlockUser);
		}
	}
	

	/// <summary>
	/// The message list re-reads the current tab first, then ChattingRight is told whether to
	/// select the input and show a caret.
	/// </summary>
	void RefreshChatMessageListPanel(bool InReadyCaret)
	{
		if (null != UIManager.Instance.GetChatMessageListPanel())
		{
            UIManager.Instance.GetChatMessageListPanel().ChangeTab();
		}

		if (null != UIManager.Instance.GetChattingRight())
		{
            UIManager.Instance.GetChattingRight().OnOffInputSelected(InReadyCaret);
		}
	}

	public ChatTab GetCurTab()
	{ 
		return m_ChatTab; 
	}
	
	/// <summary>
	/// This only stores the tab; RefreshTab must be called afterwards to update the toggles.
	/// </summary>
	public void SetCurTab(ChatTab InTab)
	{ 
		m_ChatTab = InTab; 
	}
}

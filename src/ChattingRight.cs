/*
 * Drives the chat input panel and handles the client's chat network events. Awake points the
 * shared network stub's server, room and whisper chat handlers (and their failure handlers) at
 * this object, and OnDestroy puts back the init stub's handlers. Button clicks are routed by
 * button name through OnClick to the user-detail, whisper and block requests. Submit sends the
 * typed text on whichever tab toggle in group 11 is on. Incoming messages are stored in
 * ChatManager, then the message list, preview and alarm events are refreshed, and m_IsBanned, set
 * through SetBan, stops outgoing chat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;
using StoC;

public class ChattingRight : UIBase
{
  /// <summary>
  /// Cleared and selected in OnEnable, cleared and deselected in OnDisable; Submit and OnChange
  /// return at once when it is null.
  /// </summary>
  [SerializeField] UIInput	m_Input				= null;		/**< 콤포넌트에서 지정해준다. */
  /// <summary>
  /// Shown or hidden only through SetActiveInputObj's second argument, separately from the input
  /// box.
  /// </summary>
  [SerializeField] GameObject	m_DisableDescObj	= null;		/**< 콤포넌트에서 지정해준다. */

  /// <summary>
  /// Read from the same GameObject in Awake; when it is missing, OnEnable returns before clearing
  /// or selecting the input.
  /// </summary>
  TweenPosition	m_TweenPos						= null;
  /// <summary>
  /// Written only by SetBan; while true, Submit drops server, world and room messages, and
  /// SendWhisper posts a local notice instead of sending.
  /// </summary>
  bool			m_IsBanned						= false;

  static Dictionary<string, int> nw;

  //--------------------------------------------------------------------------------
  void Awake()
  {
    InitEventDelegate(this, "OnClick");

    m_TweenPos					= GetComponent<TweenPosition>();

    // The stub is shared, so these assignments replace whatever handlers it had; OnDestroy must
    // restore them or the stub would keep pointing at this destroyed component.
    StoC.Stub stub				= NetworkClient.Instance.GetStub();
    stub.ServerChat				= ServerChat;
    stub.ServerChatFail			= ServerChatFail;

    stub.RoomChat				= RoomChat;
    stub.RoomChatFail			= RoomChatFail;

    stub.CreateWhisper			= CreateWhisper;
    stub.CreateWhisperFail		= CreateWhisperFail;

    stub.Whisper				= Whisper;
    stub.WhisperFail			= WhisperFail;
  }

  //--------------------------------------------------------------------------------
  void OnDestroy()
  {
    // Each of the eight handlers Awake replaced is set back to the init stub's delegate, in the
    // same pairs.
    StoC.Stub stub				= NetworkClient.Instance.GetStub();
    StoC.Stub init				= NetworkClient.Instance.GetInitStub();
    stub.ServerChat				= init.ServerChat;
    stub.ServerChatFail			= init.ServerChatFail;

    stub.RoomChat				= init.RoomChat;
    stub.RoomChatFail			= init.RoomChatFail;

    stub.CreateWhisper			= init.CreateWhisper;
    stub.CreateWhisperFail		= init.CreateWhisperFail;

    stub.Whisper				= init.Whisper;
    stub.WhisperFail			= init.WhisperFail;

    m_Input						= null;
  }

  //--------------------------------------------------------------------------------
  void OnEnable()
  {
    if (null == m_TweenPos)
    {
      return;
    }

    // The input is only cleared and focused when the tween exists, because of the early return
    // above.
    m_TweenPos.PlayForward();

    if (null != m_Input)
    {
      m_Input.value			= string.Empty;

      OnOffInputSelected(true);
    }
  }

  //--------------------------------------------------------------------------------
  void OnDisable()
  {
    // The input is cleared and deselected before the tween check, so this happens even without a
    // TweenPosition.
    if (null != m_Input)
    {
      m_Input.value			= string.Empty;

      OnOffInputSelected(false);
    }

    if (null == m_TweenPos)
    {
      return;
    }

    m_TweenPos.ResetToBeginning();

    // After the reset, the endpoints are set again, so the next PlayForward in OnEnable runs from
    // x 305 to x -367 whatever they were changed to meanwhile.
    m_TweenPos.from			= new Vector3(305, 0, 0);
    m_TweenPos.to			= new Vector3(-367, 0, 0);
  }

  //--------------------------------------------------------------------------------
  void OnClick()
  {
    // UIButton.current is null when OnClick runs outside a button click; the object name is logged
    // to help trace the caller.
    if (null == UIButton.current)
    {
      Logger.on("UIButton.current.null <- " + name);

      return;
    }

    Logger.on("[ChattingRight] OnClick." + UIButton.current.name);

    // Dispatch is by GameObject name, so renaming a button in the scene silently stops its case
    // from matching.
    switch(UIButton.current.name)
    {
      case "MakeChatRoomBtn"	:
        // Unity's object-to-bool conversion is used here, so a missing or destroyed popup ends the
        // click.
        if (UIManager.Instance.GetSuggestChatPopUpCenter() == false)
        {
          return;
        }

        UIManager.Instance.GetSuggestChatPopUpCenter().SetVisible(true);
      break;

      // The transparent button only gives the input box focus.
      case "TrasperBtn"			: OnOffInputSelected(true);				break;

      case "DetailBtn"			: OnDetailBtn();						break;	// 유저 정보	[5/21/2015,ChattingPopup의 기능]
      case "ChatBtn"			: OnChatBtn();							break;	// 1:1대화		[5/21/2015,ChattingPopup의 기능]
      case "BlockBtn"			: OnBlockBtn();							break;	// 차단			[5/21/2015,ChattingPopup의 기능]
      case "AddBtn"				:										break;	// 친구 신청	[5/21/2015,ChattingPopup의 기능]

      //ChattingPopupCover의 기능입니다.
      case "CloseChattingPopup"	:
        // This case serves the popup cover; it hides the popup without sending anything.
        if (UIManager.Instance.GetChattingPopup())
        {
          UIManager.Instance.GetChattingPopup().SetVisible(false);
        }
      break;
    }
  }

  //--------------------------------------------------------------------------------
  #region Detail, Chat, Block
  //--------------------------------------------------------------------------------

  //--------------------------------------------------------------------------------
  // Desc     : 유저 정보
  //--------------------------------------------------------------------------------
  void OnDetailBtn()
  {
    // Zero stands for "no target known", and the check below treats it that way.
    int iTargetUserNo			= 0;
    if (UIManager.Instance.GetChattingPopup())
    {
      iTargetUserNo				= UIManager.Instance.GetChattingPopup().GetTargetUserNo();
    }

    //아직 상대에 대한 정보가 없는 경우
    if (iTargetUserNo == 0 || null == NetworkClient.Instance.GetProxy())
    {
      Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_USER_DETAIL_FAIL));
    }
    else
    {
      // Nothing is awaited here; the answer comes back through handlers outside this class.
      NetworkClient.Instance.GetProxy().UserDetail(HostID.HostID_Server, RmiContext.SecureReliableSend, iTargetUserNo);
    }

    // The popup closes in both branches, whether the request was sent or the error shown.
    if (UIManager.Instance.GetChattingPopup())
    {
      UIManager.Instance.GetChattingPopup().SetVisible(false);
    }
  }

  //--------------------------------------------------------------------------------
  // Desc     : 1:1 대화
  //--------------------------------------------------------------------------------
  void OnChatBtn()
  {
    // There are three outcomes: no nickname or no proxy shows an error, an existing whisper room
    // opens locally, otherwise the server is asked to create one.
    string strTargetNickname	= string.Empty;
    if (UIManager.Instance.GetChattingPopup())
    {
      strTargetNickname			= UIManager.Instance.GetChattingPopup().GetTargetNickname();
    }

    //아직 상대에 대한 정보가 없는 경우
    if (string.IsNullOrEmpty(strTargetNickname) || null == NetworkClient.Instance.GetProxy())
    {
      Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_DISABLE));
    }
    //채팅방 안에 존재하고 있는 유저인 경우
    else if (ClassSingleton<WhisperRoomManager>.Instance.HasRoomFor(strTargetNickname))
    {
      // For an existing room, the nickname and user number go into GameDocument, because Submit's
      // 1:1 tab sends to GetWhisperTargetUserNo; the panels then switch to the whisper view with
      // no server round trip.
      if (UIManager.Instance.GetChattingPopup())
      {
        ClassSingleton<GameDocument>.Instance.SetWhisperRoomTargetNickname(strTargetNickname);

        ClassSingleton<GameDocument>.Instance.SetWhisperTargetUserNo(UIManager.Instance.GetChattingPopup().GetTargetUserNo());
      }

      if (UIManager.Instance.GetChattingTopRight())
      {
        UIManager.Instance.GetChattingTopRight().SetVisible(true);
        UIManager.Instance.GetChattingTopRight().ChangeTab(ChatTab.Whisper);
        UIManager.Instance.GetChattingTopRight().OnOffNormalWithWhisperRoom(true, false, false);
      }

      if (UIManager.Instance.GetWhisperCover())
      {
        UIManager.Instance.GetWhisperCover().SetVisible(true);
        UIManager.Instance.GetWhisperCover().SetNickname(ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname());
      }

      if (UIManager.Instance.GetChatMessageListPanel())
      {
        UIManager.Instance.GetChatMessageListPanel().ChangeTab();
      }

      if (UIManager.Instance.GetChattingRight())
      {
        UIManager.Instance.GetChattingRight().SetVisible(true);
        UIManager.Instance.GetChattingRight().OnOffInputSelected(true);
        UIManager.Instance.GetChattingRight().SetActiveInputObj(true, false);
      }
    }
    //채팅방 안에 존재하지 않는 유저인 경우
    else
    {
      // The nickname must be stored before the request, because the CreateWhisper handler reads it
      // back from GameDocument to name the new room.
      ClassSingleton<GameDocument>.Instance.SetWhisperRoomTargetNickname(strTargetNickname);

      // The wait indicator stays up until CreateWhisper or CreateWhisperFail hides it.
      WaitProgress.Instance.Show();

      NetworkClient.Instance.GetProxy().CreateWhisper(HostID.HostID_Server, RmiContext.SecureReliableSend, strTargetNickname);
    }

    if (UIManager.Instance.GetChattingPopup())
    {
      UIManager.Instance.GetChattingPopup().SetVisible(false);
    }
  }
	
  //--------------------------------------------------------------------------------
  // Desc     : 차단
  //--------------------------------------------------------------------------------
  void OnBlockBtn()
  {
    // This follows the same pattern as OnDetailBtn: zero or no proxy shows the block error,
    // otherwise BlockUser is sent and the popup closes.
    int iTargetUserNo			= 0;
    if (UIManager.Instance.GetChattingPopup())
    {
      iTargetUserNo				= UIManager.Instance.GetChattingPopup().GetTargetUserNo();
    }

    //아직 상대에 대한 정보가 없는 경우
    if (iTargetUserNo == 0 || null == NetworkClient.Instance.GetProxy())
    {
      Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_BLOCK));
    }
    else
    {
      NetworkClient.Instance.GetProxy().BlockUser(HostID.HostID_Server, RmiContext.SecureReliableSend, iTargetUserNo);
    }

    if (UIManager.Instance.GetChattingPopup())
    {
      UIManager.Instance.GetChattingPopup().SetVisible(false);
    }
  }

  #endregion
  //--------------------------------------------------------------------------------

  //--------------------------------------------------------------------------------
  public void Submit()
  {
    if (null == m_Input)
    {
      return;
    }

    // NGUIText.StripSymbols removes NGUI's markup symbols, so text made only of markup ends up
    // empty and is not sent.
    string		strMesg			= NGUIText.StripSymbols(m_Input.value);

    //입력된 메시지가 없으면.....
    if (string.IsNullOrEmpty(strMesg))
    {
      return;
    }

    //리스트에 반영하기전에 비속어 체크를 한다.
    if (ClassSingleton<BadWordsManager>.Instance.IsBad(strMesg))
    {
      // Bad words are replaced and the cleaned message is still sent, not refused.
      strMesg =				ClassSingleton<BadWordsManager>.Instance.MakeGood(strMesg);
    }

    // All toggles are scanned for one in group 11 that is on, and the first match decides the
    // channel; if none is on, nothing is sent and the input keeps its text.
    for(int i = 0, imax = UIToggle.list.size; i < imax; ++i)
    {
      if (UIToggle.list[i].group != 11 || false == UIToggle.list[i].value)
      {
        continue;
      }

      //답변완료시 감추어야 한다.
      m_Input.value				= string.Empty;

      switch(UIToggle.list[i].name)
      {
        case "AllChatTab"		:
          if (m_IsBanned)
          {
            return;
          }

          // AllChatTab and WorldChatTab both send the same ServerChat request.
          NetworkClient.Instance.GetProxy().ServerChat(HostID.HostID_Server, RmiContext.SecureReliableSend, strMesg);
        return;

        case "WorldChatTab"		:
          if (m_IsBanned)
          {
            return;
          }

          NetworkClient.Instance.GetProxy().ServerChat(HostID.HostID_Server, RmiContext.SecureReliableSend, strMesg);
        return;

        case "ClanChatTab"		:
        return;

        case "RoomChatTab"		:
          if (m_IsBanned)
          {
            return;
          }

          NetworkClient.Instance.GetProxy().RoomChat(HostID.HostID_Server, RmiContext.SecureReliableSend, strMesg);
        return;

        case "1:1ChatTab"		:
          // The user number comes from GameDocument, set by OnChatBtn or CreateWhisper; the ban is
          // checked inside SendWhisper, which shows a notice rather than returning silently.
          SendWhisper(ClassSingleton<GameDocument>.Instance.GetWhisperTargetUserNo(), strMesg);
        return;
      }
    }
  }

  //--------------------------------------------------------------------------------
  // Desc     : 입력을 줄바꿈을 제외한 100 글자로 제한한다.
  // Comment  : 2015-07-29
  //--------------------------------------------------------------------------------
  public void OnChange()
  {
    // The input is kept to 100 characters with line breaks removed, working on the label's
    // processed text.
    if (null == m_Input || null == m_Input.label)
    {
      return;
    }

    // Example, taking processedText to match the typed text: 120 characters with no line break are
    // cut to 100, and since 120 is greater than 100 both the value and the label are set to those
    // 100 characters.
    string			strProcessedText = m_Input.label.processedText;

    if (strProcessedText.Contains("\n"))
    {
      strProcessedText		= strProcessedText.Replace("\n", string.Empty);
    }

    if (100 < strProcessedText.Length)
    {
      strProcessedText		= strProcessedText.Substring(0, 100);
    }

    // The value is written back only when characters were removed, so text already within the
    // limit is left alone.
    if (m_Input.label.text.Length > strProcessedText.Length)
    {
      m_Input.value = m_Input.label.text = strProcessedText;
    }
  }

  //--------------------------------------------------------------------------------
  void SendWhisper(int InUserNo, string InMessage)
  {
    //차단되었다면.....
    if (m_IsBanned)
    {
      // When banned, the localized notice is added to the chat of the current whisper target's
      // room, and nothing goes to the server.
      string		strBannedMesg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_CHAT_BANNED);

      ClassSingleton<ChatManager>.Instance.AddWhisperSystem(ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname(), strBannedMesg);

      if (UIManager.Instance.GetChatMessageListPanel())
      {
        UIManager.Instance.GetChatMessageListPanel().ChangeTab();
      }
    }
    else
    {
      // Without a proxy the whisper is dropped with no message.
      if (null != NetworkClient.Instance.GetProxy())
      {
        NetworkClient.Instance.GetProxy().Whisper(HostID.HostID_Server, RmiContext.SecureReliableSend, InUserNo, InMessage);
      }
    }
  }

  //--------------------------------------------------------------------------------
  public void SetBan(bool InBanned, int InTime)
  {
    // SetBan(false) only clears the flag; no message is posted.
    m_IsBanned = InBanned;

    //차단되었다면.....
    if (m_IsBanned)
    {
      // InTime is put into the localized format string's placeholder.
      string		strBannedMesg = string.Format( ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_CHAT_BANNED), InTime );

      ClassSingleton<ChatManager>.Instance.AddChatSystem(strBannedMesg);

      if (UIManager.Instance.GetChatMessageListPanel())
      {
        UIManager.Instance.GetChatMessageListPanel().ChangeTab();
      }
    }
  }

  //--------------------------------------------------------------------------------
  // Desc     : 입력 상자의 활성화 여부를 변경한다.
  //--------------------------------------------------------------------------------
  public void OnOffInputSelected(bool InSelected)
  {
    if (null != m_Input)
    {
      // Setting isSelected gives or takes keyboard focus in NGUI.
      m_Input.isSelected		= InSelected;
    }
  }

  //--------------------------------------------------------------------------------
  // Desc     : 입력 상자의 오브젝트 활성화 초기화
  //--------------------------------------------------------------------------------
  public void SetActiveInputObj(bool InActive, bool InShowDisableChatting)
  {
    if (null != m_Input)
    {
      // The two objects are set independently; the callers here pass (true, false) to show the
      // input and hide the disabled notice.
      m_Input.gameObject.SetActive(InActive);
    }

    if (null != m_DisableDescObj)
    {
      m_DisableDescObj.SetActive(InShowDisableChatting);
    }
  }

  //--------------------------------------------------------------------------------
  bool ServerChat(HostID remote, RmiContext rmiContext, int nUserNo, string strNickName, string strMessage)
  {
    // The timestamp is the client's clock when the message arrives, not a value sent by the
    // server.
    ClassSingleton<ChatManager>.Instance.AddChatServer(GlobalValue.GetNowHHMM(), nUserNo, strNickName, strMessage);

    if (UIManager.Instance.GetChatMessageListPanel())
    {
      UIManager.Instance.GetChatMessageListPanel().ChangeTab();
    }

    // While the multiplayer wait room is visible, server chat is stored but not shown in the
    // preview; RoomChat does the opposite.
    if (UIManager.Instance.GetMultiPlayWaitRoomCenter() && UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible())
    {
      return true;
    }

    if (UIManager.Instance.GetChattingPreview())
    {
      string			strNewMesg = "[" + strNickName + "] " + strMessage;

      UIManager.Instance.GetChattingPreview().AddMessage(ChatTab.Channel, strNewMesg);
    }

    return true;
  }

  //--------------------------------------------------------------------------------
  bool ServerChatFail(HostID remote, RmiContext rmiContext, int nResult)
  {
    // Only code 139 gets its own text; every other code is shown with its number in the generic
    // format.
    string					strErrorMesg = string.Empty;

    switch (nResult)
    {
      case 139	:
        strErrorMesg		= ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_CHAT_FAIL_PROHIBIT_CHAT);
      break;

      default :
        strErrorMesg		= string.Format( ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_CHAT_FAIL_INVALID_STATE), nResult.ToString() );
      break;
    }

    if (false == string.IsNullOrEmpty(strErrorMesg))
    {
      Messagebox.Instance.Show(strErrorMesg);
    }

    return true;
  }

  //--------------------------------------------------------------------------------
  bool RoomChat(HostID remote, RmiContext rmiContext, byte byTeam, int nUserNo, string strNickName, string strMessage)
  {
    // The team byte is stored with the message and later cast to TeamType for the preview colour.
    ClassSingleton<ChatManager>.Instance.AddChatRoom(byTeam, nUserNo, strNickName, strMessage);

    if (UIManager.Instance.GetChatMessageListPanel())
    {
      UIManager.Instance.GetChatMessageListPanel().ChangeTab();
    }

    // Preview lines and alarms for room chat appear only while the wait room exists and is
    // visible.
    if (UIManager.Instance.GetMultiPlayWaitRoomCenter() == false || UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible() == false)
    {
      return true;
    }

    if (UIManager.Instance.GetChattingPreview())
    {
      string			strNewMesg = "[" + strNickName + "] " + strMessage;

      UIManager.Instance.GetChattingPreview().AddMessage(ChatTab.Room, strNewMesg, (TeamType)byTeam);

      PlayerDB			pDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();

      // The player's own messages raise no alarm.
      if (null != pDB && pDB.GetUserNo() != nUserNo)
      {
        if (UIManager.Instance.GetChattingTopRight())
        {
          if (UIManager.Instance.GetChattingTopRight().IsVisible())
          {
            // When the top panel is visible on another tab, the room sub-alarm is raised, plus the
            // general alarm if the whisper cover is open; when the panel is hidden, only the
            // general alarm is raised.
            if (UIManager.Instance.GetChattingTopRight().GetCurTab() != ChatTab.Room)
            {
              //귓속말 커버가 열려있다면.....일단 알림으로 알려주자.
              if (UIManager.Instance.GetWhisperCover() && UIManager.Instance.GetWhisperCover().IsVisible())
              {
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, true);
              }

              ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_ROOM, true);
            }
          }
          else
          {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, true);
          }
        }
      }
    }

    return true;
  }

  //--------------------------------------------------------------------------------
  bool RoomChatFail(HostID remote, RmiContext rmiContext, int nResult)
  {
    // Every failure code shows the same generic text with the code number.
    string					strErrorMesg = string.Format( ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_CHAT_FAIL_INVALID_STATE), nResult.ToString() );
    Messagebox.Instance.Show(strErrorMesg);

    return true;
  }

  //--------------------------------------------------------------------------------
  bool CreateWhisper(HostID remote, RmiContext rmiContext, int nTargetUserNo)
  {
    //방 생성 요청을 끊는다.
    WaitProgress.Instance.Hide();

    //방생성을 한다.
    ClassSingleton<WhisperRoomManager>.Instance.AddRoom(ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname(), nTargetUserNo);

    // The room is named with the nickname OnChatBtn stored, and the user number from the server is
    // saved so Submit's 1:1 tab whispers to it.
    ClassSingleton<GameDocument>.Instance.SetWhisperTargetUserNo(nTargetUserNo);

    if (UIManager.Instance.GetChattingTopRight())
    {
      UIManager.Instance.GetChattingTopRight().SetVisible(true);
      UIManager.Instance.GetChattingRight().SetVisible(true);

      // The tab is changed only when it is not already on whisper.
      if (UIManager.Instance.GetChattingTopRight().GetCurTab() != ChatTab.Whisper)
      {
        UIManager.Instance.GetChattingTopRight().ChangeTab(ChatTab.Whisper);
      }

      UIManager.Instance.GetChattingTopRight().OnOffNormalWithWhisperRoom(true, false, false);
    }

    if (UIManager.Instance.GetWhisperCover())
    {
      UIManager.Instance.GetWhisperCover().SetVisible(true);
      UIManager.Instance.GetWhisperCover().SetNickname(ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname());
    }

    if (UIManager.Instance.GetChatMessageListPanel())
    {
      UIManager.Instance.GetChatMessageListPanel().ChangeTab();
    }

    if (UIManager.Instance.GetChattingRight())
    {
      UIManager.Instance.GetChattingRight().OnOffInputSelected(true);
      UIManager.Instance.GetChattingRight().SetActiveInputObj(true, false);
    }

    return true;
  }

  //--------------------------------------------------------------------------------
  bool CreateWhisperFail(HostID remote, RmiContext rmiContext, int nResult)
  {
    //방 생성 요청을 끊는다.
    WaitProgress.Instance.Hide();

    // Known codes map to their own messages and the rest show the number; code 155 is handled here
    // but not in WhisperFail.
    switch (nResult)
    {
      case 134		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_INVALID_PLAYER));
        break;

      case 198		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_SENDER_BLOCK_LIST));
        break;

      case 155		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_NOT_EXIST_PLAYER));
        break;

      case 180			:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_OFFLINE));
        break;

      case 101		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_WORLD_SERVER));
        break;

      default :
        string			strErrorMsg = string.Format( ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_WHISPER_CREATE_ROOM_FAIL), nResult );

        Messagebox.Instance.Show(strErrorMsg);
        break;
    }

    return true;
  }

  //--------------------------------------------------------------------------------
  bool Whisper(HostID remote, RmiContext rmiContext, int nUserNo, string strNickName, string strMessage)
  {
    //대상 닉네임을 구한다
    string						strTargetNickname = strNickName;

    //이미 채팅방 안에 존재하고 있는 유저인 경우
    if (ClassSingleton<WhisperRoomManager>.Instance.HasRoomFor(strNickName))
    {
    }
    //대상이 본인인 경우
    else if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetNickname() == strNickName)
    {
      // A message whose sender nickname is the player's own is filed under the current whisper
      // target's room instead of a room for the sender.
      strTargetNickname		= ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname();
    }
    //채팅방 안에 존재하지 않는 유저인 경우
    else
    {
      // A sender with no room gets one, keyed by nickname with the sender's user number.
      ClassSingleton<WhisperRoomManager>.Instance.AddRoom(strNickName, nUserNo);
    }

    // The room key is used for the last message and the log, while the user number and nickname
    // passed to AddChatWhisper stay the sender's.
    ClassSingleton<WhisperRoomManager>.Instance.SetLastMessage(strTargetNickname, strMessage);

    ClassSingleton<ChatManager>.Instance.AddChatWhisper(GlobalValue.GetNowHHMM(), strTargetNickname, nUserNo, strNickName, strMessage);

    if (UIManager.Instance.GetWhisperRoomListPanel())
    {
      UIManager.Instance.GetWhisperRoomListPanel().RefreshUI();
    }

    if (UIManager.Instance.GetChatMessageListPanel())
    {
      UIManager.Instance.GetChatMessageListPanel().ChangeTab();
    }

    if (UIManager.Instance.GetChattingPreview())
    {
      string			strNewMesg = "[" + strNickName + "] " + strMessage;

      UIManager.Instance.GetChattingPreview().AddMessage(ChatTab.Whisper, strNewMesg);

      if (UIManager.Instance.GetChattingTopRight())
      {
        if (UIManager.Instance.GetChattingTopRight().IsVisible())
        {
          PlayerDB		pDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();

          if (null != pDB && pDB.GetUserNo() != nUserNo)
          {
            // No alarm is raised when the whisper cover is open on this sender; otherwise both
            // alarms fire, and they also fire when the top panel is hidden.
            if (UIManager.Instance.GetWhisperCover() && UIManager.Instance.GetWhisperCover().IsVisible() && UIManager.Instance.GetWhisperCover().IsNickname(strNickName))
            {
            }
            else
            {
              ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, true);
              ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_WHISPER, true);
            }
          }
        }
        else
        {
          ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, true);
          ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_WHISPER, true);
        }
      }
    }

    return true;
  }

  //--------------------------------------------------------------------------------
  bool WhisperFail(HostID remote, RmiContext rmiContext, int nResult)
  {
    // Code 139 is handled here but not in CreateWhisperFail; unknown codes show the number in the
    // whisper-failure format.
    switch (nResult)
    {
      case 139			:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_INVALID_STATE));
        break;

      case 134		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_INVALID_PLAYER));
        break;

      case 198		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_SENDER_BLOCK_LIST));
        break;

      case 180			:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_OFFLINE));
        break;

      case 101		:
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_WORLD_SERVER));
        break;

      default :
        string			strErrorMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_WHISPER_FAIL), nResult);

        Messagebox.Instance.Show(strErrorMsg);
        break;
    }

    return true;
  }
}

/*
 * Drives a small balloon menu of actions against one player in a waiting room. The caller stores
 * the target's user number and nickname, then calls ToggleBallon to flip and lay out the buttons
 * and to show the host-only ones. Every button click goes to OnClick, which picks a handler by the
 * clicked object's name. Each handler either sends a request to the server through NetworkClient's
 * proxy or shows a localized failure message. All of them then hide the popup.
 */
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class WaitingRoomPopup : UIBase
{
    // ********************************************************
    // Unity Function
    // ********************************************************
    
	void Awake()
    {
        // OnClick is passed by name as a string, so renaming that method means updating this
        // literal too.
        InitEventDelegate(this, "OnClick");
    }

	void OnDestroy()
    {
        m_SpriteBallon = null;
    }
    
    // ********************************************************
    // Function
    // ********************************************************

    public void SetTargetUserNo(int InUserNo)
    {
        m_TargetUserNo = InUserNo;
    }

    public int GetTargetUserNo()
    {
        return m_TargetUserNo;
    }

    /// <summary>
    /// Read at click time by OnChatBtn. A null or empty nickname makes whisper fail at once with a
    /// message.
    /// </summary>
    public void SetTargetNickname(string InNickname)
    {
        m_TargetNickname = InNickname;
    }

    public string GetTargetNickname()
    {
        return m_TargetNickname;
    }

    /// <summary>
    /// Lays the five buttons out in rows 54 units apart at x = 125 and sizes the balloon for three
    /// or five rows. With InMaster, the balloon is 289 tall and all five buttons show. Without it,
    /// the balloon is 181 tall, which is 108 less, or two rows, and only three buttons show.
    /// </summary>
    public void ToggleBallon(bool InRed, bool InBottom, bool InMaster)
    {
        if (null == m_SpriteBallon)
        {
            return;
        }

        // The bottom variant mirrors the balloon vertically and stacks the buttons upward from its
        // tip. For a master, Detail sits at 250, Chat at 196, Block at 142, ChangeHost at 88 and
        // Ban at 34.
        if (InBottom)
        {
            Vector3 ScaleVec = Vector3.one;
            ScaleVec.y = -1.0f;
            m_SpriteBallon.gameObject.transform.localScale = ScaleVec;
            
            float fHeight = 250.0f;
            // Without host rights the top row drops by two rows (108). Detail then sits at 142,
            // Chat at 88 and Block at 34, so the lowest visible button stays at 34 either way.
            if (false == InMaster)
            {
                fHeight -= 108.0f;
            }
            if (null != m_DetailObj)
            {
                m_DetailObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_ChatObj)
            {
                m_ChatObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_BlockObj)
            {
                m_BlockObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_ChangeHostObj)
            {
                m_ChangeHostObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_BanObj)
            {
                m_BanObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
        }
        else
        {
            Vector3 ScaleVec = Vector3.one;
            
            m_SpriteBallon.gameObject.transform.localScale = ScaleVec;
            
            // The top variant hangs downward from -34: Detail -34, Chat -88, Block -142,
            // ChangeHost -196, Ban -250. The two host-only buttons are last, so hiding them needs
            // no shift.
            float fHeight = -34.0f;
            if (null != m_DetailObj)
            {
                m_DetailObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_ChatObj)
            {
                m_ChatObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_BlockObj)
            {
                m_BlockObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_ChangeHostObj)
            {
                m_ChangeHostObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
            fHeight -= 54.0f;
            if (null != m_BanObj)
            {
                m_BanObj.transform.localPosition = new Vector3(125.0f, fHeight, 0.0f);
            }
        }

        // 289 - 181 = 108, exactly the two host-only rows of 54.
        if (InMaster)
        {
            m_SpriteBallon.height = 289;
        }
        else
        {
            m_SpriteBallon.height = 181;
        }

        // Change-host and ban are available only when ToggleBallon was given InMaster.
        if (null != m_ChangeHostObj)
        {
            m_ChangeHostObj.SetActive(InMaster);
        }

        if (null != m_BanObj)
        {
            m_BanObj.SetActive(InMaster);
        }
    }

    /// <summary>
    /// UIButton.current is NGUI's button that is firing right now. The switch compares its
    /// GameObject name, so renaming a button object in the prefab silently stops its action, and
    /// unknown names do nothing.
    /// </summary>
    public void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[WaitingRoomPopup] OnClick." + UIButton.current.name);
        switch (UIButton.current.name)
        {
            case "DetailBtn":
                {
                    OnDetailBtn();
                    break;
                }

            case "ChatBtn":
                {
                    OnChatBtn();
                    break;
                }

            case "BlockBtn":
                {
                    OnBlockBtn();
                    break;
                }

            case "ChangeHostBtn":
                {
                    OnChangeHostBtn();
                    break;
                }

            case "BanBtn":
                {
                    OnBanBtn();
                    break;
                }

            case "CloseWaitingRoomPopup":
                {
                    if (UIManager.Instance.GetWaitingRoomPopup())
                    {
                        UIManager.Instance.GetWaitingRoomPopup().SetVisible(false);
                    }
                    break;
                }
        }
    }

    // ********************************************************
    // Callback
    // ********************************************************
    void OnDetailBtn()
    {
        // A missing target and a missing proxy both give the same failure message, and the popup
        // hides in every case.
        if (0 < GetTargetUserNo())
        {
            if (null != NetworkClient.Instance.GetProxy())
            {
                NetworkClient.Instance.GetProxy().UserDetail(HostID.HostID_Server, RmiContext.SecureReliableSend, GetTargetUserNo());
            }
            else
            {
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_USER_DETAIL_FAIL));
            }
        }
        else
        {
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_USER_DETAIL_FAIL));
        }
        SetVisible(false);
    }

    void OnChatBtn()
    {
        if (string.IsNullOrEmpty(GetTargetNickname()))
        {
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_DISABLE));
        }
        else
        {
            if (null != NetworkClient.Instance.GetProxy())
            {
                // When a whisper room already exists for this nickname, no request is sent. The
                // chat panels are shown and switched to the whisper tab, and the target's nickname
                // and number are stored in GameDocument.
                if (ClassSingleton<WhisperRoomManager>.Instance.HasRoomFor(GetTargetNickname()))
                {
                    UIManager.Instance.GetChattingTopRight().SetVisible(true);
                    UIManager.Instance.GetChattingRight().SetVisible(true);

                    if (UIManager.Instance.GetChattingTopRight())
                    {
                        UIManager.Instance.GetChattingTopRight().SetCurTab(ChatTab.Whisper);
                    	//귓속말 상대 기억해둠
                        ClassSingleton<GameDocument>.Instance.SetWhisperRoomTargetNickname(GetTargetNickname());
                        // The user number is read from this popup's own target.
                        ClassSingleton<GameDocument>.Instance.SetWhisperTargetUserNo(GetTargetUserNo());
                        UIManager.Instance.GetChattingTopRight().ChangeTab(ChatTab.Whisper);
                    }

                    if (UIManager.Instance.GetChatMessageListPanel())
                    {
                        UIManager.Instance.GetChatMessageListPanel().ChangeTab();
                    }

                    if (UIManager.Instance.GetChattingRight())
                    {
                        UIManager.Instance.GetChattingRight().OnOffInputSelected(false);
                    }
                }
                else
                {
                	// 해당 룸이 없을경우 서버에 요청하여 생성
                    ClassSingleton<GameDocument>.Instance.SetWhisperRoomTargetNickname(GetTargetNickname());

                    // The indicator is shown with no timeout, so it stays up until a Hide call
                    // somewhere.
                    WaitProgress.Instance.Show();
                    NetworkClient.Instance.GetProxy().CreateWhisper(HostID.HostID_Server, RmiContext.SecureReliableSend, GetTargetNickname());
                }
            }
            else
            {
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_FAIL_DISABLE));
            }
        }
        SetVisible(false);
    }

    void OnBlockBtn()
    {
        // Follows the same pattern as OnDetailBtn: a user number above zero and a proxy are
        // needed, otherwise a block-failure message shows.
        if (0 < GetTargetUserNo())
        {
            if (null != NetworkClient.Instance.GetProxy())
            {
                NetworkClient.Instance.GetProxy().BlockUser(HostID.HostID_Server, RmiContext.SecureReliableSend, GetTargetUserNo());
            }
            else
            {
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_BLOCK));
            }
        }
        else
        {
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_BLOCK));
        }
        SetVisible(false);
    }

    void OnChangeHostBtn()
    {
        // Sends the current target number to the server as the new room master.
        NetworkClient.Instance.GetProxy().ChangeRoomMaster(HostID.HostID_Server, RmiContext.SecureReliableSend, GetTargetUserNo());
        SetVisible(false);
    }

    void OnBanBtn()
    {
        // Asks the server to kick the current target from the room.
        NetworkClient.Instance.GetProxy().KickRoomPlayer(HostID.HostID_Server, RmiContext.SecureReliableSend, GetTargetUserNo());
        SetVisible(false);
    }

    // ********************************************************
    // Variable
    // ********************************************************

    [SerializeField]
    private UISprite m_SpriteBallon = null;
    /// <summary>
    /// Each of these button objects is moved by ToggleBallon and is optional: a null reference just
    /// skips that button.
    /// </summary>
    [SerializeField]
    private GameObject m_DetailObj = null;
    [SerializeField]
    private GameObject m_ChatObj = null;
    [SerializeField]
    private GameObject m_BlockObj = null;
    [SerializeField]
    private GameObject m_ChangeHostObj = null;
    [SerializeField]
    private GameObject m_BanObj = null;
	//대상USN
    private int m_TargetUserNo = 0;
	//대상닉
    private string m_TargetNickname = string.Empty;
}

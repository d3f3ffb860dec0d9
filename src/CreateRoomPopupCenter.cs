/*
 * Room-creation popup that lets the player pick a public, private or practice room and then asks
 * the server to create it. The toggle handlers store the room type and password in GameDocument's
 * local settings as the selection changes, and they show or hide the no-record label. The
 * game-mode handlers show the room-type section for death match and round match and hide it for
 * zombie attack. OnEnable resets the popup to public each time it opens. OnClick reads every local
 * setting at once to build the room options it sends.
 */
using UnityEngine;

public class CreateRoomPopupCenter : UIBase {
    [SerializeField] private UIToggle m_Public;
    [SerializeField] private UIToggle m_Private;
    [SerializeField] private UIToggle m_Practice;
    [SerializeField] private UILabel m_LabelNoRecord;
    [SerializeField] private GameObject m_ZombieAttack;
    [SerializeField] private GameObject m_RoomType;

    void Awake()
    {
        // Routes button clicks on this popup to OnClick, which switches on the clicked button's
        // name.
        InitEventDelegate(this, "OnClick");
    }

    void OnDestroy()
    {
        m_Public = null;
        m_Private = null;
        m_Practice = null;
        m_LabelNoRecord = null;
    }

    /// <summary>
    /// Each opening starts from the public choice, with the no-record label hidden and the
    /// zombie-attack option shown, so an earlier private or practice choice is not shown again.
    /// </summary>
    void OnEnable()
    {
        if (null != m_Public)
        {
            m_Public.Set(true, true);
        }

        if (null != m_Private)
        {
            m_Private.Set(false, true);
        }

        if (null != m_Practice)
        {
            m_Practice.Set(false, true);
        }

        if (null != m_LabelNoRecord)
        {
            m_LabelNoRecord.enabled = false;
        }

        if (null != m_ZombieAttack)
        {
            m_ZombieAttack.SetActive(true);
        }
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + this.name);
            return;
        }

        Logger.on("[CreateRoomPopupCenter] OnClick." + UIButton.current.name);
        switch(UIButton.current.name)
        {
   	    case "CreateBtn":
            // Zombie attack rooms are always created as practice rooms with no password, whatever
            // the room-type toggles say.
            if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
            {
                GameDocument.Instance.SetLocalRoomType(RoomType.Practice);
                GameDocument.Instance.SetLocalPassword(string.Empty);   
            }

				// Sends the request to the server over the secure reliable channel. Every option
				// field is read from GameDocument at this moment, so the room gets the settings
				// last written by the toggle handlers. The room type enum is narrowed to a byte.
				NetworkClient.Instance.GetProxy().CreateRoom(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, 
				                                         new ShareType.S_ROOM_OPTION() 
				                                         {
				                                         			eMatchType = GlobalValue.GetMatchTypeByGameType(GameDocument.Instance.GetLocalGameType()), 
				                                                    nMapIndex = GameDocument.Instance.GetLocalMapIndex(), 
				                                                    bIntrusion = GameDocument.Instance.GetLocalIntrusion(), 
				                                                    bTeamBalance = GameDocument.Instance.GetLocalTeamBalance(), 
				                                                    byType = (byte)GameDocument.Instance.GetLocalRoomType(), 
				                                                    strPassword = GameDocument.Instance.GetLocalPassword()
				                                                 });

            // Shows the wait indicator and hides the popup right after sending; nothing here waits
            // for a reply.
            WaitProgress.Instance.Show();

            UIManager.Instance.GetCreateRoomPopupCenter().SetVisible(false);

            break;
        case "CloseBtn":
            // Closing only hides the popup and leaves the local room settings as they are.
            UIManager.Instance.GetCreateRoomPopupCenter().SetVisible(false);
            break;
        }
    }

    /// <summary>
    /// Toggle handlers run on both the on and the off change. Only the toggle turning on acts, so
    /// the toggle being switched off in the same change leaves the settings alone.
    /// </summary>
    public void OnChangePublic()
    {
        if (!UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            GameDocument.Instance.SetLocalRoomType(RoomType.Public);
            GameDocument.Instance.SetLocalPassword(string.Empty);

            if (null != m_LabelNoRecord)
            {
                m_LabelNoRecord.enabled = false;
            }
        }
    }

    public void OnChangePrivate()
    {
        if (!UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            GameDocument.Instance.SetLocalRoomType(RoomType.Private);
            // Random.Range with int bounds excludes the upper bound, so the password is a
            // four-digit number from 1000 to 9998.
            GameDocument.Instance.SetLocalPassword(Random.Range(1000, 9999).ToString());

            if (null != m_LabelNoRecord)
            {
                m_LabelNoRecord.enabled = true;
            }
        }
    }

    public void OnChangePractice()
    {
        if (!UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            GameDocument.Instance.SetLocalRoomType(RoomType.Practice);
            GameDocument.Instance.SetLocalPassword(string.Empty);

            if (null != m_LabelNoRecord)
            {
                // Practice rooms show the no-record label, except in zombie attack mode.
                if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
                {
                    m_LabelNoRecord.enabled = false;
                }
                else
                {
                    m_LabelNoRecord.enabled = true;
                }
            }
        }
    }

    public void OnToggleDeathMatch()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        // Death match and round match both bring back the room-type section that zombie attack
        // hides.
        if (UIToggle.current.value && null != m_RoomType)
        {
            m_RoomType.SetActive(true);
        }
    }

    public void OnToggleRoundMatch()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value && null != m_RoomType)
        {
            m_RoomType.SetActive(true);
        }
    }

    public void OnToggleZombieAttack()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        // Zombie attack hides the room-type section and the no-record label, which fits the
        // practice room that OnClick forces for this mode.
        if (UIToggle.current.value && null != m_RoomType)
        {
            m_RoomType.SetActive(false);
            m_LabelNoRecord.enabled = false;
        }
    }
}

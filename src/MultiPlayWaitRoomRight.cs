/*
 * Drives the right-hand panel of the multiplayer wait room: it fills the map, mode, room number,
 * room type and password labels from GameDocument and MapInfoManager, and routes button clicks by
 * button name. An AutoReady coroutine runs once per frame and adds unscaled time to m_Readytime.
 * For the room master in a startable public room, it sends Start after m_AutoStart seconds. For
 * other players, it sends Ready after m_AutoReadyTime seconds while the master and they are both
 * waiting. UpdateRoomSetting, the team-change click and many coroutine branches reset the same
 * m_Readytime. OnReadyBtn serves both the Ready button and the timers.
 */
using UnityEngine;
using System.Collections;

public class MultiPlayWaitRoomRight: UIBase
{
    public UISprite m_MapImage;
    public UILabel MapName;
    public UILabel ModeGoal;
    public UILabel ModeName;
    public UILabel RoomNumber;
    public UILabel m_RoomType;
    public UILabel Password;
    public UILabel ReadyCount;
    [SerializeField] UILabel m_LabelExplain;
    [SerializeField] GameObject m_BtnMapSetting;
    [SerializeField] GameObject m_BtnChangeTeam;
    [SerializeField] GameObject m_BtnInvite;
    [SerializeField] UISprite m_SpriteInvite;
    /// <summary>
    /// Looked up by GameObject name in Awake; AutoReady, OnOpenInven and OnReadyBtn check it for
    /// null before use, but the map-setting click path calls it directly.
    /// </summary>
    SceneLobby m_SceneLobby = null;

    /// <summary>
    /// Seconds counted by AutoReady; any value above zero means a countdown is running, and
    /// resetting it to 0 restarts that countdown.
    /// </summary>
    private float m_Readytime = 0.0f;
    /// <summary>
    /// Threshold in seconds for a non-master player's automatic Ready.
    /// </summary>
    private float m_AutoReadyTime = 30.0f;
    /// <summary>
    /// Threshold in seconds for the master's automatic Start.
    /// </summary>
    private float m_AutoStart = 7.0f;
    /// <summary>
    /// Handle kept so OnEnable can stop the previous AutoReady before starting a new one.
    /// </summary>
    private Coroutine m_AutoReadyRoutine = null;

    /// <summary>
    /// The `new` keyword hides the base class's Awake, and this method does not call it.
    /// </summary>
    new void Awake()
    {
        m_SceneLobby = GameObject.Find("SceneLobby").GetComponent<SceneLobby>();
        InitEventDelegate(this, "OnClick");
    }

    /// <summary>
    /// Clears the serialized UI references only; m_SceneLobby and m_AutoReadyRoutine are left as
    /// they are.
    /// </summary>
    void OnDestroy()
    {
        m_MapImage = null;
        MapName = null;
        ModeGoal = null;
        ModeName = null;
        RoomNumber = null;
        m_RoomType = null;
        Password = null;
        ReadyCount = null;
        m_LabelExplain = null;
        m_BtnMapSetting = null;
        m_BtnChangeTeam = null;
        m_BtnInvite = null;
        m_SpriteInvite = null;
    }

    void OnEnable()
    {
        // Room labels are refreshed and the countdown restarted only when the current scene is
        // named SceneLobby; RefreshExplain below runs in every scene.
        if( "SceneLobby" == GameDocument.Instance.GetScene().name)
        {
            UpdateRoomSetting();

            // Reset before restarting so a fresh countdown always begins from zero.
            m_Readytime = 0;
            if (null != m_AutoReadyRoutine)
            {
                StopCoroutine(m_AutoReadyRoutine);
            }
            m_AutoReadyRoutine = StartCoroutine( AutoReady());
        }

        RefreshExplain();
    }

    /// <summary>
    /// A label refresh reruns the whole enable path, so it also restarts AutoReady. Any running
    /// AutoReady coroutine is stopped first, so only one countdown stays active.
    /// </summary>
    public override void RefreshLabel()
    {
        OnEnable();
    }

    private void RefreshExplain()
    {
        // Zombie Attack takes priority over room type, so a Zombie Attack practice room still
        // shows the Zombie Attack text; every other non-practice room shows the battle text.
        if (null != m_LabelExplain)
        {
            if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
            {
                m_LabelExplain.text = LanguageManager.Instance.Get(ETextCode.CM_WAITROOM_EXPLAIN_ZOMBIE_ATTACK);
            }
            else if (GameDocument.Instance.GetLocalRoomType() == RoomType.Practice)
            {
                m_LabelExplain.text = LanguageManager.Instance.Get(ETextCode.CN_WAITROOM_EXPLAIN_PRACTICE);
            }
            else
            {
                m_LabelExplain.text = LanguageManager.Instance.Get(ETextCode.CN_WAITROOM_EXPLAIN_BATTLE);
            }
        }
    }

    public void UpdateRoomSetting()
    {
        // When no map data is found the map labels keep their old text, but the room number, room
        // type and password below are still updated.
        MapInfoData mapInfo = MapInfoManager.Instance.GetData(GameDocument.Instance.GetLocalMapIndex());
        if(null != mapInfo)
        {
            if (null != m_MapImage)
            {
                // D2 pads the thumbnail index to at least two digits, for example 3 becomes
                // "map_03" and 12 stays "map_12".
                m_MapImage.spriteName = string.Format("map_{0:D2}", mapInfo.m_ThumbnailIndex);
            }
            if (null != MapName)
            {
                MapName.text = LanguageManager.Instance.Get(mapInfo.m_MapNameIndex);
            }
            if (null != ModeGoal)
            {
                // Practice rooms show no mode goal.
                if (GameDocument.Instance.GetLocalRoomType() == RoomType.Practice)
                {
                    ModeGoal.text = string.Empty;
                }
                else
                {
                    ModeGoal.text = LanguageManager.Instance.Get(mapInfo.m_ModeGoalIndex);
                }
            }
            if (null != ModeName)
            {
                ModeName.text = LanguageManager.Instance.Get(mapInfo.m_ModeNameIndex);
            }
        }


        if (null != RoomNumber)
        {
            RoomNumber.text = GameDocument.Instance.GetEnterRoomNumber().ToString();
        }

        // m_RoomType is written only inside this Password check. A room type other than Private,
        // Public or Practice leaves both labels unchanged.
        if (null != Password)
        {
            if (GameDocument.Instance.GetLocalRoomType() == RoomType.Private)
            {
                // A private Zombie Attack room hides its password even though the room is private.
                if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
                {
                    Password.text = string.Empty;
                }
                else
                {
                    Password.text = GameDocument.Instance.GetLocalPassword();
                }
                m_RoomType.text = LanguageManager.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PRIVATE);
            }
            else if (GameDocument.Instance.GetLocalRoomType() == RoomType.Public)
            {
                Password.text = string.Empty;
                m_RoomType.text = LanguageManager.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PUBLIC);
            }
            else if (GameDocument.Instance.GetLocalRoomType() == RoomType.Practice)
            {
                Password.text = string.Empty;
                // A Zombie Attack practice room is labelled as private rather than practice.
                if (GameDocument.Instance.IsLocalGameType(GameType.ZombieAttack))
                {
                    m_RoomType.text = LanguageManager.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PRIVATE);
                }
                else
                {
                    m_RoomType.text = LanguageManager.Instance.Get(ETextCode.CN_ROOMLIST_OPEN_PRACTICE);
                }
            }
        }

        RefreshExplain();

        // Any change to the settings restarts a running auto-ready or auto-start countdown.
        m_Readytime = 0;
    }

    void OnClick()
    {
        // Clicks that arrive without a current NGUI button are logged and ignored.
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[MultiPlayWaitRoomRight] OnClick." + UIButton.current.name);

        // Routing depends on the clicked GameObject's name, so renaming a button in the scene
        // silently disconnects it from its handler.
        switch (UIButton.current.name)
        {
            case "MapSettingBtn":
            {
                // Only the room master may open the map-setting popup.
                if (false == m_SceneLobby.IsMasterSelf())
                {
                    return;
                }

                // Map index 1 is replaced with 0 before the popup opens.
                if(1 == GameDocument.Instance.GetLocalMapIndex())
                {
                    GameDocument.Instance.SetLocalMapIndex(0);
                }

                UIManager.Instance.GetChangeRoomPopupCenter().SetVisible(true);
            }
            break;

            case "BtnInven":
            {
                OnOpenInven();
            }
            break;
            case "ChangeBtn":
            {
                // Both byte arguments below are read after InverseTeam, so the request carries the
                // already flipped local team. The local team changes before the server answers.
                m_Readytime       = 0.0f;
                InverseTeam();
                NetworkClient.Instance.GetProxy().ChangeRoomPosition(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend,
                                                (byte)GameDocument.Instance.GetTeamType(),
                                                (byte)UIManager.Instance.GetMultiPlayWaitRoomCenter().FindOtherSideBlankSlot(GameDocument.Instance.GetTeamType()));
            }
            break;
            case "InviteBtn":
            {
                // The invite button only shows an in-progress message box.
                Messagebox.Instance.Show(LanguageManager.Instance.Get(ETextCode.CN_IN_PROGRESS), null);
            }
            break;
            case "ReadyBtn":
            {
                OnReadyBtn();
            }
            break;
        }
    }

    IEnumerator AutoReady()
    {
        while (true)
        {
            // The wait comes first, so the body runs once per frame starting on the frame after
            // the coroutine begins.
            yield return null;
            if (null == m_SceneLobby)
            {
                continue;
            }

            //Master
            int nPlayerListMasterUserNo = RoomManager.Instance.GetMasterUserNo();
            // The master is identified by comparing the room list's master user number with the
            // local player's.
            if(GameDocument.Instance.GetPlayerDB().GetUserNo() == nPlayerListMasterUserNo)
            {
                // The master never sees the ReadyCount text; the master's countdown goes to the
                // master warning instead.
                ReadyCount.text = string.Empty;

                // Auto-start applies only to public rooms in which SceneLobby reports that
                // starting is allowed.
                if (GameDocument.Instance.GetLocalRoomType() == RoomType.Public &&
                        m_SceneLobby.IsEnableStart())
                {
                    // Despite the name, this flag is also set while the chat panel is visible;
                    // either panel pauses auto-start, resets the timer and hides the warning with
                    // -1.
                    bool isOpenedChangeRoomPopup = false;
                    if (UIManager.Instance.GetChangeRoomPopupCenter() && UIManager.Instance.GetChangeRoomPopupCenter().IsVisible())
                    {
                        isOpenedChangeRoomPopup = true;
                    }
                    if (UIManager.Instance.GetChattingRight() && UIManager.Instance.GetChattingRight().IsVisible())
                    {
                        isOpenedChangeRoomPopup = true;
                    }

                    if (isOpenedChangeRoomPopup)
                    {
                        m_Readytime = 0;
                        if(UIManager.Instance.GetMasterWarning())
                        {
                            UIManager.Instance.GetMasterWarning().Set(-1);
                        }
                    }
                    else
                    {
                        // Unscaled time keeps the countdown running even if Time.timeScale is
                        // changed.
                        m_Readytime += Time.unscaledDeltaTime;
                        // Once more than 7 seconds have built up, the timer resets, the warning
                        // hides, and OnReadyBtn sends Start on the master's behalf.
                        if (m_Readytime > m_AutoStart)
                        {
                            m_Readytime = 0;

                            if (UIManager.Instance.GetMasterWarning())
                            {
                                UIManager.Instance.GetMasterWarning().Set(-1);
                            }

                            OnReadyBtn();
                        }
                    }

                    // The warning shows whole seconds left, for example m_Readytime 2.4 gives 7 -
                    // 2 = 5. After an auto-start the timer is 0, so the -1 set above stays.
                    if (0 < m_Readytime &&
                        UIManager.Instance.GetMasterWarning())
                    {
                        UIManager.Instance.GetMasterWarning().Set((int)(m_AutoStart - Mathf.Floor(m_Readytime)));
                    }
                }
                else
                {
                    ReadyCount.text = string.Empty;
                    m_Readytime = 0;
                    if(UIManager.Instance.GetMasterWarning())
                    {
                        UIManager.Instance.GetMasterWarning().Set(-1);
                    }
                }
            }
            //Slave
            else
            {
                // While the master's state is battle, a non-master has no countdown.
                if (ShareType.E_ROOM_PLAYER_STATE.E_BATTLE == m_SceneLobby.GetPlayerState(nPlayerListMasterUserNo))
                {
                    ReadyCount.text = string.Empty;
                    m_Readytime = 0;
                }
                else if(ShareType.E_ROOM_PLAYER_STATE.E_WAIT == m_SceneLobby.GetPlayerState(nPlayerListMasterUserNo))
                {
                    // While the weapon panel is visible the timer neither advances nor resets, and
                    // the label keeps its last value.
                    if (UIManager.Instance.GetWeaponRight() && UIManager.Instance.GetWeaponRight().IsVisible())
                    {
                    }
                    else if (ShareType.E_ROOM_PLAYER_STATE.E_WAIT == m_SceneLobby.GetPlayerState(GameDocument.Instance.GetPlayerDB().GetUserNo()))
                    {
                        // With the 30-second limit, m_Readytime 12.7 shows 30 - 12 = 18 seconds,
                        // formatted by GlobalValue.GetSecondMMSS.
                        m_Readytime += Time.unscaledDeltaTime;
                        if (m_Readytime > m_AutoReadyTime)
                        {
                            // The timer is zeroed right after Ready is sent, so the check below
                            // skips and the label stays empty.
                            OnReadyBtn();
                            m_Readytime = 0;
                            ReadyCount.text = string.Empty;
                        }

                        if (0 < m_Readytime)
                        {
                            ReadyCount.text = GlobalValue.GetSecondMMSS((int)(m_AutoReadyTime - Mathf.Floor(m_Readytime)));
                        }
                    }
                    else
                    {
                        ReadyCount.text = string.Empty;
                        m_Readytime = 0;
                    }
                }
                else
                {
                    // Any other master state clears the countdown.
                    ReadyCount.text = string.Empty;
                    m_Readytime = 0;
                }
            }
        }
    }

    void OnOpenInven()
    {
        if (null == m_SceneLobby)
        {
            return;
        }

        // A master goes straight to the inventory. A ready non-master is first un-readied and has
        // their buttons re-enabled, so opening the inventory never leaves them marked ready.
        if (true == m_SceneLobby.IsMaster(GameDocument.Instance.GetPlayerDB().GetUserNo()))
        {
        }
        else
        {
            ShareType.E_ROOM_PLAYER_STATE eState = m_SceneLobby.GetPlayerState(GameDocument.Instance.GetPlayerDB().GetUserNo());
            if (ShareType.E_ROOM_PLAYER_STATE.E_READY == eState && NetworkClient.Instance.GetProxy() != null)
            {
                NetworkClient.Instance.GetProxy().UnReady(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
                OnOffButtons(true);
            }
        }

        // The order is: switch the lobby to inventory mode, refresh the tabs, then hide chat.
        m_SceneLobby.SetLobbyMode(SceneLobby.LobbyMode.Inven);
        m_SceneLobby.RefreshTab();
        m_SceneLobby.OnOffChatting(false);
    }

    void OnReadyBtn()
    {
        if (null == m_SceneLobby)
        {
            return;
        }

        if (true == m_SceneLobby.IsMaster(GameDocument.Instance.GetPlayerDB().GetUserNo()))
        {
            // A practice room lets the master start even when IsEnableStart is false.
            if ((true == m_SceneLobby.IsEnableStart()) || GameDocument.Instance.GetLocalRoomType() == RoomType.Practice)
            {
                NetworkClient.Instance.GetProxy().Start(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
                // The progress overlay is shown after the Start request has been sent.
                WaitProgress.Instance.Show();
            }
        }
        else
        {
            int nPlayerListMasterUserNo = RoomManager.Instance.GetMasterUserNo();
            // While the master is waiting, the button toggles: READY sends UnReady and enables the
            // buttons, WAIT sends Ready and disables them, and any other state is only logged.
            if (ShareType.E_ROOM_PLAYER_STATE.E_WAIT == m_SceneLobby.GetPlayerState(nPlayerListMasterUserNo))
            {
                ShareType.E_ROOM_PLAYER_STATE ePlayerState = m_SceneLobby.GetPlayerState(GameDocument.Instance.GetPlayerDB().GetUserNo());
                if (ShareType.E_ROOM_PLAYER_STATE.E_READY == ePlayerState)
                {
                    if (NetworkClient.Instance.GetProxy() != null)
                    {
                        NetworkClient.Instance.GetProxy().UnReady(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
                        OnOffButtons(true);
                    }
                }
                else if (ShareType.E_ROOM_PLAYER_STATE.E_WAIT == ePlayerState)
                {
                    if (NetworkClient.Instance.GetProxy() != null)
                    {
                        NetworkClient.Instance.GetProxy().Ready(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
                        OnOffButtons(false);
                    }
                }
                else // ETC
                {
                    Logger.on("[MultiPlayWaitRoomRight] OnReadyBtn." + ePlayerState.ToString());
                }
            }
            else
            {
                // When the master is not waiting, a non-master sends the same Start request that
                // the master sends.
                if (NetworkClient.Instance.GetProxy() != null)
                {
                    NetworkClient.Instance.GetProxy().Start(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
                    WaitProgress.Instance.Show();
                }
            }
        }   
    }

    void InverseTeam()
    {
        // Only blue and red are swapped; any other TeamType is left unchanged.
        if (TeamType.blue == GameDocument.Instance.GetTeamType())
        {
            GameDocument.Instance.SetTeamType(TeamType.red);
        }
        else if (TeamType.red == GameDocument.Instance.GetTeamType())
        {
            GameDocument.Instance.SetTeamType(TeamType.blue);
        }
    }

    /// <summary>
    /// InOn controls the change-team and invite buttons. The map-setting button follows master
    /// status whatever InOn is, and invite stays off in practice rooms.
    /// </summary>
    public void OnOffButtons(bool InOn)
    {
        // A missing PlayerDB counts as not master, so map setting is disabled.
        bool IsMaster = false;
        PlayerDB playerDB = GameDocument.Instance.GetPlayerDB();
        if (null != playerDB)
        {
            if(RoomManager.Instance.IsPlayerListMasterByUserNo(playerDB.GetUserNo()))
            {
                IsMaster = true;
            }
        }
        OnOffButton(m_BtnMapSetting, IsMaster);
        OnOffButton(m_BtnChangeTeam, InOn);
        if (GameDocument.Instance.GetLocalRoomType() == RoomType.Practice)
        {
            OnOffButton(m_BtnInvite, false);
        }
        else
        {
            OnOffButton(m_BtnInvite, InOn);
        }
    }

    void OnOffButton(GameObject InGO, bool InOn)
    {
        if(null == InGO)
        {
            return;
        }

        // Disabling the collider blocks clicks. Only the first UISprite found, searching the
        // object itself and then its children, is tinted white or gray to show the state.
        Collider collider = InGO.GetComponent<Collider>();
        if (null != collider)
        {
            collider.enabled = InOn;
        }
        UISprite uiSprite = InGO.GetComponentInChildren<UISprite>();
        if (null != uiSprite)
        {
            if(InOn)
            {
                uiSprite.color = Color.white;
            }
            else
            {
                uiSprite.color = Color.gray;
            }
        }
    }
}

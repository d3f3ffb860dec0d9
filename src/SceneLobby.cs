/*
 * Drives the lobby scene. Every lobby button click goes through one OnClick switch, and the panels
 * are swapped according to a LobbyMode value kept in m_LobbyMode. Two team mannequins are rendered
 * into a texture shown by the lobby character UI. InitStub binds the scene's methods as the
 * server-to-client RMI handlers on the shared network stub, and DestroyStub puts most of them
 * back. Most buttons only send a request and show the wait spinner; the matching server callback
 * (EnterMain, EnterShop, EnterSelectRoom, EnterRoom) hides it, calls SetLobbyMode and then
 * RefreshTab, which shows and hides the panels for the new mode. The room list is kept in
 * m_RoomLists by room number, while room slots and room players are kept in RoomManager.
 */
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로그인과 연결된 로비씬.
/// </summary>
public class SceneLobby : SceneBase
{
    /// <summary>
    /// Selects which set of panels the lobby shows. RefreshTab switches on it, and SetLobbyMode
    /// restarts the background music only when the value moves into or out of Room. Home has no
    /// branch of its own in RefreshTab; it and any value without a case fall into the default
    /// branch. OnClick never sets Friend, though RefreshTab has a branch for it.
    /// </summary>
    public enum LobbyMode
    {
        Home = 0,
        Inven,
        Shop,
        Friend,
        RoomList,
        Room,
    }
    /// <summary>
    /// Cache name received with EnterGameServer. It is held only until OnOpenServer sends it back
    /// inside ReturnLogin, once the connection to the new game server has succeeded.
    /// </summary>
    private string              m_strCacheName                      = string.Empty;
    /// <summary>
    /// Cache key paired with m_strCacheName. It is written in EnterGameServer and read in
    /// OnOpenServer, so the two always travel together to the new server.
    /// </summary>
    private string              m_strCacheKey                       = string.Empty;
    /// <summary>
    /// Read by RefreshTab, PlayBGM, OnClick and the shop buttons. CloseBtn and the DiaUi and CoinUi
    /// cases branch on it, so it must still hold the mode the player came from when those clicks
    /// arrive.
    /// </summary>
    private LobbyMode           m_LobbyMode                         = LobbyMode.Home;      // 상점이나 인벤으로 가기 전에 비우지 마세요.
    /// <summary>
    /// Tab that CoEnterShop opens after the server confirms EnterShop. Every path that requests
    /// EnterShop sets it first with SetShopTab, because the tab is chosen at request time but
    /// applied only when the reply arrives.
    /// </summary>
    private ShopTop.ShopTab     m_EnterShopTab                      = ShopTop.ShopTab.GachaTab;
    /// <summary>
    /// Weapon sub tab for the shop, stored by SetShopTabSub before each EnterShop request and
    /// handed out through GetShopTabSub.
    /// </summary>
    private Shop_WeaponTop.ShopWeaponTab m_EnterShopTabSub          = Shop_WeaponTop.ShopWeaponTab.Main;
    /// <summary>
    /// True while the room list is the player's base screen. RefreshTab's RoomList branch sets it
    /// and its default (Home) branch clears it; Inven, Shop and Room leave it alone, so HomeButton
    /// and CloseBtn can still tell whether to return through the server.
    /// </summary>
    private bool                m_IsRoomList                        = false;
    /// <summary>
    /// Scene object named "3D Character", found by CoLoadMannequin. ChangeWeapon and
    /// ChangeCharacter return early while it is null, so no 3D work happens before it is found.
    /// </summary>
    private GameObject          m_3DCharacterObj                    = null;
    /// <summary>
    /// Animation component on the "Base" child of the 3D character. ChangeCharacterPlace plays the
    /// forward clips on it and does nothing while it is null.
    /// </summary>
    private Animation           m_3DCharacterBaseAnim               = null;
    private GameObject          m_3DCameraObj                       = null;
    /// <summary>
    /// Camera under the 3D character that renders into a new RenderTexture. CoLoadModel returns at
    /// once while it is null, so no mannequin can load without it.
    /// </summary>
    private Camera              m_3DCamera                          = null;
    /// <summary>
    /// When false, the next ChangeCharacterPlace plays the Red_forward clip; when true,
    /// Blue_forward. Each clip that actually starts flips the flag. GetCurMannequin returns blue
    /// while it is true and red while it is false, and ChangeCharacter uses it to decide which team
    /// is loaded as enabled.
    /// </summary>
    private bool                m_CharacterPlace                    = false;
    /// <summary>
    /// Two slots indexed by (int)TeamType. CoLoadModel fills a slot once that team's mannequin has
    /// finished loading, and ChangeWeapon checks both the index bound and a null slot before using
    /// it.
    /// </summary>
    private Mannequin[]         m_Mannequin                         = new Mannequin[2];
    /// <summary>
    /// Rooms shown by the room list panel, keyed by room number. AddRoom and UpdateRoom replace
    /// whole entries. UpdateRoomPlayerCount and UpdateRoomStatus read an entry, change fields on
    /// that value and store it back under the same key. OnDestroy hands it to
    /// Util.DestroyDictionary.
    /// </summary>
    public Dictionary<int, ShareType.S_ROOM_INFO> m_RoomLists = new Dictionary<int, ShareType.S_ROOM_INFO>();

    /// <summary>
    /// Base setup runs first, then rendering is left uncapped, then three EventController listeners
    /// are added. OnDestroy removes the same three delegates.
    /// </summary>
    private void Awake()
    {
        Initialize();       // 반드시 base 와 인자가 없는 이것으로 호출할 것.

        // With vSync count 0, Unity uses targetFrameRate, and -1 there means the platform's
        // default frame rate.
        QualitySettings.vSyncCount          = 0;
        Application.targetFrameRate         = -1;

        // Each listener added here has a matching DeleteEventListener in OnDestroy. NeedShopPopup
        // also removes itself when it fires while this object is inactive.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, OnChangeEquip);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.NOT_ENOUGH_COST, NeedShopPopup);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.OPEN_CHATTING, OnEventChatting);
    }

    /// <summary>
    /// Teardown in the reverse direction of Awake: listeners first, then the 3D references, then
    /// the mannequin array and room dictionary through the Util helpers, and finally the base
    /// Destroy.
    /// </summary>
    private void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, OnChangeEquip);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.NOT_ENOUGH_COST, NeedShopPopup);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.OPEN_CHATTING, OnEventChatting);

        // Only the references are dropped here; the scene objects they point to are not destroyed
        // by this code.
        m_3DCharacterObj = null;
        m_3DCharacterBaseAnim = null;
        m_3DCameraObj = null;
        m_3DCamera = null;
        Util.DestroyArray(ref m_Mannequin);
        Util.DestroyDictionary(ref m_RoomLists);

        // Base teardown runs last, after this scene has released its own listeners and containers.
        Destroy();
    }

    /// <summary>
    /// Points each server-to-client handler on the shared stub at a method of this scene, so lobby
    /// messages reach this object while it is alive. Handlers must be assigned before any of these
    /// messages arrive, or the stub keeps whatever it held before.
    /// </summary>
    protected override void InitStub()
    {
        // The same stub object is changed in place; DestroyStub later writes the earlier handlers
        // back into it.
        StoC.Stub stub = NetworkClient.Instance.GetStub();
        stub.ReturnLogin                                = new StoC.Stub.ReturnLoginDelegate(ReturnLogin);
        stub.EnterGameServer                            = new StoC.Stub.EnterGameServerDelegate(EnterGameServer);
        stub.EnterGameServerFail                        = new StoC.Stub.EnterGameServerFailDelegate(EnterGameServerFail);
        stub.AllClearGameServer                         = new StoC.Stub.AllClearGameServerDelegate(AllClearGameServer);
        stub.InitGameServer                             = new StoC.Stub.InitGameServerDelegate(InitGameServer);
        // AddGameServer uses the same method as InitGameServer, because both only append each
        // listed server to ServerListManager.
        stub.AddGameServer                              = new StoC.Stub.AddGameServerDelegate(InitGameServer);
        stub.UpdateGameServer                           = new StoC.Stub.UpdateGameServerDelegate(UpdateGameServer);
        stub.RemoveGameServer                           = new StoC.Stub.RemoveGameServerDelegate(RemoveGameServer);
        stub.EnterSelectRoom                            = new StoC.Stub.EnterSelectRoomDelegate(EnterSelectRoom);
        stub.EnterMain                                  = new StoC.Stub.EnterMainDelegate(EnterMain);
        stub.EnterRoom                                  = new StoC.Stub.EnterRoomDelegate(EnterRoom);
        stub.EnterShop                                  = new StoC.Stub.EnterShopDelegate(EnterShop);
        stub.AllClearRoom                               = new StoC.Stub.AllClearRoomDelegate(AllClearRoom);
        stub.AddRoom                                    = new StoC.Stub.AddRoomDelegate(AddRoom);
        stub.RemoveRoom                                 = new StoC.Stub.RemoveRoomDelegate(RemoveRoom);
        stub.UpdateRoomPlayerCount                      = new StoC.Stub.UpdateRoomPlayerCountDelegate(UpdateRoomPlayerCount);
        stub.UpdateRoomStatus                           = new StoC.Stub.UpdateRoomStatusDelegate(UpdateRoomStatus);
        stub.RoomNoticeChangeMaster                     = new StoC.Stub.RoomNoticeChangeMasterDelegate(RoomNoticeChangeMaster);
        stub.RoomOption                                 = new StoC.Stub.RoomOptionDelegate(RoomOption);
        stub.RoomState                                  = new StoC.Stub.RoomStateDelegate(RoomState);
        stub.AllClearRoomSlot                           = new StoC.Stub.AllClearRoomSlotDelegate(AllClearRoomSlot);
        stub.AllClearRoomPlayer                         = new StoC.Stub.AllClearRoomPlayerDelegate(AllClearRoomPlayer);
        stub.AddRoomSlot                                = new StoC.Stub.AddRoomSlotDelegate(AddRoomSlot);
        stub.AddRoomPlayer                              = new StoC.Stub.AddRoomPlayerDelegate(AddRoomPlayer);
        stub.RemoveRoomPlayer                           = new StoC.Stub.RemoveRoomPlayerDelegate(RemoveRoomPlayer);
        stub.UpdateRoomPlayer                           = new StoC.Stub.UpdateRoomPlayerDelegate(UpdateRoomPlayer);
        stub.UpdateRoomPlayerTeam                       = new StoC.Stub.UpdateRoomPlayerTeamDelegate(UpdateRoomPlayerTeam);
        stub.UpdateRoomPlayerState                      = new StoC.Stub.UpdateRoomPlayerStateDelegate(UpdateRoomPlayerState);
        stub.CreateRoomFail                             = new StoC.Stub.CreateRoomFailDelegate(CreateRoomFail);
        stub.JoinRoomFail                               = new StoC.Stub.JoinRoomFailDelegate(JoinRoomFail);
        stub.QuickJoinRoomFail                          = new StoC.Stub.QuickJoinRoomFailDelegate(QuickJoinRoomFail);
        stub.StartFail                                  = new StoC.Stub.StartFailDelegate(StartFail);
        stub.BattleOption                               = new StoC.Stub.BattleOptionDelegate(BattleOption);
        stub.AllClearBattlePlayer                       = new StoC.Stub.AllClearBattlePlayerDelegate(AllClearBattlePlayer);
        stub.AddBattlePlayer                            = new StoC.Stub.AddBattlePlayerDelegate(AddBattlePlayer);
        stub.UpdateBattlePlayer                         = new StoC.Stub.UpdateBattlePlayerDelegate(UpdateBattlePlayer);
        stub.UpdateBattlePlayerState                    = new StoC.Stub.UpdateBattlePlayerStateDelegate(UpdateBattlePlayerState);
        stub.RemoveBattlePlayer                         = new StoC.Stub.RemoveBattlePlayerDelegate(RemoveBattlePlayer);
        stub.PlayerLocation                             = new StoC.Stub.PlayerLocationDelegate(PlayerLocation);
        stub.StartLoading                               = new StoC.Stub.StartLoadingDelegate(StartLoading);
        stub.ReadyFail                                  = new StoC.Stub.ReadyFailDelegate(ReadyFail);
        stub.UnReadyFail                                = new StoC.Stub.UnReadyFailDelegate(UnReadyFail);
        stub.ChangeRoomPosition                         = new StoC.Stub.ChangeRoomPositionDelegate(ChangeRoomPosition);
        stub.ChangeRoomSlot                             = new StoC.Stub.ChangeRoomSlotDelegate(ChangeRoomSlot);
        stub.ChangeRoomOption                           = new StoC.Stub.ChangeRoomOptionDelegate(ChangeRoomOption);
        stub.UpdateRoomSlot                             = new StoC.Stub.UpdateRoomSlotDelegate(UpdateRoomSlot);
        stub.UpdateRoom                                 = new StoC.Stub.UpdateRoomDelegate(UpdateRoom);
        stub.ChangeEquipment                            = new StoC.Stub.ChangeEquipmentDelegate(ChangeEquipment);
        stub.ActivatePeriodItem                         = new StoC.Stub.ActivatePeriodItemDelegate(ActivatePeriodItem);

        // Shop purchase replies. Shortage results in these handlers raise NOT_ENOUGH_COST, which
        // NeedShopPopup turns into a prompt to open the shop.
        stub.BuyCoin                                    = new StoC.Stub.BuyCoinDelegate(BuyCoin);
        stub.BuyCoinFail                                = new StoC.Stub.BuyCoinFailDelegate(BuyCoinFail);
        stub.BuyItem                                    = new StoC.Stub.BuyItemDelegate(BuyItem);

        stub.ExtendActivateItem                         = new StoC.Stub.ExtendActivateItemDelegate(ExtendActivateItem);
        stub.DeleteActivateItem                         = new StoC.Stub.DeleteActivateItemDelegate(DeleteActivateItem);
        stub.ChangePeriodItem                           = new StoC.Stub.ChangePeriodItemDelegate(ChangePeriodItem);
        // Cash purchase flow: CreateItemTID starts billing with the server's transaction id, the
        // billing callbacks report back, and BuyCashItem or CancelCashItem closes the flow.
        stub.CreateItemTID                              = new StoC.Stub.CreateItemTIDDelegate(CreateItemTID);
        stub.CreateItemTIDFail                          = new StoC.Stub.CreateItemTIDFailDelegate(CreateItemTIDFail);
        stub.BuyCashItem                                = new StoC.Stub.BuyCashItemDelegate(BuyCashItem);
        stub.CancelCashItem                             = new StoC.Stub.CancelCashItemDelegate(CancelCashItem);
        stub.ChangeRoomMaster                           = new StoC.Stub.ChangeRoomMasterDelegate(ChangeRoomMaster);

        // Block list and block or unblock replies; AddBlock and RemoveBlock keep BlockUserManager
        // in step with the server.
        stub.AddBlock                                   = new StoC.Stub.AddBlockDelegate(AddBlock);
        stub.RemoveBlock                                = new StoC.Stub.RemoveBlockDelegate(RemoveBlock);
        stub.BlockUser                                  = new StoC.Stub.BlockUserDelegate(BlockUser);
        stub.UnBlockUser                                = new StoC.Stub.UnBlockUserDelegate(UnBlockUser);
        stub.UserDetail                                 = new StoC.Stub.UserDetailDelegate(UserDetail);
        stub.UserDetailFail                             = new StoC.Stub.UserDetailFailDelegate(UserDetailFail);
        stub.NoticeItem                                 = new StoC.Stub.NoticeItemDelegate(NoticeItem);
        stub.ChatBanOn                                  = new StoC.Stub.ChatBanOnDelegate(ChatBanOn);
        stub.ChatBanOff                                 = new StoC.Stub.ChatBanOffDelegate(ChatBanOff);
        stub.AddMail                                    = new StoC.Stub.AddMailDelegate(AddMail);
        stub.RemoveMail                                 = new StoC.Stub.RemoveMailDelegate(RemoveMail);
        stub.RecvMail                                   = new StoC.Stub.RecvMailDelegate(RecvMail);
        stub.RecvAllMail                                = new StoC.Stub.RecvAllMailDelegate(RecvAllMail);
        stub.AttendEvent                                = new StoC.Stub.AttendEventDelegate(AttendEvent);
        stub.RecvAttendReward                           = new StoC.Stub.RecvAttendRewardDelegate(RecvAttendReward);

        // Attendance, nickname and ranking replies. PopupAttendEvent opens the daily popup except
        // while the player counts as a newbie.
        stub.PopupAttendEvent                           = new StoC.Stub.PopupAttendEventDelegate(PopupAttendEvent);
        stub.ChangeNickName                             = new StoC.Stub.ChangeNickNameDelegate(ChangeNickName);
        stub.ChangeNickNameFail                         = new StoC.Stub.ChangeNickNameFailDelegate(ChangeNickNameFail);
        stub.AddUserRank                                = new StoC.Stub.AddUserRankDelegate(AddUserRank);
        stub.InquiryUserRank                            = new StoC.Stub.InquiryUserRankDelegate(InquiryUserRank);

        stub.AccountLink                                = new StoC.Stub.AccountLinkDelegate(AccountLink);
        stub.AccountLinkNotice                          = new StoC.Stub.AccountLinkNoticeDelegate(AccountLinkNotice);

        // Expired items are collected by ExpirationManager and shown together in one popup.
        stub.PopupItemExpire                            = new StoC.Stub.PopupItemExpireDelegate(PopupItemExpire);
        stub.UserHostID                                 = new StoC.Stub.UserHostIDDelegate(UserHostID);
        stub.ServerInfo                                 = new StoC.Stub.ServerInfoDelegate(ServerInfo);

        // The lobby ad and the shop ad replies share the same success and failure messages.
        stub.WatchAD                                    = new StoC.Stub.WatchADDelegate(WatchAD);
        stub.WatchShopAD                                = new StoC.Stub.WatchShopADDelegate(WatchShopAD);
    }

    /// <summary>
    /// DestroyStub restores the defaults for most of the handlers set in InitStub. NoticeItem,
    /// ChatBanOn, ChatBanOff, RecvAllMail, PopupItemExpire, PlayerLocation, AllClearGameServer,
    /// InitGameServer, Add/Update/RemoveGameServer, BuyCashItem, CreateItemTID, CreateItemTIDFail,
    /// CancelCashItem, WatchAD and WatchShopAD are not reset here.
    /// </summary>
    protected override void DestroyStub()
    {
        // Each restored handler comes from the stub that GetInitStub returns. After this runs,
        // messages for those handlers no longer reach this scene.
        StoC.Stub stub                                  = NetworkClient.Instance.GetStub();
        StoC.Stub inst                                  = NetworkClient.Instance.GetInitStub();
        stub.ReturnLogin                                = inst.ReturnLogin;
        stub.EnterGameServer                            = inst.EnterGameServer;
        stub.EnterGameServerFail                        = inst.EnterGameServerFail;
        stub.EnterSelectRoom                            = inst.EnterSelectRoom;
        stub.EnterMain                                  = inst.EnterMain;
        stub.EnterRoom                                  = inst.EnterRoom;
        stub.EnterShop                                  = inst.EnterShop;
        stub.AllClearRoom                               = inst.AllClearRoom;
        stub.AddRoom                                    = inst.AddRoom;
        stub.RemoveRoom                                 = inst.RemoveRoom;
        stub.UpdateRoomPlayerCount                      = inst.UpdateRoomPlayerCount;
        stub.UpdateRoomStatus                           = inst.UpdateRoomStatus;
        stub.RoomNoticeChangeMaster                     = inst.RoomNoticeChangeMaster;
        stub.RoomOption                                 = inst.RoomOption;
        stub.RoomState                                  = inst.RoomState;
        stub.AllClearRoomSlot                           = inst.AllClearRoomSlot;
        stub.AllClearRoomPlayer                         = inst.AllClearRoomPlayer;
        stub.AddRoomSlot                                = inst.AddRoomSlot;
        stub.AddRoomPlayer                              = inst.AddRoomPlayer;
        stub.RemoveRoomPlayer                           = inst.RemoveRoomPlayer;
        stub.UpdateRoomPlayer                           = inst.UpdateRoomPlayer;
        stub.UpdateRoomPlayerTeam                       = inst.UpdateRoomPlayerTeam;
        stub.UpdateRoomPlayerState                      = inst.UpdateRoomPlayerState;
        stub.CreateRoomFail                             = inst.CreateRoomFail;
        stub.JoinRoomFail                               = inst.JoinRoomFail;
        stub.QuickJoinRoomFail                          = inst.QuickJoinRoomFail;
        stub.StartFail                                  = inst.StartFail;
        stub.BattleOption                               = inst.BattleOption;
        stub.AllClearBattlePlayer                       = inst.AllClearBattlePlayer;
        stub.AddBattlePlayer                            = inst.AddBattlePlayer;
        stub.UpdateBattlePlayer                         = inst.UpdateBattlePlayer;
        stub.UpdateBattlePlayerState                    = inst.UpdateBattlePlayerState;
        stub.RemoveBattlePlayer                         = inst.RemoveBattlePlayer;
        stub.StartLoading                               = inst.StartLoading;
        stub.ReadyFail                                  = inst.ReadyFail;
        stub.UnReadyFail                                = inst.UnReadyFail;
        stub.ChangeRoomPosition                         = inst.ChangeRoomPosition;
        stub.ChangeRoomSlot                             = inst.ChangeRoomSlot;
        stub.ChangeRoomOption                           = inst.ChangeRoomOption;
        stub.UpdateRoomSlot                             = inst.UpdateRoomSlot;
        stub.UpdateRoom                                 = inst.UpdateRoom;
        stub.ChangeEquipment                            = inst.ChangeEquipment;
        stub.ActivatePeriodItem                         = inst.ActivatePeriodItem;

        stub.BuyCoin                                    = inst.BuyCoin;
        stub.BuyCoinFail                                = inst.BuyCoinFail;
        stub.BuyItem                                    = inst.BuyItem;

        stub.ExtendActivateItem                         = inst.ExtendActivateItem;
        stub.DeleteActivateItem                         = inst.DeleteActivateItem;
        stub.ChangePeriodItem                           = inst.ChangePeriodItem;
        stub.ChangeRoomMaster                           = inst.ChangeRoomMaster;

        stub.AddBlock                                   = inst.AddBlock;
        stub.RemoveBlock                                = inst.RemoveBlock;
        stub.BlockUser                                  = inst.BlockUser;
        stub.UnBlockUser                                = inst.UnBlockUser;
        stub.UserDetail                                 = inst.UserDetail;
        stub.UserDetailFail                             = inst.UserDetailFail;
        stub.Notice                                     = inst.Notice;
        stub.AddMail                                    = inst.AddMail;
        stub.RemoveMail                                 = inst.RemoveMail;
        stub.RecvMail                                   = inst.RecvMail;
        stub.AttendEvent                                = inst.AttendEvent;
        stub.RecvAttendReward                           = inst.RecvAttendReward;

        stub.PopupAttendEvent                           = inst.PopupAttendEvent;
        stub.ChangeNickName                             = inst.ChangeNickName;
        stub.ChangeNickNameFail                         = inst.ChangeNickNameFail;
        stub.AddUserRank                                = inst.AddUserRank;
        stub.InquiryUserRank                            = inst.InquiryUserRank;

        stub.AccountLink                                = inst.AccountLink;
        stub.AccountLinkNotice                          = inst.AccountLinkNotice;

        stub.UserHostID                                 = inst.UserHostID;
        stub.ServerInfo                                 = inst.ServerInfo;
    }

    /// <summary>
    /// Base plugin setup runs first. Then the billing plugin's purchase result goes to
    /// CallbackPurchaseResult and its error result to CallbackBillingErrorResult. Both callbacks
    /// need a live proxy because they send to the server.
    /// </summary>
    protected override void InitPlugin()
    {
        base.InitPlugin();

        BillingPlugin.Instance.callbackEvent.delegateBillingPurchaseResult = new BillingPurchaseResult(CallbackPurchaseResult);
        BillingPlugin.Instance.callbackEvent.delegateBillingErrorResult = new BillingErrorResult(CallbackBillingErrorResult);
    }

    //====================================================================================
    //	로드가 모두 끝나고 수행할 사항이 있다면 여기부터 코딩.
    //	내려가지 마세요.
    //====================================================================================

    public override void LoadCompletedUI()
    {
        // Chooses the first screen from the previous scene name. Coming back from SceneGameSingle
        // or SceneGameMulti reopens the waiting room in Room mode; any other named scene shows the
        // lobby menus; an empty name skips both. After that, either the newbie flow starts or the
        // mannequins load and the music plays, and finally the daily and mail alarms are raised.
        base.LoadCompletedUI();

        // Only a return from SceneLogin2 keeps the spinner up. Every other previous scene,
        // including none, lets it be hidden below, unless the newbie path is taken.
        bool isWaitOff = true;
        if (!string.IsNullOrEmpty(ClassSingleton<GameDocument>.Instance.GetPreviousSceneName()))
        {
            if ("SceneLogin2" == ClassSingleton<GameDocument>.Instance.GetPreviousSceneName())
                isWaitOff = false;

            if ("SceneGameSingle" == ClassSingleton<GameDocument>.Instance.GetPreviousSceneName() ||
                "SceneGameMulti" == ClassSingleton<GameDocument>.Instance.GetPreviousSceneName())
            {
                // The waiting room is redrawn before the mode change so RefreshTab's Room branch
                // starts from the player list kept in RoomManager.
                ReDrawMultiWaitRoomUI();
                SetLobbyMode(LobbyMode.Room);
                RefreshTab();
            }
            else
            {
                MenuLobbyVisible(true);
            }
        }

        // A newbie with a live proxy is sent straight to room selection. That reply creates the
        // practice room, so mannequin loading, the spinner hide and the music are skipped on this
        // path.
        if (ClassSingleton<PracticeManager>.Instance.IsNewbie() && NetworkClient.Instance.GetProxy() != null)
            NetworkClient.Instance.GetProxy().EnterSelectRoom(HostID.HostID_Server, RmiContext.SecureReliableSend);
        else
        {
            // The mannequin coroutine is started and not waited for; the spinner hide and the
            // music below run in the same frame.
            StartCoroutine(CoLoadMannequin());

            if (isWaitOff)
                WaitProgress.Instance.Hide();

            PlayBGM();
        }

        // Raises the daily alarm when a reward day is pending; it runs on both paths above.
        CheckAlarmNewDaily();

        // A nonzero count for kind 1 raises the general mail alarm plus the gift sub alarm.
        if (0 < ClassSingleton<MailBoxManager>.Instance.GetMailCount(1))
        {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_MAIL, true);
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_MAIL_GIFT, true);
        }

        // A nonzero count for kind 2 raises the general mail alarm plus the item sub alarm; when
        // both kinds have mail, the general alarm is sent twice.
        if (0 < ClassSingleton<MailBoxManager>.Instance.GetMailCount(2))
        {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_MAIL, true);
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_MAIL_ITEM, true);
        }
    }

    /// <summary>
    /// Only the base per-frame work runs; lobby behaviour is driven by OnClick, the event listeners
    /// and the RMI handlers.
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }

    //====================================================================================
    //	내려가지 마세요.
    //====================================================================================

    public override void PlayBGM()
    {
        // Picks the "Room" track in Room mode and "Lobby" in every other mode. SetLobbyMode calls
        // this only when the mode crosses into or out of Room, so moving between Home, Inven and
        // Shop keeps the current track.
        if (GetLobbyMode() == LobbyMode.Room)
            StartCoroutine(CoPlayBGM("Room"));
        else
            StartCoroutine(CoPlayBGM("Lobby"));
    }

    private void ReDrawMultiWaitRoomUI()
    {
        // Redraws every player row of the waiting room center panel and does nothing when that
        // panel is not loaded.
        if (null == UIManager.Instance.GetMultiPlayWaitRoomCenter())
            return;

        UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
    }

    //====================================================================================

    /// <summary>
    /// UIButton 에서 on click 으로 호출하면 이 함수가 호출된다.
    /// 버튼 포함된 모든 ui 는 여기에 링크된다. 
    /// </summary>
    protected override void OnClick()
    {
        // UIButton.current is the button that raised the click; without it there is no name to
        // switch on, so the click is only logged.
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[SceneLobby] OnClick." + UIButton.current.name + "<");

        // 아래 케이스를 추가하면, UIController 의 RegistEventOnClick 에 UIButton 등록.
        // 아래 문자열은 ui 에디터 상에서 버튼 리스트 맨 우측이다.
        switch (UIButton.current.name)
        {
            // panel multi play
            case "GoMulti":
                // Sends the request only; the EnterSelectRoom reply hides the spinner and switches
                // to RoomList mode.
                NetworkClient.Instance.GetProxy().EnterSelectRoom(HostID.HostID_Server, RmiContext.SecureReliableSend);
                WaitProgress.Instance.Show();
                break;
            // QuickStart and BtnEnterRoom both open the quick join popup with the same arguments.
            case "QuickStart":
                if (UIManager.Instance.GetPopupQuickJoin())
                    UIManager.Instance.GetPopupQuickJoin().Regist(false, false);
                break;
            case "BtnMakeRoom":
                UIManager.Instance.GetCreateRoomPopupCenter().SetVisible(true);
                break;
            case "BtnEnterRoom":
                if (UIManager.Instance.GetPopupQuickJoin())
                    UIManager.Instance.GetPopupQuickJoin().Regist(false, false);
                break;
            case "BtnEnterLobby":
                // The EnterMain reply hides the spinner and returns to Home mode.
                NetworkClient.Instance.GetProxy().EnterMain(HostID.HostID_Server, RmiContext.SecureReliableSend);
                WaitProgress.Instance.Show();
                break;
            case "BtnEnterRoomList":
                NetworkClient.Instance.GetProxy().EnterSelectRoom(HostID.HostID_Server, RmiContext.SecureReliableSend);
                WaitProgress.Instance.Show();
                break;
            case "BtnStartGame":
                // The spinner stays up until StartFail hides it or StartLoading moves on to the
                // game scene.
                NetworkClient.Instance.GetProxy().Start(HostID.HostID_Server, RmiContext.SecureReliableSend);
                WaitProgress.Instance.Show();
                break;
            case "BtnChangeServer":
                // Toggles the server drop list. A visible list is hidden. Otherwise the list opens
                // only when ServerListManager holds two or more servers; with no data or a single
                // server, the click does nothing.
                if (UIManager.Instance.GetPopup_ServerDropList())
                {
                    if (UIManager.Instance.GetPopup_ServerDropList().IsVisible())
                    {
                        UIManager.Instance.GetPopup_ServerDropList().Hide();
                        break;
                    }

                    if (null != ClassSingleton<ServerListManager>.Instance.GetData() &&
                        1 < ClassSingleton<ServerListManager>.Instance.GetData().Count)
                        UIManager.Instance.GetPopup_ServerDropList().Regist(false, false);
                }
                break;
            // menu lobby
            case "HomeButton":
                // From the room list, going home needs a server round trip through EnterMain; from
                // any other screen the mode is switched locally. Chat is closed in both cases.
                if (m_IsRoomList)
                {
                    WaitProgress.Instance.Show();
                    NetworkClient.Instance.GetProxy().EnterMain(HostID.HostID_Server, RmiContext.SecureReliableSend);
                }
                else
                {
                    SetLobbyMode(LobbyMode.Home);
                    RefreshTab();
                }
                OnOffChatting(false);
                break;
            case "Inven":
                // Inventory is entered locally without a server request; RefreshTab shows the
                // weapon tab first.
                SetLobbyMode(LobbyMode.Inven);
                RefreshTab();
                OnOffChatting(false);
                break;
            // Chat is closed first; OnShop then sets the gacha tab and waits for the server before
            // anything is shown.
            case "Shop":
                OnOffChatting(false);
                OnShop();
                break;
            // No Friend mode is entered; the button only shows the in-progress message.
            case "Friend":
                OnOffChatting(false);
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_IN_PROGRESS));
                break;
            // user 정보
            case "DetailBtn":
            // DetailBtn and UserProfileUi share this case and both show the local player's own
            // profile.
            case "UserProfileUi":
                if (null != UIManager.Instance.GetUserInfoCenter())
                {
                    UIManager.Instance.GetUserInfoCenter().SetVisible(true);
                    UIManager.Instance.GetUserInfoCenter().ShowMyInfo();
                }
                OnOffChatting(false);
                break;
            // mannequin 돌리기.
            case "RotateMannequin":
                // Swaps which team's mannequin stands in front; a click is ignored while the same
                // clip is still playing.
                ChangeCharacterPlace();
                break;
            case "Ranking":
                OnOffChatting(false);
                // The request needs a live proxy. The ranking list is reset right after sending;
                // AddUserRank appends the rows and InquiryUserRank opens the popup, and both hide
                // the spinner.
                if (NetworkClient.Instance.GetProxy() != null)
                {
                    WaitProgress.Instance.Show();
                    NetworkClient.Instance.GetProxy().InquiryUserRank(HostID.HostID_Server, RmiContext.SecureReliableSend);
                    ClassSingleton<RankingManager>.Instance.Reset();
                }
                break;
            case "Daily":
                OnOffChatting(false);
                if (UIManager.Instance.GetPopup_DailyAttendent())
                    UIManager.Instance.GetPopup_DailyAttendent().Regist(true, false);
                break;
            case "Mission":
                OnOffChatting(false);
                if (UIManager.Instance.GetPopup_Mission())
                    UIManager.Instance.GetPopup_Mission().Regist(true, false);
                break;
            case "Mail":
                OnOffChatting(false);
                if (UIManager.Instance.GetMailBoxCenter())
                {
                    // Opening the mailbox clears the general mail alarm; the gift and item sub
                    // alarms are not touched here.
                    ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_MAIL, false);
                    UIManager.Instance.GetMailBoxCenter().SetVisible(true);
                }
                break;
            case "Option":
                OnOffChatting(false);
                if (null != UIManager.Instance.GetOptionPopupCenter())
                    UIManager.Instance.GetOptionPopupCenter().SetVisible(true);
                break;
            case "Chatting":
                OnChatting();
                break;
            case "Signal":
                OnOffChatting(false);
                break;
            case "MainWeaponUi":
                // Re-applies the equipped main weapon on every team index below TeamType.LAST.
                // ChangeWeapon skips an index outside the two-slot mannequin array or whose
                // mannequin has not loaded.
                for (int i = 0; i < (int)TeamType.LAST; i++)
                    ChangeWeapon(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON), (TeamType)i);
                break;
            case "SubWeaponUi":
                // Same loop for the sub weapon; the throw and knife cases below differ only in the
                // equipment slot they read.
                for (int i = 0; i < (int)TeamType.LAST; i++)
                    ChangeWeapon(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON), (TeamType)i);
                break;
            case "GrenadeWeaponUi":
                for (int i = 0; i < (int)TeamType.LAST; i++)
                    ChangeWeapon(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_THROW), (TeamType)i);
                break;
            case "KnifeWeaponUi":
                for (int i = 0; i < (int)TeamType.LAST; i++)
                    ChangeWeapon(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE), (TeamType)i);
                break;
            case "MainDetailBtn":
                // Each detail button reads the weapon shown in the lobby top-right panel for its
                // equipment type and passes it to OnMainEquipUI.
                if (UIManager.Instance.GetPopup_WeaponDetail() && UIManager.Instance.GetMenuLobbyTopRight())
                {
                    WeaponUi data = UIManager.Instance.GetMenuLobbyTopRight().GetUiData(EquipmentType.Primary);

                    OnMainEquipUI(data, false);
                }
                break;
            case "SubDetailBtn":
                if (UIManager.Instance.GetPopup_WeaponDetail() && UIManager.Instance.GetMenuLobbyTopRight())
                {
                    WeaponUi data = UIManager.Instance.GetMenuLobbyTopRight().GetUiData(EquipmentType.Secondary);

                    OnMainEquipUI(data, false);
                }
                break;
            case "ThrowDetailBtn":
                if (UIManager.Instance.GetPopup_ItemDetail() && UIManager.Instance.GetMenuLobbyTopRight())
                {
                    WeaponUi data = UIManager.Instance.GetMenuLobbyTopRight().GetUiData(EquipmentType.Throw);

                    OnMainEquipUI(data, true);
                }
                break;
            case "MeleeDetailBtn":
                if (UIManager.Instance.GetPopup_WeaponDetail() && UIManager.Instance.GetMenuLobbyTopRight())
                {
                    WeaponUi data = UIManager.Instance.GetMenuLobbyTopRight().GetUiData(EquipmentType.Melee);

                    OnMainEquipUI(data, false);
                }
                break;
            // shop tab.
            case "DiaUi":
                OnOffChatting(false);
                // Inside the shop this only switches to the dia tab. Outside it, the click is
                // ignored in Room mode; otherwise the dia tab is stored and EnterShop is
                // requested, so CoEnterShop opens on that tab.
                if (GetLobbyMode() == LobbyMode.Shop)
                {
                    UIManager.Instance.GetShopTop().RefreshTab(ShopTop.ShopTab.DiaTab);
                }
                else
                {
                    if (GetLobbyMode() == LobbyMode.Room)
                        return;

                    WaitProgress.Instance.Show();
                    SetShopTab(ShopTop.ShopTab.DiaTab);
                    SetShopTabSub(Shop_WeaponTop.ShopWeaponTab.Main);
                    // The byte differs by entry point: 1 from OnShop, 5 from the dia paths and 6
                    // from the coin paths.
                    NetworkClient.Instance.GetProxy().EnterShop(HostID.HostID_Server, RmiContext.SecureReliableSend, (byte)5);
                }
                break;
            case "CoinUi":
                OnOffChatting(false);
                // Same logic as DiaUi for the coin tab, with entry byte 6.
                if (GetLobbyMode() == LobbyMode.Shop)
                {
                    UIManager.Instance.GetShopTop().RefreshTab(ShopTop.ShopTab.CoinTab);
                }
                else
                {
                    if (GetLobbyMode() == LobbyMode.Room)
                        return;

                    WaitProgress.Instance.Show();
                    SetShopTab(ShopTop.ShopTab.CoinTab);
                    SetShopTabSub(Shop_WeaponTop.ShopWeaponTab.Main);
                    NetworkClient.Instance.GetProxy().EnterShop(HostID.HostID_Server, RmiContext.SecureReliableSend, (byte)6);
                }
                break;
            // close btn
            case "CloseBtn":
                // Leaving Shop or RoomList goes through the server: back to room selection when
                // the room list is the base screen, otherwise to main. Both return at once, so the
                // local fallback below is skipped.
                if (GetLobbyMode() == LobbyMode.Shop || GetLobbyMode() == LobbyMode.RoomList)
                {
                    if (m_IsRoomList)
                    {
                        WaitProgress.Instance.Show();
                        NetworkClient.Instance.GetProxy().EnterSelectRoom(HostID.HostID_Server, RmiContext.SecureReliableSend);
                        return;
                    }
                    else
                    {
                        WaitProgress.Instance.Show();
                        NetworkClient.Instance.GetProxy().EnterMain(HostID.HostID_Server, RmiContext.SecureReliableSend);
                        return;
                    }
                }
                else if (GetLobbyMode() == LobbyMode.Inven)
                {
                    // In Inven mode the click is ignored while the waiting room center is visible,
                    // so the player stays on the inventory over the room.
                    if (UIManager.Instance.GetMultiPlayWaitRoomCenter() && UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible())
                        break;
                }

                // 뒤로가기 버튼을 눌렀을 때.
                if (m_IsRoomList)
                {
                    // Every other case falls back locally, to RoomList when the room list is the
                    // base screen and to Home otherwise.
                    SetLobbyMode(LobbyMode.RoomList);
                    RefreshTab();
                }
                else
                {
                    SetLobbyMode(LobbyMode.Home);
                    RefreshTab();
                }
                break;
            case "AdBtn":
                OnAdvertise();
                break;
        }
    }

    private void OnAdvertise()
    {
        // Runs AdvertisementMgr's lobby ad placement coroutine on this object, passing the byte
        // value 1.
        StartCoroutine(ClassSingleton<AdvertisementMgr>.Instance.OnAdvertisement(AdvertisementMgr.ADPlacementID.lobbyAD, (byte)1));
    }

    /// <summary>
    /// Opens the weapon detail popup in a mode chosen from the inventory entry. A period count of 0
    /// gives BuyMode when m_bExtend is set and NotExtendMode when not. Any other period count gives
    /// BuyMode for item group 9 and InvenMode for everything else, including a missing table row. A
    /// null item, a non-inventory item or a missing InvenDB returns without showing anything.
    /// </summary>
    private void OnMainEquipUI(WeaponUi item, bool isThrow)
    {
        if (null == item || !item.IsInvenDB())
            return;

        InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(item.GetItemCode());

        DetailPopupType eType = DetailPopupType.InvenMode;

        if (invenDB == null)
            return;

        // 기간제 체크.
        int periodCount = invenDB.m_PeriodCount;

        // Example: periodCount 0 with m_bExtend false gives NotExtendMode; periodCount 3 for an
        // item whose m_Group1 is 9 gives BuyMode.
        if (periodCount == 0)
        {
            if (invenDB.m_bExtend)
                eType = DetailPopupType.BuyMode;
            else
                eType = DetailPopupType.NotExtendMode;
        }
        else
        {
            ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(item.GetItemCode());
            if (data != null && data.m_Group1 == 9)
            {
                eType = DetailPopupType.BuyMode;
            }
            else
            {
                eType = DetailPopupType.InvenMode;
            }
        }

        UIManager.Instance.GetPopup_WeaponDetail().Show(eType, item);
    }

    private void OnShop()
    {
        // Does nothing without a proxy. The gacha tab and main sub tab are stored before the
        // request because CoEnterShop reads m_EnterShopTab only when the EnterShop reply arrives.
        if (NetworkClient.Instance.GetProxy() != null)
        {
            WaitProgress.Instance.Show();
            SetShopTab(ShopTop.ShopTab.GachaTab);
            SetShopTabSub(Shop_WeaponTop.ShopWeaponTab.Main);
            NetworkClient.Instance.GetProxy().EnterShop(HostID.HostID_Server, RmiContext.SecureReliableSend, (byte)1);
        }
    }

    private void OnChatting()
    {
        // Both chat panels must exist. The right panel's visibility decides the toggle, and
        // opening also clears the new-chat alarm.
        if (null != UIManager.Instance.GetChattingRight() &&
            null != UIManager.Instance.GetChattingTopRight())
        {
            if (UIManager.Instance.GetChattingRight().IsVisible())
                OnOffChatting(false);
            else
            {
                OnOffChatting(true);
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, false);
            }
        }
    }

    public void OnOffChatting(bool InOn)
    {
        // Both chat panels are set together and only when both exist, so this method never shows
        // one without the other.
        if (null != UIManager.Instance.GetChattingRight() &&
            null != UIManager.Instance.GetChattingTopRight())
        {
            UIManager.Instance.GetChattingTopRight().SetVisible(InOn);
            UIManager.Instance.GetChattingRight().SetVisible(InOn);
        }
    }

    /// <summary>
    /// Applies the current mode to the panels, so callers set the mode with SetLobbyMode first.
    /// Each branch also sets the rotate-mannequin control, Room and Home re-raise the daily alarm,
    /// and CommonTop is refreshed after every branch.
    /// </summary>
    public void RefreshTab()
    {
        switch (GetLobbyMode())
        {
            case LobbyMode.Inven:
                HomeTabVisible(false);
                InvenTabVisible(true);

                if (UIManager.Instance.GetRotateMannequin())
                    UIManager.Instance.GetRotateMannequin().OnOff(false);
                break;
            case LobbyMode.Shop:
                // Shop setup runs in CoEnterShop because the shop menu may first have to be loaded
                // from an asset bundle.
                StartCoroutine(CoEnterShop());

                if (UIManager.Instance.GetRotateMannequin())
                    UIManager.Instance.GetRotateMannequin().OnOff(false);
                break;
            case LobbyMode.Friend:
                // Friend keeps the character view visible and opens the friend popup on top,
                // without hiding other menus.
                if (null != UIManager.Instance.GetMenuLobbyCharacter())
                    UIManager.Instance.GetMenuLobbyCharacter().SetVisible(true);

                if (UIManager.Instance.GetFriendPopupCenter())
                    UIManager.Instance.GetFriendPopupCenter().SetVisible(true);

                if (UIManager.Instance.GetRotateMannequin())
                    UIManager.Instance.GetRotateMannequin().OnOff(false);
                break;
            case LobbyMode.RoomList:
                // Marking the room list as the base screen here makes later HomeButton and
                // CloseBtn clicks go through the server.
                m_IsRoomList = true;
                HomeTabVisible(false);
                InvenTabVisible(false);
                MenuLobbyVisible(false);
                RoomListSetVisible(true);
                RoomSetVisible(false);

                if (null != UIManager.Instance.GetMenuLobbyCharacter())
                    UIManager.Instance.GetMenuLobbyCharacter().SetVisible(false);

                if (UIManager.Instance.GetMenuRoomListRight())
                    UIManager.Instance.GetMenuRoomListRight().RefreshUI();

                if (null != UIManager.Instance.GetMenuLobbyLeft())
                    UIManager.Instance.GetMenuLobbyLeft().SetAllUnActiveBtn();

                // Clears the entered-room playing flag that RoomState sets.
                ClassSingleton<GameDocument>.Instance.SetEnterRoomPlaying(false);

                if (UIManager.Instance.GetRotateMannequin())
                    UIManager.Instance.GetRotateMannequin().OnOff(false);
                break;
            case LobbyMode.Room:
                MenuLobbyVisible(false);
                RoomListSetVisible(false);
                RoomSetVisible(true);

                if (null != UIManager.Instance.GetBackBtn())
                    UIManager.Instance.GetBackBtn().SetVisible(true);

                if (UIManager.Instance.GetMenuLobbyCharacter())
                    UIManager.Instance.GetMenuLobbyCharacter().SetVisible(false);

                if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
                {
                    UIManager.Instance.GetMultiPlayWaitRoomCenter().RoomSetting();
                    UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
                    // The local player's own row is refreshed with their state, looked up by their
                    // user number rather than by list position.
                    UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(
                        RoomManager.Instance.GetPlayerListStateByUserNo(
                            ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo()));
                }
                if (UIManager.Instance.GetMultiPlayWaitRoomRight())
                    UIManager.Instance.GetMultiPlayWaitRoomRight().OnOffButtons(true);

                if (UIManager.Instance.GetPopupQuickJoin())
                    UIManager.Instance.GetPopupQuickJoin().Hide();

                if (UIManager.Instance.GetRotateMannequin())
                    UIManager.Instance.GetRotateMannequin().OnOff(false);

                CheckAlarmNewDaily();
                break;

            default:
                // Home and any mode without its own branch land here; it also clears m_IsRoomList.
                m_IsRoomList = false;
                HomeTabVisible(true);
                InvenTabVisible(false);
                MenuLobbyVisible(true);
                RoomListSetVisible(false);
                RoomSetVisible(false);

                if (null != UIManager.Instance.GetMenuLobbyLeft())
                    UIManager.Instance.GetMenuLobbyLeft().SetHomeBtn();

                if (null != UIManager.Instance.GetMenuLobbyCharacter())
                    UIManager.Instance.GetMenuLobbyCharacter().SetVisible(true);

                if (UIManager.Instance.GetRotateMannequin())
                    UIManager.Instance.GetRotateMannequin().OnOff(true);

                CheckAlarmNewDaily();
                break;
        }

        if (UIManager.Instance.GetCommonTop())
            UIManager.Instance.GetCommonTop().RefreshUI();
    }

    private void CheckAlarmNewDaily()
    {
        // Raises the daily alarm while GetAttendRewardDay is nonzero; this method never clears it.
        // RecvAttendReward clears it on success.
        if (ClassSingleton<DailyAttendManager>.Instance.GetAttendRewardDay() != 0)
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_DAILY, true);
    }

    //====================================================================================
    //	하위 코루틴.
    //====================================================================================

    private IEnumerator CoEnterShop()
    {
        // Loads the shop menu on first use, then hides the lobby, room list and room panels, shows
        // the shop and opens the stored tab. The spinner is hidden before a one-frame wait, after
        // which the menu cover is hidden.
        WaitProgress.Instance.Show();

        // GetMenuShop stays null until CoLoadMenu has registered the shop UI; after that, the
        // loaded menu is reused.
        if (UIManager.Instance.GetMenuShop() == null)
            yield return StartCoroutine(CoLoadMenu("Patch", "/UI/", "MenuShop"));

        HomeTabVisible(false);
        InvenTabVisible(false);
        ShopTabVisible(true);
        MenuLobbyVisible(false);
        RoomListSetVisible(false);
        RoomSetVisible(false);

        if (null != UIManager.Instance.GetMenuLobbyLeft())
            UIManager.Instance.GetMenuLobbyLeft().SetVisible(false);

        if (null != UIManager.Instance.GetMenuLobbyCharacter())
            UIManager.Instance.GetMenuLobbyCharacter().SetVisible(false);

        //	ShopTab 관련 시작.
        UIManager.Instance.GetShopTop().RefreshTab(m_EnterShopTab);

        // The spinner shown here, or by the shop request, is hidden once the tab is open.
        WaitProgress.Instance.Hide();

        // One frame passes before the menu cover is hidden.
        yield return null;

        if (UIManager.Instance.GetMenuCover())
        {
            bool isTutorial = UIManager.Instance.GetMenuCover().IsVisible();

            UIManager.Instance.GetMenuCover().SetVisible(false);
        }
    }

    /// <summary>
    /// Loads a bundle and instantiates the prefab found under the category plus the menu name,
    /// parents it to the 2D camera with zero local position and unit scale, registers every UIBase
    /// child with UIManager, sets each child active from its ActiveBegin flag, and then applies
    /// atlases. Example: ("Patch", "/UI/", "MenuShop") looks up "/UI/MenuShop" in the "Patch" root.
    /// </summary>
    private IEnumerator CoLoadMenu(string InRoot, string InCategory, string InMenuName)
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad(InRoot, InCategory, InMenuName));
        GameObject go = ResourceLoader.Instance.Get<GameObject>(InRoot, InCategory + InMenuName);
        // A missing prefab ends the coroutine without a log entry, while a failed Instantiate is
        // logged.
        if (null == go)
            yield break;

        GameObject inst = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
        if (null == inst)
        { Logger.onError("[SceneLobby] CoLoadMenu.Instantiate.null"); yield break; }

        inst.transform.parent = m_2DCamera.transform;
        inst.transform.localPosition = Vector3.zero;
        inst.transform.localScale = Vector3.one;

        var uis = inst.GetComponentsInChildren<UIBase>();
        if (uis != null)
        {
            var length = uis.Length;
            for (int i = 0; i < length; i++)
            {
                UIManager.Instance.AddUI(uis[i]);
                // Children start active or inactive by their own ActiveBegin flag instead of the
                // prefab's saved state.
                uis[i].gameObject.SetActive(uis[i].ActiveBegin);
            }
        }

        yield return StartCoroutine(Util.CoApplyAtlas(inst, this));
    }

    private void DoEnterRoomList()
    {
        // Shows the room list through RoomListSetVisible, which also shows the left lobby menu.
        RoomListSetVisible(true);
    }

    private void RoomListSetVisible(bool visible)
    {
        // Toggles only the room list panel, but always shows the left lobby menu.
        // RoomSetVisible(true) and CoEnterShop hide that menu again when they run afterwards.
        UIManager.Instance.GetMenuRoomListRight().SetVisible(visible);

        UIManager.Instance.GetMenuLobbyLeft().SetVisible(true);
    }

    private void RoomSetVisible(bool visible)
    {
        // Shows or hides both waiting room panels. Showing them also hides the left lobby menu;
        // hiding them leaves it as it is.
        UIManager.Instance.GetMultiPlayWaitRoomCenter().SetVisible(visible);
        UIManager.Instance.GetMultiPlayWaitRoomRight().SetVisible(visible);

        if (visible)
            UIManager.Instance.GetMenuLobbyLeft().SetVisible(false);
    }

    private void MenuLobbyVisible(bool visible)
    {
        // Toggles the four lobby menus together, skipping any that are not loaded.
        if (null != UIManager.Instance.GetMenuLobbyBottomRight())
            UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(visible);

        if (null != UIManager.Instance.GetMenuLobbyLeft())
            UIManager.Instance.GetMenuLobbyLeft().SetVisible(visible);

        if (null != UIManager.Instance.GetMenuLobbyBottomLeft())
            UIManager.Instance.GetMenuLobbyBottomLeft().SetVisible(visible);

        if (null != UIManager.Instance.GetMenuLobbyTopRight())
            UIManager.Instance.GetMenuLobbyTopRight().SetVisible(visible);
    }

    private void MultiPlayWaitRoomVisible(bool visible)
    {
        // Like RoomSetVisible, but it also toggles the debug menu and leaves the left lobby menu
        // alone.
        UIManager.Instance.GetMultiPlayWaitRoomCenter().SetVisible(visible);
        UIManager.Instance.GetMultiPlayWaitRoomRight().SetVisible(visible);
        UIManager.Instance.GetMenuDebugL().SetVisible(visible);
    }

    private void HomeTabVisible(bool visible)
    {
        // Covers only the two right-side lobby menus; the left menus are handled by
        // MenuLobbyVisible.
        if (null != UIManager.Instance.GetMenuLobbyBottomRight())
            UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(visible);

        if (null != UIManager.Instance.GetMenuLobbyTopRight())
            UIManager.Instance.GetMenuLobbyTopRight().SetVisible(visible);
    }

    private void InvenTabVisible(bool InVisible)
    {
        // The inventory opens on the weapon tab: the character and item tabs are hidden here
        // whatever InVisible is.
        if (null != UIManager.Instance.GetInvenTopRight())
            UIManager.Instance.GetInvenTopRight().SetVisible(InVisible);

        WeaponTabVisible(InVisible);
        CharTabVisible(false);
        ItemTabVisible(false);
    }

    public void CharTabVisible(bool visible)
    {
        // After toggling, the lobby top-right and bottom-right menus are hidden whenever the room
        // list panel is visible, so they cannot show over it.
        if (null != UIManager.Instance.GetCharacterTopRight())
            UIManager.Instance.GetCharacterTopRight().SetVisible(visible);

        if (null != UIManager.Instance.GetCharacterRight())
            UIManager.Instance.GetCharacterRight().SetVisible(visible);

        if (null != UIManager.Instance.GetCharacterRight())
            UIManager.Instance.GetCharacterRight().MaskVisible();

        if (UIManager.Instance.GetMenuRoomListRight().IsVisible())
        {
            UIManager.Instance.GetMenuLobbyTopRight().SetVisible(false);
            UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(false);
        }
    }

    public void WeaponTabVisible(bool visible)
    {
        // Same pattern as CharTabVisible for the weapon panels; here the room list check also
        // tolerates a missing room list panel.
        if (null != UIManager.Instance.GetWeaponRight())
            UIManager.Instance.GetWeaponRight().SetVisible(visible);

        if (null != UIManager.Instance.GetWeaponTopRight())
            UIManager.Instance.GetWeaponTopRight().SetVisible(visible);

        if (null != UIManager.Instance.GetWeaponRight())
            UIManager.Instance.GetWeaponRight().MaskVisible();

        if (UIManager.Instance.GetMenuRoomListRight() && UIManager.Instance.GetMenuRoomListRight().IsVisible())
        {
            UIManager.Instance.GetMenuLobbyTopRight().SetVisible(false);
            UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(false);
        }
    }

    public void ItemTabVisible(bool visible)
    {
        // Same pattern for the item panels.
        if (null != UIManager.Instance.GetItemRight())
            UIManager.Instance.GetItemRight().SetVisible(visible);

        if (null != UIManager.Instance.GetItemTopRight())
            UIManager.Instance.GetItemTopRight().SetVisible(visible);

        if (null != UIManager.Instance.GetItemRight())
            UIManager.Instance.GetItemRight().MaskVisible();

        if (UIManager.Instance.GetMenuRoomListRight().IsVisible())
        {
            UIManager.Instance.GetMenuLobbyTopRight().SetVisible(false);
            UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(false);
        }
    }

    private void ShopTabVisible(bool visible)
    {
        // The two left lobby menus take the opposite visibility of the shop panels: showing the
        // shop hides them, and hiding the shop shows them.
        if (null != UIManager.Instance.GetMenuLobbyBottomLeft())
            UIManager.Instance.GetMenuLobbyBottomLeft().SetVisible(!visible);

        if (null != UIManager.Instance.GetMenuLobbyLeft())
            UIManager.Instance.GetMenuLobbyLeft().SetVisible(!visible);

        if (null != UIManager.Instance.GetShopTop())
            UIManager.Instance.GetShopTop().SetVisible(visible);

        if (null != UIManager.Instance.GetShopGachaBottomRight())
            UIManager.Instance.GetShopGachaBottomRight().SetVisible(visible);

        if (null != UIManager.Instance.GetShopGachaCenter())
            UIManager.Instance.GetShopGachaCenter().SetVisible(visible);

        if (null != UIManager.Instance.GetShopGachaRight())
            UIManager.Instance.GetShopGachaRight().SetVisible(visible);
    }

    /// <summary>
    /// Listener for NOT_ENOUGH_COST, which BuyCoinFail, BuyItem, ExtendActivateItem and
    /// ChangePeriodItem raise with a ShopCostType. Dia gets the dia message; every other cost type,
    /// Coin included, gets the coin message. Both pass the cost type on to CallbackNeedShopPopup.
    /// </summary>
    public void NeedShopPopup(object inCostType)
    {
        // 이벤트 전송하고 나갔는데 또 전송할시 팝업 여러개 쌓여서 나옴.
        // 이벤트 등록 필요 없으면 해제해준다.
        if (!gameObject.activeSelf)
        {
            // Unsubscribing here means later events stop reaching an inactive lobby instead of
            // stacking popups.
            ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.NOT_ENOUGH_COST, NeedShopPopup);
            return;
        }

        // The payload must be a boxed ShopCostType; unboxing any other type throws an
        // InvalidCastException.
        ShopCostType type = (ShopCostType)inCostType;

        switch (type)
        {
            default:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_NEED_COIN), CallbackNeedShopPopup, inCostType);
                break;
            case ShopCostType.Dia:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_NEED_DIA), CallbackNeedShopPopup, inCostType);
                break;
        }
    }

    //재화부족 팝업에서 구매 버튼 눌렀을 때 처리.
    private void CallbackNeedShopPopup(object inCostType)
    {
        // With the shop closed, sends the same EnterShop request as the CoinUi or DiaUi button,
        // stores the tab, and waits for the reply. With the shop open, it closes the three shop
        // detail popups and switches the tab locally.
        ShopCostType type = (ShopCostType)inCostType;

        // A ShopTop that exists but is inactive counts as closed.
        if (null == UIManager.Instance.GetShopTop() || !UIManager.Instance.GetShopTop().gameObject.activeSelf)
        {
            switch (type)
            {
                default:
                    WaitProgress.Instance.Show();
                    SetShopTab(ShopTop.ShopTab.CoinTab);
                    SetShopTabSub(Shop_WeaponTop.ShopWeaponTab.Main);
                    NetworkClient.Instance.GetProxy().EnterShop(HostID.HostID_Server, RmiContext.SecureReliableSend, (byte)6);
                    break;
                case ShopCostType.Dia:
                    WaitProgress.Instance.Show();
                    SetShopTab(ShopTop.ShopTab.DiaTab);
                    SetShopTabSub(Shop_WeaponTop.ShopWeaponTab.Main);
                    NetworkClient.Instance.GetProxy().EnterShop(HostID.HostID_Server, RmiContext.SecureReliableSend, (byte)5);
                    break;
            }
        }
        else
        {
            // 열린 상대 팝업 닫기
            UIManager.Instance.GetShopWeapon_Detail().OnClose();
            UIManager.Instance.GetShopCharacter_Detail().OnClose();
            UIManager.Instance.GetShopItem_Detail().OnClose();

            switch (type)
            {
                default:
                    UIManager.Instance.GetShopTop().RefreshTab(ShopTop.ShopTab.CoinTab);
                    break;
                case ShopCostType.Dia:
                    UIManager.Instance.GetShopTop().RefreshTab(ShopTop.ShopTab.DiaTab);
                    break;
            }
        }
    }

    // Get & Set
    public void SetLobbyMode(LobbyMode InMode)
    {
        // Sends CHANGE_LOBBY_MODE on every call, even when the mode is unchanged, and replays the
        // background music only when the mode enters or leaves Room. Example: Home to Inven keeps
        // the track; Inven to Room plays "Room"; Room to RoomList plays "Lobby".
        bool isBGM = false;
        if (((GetLobbyMode() != LobbyMode.Room && InMode == LobbyMode.Room) || (GetLobbyMode() == LobbyMode.Room && InMode != LobbyMode.Room)))
        {
            isBGM = true;
        }

        // The new mode is stored before PlayBGM runs, because PlayBGM reads the mode to pick its
        // track.
        m_LobbyMode = InMode;
        ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.CHANGE_LOBBY_MODE, m_LobbyMode);

        if (isBGM)
        {
            PlayBGM();
        }
    }

    public LobbyMode GetLobbyMode()
    {
        return m_LobbyMode;
    }

    public void SetShopTab(ShopTop.ShopTab tab)
    {
        m_EnterShopTab = tab;
    }

    public void SetShopTabSub(Shop_WeaponTop.ShopWeaponTab InTab)
    {
        m_EnterShopTabSub = InTab;
    }

    public Shop_WeaponTop.ShopWeaponTab GetShopTabSub()
    {
        return m_EnterShopTabSub;
    }

    private IEnumerator CoLoadMannequin()
    {
        // Finds the 3D character, makes its camera render into a new 1280 x 720 texture with a
        // 24-bit depth buffer for the lobby character UI, then starts loading the red and blue
        // mannequins with the equipped character codes. The loads are not waited for. The
        // coroutine ends by caching the Base animation for ChangeCharacterPlace.
        m_3DCharacterObj = GameObject.Find("3D Character");
        // Without the scene object nothing 3D is set up, and ChangeWeapon and ChangeCharacter stay
        // inactive.
        if (null == m_3DCharacterObj)
            yield break;

        Transform cameraTransform = m_3DCharacterObj.transform.Find("3D Camera");
        if (null != cameraTransform)
        {
            m_3DCameraObj = cameraTransform.gameObject;
            m_3DCamera = m_3DCameraObj.GetComponent<Camera>();

            if (null != m_3DCamera)
            {
                // 텍스쳐. 1280 x 720 은 적당한 해상도이다.
                m_3DCamera.targetTexture = new RenderTexture(1280, 720, 24);

                // The texture is handed to the lobby character UI only when that UI exists; the
                // camera renders into it either way.
                if (null != m_3DCamera.targetTexture)
                {
                    if (null != UIManager.Instance.GetMenuLobbyCharacter())
                        UIManager.Instance.GetMenuLobbyCharacter().SetRenderTexture(m_3DCamera.targetTexture);
                }

                // 캐릭터만들기
                int modelIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED);
                // Red loads under Base/Red with the enabled flag true and blue under Base/Blue
                // with false. The two coroutines run side by side and may finish in either order.
                Transform modelParent = m_3DCharacterObj.transform.Find("Base/Red");
                if (null != modelParent)
                    StartCoroutine(CoLoadModel(modelIndex, TeamType.red, true, modelParent));

                modelIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE);
                modelParent = m_3DCharacterObj.transform.Find("Base/Blue");
                if (null != modelParent)
                    StartCoroutine(CoLoadModel(modelIndex, TeamType.blue, false, modelParent));
            }
        }

        // 캐릭터 돌리기
        Transform characterBaseTransform = m_3DCharacterObj.transform.Find("Base");
        // Base is looked up even when no camera was found, so the animation can be cached without
        // any mannequin loaded.
        if (null == characterBaseTransform)
            yield break;

        m_3DCharacterBaseAnim = characterBaseTransform.gameObject.GetComponent<Animation>();
    }

    /// <summary>
    /// Loads the Mannequin bundle, parents a fresh instance under InParent at identity, waits a
    /// frame, then has the Mannequin component load the model and four weapon slots: 0 main, 1 sub,
    /// 2 knife, 3 throw. It then loads the voice bundle, initialises the mannequin, stores it by
    /// team and changes the place. Each step waits for the one before, so every asset is loaded
    /// before InitAnimation runs.
    /// </summary>
    private IEnumerator CoLoadModel(int InModelIndex, TeamType InTeam, bool InEnabled, Transform InParent)
    {
        // A null m_3DCamera means CoLoadMannequin found no camera, so no model is built.
        if (null == InParent || null == m_3DCamera)
            yield break;

        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Game/", "Mannequin"));
        GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Game/" + "Mannequin");
        if (null == go)
        { Logger.onError("[SceneLobby.Mannequin] CoLoadModel.go is null."); yield break; }

        GameObject inst = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
        if (null == inst)
        { Logger.onError("[SceneLobby.Mannequin] CoLoadModel.inst is null."); yield break; }

        inst.transform.parent = InParent;
        inst.transform.localPosition = Vector3.zero;
        inst.transform.localRotation = Quaternion.identity;
        inst.transform.localScale = Vector3.one;

        // One frame passes after parenting before the Mannequin component is read.
        yield return null;

        Mannequin m = inst.GetComponent<Mannequin>();
        if (null == m)
        { Logger.onError("[SceneLobby.Mannequin] Mannequin is null."); yield break; }

        int modelIndex = InModelIndex;
        // The character model decides whether the woman variants of the weapons and voice are
        // loaded.
        bool isWoman = ModelManager.Instance.IsWoman(modelIndex);

        int mainWeaponIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON);

        yield return StartCoroutine(m.CoLoadModel(modelIndex, mainWeaponIndex, InTeam, inst.transform));
        yield return StartCoroutine(m.CoLoadWeaponTV(mainWeaponIndex, 0, isWoman));

        int weaponIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON);

        yield return StartCoroutine(m.CoLoadWeaponTV(weaponIndex, 1, isWoman));

        weaponIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE);

        yield return StartCoroutine(m.CoLoadWeaponTV(weaponIndex, 2, isWoman));

        weaponIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_THROW);
        // An empty throw slot (code 0) falls back to the fourth default weapon index, but only
        // when the defaults array has more than three entries; otherwise code 0 is passed on.
        if (weaponIndex == 0 && GlobalValue.Instance.GetDefaultWeaponIndex() != null && 3 < GlobalValue.Instance.GetDefaultWeaponIndex().Length)
            weaponIndex = GlobalValue.Instance.GetDefaultWeaponIndex()[3];

        yield return StartCoroutine(m.CoLoadWeaponTV(weaponIndex, 3, isWoman));

        // The voice bundle name follows gender: woman_lobby or man_lobby.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Voice/", isWoman ? "woman_lobby" : "man_lobby"));

        m.InitAnimation(mainWeaponIndex);
        m.InitWeapons();
        m.InitMannequin();

        m.ModelIndex = modelIndex;
        m.TeamType = InTeam;
        m.IsWoman = isWoman;

        // Stored by team index, replacing any earlier mannequin of that team; ChangeWeapon and
        // GetCurMannequin read this slot.
        m_Mannequin[(int)InTeam] = m;

        yield return StartCoroutine(m.SetModelObjLocalPosition(Vector3.zero));

        // Every finished load calls ChangeCharacterPlace, so loading both teams triggers it twice;
        // the second call starts the other forward clip and flips the flag back.
        ChangeCharacterPlace();
    }

    private void ChangeCharacterPlace()
    {
        // Does nothing until CoLoadMannequin has cached the Base animation.
        if (null == m_3DCharacterBaseAnim || m_Mannequin == null)
            return;

        // 기본은 Red team 이 왼쪽이다. 0은 왼쪽이고 1 은 오른쪽.
        if (m_CharacterPlace)
        {
            // Play 가 되어 있지 않으면 새로 시작한다.
            string animName         = "Blue_forward";
            // The gender prefix always comes from slot 0 (red), whichever clip is chosen. Example:
            // flag true and a woman red mannequin plays WBlue_forward and sets the flag to false.
            if (null != m_Mannequin[0] && m_Mannequin[0].IsWoman)
                animName            = "W" + animName;

            // While the chosen clip is still playing, the call returns without flipping the flag,
            // so repeated taps during the move are ignored.
            if (m_3DCharacterBaseAnim.IsPlaying(animName))
                return;

            // Stop halts every clip on the Base animation before the new one starts.
            m_3DCharacterBaseAnim.Stop();
            m_3DCharacterBaseAnim.Play(animName);

            m_CharacterPlace        = !m_CharacterPlace;
        }
        else
        {
            // Play 가 되어 있지 않으면 새로 시작한다.
            string animName         = "Red_forward";
            // Example: flag false and a man red mannequin plays Red_forward and sets the flag to
            // true.
            if (null != m_Mannequin[0] && m_Mannequin[0].IsWoman)
                animName            = "W" + animName;

            if (m_3DCharacterBaseAnim.IsPlaying(animName))
                return;

            m_3DCharacterBaseAnim.Stop();
            m_3DCharacterBaseAnim.Play(animName);

            m_CharacterPlace        = !m_CharacterPlace;
        }
    }

    private void OnChangeEquip(object inEquip)
    {
        // The payload must be an sEQUIP_CHANGE. Its item code is applied to every team's
        // mannequin, and ChangeWeapon skips codes that WeaponPVManager does not know, so
        // non-weapon equipment changes have no visible effect here.
        sEQUIP_CHANGE _sEquip = (sEQUIP_CHANGE)inEquip;

        for (int i = 0; i < (int)TeamType.LAST; i++)
            ChangeWeapon(_sEquip.CurItemCode, (TeamType)i);
    }

    private void OnEventChatting(object InObj)
    {
        // Listener for OPEN_CHATTING; it toggles chat exactly like the Chatting button and ignores
        // the payload.
        OnChatting();
    }

    public void ChangeWeapon(int InItemCode, TeamType InTeam)
    {
        // Needs the 3D root, an index inside the mannequin array, a loaded mannequin for that
        // team, and a code that WeaponPVManager accepts; otherwise the call returns without
        // effect.
        if (null == m_3DCharacterObj || m_Mannequin == null || (int)InTeam >= m_Mannequin.Length || null == m_Mannequin[(int)InTeam])
            return;

        if (!WeaponPVManager.Instance.IsValidKey(InItemCode))
            return;

        StartCoroutine(m_Mannequin[(int)InTeam].CoChangeWeapon(InItemCode));
    }

    public void ChangeCharacter(int InItemCode)
    {
        // Rebuilds the mannequin of the team that the character code belongs to: clears Base/Red
        // or Base/Blue and reloads through CoLoadModel. The enabled flag is true for red while
        // m_CharacterPlace is false and for blue while it is true.
        if (null == m_3DCharacterObj)
            return;

        if (!ModelManager.Instance.IsValidKey(InItemCode))
            return;

        TeamType team = ModelManager.Instance.GetTeamType(InItemCode);

        Transform parent = null;
        // A team other than red or blue leaves parent null, and nothing is destroyed or loaded.
        if (team == TeamType.red)
            parent = m_3DCharacterObj.transform.Find("Base/Red");
        else if (team == TeamType.blue)
            parent = m_3DCharacterObj.transform.Find("Base/Blue");

        if (null != parent)
        {
            // The old model is removed before the new one starts loading.
            NGUITools.DestroyChildren(parent);

            bool bEnabled = false;

            if (m_CharacterPlace) // 기본은 Red team 이 왼쪽이다. 0은 왼쪽이고 1 은 오른쪽.
            {
                if (team == TeamType.red)
                    bEnabled = false;
                else
                    bEnabled = true;
            }
            else
            {
                if (team == TeamType.red)
                    bEnabled = true;
                else
                    bEnabled = false;
            }

            // CoLoadModel ends by calling ChangeCharacterPlace, so a rebuild also moves the
            // mannequins.
            StartCoroutine(CoLoadModel(InItemCode, team, bEnabled, parent));
        }
    }

    public Mannequin GetCurMannequin()
    {
        // Returns blue while m_CharacterPlace is true and red while it is false, or null when that
        // team's mannequin has not finished loading.
        TeamType team = TeamType.red;
        if (m_CharacterPlace) // 기본은 Red team 이 왼쪽이다. 0은 왼쪽이고 1 은 오른쪽.
            team = TeamType.blue;

        if (m_Mannequin != null && null != m_Mannequin[(int)team])
            return m_Mannequin[(int)team];

        return null;
    }

    //--------------------------------------------------------------------------------
    //	네트워크.
    //--------------------------------------------------------------------------------

    private void OnOpenServer( ErrorInfo info, ByteArray replyFromServer )
    {
        // Join handler that EnterGameServer installs. On Ok it sets the leave handler again and
        // sends ReturnLogin with the cached name and key. A protocol version mismatch shows its
        // own message. Any other error shows a generic failure naming the error type. Both failure
        // paths pass OnDisconnect as the message box callback.
        switch(info.errorType)
        {
            case ErrorType.ProtocolVersionMismatch:
            {
                WaitProgress.Instance.Hide();
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_GAMESERVER_INVALID_VERSION),
                    OnDisconnect);
                return;
            }
            case ErrorType.Ok:
            {
                NetClient client = NetworkClient.Instance.GetClient();
                // Set again here because EnterGameServer cleared it before disconnecting from the
                // previous server.
                client.LeaveServerHandler = NetworkActor.OnClose;
                NetworkClient.Instance.GetProxy().ReturnLogin(HostID.HostID_Server, RmiContext.SecureReliableSend, 
                    new ShareType.S_RETURN_LOGIN() { strCacheName = m_strCacheName, strCacheKey = m_strCacheKey });
                return;
            }
        }

        WaitProgress.Instance.Hide();
        // The error type's enum name fills the message's placeholder.
        string errorMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_GAMESERVER_FAILED), info.errorType.ToString());
        Messagebox.Instance.Show(errorMsg, OnDisconnect);
    }

    //====================================================================================
    //	클라이언트가 호출 받는 RMI.
    //====================================================================================

    private bool ReturnLogin(HostID remote, RmiContext rmiContext, int nResult)
    {
        string resultMessage = string.Empty;
        // Any result other than SUCCESS shows the failure with the number and passes OnDisconnect
        // as the callback; SUCCESS shows nothing and changes no state.
        if ((int)ShareType.E_S2C_RESULT_TYPE.SUCCESS != nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_GAMESERVER_RETURN_LOGIN_FAILED), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage, OnDisconnect);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	마스터.
    //--------------------------------------------------------------------------------

    private bool EnterGameServer(HostID remote, RmiContext rmiContext, ShareType.S_NETWORK_ADDRESS stAddress, string strCacheName, string strCacheKey)
    {
        // Switches to another game server. The cache pair is stored for ReturnLogin, the leave
        // handler is cleared and OnOpenServer installed as join handler, the current connection is
        // dropped, and Connect runs as a coroutine. The handlers must be in place before Connect
        // starts, since its completion goes to OnOpenServer.
        m_strCacheName = strCacheName;
        m_strCacheKey = strCacheKey;

        NetClient client = NetworkClient.Instance.GetClient();
        client.LeaveServerHandler = null;
        client.JoinServerCompleteHandler = OnOpenServer;

        NetworkClient.Instance.DisconnectServer();
        StartCoroutine(NetworkClient.Instance.Connect(stAddress.strIP, stAddress.sPort));

        return true;
    }

    private bool EnterGameServerFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Always hides the spinner; a SUCCESS code shows no message.
        WaitProgress.Instance.Hide();

        string resultMessage = string.Empty;
        if ((int)ShareType.E_S2C_RESULT_TYPE.SUCCESS != nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOGIN_FAILED_GAME_SERVER), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	슬레이브.
    //--------------------------------------------------------------------------------

    private bool UserHostID(HostID remote, RmiContext rmiContext, HostID nHostID)
    {
        // Stores this client's host id. AddBattlePlayer later overwrites it with the id from the
        // local user's battle entry.
        ClassSingleton<GameDocument>.Instance.SetHostID((int)nHostID);
        return true;
    }

    //--------------------------------------------------------------------------------
    //	서버 정보.
    //--------------------------------------------------------------------------------

    private bool ServerInfo(HostID remote, RmiContext rmiContext, ShareType.S_GAME_SERVER_BASE stBase)
    {
        // Stores the server info and refreshes the channel shown on the room list panel when that
        // panel exists.
        ClassSingleton<GameDocument>.Instance.SetServerInfo(stBase);
        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshChannel();

        return true;
    }

    private bool AllClearGameServer(HostID remote, RmiContext rmiContext)
    {
        // Empties the server list before InitGameServer and AddGameServer append to it.
        ClassSingleton<ServerListManager>.Instance.Reset();
        return true;
    }

    private bool InitGameServer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_GAME_SERVER_INFO> ServerList)
    {
        int length = ServerList.Count;

        // Each entry is appended as is; this method does not check for a repeated server.
        for (int i = 0; i < length; i++)
            ClassSingleton<ServerListManager>.Instance.Add(ServerList[i]);

        return true;
    }

    private bool UpdateGameServer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_GAME_SERVER_UPDATE_INFO> ServerList)
    {
        // Updates entries one by one; how an unknown server is treated is left to
        // ServerListManager.
        for (int i = 0; i < ServerList.Count; i++)
            ClassSingleton<ServerListManager>.Instance.Update(ServerList[i]);

        return true;
    }

    private bool RemoveGameServer(HostID remote, RmiContext rmiContext, FastArray<string> ServerList)
    {
        // Servers are removed by a string key.
        for (int i = 0; i < ServerList.Count; i++)
            ClassSingleton<ServerListManager>.Instance.Remove(ServerList[i]);

        return true;
    }

    private bool EnterSelectRoom(HostID remote, RmiContext rmiContext, int nResult)
    {
        // 튜토리얼 중이고, Room 으로 갔다면 강제로 전투 신으로 넘어간다.
        if (ClassSingleton<PracticeManager>.Instance.IsNewbie() && NetworkClient.Instance.GetProxy() != null)
        {
            // For a newbie the list mode is set, local options for a practice ZombieAttack room on
            // map index 10 with team balance are stored, and CreateRoom is sent. The spinner stays
            // up, and EnterRoom then starts the game.
            SetLobbyMode(LobbyMode.RoomList);
            RefreshTab();

            ClassSingleton<GameDocument>.Instance.SetLocalGameType(GameType.ZombieAttack);
            ClassSingleton<GameDocument>.Instance.SetLocalMapIndex( 10 );
            ClassSingleton<GameDocument>.Instance.SetLocalTeamBalance(true);
            ClassSingleton<GameDocument>.Instance.SetLocalRoomType(RoomType.Practice);

            // The option struct is read back from GameDocument, so intrusion and password are
            // whatever was stored there before.
            ShareType.S_ROOM_OPTION stOption = new ShareType.S_ROOM_OPTION()
            {
                eMatchType      = GlobalValue.GetMatchTypeByGameType(ClassSingleton<GameDocument>.Instance.GetLocalGameType()),
                nMapIndex       = ClassSingleton<GameDocument>.Instance.GetLocalMapIndex(),
                bIntrusion      = ClassSingleton<GameDocument>.Instance.GetLocalIntrusion(),
                bTeamBalance    = ClassSingleton<GameDocument>.Instance.GetLocalTeamBalance(),
                byType          = (byte)ClassSingleton<GameDocument>.Instance.GetLocalRoomType(),
                strPassword     = ClassSingleton<GameDocument>.Instance.GetLocalPassword()
            };

            NetworkClient.Instance.GetProxy().CreateRoom(HostID.HostID_Server, RmiContext.SecureReliableSend, stOption);
            return true;
        }

        // Normal path: the spinner left by the request is hidden and the room list opens. The
        // result code is not read, so every reply opens the list.
        WaitProgress.Instance.Hide();

        SetLobbyMode(LobbyMode.RoomList);
        RefreshTab();

        return true;
    }

    private bool EnterMain(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Every reply returns to Home; nResult is not read.
        WaitProgress.Instance.Hide();

        SetLobbyMode(LobbyMode.Home);
        RefreshTab();

        return true;
    }

    private bool EnterShop(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Shop mode makes RefreshTab start CoEnterShop, which shows the spinner again until the
        // menu is ready.
        WaitProgress.Instance.Hide();

        SetLobbyMode(LobbyMode.Shop);
        RefreshTab();

        return true;
    }

    private bool EnterRoom(HostID remote, RmiContext rmiContext)
    {
        // A newbie with a proxy enters Room mode and sends Start right away, keeping the spinner
        // up for StartLoading. Others get the spinner hidden and stay in the room. In both cases
        // the room chat tab is cleared.
        if (ClassSingleton<PracticeManager>.Instance.IsNewbie() && NetworkClient.Instance.GetProxy() != null)
        {
            SetLobbyMode(LobbyMode.Room);
            RefreshTab();

            NetworkClient.Instance.GetProxy().Start(HostID.HostID_Server, RmiContext.SecureReliableSend);
        }
        else
        {
            WaitProgress.Instance.Hide();

            SetLobbyMode(LobbyMode.Room);
            RefreshTab();
        }

        ClassSingleton<ChatManager>.Instance.ClearChat(ChatTab.Room); // 일반 챗 정보는 지운다.
        return true;
    }

    //--------------------------------------------------------------------------------
    //	방 정보.
    //--------------------------------------------------------------------------------

    private bool AllClearRoom(HostID remote, RmiContext rmiContext)
    {
        // Empties the room list and redraws the panel when it exists.
        m_RoomLists.Clear();

        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshUI();

        return true;
    }

    private bool AddRoom(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_INFO> RoomList)
    {
        int count = RoomList.Count;
        // Adds or overwrites by room number; when a room number appears twice in one batch, the
        // later entry wins.
        for (int i = 0; i < count; i++)
        {
            if (m_RoomLists.ContainsKey(RoomList[i].nRoomNo))
                m_RoomLists[RoomList[i].nRoomNo] = RoomList[i];
            else
                m_RoomLists.Add(RoomList[i].nRoomNo, RoomList[i]);
        }
        
        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshUI();

        return true;
    }

    private bool RemoveRoom(HostID remote, RmiContext rmiContext, FastArray<int> RoomList)
    {
        bool remove = true;
        // A Dictionary cannot be changed while its Keys are being enumerated, so each pass removes
        // at most one matching key, leaves the foreach, and starts a new scan. The loop ends on
        // the first pass that finds no match. Example: removing rooms 3 and 7 from a list that
        // holds both takes three passes, the last finding nothing.
        while (remove)
        {
            remove = false;

            foreach (var key in m_RoomLists.Keys)
            {
                for (int i = 0; i < RoomList.Count; i++)
                {
                    if (key == RoomList[i])
                    {
                        m_RoomLists.Remove(key);
                        remove = true;
                        break;
                    }
                }

                if (remove)
                    break;
            }
        }

        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshUI();

        return true;
    }

    private bool UpdateRoomPlayerCount(HostID remote, RmiContext rmiContext, int nRoomNo, int nCurPlayerCount, int nMaxPlayerCount)
    {
        // An unknown room number is ignored, but the list UI is refreshed anyway.
        if (m_RoomLists.ContainsKey(nRoomNo))
        {
            ShareType.S_ROOM_INFO data      = m_RoomLists[nRoomNo];
            data.nRoomNo                    = nRoomNo;
            data.nCurPlayerCount            = nCurPlayerCount;
            data.nMaxPlayerCount            = nMaxPlayerCount;
            // The edited value is written back under the same key.
            m_RoomLists[nRoomNo]            = data;
        }

        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshUI();

        return true;
    }

    private bool UpdateRoomSlot(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_SLOT> SlotList)
    {
        int count = SlotList.Count;

        // Finds each slot by team and slot number. A slot that is not found (index -1) is skipped,
        // and the bool the lambda returns is not used by the loop.
        System.Func<ShareType.S_ROOM_SLOT, bool> OnUpdateSlot = (roomslot) =>
        {
            int slotIndex = GetRoomSlotListIndex(roomslot.byTeam, roomslot.bySlot);
            if (0 > slotIndex)
                return false;

            RoomManager.Instance.SetSlot(slotIndex, roomslot);
            return true;
        };

        for (int i = 0; i < count; i++)
            OnUpdateSlot(SlotList[i]);

        // The waiting room is redrawn once after all slots are updated.
        ReDrawMultiWaitRoomUI();

        return true;
    }

    private bool UpdateRoomStatus(HostID remote, RmiContext rmiContext, int nRoomNo, bool bPlaying)
    {
        // Only the playing flag changes; unknown room numbers are ignored.
        if (m_RoomLists.ContainsKey(nRoomNo))
        {
            ShareType.S_ROOM_INFO data      = m_RoomLists[nRoomNo];
            data.bPlaying                   = bPlaying;
            m_RoomLists[nRoomNo]            = data;
        }

        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshUI();

        return true;
    }

    private bool RoomNoticeChangeMaster(HostID remote, RmiContext rmiContext, string strNickName)
    {
        // 방장 변경.

        PlayerDB playDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
        // Enables the waiting room buttons only when the new master's nickname equals the local
        // player's; other clients see no change from this message.
        if (playDB != null)
        {
            if (playDB.GetNickname() == strNickName)
            {
                if (UIManager.Instance.GetMultiPlayWaitRoomRight())
                    UIManager.Instance.GetMultiPlayWaitRoomRight().OnOffButtons(true);
            }
        }

        return true;
    }

    private bool RoomOption(HostID remote, RmiContext rmiContext, int nRoomNo, ShareType.S_ROOM_OPTION stOption)
    {
        // Copies the room's options into GameDocument's local settings, then refreshes the room
        // settings display.
        ClassSingleton<GameDocument>.Instance.SetLocalMapIndex((byte)stOption.nMapIndex);
        ClassSingleton<GameDocument>.Instance.SetLocalIntrusion(stOption.bIntrusion);
        ClassSingleton<GameDocument>.Instance.SetLocalRoomType((RoomType)stOption.byType);
        ClassSingleton<GameDocument>.Instance.SetLocalTeamBalance(stOption.bTeamBalance);
        ClassSingleton<GameDocument>.Instance.SetLocalPassword(stOption.strPassword);

        if (UIManager.Instance.GetMultiPlayWaitRoomRight())
            UIManager.Instance.GetMultiPlayWaitRoomRight().UpdateRoomSetting();

        return true;
    }

    private bool RoomState(HostID remote, RmiContext rmiContext, int nRoomNo, bool bPlaying)
    {
        // Stores the entered room's number and playing flag; RefreshTab's RoomList branch clears
        // the playing flag.
        ClassSingleton<GameDocument>.Instance.SetEnterRoomNumber(nRoomNo);
        ClassSingleton<GameDocument>.Instance.SetEnterRoomPlaying(bPlaying);

        return true;
    }

    private bool ChangeRoomOption(HostID remote, RmiContext rmiContext, int nResult)
    {

        WaitProgress.Instance.Hide();

        // On success the local master's own state display is reset to E_NONE; other players, or a
        // missing panel, see no change.
        if (nResult == (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS)
        {
            if (UIManager.Instance.GetMultiPlayWaitRoomCenter() && IsMasterSelf())
            {
                // 인원 초기화 하고 다시 묻기.
                UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(ShareType.E_ROOM_PLAYER_STATE.E_NONE);
            }

            return true;
        }

        // On failure the result is cast to the result enum, so the message shows the enum name, or
        // the number when the code has no name.
        string errorMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_CHANGE_ROOM_OPTION_FAILED), (ShareType.E_S2C_RESULT_TYPE)nResult);
        Messagebox.Instance.Show(errorMsg);

        return true;
    }

    private bool AllClearRoomSlot(HostID remote, RmiContext rmiContext)
    {
        // Clears RoomManager's slots; AddRoomSlot refills them.
        RoomManager.Instance.ClearSlot();

        return true;
    }

    private bool AllClearRoomPlayer(HostID remote, RmiContext rmiContext)
    {
        // Clears RoomManager's players; AddRoomPlayer refills them.
        RoomManager.Instance.ClearPlayer();
        
        return true;
    }

    private bool AddRoomSlot(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_SLOT> SlotList)
    {
        int count = SlotList.Count;
        // Appends each slot, then the waiting room rebuilds its layout once.
        for (int i = 0; i < count; i++)
            RoomManager.Instance.AddSlot(SlotList[i]);

        if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
            UIManager.Instance.GetMultiPlayWaitRoomCenter().RoomSetting();

        return true;
    }

    private bool AddRoomPlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER> PlayerList)
    {
        // Appends each player. When the local user is among them, their team is stored in
        // GameDocument and, after the full redraw, their own row is updated with their state from
        // this message. If the local user appears twice, the later entry wins.
        int index = -1;
        int count = PlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            RoomManager.Instance.AddPlayer(PlayerList[i]);

            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == PlayerList[i].nUserNo)
            {
                ClassSingleton<GameDocument>.Instance.SetTeamType((TeamType)PlayerList[i].byTeam);
                index = i;
            }
        }

        if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
        {
            UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
            if (index != -1)
                UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(PlayerList[index].eState);
        }

        return true;
    }

    private bool RemoveRoomPlayer(HostID remote, RmiContext rmiContext, FastArray<int> PlayerList)
    {
        int count = RoomManager.Instance.GetPlayerListCount();
        int index = -1;

        // Indices are gathered in ascending order as i runs, so reversing them gives a descending
        // order for the removals.
        List<int> remove = new List<int>();

        // Every player whose user number appears in the message is collected; a user number
        // repeated in the message adds the same index twice.
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < PlayerList.Count; j++)
            {
                if (RoomManager.Instance.GetPlayerListUserNo(i) == PlayerList[j])
                    remove.Add(i);
            }

            // index is captured before the removals, so it only tells that the local user was
            // listed: removing a player ahead of them shifts the list, and their state is looked
            // up again by user number below.
            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(i))
                index = i;
        }

        remove.Reverse();   // 끝에서부터 삭제를 하기 위해 반전.
        
        for (int i = 0; i < remove.Count; i++)
        {
            if (count > remove[i])  // 혹시나 하는 방어코드.  index 범위 벗어날경우 체크
                RoomManager.Instance.RemovePlayerAt(remove[i]);
        }

        if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
        {
            UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
            if (index != -1)
                UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(RoomManager.Instance.GetPlayerListStateByUserNo(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo()));
        }

        return true;
    }

    //--------------------------------------------------------------------------------
    //	사용하지 않고 RemoveRoomPlayer 로 처리하고 있다.
    //--------------------------------------------------------------------------------

    private bool KickRoomPlayer(HostID remote, RmiContext rmiContext, int nResult)
    {
        ShareType.E_S2C_RESULT_TYPE resultType = (ShareType.E_S2C_RESULT_TYPE)nResult;
        if (resultType == ShareType.E_S2C_RESULT_TYPE.SUCCESS)
        {
            WaitProgress.Instance.Hide();
            return true;
        }

        return true;
    }

    private bool ChangeRoomSlot(HostID remote, RmiContext rmiContext, int nResult)
    {
        ShareType.E_S2C_RESULT_TYPE resultType = (ShareType.E_S2C_RESULT_TYPE)nResult;
        // Only a failure is logged, by its enum name.
        if (resultType == ShareType.E_S2C_RESULT_TYPE.SUCCESS)
            return true;
        else
            Logger.on(resultType.ToString());

        return true;
    }

    private bool ChangeRoomPosition(HostID remote, RmiContext rmiContext, int nResult)
    {
        ShareType.E_S2C_RESULT_TYPE resultType = (ShareType.E_S2C_RESULT_TYPE)nResult;
        // Every result returns true with no visible effect.
        if (resultType == ShareType.E_S2C_RESULT_TYPE.SUCCESS)
        {
            return true;
        }

        return true;
    }

    private bool UpdateRoom(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_INFO> RoomList)
    {
        // Unlike AddRoom, rooms that are not already listed are ignored rather than added.
        if (null == m_RoomLists || null == RoomList)
            return true;

        int count = RoomList.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_RoomLists.ContainsKey(RoomList[i].nRoomNo))
                m_RoomLists[RoomList[i].nRoomNo] = RoomList[i];
        }

        if (UIManager.Instance.GetMenuRoomListRight())
            UIManager.Instance.GetMenuRoomListRight().RefreshUI();

        return true;
    }

    private bool UpdateRoomPlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER> PlayerList)
    {
        // Returns false without change when RoomManager has no players or the list is null;
        // otherwise it replaces each player whose user number matches, finds the local player's
        // index in the same pass, and refreshes the waiting room.
        if (0 >= RoomManager.Instance.GetPlayerListCount() || null == PlayerList)
            return false;

        int index = -1;
        int listPlayerCount = RoomManager.Instance.GetPlayerListCount();
        int playerCount  = PlayerList.Count;

        for (int i = 0; i < listPlayerCount; i++)
        {
            for (int pcount = 0; pcount < playerCount; pcount++)
            {
                if (RoomManager.Instance.GetPlayerListUserNo(i) == PlayerList[pcount].nUserNo)
                    RoomManager.Instance.SetPlayer(i, PlayerList[pcount]);
            }

            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(i))
                index = i;
        }

        if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
        {
            UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
            if (index != -1)
                UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(RoomManager.Instance.GetPlayerListState(index));
        }

        return true;
    }

    private bool UpdateRoomPlayerTeam(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER_TEAM> PlayerList)
    {
        if (0 >= RoomManager.Instance.GetPlayerListCount() || null == PlayerList)
            return false;

        int index = -1;
        int listPlayerCount = RoomManager.Instance.GetPlayerListCount();
        int playerCount  = PlayerList.Count;

        // Every room player is compared with every entry in the message, so the cost grows with
        // the product of the two counts.
        for (int i = 0; i < listPlayerCount; i++)
        {
            for (int pcount = 0; pcount < playerCount; pcount++)
            {
                int nUserNo = RoomManager.Instance.GetPlayerListUserNo(i);
                ShareType.S_ROOM_PLAYER_TEAM State = PlayerList[pcount];

                ShareType.S_ROOM_PLAYER player;
                // Only team and slot change; the rest of the entry read by GetPlayer is kept.
                // Entries that GetPlayer cannot read are skipped.
                if (nUserNo == State.nUserNo && RoomManager.Instance.GetPlayer(i, out player))
                {
                    player.byTeam = PlayerList[pcount].byTeam;
                    player.bySlot = PlayerList[pcount].bySlot;

                    RoomManager.Instance.SetPlayer(i, player);
                }
            }

            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(i))
                index = i;
        }

        if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
        {
            UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
            if (index != -1)
                UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(RoomManager.Instance.GetPlayerListState(index));
        }

        return true;
    }

    private bool UpdateRoomPlayerState(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER_STATE> PlayerList)
    {
        if (0 >= RoomManager.Instance.GetPlayerListCount() || null == PlayerList)
            return false;

        int index = -1;
        int listPlayerCount = RoomManager.Instance.GetPlayerListCount();
        int playerCount  = PlayerList.Count;

        for (int i = 0; i < listPlayerCount; i++)
        {
            for (int pcount = 0; pcount < playerCount; pcount++)
            {
                int nUserNo = RoomManager.Instance.GetPlayerListUserNo(i);
                ShareType.S_ROOM_PLAYER_STATE State = PlayerList[pcount];

                ShareType.S_ROOM_PLAYER player;
                // Same read, edit and write as the team update, here for the state only.
                if (nUserNo == State.nUserNo && RoomManager.Instance.GetPlayer(i, out player))
                {
                    player.eState = PlayerList[pcount].eState;
                    RoomManager.Instance.SetPlayer(i, player);
                }
            }

            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(i))
                index = i;
        }

        // Data is updated in any scene, but the waiting room is redrawn only while the current
        // scene is SceneLobby.
        if ("SceneLobby" == ClassSingleton<GameDocument>.Instance.GetScene().name)
        {
            if (UIManager.Instance.GetMultiPlayWaitRoomCenter())
            {
                UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdateAllPlayer();
                if (index != -1)
                    UIManager.Instance.GetMultiPlayWaitRoomCenter().UpdatePlayer(RoomManager.Instance.GetPlayerListState(index));
            }
        }

        return true;
    }

    private bool CreateRoomFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Two known codes get their own messages; any other code shows the generic text with the
        // number. Every failure is logged as an error.
        WaitProgress.Instance.Hide();

        string message = string.Empty;
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_MAP:
                message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_CREATE_ROOM_NOT_EXIST_MAP);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_MATCH_TYPE:
                message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_CREATE_ROOM_NOT_MATCH_TYPE);
                break;
            default:
                message = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_CREATE_ROOM_FAILED), nResult.ToString());
                break;
        }

        Logger.onError("[SceneLobby.Network] CreateRoomFail." + nResult.ToString());

        if (!string.IsNullOrEmpty(message))
            Messagebox.Instance.Show(message);

        return true;
    }

    private bool JoinRoomFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        string message = string.Empty;
        // Only an invalid password and an invalid room state produce a message; any other code
        // just hides the spinner.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_PASSWORD:
                message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_INVALID_PASSWORD);
                break;

            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_ROOM_STATE:
                message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_INVALID_ROOM_STATE);
                break;
        }

        if (!string.IsNullOrEmpty(message))
            Messagebox.Instance.Show(message);

        return true;
    }

    private bool QuickJoinRoomFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        string message = string.Empty;
        // A missing room has its own message; any other code shows the number.
        if ((int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_ROOM == nResult)
            message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_QUICK_JOIN_ROOM_FAIL_NOTEXIST);
        else
            message = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_QUICK_JOIN_ROOM_FAIL_ANY), nResult.ToString());

        if (!string.IsNullOrEmpty(message))
            Messagebox.Instance.Show(message);

        return true;
    }

    private bool StartFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        string message = string.Empty;
        // A low player count has its own message. For other codes, the master (compared by user
        // number with RoomManager's master) sees the failure number, and everyone else sees the
        // intrusion message.
        if ((int)ShareType.E_S2C_RESULT_TYPE.FAIL_PLAYER_COUNT == nResult)
            message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_NOT_ENOUGH_PLAYER_COUNT);
        else
        {
            // 방장이면
            if (RoomManager.Instance.GetMasterUserNo() == ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo())
                message = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_WAITROOM_FAILED_START), nResult.ToString());
            else// 방장이 아니면
                message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_FAILED_INSTRUSION);
        }

        Logger.onError("[SceneLobby] StartFail." + nResult.ToString());

        if (!string.IsNullOrEmpty(message))
            Messagebox.Instance.Show(message);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	배틀 정보.
    //--------------------------------------------------------------------------------

    private bool BattleOption(HostID remote, RmiContext rmiContext, ShareType.S_BATTLE_OPTION stOption)
    {
        // The game type follows the map's table data and keeps its previous value when the map
        // index is not in MapInfoManager.
        MapInfoData data = MapInfoManager.Instance.GetData(stOption.nMapIndex);
        if (data != null)
            ClassSingleton<GameDocument>.Instance.SetLocalGameType(data.m_GameType);
        
        ClassSingleton<GameDocument>.Instance.SetLocalMapIndex(stOption.nMapIndex);
        ClassSingleton<GameDocument>.Instance.SetLocalGoalRound(stOption.byGoalRound);
        ClassSingleton<GameDocument>.Instance.SetLocalGoalLimit(stOption.nGoalLimit);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	플레이어 정보.
    //--------------------------------------------------------------------------------

    private bool AllClearBattlePlayer(HostID remote, RmiContext rmiContext)
    {
        // Clears both the battle player list and MultiManager.
        BattlePlayer.Instance.AllClear();
        MultiManager.Instance.AllClear();
        return true;
    }

    private bool AddBattlePlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER> PlayerList)
    {
        // Returns false for a null list. Otherwise the whole batch goes to BattlePlayer, and the
        // local user's entry supplies both the host id and the team stored in GameDocument.
        if (null == PlayerList)
            return false;

        BattlePlayer.Instance.AddPlayerList(PlayerList);

        int count = PlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == PlayerList[i].nUserNo)
            {
                ClassSingleton<GameDocument>.Instance.SetHostID((int)PlayerList[i].nHostID);
                ClassSingleton<GameDocument>.Instance.SetTeamType((TeamType)PlayerList[i].byTeam);
            }
        }

        return true;
    }

    private bool UpdateBattlePlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_UPDATE> PlayerList)
    {
        if (null == PlayerList)
            return false;

        int count = PlayerList.Count;
        // Each entry is applied in order; a null list returns false.
        for (int i = 0; i < count; i++)
            BattlePlayer.Instance.UpdatePlayer(PlayerList[i]);

        return true;
    }

    private bool UpdateBattlePlayerState(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_STATE> PlayerList)
    {
        if (null == PlayerList)
            return false;

        int count = PlayerList.Count;
        // Only the state changes, matched by user number inside BattlePlayer.
        for (int i = 0; i < count; i++)
            BattlePlayer.Instance.UpdatePlayerState(PlayerList[i].nUserNo, PlayerList[i].eState);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	[서버 -> 클라] 탈주자가 나타났을 때.
    //--------------------------------------------------------------------------------

    private bool RemoveBattlePlayer(HostID remote, RmiContext rmiContext, FastArray<int> PlayerList)
    {
        // Removes the listed user numbers from the battle player list.
        BattlePlayer.Instance.DelPlayerList(PlayerList);
        return true;
    }

    //--------------------------------------------------------------------------------

    private bool PlayerLocation(HostID remote, RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation)
    {
        // Converts the network vectors to Unity vectors, turns the rotation from Euler angles into
        // a Quaternion, and stores the pose as the battle start location.
        Vector3 v3Pos = UtilFunc.NetVecToUniVec(stLocation.vecPos);
        Vector3 v3Rot = UtilFunc.NetVecToUniVec(stLocation.vecRot);
        Quaternion qRot = Quaternion.identity;
        qRot.eulerAngles = v3Rot;

        ClassSingleton<GameDocument>.Instance.SetBattleBeginLocation(v3Pos, qRot);

        return true;
    }

    private bool StartLoading(HostID remote, RmiContext rmiContext)
    {
        // Shows the spinner, records this scene as the previous one (LoadCompletedUI reads it on
        // return), pauses the network client, and loads SceneGameMulti.
        WaitProgress.Instance.Show();

        ClassSingleton<GameDocument>.Instance.SetPreviousSceneName(name);
        NetworkClient.Instance.Pause();

        UtilFunc.LoadScene("SceneGameMulti");
        return true;
    }

    private bool ReadyFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Ready failures are accepted with no effect.
        return true;
    }

    private bool UnReadyFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Unready failures are accepted with no effect.
        return true;
    }

    private bool ChangeEquipment(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Hides the spinner shown by the equip requests in BuyItem and RecvMail; every result code
        // is handled the same.
        WaitProgress.Instance.Hide();

        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_STATE:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_TYPE:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_SLOT_INDEX:
                break;
            default:
                break;
        }

        return true;
    }

    private bool ActivatePeriodItem(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Success shows nothing; a missing item and every other failure each show a message.
        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_INVEN_ACTIVE_NONEITEM));
                break;
            default:
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_INVEN_ACTIVE_ERROR), nResult));
                break;
        }

        return true;
    }

    private bool BuyCoin(HostID remote, RmiContext rmiContext, int nAddCoin, bool bJackPotCoin, bool bJackPot)
    {
        WaitProgress.Instance.Hide();

        // Jackpot coin purchases play the coin effect with the amount and jackpot flag; all others
        // animate the top bar by the added coins.
        if (bJackPotCoin)
        {
            UIManager.Instance.Shop_ShopCoinEffect().Show(nAddCoin, bJackPot);
        }
        else
        {
            if (UIManager.Instance.GetCommonTop())
                UIManager.Instance.GetCommonTop().ResetToBeginning(false, nAddCoin);
        }

        return true;
    }
    
    private bool BuyCoinFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Shortage codes raise NOT_ENOUGH_COST so NeedShopPopup can offer the shop; the coin cap
        // and unknown codes show messages.
        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_DIA:
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_COIN:
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Coin);
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_COIN_COUNT:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_MAX_CASH));
                break;
            default:
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_COIN_BUY_ERROR), nResult));
                break;
        }

        return true;
    }
    
    private bool BuyItem(HostID remote, RmiContext rmiContext, int nResult)
    {
        // On success with no pending gacha result, the open shop detail popup is closed and, when
        // one was open, the server is asked to equip the bought item and its paired accessory.
        // With a gacha result, the gacha effect is shown instead. Failures hide the spinner and
        // send shortages to NeedShopPopup. SetSaveGachaReady(false) runs after every result.
        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                PeriodItemDB gachaItem = ClassSingleton<ItemManager>.Instance.GetGachaResultItem();
                if (gachaItem == null)
                {
                    string strMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_BUY_ITEM_SUCCESS);
                    if (UIManager.Instance.GetToastMessage())
                        UIManager.Instance.GetToastMessage().Add("[00ff00]" + strMsg + "[-]");

                    // 구매성공하였으면 구매했었던 팝업 닫고
                    ShopItemDB shopItemDB = null;
                    // A visible weapon popup sets shopItemDB and refreshes the weapon tab. If the
                    // character popup is also visible, its item replaces it. All three detail
                    // popups are closed whether visible or not.
                    if (UIManager.Instance.GetShopWeapon_Detail())
                    {
                        if (UIManager.Instance.GetShopWeapon_Detail().IsVisible())
                        {
                            shopItemDB = UIManager.Instance.GetShopWeapon_Detail().GetReqShopItemDB();
                            if (UIManager.Instance.GetShopWeaponCenter())
                                UIManager.Instance.GetShopWeaponCenter().ChangeTab();
                        }

                        UIManager.Instance.GetShopWeapon_Detail().OnClose();
                    }
                    if (UIManager.Instance.GetShopCharacter_Detail())
                    {
                        if (UIManager.Instance.GetShopCharacter_Detail().IsVisible())
                        {
                            shopItemDB = UIManager.Instance.GetShopCharacter_Detail().GetReqShopItemDB();
                            if (shopItemDB != null)
                            {
                                // The equipped-character event is sent only while the shop
                                // character center is visible.
                                if (UIManager.Instance.GetShopCharacterCenter() && UIManager.Instance.GetShopCharacterCenter().IsVisible())
                                    ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.SHOP_CHARACTER_EQUIPPED, shopItemDB.m_ItemCode);
                            }
                        }
                        UIManager.Instance.GetShopCharacter_Detail().OnClose();
                    }
                    if (UIManager.Instance.GetShopItem_Detail())
                    {
                        UIManager.Instance.GetShopItem_Detail().OnClose();
                    }

                    // No visible detail popup means there is nothing to equip, so the spinner is
                    // hidden and the case ends.
                    if (shopItemDB == null)
                    {
                        WaitProgress.Instance.Hide();
                        break;
                    }

                    ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(shopItemDB.m_ItemCode);
                    if (data == null)
                        break;

                    FastArray<ShareType.S_EQUIPMENT_INFO> Items = new FastArray<ShareType.S_EQUIPMENT_INFO>();
                    ShareType.S_EQUIPMENT_INFO EquipItem = new ShareType.S_EQUIPMENT_INFO() { eSlot = data.m_EquipType, nItemCode = shopItemDB.m_ItemCode };
                    Items.Add(EquipItem);

                    // 악세사리일 경우 다른 아이템도 장착
                    if (data.m_PairItemCode != 0 && data.m_Group1 == 4)
                    {
                        // The pair goes in the other accessory slot: an ACCESSORY1 item pairs into
                        // ACCESSORY2, and any other slot pairs into ACCESSORY1.
                        EquipItem = new ShareType.S_EQUIPMENT_INFO() { eSlot = data.m_EquipType == ShareType.E_EQUIP_TYPE.E_SLOT_ACCESSORY1 ? ShareType.E_EQUIP_TYPE.E_SLOT_ACCESSORY2 : ShareType.E_EQUIP_TYPE.E_SLOT_ACCESSORY1, nItemCode = data.m_PairItemCode };
                        Items.Add(EquipItem);
                    }

                    if (NetworkClient.Instance.GetProxy() != null)
                    {
                        // The ChangeEquipment reply hides this spinner again.
                        WaitProgress.Instance.Show();
                        NetworkClient.Instance.GetProxy().ChangeEquipment(HostID.HostID_Server, RmiContext.SecureReliableSend, Items);
                    }
                }
                else
                {
                    WaitProgress.Instance.Hide();

                    if (null != UIManager.Instance.GetShopGachaEffect())
                        UIManager.Instance.GetShopGachaEffect().Show();
                }
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_DIA:
                WaitProgress.Instance.Hide();
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_COIN:
                WaitProgress.Instance.Hide();
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Coin);
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_COIN_COUNT:
                WaitProgress.Instance.Hide();

                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_MAX_CASH));
                break;
            default:
                WaitProgress.Instance.Hide();
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_BUY_ITEM_ERROR), nResult));
                break;
        }

        // Runs for success and every failure alike, after the switch.
        ClassSingleton<ItemManager>.Instance.SetSaveGachaReady(false);

        return true;
    }

    private bool ExtendActivateItem(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Success shows nothing; shortages go to NeedShopPopup and other codes show the number.
        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_DIA:
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_COIN:
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Coin);
                break;
            default:
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_INVEN_EXTEND_ERROR), nResult));
                break;
        }

        return true;
    }

    private bool DeleteActivateItem(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Two known failures have their own messages; other codes show the number.
        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_INVEN_DELETE_NOT_EXIST));
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_STATE:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_INVEN_DELETE_INVALID_STATE));
                break;
            default:
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_INVEN_DELETE_ERROR), nResult));
                break;
        }

        return true;
    }

    private bool ChangePeriodItem(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            // Success closes the rebuy view, shows the gacha effect and returns before
            // SetPossibleRebuy. Every failure path enables rebuy again after its message.
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                UIManager.Instance.GetShopGachaEffect().OnRePeriodBuyClose();
                UIManager.Instance.GetShopGachaEffect().Show();
                return true;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_DIA:
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
                break;
            case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_ENOUGH_COIN:
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Coin);
                break;
            default:
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_GACHA_RETRY_ERROR), nResult));
                break;
        }

        UIManager.Instance.GetShopGachaEffect().SetPossibleRebuy();

        return true;
    }

    //--------------------------------------------------------------------------------
    //	캐쉬템 구매.
    //--------------------------------------------------------------------------------

    //S2C
    private bool CreateItemTID(HostID remote, RmiContext rmiContext, long llTID)
    {
        // SHOP_ITEM_DB.XML
        // 프로덕트 아이디를 갖고 온다. 이것이 곧 SKU 이다.
        ShopItemDB m_ShopItemDB = ClassSingleton<GameDocument>.Instance.GetSaveCashDB();
        // Without a saved shop item there is no product code for billing, so the transaction is
        // cancelled with the server and an error is shown.
        if(m_ShopItemDB == null)
        {
            NetworkClient.Instance.GetProxy().CancelCashItem(HostID.HostID_Server, RmiContext.SecureReliableSend);
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_CASH_ERROR));
            return true;
        }

        // The server's transaction id goes to the billing plugin as a string, together with the
        // saved item code. A FAIL result cancels the transaction; otherwise the flow continues in
        // CallbackPurchaseResult or CallbackBillingErrorResult.
        if (BillingPlugin.Instance.OnBuy(m_ShopItemDB.m_ItemCode, llTID.ToString()) == EPLUGIN_RESULT.FAIL)
        {
            // 거래번호 생성 실패.
            NetworkClient.Instance.GetProxy().CancelCashItem(HostID.HostID_Server, RmiContext.SecureReliableSend);
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_CASH_ERROR));
            return true;
        }

        return true;
    }

    //S2C
    private bool CreateItemTIDFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Clears the saved cash item on every failure, so CreateItemTID has nothing saved until
        // the next purchase sets one.
        ClassSingleton<GameDocument>.Instance.SetSaveCashDB(null);

        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_DIA_COUNT:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_MAX_CASH));
                break;
            default:
                // 에러가 발생하였을 때 다시 물품을 구매하였을때 발생.
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_TID_ERROR), nResult));
                break;
        }

        return true;
    }

    //S2C
    private bool BuyCashItem(HostID remote, RmiContext rmiContext, int nResult)
    {
        // The purchase is consumed with the billing plugin only after the server reports SUCCESS;
        // on any other result it is left unconsumed and only the error is shown.
        WaitProgress.Instance.Hide();

        // 성공이 아닐경우에는 에러 메시지를 출력.
        if ((ShareType.E_S2C_RESULT_TYPE)nResult != ShareType.E_S2C_RESULT_TYPE.SUCCESS)
        {
            Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_CASH_ERROR), nResult));
            return true;
        }
           
        // 코인, 다이아를 지급해주는데 성공하면 영수증 소모
        Logger.on("[Billing]OnPurchasedConsume()");
        BillingPlugin.Instance.OnPurchasedConsume();
        return true;
    }

    //S2C
    private bool CancelCashItem(HostID remote, RmiContext rmiContext)
    {
        WaitProgress.Instance.Hide();

        // Hides the spinner and tells the player the cash purchase was cancelled.
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_CASH_CANCLE));

        return true;
    }

    //--------------------------------------------------------------------------------
    //	차단 사용자.
    //--------------------------------------------------------------------------------

    private bool AddBlock(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BLOCK_INFO> BlockList)
    {
        int count = BlockList.Count;
        // Each entry is added by user number and nickname, then the block list panel is redrawn
        // once.
        for (int i = 0; i < count; i++)
            ClassSingleton<BlockUserManager>.Instance.Add(BlockList[i].nUserNo, BlockList[i].strNickName);

        if (UIManager.Instance.GetBlockUserListPanel())
            UIManager.Instance.GetBlockUserListPanel().RefreshUI();

        return true;
    }

    private bool RemoveBlock(HostID remote, RmiContext rmiContext, FastArray<int> BlockList)
    {
        int count = BlockList.Count;
        // Removes each listed user number, then redraws the block list panel once.
        for (int i = 0; i < count; i++)
            ClassSingleton<BlockUserManager>.Instance.Del(BlockList[i]);

        if (UIManager.Instance.GetBlockUserListPanel())
            UIManager.Instance.GetBlockUserListPanel().RefreshUI();

        return true;
    }

    private bool BlockUser(HostID remote, RmiContext rmiContext, int nResult)
    {
        string resultMessage = string.Empty;

        // Success and negative unknown codes end in a message box. The three known failures show a
        // toast instead and return early. A non-negative unknown code shows nothing.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_SUCCESS_BLOCK_USER);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_PLAYER:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_INVALID_PLAYER);

                if (UIManager.Instance.GetToastMessage())
                    UIManager.Instance.GetToastMessage().Add(resultMessage);

                return true;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_OVER_COUNT:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_MAX_OVER_COUNT);

                if (UIManager.Instance.GetToastMessage())
                    UIManager.Instance.GetToastMessage().Add(resultMessage);

                return true;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_EXIST_PLAYER:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_EXIST_PLAYER);

                if (UIManager.Instance.GetToastMessage())
                    UIManager.Instance.GetToastMessage().Add(resultMessage);

                return true;
            default:
                if (0 > nResult)
                    resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_BLOCK_FAIL_BLOCK), nResult.ToString());
                break;
        }
        
        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }
    
    private bool UnBlockUser(HostID remote, RmiContext rmiContext, int nResult)
    {
        string resultMessage = string.Empty;
        // Any negative code replaces the matched text with the generic unblock failure carrying
        // the number, so a negative known code also ends up with the generic text.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_SUCCESS_UNBLOCK_USER);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_PLAYER:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_INVALID_PLAYER);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_PLAYER:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLOCK_FAIL_NOT_EXIST_PLAYER);
                break;
        }
        
        if (0 > nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_BLOCK_FAIL_UNBLOCK), nResult.ToString());

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	User Detail.
    //--------------------------------------------------------------------------------

    private bool UserDetail(HostID remote, RmiContext rmiContext, ShareType.S_USER_DETAIL_INFO UserInfo)
    {
        // Opens the user info panel with the received player's details.
        if (null != UIManager.Instance.GetUserInfoCenter())
        {
            UIManager.Instance.GetUserInfoCenter().SetVisible(true);
            UIManager.Instance.GetUserInfoCenter().ShowUserInfo(UserInfo);
        }

        return true;
    }

    private bool UserDetailFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Shows the failure with the result number.
        string resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_USER_DETAIL_FAIL), nResult);
        Messagebox.Instance.Show(resultMessage);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	서버 공지.
    //--------------------------------------------------------------------------------

    private bool NoticeItem(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_NOTICE_ITEM> ItemList)
    {
        // Builds one announcement per entry. Type "B" names the player, the gacha and the item
        // with the period; every other type names only the player and the item with the period.
        // Entries with missing item data are dropped. Each message goes to the system item banner
        // and to the chat system log.
        string gachaMsg = string.Empty;

        int count = ItemList.Count;
        for (int i = 0; i < count; i++)
        {
            // Reset for every entry so that a dropped entry cannot repeat the previous message.
            gachaMsg = string.Empty;

            if ("B" == ItemList[i].strType)
            {
                ItemTableData GachaData = ClassSingleton<ItemManager>.Instance.GetItemData(ItemList[i].nGachaItemCode);
                ItemTableData ItemData = ClassSingleton<ItemManager>.Instance.GetItemData(ItemList[i].nItemCode);
                if (GachaData != null && ItemData != null)
                    gachaMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF4_NOTICEITEM_FROM_GACHA), ItemList[i].strNickName,
                        ClassSingleton<LanguageManager>.Instance.Get(GachaData.m_Name1Line), ClassSingleton<LanguageManager>.Instance.Get(ItemData.m_Name1Line), ItemList[i].byPeriod);
            }
            else
            {
                ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(ItemList[i].nItemCode);
                if (data != null)
                    gachaMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_NOTICEITEM_FROM_FREE), ItemList[i].strNickName,
                         ClassSingleton<LanguageManager>.Instance.Get(data.m_Name1Line), ItemList[i].byPeriod);
            }

            if (!string.IsNullOrEmpty(gachaMsg))
            {
                if (UIManager.Instance.GetSystemMessage_Item())
                    UIManager.Instance.GetSystemMessage_Item().Add(gachaMsg);

                ClassSingleton<ChatManager>.Instance.AddChatSystem(gachaMsg);
            }
        }

        return true;
    }

    //--------------------------------------------------------------------------------

    private bool ChatBanOn(HostID remote, RmiContext rmiContext, int nBanSecond)
    {
        // Turns on the chat ban for the given number of seconds when the chat panel exists.
        if (UIManager.Instance.GetChattingRight())
            UIManager.Instance.GetChattingRight().SetBan(true, nBanSecond);

        return true;
    }

    private bool ChatBanOff(HostID remote, RmiContext rmiContext)
    {
        // Clears the ban with zero seconds.
        if (UIManager.Instance.GetChattingRight())
            UIManager.Instance.GetChattingRight().SetBan(false, 0);

        return true;
    }

    //--------------------------------------------------------------------------------
    //	우편함.
    //--------------------------------------------------------------------------------

    private bool AddMail(HostID remote, RmiContext rmiContext, 
                         FastArray<ShareType.S_MAIL_INFO> MailList)
    {
        // A null list changes nothing. Otherwise the mail is added, the mail alarm is raised, and
        // the open mailbox is refreshed.
        if (MailList != null)
        {
            ClassSingleton<MailBoxManager>.Instance.Add(MailList);
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_MAIL, true);

            if (UIManager.Instance.GetMailBoxCenter())
                UIManager.Instance.GetMailBoxCenter().RefreshPanelList();
        }

        return true;
    }

    private bool RemoveMail(HostID remote, RmiContext rmiContext, 
                            FastArray<ShareType.S_MAIL_BASE_INFO> MailList)
    {
        // The mailbox is refreshed even when the list is null.
        if (MailList != null)
        {
            int count = MailList.Count;
            for (int i = 0; i < count; i++)
                ClassSingleton<MailBoxManager>.Instance.Del(MailList[i]);
        }

        if (UIManager.Instance.GetMailBoxCenter())
            UIManager.Instance.GetMailBoxCenter().RefreshPanelList();

        return true;
    }

    private bool RecvMail(HostID remote, RmiContext rmiContext, 
                          int nResult)
    {
        string resultMessage = string.Empty;

        // On success the receive popup opens and, for mail whose item exists in the item table,
        // the server is asked to equip it, leaving the spinner for ChangeEquipment to hide.
        // Failures map to messages, and any negative code replaces them with the generic failure.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                if (UIManager.Instance.GetPopUp_MailReceive())
                {
                    UIManager.Instance.GetPopUp_MailReceive().Regist(false, false);

                    // 교환권 수령서버에 한번 더 요청한다.
                    if (UIManager.Instance.GetMailBoxCenter())
                    {
                        MailBoxData data = UIManager.Instance.GetMailBoxCenter().GetRecvMailData();
                        if (data != null)
                        {
                            ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(data.nItemCode);
                            if (itemData != null)
                            {
                                FastArray<ShareType.S_EQUIPMENT_INFO> Items = new FastArray<ShareType.S_EQUIPMENT_INFO>();
                                ShareType.S_EQUIPMENT_INFO EquipItem = new ShareType.S_EQUIPMENT_INFO() { eSlot = itemData.m_EquipType, nItemCode = data.nItemCode };
                                Items.Add(EquipItem);

                                if (NetworkClient.Instance.GetProxy() != null)
                                {
                                    WaitProgress.Instance.Show();
                                    NetworkClient.Instance.GetProxy().ChangeEquipment(HostID.HostID_Server, RmiContext.SecureReliableSend, Items);
                                }
                            }
                        }

                        // The pending mail data is cleared whether or not an equip request was
                        // sent.
                        UIManager.Instance.GetMailBoxCenter().SetRecvMailData(null);
                    }
                }
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_MAIL:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL_NOT_EXIST);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_COIN_COUNT:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL_COIN_OVER);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_MAX_DIA_COUNT:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL_DIA_OVER);
                break;
        }

        if (0 > nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MAILBOX_RECV_FAIL), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        // 교환권 수령일 경우, 위에서 아이템 착용 진행중.
        if ((int)ShareType.E_S2C_RESULT_TYPE.SUCCESS == nResult)
            return true;
        else
            WaitProgress.Instance.Hide();

        return true;
    }

    private bool RecvAllMail(HostID remote, RmiContext rmiContext, 
                             int nResult)
    {
        string resultMessage = string.Empty;

        // Unlike RecvMail, no equip request follows, so the spinner is hidden for every result.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                if (UIManager.Instance.GetPopUp_MailReceive())
                    UIManager.Instance.GetPopUp_MailReceive().Regist(false, false);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_TYPE:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_MAIL:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL_NOT_EXIST);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_RECV_MAIL:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_RECV_FAIL_ALL);
                break;
        }

        if (0 > nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MAILBOX_RECV_FAIL), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        WaitProgress.Instance.Hide();

        return true;
    }

    //--------------------------------------------------------------------------------

    private bool ChangeRoomMaster(HostID remote, RmiContext rmiContext, int nResult)
    {
        // Success shows nothing; any other code shows the failure with the number.
        if (nResult == (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS)
            return true;

        string errorMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_FAIL_CHANGE_ROOM_MASTER), nResult);
        Messagebox.Instance.Show(errorMsg);
        return true;
    }

    //--------------------------------------------------------------------------------
    //	출석체크.
    //--------------------------------------------------------------------------------

    private bool AttendEvent(HostID remote, RmiContext rmiContext, ShareType.S_ATTEND_EVENT_INFO stEvent)
    {
        // Stores the attendance state and refreshes the daily popup only while it is visible.
        ClassSingleton<DailyAttendManager>.Instance.SetAttend(stEvent);

        if (UIManager.Instance.GetPopup_DailyAttendent() && UIManager.Instance.GetPopup_DailyAttendent().IsVisible())
            UIManager.Instance.GetPopup_DailyAttendent().RefreshUI();

        return true;
    }

    private bool RecvAttendReward(HostID remote, RmiContext rmiContext, int nResult)
    {
        string resultMessage = string.Empty;

        // On success the toast, the popup sound and the clearing of the daily alarm all happen
        // only when the toast UI exists. Any negative code shows the generic failure with the
        // number.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                if (UIManager.Instance.GetToastMessage())
                {
                    string message = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_DAILY_EVENT_GAIN);
                    UIManager.Instance.GetToastMessage().Add(message);

                    if (UIManager.Instance.GetPopup_DailyAttendent())
                        UIManager.Instance.GetPopup_DailyAttendent().PlaySound();

                    ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_DAILY, false);
                }
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_STATE:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_DAILY_EVENT_RECV_FAIL);
                break;
        }

        if (0 > nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_RECV_FAIL), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }
    
    private bool PopupAttendEvent(HostID remote, RmiContext rmiContext)
    {
        // 튜토리얼에서는 데일리 팝업을 띄우지 않는다.
        if (ClassSingleton<PracticeManager>.Instance.IsNewbie())
            return true;

        if (UIManager.Instance.GetPopup_DailyAttendent())
            UIManager.Instance.GetPopup_DailyAttendent().Regist(true, true);

        return true;
    }

    //--------------------------------------------------------------------------------

    //	방장 인지.
    //return true 면 방장
    public bool IsMaster(int InUserNo)
    {
        // Returns the master flag of the first player with this user number, or false when the
        // room is empty or the user is not in it.
        if (0 >= RoomManager.Instance.GetPlayerListCount())
            return false;

        int count = RoomManager.Instance.GetPlayerListCount();
        for( int i = 0; i < count; i++ )
        {
            if (InUserNo == RoomManager.Instance.GetPlayerListUserNo(i))
                return RoomManager.Instance.IsPlayerListMaster(i);
        }
        return false;
    }

    public bool IsMasterSelf()
    {
        // Same search as IsMaster, using the local player's user number.
        if (0 >= RoomManager.Instance.GetPlayerListCount())
            return false;

        int count = RoomManager.Instance.GetPlayerListCount();
        for (int i = 0; i < count; i++)
        {
            if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(i))
                return RoomManager.Instance.IsPlayerListMaster(i);
        }
        return false;
    }

    //	시작가능상태 알려주는 거.
    public bool IsEnableStart()
    {
        // Start is allowed when team 0 and team 1 each have at least one player who is master or
        // ready. Example: a master alone on team 0 with a ready player on team 1 gives true; a
        // team 1 made only of unready non-masters gives false. Players on any other team number
        // are ignored.
        if (0 >= RoomManager.Instance.GetPlayerListCount())
            return false;

        bool bEnableStart_red = false;
        bool bEnableStart_blue = false;
        int count = RoomManager.Instance.GetPlayerListCount();
        for( int i = 0; i < count; i++ )
        {
            if (0 == RoomManager.Instance.GetPlayerListTeam(i))
            {
                if (true == RoomManager.Instance.IsPlayerListMaster(i) ||
                    ShareType.E_ROOM_PLAYER_STATE.E_READY == RoomManager.Instance.GetPlayerListState(i))
                    bEnableStart_red = true;
            }

            if (1 == RoomManager.Instance.GetPlayerListTeam(i))
            {
                if (true == RoomManager.Instance.IsPlayerListMaster(i) ||
                    ShareType.E_ROOM_PLAYER_STATE.E_READY == RoomManager.Instance.GetPlayerListState(i))
                    bEnableStart_blue = true;
            }
        }

        return bEnableStart_red && bEnableStart_blue;
    }

    //	방에서의 상태.
    public ShareType.E_ROOM_PLAYER_STATE GetPlayerState(int InUserNo)
    {
        // Returns the state of the first player with this user number, or E_NONE when the room is
        // empty or the user is not in it.
        if (0 >= RoomManager.Instance.GetPlayerListCount())
            return ShareType.E_ROOM_PLAYER_STATE.E_NONE;

        int count = RoomManager.Instance.GetPlayerListCount();
        for( int i = 0; i < count; i++ )
        {
            if (InUserNo == RoomManager.Instance.GetPlayerListUserNo(i))
                return RoomManager.Instance.GetPlayerListState(i);
        }
        return ShareType.E_ROOM_PLAYER_STATE.E_NONE;
    }

    private int GetRoomSlotListIndex(int team, int slot)
    {
        // Linear search by team and slot number; returns -1 when nothing matches, which
        // UpdateRoomSlot skips.
        int count = RoomManager.Instance.GetSlotListCount();
        for( int i = 0; i < count; i++ )
        {
            if (RoomManager.Instance.GetSlotListTeam(i) == team && RoomManager.Instance.GetSlotListSlotNumber(i) == slot)
                return i;
        }
        return -1;
    }

    private void DisplayErrorcode(string function, int code)
    {
        // Logs the function name with the code's enum name; a code without a name prints as its
        // number.
        ShareType.E_S2C_RESULT_TYPE resultType = (ShareType.E_S2C_RESULT_TYPE)code;
        Logger.on(string.Format("{0} : result - {1}", function, resultType.ToString()));
    }

    private void CallbackBuyAndEquipment(object InItemCode)
    {
        int itemCode = (int)InItemCode;
    }

    private void CallbackPurchaseResult(string strPurchaseData, string strSignature, string strSKU)
    {
        // Sends the purchase data and signature to the server as S_BILL_INFO; the SKU argument is
        // not sent. The BuyCashItem reply hides the spinner and consumes the purchase on success.
        ShareType.S_BILL_INFO stBillInfo = new ShareType.S_BILL_INFO() { strData = strPurchaseData, strEncodeData = strSignature };

        WaitProgress.Instance.Show();
        NetworkClient.Instance.GetProxy().BuyCashItem(HostID.HostID_Server, RmiContext.SecureReliableSend, stBillInfo);
    }

    private void CallbackBillingErrorResult(string strError)
    {
        // An empty error text shows the cash error and passes OnDisconnect as the callback. A
        // non-empty text cancels the transaction with the server and shows the cancel message, and
        // the CancelCashItem reply hides the spinner.
        Logger.onError("[CallbackBillingErrorResult] : " + strError);

        if (string.IsNullOrEmpty(strError))
        {
            WaitProgress.Instance.Hide();
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_CASH_ERROR), OnDisconnect);
        }
        // 서버 연결에 실패하지 않았을 정도로만 실패했다면
        else
        {
            // 구매 취소
            NetworkClient.Instance.GetProxy().CancelCashItem(HostID.HostID_Server, RmiContext.SecureReliableSend);
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_CASH_CANCLE));
        }
    }

    private bool ChangeNickName(HostID remote, RmiContext rmiContext, string strNickName)
    {
        // Updates the stored nickname when a player record exists, then refreshes the top bar so
        // the new name shows.
        WaitProgress.Instance.Hide();

        PlayerDB playerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
        if (playerDB != null)
            playerDB.SetNickname(strNickName);

        if (UIManager.Instance.GetCommonTop())
            UIManager.Instance.GetCommonTop().RefreshUI();

        return true;
    }

    private bool ChangeNickNameFail(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        string resultMessage = string.Empty;
        // INVALID_WORD and FORBID_WORD share one message; SUCCESS shows nothing, and any negative
        // code replaces the text with the generic failure carrying the number.
        switch (nResult)
        {
            case (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_SAME_WORD:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_NICKNAME_CHANGE_SAME);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_LENGTH:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_LENGTH);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_WORD:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_NOTPERMIT);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_FORBID_WORD:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_NOTPERMIT);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_NICKNAME_CHANGE_NO_RIGHT);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_TYPE:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_NICKNAME_CHANGE_INVALID_ITEM);
                break;
            case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_ALREADY_EXIST_NICKNAME:
                resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_ALREADY);
                break;
        }

        if (0 > nResult)
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_NICKNAME_CHANGE_FAIL), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }

    //--------------------------------------------------------------------------------

    private bool AddUserRank(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_USER_RANK_INFO> RankList)
    {
        // Appends the rows to the list that the Ranking button reset before sending its request.
        WaitProgress.Instance.Hide();

        int count = RankList.Count;
        for( int i = 0; i < count; i++ )
            ClassSingleton<RankingManager>.Instance.Add(RankList[i]);

        return true;
    }

    private bool InquiryUserRank(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Success opens the ranking popup when it exists; any other code shows the number.
        if ((int)ShareType.E_S2C_RESULT_TYPE.SUCCESS == nResult)
        {
            if (null != UIManager.Instance.GetPopup_Ranking())
                UIManager.Instance.GetPopup_Ranking().Regist(true, false);

            return true;
        }

        string resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_RANKING_FAIL), nResult);
        Messagebox.Instance.Show(resultMessage);

        return true;
    }

    private bool AccountLink(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        // Only success completes the account link in the system settings; every other result just
        // hides the spinner.
        switch ((ShareType.E_S2C_RESULT_TYPE)nResult)
        {
            case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
                UIManager.Instance.GetSystemSettingInfo().CompleteAccountLink();
                break;
            default:
                break;
        }

        return true;
    }

    private bool AccountLinkNotice(HostID remote, RmiContext rmiContext, string strNickName, byte byLevel)
    {
        // Shows the nickname and level of the linked account, with the confirm and cancel buttons
        // wired to the system settings handlers.
        string resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_OPTION_ACCOUNTLINK_NOTI), strNickName, byLevel);
        Messagebox.Instance.Show(resultMessage, UIManager.Instance.GetSystemSettingInfo().CompleteAccountLinkNotice, UIManager.Instance.GetSystemSettingInfo().CancelAccountLinkNotice);
        return true;
    }

    private bool PopupItemExpire(HostID remote, RmiContext rmiContext, FastArray<int> ItemList)
    {
        // Each expired item code is queued, then one popup shows them all.
        int count = ItemList.Count;

        for (int i = 0; i < count; i++)
            ClassSingleton<ExpirationManager>.Instance.Add(ItemList[i]);

        if (UIManager.Instance.GetPopup_ExpirationFull())
            UIManager.Instance.GetPopup_ExpirationFull().Regist(true, true);

        return true;
    }

    private bool WatchAD(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        string resultMessage = string.Empty;
        // Success shows the ad success message; any other code shows the failure with the number.
        if ((int)ShareType.E_S2C_RESULT_TYPE.SUCCESS == nResult)
            resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_AD_SUCCESS_MSG);
        else
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ADVERTISE_FAILED), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }

    private bool WatchShopAD(HostID remote, RmiContext rmiContext, int nResult)
    {
        WaitProgress.Instance.Hide();

        string resultMessage = string.Empty;
        // Same messages as WatchAD, for the shop ad reply.
        if ((int)ShareType.E_S2C_RESULT_TYPE.SUCCESS == nResult)
            resultMessage = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_AD_SUCCESS_MSG);
        else
            resultMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ADVERTISE_FAILED), nResult);

        if (!string.IsNullOrEmpty(resultMessage))
            Messagebox.Instance.Show(resultMessage);

        return true;
    }
}

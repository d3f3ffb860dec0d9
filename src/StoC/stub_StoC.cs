/*
 * Declares, inside the StoC namespace, part of a Stub class derived from the Proud RMI stub base.
 * It holds a block of private string constants, each named RmiName_ plus a message name, and a
 * parallel block of private static delegate slots, one per message and in the same order. Two
 * further slots are typed with the base class's before- and after-invocation delegates. Every slot
 * starts out null, and because the fields are private, only code within Stub can store a handler
 * in one. Because the slots are static, a stored handler is shared by every Stub instance and
 * stays for the life of the process until it is replaced or cleared.
 */
namespace StoC
{
    public partial class Stub:global::Nettention.Proud.RmiStub
    {



        /// <summary>
        /// Each RmiName_ value is a const, so the compiler substitutes the literal at every use
        /// instead of reading a field at run time; the value is fixed at build time and cannot be
        /// changed by configuration while running. The part after RmiName_ matches the delegate
        /// type and the field declared below for the same message, e.g. RmiName_Login pairs with
        /// LoginDelegate and the login slot.
        /// </summary>
        private const string RmiName_BestGameServer                = "";
        private const string RmiName_BestGameServerFail            = "";
        private const string RmiName_Login                = "";
        private const string RmiName_ReturnLogin                = "";
        private const string RmiName_NeedNickName                = "";
        private const string RmiName_NeedRestoreItem                = "";
        private const string RmiName_CreateNickName                = "";
        /// <summary>
        /// Several messages come as a pair: a name and the same name with a Fail suffix, in either
        /// order (BestGameServer then BestGameServerFail above, ChangeNickNameFail then
        /// ChangeNickName here). Each half has its own constant and its own delegate slot, so a
        /// handler stored for one half is never reached through the other.
        /// </summary>
        private const string RmiName_ChangeNickNameFail            = "";
        private const string RmiName_ChangeNickName                = "";
        private const string RmiName_RestoreItem                = "";
        private const string RmiName_IssueUniqueID                = "";
        private const string RmiName_ShopTable                = "";
        private const string RmiName_AttendRewardTable                = "";
        private const string RmiName_UserBase                = "";
        private const string RmiName_UserRecord                = "";
        private const string RmiName_MultiRecord                = "";
        private const string RmiName_CashRecord                = "";
        private const string RmiName_AddActivateItem                = "";
        private const string RmiName_UpdateActivateItem                = "";
        private const string RmiName_RemoveActivateItem                = "";
        private const string RmiName_AddPeriodItem                = "";
        private const string RmiName_UpdatePeriodItem                = "";
        private const string RmiName_RemovePeriodItem                = "";
        private const string RmiName_AddItem                = "";
        private const string RmiName_UpdateItem                = "";
        private const string RmiName_RemoveItem                = "";
        private const string RmiName_Equipment                = "";
        private const string RmiName_AddBlock                = "";
        private const string RmiName_RemoveBlock                = "";
        private const string RmiName_UserHostID                = "";
        private const string RmiName_ServerInfo                = "";
        private const string RmiName_EnterMain                = "";
        private const string RmiName_EnterGameServer                = "";
        private const string RmiName_EnterGameServerFail                = "";
        private const string RmiName_EnterSelectRoom                = "";
        private const string RmiName_EnterShop                = "";
        private const string RmiName_EnterRoom                = "";
        /// <summary>
        /// From here several names form families, such as AllClearGameServer, InitGameServer,
        /// AddGameServer, UpdateGameServer and RemoveGameServer, or AllClearRoom through
        /// RemoveRoom. Every member of a family is a separate message with its own slot, so
        /// attaching a handler for AddRoom does nothing for UpdateRoom, UpdateRoomStatus or
        /// RemoveRoom.
        /// </summary>
        private const string RmiName_AllClearGameServer                = "";
        private const string RmiName_InitGameServer                = "";
        private const string RmiName_AddGameServer                = "";
        private const string RmiName_UpdateGameServer                = "";
        private const string RmiName_RemoveGameServer                = "";
        private const string RmiName_AllClearRoom                = "";
        private const string RmiName_AddRoom                = "";
        private const string RmiName_UpdateRoom                = "";
        private const string RmiName_UpdateRoomPlayerCount                = "";
        private const string RmiName_UpdateRoomStatus                = "";
        private const string RmiName_RemoveRoom                = "";
        private const string RmiName_RoomOption                = "";
        private const string RmiName_RoomState                = "";
        private const string RmiName_AllClearRoomSlot                = "";
        private const string RmiName_AddRoomSlot                = "";
        private const string RmiName_UpdateRoomSlot                = "";
        private const string RmiName_AllClearRoomPlayer                = "";
        private const string RmiName_AddRoomPlayer                = "";
        private const string RmiName_UpdateRoomPlayer                = "";
        private const string RmiName_UpdateRoomPlayerTeam                = "";
        private const string RmiName_UpdateRoomPlayerState                = "";
        private const string RmiName_RemoveRoomPlayer                = "";
        private const string RmiName_CreateRoomFail                = "";
        private const string RmiName_JoinRoomFail                = "";
        private const string RmiName_ChangeRoomOption                = "";
        private const string RmiName_ChangeRoomMaster                = "";
        private const string RmiName_ChangeRoomPosition                = "";
        private const string RmiName_ChangeRoomSlot                = "";
        private const string RmiName_KickRoomPlayer                = "";
        private const string RmiName_RoomNoticeKickPlayer                = "";
        private const string RmiName_RoomNoticeChangeMaster                = "";
        private const string RmiName_InviteRoom                = "";
        private const string RmiName_AcceptInviteRoom                = "";
        private const string RmiName_AcceptInviteRoomFail                = "";
        private const string RmiName_QuickJoinRoomFail                = "";
        private const string RmiName_StartFail                = "";
        private const string RmiName_ReadyFail                = "";
        private const string RmiName_UnReadyFail                = "";
        private const string RmiName_BattleOption                = "";
        private const string RmiName_AllClearBattlePlayer                = "";
        private const string RmiName_AddBattlePlayer                = "";
        private const string RmiName_UpdateBattlePlayer                = "";
        private const string RmiName_UpdateBattlePlayerState                = "";
        private const string RmiName_UpdateBattlePlayerEquipment                = "";
        private const string RmiName_RemoveBattlePlayer                = "";
        private const string RmiName_PlayerLocation                = "";
        private const string RmiName_StartLoading                = "";
        private const string RmiName_ReadyRound                = "";
        private const string RmiName_StartRound                = "";
        private const string RmiName_EndRound                = "";
        private const string RmiName_FinishBattle                = "";
        private const string RmiName_BattleResult                = "";
        private const string RmiName_Round                = "";
        private const string RmiName_Die                = "";
        private const string RmiName_KillZombie                = "";
        private const string RmiName_QuickRespawnFail                = "";
        private const string RmiName_FirstKill                = "";
        private const string RmiName_ContinueKill                = "";
        private const string RmiName_NoticeKill                = "";
        private const string RmiName_ReadyRespawn                = "";
        private const string RmiName_Respawn                = "";
        private const string RmiName_Invincible                = "";
        private const string RmiName_TeamKillStatus                = "";
        private const string RmiName_TeamRoundStatus                = "";
        private const string RmiName_PlayerStatus                = "";
        private const string RmiName_Observer                = "";
        private const string RmiName_SetEquipment                = "";
        private const string RmiName_ChangeEquipment                = "";
        private const string RmiName_SetWeapon                = "";
        private const string RmiName_ChangeWeapon                = "";
        private const string RmiName_UserDetail                = "";
        private const string RmiName_UserDetailFail                = "";
        private const string RmiName_ServerChat                = "";
        private const string RmiName_ServerChatFail                = "";
        private const string RmiName_RoomChat                = "";
        private const string RmiName_RoomChatFail                = "";
        private const string RmiName_BattleChat                = "";
        private const string RmiName_BattleChatFail                = "";
        private const string RmiName_CreateWhisper                = "";
        private const string RmiName_CreateWhisperFail                = "";
        private const string RmiName_Whisper                = "";
        private const string RmiName_WhisperFail                = "";
        private const string RmiName_Notice                = "";
        private const string RmiName_NoticeShutDown                = "";
        private const string RmiName_NoticeItem                = "";
        private const string RmiName_ChatBanOn                = "";
        private const string RmiName_ChatBanOff                = "";
        private const string RmiName_Kick                = "";
        private const string RmiName_Popup                = "";
        private const string RmiName_PopupInviteRoom                = "";
        private const string RmiName_PopupAttendEvent                = "";
        private const string RmiName_PopupMissionComplete                = "";
        private const string RmiName_PopupItemExpire                = "";
        private const string RmiName_PopupShow                = "";
        private const string RmiName_AccountLink                = "";
        private const string RmiName_AccountLinkNotice                = "";
        private const string RmiName_BlockUser                = "";
        private const string RmiName_UnBlockUser                = "";
        private const string RmiName_DeleteActivateItem                = "";
        private const string RmiName_ExtendActivateItem                = "";
        private const string RmiName_ActivatePeriodItem                = "";
        private const string RmiName_BuyItem                = "";
        private const string RmiName_CreateItemTID                = "";
        private const string RmiName_CreateItemTIDFail                = "";
        private const string RmiName_BuyCashItem                = "";
        private const string RmiName_CancelCashItem                = "";
        private const string RmiName_BuyCoinFail                = "";
        private const string RmiName_BuyCoin                = "";
        private const string RmiName_ChangePeriodItem                = "";
        private const string RmiName_AddMail                = "";
        private const string RmiName_RemoveMail                = "";
        private const string RmiName_RecvMail                = "";
        private const string RmiName_RecvAllMail                = "";
        private const string RmiName_AttendEvent                = "";
        private const string RmiName_RecvAttendReward                = "";
        private const string RmiName_AddMission                = "";
        private const string RmiName_UpdateMission                = "";
        private const string RmiName_RemoveMission                = "";
        private const string RmiName_AddUserRank                = "";
        private const string RmiName_InquiryUserRank                = "";
        private const string RmiName_AddAD                = "";
        private const string RmiName_UpdateAD                = "";
        private const string RmiName_WatchAD                = "";
        private const string RmiName_WatchShopAD                = "";
        private const string RmiName_WatchResultAD                = "";
        /// <summary>
        /// RmiName_First breaks the pattern of the constants above: no delegate slot below is named
        /// first, and its declaration lacks the column padding the others share.
        /// </summary>
        private const string RmiName_First = "";
        /// <summary>
        /// This slot and the next use delegate types nested in Nettention.Proud.RmiStub, the base
        /// class, rather than a per-message type, so their signatures come from that library and
        /// not from the message list. Written without global::, the qualified name resolves through
        /// ordinary lookup from inside StoC. As with every slot here, null means nothing is
        /// attached, and a caller must test for null first, since invoking a null delegate
        /// reference throws NullReferenceException.
        /// </summary>
        private static  Nettention.Proud.RmiStub.AfterRmiInvocationDelegate afterRmiInvocation = null;
        /// <summary>
        /// Storing into any of these slots with = replaces whatever was there, while += combines
        /// delegates so that every attached method runs, in the order it was added; -= removes the
        /// most recently added matching method and leaves null once the last one is gone.
        /// </summary>
        private static  Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate beforeRmiInvocation = null;
        /// <summary>
        /// The per-message slots start here and follow the order of the RmiName_ constants. Each is
        /// typed with its own delegate type, named after the message plus Delegate, so that type
        /// fixes a handler's parameter list, and assigning a method with a different signature does
        /// not compile. Each field name is the message name with only the first letter lowered:
        /// bestGameServer for BestGameServer, addAD for AddAD, createItemTID for CreateItemTID.
        /// </summary>
        private static BestGameServerDelegate bestGameServer = null;
        private static BestGameServerFailDelegate bestGameServerFail = null;
        /// <summary>
        /// The explicit null initializers restate the default the runtime already gives every
        /// static reference field. They run once, when Stub's type is initialized before its static
        /// members are first used, and they never reset a slot after something has been stored in
        /// it.
        /// </summary>
        private static LoginDelegate login = null;
        private static ReturnLoginDelegate returnLogin = null;
        private static NeedNickNameDelegate needNickName = null;
        private static NeedRestoreItemDelegate needRestoreItem = null;
        private static CreateNickNameDelegate createNickName = null;
        private static ChangeNickNameFailDelegate changeNickNameFail = null;
        private static ChangeNickNameDelegate changeNickName = null;
        private static RestoreItemDelegate restoreItem = null;
        private static IssueUniqueIDDelegate issueUniqueID = null;
        private static ShopTableDelegate shopTable = null;
        private static AttendRewardTableDelegate attendRewardTable = null;
        private static UserBaseDelegate userBase = null;
        private static UserRecordDelegate userRecord = null;
        private static MultiRecordDelegate multiRecord = null;
        private static CashRecordDelegate cashRecord = null;
        private static AddActivateItemDelegate addActivateItem = null;
        private static UpdateActivateItemDelegate updateActivateItem = null;
        private static RemoveActivateItemDelegate removeActivateItem = null;
        private static AddPeriodItemDelegate addPeriodItem = null;
        private static UpdatePeriodItemDelegate updatePeriodItem = null;
        private static RemovePeriodItemDelegate removePeriodItem = null;
        private static AddItemDelegate addItem = null;
        private static UpdateItemDelegate updateItem = null;
        private static RemoveItemDelegate removeItem = null;
        private static EquipmentDelegate equipment = null;
        private static AddBlockDelegate addBlock = null;
        private static RemoveBlockDelegate removeBlock = null;
        private static UserHostIDDelegate userHostID = null;
        private static ServerInfoDelegate serverInfo = null;
        private static EnterMainDelegate enterMain = null;
        private static EnterGameServerDelegate enterGameServer = null;
        private static EnterGameServerFailDelegate enterGameServerFail = null;
        private static EnterSelectRoomDelegate enterSelectRoom = null;
        private static EnterShopDelegate enterShop = null;
        private static EnterRoomDelegate enterRoom = null;
        /// <summary>
        /// A read or write of a single reference field is atomic in .NET, so a reader always sees
        /// either the old or the new delegate, never a mix. Testing a slot for null and then
        /// reading it again to call it takes two separate reads, though. If another thread clears
        /// the slot between them, the call meets null. Copying the slot into a local first, then
        /// testing and calling the local, keeps the test and the call on the same value.
        /// </summary>
        private static AllClearGameServerDelegate allClearGameServer = null;
        private static InitGameServerDelegate initGameServer = null;
        private static AddGameServerDelegate addGameServer = null;
        private static UpdateGameServerDelegate updateGameServer = null;
        private static RemoveGameServerDelegate removeGameServer = null;
        private static AllClearRoomDelegate allClearRoom = null;
        private static AddRoomDelegate addRoom = null;
        private static UpdateRoomDelegate updateRoom = null;
        private static UpdateRoomPlayerCountDelegate updateRoomPlayerCount = null;
        private static UpdateRoomStatusDelegate updateRoomStatus = null;
        private static RemoveRoomDelegate removeRoom = null;
        private static RoomOptionDelegate roomOption = null;
        private static RoomStateDelegate roomState = null;
        private static AllClearRoomSlotDelegate allClearRoomSlot = null;
        private static AddRoomSlotDelegate addRoomSlot = null;
        private static UpdateRoomSlotDelegate updateRoomSlot = null;
        private static AllClearRoomPlayerDelegate allClearRoomPlayer = null;
        private static AddRoomPlayerDelegate addRoomPlayer = null;
        private static UpdateRoomPlayerDelegate updateRoomPlayer = null;
        private static UpdateRoomPlayerTeamDelegate updateRoomPlayerTeam = null;
        private static UpdateRoomPlayerStateDelegate updateRoomPlayerState = null;
        private static RemoveRoomPlayerDelegate removeRoomPlayer = null;
        private static CreateRoomFailDelegate createRoomFail = null;
        private static JoinRoomFailDelegate joinRoomFail = null;
        private static ChangeRoomOptionDelegate changeRoomOption = null;
        private static ChangeRoomMasterDelegate changeRoomMaster = null;
        private static ChangeRoomPositionDelegate changeRoomPosition = null;
        private static ChangeRoomSlotDelegate changeRoomSlot = null;
        private static KickRoomPlayerDelegate kickRoomPlayer = null;
        private static RoomNoticeKickPlayerDelegate roomNoticeKickPlayer = null;
        private static RoomNoticeChangeMasterDelegate roomNoticeChangeMaster = null;
        private static InviteRoomDelegate inviteRoom = null;
        private static AcceptInviteRoomDelegate acceptInviteRoom = null;
        private static AcceptInviteRoomFailDelegate acceptInviteRoomFail = null;
        private static QuickJoinRoomFailDelegate quickJoinRoomFail = null;
        private static StartFailDelegate startFail = null;
        private static ReadyFailDelegate readyFail = null;
        private static UnReadyFailDelegate unReadyFail = null;
        /// <summary>
        /// Slots such as allClearBattlePlayer, addBattlePlayer, updateBattlePlayer and
        /// removeBattlePlayer are independent fields. Clearing or replacing one leaves the rest as
        /// they were, so code that resets handlers has to visit each slot it means to reset.
        /// </summary>
        private static BattleOptionDelegate battleOption = null;
        private static AllClearBattlePlayerDelegate allClearBattlePlayer = null;
        private static AddBattlePlayerDelegate addBattlePlayer = null;
        private static UpdateBattlePlayerDelegate updateBattlePlayer = null;
        private static UpdateBattlePlayerStateDelegate updateBattlePlayerState = null;
        private static UpdateBattlePlayerEquipmentDelegate updateBattlePlayerEquipment = null;
        private static RemoveBattlePlayerDelegate removeBattlePlayer = null;
        private static PlayerLocationDelegate playerLocation = null;
        private static StartLoadingDelegate startLoading = null;
        private static ReadyRoundDelegate readyRound = null;
        private static StartRoundDelegate startRound = null;
        private static EndRoundDelegate endRound = null;
        private static FinishBattleDelegate finishBattle = null;
        private static BattleResultDelegate battleResult = null;
        private static RoundDelegate round = null;
        private static DieDelegate die = null;
        private static KillZombieDelegate killZombie = null;
        private static QuickRespawnFailDelegate quickRespawnFail = null;
        private static FirstKillDelegate firstKill = null;
        private static ContinueKillDelegate continueKill = null;
        private static NoticeKillDelegate noticeKill = null;
        private static ReadyRespawnDelegate readyRespawn = null;
        private static RespawnDelegate respawn = null;
        private static InvincibleDelegate invincible = null;
        private static TeamKillStatusDelegate teamKillStatus = null;
        private static TeamRoundStatusDelegate teamRoundStatus = null;
        private static PlayerStatusDelegate playerStatus = null;
        private static ObserverDelegate observer = null;
        private static SetEquipmentDelegate setEquipment = null;
        private static ChangeEquipmentDelegate changeEquipment = null;
        private static SetWeaponDelegate setWeapon = null;
        private static ChangeWeaponDelegate changeWeapon = null;
        private static UserDetailDelegate userDetail = null;
        private static UserDetailFailDelegate userDetailFail = null;
        private static ServerChatDelegate serverChat = null;
        private static ServerChatFailDelegate serverChatFail = null;
        private static RoomChatDelegate roomChat = null;
        private static RoomChatFailDelegate roomChatFail = null;
        private static BattleChatDelegate battleChat = null;
        private static BattleChatFailDelegate battleChatFail = null;
        private static CreateWhisperDelegate createWhisper = null;
        private static CreateWhisperFailDelegate createWhisperFail = null;
        private static WhisperDelegate whisper = null;
        private static WhisperFailDelegate whisperFail = null;
        private static NoticeDelegate notice = null;
        private static NoticeShutDownDelegate noticeShutDown = null;
        private static NoticeItemDelegate noticeItem = null;
        private static ChatBanOnDelegate chatBanOn = null;
        private static ChatBanOffDelegate chatBanOff = null;
        private static KickDelegate kick = null;
        private static PopupDelegate popup = null;
        private static PopupInviteRoomDelegate popupInviteRoom = null;
        private static PopupAttendEventDelegate popupAttendEvent = null;
        private static PopupMissionCompleteDelegate popupMissionComplete = null;
        private static PopupItemExpireDelegate popupItemExpire = null;
        private static PopupShowDelegate popupShow = null;
        private static AccountLinkDelegate accountLink = null;
        private static AccountLinkNoticeDelegate accountLinkNotice = null;
        private static BlockUserDelegate blockUser = null;
        private static UnBlockUserDelegate unBlockUser = null;
        private static DeleteActivateItemDelegate deleteActivateItem = null;
        private static ExtendActivateItemDelegate extendActivateItem = null;
        private static ActivatePeriodItemDelegate activatePeriodItem = null;
        private static BuyItemDelegate buyItem = null;
        private static CreateItemTIDDelegate createItemTID = null;
        private static CreateItemTIDFailDelegate createItemTIDFail = null;
        private static BuyCashItemDelegate buyCashItem = null;
        private static CancelCashItemDelegate cancelCashItem = null;
        private static BuyCoinFailDelegate buyCoinFail = null;
        private static BuyCoinDelegate buyCoin = null;
        private static ChangePeriodItemDelegate changePeriodItem = null;
        private static AddMailDelegate addMail = null;
        private static RemoveMailDelegate removeMail = null;
        private static RecvMailDelegate recvMail = null;
        private static RecvAllMailDelegate recvAllMail = null;
        private static AttendEventDelegate attendEvent = null;
        private static RecvAttendRewardDelegate recvAttendReward = null;
        private static AddMissionDelegate addMission = null;
        private static UpdateMissionDelegate updateMission = null;
        private static RemoveMissionDelegate removeMission = null;
        private static AddUserRankDelegate addUserRank = null;
        private static InquiryUserRankDelegate inquiryUserRank = null;
        private static AddADDelegate addAD = null;
        private static UpdateADDelegate updateAD = null;
        private static WatchADDelegate watchAD = null;
        private static WatchShopADDelegate watchShopAD = null;
        /// <summary>
        /// This is the last slot and matches RmiName_WatchResultAD, the last message constant,
        /// which closes the parallel lists. A message added in the same pattern needs a constant in
        /// the upper block, its own delegate type, and a slot here, so that the name, the type and
        /// the field keep lining up.
        /// </summary>
        private static WatchResultADDelegate watchResultAD = null;
    }
}

/*
 * Turns each received ProudNet message into a call on a handler delegate. ProcessReceivedMessage
 * reads the leading RmiID and builds one RmiContext for the message. The matching case then reads
 * that message's values in a fixed order, using Marshaler or ShareType.CMarshaler, and passes them
 * to Invoke. Invoke runs the end-of-message check, the optional notification and profiling
 * callbacks, and then the handler through a lambda that captured those values. Handlers are read
 * from the slots behind the properties below, so they must be assigned before messages arrive. An
 * id with no case is handed back with false and its read offset restored.
 */
using System;
using Nettention.Proud;

namespace StoC
{
	using Message = Nettention.Proud.Message;

	/// <summary>
	/// The other half of the stub: one delegate type and one property per message (the properties
	/// get and set the static slots of stub_StoC.cs), and the dispatch by RmiID. A slot left null
	/// counts as not implemented, like a handler that returns false.
	/// </summary>
	public partial class Stub
	{
		/// <summary>
		/// Every handler delegate takes the sending host and the RmiContext built for this one
		/// message, then the message's own values in the order the dispatch reads them off the
		/// wire. The bool it returns only decides whether Invoke logs a not-implemented warning:
		/// true stays silent and false logs. Either way the message counts as processed, because
		/// Invoke still returns true. BestGameServer receives one S_NETWORK_ADDRESS read with
		/// ShareType.CMarshaler.
		/// </summary>
		public delegate bool BestGameServerDelegate(HostID remote, RmiContext rmiContext, ShareType.S_NETWORK_ADDRESS stAddress);
		/// <summary>
		/// Each property reads and writes the slot that its dispatch case tests for null. Assigning
		/// a handler replaces any earlier one, and assigning null makes the message an unhandled
		/// one that only produces a warning. Because get and set both go through the slot, += on
		/// the property combines handlers into a multicast delegate. C# then returns only the last
		/// handler's bool, so an earlier handler returning false would not trigger the warning.
		/// </summary>
		public BestGameServerDelegate BestGameServer { get { return bestGameServer; } set { bestGameServer = value; } }
		/// <summary>
		/// The failure reply has its own delegate carrying one int, so success and failure of the
		/// same request can be wired to different code. The int is passed on exactly as read, and
		/// this class applies no range check to it.
		/// </summary>
		public delegate bool BestGameServerFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public BestGameServerFailDelegate BestGameServerFail { get { return bestGameServerFail; } set { bestGameServerFail = value; } }
		/// <summary>
		/// Login and ReturnLogin have identical signatures but separate ids, delegates and slots,
		/// so a handler set on one never receives messages for the other even though both payloads
		/// are a single int.
		/// </summary>
		public delegate bool LoginDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public LoginDelegate Login { get { return login; } set { login = value; } }
		public delegate bool ReturnLoginDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ReturnLoginDelegate ReturnLogin { get { return returnLogin; } set { returnLogin = value; } }
		/// <summary>
		/// NeedNickName and NeedRestoreItem carry no values at all. The dispatch reads nothing
		/// after the RmiID, and the handler receives only the host and context.
		/// </summary>
		public delegate bool NeedNickNameDelegate(HostID remote, RmiContext rmiContext);
		public NeedNickNameDelegate NeedNickName { get { return needNickName; } set { needNickName = value; } }
		public delegate bool NeedRestoreItemDelegate(HostID remote, RmiContext rmiContext);
		public NeedRestoreItemDelegate NeedRestoreItem { get { return needRestoreItem; } set { needRestoreItem = value; } }
		public delegate bool CreateNickNameDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public CreateNickNameDelegate CreateNickName { get { return createNickName; } set { createNickName = value; } }
		public delegate bool ChangeNickNameFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeNickNameFailDelegate ChangeNickNameFail { get { return changeNickNameFail; } set { changeNickNameFail = value; } }
		/// <summary>
		/// ChangeNickName delivers a string, while ChangeNickNameFail delivers an int. The string
		/// is read with Marshaler and passed through unchanged.
		/// </summary>
		public delegate bool ChangeNickNameDelegate(HostID remote, RmiContext rmiContext, string strNickName);
		public ChangeNickNameDelegate ChangeNickName { get { return changeNickName; } set { changeNickName = value; } }
		public delegate bool RestoreItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public RestoreItemDelegate RestoreItem { get { return restoreItem; } set { restoreItem = value; } }
		public delegate bool IssueUniqueIDDelegate(HostID remote, RmiContext rmiContext, string strUniqueID);
		public IssueUniqueIDDelegate IssueUniqueID { get { return issueUniqueID; } set { issueUniqueID = value; } }
		/// <summary>
		/// List payloads arrive as FastArray instances read by ShareType.CMarshaler. No list is
		/// skipped or filtered by this class, whatever its count, before it reaches the handler.
		/// </summary>
		public delegate bool ShopTableDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_SHOP_TABLE_INFO> TableList);
		public ShopTableDelegate ShopTable { get { return shopTable; } set { shopTable = value; } }
		public delegate bool AttendRewardTableDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ATTEND_REWARD_TABLE> TableList);
		public AttendRewardTableDelegate AttendRewardTable { get { return attendRewardTable; } set { attendRewardTable = value; } }
		/// <summary>
		/// UserBase carries two values: an int user number read first and a string nickname read
		/// second. A handler must take them in that same order.
		/// </summary>
		public delegate bool UserBaseDelegate(HostID remote, RmiContext rmiContext, int nUserNo, string strNick);
		public UserBaseDelegate UserBase { get { return userBase; } set { userBase = value; } }
		/// <summary>
		/// UserRecord, MultiRecord and CashRecord each carry a single ShareType struct, read whole
		/// by ShareType.CMarshaler.
		/// </summary>
		public delegate bool UserRecordDelegate(HostID remote, RmiContext rmiContext, ShareType.S_USER_RECORD stUserRecord);
		public UserRecordDelegate UserRecord { get { return userRecord; } set { userRecord = value; } }
		public delegate bool MultiRecordDelegate(HostID remote, RmiContext rmiContext, ShareType.S_MULTI_RECORD stMultiRecord);
		public MultiRecordDelegate MultiRecord { get { return multiRecord; } set { multiRecord = value; } }
		public delegate bool CashRecordDelegate(HostID remote, RmiContext rmiContext, ShareType.S_CASH_RECORD stCashRecord);
		public CashRecordDelegate CashRecord { get { return cashRecord; } set { cashRecord = value; } }
		/// <summary>
		/// The activate, period and plain item families each come as separate Add, Update and
		/// Remove messages with their own slots. Add and Update within a family share one element
		/// type, so a single handler method can serve both if it is assigned to both properties.
		/// </summary>
		public delegate bool AddActivateItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList);
		public AddActivateItemDelegate AddActivateItem { get { return addActivateItem; } set { addActivateItem = value; } }
		public delegate bool UpdateActivateItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList);
		public UpdateActivateItemDelegate UpdateActivateItem { get { return updateActivateItem; } set { updateActivateItem = value; } }
		/// <summary>
		/// Removing activate items carries only FastArray&lt;int&gt;, one int per entry. Add and
		/// Update instead carry full S_ACTIVATE_ITEM_INFO entries.
		/// </summary>
		public delegate bool RemoveActivateItemDelegate(HostID remote, RmiContext rmiContext, FastArray<int> ItemList);
		public RemoveActivateItemDelegate RemoveActivateItem { get { return removeActivateItem; } set { removeActivateItem = value; } }
		public delegate bool AddPeriodItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList);
		public AddPeriodItemDelegate AddPeriodItem { get { return addPeriodItem; } set { addPeriodItem = value; } }
		public delegate bool UpdatePeriodItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList);
		public UpdatePeriodItemDelegate UpdatePeriodItem { get { return updatePeriodItem; } set { updatePeriodItem = value; } }
		/// <summary>
		/// Removing period items differs from the other removals: it carries
		/// S_PERIOD_ITEM_BASE_INFO entries instead of plain ints, so the handler matches on that
		/// struct's fields.
		/// </summary>
		public delegate bool RemovePeriodItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PERIOD_ITEM_BASE_INFO> ItemList);
		public RemovePeriodItemDelegate RemovePeriodItem { get { return removePeriodItem; } set { removePeriodItem = value; } }
		public delegate bool AddItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ITEM_INFO> ItemList);
		public AddItemDelegate AddItem { get { return addItem; } set { addItem = value; } }
		public delegate bool UpdateItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ITEM_INFO> ItemList);
		public UpdateItemDelegate UpdateItem { get { return updateItem; } set { updateItem = value; } }
		public delegate bool RemoveItemDelegate(HostID remote, RmiContext rmiContext, FastArray<int> ItemList);
		public RemoveItemDelegate RemoveItem { get { return removeItem; } set { removeItem = value; } }
		/// <summary>
		/// Equipment and SetEquipment both carry S_EQUIPMENT_INFO lists, but they are distinct
		/// messages with distinct slots. Assigning one property does not cover the other.
		/// </summary>
		public delegate bool EquipmentDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList);
		public EquipmentDelegate Equipment { get { return equipment; } set { equipment = value; } }
		public delegate bool AddBlockDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BLOCK_INFO> BlockList);
		public AddBlockDelegate AddBlock { get { return addBlock; } set { addBlock = value; } }
		public delegate bool RemoveBlockDelegate(HostID remote, RmiContext rmiContext, FastArray<int> BlockList);
		public RemoveBlockDelegate RemoveBlock { get { return removeBlock; } set { removeBlock = value; } }
		/// <summary>
		/// UserHostID carries a HostID value of its own. It is separate from the remote parameter,
		/// which names the host that sent the message.
		/// </summary>
		public delegate bool UserHostIDDelegate(HostID remote, RmiContext rmiContext, HostID nHostID);
		public UserHostIDDelegate UserHostID { get { return userHostID; } set { userHostID = value; } }
		public delegate bool ServerInfoDelegate(HostID remote, RmiContext rmiContext, ShareType.S_GAME_SERVER_BASE stBase);
		public ServerInfoDelegate ServerInfo { get { return serverInfo; } set { serverInfo = value; } }
		public delegate bool EnterMainDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public EnterMainDelegate EnterMain { get { return enterMain; } set { enterMain = value; } }
		/// <summary>
		/// EnterGameServer is the only message here that mixes a struct with two strings. The
		/// S_NETWORK_ADDRESS comes first, then strCacheName, then strCacheKey. Its failure
		/// counterpart carries only an int.
		/// </summary>
		public delegate bool EnterGameServerDelegate(HostID remote, RmiContext rmiContext, ShareType.S_NETWORK_ADDRESS stAddress, string strCacheName, string strCacheKey);
		public EnterGameServerDelegate EnterGameServer { get { return enterGameServer; } set { enterGameServer = value; } }
		public delegate bool EnterGameServerFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public EnterGameServerFailDelegate EnterGameServerFail { get { return enterGameServerFail; } set { enterGameServerFail = value; } }
		public delegate bool EnterSelectRoomDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public EnterSelectRoomDelegate EnterSelectRoom { get { return enterSelectRoom; } set { enterSelectRoom = value; } }
		public delegate bool EnterShopDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public EnterShopDelegate EnterShop { get { return enterShop; } set { enterShop = value; } }
		public delegate bool EnterRoomDelegate(HostID remote, RmiContext rmiContext);
		public EnterRoomDelegate EnterRoom { get { return enterRoom; } set { enterRoom = value; } }
		/// <summary>
		/// The AllClear messages for game servers, rooms, room slots, room players and battle
		/// players carry no payload. Their handlers get only the host and context.
		/// </summary>
		public delegate bool AllClearGameServerDelegate(HostID remote, RmiContext rmiContext);
		public AllClearGameServerDelegate AllClearGameServer { get { return allClearGameServer; } set { allClearGameServer = value; } }
		/// <summary>
		/// InitGameServer and AddGameServer share the S_GAME_SERVER_INFO element type. The update
		/// message uses the narrower S_GAME_SERVER_UPDATE_INFO.
		/// </summary>
		public delegate bool InitGameServerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_GAME_SERVER_INFO> ServerList);
		public InitGameServerDelegate InitGameServer { get { return initGameServer; } set { initGameServer = value; } }
		public delegate bool AddGameServerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_GAME_SERVER_INFO> ServerList);
		public AddGameServerDelegate AddGameServer { get { return addGameServer; } set { addGameServer = value; } }
		public delegate bool UpdateGameServerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_GAME_SERVER_UPDATE_INFO> ServerList);
		public UpdateGameServerDelegate UpdateGameServer { get { return updateGameServer; } set { updateGameServer = value; } }
		/// <summary>
		/// Game servers are removed by a list of strings. Rooms, room players and battle players
		/// are removed by lists of ints.
		/// </summary>
		public delegate bool RemoveGameServerDelegate(HostID remote, RmiContext rmiContext, FastArray<string> ServerList);
		public RemoveGameServerDelegate RemoveGameServer { get { return removeGameServer; } set { removeGameServer = value; } }
		public delegate bool AllClearRoomDelegate(HostID remote, RmiContext rmiContext);
		public AllClearRoomDelegate AllClearRoom { get { return allClearRoom; } set { allClearRoom = value; } }
		/// <summary>
		/// Rooms arrive as S_ROOM_INFO entries whose byType is a byte. Cast to ROOM_TYPE, only 1
		/// (ROOM_TYPE_INVITATION) and 2 (ROOM_TYPE_CAMERA) have named members, and 0 has none.
		/// </summary>
		public delegate bool AddRoomDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_INFO> RoomList);
		public AddRoomDelegate AddRoom { get { return addRoom; } set { addRoom = value; } }
		public delegate bool UpdateRoomDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_INFO> RoomList);
		public UpdateRoomDelegate UpdateRoom { get { return updateRoom; } set { updateRoom = value; } }
		/// <summary>
		/// Player counts come as three separate ints for the room number given first, with the
		/// current count before the maximum. The values are handed over as read, and no relation
		/// between them is enforced here.
		/// </summary>
		public delegate bool UpdateRoomPlayerCountDelegate(HostID remote, RmiContext rmiContext, int nRoomNo, int nCurPlayerCount, int nMaxPlayerCount);
		public UpdateRoomPlayerCountDelegate UpdateRoomPlayerCount { get { return updateRoomPlayerCount; } set { updateRoomPlayerCount = value; } }
		/// <summary>
		/// UpdateRoomStatus and RoomState share the same int-then-bool shape but are distinct ids
		/// with distinct slots. A handler assigned to one does not receive the other.
		/// </summary>
		public delegate bool UpdateRoomStatusDelegate(HostID remote, RmiContext rmiContext, int nRoomNo, bool bPlaying);
		public UpdateRoomStatusDelegate UpdateRoomStatus { get { return updateRoomStatus; } set { updateRoomStatus = value; } }
		public delegate bool RemoveRoomDelegate(HostID remote, RmiContext rmiContext, FastArray<int> RoomList);
		public RemoveRoomDelegate RemoveRoom { get { return removeRoom; } set { removeRoom = value; } }
		/// <summary>
		/// RoomOption pairs a room number with an S_ROOM_OPTION, read by two different marshalers
		/// one after the other.
		/// </summary>
		public delegate bool RoomOptionDelegate(HostID remote, RmiContext rmiContext, int nRoomNo, ShareType.S_ROOM_OPTION stOption);
		public RoomOptionDelegate RoomOption { get { return roomOption; } set { roomOption = value; } }
		public delegate bool RoomStateDelegate(HostID remote, RmiContext rmiContext, int nRoomNo, bool bPlaying);
		public RoomStateDelegate RoomState { get { return roomState; } set { roomState = value; } }
		public delegate bool AllClearRoomSlotDelegate(HostID remote, RmiContext rmiContext);
		public AllClearRoomSlotDelegate AllClearRoomSlot { get { return allClearRoomSlot; } set { allClearRoomSlot = value; } }
		/// <summary>
		/// AddRoomSlot and UpdateRoomSlot share the S_ROOM_SLOT element type. There is no per-slot
		/// removal message, only AllClearRoomSlot.
		/// </summary>
		public delegate bool AddRoomSlotDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_SLOT> SlotList);
		public AddRoomSlotDelegate AddRoomSlot { get { return addRoomSlot; } set { addRoomSlot = value; } }
		public delegate bool UpdateRoomSlotDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_SLOT> SlotList);
		public UpdateRoomSlotDelegate UpdateRoomSlot { get { return updateRoomSlot; } set { updateRoomSlot = value; } }
		public delegate bool AllClearRoomPlayerDelegate(HostID remote, RmiContext rmiContext);
		public AllClearRoomPlayerDelegate AllClearRoomPlayer { get { return allClearRoomPlayer; } set { allClearRoomPlayer = value; } }
		/// <summary>
		/// AddRoomPlayer and UpdateRoomPlayer send full S_ROOM_PLAYER entries. Team and state
		/// changes come in their own messages with narrower structs, so a handler keeping player
		/// records has to merge all three kinds.
		/// </summary>
		public delegate bool AddRoomPlayerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER> PlayerList);
		public AddRoomPlayerDelegate AddRoomPlayer { get { return addRoomPlayer; } set { addRoomPlayer = value; } }
		public delegate bool UpdateRoomPlayerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER> PlayerList);
		public UpdateRoomPlayerDelegate UpdateRoomPlayer { get { return updateRoomPlayer; } set { updateRoomPlayer = value; } }
		public delegate bool UpdateRoomPlayerTeamDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER_TEAM> PlayerList);
		public UpdateRoomPlayerTeamDelegate UpdateRoomPlayerTeam { get { return updateRoomPlayerTeam; } set { updateRoomPlayerTeam = value; } }
		public delegate bool UpdateRoomPlayerStateDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER_STATE> PlayerList);
		public UpdateRoomPlayerStateDelegate UpdateRoomPlayerState { get { return updateRoomPlayerState; } set { updateRoomPlayerState = value; } }
		public delegate bool RemoveRoomPlayerDelegate(HostID remote, RmiContext rmiContext, FastArray<int> PlayerList);
		public RemoveRoomPlayerDelegate RemoveRoomPlayer { get { return removeRoomPlayer; } set { removeRoomPlayer = value; } }
		/// <summary>
		/// From here, most room replies carry just an int named nResult, each under its own id and
		/// slot.
		/// </summary>
		public delegate bool CreateRoomFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public CreateRoomFailDelegate CreateRoomFail { get { return createRoomFail; } set { createRoomFail = value; } }
		public delegate bool JoinRoomFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public JoinRoomFailDelegate JoinRoomFail { get { return joinRoomFail; } set { joinRoomFail = value; } }
		public delegate bool ChangeRoomOptionDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeRoomOptionDelegate ChangeRoomOption { get { return changeRoomOption; } set { changeRoomOption = value; } }
		public delegate bool ChangeRoomMasterDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeRoomMasterDelegate ChangeRoomMaster { get { return changeRoomMaster; } set { changeRoomMaster = value; } }
		public delegate bool ChangeRoomPositionDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeRoomPositionDelegate ChangeRoomPosition { get { return changeRoomPosition; } set { changeRoomPosition = value; } }
		public delegate bool ChangeRoomSlotDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeRoomSlotDelegate ChangeRoomSlot { get { return changeRoomSlot; } set { changeRoomSlot = value; } }
		public delegate bool KickRoomPlayerDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public KickRoomPlayerDelegate KickRoomPlayer { get { return kickRoomPlayer; } set { kickRoomPlayer = value; } }
		/// <summary>
		/// Room notices carry only a nickname string, with no user number, so a handler that looks
		/// up players has to match by name.
		/// </summary>
		public delegate bool RoomNoticeKickPlayerDelegate(HostID remote, RmiContext rmiContext, string strNickName);
		public RoomNoticeKickPlayerDelegate RoomNoticeKickPlayer { get { return roomNoticeKickPlayer; } set { roomNoticeKickPlayer = value; } }
		public delegate bool RoomNoticeChangeMasterDelegate(HostID remote, RmiContext rmiContext, string strNickName);
		public RoomNoticeChangeMasterDelegate RoomNoticeChangeMaster { get { return roomNoticeChangeMaster; } set { roomNoticeChangeMaster = value; } }
		public delegate bool InviteRoomDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public InviteRoomDelegate InviteRoom { get { return inviteRoom; } set { inviteRoom = value; } }
		public delegate bool AcceptInviteRoomDelegate(HostID remote, RmiContext rmiContext);
		public AcceptInviteRoomDelegate AcceptInviteRoom { get { return acceptInviteRoom; } set { acceptInviteRoom = value; } }
		public delegate bool AcceptInviteRoomFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public AcceptInviteRoomFailDelegate AcceptInviteRoomFail { get { return acceptInviteRoomFail; } set { acceptInviteRoomFail = value; } }
		public delegate bool QuickJoinRoomFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public QuickJoinRoomFailDelegate QuickJoinRoomFail { get { return quickJoinRoomFail; } set { quickJoinRoomFail = value; } }
		public delegate bool StartFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public StartFailDelegate StartFail { get { return startFail; } set { startFail = value; } }
		public delegate bool ReadyFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ReadyFailDelegate ReadyFail { get { return readyFail; } set { readyFail = value; } }
		public delegate bool UnReadyFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public UnReadyFailDelegate UnReadyFail { get { return unReadyFail; } set { unReadyFail = value; } }
		/// <summary>
		/// Battle settings arrive as one S_BATTLE_OPTION struct. The battle player list follows the
		/// same Add, Update and Remove pattern as rooms, but with a different element type for
		/// each.
		/// </summary>
		public delegate bool BattleOptionDelegate(HostID remote, RmiContext rmiContext, ShareType.S_BATTLE_OPTION stOption);
		public BattleOptionDelegate BattleOption { get { return battleOption; } set { battleOption = value; } }
		public delegate bool AllClearBattlePlayerDelegate(HostID remote, RmiContext rmiContext);
		public AllClearBattlePlayerDelegate AllClearBattlePlayer { get { return allClearBattlePlayer; } set { allClearBattlePlayer = value; } }
		/// <summary>
		/// Adding battle players uses S_BATTLE_PLAYER, while updates use S_BATTLE_PLAYER_UPDATE,
		/// S_BATTLE_PLAYER_STATE and S_BATTLE_PLAYER_EQUIPMENT. One handler method cannot be shared
		/// between Add and Update here.
		/// </summary>
		public delegate bool AddBattlePlayerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER> PlayerList);
		public AddBattlePlayerDelegate AddBattlePlayer { get { return addBattlePlayer; } set { addBattlePlayer = value; } }
		public delegate bool UpdateBattlePlayerDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_UPDATE> PlayerList);
		public UpdateBattlePlayerDelegate UpdateBattlePlayer { get { return updateBattlePlayer; } set { updateBattlePlayer = value; } }
		public delegate bool UpdateBattlePlayerStateDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_STATE> PlayerList);
		public UpdateBattlePlayerStateDelegate UpdateBattlePlayerState { get { return updateBattlePlayerState; } set { updateBattlePlayerState = value; } }
		public delegate bool UpdateBattlePlayerEquipmentDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_EQUIPMENT> PlayerList);
		public UpdateBattlePlayerEquipmentDelegate UpdateBattlePlayerEquipment { get { return updateBattlePlayerEquipment; } set { updateBattlePlayerEquipment = value; } }
		public delegate bool RemoveBattlePlayerDelegate(HostID remote, RmiContext rmiContext, FastArray<int> PlayerList);
		public RemoveBattlePlayerDelegate RemoveBattlePlayer { get { return removeBattlePlayer; } set { removeBattlePlayer = value; } }
		/// <summary>
		/// PlayerLocation carries a single S_LOCATION_INFO struct.
		/// </summary>
		public delegate bool PlayerLocationDelegate(HostID remote, RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation);
		public PlayerLocationDelegate PlayerLocation { get { return playerLocation; } set { playerLocation = value; } }
		public delegate bool StartLoadingDelegate(HostID remote, RmiContext rmiContext);
		public StartLoadingDelegate StartLoading { get { return startLoading; } set { startLoading = value; } }
		/// <summary>
		/// ReadyRound and StartRound each carry one ulong read with Marshaler. Being unsigned, the
		/// value can never be negative when it reaches the handler.
		/// </summary>
		public delegate bool ReadyRoundDelegate(HostID remote, RmiContext rmiContext, ulong llReadyMilliSecond);
		public ReadyRoundDelegate ReadyRound { get { return readyRound; } set { readyRound = value; } }
		public delegate bool StartRoundDelegate(HostID remote, RmiContext rmiContext, ulong llBattleMilliSecond);
		public StartRoundDelegate StartRound { get { return startRound; } set { startRound = value; } }
		/// <summary>
		/// EndRound and FinishBattle each carry a single byte for the team. The handler receives it
		/// as a raw byte in 0 to 255, and no mapping to a team enum is done here.
		/// </summary>
		public delegate bool EndRoundDelegate(HostID remote, RmiContext rmiContext, byte byWinTeam);
		public EndRoundDelegate EndRound { get { return endRound; } set { endRound = value; } }
		public delegate bool FinishBattleDelegate(HostID remote, RmiContext rmiContext, byte byWinTeam);
		public FinishBattleDelegate FinishBattle { get { return finishBattle; } set { finishBattle = value; } }
		public delegate bool BattleResultDelegate(HostID remote, RmiContext rmiContext, ShareType.S_BATTLE_RESULT stResult);
		public BattleResultDelegate BattleResult { get { return battleResult; } set { battleResult = value; } }
		public delegate bool RoundDelegate(HostID remote, RmiContext rmiContext, byte byRound);
		public RoundDelegate Round { get { return round; } set { round = value; } }
		/// <summary>
		/// Die reads two ints and then the weapon as ShareType.E_EQUIP_TYPE. In that enum
		/// E_SLOT_CHARACTER_RED is 0 and E_SLOT_ACCESSORY2 is 7, while E_SLOT_MAX is 8. A handler
		/// indexing a table of E_SLOT_MAX entries therefore has valid indices 0 to 7 only, and the
		/// value is passed through unchecked.
		/// </summary>
		public delegate bool DieDelegate(HostID remote, RmiContext rmiContext, int nVictimUserNo, int nKillerUserNo, ShareType.E_EQUIP_TYPE eKillerWeapon);
		public DieDelegate Die { get { return die; } set { die = value; } }
		public delegate bool KillZombieDelegate(HostID remote, RmiContext rmiContext, int nCurScore);
		public KillZombieDelegate KillZombie { get { return killZombie; } set { killZombie = value; } }
		public delegate bool QuickRespawnFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public QuickRespawnFailDelegate QuickRespawnFail { get { return quickRespawnFail; } set { quickRespawnFail = value; } }
		/// <summary>
		/// FirstKill carries the team as a byte followed by a nickname string.
		/// </summary>
		public delegate bool FirstKillDelegate(HostID remote, RmiContext rmiContext, byte byTeam, string strNickName);
		public FirstKillDelegate FirstKill { get { return firstKill; } set { firstKill = value; } }
		public delegate bool ContinueKillDelegate(HostID remote, RmiContext rmiContext, int nContinueKill, bool bHeadShot);
		public ContinueKillDelegate ContinueKill { get { return continueKill; } set { continueKill = value; } }
		/// <summary>
		/// NoticeKill sends the device types as bytes rather than as E_DEVICE_TYPE, which is
		/// int-based. Casting a byte of 0 gives E_MOBILE and 1 gives E_PC, while any other value
		/// has no named member.
		/// </summary>
		public delegate bool NoticeKillDelegate(HostID remote, RmiContext rmiContext, int nVictimUserNo, byte byVictimDeviceType, int nKillerUserNo, byte byKillerDeviceType, ShareType.E_EQUIP_TYPE eKillerWeapon, bool bHeadShot);
		public NoticeKillDelegate NoticeKill { get { return noticeKill; } set { noticeKill = value; } }
		/// <summary>
		/// ReadyRespawn carries a bool followed by a float, in that order.
		/// </summary>
		public delegate bool ReadyRespawnDelegate(HostID remote, RmiContext rmiContext, bool bEnableQuickRespawn, float fRespawnSecond);
		public ReadyRespawnDelegate ReadyRespawn { get { return readyRespawn; } set { readyRespawn = value; } }
		/// <summary>
		/// Respawn and Invincible each deliver a list of per-player structs rather than a single
		/// player.
		/// </summary>
		public delegate bool RespawnDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_RESPAWN_INFO> PlayerList);
		public RespawnDelegate Respawn { get { return respawn; } set { respawn = value; } }
		public delegate bool InvincibleDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_INVINCIBLE_INFO> PlayerList);
		public InvincibleDelegate Invincible { get { return invincible; } set { invincible = value; } }
		/// <summary>
		/// Team status comes in two lists with different element types, one for kills and one for
		/// rounds, under separate ids.
		/// </summary>
		public delegate bool TeamKillStatusDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_TEAM_KILL_STATUS_INFO> TeamList);
		public TeamKillStatusDelegate TeamKillStatus { get { return teamKillStatus; } set { teamKillStatus = value; } }
		public delegate bool TeamRoundStatusDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_TEAM_ROUND_STATUS_INFO> TeamList);
		public TeamRoundStatusDelegate TeamRoundStatus { get { return teamRoundStatus; } set { teamRoundStatus = value; } }
		public delegate bool PlayerStatusDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PLAYER_STATUS_INFO> PlayerList);
		public PlayerStatusDelegate PlayerStatus { get { return playerStatus; } set { playerStatus = value; } }
		public delegate bool ObserverDelegate(HostID remote, RmiContext rmiContext);
		public ObserverDelegate Observer { get { return observer; } set { observer = value; } }
		public delegate bool SetEquipmentDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList);
		public SetEquipmentDelegate SetEquipment { get { return setEquipment; } set { setEquipment = value; } }
		public delegate bool ChangeEquipmentDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeEquipmentDelegate ChangeEquipment { get { return changeEquipment; } set { changeEquipment = value; } }
		/// <summary>
		/// eSlot is an E_EQUIP_TYPE; for instance, E_SLOT_MAIN_WEAPON is 2 and E_SLOT_KNIFE is 4.
		/// Unlike SetEquipment, which sends a list, this message names one slot for one user
		/// number.
		/// </summary>
		public delegate bool SetWeaponDelegate(HostID remote, RmiContext rmiContext, int nUserNo, ShareType.E_EQUIP_TYPE eSlot);
		public SetWeaponDelegate SetWeapon { get { return setWeapon; } set { setWeapon = value; } }
		public delegate bool ChangeWeaponDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangeWeaponDelegate ChangeWeapon { get { return changeWeapon; } set { changeWeapon = value; } }
		/// <summary>
		/// UserDetail delivers one S_USER_DETAIL_INFO. Its failure reply is a separate int message.
		/// </summary>
		public delegate bool UserDetailDelegate(HostID remote, RmiContext rmiContext, ShareType.S_USER_DETAIL_INFO UserInfo);
		public UserDetailDelegate UserDetail { get { return userDetail; } set { userDetail = value; } }
		public delegate bool UserDetailFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public UserDetailFailDelegate UserDetailFail { get { return userDetailFail; } set { userDetailFail = value; } }
		/// <summary>
		/// ServerChat and Whisper carry user number, nickname and message. RoomChat and BattleChat
		/// put a team byte in front of those same three values.
		/// </summary>
		public delegate bool ServerChatDelegate(HostID remote, RmiContext rmiContext, int nUserNo, string strNickName, string strMessage);
		public ServerChatDelegate ServerChat { get { return serverChat; } set { serverChat = value; } }
		public delegate bool ServerChatFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ServerChatFailDelegate ServerChatFail { get { return serverChatFail; } set { serverChatFail = value; } }
		public delegate bool RoomChatDelegate(HostID remote, RmiContext rmiContext, byte byTeam, int nUserNo, string strNickName, string strMessage);
		public RoomChatDelegate RoomChat { get { return roomChat; } set { roomChat = value; } }
		public delegate bool RoomChatFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public RoomChatFailDelegate RoomChatFail { get { return roomChatFail; } set { roomChatFail = value; } }
		public delegate bool BattleChatDelegate(HostID remote, RmiContext rmiContext, byte byTeam, int nUserNo, string strNickName, string strMessage);
		public BattleChatDelegate BattleChat { get { return battleChat; } set { battleChat = value; } }
		public delegate bool BattleChatFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public BattleChatFailDelegate BattleChatFail { get { return battleChatFail; } set { battleChatFail = value; } }
		/// <summary>
		/// CreateWhisper carries one int target user number and no text.
		/// </summary>
		public delegate bool CreateWhisperDelegate(HostID remote, RmiContext rmiContext, int nTargetUserNo);
		public CreateWhisperDelegate CreateWhisper { get { return createWhisper; } set { createWhisper = value; } }
		public delegate bool CreateWhisperFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public CreateWhisperFailDelegate CreateWhisperFail { get { return createWhisperFail; } set { createWhisperFail = value; } }
		public delegate bool WhisperDelegate(HostID remote, RmiContext rmiContext, int nUserNo, string strNickName, string strMessage);
		public WhisperDelegate Whisper { get { return whisper; } set { whisper = value; } }
		public delegate bool WhisperFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public WhisperFailDelegate WhisperFail { get { return whisperFail; } set { whisperFail = value; } }
		public delegate bool NoticeDelegate(HostID remote, RmiContext rmiContext, string strMessage);
		public NoticeDelegate Notice { get { return notice; } set { notice = value; } }
		/// <summary>
		/// NoticeShutDown carries one int, passed as read with no lower bound applied.
		/// </summary>
		public delegate bool NoticeShutDownDelegate(HostID remote, RmiContext rmiContext, int nRemainMinute);
		public NoticeShutDownDelegate NoticeShutDown { get { return noticeShutDown; } set { noticeShutDown = value; } }
		public delegate bool NoticeItemDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_NOTICE_ITEM> ItemList);
		public NoticeItemDelegate NoticeItem { get { return noticeItem; } set { noticeItem = value; } }
		/// <summary>
		/// ChatBanOn carries one int, while ChatBanOff carries nothing, so the two can't share a
		/// handler signature.
		/// </summary>
		public delegate bool ChatBanOnDelegate(HostID remote, RmiContext rmiContext, int nBanSecond);
		public ChatBanOnDelegate ChatBanOn { get { return chatBanOn; } set { chatBanOn = value; } }
		public delegate bool ChatBanOffDelegate(HostID remote, RmiContext rmiContext);
		public ChatBanOffDelegate ChatBanOff { get { return chatBanOff; } set { chatBanOff = value; } }
		/// <summary>
		/// Kick delivers a ShareType.E_SESSION_FORCE_CLOSE_TYPE read through ShareType.CMarshaler.
		/// </summary>
		public delegate bool KickDelegate(HostID remote, RmiContext rmiContext, ShareType.E_SESSION_FORCE_CLOSE_TYPE eType);
		public KickDelegate Kick { get { return kick; } set { kick = value; } }
		/// <summary>
		/// The popup family mixes shapes. Popup takes an enum, two variants take a struct,
		/// PopupItemExpire takes an int list, and PopupAttendEvent and PopupShow take nothing.
		/// </summary>
		public delegate bool PopupDelegate(HostID remote, RmiContext rmiContext, ShareType.E_POPUP_TYPE ePopupType);
		public PopupDelegate Popup { get { return popup; } set { popup = value; } }
		public delegate bool PopupInviteRoomDelegate(HostID remote, RmiContext rmiContext, ShareType.S_POPUP_INVITE_ROOM stPopup);
		public PopupInviteRoomDelegate PopupInviteRoom { get { return popupInviteRoom; } set { popupInviteRoom = value; } }
		public delegate bool PopupAttendEventDelegate(HostID remote, RmiContext rmiContext);
		public PopupAttendEventDelegate PopupAttendEvent { get { return popupAttendEvent; } set { popupAttendEvent = value; } }
		public delegate bool PopupMissionCompleteDelegate(HostID remote, RmiContext rmiContext, ShareType.S_POPUP_MISSION_COMPLETE stPopup);
		public PopupMissionCompleteDelegate PopupMissionComplete { get { return popupMissionComplete; } set { popupMissionComplete = value; } }
		public delegate bool PopupItemExpireDelegate(HostID remote, RmiContext rmiContext, FastArray<int> ItemList);
		public PopupItemExpireDelegate PopupItemExpire { get { return popupItemExpire; } set { popupItemExpire = value; } }
		public delegate bool PopupShowDelegate(HostID remote, RmiContext rmiContext);
		public PopupShowDelegate PopupShow { get { return popupShow; } set { popupShow = value; } }
		public delegate bool AccountLinkDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public AccountLinkDelegate AccountLink { get { return accountLink; } set { accountLink = value; } }
		/// <summary>
		/// AccountLinkNotice reads the nickname string first and the byte second. This is the
		/// reverse of the byte-then-string order used by FirstKill.
		/// </summary>
		public delegate bool AccountLinkNoticeDelegate(HostID remote, RmiContext rmiContext, string strNickName, byte byLevel);
		public AccountLinkNoticeDelegate AccountLinkNotice { get { return accountLinkNotice; } set { accountLinkNotice = value; } }
		public delegate bool BlockUserDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public BlockUserDelegate BlockUser { get { return blockUser; } set { blockUser = value; } }
		public delegate bool UnBlockUserDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public UnBlockUserDelegate UnBlockUser { get { return unBlockUser; } set { unBlockUser = value; } }
		public delegate bool DeleteActivateItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public DeleteActivateItemDelegate DeleteActivateItem { get { return deleteActivateItem; } set { deleteActivateItem = value; } }
		public delegate bool ExtendActivateItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ExtendActivateItemDelegate ExtendActivateItem { get { return extendActivateItem; } set { extendActivateItem = value; } }
		public delegate bool ActivatePeriodItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ActivatePeriodItemDelegate ActivatePeriodItem { get { return activatePeriodItem; } set { activatePeriodItem = value; } }
		public delegate bool BuyItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public BuyItemDelegate BuyItem { get { return buyItem; } set { buyItem = value; } }
		/// <summary>
		/// CreateItemTID carries a signed long, unlike the round messages, which carry ulong.
		/// </summary>
		public delegate bool CreateItemTIDDelegate(HostID remote, RmiContext rmiContext, long llTID);
		public CreateItemTIDDelegate CreateItemTID { get { return createItemTID; } set { createItemTID = value; } }
		public delegate bool CreateItemTIDFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public CreateItemTIDFailDelegate CreateItemTIDFail { get { return createItemTIDFail; } set { createItemTIDFail = value; } }
		public delegate bool BuyCashItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public BuyCashItemDelegate BuyCashItem { get { return buyCashItem; } set { buyCashItem = value; } }
		public delegate bool CancelCashItemDelegate(HostID remote, RmiContext rmiContext);
		public CancelCashItemDelegate CancelCashItem { get { return cancelCashItem; } set { cancelCashItem = value; } }
		public delegate bool BuyCoinFailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public BuyCoinFailDelegate BuyCoinFail { get { return buyCoinFail; } set { buyCoinFail = value; } }
		/// <summary>
		/// BuyCoin carries an int followed by two bools. Because both flags are bool, swapping
		/// their reads would silently swap their meanings rather than fail.
		/// </summary>
		public delegate bool BuyCoinDelegate(HostID remote, RmiContext rmiContext, int nAddCoin, bool bJackPotCoin, bool bJackPot);
		public BuyCoinDelegate BuyCoin { get { return buyCoin; } set { buyCoin = value; } }
		public delegate bool ChangePeriodItemDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public ChangePeriodItemDelegate ChangePeriodItem { get { return changePeriodItem; } set { changePeriodItem = value; } }
		/// <summary>
		/// Added mail carries full S_MAIL_INFO entries, while removal carries S_MAIL_BASE_INFO
		/// entries.
		/// </summary>
		public delegate bool AddMailDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MAIL_INFO> MailList);
		public AddMailDelegate AddMail { get { return addMail; } set { addMail = value; } }
		public delegate bool RemoveMailDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MAIL_BASE_INFO> MailList);
		public RemoveMailDelegate RemoveMail { get { return removeMail; } set { removeMail = value; } }
		public delegate bool RecvMailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public RecvMailDelegate RecvMail { get { return recvMail; } set { recvMail = value; } }
		public delegate bool RecvAllMailDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public RecvAllMailDelegate RecvAllMail { get { return recvAllMail; } set { recvAllMail = value; } }
		public delegate bool AttendEventDelegate(HostID remote, RmiContext rmiContext, ShareType.S_ATTEND_EVENT_INFO stEvent);
		public AttendEventDelegate AttendEvent { get { return attendEvent; } set { attendEvent = value; } }
		public delegate bool RecvAttendRewardDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public RecvAttendRewardDelegate RecvAttendReward { get { return recvAttendReward; } set { recvAttendReward = value; } }
		/// <summary>
		/// Missions are added as S_MISSION_INFO and updated as S_MISSION_UPDATE_INFO. Removal uses
		/// a list of bytes, the only byte list in this class.
		/// </summary>
		public delegate bool AddMissionDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MISSION_INFO> MissionList);
		public AddMissionDelegate AddMission { get { return addMission; } set { addMission = value; } }
		public delegate bool UpdateMissionDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MISSION_UPDATE_INFO> MissionList);
		public UpdateMissionDelegate UpdateMission { get { return updateMission; } set { updateMission = value; } }
		public delegate bool RemoveMissionDelegate(HostID remote, RmiContext rmiContext, FastArray<byte> MissionList);
		public RemoveMissionDelegate RemoveMission { get { return removeMission; } set { removeMission = value; } }
		/// <summary>
		/// Ranks arrive as an S_USER_RANK_INFO list, and the inquiry reply is a separate int
		/// message.
		/// </summary>
		public delegate bool AddUserRankDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_USER_RANK_INFO> RankList);
		public AddUserRankDelegate AddUserRank { get { return addUserRank; } set { addUserRank = value; } }
		public delegate bool InquiryUserRankDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public InquiryUserRankDelegate InquiryUserRank { get { return inquiryUserRank; } set { inquiryUserRank = value; } }
		/// <summary>
		/// AddAD and UpdateAD share the S_AD_INFO element type. The three Watch replies each carry
		/// one int under their own id.
		/// </summary>
		public delegate bool AddADDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_AD_INFO> ADList);
		public AddADDelegate AddAD { get { return addAD; } set { addAD = value; } }
		public delegate bool UpdateADDelegate(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_AD_INFO> ADList);
		public UpdateADDelegate UpdateAD { get { return updateAD; } set { updateAD = value; } }
		public delegate bool WatchADDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public WatchADDelegate WatchAD { get { return watchAD; } set { watchAD = value; } }
		public delegate bool WatchShopADDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public WatchShopADDelegate WatchShopAD { get { return watchShopAD; } set { watchShopAD = value; } }
		public delegate bool WatchResultADDelegate(HostID remote, RmiContext rmiContext, int nResult);
		public WatchResultADDelegate WatchResultAD { get { return watchResultAD; } set { watchResultAD = value; } }

		/// <summary>
		/// Called only when enableStubProfiling is set, after the handler has returned, with a
		/// summary whose elapsedTime was measured around the handler call. Leaving it null just
		/// skips that step.
		/// </summary>
		public RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation { get { return afterRmiInvocation; } set { afterRmiInvocation = value; } }
		/// <summary>
		/// Called only when enableStubProfiling is set. It runs before the start time is taken, so
		/// time spent in this callback does not count toward elapsedTime.
		/// </summary>
		public RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation { get { return beforeRmiInvocation; } set { beforeRmiInvocation = value; } }

		/// <summary>
		/// Reports Common.RmiIDList as the ids this stub claims. The switch in
		/// ProcessReceivedMessage decides what is actually dispatched. An id present in that list
		/// but lacking a case here falls to the default branch and comes back as not handled.
		/// </summary>
		public override RmiID[] GetRmiIDList
		{
			get { return Common.RmiIDList; }
		}

		/// <summary>
		/// Runs after the arguments are read: checks the message was read to its end, notifies and
		/// profiles if enabled, calls the handler and warns when it is missing or returns false.
		/// </summary>
		bool Invoke(Message msg, RmiID rmiID, string rmiName, HostID remote, object hostTag, Func<bool> call, params object[] args)
		{
			// Runs first, after the case has already read every value, so the read offset sits
			// where that case's reads ended. If a case reads fewer or more values than the sender
			// wrote, the mismatch shows up here, before the handler runs.
			core.PostCheckReadMessage(msg, rmiName);
			// The text joins the boxed values with commas, each formatted by its ToString. For
			// UpdateRoomPlayerCount with room 7, count 3 and maximum 8, the text is "7,3,8". A
			// message without values gives an empty string because args is then an empty array.
			if (this.enableNotifyCallFromStub)
			{
				NotifyCallFromStub(rmiID, rmiName, string.Join(",", args));
			}
			// Both the flag and the callback must be set. With profiling on but no
			// BeforeRmiInvocation assigned, this step is skipped without error. The hostTag here
			// is the one the caller passed to ProcessReceivedMessage.
			if (this.enableStubProfiling && null != beforeRmiInvocation)
			{
				beforeRmiInvocation(new BeforeRmiSummary { rmiID = rmiID, rmiName = rmiName, hostID = remote, hostTag = hostTag });
			}
			// The clock is read on every message, even with profiling off. It is read after the
			// before-callback, so that callback's cost is excluded. For example, 1000 here and
			// 1012 after the handler give an elapsedTime of 12.
			long timeBeforeInvocation = PreciseCurrentTime.GetTimeMs();
			// call() is the case's lambda. It yields false when the slot is null (the &&
			// short-circuits and no handler runs) and also when the handler returns false; this
			// line cannot tell the two apart.
			if (false == call())
			{
				// This is only a warning, and the message is still treated as consumed. An
				// exception thrown by the handler is not caught here, so it leaves Invoke before
				// the after-callback and the return.
				core.ShowNotImplementedRmiWarning(rmiName);
			}
			// The measured span also covers the not-implemented warning when that fires, so an
			// unhandled message still reports a small elapsedTime.
			if (this.enableStubProfiling && null != afterRmiInvocation)
			{
				afterRmiInvocation(new AfterRmiSummary { rmiID = rmiID, rmiName = rmiName, hostID = remote, hostTag = hostTag,
					elapsedTime = PreciseCurrentTime.GetTimeMs() - timeBeforeInvocation });
			}
			// Returns true whatever the handler did, which tells the caller that this stub
			// consumed the message. Only an unreadable id or an id without a case yields false
			// from ProcessReceivedMessage.
			return true;
		}

		/// <summary>
		/// Entry point for one received message. It returns false, with the read offset put back,
		/// when the id can't be read or matches no case; otherwise it returns Invoke's true. The
		/// hostTag goes unchanged into the RmiContext, the handlers' context and the profiling
		/// summaries.
		/// </summary>
		public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag)
		{
			// Read once and reused for the warning, every handler call and the summaries. The
			// RmiContext below reads pa.RemoteHostID again into sentFrom, so both hold the same
			// value.
			HostID remote = pa.RemoteHostID;
			// A message without a sender id only produces a warning. Dispatch continues, and
			// handlers receive HostID_None as remote.
			if (HostID.HostID_None == remote)
			{
				ShowUnknownHostIDWarning(remote);
			}
			Message msg = pa.ReadOnlyMessage;
			// Saved so that a failed or unknown dispatch can restore the offset. For example, a
			// message found at offset 0 whose id read fails is set back to 0, as if this stub had
			// never read it.
			int savedReadOffset = msg.ReadOffset;
			RmiID rmiID = 0;
			// If the id cannot be read, nothing past this point runs: no context is built, no
			// handler is called and no warning is logged.
			if (false == msg.Read(out rmiID))
			{
				msg.ReadOffset = savedReadOffset;
				return false;
			}
			// One context is built per message from the sender, the relay flag, the encryption and
			// compression modes and the caller's hostTag. Every case's lambda captures this same
			// instance.
			RmiContext ctx = new RmiContext { sentFrom = pa.RemoteHostID, relayed = pa.IsRelayed, hostTag = hostTag,
				encryptMode = pa.EncryptMode, compressMode = pa.CompressMode };
			// Cases that declare values wrap their body in braces because all switch sections
			// share one scope; without them the repeated out int nResult declarations would
			// collide. Each case reads its values in exactly the order the sender wrote them,
			// since the message is a plain sequence with no field names. Reading two ints in the
			// wrong order would swap them silently.
			switch (rmiID)
			{
			// ShareType structs, enums and FastArray lists are read with ShareType.CMarshaler,
			// while ints, strings, bools, floats, longs and HostID values use ProudNet's
			// Marshaler. The read results are not examined here, so a mismatch first surfaces in
			// Invoke's end-of-message check.
			case Common.BestGameServer:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_NETWORK_ADDRESS stAddress);
					return Invoke(msg, rmiID, RmiName_BestGameServer, remote, hostTag,
						() => null != bestGameServer && bestGameServer(remote, ctx, stAddress), stAddress);
				}
			// Single-int cases all follow this shape: one Marshaler.Read into nResult, then the
			// handler called with that value. The same int also goes into Invoke's argument list
			// for the notification text.
			case Common.BestGameServerFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_BestGameServerFail, remote, hostTag,
						() => null != bestGameServerFail && bestGameServerFail(remote, ctx, nResult), nResult);
				}
			case Common.Login:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_Login, remote, hostTag,
						() => null != login && login(remote, ctx, nResult), nResult);
				}
			case Common.ReturnLogin:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ReturnLogin, remote, hostTag,
						() => null != returnLogin && returnLogin(remote, ctx, nResult), nResult);
				}
			// A message without values reads nothing, so Invoke's end check runs with the offset
			// just past the id. These cases need no braces because they declare no locals.
			case Common.NeedNickName:
				return Invoke(msg, rmiID, RmiName_NeedNickName, remote, hostTag, () => null != needNickName && needNickName(remote, ctx));
			case Common.NeedRestoreItem:
				return Invoke(msg, rmiID, RmiName_NeedRestoreItem, remote, hostTag, () => null != needRestoreItem && needRestoreItem(remote, ctx));
			case Common.CreateNickName:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_CreateNickName, remote, hostTag,
						() => null != createNickName && createNickName(remote, ctx, nResult), nResult);
				}
			case Common.ChangeNickNameFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeNickNameFail, remote, hostTag,
						() => null != changeNickNameFail && changeNickNameFail(remote, ctx, nResult), nResult);
				}
			// A single string is read with Marshaler. The same string goes to both the handler and
			// the notification text.
			case Common.ChangeNickName:
				{
					Marshaler.Read(msg, out string strNickName);
					return Invoke(msg, rmiID, RmiName_ChangeNickName, remote, hostTag,
						() => null != changeNickName && changeNickName(remote, ctx, strNickName), strNickName);
				}
			case Common.RestoreItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_RestoreItem, remote, hostTag,
						() => null != restoreItem && restoreItem(remote, ctx, nResult), nResult);
				}
			case Common.IssueUniqueID:
				{
					Marshaler.Read(msg, out string strUniqueID);
					return Invoke(msg, rmiID, RmiName_IssueUniqueID, remote, hostTag,
						() => null != issueUniqueID && issueUniqueID(remote, ctx, strUniqueID), strUniqueID);
				}
			case Common.ShopTable:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_SHOP_TABLE_INFO> TableList);
					return Invoke(msg, rmiID, RmiName_ShopTable, remote, hostTag,
						() => null != shopTable && shopTable(remote, ctx, TableList), TableList);
				}
			case Common.AttendRewardTable:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ATTEND_REWARD_TABLE> TableList);
					return Invoke(msg, rmiID, RmiName_AttendRewardTable, remote, hostTag,
						() => null != attendRewardTable && attendRewardTable(remote, ctx, TableList), TableList);
				}
			// Two reads on one line still run left to right: the int user number first, then the
			// nickname string.
			case Common.UserBase:
				{
					Marshaler.Read(msg, out int nUserNo); Marshaler.Read(msg, out string strNick);
					return Invoke(msg, rmiID, RmiName_UserBase, remote, hostTag,
						() => null != userBase && userBase(remote, ctx, nUserNo, strNick), nUserNo, strNick);
				}
			case Common.UserRecord:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_USER_RECORD stUserRecord);
					return Invoke(msg, rmiID, RmiName_UserRecord, remote, hostTag,
						() => null != userRecord && userRecord(remote, ctx, stUserRecord), stUserRecord);
				}
			case Common.MultiRecord:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_MULTI_RECORD stMultiRecord);
					return Invoke(msg, rmiID, RmiName_MultiRecord, remote, hostTag,
						() => null != multiRecord && multiRecord(remote, ctx, stMultiRecord), stMultiRecord);
				}
			case Common.CashRecord:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_CASH_RECORD stCashRecord);
					return Invoke(msg, rmiID, RmiName_CashRecord, remote, hostTag,
						() => null != cashRecord && cashRecord(remote, ctx, stCashRecord), stCashRecord);
				}
			// Each item-list case reads one FastArray through ShareType.CMarshaler and hands it to
			// its own slot. Activate, period and plain items never share a slot even when the
			// element types match.
			case Common.AddActivateItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_AddActivateItem, remote, hostTag,
						() => null != addActivateItem && addActivateItem(remote, ctx, ItemList), ItemList);
				}
			case Common.UpdateActivateItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_UpdateActivateItem, remote, hostTag,
						() => null != updateActivateItem && updateActivateItem(remote, ctx, ItemList), ItemList);
				}
			case Common.RemoveActivateItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> ItemList);
					return Invoke(msg, rmiID, RmiName_RemoveActivateItem, remote, hostTag,
						() => null != removeActivateItem && removeActivateItem(remote, ctx, ItemList), ItemList);
				}
			case Common.AddPeriodItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_AddPeriodItem, remote, hostTag,
						() => null != addPeriodItem && addPeriodItem(remote, ctx, ItemList), ItemList);
				}
			case Common.UpdatePeriodItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_UpdatePeriodItem, remote, hostTag,
						() => null != updatePeriodItem && updatePeriodItem(remote, ctx, ItemList), ItemList);
				}
			case Common.RemovePeriodItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_PERIOD_ITEM_BASE_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_RemovePeriodItem, remote, hostTag,
						() => null != removePeriodItem && removePeriodItem(remote, ctx, ItemList), ItemList);
				}
			case Common.AddItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ITEM_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_AddItem, remote, hostTag,
						() => null != addItem && addItem(remote, ctx, ItemList), ItemList);
				}
			case Common.UpdateItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ITEM_INFO> ItemList);
					return Invoke(msg, rmiID, RmiName_UpdateItem, remote, hostTag,
						() => null != updateItem && updateItem(remote, ctx, ItemList), ItemList);
				}
			case Common.RemoveItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> ItemList);
					return Invoke(msg, rmiID, RmiName_RemoveItem, remote, hostTag,
						() => null != removeItem && removeItem(remote, ctx, ItemList), ItemList);
				}
			case Common.Equipment:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList);
					return Invoke(msg, rmiID, RmiName_Equipment, remote, hostTag,
						() => null != equipment && equipment(remote, ctx, EquipmentList), EquipmentList);
				}
			case Common.AddBlock:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_BLOCK_INFO> BlockList);
					return Invoke(msg, rmiID, RmiName_AddBlock, remote, hostTag,
						() => null != addBlock && addBlock(remote, ctx, BlockList), BlockList);
				}
			case Common.RemoveBlock:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> BlockList);
					return Invoke(msg, rmiID, RmiName_RemoveBlock, remote, hostTag,
						() => null != removeBlock && removeBlock(remote, ctx, BlockList), BlockList);
				}
			// The HostID payload is read with Marshaler like a primitive, not with
			// ShareType.CMarshaler.
			case Common.UserHostID:
				{
					Marshaler.Read(msg, out HostID nHostID);
					return Invoke(msg, rmiID, RmiName_UserHostID, remote, hostTag,
						() => null != userHostID && userHostID(remote, ctx, nHostID), nHostID);
				}
			case Common.ServerInfo:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_GAME_SERVER_BASE stBase);
					return Invoke(msg, rmiID, RmiName_ServerInfo, remote, hostTag,
						() => null != serverInfo && serverInfo(remote, ctx, stBase), stBase);
				}
			case Common.EnterMain:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_EnterMain, remote, hostTag,
						() => null != enterMain && enterMain(remote, ctx, nResult), nResult);
				}
			// The struct is read first with ShareType.CMarshaler, then both strings with Marshaler
			// from the offset where the struct ended.
			case Common.EnterGameServer:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_NETWORK_ADDRESS stAddress);
					Marshaler.Read(msg, out string strCacheName); Marshaler.Read(msg, out string strCacheKey);
					return Invoke(msg, rmiID, RmiName_EnterGameServer, remote, hostTag,
						() => null != enterGameServer && enterGameServer(remote, ctx, stAddress, strCacheName, strCacheKey), stAddress, strCacheName, strCacheKey);
				}
			case Common.EnterGameServerFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_EnterGameServerFail, remote, hostTag,
						() => null != enterGameServerFail && enterGameServerFail(remote, ctx, nResult), nResult);
				}
			case Common.EnterSelectRoom:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_EnterSelectRoom, remote, hostTag,
						() => null != enterSelectRoom && enterSelectRoom(remote, ctx, nResult), nResult);
				}
			case Common.EnterShop:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_EnterShop, remote, hostTag,
						() => null != enterShop && enterShop(remote, ctx, nResult), nResult);
				}
			// EnterRoom carries no values, unlike EnterSelectRoom and EnterShop just above, which
			// each carry an int.
			case Common.EnterRoom:
				return Invoke(msg, rmiID, RmiName_EnterRoom, remote, hostTag, () => null != enterRoom && enterRoom(remote, ctx));
			case Common.AllClearGameServer:
				return Invoke(msg, rmiID, RmiName_AllClearGameServer, remote, hostTag, () => null != allClearGameServer && allClearGameServer(remote, ctx));
			case Common.InitGameServer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_GAME_SERVER_INFO> ServerList);
					return Invoke(msg, rmiID, RmiName_InitGameServer, remote, hostTag,
						() => null != initGameServer && initGameServer(remote, ctx, ServerList), ServerList);
				}
			case Common.AddGameServer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_GAME_SERVER_INFO> ServerList);
					return Invoke(msg, rmiID, RmiName_AddGameServer, remote, hostTag,
						() => null != addGameServer && addGameServer(remote, ctx, ServerList), ServerList);
				}
			case Common.UpdateGameServer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_GAME_SERVER_UPDATE_INFO> ServerList);
					return Invoke(msg, rmiID, RmiName_UpdateGameServer, remote, hostTag,
						() => null != updateGameServer && updateGameServer(remote, ctx, ServerList), ServerList);
				}
			// Game server removal reads a list of strings through ShareType.CMarshaler, the same
			// reader used for struct lists.
			case Common.RemoveGameServer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<string> ServerList);
					return Invoke(msg, rmiID, RmiName_RemoveGameServer, remote, hostTag,
						() => null != removeGameServer && removeGameServer(remote, ctx, ServerList), ServerList);
				}
			case Common.AllClearRoom:
				return Invoke(msg, rmiID, RmiName_AllClearRoom, remote, hostTag, () => null != allClearRoom && allClearRoom(remote, ctx));
			case Common.AddRoom:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_INFO> RoomList);
					return Invoke(msg, rmiID, RmiName_AddRoom, remote, hostTag,
						() => null != addRoom && addRoom(remote, ctx, RoomList), RoomList);
				}
			case Common.UpdateRoom:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_INFO> RoomList);
					return Invoke(msg, rmiID, RmiName_UpdateRoom, remote, hostTag,
						() => null != updateRoom && updateRoom(remote, ctx, RoomList), RoomList);
				}
			// Three ints are read in the order room number, current count, maximum. Values 7, 3
			// and 8 on the wire reach the handler as nRoomNo 7, nCurPlayerCount 3 and
			// nMaxPlayerCount 8; swapping the last two reads would hand it 8 and 3 instead.
			case Common.UpdateRoomPlayerCount:
				{
					Marshaler.Read(msg, out int nRoomNo); Marshaler.Read(msg, out int nCurPlayerCount);
					Marshaler.Read(msg, out int nMaxPlayerCount);
					return Invoke(msg, rmiID, RmiName_UpdateRoomPlayerCount, remote, hostTag,
						() => null != updateRoomPlayerCount && updateRoomPlayerCount(remote, ctx, nRoomNo, nCurPlayerCount, nMaxPlayerCount), nRoomNo, nCurPlayerCount, nMaxPlayerCount);
				}
			// The bool follows the room number; RoomState further down reads the identical layout
			// under another id.
			case Common.UpdateRoomStatus:
				{
					Marshaler.Read(msg, out int nRoomNo); Marshaler.Read(msg, out bool bPlaying);
					return Invoke(msg, rmiID, RmiName_UpdateRoomStatus, remote, hostTag,
						() => null != updateRoomStatus && updateRoomStatus(remote, ctx, nRoomNo, bPlaying), nRoomNo, bPlaying);
				}
			case Common.RemoveRoom:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> RoomList);
					return Invoke(msg, rmiID, RmiName_RemoveRoom, remote, hostTag,
						() => null != removeRoom && removeRoom(remote, ctx, RoomList), RoomList);
				}
			// Readers are mixed within one message. The room number comes through Marshaler, then
			// the option struct through ShareType.CMarshaler, continuing from the same offset.
			case Common.RoomOption:
				{
					Marshaler.Read(msg, out int nRoomNo); ShareType.CMarshaler.Read(msg, out ShareType.S_ROOM_OPTION stOption);
					return Invoke(msg, rmiID, RmiName_RoomOption, remote, hostTag,
						() => null != roomOption && roomOption(remote, ctx, nRoomNo, stOption), nRoomNo, stOption);
				}
			case Common.RoomState:
				{
					Marshaler.Read(msg, out int nRoomNo); Marshaler.Read(msg, out bool bPlaying);
					return Invoke(msg, rmiID, RmiName_RoomState, remote, hostTag,
						() => null != roomState && roomState(remote, ctx, nRoomNo, bPlaying), nRoomNo, bPlaying);
				}
			case Common.AllClearRoomSlot:
				return Invoke(msg, rmiID, RmiName_AllClearRoomSlot, remote, hostTag, () => null != allClearRoomSlot && allClearRoomSlot(remote, ctx));
			case Common.AddRoomSlot:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_SLOT> SlotList);
					return Invoke(msg, rmiID, RmiName_AddRoomSlot, remote, hostTag,
						() => null != addRoomSlot && addRoomSlot(remote, ctx, SlotList), SlotList);
				}
			case Common.UpdateRoomSlot:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_SLOT> SlotList);
					return Invoke(msg, rmiID, RmiName_UpdateRoomSlot, remote, hostTag,
						() => null != updateRoomSlot && updateRoomSlot(remote, ctx, SlotList), SlotList);
				}
			// Clearing room players carries no values. Whether it happens before or after an
			// AddRoomPlayer depends only on the order in which messages arrive, as this class
			// keeps no player state of its own.
			case Common.AllClearRoomPlayer:
				return Invoke(msg, rmiID, RmiName_AllClearRoomPlayer, remote, hostTag, () => null != allClearRoomPlayer && allClearRoomPlayer(remote, ctx));
			case Common.AddRoomPlayer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_PLAYER> PlayerList);
					return Invoke(msg, rmiID, RmiName_AddRoomPlayer, remote, hostTag,
						() => null != addRoomPlayer && addRoomPlayer(remote, ctx, PlayerList), PlayerList);
				}
			case Common.UpdateRoomPlayer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_PLAYER> PlayerList);
					return Invoke(msg, rmiID, RmiName_UpdateRoomPlayer, remote, hostTag,
						() => null != updateRoomPlayer && updateRoomPlayer(remote, ctx, PlayerList), PlayerList);
				}
			case Common.UpdateRoomPlayerTeam:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_PLAYER_TEAM> PlayerList);
					return Invoke(msg, rmiID, RmiName_UpdateRoomPlayerTeam, remote, hostTag,
						() => null != updateRoomPlayerTeam && updateRoomPlayerTeam(remote, ctx, PlayerList), PlayerList);
				}
			case Common.UpdateRoomPlayerState:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_ROOM_PLAYER_STATE> PlayerList);
					return Invoke(msg, rmiID, RmiName_UpdateRoomPlayerState, remote, hostTag,
						() => null != updateRoomPlayerState && updateRoomPlayerState(remote, ctx, PlayerList), PlayerList);
				}
			case Common.RemoveRoomPlayer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> PlayerList);
					return Invoke(msg, rmiID, RmiName_RemoveRoomPlayer, remote, hostTag,
						() => null != removeRoomPlayer && removeRoomPlayer(remote, ctx, PlayerList), PlayerList);
				}
			// The room-operation failures from here to UnReadyFail each carry one int under a
			// separate id, so each can have its own handler.
			case Common.CreateRoomFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_CreateRoomFail, remote, hostTag,
						() => null != createRoomFail && createRoomFail(remote, ctx, nResult), nResult);
				}
			case Common.JoinRoomFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_JoinRoomFail, remote, hostTag,
						() => null != joinRoomFail && joinRoomFail(remote, ctx, nResult), nResult);
				}
			case Common.ChangeRoomOption:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeRoomOption, remote, hostTag,
						() => null != changeRoomOption && changeRoomOption(remote, ctx, nResult), nResult);
				}
			case Common.ChangeRoomMaster:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeRoomMaster, remote, hostTag,
						() => null != changeRoomMaster && changeRoomMaster(remote, ctx, nResult), nResult);
				}
			case Common.ChangeRoomPosition:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeRoomPosition, remote, hostTag,
						() => null != changeRoomPosition && changeRoomPosition(remote, ctx, nResult), nResult);
				}
			case Common.ChangeRoomSlot:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeRoomSlot, remote, hostTag,
						() => null != changeRoomSlot && changeRoomSlot(remote, ctx, nResult), nResult);
				}
			case Common.KickRoomPlayer:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_KickRoomPlayer, remote, hostTag,
						() => null != kickRoomPlayer && kickRoomPlayer(remote, ctx, nResult), nResult);
				}
			// The nickname string is the only value, read with Marshaler.
			case Common.RoomNoticeKickPlayer:
				{
					Marshaler.Read(msg, out string strNickName);
					return Invoke(msg, rmiID, RmiName_RoomNoticeKickPlayer, remote, hostTag,
						() => null != roomNoticeKickPlayer && roomNoticeKickPlayer(remote, ctx, strNickName), strNickName);
				}
			case Common.RoomNoticeChangeMaster:
				{
					Marshaler.Read(msg, out string strNickName);
					return Invoke(msg, rmiID, RmiName_RoomNoticeChangeMaster, remote, hostTag,
						() => null != roomNoticeChangeMaster && roomNoticeChangeMaster(remote, ctx, strNickName), strNickName);
				}
			case Common.InviteRoom:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_InviteRoom, remote, hostTag,
						() => null != inviteRoom && inviteRoom(remote, ctx, nResult), nResult);
				}
			case Common.AcceptInviteRoom:
				return Invoke(msg, rmiID, RmiName_AcceptInviteRoom, remote, hostTag, () => null != acceptInviteRoom && acceptInviteRoom(remote, ctx));
			case Common.AcceptInviteRoomFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_AcceptInviteRoomFail, remote, hostTag,
						() => null != acceptInviteRoomFail && acceptInviteRoomFail(remote, ctx, nResult), nResult);
				}
			case Common.QuickJoinRoomFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_QuickJoinRoomFail, remote, hostTag,
						() => null != quickJoinRoomFail && quickJoinRoomFail(remote, ctx, nResult), nResult);
				}
			case Common.StartFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_StartFail, remote, hostTag,
						() => null != startFail && startFail(remote, ctx, nResult), nResult);
				}
			case Common.ReadyFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ReadyFail, remote, hostTag,
						() => null != readyFail && readyFail(remote, ctx, nResult), nResult);
				}
			case Common.UnReadyFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_UnReadyFail, remote, hostTag,
						() => null != unReadyFail && unReadyFail(remote, ctx, nResult), nResult);
				}
			// One S_BATTLE_OPTION struct is read whole by ShareType.CMarshaler.
			case Common.BattleOption:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_BATTLE_OPTION stOption);
					return Invoke(msg, rmiID, RmiName_BattleOption, remote, hostTag,
						() => null != battleOption && battleOption(remote, ctx, stOption), stOption);
				}
			case Common.AllClearBattlePlayer:
				return Invoke(msg, rmiID, RmiName_AllClearBattlePlayer, remote, hostTag, () => null != allClearBattlePlayer && allClearBattlePlayer(remote, ctx));
			case Common.AddBattlePlayer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_BATTLE_PLAYER> PlayerList);
					return Invoke(msg, rmiID, RmiName_AddBattlePlayer, remote, hostTag,
						() => null != addBattlePlayer && addBattlePlayer(remote, ctx, PlayerList), PlayerList);
				}
			case Common.UpdateBattlePlayer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_BATTLE_PLAYER_UPDATE> PlayerList);
					return Invoke(msg, rmiID, RmiName_UpdateBattlePlayer, remote, hostTag,
						() => null != updateBattlePlayer && updateBattlePlayer(remote, ctx, PlayerList), PlayerList);
				}
			case Common.UpdateBattlePlayerState:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_BATTLE_PLAYER_STATE> PlayerList);
					return Invoke(msg, rmiID, RmiName_UpdateBattlePlayerState, remote, hostTag,
						() => null != updateBattlePlayerState && updateBattlePlayerState(remote, ctx, PlayerList), PlayerList);
				}
			case Common.UpdateBattlePlayerEquipment:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_BATTLE_PLAYER_EQUIPMENT> PlayerList);
					return Invoke(msg, rmiID, RmiName_UpdateBattlePlayerEquipment, remote, hostTag,
						() => null != updateBattlePlayerEquipment && updateBattlePlayerEquipment(remote, ctx, PlayerList), PlayerList);
				}
			case Common.RemoveBattlePlayer:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> PlayerList);
					return Invoke(msg, rmiID, RmiName_RemoveBattlePlayer, remote, hostTag,
						() => null != removeBattlePlayer && removeBattlePlayer(remote, ctx, PlayerList), PlayerList);
				}
			case Common.PlayerLocation:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_LOCATION_INFO stLocation);
					return Invoke(msg, rmiID, RmiName_PlayerLocation, remote, hostTag,
						() => null != playerLocation && playerLocation(remote, ctx, stLocation), stLocation);
				}
			case Common.StartLoading:
				return Invoke(msg, rmiID, RmiName_StartLoading, remote, hostTag, () => null != startLoading && startLoading(remote, ctx));
			// The ulong is read with Marshaler; StartRound below has the same layout under its own
			// id and slot.
			case Common.ReadyRound:
				{
					Marshaler.Read(msg, out ulong llReadyMilliSecond);
					return Invoke(msg, rmiID, RmiName_ReadyRound, remote, hostTag,
						() => null != readyRound && readyRound(remote, ctx, llReadyMilliSecond), llReadyMilliSecond);
				}
			case Common.StartRound:
				{
					Marshaler.Read(msg, out ulong llBattleMilliSecond);
					return Invoke(msg, rmiID, RmiName_StartRound, remote, hostTag,
						() => null != startRound && startRound(remote, ctx, llBattleMilliSecond), llBattleMilliSecond);
				}
			// One byte is read for the winning team and passed on without conversion.
			case Common.EndRound:
				{
					Marshaler.Read(msg, out byte byWinTeam);
					return Invoke(msg, rmiID, RmiName_EndRound, remote, hostTag,
						() => null != endRound && endRound(remote, ctx, byWinTeam), byWinTeam);
				}
			case Common.FinishBattle:
				{
					Marshaler.Read(msg, out byte byWinTeam);
					return Invoke(msg, rmiID, RmiName_FinishBattle, remote, hostTag,
						() => null != finishBattle && finishBattle(remote, ctx, byWinTeam), byWinTeam);
				}
			case Common.BattleResult:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_BATTLE_RESULT stResult);
					return Invoke(msg, rmiID, RmiName_BattleResult, remote, hostTag,
						() => null != battleResult && battleResult(remote, ctx, stResult), stResult);
				}
			case Common.Round:
				{
					Marshaler.Read(msg, out byte byRound);
					return Invoke(msg, rmiID, RmiName_Round, remote, hostTag,
						() => null != round && round(remote, ctx, byRound), byRound);
				}
			case Common.Die:
				{
					// Victim then killer: both are ints, so reading them in the other order would
					// silently reverse who killed whom.
					Marshaler.Read(msg, out int nVictimUserNo); Marshaler.Read(msg, out int nKillerUserNo);
					// The weapon enum is read through ShareType.CMarshaler after the two ints and
					// passed on without a range check against E_SLOT_MAX.
					ShareType.CMarshaler.Read(msg, out ShareType.E_EQUIP_TYPE eKillerWeapon);
					return Invoke(msg, rmiID, RmiName_Die, remote, hostTag,
						() => null != die && die(remote, ctx, nVictimUserNo, nKillerUserNo, eKillerWeapon), nVictimUserNo, nKillerUserNo, eKillerWeapon);
				}
			case Common.KillZombie:
				{
					Marshaler.Read(msg, out int nCurScore);
					return Invoke(msg, rmiID, RmiName_KillZombie, remote, hostTag,
						() => null != killZombie && killZombie(remote, ctx, nCurScore), nCurScore);
				}
			case Common.QuickRespawnFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_QuickRespawnFail, remote, hostTag,
						() => null != quickRespawnFail && quickRespawnFail(remote, ctx, nResult), nResult);
				}
			case Common.FirstKill:
				{
					Marshaler.Read(msg, out byte byTeam); Marshaler.Read(msg, out string strNickName);
					return Invoke(msg, rmiID, RmiName_FirstKill, remote, hostTag,
						() => null != firstKill && firstKill(remote, ctx, byTeam, strNickName), byTeam, strNickName);
				}
			case Common.ContinueKill:
				{
					Marshaler.Read(msg, out int nContinueKill); Marshaler.Read(msg, out bool bHeadShot);
					return Invoke(msg, rmiID, RmiName_ContinueKill, remote, hostTag,
						() => null != continueKill && continueKill(remote, ctx, nContinueKill, bHeadShot), nContinueKill, bHeadShot);
				}
			case Common.NoticeKill:
				{
					// The reads alternate int and byte: victim user number, victim device byte,
					// killer user number, then killer device byte. The weapon enum and the
					// head-shot bool follow.
					Marshaler.Read(msg, out int nVictimUserNo); Marshaler.Read(msg, out byte byVictimDeviceType);
					Marshaler.Read(msg, out int nKillerUserNo); Marshaler.Read(msg, out byte byKillerDeviceType);
					ShareType.CMarshaler.Read(msg, out ShareType.E_EQUIP_TYPE eKillerWeapon);
					Marshaler.Read(msg, out bool bHeadShot);
					return Invoke(msg, rmiID, RmiName_NoticeKill, remote, hostTag,
						() => null != noticeKill && noticeKill(remote, ctx, nVictimUserNo, byVictimDeviceType, nKillerUserNo, byKillerDeviceType, eKillerWeapon, bHeadShot), nVictimUserNo, byVictimDeviceType, nKillerUserNo, byKillerDeviceType, eKillerWeapon, bHeadShot);
				}
			case Common.ReadyRespawn:
				{
					// The bool is read first and the float second, in a single line that still
					// runs left to right.
					Marshaler.Read(msg, out bool bEnableQuickRespawn); Marshaler.Read(msg, out float fRespawnSecond);
					return Invoke(msg, rmiID, RmiName_ReadyRespawn, remote, hostTag,
						() => null != readyRespawn && readyRespawn(remote, ctx, bEnableQuickRespawn, fRespawnSecond), bEnableQuickRespawn, fRespawnSecond);
				}
			case Common.Respawn:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_RESPAWN_INFO> PlayerList);
					return Invoke(msg, rmiID, RmiName_Respawn, remote, hostTag,
						() => null != respawn && respawn(remote, ctx, PlayerList), PlayerList);
				}
			case Common.Invincible:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_INVINCIBLE_INFO> PlayerList);
					return Invoke(msg, rmiID, RmiName_Invincible, remote, hostTag,
						() => null != invincible && invincible(remote, ctx, PlayerList), PlayerList);
				}
			case Common.TeamKillStatus:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_TEAM_KILL_STATUS_INFO> TeamList);
					return Invoke(msg, rmiID, RmiName_TeamKillStatus, remote, hostTag,
						() => null != teamKillStatus && teamKillStatus(remote, ctx, TeamList), TeamList);
				}
			case Common.TeamRoundStatus:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_TEAM_ROUND_STATUS_INFO> TeamList);
					return Invoke(msg, rmiID, RmiName_TeamRoundStatus, remote, hostTag,
						() => null != teamRoundStatus && teamRoundStatus(remote, ctx, TeamList), TeamList);
				}
			case Common.PlayerStatus:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_PLAYER_STATUS_INFO> PlayerList);
					return Invoke(msg, rmiID, RmiName_PlayerStatus, remote, hostTag,
						() => null != playerStatus && playerStatus(remote, ctx, PlayerList), PlayerList);
				}
			// Observer carries no values; the handler is called with only the host and context.
			case Common.Observer:
				return Invoke(msg, rmiID, RmiName_Observer, remote, hostTag, () => null != observer && observer(remote, ctx));
			case Common.SetEquipment:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList);
					return Invoke(msg, rmiID, RmiName_SetEquipment, remote, hostTag,
						() => null != setEquipment && setEquipment(remote, ctx, EquipmentList), EquipmentList);
				}
			case Common.ChangeEquipment:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeEquipment, remote, hostTag,
						() => null != changeEquipment && changeEquipment(remote, ctx, nResult), nResult);
				}
			case Common.SetWeapon:
				{
					// The user number is read with Marshaler, then the slot enum with
					// ShareType.CMarshaler. An E_SLOT_MAX of 8 or any other value outside 0 to 7
					// is passed on unchanged.
					Marshaler.Read(msg, out int nUserNo); ShareType.CMarshaler.Read(msg, out ShareType.E_EQUIP_TYPE eSlot);
					return Invoke(msg, rmiID, RmiName_SetWeapon, remote, hostTag,
						() => null != setWeapon && setWeapon(remote, ctx, nUserNo, eSlot), nUserNo, eSlot);
				}
			case Common.ChangeWeapon:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangeWeapon, remote, hostTag,
						() => null != changeWeapon && changeWeapon(remote, ctx, nResult), nResult);
				}
			case Common.UserDetail:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_USER_DETAIL_INFO UserInfo);
					return Invoke(msg, rmiID, RmiName_UserDetail, remote, hostTag,
						() => null != userDetail && userDetail(remote, ctx, UserInfo), UserInfo);
				}
			case Common.UserDetailFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_UserDetailFail, remote, hostTag,
						() => null != userDetailFail && userDetailFail(remote, ctx, nResult), nResult);
				}
			case Common.ServerChat:
				{
					Marshaler.Read(msg, out int nUserNo); Marshaler.Read(msg, out string strNickName);
					Marshaler.Read(msg, out string strMessage);
					return Invoke(msg, rmiID, RmiName_ServerChat, remote, hostTag,
						() => null != serverChat && serverChat(remote, ctx, nUserNo, strNickName, strMessage), nUserNo, strNickName, strMessage);
				}
			case Common.ServerChatFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ServerChatFail, remote, hostTag,
						() => null != serverChatFail && serverChatFail(remote, ctx, nResult), nResult);
				}
			case Common.RoomChat:
				{
					// The team byte is read first, then the user number, nickname and message.
					// BattleChat below uses the identical order.
					Marshaler.Read(msg, out byte byTeam); Marshaler.Read(msg, out int nUserNo);
					Marshaler.Read(msg, out string strNickName); Marshaler.Read(msg, out string strMessage);
					return Invoke(msg, rmiID, RmiName_RoomChat, remote, hostTag,
						() => null != roomChat && roomChat(remote, ctx, byTeam, nUserNo, strNickName, strMessage), byTeam, nUserNo, strNickName, strMessage);
				}
			case Common.RoomChatFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_RoomChatFail, remote, hostTag,
						() => null != roomChatFail && roomChatFail(remote, ctx, nResult), nResult);
				}
			case Common.BattleChat:
				{
					Marshaler.Read(msg, out byte byTeam); Marshaler.Read(msg, out int nUserNo);
					Marshaler.Read(msg, out string strNickName); Marshaler.Read(msg, out string strMessage);
					return Invoke(msg, rmiID, RmiName_BattleChat, remote, hostTag,
						() => null != battleChat && battleChat(remote, ctx, byTeam, nUserNo, strNickName, strMessage), byTeam, nUserNo, strNickName, strMessage);
				}
			case Common.BattleChatFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_BattleChatFail, remote, hostTag,
						() => null != battleChatFail && battleChatFail(remote, ctx, nResult), nResult);
				}
			case Common.CreateWhisper:
				{
					Marshaler.Read(msg, out int nTargetUserNo);
					return Invoke(msg, rmiID, RmiName_CreateWhisper, remote, hostTag,
						() => null != createWhisper && createWhisper(remote, ctx, nTargetUserNo), nTargetUserNo);
				}
			case Common.CreateWhisperFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_CreateWhisperFail, remote, hostTag,
						() => null != createWhisperFail && createWhisperFail(remote, ctx, nResult), nResult);
				}
			case Common.Whisper:
				{
					Marshaler.Read(msg, out int nUserNo); Marshaler.Read(msg, out string strNickName);
					Marshaler.Read(msg, out string strMessage);
					return Invoke(msg, rmiID, RmiName_Whisper, remote, hostTag,
						() => null != whisper && whisper(remote, ctx, nUserNo, strNickName, strMessage), nUserNo, strNickName, strMessage);
				}
			case Common.WhisperFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_WhisperFail, remote, hostTag,
						() => null != whisperFail && whisperFail(remote, ctx, nResult), nResult);
				}
			// A notice is a single string, with no user number or nickname.
			case Common.Notice:
				{
					Marshaler.Read(msg, out string strMessage);
					return Invoke(msg, rmiID, RmiName_Notice, remote, hostTag,
						() => null != notice && notice(remote, ctx, strMessage), strMessage);
				}
			case Common.NoticeShutDown:
				{
					Marshaler.Read(msg, out int nRemainMinute);
					return Invoke(msg, rmiID, RmiName_NoticeShutDown, remote, hostTag,
						() => null != noticeShutDown && noticeShutDown(remote, ctx, nRemainMinute), nRemainMinute);
				}
			case Common.NoticeItem:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_NOTICE_ITEM> ItemList);
					return Invoke(msg, rmiID, RmiName_NoticeItem, remote, hostTag,
						() => null != noticeItem && noticeItem(remote, ctx, ItemList), ItemList);
				}
			// The int is passed as read; ChatBanOff carries no values at all.
			case Common.ChatBanOn:
				{
					Marshaler.Read(msg, out int nBanSecond);
					return Invoke(msg, rmiID, RmiName_ChatBanOn, remote, hostTag,
						() => null != chatBanOn && chatBanOn(remote, ctx, nBanSecond), nBanSecond);
				}
			case Common.ChatBanOff:
				return Invoke(msg, rmiID, RmiName_ChatBanOff, remote, hostTag, () => null != chatBanOff && chatBanOff(remote, ctx));
			case Common.Kick:
				{
					// The session close type is read as a ShareType enum through
					// ShareType.CMarshaler, not as a plain int.
					ShareType.CMarshaler.Read(msg, out ShareType.E_SESSION_FORCE_CLOSE_TYPE eType);
					return Invoke(msg, rmiID, RmiName_Kick, remote, hostTag,
						() => null != kick && kick(remote, ctx, eType), eType);
				}
			case Common.Popup:
				{
					// The popup type is read as a ShareType enum; the handler has to decide for
					// itself what to do with an undefined value.
					ShareType.CMarshaler.Read(msg, out ShareType.E_POPUP_TYPE ePopupType);
					return Invoke(msg, rmiID, RmiName_Popup, remote, hostTag,
						() => null != popup && popup(remote, ctx, ePopupType), ePopupType);
				}
			case Common.PopupInviteRoom:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_POPUP_INVITE_ROOM stPopup);
					return Invoke(msg, rmiID, RmiName_PopupInviteRoom, remote, hostTag,
						() => null != popupInviteRoom && popupInviteRoom(remote, ctx, stPopup), stPopup);
				}
			case Common.PopupAttendEvent:
				return Invoke(msg, rmiID, RmiName_PopupAttendEvent, remote, hostTag, () => null != popupAttendEvent && popupAttendEvent(remote, ctx));
			case Common.PopupMissionComplete:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_POPUP_MISSION_COMPLETE stPopup);
					return Invoke(msg, rmiID, RmiName_PopupMissionComplete, remote, hostTag,
						() => null != popupMissionComplete && popupMissionComplete(remote, ctx, stPopup), stPopup);
				}
			case Common.PopupItemExpire:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<int> ItemList);
					return Invoke(msg, rmiID, RmiName_PopupItemExpire, remote, hostTag,
						() => null != popupItemExpire && popupItemExpire(remote, ctx, ItemList), ItemList);
				}
			case Common.PopupShow:
				return Invoke(msg, rmiID, RmiName_PopupShow, remote, hostTag, () => null != popupShow && popupShow(remote, ctx));
			case Common.AccountLink:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_AccountLink, remote, hostTag,
						() => null != accountLink && accountLink(remote, ctx, nResult), nResult);
				}
			case Common.AccountLinkNotice:
				{
					Marshaler.Read(msg, out string strNickName); Marshaler.Read(msg, out byte byLevel);
					return Invoke(msg, rmiID, RmiName_AccountLinkNotice, remote, hostTag,
						() => null != accountLinkNotice && accountLinkNotice(remote, ctx, strNickName, byLevel), strNickName, byLevel);
				}
			case Common.BlockUser:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_BlockUser, remote, hostTag,
						() => null != blockUser && blockUser(remote, ctx, nResult), nResult);
				}
			case Common.UnBlockUser:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_UnBlockUser, remote, hostTag,
						() => null != unBlockUser && unBlockUser(remote, ctx, nResult), nResult);
				}
			case Common.DeleteActivateItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_DeleteActivateItem, remote, hostTag,
						() => null != deleteActivateItem && deleteActivateItem(remote, ctx, nResult), nResult);
				}
			case Common.ExtendActivateItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ExtendActivateItem, remote, hostTag,
						() => null != extendActivateItem && extendActivateItem(remote, ctx, nResult), nResult);
				}
			case Common.ActivatePeriodItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ActivatePeriodItem, remote, hostTag,
						() => null != activatePeriodItem && activatePeriodItem(remote, ctx, nResult), nResult);
				}
			case Common.BuyItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_BuyItem, remote, hostTag,
						() => null != buyItem && buyItem(remote, ctx, nResult), nResult);
				}
			case Common.CreateItemTID:
				{
					// One signed long is read with Marshaler; its failure reply,
					// CreateItemTIDFail, is a separate int message.
					Marshaler.Read(msg, out long llTID);
					return Invoke(msg, rmiID, RmiName_CreateItemTID, remote, hostTag,
						() => null != createItemTID && createItemTID(remote, ctx, llTID), llTID);
				}
			case Common.CreateItemTIDFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_CreateItemTIDFail, remote, hostTag,
						() => null != createItemTIDFail && createItemTIDFail(remote, ctx, nResult), nResult);
				}
			case Common.BuyCashItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_BuyCashItem, remote, hostTag,
						() => null != buyCashItem && buyCashItem(remote, ctx, nResult), nResult);
				}
			case Common.CancelCashItem:
				return Invoke(msg, rmiID, RmiName_CancelCashItem, remote, hostTag, () => null != cancelCashItem && cancelCashItem(remote, ctx));
			case Common.BuyCoinFail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_BuyCoinFail, remote, hostTag,
						() => null != buyCoinFail && buyCoinFail(remote, ctx, nResult), nResult);
				}
			case Common.BuyCoin:
				{
					// The int comes first, followed by bJackPotCoin and then bJackPot. Both flags
					// are bool, so only read order keeps them apart.
					Marshaler.Read(msg, out int nAddCoin); Marshaler.Read(msg, out bool bJackPotCoin);
					Marshaler.Read(msg, out bool bJackPot);
					return Invoke(msg, rmiID, RmiName_BuyCoin, remote, hostTag,
						() => null != buyCoin && buyCoin(remote, ctx, nAddCoin, bJackPotCoin, bJackPot), nAddCoin, bJackPotCoin, bJackPot);
				}
			case Common.ChangePeriodItem:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_ChangePeriodItem, remote, hostTag,
						() => null != changePeriodItem && changePeriodItem(remote, ctx, nResult), nResult);
				}
			case Common.AddMail:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_MAIL_INFO> MailList);
					return Invoke(msg, rmiID, RmiName_AddMail, remote, hostTag,
						() => null != addMail && addMail(remote, ctx, MailList), MailList);
				}
			case Common.RemoveMail:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_MAIL_BASE_INFO> MailList);
					return Invoke(msg, rmiID, RmiName_RemoveMail, remote, hostTag,
						() => null != removeMail && removeMail(remote, ctx, MailList), MailList);
				}
			case Common.RecvMail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_RecvMail, remote, hostTag,
						() => null != recvMail && recvMail(remote, ctx, nResult), nResult);
				}
			case Common.RecvAllMail:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_RecvAllMail, remote, hostTag,
						() => null != recvAllMail && recvAllMail(remote, ctx, nResult), nResult);
				}
			case Common.AttendEvent:
				{
					ShareType.CMarshaler.Read(msg, out ShareType.S_ATTEND_EVENT_INFO stEvent);
					return Invoke(msg, rmiID, RmiName_AttendEvent, remote, hostTag,
						() => null != attendEvent && attendEvent(remote, ctx, stEvent), stEvent);
				}
			case Common.RecvAttendReward:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_RecvAttendReward, remote, hostTag,
						() => null != recvAttendReward && recvAttendReward(remote, ctx, nResult), nResult);
				}
			case Common.AddMission:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_MISSION_INFO> MissionList);
					return Invoke(msg, rmiID, RmiName_AddMission, remote, hostTag,
						() => null != addMission && addMission(remote, ctx, MissionList), MissionList);
				}
			case Common.UpdateMission:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_MISSION_UPDATE_INFO> MissionList);
					return Invoke(msg, rmiID, RmiName_UpdateMission, remote, hostTag,
						() => null != updateMission && updateMission(remote, ctx, MissionList), MissionList);
				}
			case Common.RemoveMission:
				{
					// Mission removal reads a FastArray<byte> through ShareType.CMarshaler; it is
					// the only case here with a byte list.
					ShareType.CMarshaler.Read(msg, out FastArray<byte> MissionList);
					return Invoke(msg, rmiID, RmiName_RemoveMission, remote, hostTag,
						() => null != removeMission && removeMission(remote, ctx, MissionList), MissionList);
				}
			case Common.AddUserRank:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_USER_RANK_INFO> RankList);
					return Invoke(msg, rmiID, RmiName_AddUserRank, remote, hostTag,
						() => null != addUserRank && addUserRank(remote, ctx, RankList), RankList);
				}
			case Common.InquiryUserRank:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_InquiryUserRank, remote, hostTag,
						() => null != inquiryUserRank && inquiryUserRank(remote, ctx, nResult), nResult);
				}
			// AddAD and UpdateAD read the same S_AD_INFO list type but dispatch to different
			// slots.
			case Common.AddAD:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_AD_INFO> ADList);
					return Invoke(msg, rmiID, RmiName_AddAD, remote, hostTag,
						() => null != addAD && addAD(remote, ctx, ADList), ADList);
				}
			case Common.UpdateAD:
				{
					ShareType.CMarshaler.Read(msg, out FastArray<ShareType.S_AD_INFO> ADList);
					return Invoke(msg, rmiID, RmiName_UpdateAD, remote, hostTag,
						() => null != updateAD && updateAD(remote, ctx, ADList), ADList);
				}
			case Common.WatchAD:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_WatchAD, remote, hostTag,
						() => null != watchAD && watchAD(remote, ctx, nResult), nResult);
				}
			case Common.WatchShopAD:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_WatchShopAD, remote, hostTag,
						() => null != watchShopAD && watchShopAD(remote, ctx, nResult), nResult);
				}
			// This is the last listed id; any RmiID not matched above drops into the default
			// branch.
			case Common.WatchResultAD:
				{
					Marshaler.Read(msg, out int nResult);
					return Invoke(msg, rmiID, RmiName_WatchResultAD, remote, hostTag,
						() => null != watchResultAD && watchResultAD(remote, ctx, nResult), nResult);
				}
			default:
				// The offset goes back to where it was before the id was read, so the message is
				// returned as found. The false result reports that this stub did not handle it,
				// and no warning is logged for an unknown id.
				msg.ReadOffset = savedReadOffset;
				return false;
			}
		}
	}
}

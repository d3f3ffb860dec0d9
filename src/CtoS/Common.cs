/*
 * Defines the identifiers for sixty remote-method messages as ProudNet RmiID values, numbered one
 * after another from 30001 to 30060. It also holds an array that gathers all sixty in the same
 * ascending order. Each identifier is a plain integer cast to RmiID. The class keeps no state
 * beyond these constants and the static array, and needs no order of calls.
 */
using Nettention.Proud;
namespace CtoS
{
	/// <summary>
	/// Holds only constants and one static field. Nothing needs an instance, but the class is not
	/// marked static, so it can still be constructed.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// Numbers start at 30001 and rise by one per entry, with no gaps or repeats. A new
		/// identifier should take the next free number, since two entries sharing a value could not
		/// be told apart as RmiID values. Because these are const, their values are copied into
		/// every assembly that uses them at compile time, so changing a number means rebuilding
		/// those assemblies too.
		/// </summary>
		public const RmiID RmiID_Login = (RmiID)30001;
		public const RmiID RmiID_ReturnLogin = (RmiID)30002;
		public const RmiID RmiID_CreateNickName = (RmiID)30003;
		public const RmiID RmiID_ChangeNickName = (RmiID)30004;
		public const RmiID RmiID_RestoreItem = (RmiID)30005;
		public const RmiID RmiID_RestoreItemComplete = (RmiID)30006;
		public const RmiID RmiID_EnterMain = (RmiID)30007;
		public const RmiID RmiID_EnterGameServer = (RmiID)30008;
		public const RmiID RmiID_EnterSelectRoom = (RmiID)30009;
		public const RmiID RmiID_EnterShop = (RmiID)30010;
		public const RmiID RmiID_CreateRoom = (RmiID)30011;
		public const RmiID RmiID_JoinRoom = (RmiID)30012;
		public const RmiID RmiID_ReturnRoom = (RmiID)30013;
		public const RmiID RmiID_ChangeRoomOption = (RmiID)30014;
		public const RmiID RmiID_ChangeRoomMaster = (RmiID)30015;
		public const RmiID RmiID_ChangeRoomPosition = (RmiID)30016;
		public const RmiID RmiID_ChangeRoomSlot = (RmiID)30017;
		public const RmiID RmiID_KickRoomPlayer = (RmiID)30018;
		public const RmiID RmiID_InviteRoom = (RmiID)30019;
		public const RmiID RmiID_AcceptInviteRoom = (RmiID)30020;
		public const RmiID RmiID_QuickJoinRoom = (RmiID)30021;
		public const RmiID RmiID_Start = (RmiID)30022;
		public const RmiID RmiID_Ready = (RmiID)30023;
		public const RmiID RmiID_UnReady = (RmiID)30024;
		public const RmiID RmiID_LoadingComplete = (RmiID)30025;
		public const RmiID RmiID_Die = (RmiID)30026;
		public const RmiID RmiID_KillOut = (RmiID)30027;
		public const RmiID RmiID_KillZombie = (RmiID)30028;
		/// <summary>
		/// Worked example of the numbering: this is the 29th entry, so its value is 30000 + 29 =
		/// 30029, and it sits at index 28 in RmiIDList.
		/// </summary>
		public const RmiID RmiID_CompleteWave = (RmiID)30029;
		public const RmiID RmiID_QuickRespawn = (RmiID)30030;
		public const RmiID RmiID_ChangeEquipment = (RmiID)30031;
		public const RmiID RmiID_ChangeWeapon = (RmiID)30032;
		public const RmiID RmiID_UserDetail = (RmiID)30033;
		public const RmiID RmiID_FinishDirection = (RmiID)30034;
		public const RmiID RmiID_ServerChat = (RmiID)30035;
		public const RmiID RmiID_RoomChat = (RmiID)30036;
		public const RmiID RmiID_BattleChat = (RmiID)30037;
		public const RmiID RmiID_CreateWhisper = (RmiID)30038;
		public const RmiID RmiID_Whisper = (RmiID)30039;
		public const RmiID RmiID_Pause = (RmiID)30040;
		public const RmiID RmiID_Resume = (RmiID)30041;
		public const RmiID RmiID_AccountLink = (RmiID)30042;
		public const RmiID RmiID_BlockUser = (RmiID)30043;
		public const RmiID RmiID_UnBlockUser = (RmiID)30044;
		public const RmiID RmiID_DeleteActivateItem = (RmiID)30045;
		public const RmiID RmiID_ExtendActivateItem = (RmiID)30046;
		public const RmiID RmiID_ActivatePeriodItem = (RmiID)30047;
		public const RmiID RmiID_BuyItem = (RmiID)30048;
		public const RmiID RmiID_CreateItemTID = (RmiID)30049;
		public const RmiID RmiID_BuyCashItem = (RmiID)30050;
		public const RmiID RmiID_CancelCashItem = (RmiID)30051;
		public const RmiID RmiID_BuyCoin = (RmiID)30052;
		public const RmiID RmiID_ChangePeriodItem = (RmiID)30053;
		public const RmiID RmiID_RecvMail = (RmiID)30054;
		public const RmiID RmiID_RecvAllMail = (RmiID)30055;
		public const RmiID RmiID_RecvAttendReward = (RmiID)30056;
		public const RmiID RmiID_InquiryUserRank = (RmiID)30057;
		public const RmiID RmiID_WatchAD = (RmiID)30058;
		public const RmiID RmiID_WatchShopAD = (RmiID)30059;
		/// <summary>
		/// Last and highest identifier, 30060, the sixtieth entry and the final element of
		/// RmiIDList.
		/// </summary>
		public const RmiID RmiID_WatchResultAD = (RmiID)30060;
		/// <summary>
		/// Lists every constant above exactly once, in declaration order, so index i holds 30001 +
		/// i. For example, index 0 is RmiID_Login (30001) and index 59 is RmiID_WatchResultAD
		/// (30060). The static initializer builds the array once, when the class is first used. A
		/// new constant must also be appended here, or it will be missing from the list.
		/// </summary>
		public static RmiID[] RmiIDList = {
			RmiID_Login,
			RmiID_ReturnLogin,
			RmiID_CreateNickName,
			RmiID_ChangeNickName,
			RmiID_RestoreItem,
			RmiID_RestoreItemComplete,
			RmiID_EnterMain,
			RmiID_EnterGameServer,
			RmiID_EnterSelectRoom,
			RmiID_EnterShop,
			RmiID_CreateRoom,
			RmiID_JoinRoom,
			RmiID_ReturnRoom,
			RmiID_ChangeRoomOption,
			RmiID_ChangeRoomMaster,
			RmiID_ChangeRoomPosition,
			RmiID_ChangeRoomSlot,
			RmiID_KickRoomPlayer,
			RmiID_InviteRoom,
			RmiID_AcceptInviteRoom,
			RmiID_QuickJoinRoom,
			RmiID_Start,
			RmiID_Ready,
			RmiID_UnReady,
			RmiID_LoadingComplete,
			RmiID_Die,
			RmiID_KillOut,
			RmiID_KillZombie,
			RmiID_CompleteWave,
			RmiID_QuickRespawn,
			RmiID_ChangeEquipment,
			RmiID_ChangeWeapon,
			RmiID_UserDetail,
			RmiID_FinishDirection,
			RmiID_ServerChat,
			RmiID_RoomChat,
			RmiID_BattleChat,
			RmiID_CreateWhisper,
			RmiID_Whisper,
			RmiID_Pause,
			RmiID_Resume,
			RmiID_AccountLink,
			RmiID_BlockUser,
			RmiID_UnBlockUser,
			RmiID_DeleteActivateItem,
			RmiID_ExtendActivateItem,
			RmiID_ActivatePeriodItem,
			RmiID_BuyItem,
			RmiID_CreateItemTID,
			RmiID_BuyCashItem,
			RmiID_CancelCashItem,
			RmiID_BuyCoin,
			RmiID_ChangePeriodItem,
			RmiID_RecvMail,
			RmiID_RecvAllMail,
			RmiID_RecvAttendReward,
			RmiID_InquiryUserRank,
			RmiID_WatchAD,
			RmiID_WatchShopAD,
			RmiID_WatchResultAD,
		};
	};
};

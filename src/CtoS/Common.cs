using Nettention.Proud;
namespace CtoS
{
	/// <summary>
	/// Message IDs for calls the client sends to the server. The server must use the same number
	/// for each name, so changing any value breaks the protocol for clients and servers built with
	/// the old one.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// The IDs run in order from 30001 to 30060 with no gaps. Each name must keep a unique
		/// number, since the number alone says which handler runs.
		/// </summary>
		public const RmiID Login = (RmiID)30001;
		public const RmiID ReturnLogin = (RmiID)30002;
		public const RmiID CreateNickName = (RmiID)30003;
		public const RmiID ChangeNickName = (RmiID)30004;
		public const RmiID RestoreItem = (RmiID)30005;
		public const RmiID RestoreItemComplete = (RmiID)30006;
		public const RmiID EnterMain = (RmiID)30007;
		public const RmiID EnterGameServer = (RmiID)30008;
		public const RmiID EnterSelectRoom = (RmiID)30009;
		public const RmiID EnterShop = (RmiID)30010;
		public const RmiID CreateRoom = (RmiID)30011;
		public const RmiID JoinRoom = (RmiID)30012;
		public const RmiID ReturnRoom = (RmiID)30013;
		public const RmiID ChangeRoomOption = (RmiID)30014;
		public const RmiID ChangeRoomMaster = (RmiID)30015;
		public const RmiID ChangeRoomPosition = (RmiID)30016;
		public const RmiID ChangeRoomSlot = (RmiID)30017;
		public const RmiID KickRoomPlayer = (RmiID)30018;
		public const RmiID InviteRoom = (RmiID)30019;
		public const RmiID AcceptInviteRoom = (RmiID)30020;
		public const RmiID QuickJoinRoom = (RmiID)30021;
		public const RmiID Start = (RmiID)30022;
		public const RmiID Ready = (RmiID)30023;
		public const RmiID UnReady = (RmiID)30024;
		public const RmiID LoadingComplete = (RmiID)30025;
		public const RmiID Die = (RmiID)30026;
		public const RmiID KillOut = (RmiID)30027;
		public const RmiID KillZombie = (RmiID)30028;
		public const RmiID CompleteWave = (RmiID)30029;
		public const RmiID QuickRespawn = (RmiID)30030;
		public const RmiID ChangeEquipment = (RmiID)30031;
		public const RmiID ChangeWeapon = (RmiID)30032;
		public const RmiID UserDetail = (RmiID)30033;
		public const RmiID FinishDirection = (RmiID)30034;
		public const RmiID ServerChat = (RmiID)30035;
		public const RmiID RoomChat = (RmiID)30036;
		public const RmiID BattleChat = (RmiID)30037;
		public const RmiID CreateWhisper = (RmiID)30038;
		public const RmiID Whisper = (RmiID)30039;
		public const RmiID Pause = (RmiID)30040;
		public const RmiID Resume = (RmiID)30041;
		/// <summary>
		/// The IDs after this one keep their place in the sequence. Putting a new message in the
		/// middle shifts every number after it unless each one is edited by hand.
		/// </summary>
		public const RmiID AccountLink = (RmiID)30042;
		public const RmiID BlockUser = (RmiID)30043;
		public const RmiID UnBlockUser = (RmiID)30044;
		public const RmiID DeleteActivateItem = (RmiID)30045;
		public const RmiID ExtendActivateItem = (RmiID)30046;
		public const RmiID ActivatePeriodItem = (RmiID)30047;
		public const RmiID BuyItem = (RmiID)30048;
		public const RmiID CreateItemTID = (RmiID)30049;
		public const RmiID BuyCashItem = (RmiID)30050;
		public const RmiID CancelCashItem = (RmiID)30051;
		public const RmiID BuyCoin = (RmiID)30052;
		public const RmiID ChangePeriodItem = (RmiID)30053;
		public const RmiID RecvMail = (RmiID)30054;
		public const RmiID RecvAllMail = (RmiID)30055;
		public const RmiID RecvAttendReward = (RmiID)30056;
		public const RmiID InquiryUserRank = (RmiID)30057;
		public const RmiID WatchAD = (RmiID)30058;
		public const RmiID WatchShopAD = (RmiID)30059;
		public const RmiID WatchResultAD = (RmiID)30060;
		/// <summary>
		/// Holds all 60 IDs in the same order as the constants above. When you add a constant, add
		/// it here as well, or it will be left out of anything that goes through the list. The
		/// array is public and static but not readonly, so code outside this class can replace it.
		/// </summary>
		public static RmiID[] RmiIDList = {
			Login,
			ReturnLogin,
			CreateNickName,
			ChangeNickName,
			RestoreItem,
			RestoreItemComplete,
			EnterMain,
			EnterGameServer,
			EnterSelectRoom,
			EnterShop,
			CreateRoom,
			JoinRoom,
			ReturnRoom,
			ChangeRoomOption,
			ChangeRoomMaster,
			ChangeRoomPosition,
			ChangeRoomSlot,
			KickRoomPlayer,
			InviteRoom,
			AcceptInviteRoom,
			QuickJoinRoom,
			Start,
			Ready,
			UnReady,
			LoadingComplete,
			Die,
			KillOut,
			KillZombie,
			CompleteWave,
			QuickRespawn,
			ChangeEquipment,
			ChangeWeapon,
			UserDetail,
			FinishDirection,
			ServerChat,
			RoomChat,
			BattleChat,
			CreateWhisper,
			Whisper,
			Pause,
			Resume,
			AccountLink,
			BlockUser,
			UnBlockUser,
			DeleteActivateItem,
			ExtendActivateItem,
			ActivatePeriodItem,
			BuyItem,
			CreateItemTID,
			BuyCashItem,
			CancelCashItem,
			BuyCoin,
			ChangePeriodItem,
			RecvMail,
			RecvAllMail,
			RecvAttendReward,
			InquiryUserRank,
			WatchAD,
			WatchShopAD,
			WatchResultAD,
		};
	};
};

/*
 * Defines the numeric identifiers for server-to-client remote calls as RmiID constants. The ids
 * run one after another from 35001 through 35162 with no gaps, 162 in all. Each is a plain integer
 * cast to the ProudNet RmiID type, so both ends must agree on the same number for a message to be
 * matched. The static RmiIDList array then gathers 36 of these constants, in an order of its own
 * rather than numeric order, as the set its comment assigns to the stub side.
 */
using Nettention.Proud;

using ItemInfo;
using ShopInfo;
using AttendRewardInfo;
using MissionInfo;
using StarterItemInfo;
using RankInfo;
using ADInfo;

namespace StoC
{
	// 서버->클라이언트 rmi 아이디 정의
	public class Common
	{
		// rmi id list
		public const RmiID BestGameServer = (RmiID)35001;
		/// <summary>
		/// A failure id sits directly after its success counterpart, here 35001 then 35002, and the
		/// same pairing recurs below, for example EnterGameServer 35033 and EnterGameServerFail
		/// 35034.
		/// </summary>
		public const RmiID BestGameServerFail = (RmiID)35002;

		/// <summary>
		/// These are C# const fields, so every assembly that references them compiles the number in
		/// directly. Renumbering an id means rebuilding all such callers and the client, or the two
		/// sides will read messages under different ids.
		/// </summary>
		public const RmiID Login = (RmiID)35003;
		public const RmiID ReturnLogin = (RmiID)35004;
		public const RmiID NeedNickName = (RmiID)35005;
		public const RmiID NeedRestoreItem = (RmiID)35006;

		public const RmiID CreateNickName = (RmiID)35007;

		public const RmiID ChangeNickNameFail = (RmiID)35008;
		public const RmiID ChangeNickName = (RmiID)35009;

		public const RmiID RestoreItem = (RmiID)35010;

		/// <summary>
		/// The numbers are written out by hand rather than computed. An id inserted between
		/// existing ones, for instance between 35011 and 35012, would duplicate the next literal
		/// unless every later value were shifted too.
		/// </summary>
		public const RmiID IssueUniqueID = (RmiID)35011;
		public const RmiID ShopTable = (RmiID)35012;
		public const RmiID AttendRewardTable = (RmiID)35013;

		public const RmiID UserBase = (RmiID)35014;
		public const RmiID UserRecord = (RmiID)35015;
		public const RmiID MultiRecord = (RmiID)35016;
		public const RmiID CashRecord = (RmiID)35017;

		/// <summary>
		/// The Add, Update and Remove triples for activate, period and plain items fill 35018 to
		/// 35026 in three blocks of three, keeping each family's ids contiguous.
		/// </summary>
		public const RmiID AddActivateItem = (RmiID)35018;
		public const RmiID UpdateActivateItem = (RmiID)35019;
		public const RmiID RemoveActivateItem = (RmiID)35020;

		public const RmiID AddPeriodItem = (RmiID)35021;
		public const RmiID UpdatePeriodItem = (RmiID)35022;
		public const RmiID RemovePeriodItem = (RmiID)35023;

		public const RmiID AddItem = (RmiID)35024;
		public const RmiID UpdateItem = (RmiID)35025;
		public const RmiID RemoveItem = (RmiID)35026;

		public const RmiID Equipment = (RmiID)35027;

		public const RmiID AddBlock = (RmiID)35028;
		public const RmiID RemoveBlock = (RmiID)35029;

		public const RmiID UserHostID = (RmiID)35030;
		public const RmiID ServerInfo = (RmiID)35031;

		public const RmiID EnterMain = (RmiID)35032;

		public const RmiID EnterGameServer = (RmiID)35033;
		public const RmiID EnterGameServerFail = (RmiID)35034;

		public const RmiID EnterSelectRoom = (RmiID)35035;
		public const RmiID EnterShop = (RmiID)35036;

		public const RmiID EnterRoom = (RmiID)35037;

		/// <summary>
		/// The game-server group at 35038 to 35042 opens with an AllClear id followed by Add,
		/// Update and Remove. The same AllClear-then-Add layout starts rooms at 35043, room slots
		/// at 35051, room players at 35054 and battle players at 35077.
		/// </summary>
		public const RmiID AllClearGameServer = (RmiID)35038;
		public const RmiID InitGameServer = (RmiID)35039;
		public const RmiID AddGameServer = (RmiID)35040;
		public const RmiID UpdateGameServer = (RmiID)35041;
		public const RmiID RemoveGameServer = (RmiID)35042;

		public const RmiID AllClearRoom = (RmiID)35043;
		public const RmiID AddRoom = (RmiID)35044;
		public const RmiID UpdateRoom = (RmiID)35045;
		/// <summary>
		/// UpdateRoomPlayerCount 35046 and UpdateRoomStatus 35047 are distinct from UpdateRoom
		/// 35045, so each of the three numbers identifies its own message on the wire.
		/// </summary>
		public const RmiID UpdateRoomPlayerCount = (RmiID)35046;
		public const RmiID UpdateRoomStatus = (RmiID)35047;
		public const RmiID RemoveRoom = (RmiID)35048;

		public const RmiID RoomOption = (RmiID)35049;
		public const RmiID RoomState = (RmiID)35050;

		public const RmiID AllClearRoomSlot = (RmiID)35051;
		public const RmiID AddRoomSlot = (RmiID)35052;
		public const RmiID UpdateRoomSlot = (RmiID)35053;

		public const RmiID AllClearRoomPlayer = (RmiID)35054;
		public const RmiID AddRoomPlayer = (RmiID)35055;
		public const RmiID UpdateRoomPlayer = (RmiID)35056;
		public const RmiID UpdateRoomPlayerTeam = (RmiID)35057;
		public const RmiID UpdateRoomPlayerState = (RmiID)35058;
		public const RmiID RemoveRoomPlayer = (RmiID)35059;
		/// <summary>
		/// CreateRoomFail 35060 and JoinRoomFail 35061 are not in RmiIDList. The five ids after
		/// them, ChangeRoomOption 35062 through KickRoomPlayer 35066, all are.
		/// </summary>
		public const RmiID CreateRoomFail = (RmiID)35060;
		public const RmiID JoinRoomFail = (RmiID)35061;
		public const RmiID ChangeRoomOption = (RmiID)35062;
		public const RmiID ChangeRoomMaster = (RmiID)35063;
		public const RmiID ChangeRoomPosition = (RmiID)35064;
		public const RmiID ChangeRoomSlot = (RmiID)35065;
		public const RmiID KickRoomPlayer = (RmiID)35066;

		public const RmiID RoomNoticeKickPlayer = (RmiID)35067;
		public const RmiID RoomNoticeChangeMaster = (RmiID)35068;

		public const RmiID InviteRoom = (RmiID)35069;
		public const RmiID AcceptInviteRoom = (RmiID)35070;
		public const RmiID AcceptInviteRoomFail = (RmiID)35071;

		public const RmiID QuickJoinRoomFail = (RmiID)35072;

		/// <summary>
		/// StartFail, ReadyFail and UnReadyFail, 35073 to 35075, are in RmiIDList. Most other Fail
		/// ids, such as QuickJoinRoomFail 35072 and QuickRespawnFail 35093, are not.
		/// </summary>
		public const RmiID StartFail = (RmiID)35073;
		public const RmiID ReadyFail = (RmiID)35074;
		public const RmiID UnReadyFail = (RmiID)35075;

		public const RmiID BattleOption = (RmiID)35076;
		public const RmiID AllClearBattlePlayer = (RmiID)35077;
		public const RmiID AddBattlePlayer = (RmiID)35078;
		public const RmiID UpdateBattlePlayer = (RmiID)35079;
		public const RmiID UpdateBattlePlayerState = (RmiID)35080;
		public const RmiID UpdateBattlePlayerEquipment = (RmiID)35081;
		public const RmiID RemoveBattlePlayer = (RmiID)35082;

		public const RmiID PlayerLocation = (RmiID)35083;
		public const RmiID StartLoading = (RmiID)35084;

		public const RmiID ReadyRound = (RmiID)35085;
		public const RmiID StartRound = (RmiID)35086;
		public const RmiID EndRound = (RmiID)35087;

		public const RmiID FinishBattle = (RmiID)35088;
		public const RmiID BattleResult = (RmiID)35089;

		public const RmiID Round = (RmiID)35090;
		public const RmiID Die = (RmiID)35091;
		public const RmiID KillZombie = (RmiID)35092;
		public const RmiID QuickRespawnFail = (RmiID)35093;

		/// <summary>
		/// Of the three kill ids here, only NoticeKill 35096 appears in RmiIDList; FirstKill 35094
		/// and ContinueKill 35095 do not.
		/// </summary>
		public const RmiID FirstKill = (RmiID)35094;
		public const RmiID ContinueKill = (RmiID)35095;
		public const RmiID NoticeKill = (RmiID)35096;

		public const RmiID ReadyRespawn = (RmiID)35097;
		public const RmiID Respawn = (RmiID)35098;
		public const RmiID Invincible = (RmiID)35099;

		/// <summary>
		/// The four ids from TeamKillStatus 35100 to Observer 35103 all appear in RmiIDList, next
		/// to each other in the same order as here.
		/// </summary>
		public const RmiID TeamKillStatus = (RmiID)35100;
		public const RmiID TeamRoundStatus = (RmiID)35101;
		public const RmiID PlayerStatus = (RmiID)35102;

		public const RmiID Observer = (RmiID)35103;

		public const RmiID SetEquipment = (RmiID)35104;
		public const RmiID ChangeEquipment = (RmiID)35105;

		public const RmiID SetWeapon = (RmiID)35106;
		public const RmiID ChangeWeapon = (RmiID)35107;

		public const RmiID UserDetail = (RmiID)35108;
		public const RmiID UserDetailFail = (RmiID)35109;

		/// <summary>
		/// For each chat channel, the plain id is in RmiIDList: ServerChat 35110, RoomChat 35112
		/// and BattleChat 35114. The matching Fail ids 35111, 35113 and 35115 are not.
		/// </summary>
		public const RmiID ServerChat = (RmiID)35110;
		public const RmiID ServerChatFail = (RmiID)35111;

		public const RmiID RoomChat = (RmiID)35112;
		public const RmiID RoomChatFail = (RmiID)35113;

		public const RmiID BattleChat = (RmiID)35114;
		public const RmiID BattleChatFail = (RmiID)35115;

		public const RmiID CreateWhisper = (RmiID)35116;
		public const RmiID CreateWhisperFail = (RmiID)35117;

		public const RmiID Whisper = (RmiID)35118;
		public const RmiID WhisperFail = (RmiID)35119;

		public const RmiID Notice = (RmiID)35120;
		public const RmiID NoticeShutDown = (RmiID)35121;
		public const RmiID NoticeItem = (RmiID)35122;

		public const RmiID ChatBanOn = (RmiID)35123;
		public const RmiID ChatBanOff = (RmiID)35124;

		public const RmiID Kick = (RmiID)35125;

		public const RmiID Popup = (RmiID)35126;
		public const RmiID PopupInviteRoom = (RmiID)35127;
		public const RmiID PopupAttendEvent = (RmiID)35128;
		public const RmiID PopupMissionComplete = (RmiID)35129;
		public const RmiID PopupItemExpire = (RmiID)35130;
		public const RmiID PopupShow = (RmiID)35131;

		public const RmiID AccountLink = (RmiID)35132;
		public const RmiID AccountLinkNotice = (RmiID)35133;

		public const RmiID BlockUser = (RmiID)35134;
		public const RmiID UnBlockUser = (RmiID)35135;

		public const RmiID DeleteActivateItem = (RmiID)35136;
		public const RmiID ExtendActivateItem = (RmiID)35137;

		public const RmiID ActivatePeriodItem = (RmiID)35138;

		/// <summary>
		/// BuyItem 35139 is in RmiIDList, but CreateItemTID 35140 and CreateItemTIDFail 35141 are
		/// not. BuyCashItem 35142 and BuyCoin 35145 are listed, while CancelCashItem 35143 and
		/// BuyCoinFail 35144 are not.
		/// </summary>
		public const RmiID BuyItem = (RmiID)35139;
		public const RmiID CreateItemTID = (RmiID)35140;
		public const RmiID CreateItemTIDFail = (RmiID)35141;

		public const RmiID BuyCashItem = (RmiID)35142;
		public const RmiID CancelCashItem = (RmiID)35143;
		public const RmiID BuyCoinFail = (RmiID)35144;

		public const RmiID BuyCoin = (RmiID)35145;

		public const RmiID ChangePeriodItem = (RmiID)35146;

		/// <summary>
		/// Of the four mail ids 35147 to 35150, only RecvMail and RecvAllMail are in RmiIDList;
		/// AddMail and RemoveMail are not.
		/// </summary>
		public const RmiID AddMail = (RmiID)35147;
		public const RmiID RemoveMail = (RmiID)35148;
		public const RmiID RecvMail = (RmiID)35149;
		public const RmiID RecvAllMail = (RmiID)35150;

		public const RmiID AttendEvent = (RmiID)35151;
		public const RmiID RecvAttendReward = (RmiID)35152;

		/// <summary>
		/// None of the mission ids 35153 to 35155 or the rank ids 35156 and 35157 appear in
		/// RmiIDList.
		/// </summary>
		public const RmiID AddMission = (RmiID)35153;
		public const RmiID UpdateMission = (RmiID)35154;
		public const RmiID RemoveMission = (RmiID)35155;

		public const RmiID AddUserRank = (RmiID)35156;
		public const RmiID InquiryUserRank = (RmiID)35157;

		/// <summary>
		/// The five advertisement ids 35158 to 35162 close the range, and none of them is listed in
		/// RmiIDList.
		/// </summary>
		public const RmiID AddAD = (RmiID)35158;
		public const RmiID UpdateAD = (RmiID)35159;

		public const RmiID WatchAD = (RmiID)35160;
		public const RmiID WatchShopAD = (RmiID)35161;
		/// <summary>
		/// WatchResultAD is the highest id, so the count is 35162 - 35001 + 1 = 162 constants. A
		/// new id appended after it would take 35163.
		/// </summary>
		public const RmiID WatchResultAD = (RmiID)35162;

		// methods available on the stub side
		public static RmiID[] RmiIDList = new RmiID[]
		{
			ChangeNickName,
			ChangeRoomOption,
			ChangeRoomMaster,
			ChangeRoomPosition,
			ChangeRoomSlot,
			KickRoomPlayer,
			InviteRoom,
			AcceptInviteRoom,
			StartFail,
			ReadyFail,
			UnReadyFail,
			TeamKillStatus,
			TeamRoundStatus,
			PlayerStatus,
			Observer,
			RemoveBattlePlayer,
			FinishBattle,
			UserDetail,
			ServerChat,
			RoomChat,
			BattleChat,
			CreateWhisper,
			Whisper,
			NoticeKill,
			BlockUser,
			UnBlockUser,
			DeleteActivateItem,
			ExtendActivateItem,
			ActivatePeriodItem,
			BuyItem,
			BuyCashItem,
			BuyCoin,
			ChangePeriodItem,
			RecvMail,
			RecvAllMail,
			RecvAttendReward

		};
	}

}

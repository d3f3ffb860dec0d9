/*
 * Value types with public fields and no methods, plus the integer enums that fill their typed
 * fields, covering server listings, login, shop, rooms, battles, missions, mail and player
 * records. Several pairs share a full/partial shape: a full struct and a smaller one that repeats
 * only its key and changing fields, as in S_GAME_SERVER_INFO with S_GAME_SERVER_UPDATE_INFO,
 * S_MISSION_INFO with S_MISSION_UPDATE_INFO, and S_MAIL_INFO with S_MAIL_BASE_INFO. HostID and
 * FastArray come from Nettention.Proud. Because every enum numbers its members implicitly from a
 * fixed start, the member order is part of each value.
 */
using Nettention.Proud;

namespace ShareType
{
	/// <summary>
	/// A default instance has a null strIP and port 0; sPort is a ushort, so it holds 0 to 65535.
	/// </summary>
	public struct S_NETWORK_ADDRESS
	{
		public string	strIP;
		public ushort	sPort;
	}

	/// <summary>
	/// nAttribute holds E_SERVER_ATTRIBUTE bits as a plain int, so test a bit with (nAttribute
	/// &amp; (int)E_SERVER_ATTRIBUTE.E_BEGINNER) != 0 rather than with equality.
	/// </summary>
	public struct S_GAME_SERVER_BASE
	{
		public string		strID;
		public int			nIndex;
		public int			nAttribute;
	}

	public struct S_GAME_SERVER_INFO
	{
		public S_GAME_SERVER_BASE stBase;
		public int nCurSessionCount;
		public int nMaxSessionCount;
	}

	/// <summary>
	/// Names the server only by strID and carries the two session counts, while S_GAME_SERVER_INFO
	/// embeds the whole S_GAME_SERVER_BASE.
	/// </summary>
	public struct S_GAME_SERVER_UPDATE_INFO
	{
		public string strID;
		public int nCurSessionCount;
		public int nMaxSessionCount;
	}

	/// <summary>
	/// Members are bit values (E_BEGINNER is 1 &lt;&lt; 0 = 1), so the next one should be 1
	/// &lt;&lt; 1 = 2. The enum has no [Flags] attribute, so ToString on combined bits prints a
	/// number.
	/// </summary>
	public enum E_SERVER_ATTRIBUTE : int
	{
		E_NONE = 0,
		E_BEGINNER = 1 << 0
	}

	/// <summary>
	/// E_NONE is 0 and the rest count up by one, from E_INVALID_HOST_ID = 1 to E_EXCEPTION = 9, so
	/// inserting a member mid-list renumbers every later one.
	/// </summary>
	public enum E_SESSION_FORCE_CLOSE_TYPE : int
	{
		E_NONE = 0,
		E_INVALID_HOST_ID,
		E_INVALID_TAG,
		E_INVALID_SERVER_TYPE,
		E_ALREADY_LOGIN,
		E_CHAT_INVALID_MESSAGE,
		E_CHAT_INVALID_STATE,
		E_BATTLE_DETAIL_PLAYER,
		E_SHUT_DOWN,
		E_EXCEPTION
	}

	/// <summary>
	/// Values run from E_NONE = 0 through E_RESULT = 7 in this order; inserting a member shifts
	/// every later value.
	/// </summary>
	public enum E_ROOM_PLAYER_STATE : int
	{
		E_NONE = 0,
		E_WAIT,		
		E_READY,
		E_LOADING,
		E_LOADING_COMPLETE,
		E_BATTLE,
		E_RECORD,
		E_RESULT
	}

	public enum E_MATCH_TYPE : int
	{
		E_NONE = 0,
		E_SINGLE,
		E_DEATH_MATCH,
		E_ROUND_MATCH,
		E_ZOMBIE_ATTACK
	}

	/// <summary>
	/// E_T_WIN is 0, so a default or unset E_WIN_TYPE reads as a win, not as a draw or loss.
	/// </summary>
	public enum E_WIN_TYPE : int
	{
		E_T_WIN = 0,
		E_T_LOSE,
		E_T_DRAW
	}

	#region Memo
	public struct S_POPUP_INVITE_ROOM
	{
		public string		strServerID;
		public int			nRoomNo;
		public string		strPassword;
		public E_MATCH_TYPE	eMatchType;
		public int			nMapIndex;
		public string		strNickName;
	}

	/// <summary>
	/// ePlatformType and eMarketType are typed enums here, while S_ROOM_PLAYER keeps its device
	/// type as a raw byte.
	/// </summary>
	public struct S_LOGIN
	{
		public string strID;
		public E_PLATFORM_TYPE ePlatformType;
		public E_MARKET_TYPE eMarketType;
		public E_DEVICE_TYPE eDeviceType;
		public string		strDevice;
		public string		strOS;
		public string strAuthData;
	}

	public struct S_RETURN_LOGIN
	{
		public string strCacheName;
		public string strCacheKey;
	}

	public struct S_BILL_INFO
	{
		public string strData;
		public string strEncodeData;
	}

	/// <summary>
	/// Costs use two types: fCost is a float and nExtendCost is an int. byDiscountRate is a byte,
	/// so it holds 0 to 255.
	/// </summary>
	public struct S_SHOP_TABLE_INFO
	{
		public int nShopNo;
		public byte byCategory;
		public byte byItemType;
		public int nItemCode;
		public byte byItemPeriod;
		public int nItemCount;
		public byte byCostItemType;
		public float fCost;
		public byte byExtendCostItemType;
		public int nExtendCost;
		public byte byDiscountRate;
		public int nBonusDia;
		public string strBillingCode;
		public byte byMark;
	}

	public struct S_PLAYER_STATUS_INFO
	{
		public int nUserNo;
		public int nKillCount;
		public int nDeathCount;
	}

	/// <summary>
	/// sMaxHP and sMaxSP are ushort, so each holds 0 to 65535. EquipmentList is null in a default
	/// instance.
	/// </summary>
	public struct S_BATTLE_PLAYER
	{
		public HostID nHostID;
		public int nUserNo;
		public byte byClass;
		public byte byTeam;
		public byte bySlot;
		public bool bMaster;
		public string strNickName;
		public E_ROOM_PLAYER_STATE eState;
		public FastArray<S_EQUIPMENT_INFO> EquipmentList;
		public ushort sMaxHP;
		public ushort sMaxSP;
	}

	/// <summary>
	/// Carries only the user number, master flag and state from S_BATTLE_PLAYER; the other fields
	/// are not part of it.
	/// </summary>
	public struct S_BATTLE_PLAYER_UPDATE
	{
		public int nUserNo;
		public bool bMaster;
		public E_ROOM_PLAYER_STATE eState;
	}

	public struct S_BATTLE_PLAYER_EQUIPMENT
	{
		public int nUserNo;
		public FastArray<S_EQUIPMENT_INFO> EquipmentList;
	}

	public struct S_BATTLE_OPTION
	{
		public int nMapIndex;
		public byte byGoalRound;
		public int nGoalLimit;
	}

	/// <summary>
	/// Same fields as S_ROOM_PLAYER_STATE, but the two are separate types, so moving data between
	/// them means copying field by field.
	/// </summary>
	public struct S_BATTLE_PLAYER_STATE
	{
		public int nUserNo;
		public E_ROOM_PLAYER_STATE eState;
	}

	public struct S_MISSION_INFO
	{
		public byte byStep;
		public int nNow;
		public int nGoal;
		public byte byItemType;
		public int nItemCode;
		public byte byItemPeriod;
		public int nItemCount;
		public int nRemainSecond;
	}

	/// <summary>
	/// Carries byStep, nNow and nRemainSecond from S_MISSION_INFO without its goal or reward
	/// fields.
	/// </summary>
	public struct S_MISSION_UPDATE_INFO
	{
		public byte byStep;
		public int nNow;
		public int nRemainSecond;
	}

	public struct S_POPUP_MISSION_COMPLETE
	{
		public byte byStep;
		public bool bMaxStep;
		public byte byItemType;
		public int nItemCode;
		public byte byItemPeriod;
		public int nItemCount;
	}

	public struct S_ATTEND_EVENT_INFO
	{
		public byte byAttendDay;
		public byte byAttendRewardDay;
	}

	public struct S_ATTEND_REWARD_TABLE
	{
		public byte byAttendDay;
		public byte byItemType;
		public int nItemCode;
		public byte byItemPeriod;
		public int nItemCount;
	}

	public struct S_ITEM_INFO
	{
		public int nItemCode;
		public int nCount;
	}

	public struct S_LOCATION_INFO
	{
		public Vector3 vecPos;
		public Vector3 vecRot;
	}

	public struct S_AD_INFO
	{
		public byte byType;
		public bool bActivate;
		public byte byItemType;
		public int nItemCode;
		public byte byItemPeriod;
		public int nItemCount;
	}

	public struct S_USER_RECORD
	{
		public byte byClass;
		public byte byLevel;
		public long llExp;
		public int nRank;
		public int nAddRank;
	}

	/// <summary>
	/// Three blocks of seven counters: overall totals, then death-match, then round-match, each
	/// with win, lose, kill, death and three best-streak values.
	/// </summary>
	public struct S_MULTI_RECORD
	{
		public int nWin;
		public int nLose;
		public int nKill;
		public int nDeath;
		public int nMaxContinueWin;
		public int nMaxContinueKill;
		public int nMaxContinueHeadShot;
		public int nDeathMatchWin;
		public int nDeathMatchLose;
		public int nDeathMatchKill;
		public int nDeathMatchDeath;
		public int nDeathMatchMaxContinueWin;
		public int nDeathMatchMaxContinueKill;
		public int nDeathMatchMaxContinueHeadShot;
		public int nRoundMatchWin;
		public int nRoundMatchLose;
		public int nRoundMatchKill;
		public int nRoundMatchDeath;
		public int nRoundMatchMaxContinueWin;
		public int nRoundMatchMaxContinueKill;
		public int nRoundMatchMaxContinueHeadShot;
	}

	public struct S_USER_DETAIL_INFO
	{
		public int nUserNo;
		public string strNickName;
		public S_USER_RECORD stUserRecord;
		public S_MULTI_RECORD stMultiRecord;
		public FastArray<S_EQUIPMENT_INFO> EquipmentList;
	}

	public struct S_USER_RANK_INFO
	{
		public int nUserNo;
		public byte byClass;
		public byte byLevel;
		public string strNickName;
		public int nWin;
		public int nLose;
		public int nKill;
		public int nDeath;
		public int nRank;
		public int nAddRank;
	}

	public struct S_EQUIPMENT_INFO
	{
		public E_EQUIP_TYPE eSlot;
		public int nItemCode;
	}

	/// <summary>
	/// Param0, Param1 and Param2 are untyped ints with no meaning given here.
	/// </summary>
	public struct S_BATTLE_RESULT
	{
		public int nAddExp;
		public int nAddCoin;
		public bool bRewardHeadShot;
		public int nRewardHeadShot;
		public bool bLevelUp;
		public int Param0;
		public int Param1;
		public int Param2;
	}

	public struct S_CASH_RECORD
	{
		public int nDiaCount;
		public int nCoinCount;
	}

	public struct S_RESPAWN_INFO
	{
		public int nUserNo;
		public bool bDead;
		public bool bInvincible;
		public S_LOCATION_INFO stLocation;
		public E_EQUIP_TYPE eWeapon;
	}

	public struct S_INVINCIBLE_INFO
	{
		public int nUserNo;
		public bool bInvincible;
	}

	public struct S_TEAM_KILL_STATUS_INFO
	{
		public byte byTeam;
		public int nKillCount;
	}

	public struct S_TEAM_ROUND_STATUS_INFO
	{
		public byte byTeam;
		public byte byRound;
	}

	public struct S_PERIOD_ITEM_BASE_INFO
	{
		public int nItemCode;
		public byte byPeriod;
	}

	/// <summary>
	/// Repeats the two fields of S_PERIOD_ITEM_BASE_INFO and adds nCount.
	/// </summary>
	public struct S_PERIOD_ITEM_INFO
	{
		public int nItemCode;
		public byte byPeriod;
		public int nCount;
	}

	public struct S_ACTIVATE_ITEM_INFO
	{
		public int nItemCode;
		public bool bExtend;
		public int nRemainSecond;
		public bool bActivate;
	}

	public struct S_MAIL_BASE_INFO
	{
		public byte byMailGroupType;
		public long llMailNo;
	}

	/// <summary>
	/// Begins with the same byMailGroupType and llMailNo pair as S_MAIL_BASE_INFO.
	/// </summary>
	public struct S_MAIL_INFO
	{
		public byte byMailGroupType;
		public long llMailNo;
		public byte byMailType;
		public byte byItemType;
		public int nItemCode;
		public byte byItemPeriod;
		public int nItemCount;
		public int nRemainSecond;
	}

	public struct S_NOTICE_ITEM
	{
		public string strNickName;
		public string strType;
		public int nGachaItemCode;
		public int nItemCode;
		public byte byPeriod;
		public int nCount;
	}

	public struct S_BLOCK_INFO
	{
		public int nUserNo;
		public string strNickName;
	}

	public struct S_ROOM_INFO
	{
		public int nRoomNo;
		public E_MATCH_TYPE eMatchType;
		public int nMapIndex;
		public byte byType;
		public int nCurPlayerCount;
		public int nMaxPlayerCount;
		public bool bPlaying;
	}

	public struct S_ROOM_PLAYER_TEAM
	{
		public int nUserNo;
		public byte byTeam;
		public byte bySlot;
	}

	public struct S_ROOM_PLAYER_STATE
	{
		public int nUserNo;
		public E_ROOM_PLAYER_STATE eState;
	}

	/// <summary>
	/// byDeviceType is a byte, so an E_DEVICE_TYPE value must be cast to store it.
	/// </summary>
	public struct S_ROOM_PLAYER
	{
		public int nUserNo;
		public byte byClass;
		public byte byTeam;
		public byte bySlot;
		public bool bMaster;
		public string strNickName;
		public byte byDeviceType;
		public E_ROOM_PLAYER_STATE eState;
	}

	public struct S_ROOM_OPTION
	{
		public E_MATCH_TYPE eMatchType;
		public int nMapIndex;
		public bool bIntrusion;
		public bool bTeamBalance;
		public byte byType;
		public string strPassword;
	}

	public enum E_POPUP_TYPE : int
	{
		E_NONE = 0,
		E_KICK_ROOM_BY_MASTER
	}
	#endregion
	
	/// <summary>
	/// A byTeam and bySlot pair with a bLock flag.
	/// </summary>
	public struct S_ROOM_SLOT
	{
		public byte byTeam;
		public byte bySlot;
		public bool bLock;
	}

	/// <summary>
	/// SUCCESS is 1 and failures start at 100 and count up one per line, so FAIL_INVALID_LENGTH is
	/// 116, FAIL_ALREADY_LOGIN is 173 and FAIL_SENDER_BLOCK_LIST is 198. No member is 0, so a
	/// default value has no name.
	/// </summary>
	public enum E_S2C_RESULT_TYPE : int
	{
		SUCCESS = 1,
		FAIL_SERVER_ERROR = 100,
		FAIL_WORLD_SERVER,
		FAIL_GAME_SERVER,
		FAIL_CACHE_SERVER,
		FAIL_GATE_SERVER,
		FAIL_DB_GATE_SERVER,
		FAIL_CONNECT,
		FAIL_EXECUTE,
		FAIL_EXCEPTION,
		FAIL_PARSER_ERROR,
		FAIL_QUEUE_COUNT,
		FAIL_INITIALIZE,
		FAIL_HEADER,
		FAIL_REQUEST,
		FAIL_STATUS_CODE,
		FAIL_INVALID_TYPE,
		FAIL_INVALID_LENGTH,
		FAIL_INVALID_SKILL,
		FAIL_INVALID_SLOT_INDEX,
		FAIL_INVALID_SLOT_COUNT,
		FAIL_INVALID_EQUIP_ITEM,
		FAIL_INVALID_VALUE,
		FAIL_INVALID_OPTION,
		FAIL_INVALID_QUEST,
		FAIL_INVALID_TUTORIAL,
		FAIL_INVALID_BUNDLE_ID,
		FAIL_INVALID_PRODUCT_ID,
		FAIL_INVALID_TID,
		FAIL_INVALID_ORDER_ID,
		FAIL_INVALID_REQUESTER,
		FAIL_INVALID_AUTH_TYPE,
		FAIL_INVALID_COUNT,
		FAIL_INVALID_PERIOD,
		FAIL_INVALID_ID,
		FAIL_INVALID_PLAYER,
		FAIL_INVALID_TEAM,
		FAIL_INVALID_PASSWORD,
		FAIL_INVALID_LEVEL,
		FAIL_INVALID_WORD,
		FAIL_INVALID_STATE,
		FAIL_INVALID_STATE_CACHE,
		FAIL_INVALID_ROOM_STATE,
		FAIL_INVALID_CACHE_NAME,
		FAIL_INVALID_CACHE_KEY,
		FAIL_INVALID_SERVER,
		FAIL_INVALID_RECEIPT,
		FAIL_NOT_EXIST_CACHE,
		FAIL_NOT_EXIST_ROOM,
		FAIL_NOT_EXIST_SHOP_ITEM_TABLE,
		FAIL_NOT_EXIST_ITEM_TABLE,
		FAIL_NOT_EXIST_INVEN_ITEM,
		FAIL_NOT_EXIST_MAIL,
		FAIL_NOT_EXIST_RECV_MAIL,
		FAIL_NOT_EXIST_MAP,
		FAIL_NOT_EXIST_QUEST,
		FAIL_NOT_EXIST_PLAYER,
		FAIL_NOT_EXIST_OBJECT,
		FAIL_EXIST_REQUEST,
		FAIL_EXIST_PLAYER,
		FAIL_MAX_OVER_COUNT,
		FAIL_MAX_ITEM_COUNT,
		FAIL_MAX_DIA_COUNT,
		FAIL_MAX_COIN_COUNT,
		FAIL_MAX_HEART_COUNT,
		FAIL_MAX_PVP_POINT,
		FAIL_MAX_EXTEND,
		FAIL_PLAYER_COUNT,
		FAIL_JOIN_COUNT,
		FAIL_NOT_ENOUGH_COIN,
		FAIL_NOT_ENOUGH_DIA,
		FAIL_SAME_CHANNEL,
		FAIL_SAME_WEAPON,
		FAIL_SAME_WORD,
		FAIL_ALREADY_LOGIN,
		FAIL_ALREADY_LOGOUT,
		FAIL_EMPTY_ID,
		FAIL_AUTHORIZE,
		FAIL_CAN_NOT_BUY_ITEM,
		FAIL_MATCH_TYPE,
		FAIL_CANCEL_PLAYER,
		FAIL_OFFLINE,
		FAIL_ALREADY_CANCEL,		
		FAIL_IMPOSSIBLE_MAP,
		FAIL_ALREADY_EXIST_NICKNAME,
		FAIL_NONE_RECV_REWARD,
		FAIL_ALREADY_COMPLETE_TUTORIAL,
		FAIL_IMPOSSIBLE_ALL_CLEAR_SKILL,
		FAIL_NOT_YET_TIME,
		FAIL_VERIFY_RECEIPT,
		FAIL_TEST_RECEIPT,
		FAIL_FORBID_WORD,
		FAIL_EMPTY_COUPON,
		FAIL_SANCTION_PLAYER,
		FAIL_ENCODE,
		FAIL_PROMOTION_NO,
		FAIL_ROOM_OPTION,
		FAIL_CAN_NOT_SELL_ITEM,
		FAIL_NOT_ACHIEVE_CONDITION,
		FAIL_SENDER_BLOCK_LIST,
		/// <summary>
		/// The names from here on are aliases that reuse existing values. A switch cannot have case
		/// labels for both an alias and its target, and ToString on a shared value may return
		/// either name.
		/// </summary>
		E_LOGIN_ALREADY = FAIL_ALREADY_LOGIN,
		E_S2C_RESULT_DUPLICATE_LOGIN = FAIL_ALREADY_LOGIN,
		E_CREATE_NICKNAME_LENGTH = FAIL_INVALID_LENGTH,
		E_CREATE_NICKNAME_NOTPERMIT = FAIL_INVALID_WORD,
		E_CREATE_NICKNAME_REFUSED = FAIL_FORBID_WORD,
		E_CREATE_NICKNAME_ALREADY = FAIL_ALREADY_EXIST_NICKNAME,
		E_S2C_RESULT_NICKNAME_CHAR_LENGTH_OVER = FAIL_INVALID_LENGTH,
		E_S2C_RESULT_NOT_PERMIT_NICKNAME_SPACE = FAIL_INVALID_WORD,
		E_S2C_RESULT_NICKNAME_HAS_ADULT_LIMIT_WORD = FAIL_FORBID_WORD,
		/// <summary>
		/// A new implicit member after this alias would take FAIL_ALREADY_EXIST_NICKNAME + 1 = 184,
		/// which is FAIL_NONE_RECV_REWARD's value, so new failure codes belong after
		/// FAIL_SENDER_BLOCK_LIST and before the aliases.
		/// </summary>
		E_S2C_RESULT_NICKNAME_ALREADY_USING = FAIL_ALREADY_EXIST_NICKNAME,
	}

	/// <summary>
	/// Values are 1, 2 and 3, with E_MAX fixed at 99. No member is 0, so a default E_MARKET_TYPE
	/// has no name.
	/// </summary>
	public enum E_MARKET_TYPE : int
	{
		E_APP_STORE = 1,
		E_GOOGLE_PLAY,
		E_FACE_BOOK_GAME_ROOM,
		E_MAX = 99
	}

	/// <summary>
	/// E_GUEST is 0, so a default value reads as guest rather than E_NONE (-1).
	/// E_PLATFORMTYPE_GUEST is a second name for 0.
	/// </summary>
	public enum E_PLATFORM_TYPE : int
	{
		E_GUEST = 0,
		E_GOOGLE,
		E_FACE_BOOK,
		E_GAME_CENTER,
		E_PLATFORMTYPE_GUEST = E_GUEST,
		E_NONE			= -1
	}
}

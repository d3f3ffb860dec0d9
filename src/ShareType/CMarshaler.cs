/*
 * Converts the game's own enums, structs and lists to values in a Nettention.Proud Message and
 * back, with one Write and one Read overload per type. A struct's Write puts its fields out one
 * after another and hands enum, Vector3, nested struct and list fields to their own overloads, so
 * one call can write a whole tree of values. Its Read takes the same fields back in the same order
 * and returns false if any of those reads failed. Read relies only on that order, so any field
 * added, removed or moved in a Write must change in its Read the same way.
 */
using System;
using Nettention.Proud;

namespace ShareType
{
	using Message = Nettention.Proud.Message;

	/// <summary>
	/// Marshals the game's own types (the structs and enums of GlobalType.cs, their FastArray
	/// forms, and Vector3) for the proxies and stubs. Struct fields go in declaration order, enums
	/// as int, a FastArray as its count (int) followed by its items.
	/// </summary>
	public static class CMarshaler
	{
		/// <summary>
		/// Shape of the per-item reader that ReadList calls. It fits both the library's
		/// Marshaler.Read for byte, int and string and every struct Read in this class, so one
		/// ReadList serves all list types.
		/// </summary>
		delegate bool ReadOne<T>(Message m, out T v);

		/// <summary>
		/// Writes an int count, then each item through write, in array order. For example, two
		/// S_ITEM_INFO items give 2, then nItemCode and nCount of the first, then those of the
		/// second: five values in all.
		/// </summary>
		static void WriteList<T>(Message m, FastArray<T> a, Action<Message, T> write)
		{
			// A null array goes out as count 0 with no items, so the reading side gets an empty
			// array, not null.
			m.Write(null == a ? 0 : a.Count);
			if (null != a)
			{
				// write is the single-item overload that the list overload picked for T. Its
				// matching Read is the one ReadList will later use for the same items.
				foreach (T v in a)
					write(m, v);
			}
		}

		/// <summary>
		/// Reads the int count, then that many items, appending them in order. Afterwards a is
		/// never null, even on failure.
		/// </summary>
		static bool ReadList<T>(Message m, out FastArray<T> a, ReadOne<T> read)
		{
			a = new FastArray<T>();
			int n;
			// A count that cannot be read fails before any item is read, leaving a empty.
			if (false == m.Read(out n))
				return false;
			// A count of zero or below skips the loop and returns an empty array with true.
			for (int i = 0; i < n; ++i)
			{
				T v;
				// The first item that fails stops the loop. a keeps the items read so far, and the
				// rest of the list is left unread in the message.
				if (false == read(m, out v))
					return false;
				a.Add(v);
			}
			return true;
		}

		/// <summary>
		/// Enums travel as a plain int. This turns that int back into T for every enum Read
		/// overload below.
		/// </summary>
		static bool ReadEnum<T>(Message m, out T v) where T : struct, Enum
		{
			int n;
			bool ok = m.Read(out n);
			// v is set from n even when the read failed, because an out parameter must be
			// assigned; ok alone reports the failure. Enum.ToObject does not check the value, so
			// an int that names no member of T comes through unchanged.
			v = (T)Enum.ToObject(typeof(T), n);
			return ok;
		}

		/// <summary>
		/// Three values in x, y, z order, taken back in the same order by Read below.
		/// </summary>
		public static void Write(Message m, Vector3 v)
		{
			m.Write(v.x); m.Write(v.y); m.Write(v.z);
		}
		public static bool Read(Message m, out Vector3 v)
		{
			v = new Vector3();
			// The single & evaluates all three reads even after one has failed, so every field
			// gets assigned and the result is false if any read failed. Every struct Read in this
			// class joins its reads the same way.
			return m.Read(out v.x) & m.Read(out v.y) & m.Read(out v.z);
		}

		/// <summary>
		/// Each enum pair casts the value to int on the way out and goes through ReadEnum on the
		/// way in. The struct overloads below call these pairs for enum fields such as eMatchType,
		/// eState and eSlot.
		/// </summary>
		public static void Write(Message m, E_EQUIP_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_EQUIP_TYPE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_MATCH_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_MATCH_TYPE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_PLATFORM_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_PLATFORM_TYPE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_MARKET_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_MARKET_TYPE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_DEVICE_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_DEVICE_TYPE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_ROOM_PLAYER_STATE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_ROOM_PLAYER_STATE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_SESSION_FORCE_CLOSE_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_SESSION_FORCE_CLOSE_TYPE v) { return ReadEnum(m, out v); }
		public static void Write(Message m, E_POPUP_TYPE v) { m.Write((int)v); }
		public static bool Read(Message m, out E_POPUP_TYPE v) { return ReadEnum(m, out v); }

		/// <summary>
		/// From here on each struct has a Write and a Read pair. Read names the same fields as
		/// Write in the same order, because values are taken back by position alone.
		/// </summary>
		public static void Write(Message m, S_NETWORK_ADDRESS v)
		{
			m.Write(v.strIP); m.Write(v.sPort);
		}
		public static bool Read(Message m, out S_NETWORK_ADDRESS v)
		{
			// v starts as a fresh default struct, and its fields are then filled in place through
			// the out arguments.
			v = new S_NETWORK_ADDRESS();
			return m.Read(out v.strIP) & m.Read(out v.sPort);
		}
		public static void Write(Message m, S_GAME_SERVER_BASE v)
		{
			m.Write(v.strID); m.Write(v.nIndex); m.Write(v.nAttribute);
		}
		public static bool Read(Message m, out S_GAME_SERVER_BASE v)
		{
			v = new S_GAME_SERVER_BASE();
			return m.Read(out v.strID) & m.Read(out v.nIndex) & m.Read(out v.nAttribute);
		}
		public static void Write(Message m, S_GAME_SERVER_INFO v)
		{
			// The nested base goes first through its own overload. The message therefore holds
			// strID, nIndex and nAttribute, then nCurSessionCount and nMaxSessionCount: five
			// values per server.
			Write(m, v.stBase); m.Write(v.nCurSessionCount); m.Write(v.nMaxSessionCount);
		}
		public static bool Read(Message m, out S_GAME_SERVER_INFO v)
		{
			v = new S_GAME_SERVER_INFO();
			// Mirrors the Write above: the base overload fills v.stBase in place, then the two
			// counts follow.
			return Read(m, out v.stBase) & m.Read(out v.nCurSessionCount) & m.Read(out v.nMaxSessionCount);
		}
		public static void Write(Message m, S_GAME_SERVER_UPDATE_INFO v)
		{
			// The update form carries strID and the two counts, but not the rest of the base.
			// ServerListManager.Update finds the listed server by that strID.
			m.Write(v.strID); m.Write(v.nCurSessionCount); m.Write(v.nMaxSessionCount);
		}
		public static bool Read(Message m, out S_GAME_SERVER_UPDATE_INFO v)
		{
			v = new S_GAME_SERVER_UPDATE_INFO();
			return m.Read(out v.strID) & m.Read(out v.nCurSessionCount) & m.Read(out v.nMaxSessionCount);
		}
		public static void Write(Message m, S_POPUP_INVITE_ROOM v)
		{
			// eMatchType comes fourth, between strPassword and nMapIndex, and goes out as an int
			// through its enum overload.
			m.Write(v.strServerID); m.Write(v.nRoomNo); m.Write(v.strPassword); Write(m, v.eMatchType);
			m.Write(v.nMapIndex); m.Write(v.strNickName);
		}
		public static bool Read(Message m, out S_POPUP_INVITE_ROOM v)
		{
			v = new S_POPUP_INVITE_ROOM();
			return m.Read(out v.strServerID) & m.Read(out v.nRoomNo) & m.Read(out v.strPassword) & Read(m, out v.eMatchType)
				& m.Read(out v.nMapIndex) & m.Read(out v.strNickName);
		}
		public static void Write(Message m, S_LOGIN v)
		{
			// strID first, then the three enum fields as ints, then the three strings in the order
			// shown. Read below follows the same seven.
			m.Write(v.strID); Write(m, v.ePlatformType); Write(m, v.eMarketType); Write(m, v.eDeviceType);
			m.Write(v.strDevice); m.Write(v.strOS); m.Write(v.strAuthData);
		}
		public static bool Read(Message m, out S_LOGIN v)
		{
			v = new S_LOGIN();
			return m.Read(out v.strID) & Read(m, out v.ePlatformType) & Read(m, out v.eMarketType) & Read(m, out v.eDeviceType)
				& m.Read(out v.strDevice) & m.Read(out v.strOS) & m.Read(out v.strAuthData);
		}
		public static void Write(Message m, S_RETURN_LOGIN v)
		{
			m.Write(v.strCacheName); m.Write(v.strCacheKey);
		}
		public static bool Read(Message m, out S_RETURN_LOGIN v)
		{
			v = new S_RETURN_LOGIN();
			return m.Read(out v.strCacheName) & m.Read(out v.strCacheKey);
		}
		public static void Write(Message m, S_BILL_INFO v)
		{
			m.Write(v.strData); m.Write(v.strEncodeData);
		}
		public static bool Read(Message m, out S_BILL_INFO v)
		{
			v = new S_BILL_INFO();
			return m.Read(out v.strData) & m.Read(out v.strEncodeData);
		}
		public static void Write(Message m, S_SHOP_TABLE_INFO v)
		{
			// Fourteen fields, each through the primitive overload for its own type. Read below
			// takes back the same fourteen in the same order, spread over four lines.
			m.Write(v.nShopNo); m.Write(v.byCategory); m.Write(v.byItemType); m.Write(v.nItemCode);
			m.Write(v.byItemPeriod); m.Write(v.nItemCount); m.Write(v.byCostItemType); m.Write(v.fCost);
			m.Write(v.byExtendCostItemType); m.Write(v.nExtendCost); m.Write(v.byDiscountRate); m.Write(v.nBonusDia);
			m.Write(v.strBillingCode); m.Write(v.byMark);
		}
		public static bool Read(Message m, out S_SHOP_TABLE_INFO v)
		{
			v = new S_SHOP_TABLE_INFO();
			return m.Read(out v.nShopNo) & m.Read(out v.byCategory) & m.Read(out v.byItemType) & m.Read(out v.nItemCode)
				& m.Read(out v.byItemPeriod) & m.Read(out v.nItemCount) & m.Read(out v.byCostItemType) & m.Read(out v.fCost)
				& m.Read(out v.byExtendCostItemType) & m.Read(out v.nExtendCost) & m.Read(out v.byDiscountRate)
				& m.Read(out v.nBonusDia) & m.Read(out v.strBillingCode) & m.Read(out v.byMark);
		}
		public static void Write(Message m, S_PLAYER_STATUS_INFO v)
		{
			m.Write(v.nUserNo); m.Write(v.nKillCount); m.Write(v.nDeathCount);
		}
		public static bool Read(Message m, out S_PLAYER_STATUS_INFO v)
		{
			v = new S_PLAYER_STATUS_INFO();
			return m.Read(out v.nUserNo) & m.Read(out v.nKillCount) & m.Read(out v.nDeathCount);
		}
		public static void Write(Message m, S_BATTLE_PLAYER v)
		{
			// Eleven fields with a list in the middle. After eState come EquipmentList through its
			// own overload, then sMaxHP and sMaxSP, so those last two are reached only after the
			// whole list has been read.
			m.Write(v.nHostID); m.Write(v.nUserNo); m.Write(v.byClass); m.Write(v.byTeam); m.Write(v.bySlot);
			m.Write(v.bMaster); m.Write(v.strNickName); Write(m, v.eState); Write(m, v.EquipmentList); m.Write(v.sMaxHP);
			m.Write(v.sMaxSP);
		}
		public static bool Read(Message m, out S_BATTLE_PLAYER v)
		{
			v = new S_BATTLE_PLAYER();
			// If reading EquipmentList fails, sMaxHP and sMaxSP are still read from whatever
			// follows it, and the result is false.
			return m.Read(out v.nHostID) & m.Read(out v.nUserNo) & m.Read(out v.byClass) & m.Read(out v.byTeam)
				& m.Read(out v.bySlot) & m.Read(out v.bMaster) & m.Read(out v.strNickName) & Read(m, out v.eState)
				& Read(m, out v.EquipmentList) & m.Read(out v.sMaxHP) & m.Read(out v.sMaxSP);
		}
		public static void Write(Message m, S_BATTLE_PLAYER_UPDATE v)
		{
			// A shorter record keyed by nUserNo that carries only the master flag and the state.
			m.Write(v.nUserNo); m.Write(v.bMaster); Write(m, v.eState);
		}
		public static bool Read(Message m, out S_BATTLE_PLAYER_UPDATE v)
		{
			v = new S_BATTLE_PLAYER_UPDATE();
			return m.Read(out v.nUserNo) & m.Read(out v.bMaster) & Read(m, out v.eState);
		}
		public static void Write(Message m, S_BATTLE_PLAYER_EQUIPMENT v)
		{
			m.Write(v.nUserNo); Write(m, v.EquipmentList);
		}
		public static bool Read(Message m, out S_BATTLE_PLAYER_EQUIPMENT v)
		{
			v = new S_BATTLE_PLAYER_EQUIPMENT();
			return m.Read(out v.nUserNo) & Read(m, out v.EquipmentList);
		}
		public static void Write(Message m, S_BATTLE_OPTION v)
		{
			m.Write(v.nMapIndex); m.Write(v.byGoalRound); m.Write(v.nGoalLimit);
		}
		public static bool Read(Message m, out S_BATTLE_OPTION v)
		{
			v = new S_BATTLE_OPTION();
			return m.Read(out v.nMapIndex) & m.Read(out v.byGoalRound) & m.Read(out v.nGoalLimit);
		}
		public static void Write(Message m, S_BATTLE_PLAYER_STATE v)
		{
			m.Write(v.nUserNo); Write(m, v.eState);
		}
		public static bool Read(Message m, out S_BATTLE_PLAYER_STATE v)
		{
			v = new S_BATTLE_PLAYER_STATE();
			return m.Read(out v.nUserNo) & Read(m, out v.eState);
		}
		public static void Write(Message m, S_MISSION_INFO v)
		{
			// Eight fields. S_MISSION_UPDATE_INFO below repeats byStep, nNow and nRemainSecond in
			// the same relative order.
			m.Write(v.byStep); m.Write(v.nNow); m.Write(v.nGoal); m.Write(v.byItemType); m.Write(v.nItemCode);
			m.Write(v.byItemPeriod); m.Write(v.nItemCount); m.Write(v.nRemainSecond);
		}
		public static bool Read(Message m, out S_MISSION_INFO v)
		{
			v = new S_MISSION_INFO();
			return m.Read(out v.byStep) & m.Read(out v.nNow) & m.Read(out v.nGoal) & m.Read(out v.byItemType)
				& m.Read(out v.nItemCode) & m.Read(out v.byItemPeriod) & m.Read(out v.nItemCount)
				& m.Read(out v.nRemainSecond);
		}
		public static void Write(Message m, S_MISSION_UPDATE_INFO v)
		{
			// Only three of the eight S_MISSION_INFO fields go out here.
			m.Write(v.byStep); m.Write(v.nNow); m.Write(v.nRemainSecond);
		}
		public static bool Read(Message m, out S_MISSION_UPDATE_INFO v)
		{
			v = new S_MISSION_UPDATE_INFO();
			return m.Read(out v.byStep) & m.Read(out v.nNow) & m.Read(out v.nRemainSecond);
		}
		public static void Write(Message m, S_POPUP_MISSION_COMPLETE v)
		{
			m.Write(v.byStep); m.Write(v.bMaxStep); m.Write(v.byItemType); m.Write(v.nItemCode); m.Write(v.byItemPeriod);
			m.Write(v.nItemCount);
		}
		public static bool Read(Message m, out S_POPUP_MISSION_COMPLETE v)
		{
			v = new S_POPUP_MISSION_COMPLETE();
			return m.Read(out v.byStep) & m.Read(out v.bMaxStep) & m.Read(out v.byItemType) & m.Read(out v.nItemCode)
				& m.Read(out v.byItemPeriod) & m.Read(out v.nItemCount);
		}
		public static void Write(Message m, S_ATTEND_EVENT_INFO v)
		{
			m.Write(v.byAttendDay); m.Write(v.byAttendRewardDay);
		}
		public static bool Read(Message m, out S_ATTEND_EVENT_INFO v)
		{
			v = new S_ATTEND_EVENT_INFO();
			return m.Read(out v.byAttendDay) & m.Read(out v.byAttendRewardDay);
		}
		public static void Write(Message m, S_ATTEND_REWARD_TABLE v)
		{
			m.Write(v.byAttendDay); m.Write(v.byItemType); m.Write(v.nItemCode); m.Write(v.byItemPeriod);
			m.Write(v.nItemCount);
		}
		public static bool Read(Message m, out S_ATTEND_REWARD_TABLE v)
		{
			v = new S_ATTEND_REWARD_TABLE();
			return m.Read(out v.byAttendDay) & m.Read(out v.byItemType) & m.Read(out v.nItemCode) & m.Read(out v.byItemPeriod)
				& m.Read(out v.nItemCount);
		}
		public static void Write(Message m, S_ITEM_INFO v)
		{
			m.Write(v.nItemCode); m.Write(v.nCount);
		}
		public static bool Read(Message m, out S_ITEM_INFO v)
		{
			v = new S_ITEM_INFO();
			return m.Read(out v.nItemCode) & m.Read(out v.nCount);
		}
		public static void Write(Message m, S_LOCATION_INFO v)
		{
			// Two Vector3 values in a row: position x, y and z, then rotation x, y and z, six
			// values in all.
			Write(m, v.vecPos); Write(m, v.vecRot);
		}
		public static bool Read(Message m, out S_LOCATION_INFO v)
		{
			v = new S_LOCATION_INFO();
			return Read(m, out v.vecPos) & Read(m, out v.vecRot);
		}
		public static void Write(Message m, S_AD_INFO v)
		{
			m.Write(v.byType); m.Write(v.bActivate); m.Write(v.byItemType); m.Write(v.nItemCode); m.Write(v.byItemPeriod);
			m.Write(v.nItemCount);
		}
		public static bool Read(Message m, out S_AD_INFO v)
		{
			v = new S_AD_INFO();
			return m.Read(out v.byType) & m.Read(out v.bActivate) & m.Read(out v.byItemType) & m.Read(out v.nItemCode)
				& m.Read(out v.byItemPeriod) & m.Read(out v.nItemCount);
		}
		public static void Write(Message m, S_USER_RECORD v)
		{
			m.Write(v.byClass); m.Write(v.byLevel); m.Write(v.llExp); m.Write(v.nRank); m.Write(v.nAddRank);
		}
		public static bool Read(Message m, out S_USER_RECORD v)
		{
			v = new S_USER_RECORD();
			return m.Read(out v.byClass) & m.Read(out v.byLevel) & m.Read(out v.llExp) & m.Read(out v.nRank)
				& m.Read(out v.nAddRank);
		}
		public static void Write(Message m, S_MULTI_RECORD v)
		{
			// Twenty-one counters in three groups of seven: overall, death match and round match.
			// Each group holds win, lose, kill and death, then three max-continue values.
			m.Write(v.nWin); m.Write(v.nLose); m.Write(v.nKill); m.Write(v.nDeath); m.Write(v.nMaxContinueWin);
			m.Write(v.nMaxContinueKill); m.Write(v.nMaxContinueHeadShot); m.Write(v.nDeathMatchWin);
			m.Write(v.nDeathMatchLose); m.Write(v.nDeathMatchKill); m.Write(v.nDeathMatchDeath);
			m.Write(v.nDeathMatchMaxContinueWin); m.Write(v.nDeathMatchMaxContinueKill);
			m.Write(v.nDeathMatchMaxContinueHeadShot); m.Write(v.nRoundMatchWin); m.Write(v.nRoundMatchLose);
			m.Write(v.nRoundMatchKill); m.Write(v.nRoundMatchDeath); m.Write(v.nRoundMatchMaxContinueWin);
			m.Write(v.nRoundMatchMaxContinueKill); m.Write(v.nRoundMatchMaxContinueHeadShot);
		}
		public static bool Read(Message m, out S_MULTI_RECORD v)
		{
			v = new S_MULTI_RECORD();
			// The same twenty-one in the same order. A mismatch anywhere here would shift every
			// counter after it.
			return m.Read(out v.nWin) & m.Read(out v.nLose) & m.Read(out v.nKill) & m.Read(out v.nDeath)
				& m.Read(out v.nMaxContinueWin) & m.Read(out v.nMaxContinueKill) & m.Read(out v.nMaxContinueHeadShot)
				& m.Read(out v.nDeathMatchWin) & m.Read(out v.nDeathMatchLose) & m.Read(out v.nDeathMatchKill)
				& m.Read(out v.nDeathMatchDeath) & m.Read(out v.nDeathMatchMaxContinueWin)
				& m.Read(out v.nDeathMatchMaxContinueKill) & m.Read(out v.nDeathMatchMaxContinueHeadShot)
				& m.Read(out v.nRoundMatchWin) & m.Read(out v.nRoundMatchLose) & m.Read(out v.nRoundMatchKill)
				& m.Read(out v.nRoundMatchDeath) & m.Read(out v.nRoundMatchMaxContinueWin)
				& m.Read(out v.nRoundMatchMaxContinueKill) & m.Read(out v.nRoundMatchMaxContinueHeadShot);
		}
		public static void Write(Message m, S_USER_DETAIL_INFO v)
		{
			// Two nested records and a list follow the id and nickname: the five S_USER_RECORD
			// values, the twenty-one S_MULTI_RECORD counters, then EquipmentList through its own
			// overload.
			m.Write(v.nUserNo); m.Write(v.strNickName); Write(m, v.stUserRecord); Write(m, v.stMultiRecord);
			Write(m, v.EquipmentList);
		}
		public static bool Read(Message m, out S_USER_DETAIL_INFO v)
		{
			v = new S_USER_DETAIL_INFO();
			return m.Read(out v.nUserNo) & m.Read(out v.strNickName) & Read(m, out v.stUserRecord) & Read(m, out v.stMultiRecord)
				& Read(m, out v.EquipmentList);
		}
		public static void Write(Message m, S_USER_RANK_INFO v)
		{
			m.Write(v.nUserNo); m.Write(v.byClass); m.Write(v.byLevel); m.Write(v.strNickName); m.Write(v.nWin);
			m.Write(v.nLose); m.Write(v.nKill); m.Write(v.nDeath); m.Write(v.nRank); m.Write(v.nAddRank);
		}
		public static bool Read(Message m, out S_USER_RANK_INFO v)
		{
			v = new S_USER_RANK_INFO();
			return m.Read(out v.nUserNo) & m.Read(out v.byClass) & m.Read(out v.byLevel) & m.Read(out v.strNickName)
				& m.Read(out v.nWin) & m.Read(out v.nLose) & m.Read(out v.nKill) & m.Read(out v.nDeath) & m.Read(out v.nRank)
				& m.Read(out v.nAddRank);
		}
		public static void Write(Message m, S_EQUIPMENT_INFO v)
		{
			// eSlot goes out as an int through its enum overload, before the item code.
			Write(m, v.eSlot); m.Write(v.nItemCode);
		}
		public static bool Read(Message m, out S_EQUIPMENT_INFO v)
		{
			v = new S_EQUIPMENT_INFO();
			return Read(m, out v.eSlot) & m.Read(out v.nItemCode);
		}
		public static void Write(Message m, S_BATTLE_RESULT v)
		{
			m.Write(v.nAddExp); m.Write(v.nAddCoin); m.Write(v.bRewardHeadShot); m.Write(v.nRewardHeadShot);
			// Eight fields. Param0, Param1 and Param2 follow bLevelUp and are written and read by
			// position like the rest.
			m.Write(v.bLevelUp); m.Write(v.Param0); m.Write(v.Param1); m.Write(v.Param2);
		}
		public static bool Read(Message m, out S_BATTLE_RESULT v)
		{
			v = new S_BATTLE_RESULT();
			return m.Read(out v.nAddExp) & m.Read(out v.nAddCoin) & m.Read(out v.bRewardHeadShot) & m.Read(out v.nRewardHeadShot)
				& m.Read(out v.bLevelUp) & m.Read(out v.Param0) & m.Read(out v.Param1) & m.Read(out v.Param2);
		}
		public static void Write(Message m, S_CASH_RECORD v)
		{
			m.Write(v.nDiaCount); m.Write(v.nCoinCount);
		}
		public static bool Read(Message m, out S_CASH_RECORD v)
		{
			v = new S_CASH_RECORD();
			return m.Read(out v.nDiaCount) & m.Read(out v.nCoinCount);
		}
		public static void Write(Message m, S_RESPAWN_INFO v)
		{
			// Two flags, then the six S_LOCATION_INFO values, then eWeapon through its own
			// overload.
			m.Write(v.nUserNo); m.Write(v.bDead); m.Write(v.bInvincible); Write(m, v.stLocation); Write(m, v.eWeapon);
		}
		public static bool Read(Message m, out S_RESPAWN_INFO v)
		{
			v = new S_RESPAWN_INFO();
			return m.Read(out v.nUserNo) & m.Read(out v.bDead) & m.Read(out v.bInvincible) & Read(m, out v.stLocation)
				& Read(m, out v.eWeapon);
		}
		public static void Write(Message m, S_INVINCIBLE_INFO v)
		{
			m.Write(v.nUserNo); m.Write(v.bInvincible);
		}
		public static bool Read(Message m, out S_INVINCIBLE_INFO v)
		{
			v = new S_INVINCIBLE_INFO();
			return m.Read(out v.nUserNo) & m.Read(out v.bInvincible);
		}
		public static void Write(Message m, S_TEAM_KILL_STATUS_INFO v)
		{
			m.Write(v.byTeam); m.Write(v.nKillCount);
		}
		public static bool Read(Message m, out S_TEAM_KILL_STATUS_INFO v)
		{
			v = new S_TEAM_KILL_STATUS_INFO();
			return m.Read(out v.byTeam) & m.Read(out v.nKillCount);
		}
		public static void Write(Message m, S_TEAM_ROUND_STATUS_INFO v)
		{
			m.Write(v.byTeam); m.Write(v.byRound);
		}
		public static bool Read(Message m, out S_TEAM_ROUND_STATUS_INFO v)
		{
			v = new S_TEAM_ROUND_STATUS_INFO();
			return m.Read(out v.byTeam) & m.Read(out v.byRound);
		}
		public static void Write(Message m, S_PERIOD_ITEM_BASE_INFO v)
		{
			m.Write(v.nItemCode); m.Write(v.byPeriod);
		}
		public static bool Read(Message m, out S_PERIOD_ITEM_BASE_INFO v)
		{
			v = new S_PERIOD_ITEM_BASE_INFO();
			return m.Read(out v.nItemCode) & m.Read(out v.byPeriod);
		}
		public static void Write(Message m, S_PERIOD_ITEM_INFO v)
		{
			// Has the same first two fields as S_PERIOD_ITEM_BASE_INFO, in the same order,
			// followed by nCount.
			m.Write(v.nItemCode); m.Write(v.byPeriod); m.Write(v.nCount);
		}
		public static bool Read(Message m, out S_PERIOD_ITEM_INFO v)
		{
			v = new S_PERIOD_ITEM_INFO();
			return m.Read(out v.nItemCode) & m.Read(out v.byPeriod) & m.Read(out v.nCount);
		}
		public static void Write(Message m, S_ACTIVATE_ITEM_INFO v)
		{
			m.Write(v.nItemCode); m.Write(v.bExtend); m.Write(v.nRemainSecond); m.Write(v.bActivate);
		}
		public static bool Read(Message m, out S_ACTIVATE_ITEM_INFO v)
		{
			v = new S_ACTIVATE_ITEM_INFO();
			return m.Read(out v.nItemCode) & m.Read(out v.bExtend) & m.Read(out v.nRemainSecond) & m.Read(out v.bActivate);
		}
		public static void Write(Message m, S_MAIL_BASE_INFO v)
		{
			m.Write(v.byMailGroupType); m.Write(v.llMailNo);
		}
		public static bool Read(Message m, out S_MAIL_BASE_INFO v)
		{
			v = new S_MAIL_BASE_INFO();
			return m.Read(out v.byMailGroupType) & m.Read(out v.llMailNo);
		}
		public static void Write(Message m, S_MAIL_INFO v)
		{
			// Starts with the two S_MAIL_BASE_INFO fields in the same order, then adds six more,
			// for eight values.
			m.Write(v.byMailGroupType); m.Write(v.llMailNo); m.Write(v.byMailType); m.Write(v.byItemType);
			m.Write(v.nItemCode); m.Write(v.byItemPeriod); m.Write(v.nItemCount); m.Write(v.nRemainSecond);
		}
		public static bool Read(Message m, out S_MAIL_INFO v)
		{
			v = new S_MAIL_INFO();
			return m.Read(out v.byMailGroupType) & m.Read(out v.llMailNo) & m.Read(out v.byMailType) & m.Read(out v.byItemType)
				& m.Read(out v.nItemCode) & m.Read(out v.byItemPeriod) & m.Read(out v.nItemCount)
				& m.Read(out v.nRemainSecond);
		}
		public static void Write(Message m, S_NOTICE_ITEM v)
		{
			m.Write(v.strNickName); m.Write(v.strType); m.Write(v.nGachaItemCode); m.Write(v.nItemCode);
			m.Write(v.byPeriod); m.Write(v.nCount);
		}
		public static bool Read(Message m, out S_NOTICE_ITEM v)
		{
			v = new S_NOTICE_ITEM();
			return m.Read(out v.strNickName) & m.Read(out v.strType) & m.Read(out v.nGachaItemCode) & m.Read(out v.nItemCode)
				& m.Read(out v.byPeriod) & m.Read(out v.nCount);
		}
		public static void Write(Message m, S_BLOCK_INFO v)
		{
			m.Write(v.nUserNo); m.Write(v.strNickName);
		}
		public static bool Read(Message m, out S_BLOCK_INFO v)
		{
			v = new S_BLOCK_INFO();
			return m.Read(out v.nUserNo) & m.Read(out v.strNickName);
		}
		public static void Write(Message m, S_ROOM_INFO v)
		{
			// Seven fields, with eMatchType second as an int, between nRoomNo and nMapIndex.
			m.Write(v.nRoomNo); Write(m, v.eMatchType); m.Write(v.nMapIndex); m.Write(v.byType);
			m.Write(v.nCurPlayerCount); m.Write(v.nMaxPlayerCount); m.Write(v.bPlaying);
		}
		public static bool Read(Message m, out S_ROOM_INFO v)
		{
			v = new S_ROOM_INFO();
			return m.Read(out v.nRoomNo) & Read(m, out v.eMatchType) & m.Read(out v.nMapIndex) & m.Read(out v.byType)
				& m.Read(out v.nCurPlayerCount) & m.Read(out v.nMaxPlayerCount) & m.Read(out v.bPlaying);
		}
		public static void Write(Message m, S_ROOM_PLAYER_TEAM v)
		{
			m.Write(v.nUserNo); m.Write(v.byTeam); m.Write(v.bySlot);
		}
		public static bool Read(Message m, out S_ROOM_PLAYER_TEAM v)
		{
			v = new S_ROOM_PLAYER_TEAM();
			return m.Read(out v.nUserNo) & m.Read(out v.byTeam) & m.Read(out v.bySlot);
		}
		public static void Write(Message m, S_ROOM_PLAYER_STATE v)
		{
			m.Write(v.nUserNo); Write(m, v.eState);
		}
		public static bool Read(Message m, out S_ROOM_PLAYER_STATE v)
		{
			v = new S_ROOM_PLAYER_STATE();
			return m.Read(out v.nUserNo) & Read(m, out v.eState);
		}
		public static void Write(Message m, S_ROOM_PLAYER v)
		{
			// The record RoomManager stores per player. byDeviceType goes out through its own
			// primitive overload rather than the E_DEVICE_TYPE one, and eState, the eighth and
			// last field, goes out as an int.
			m.Write(v.nUserNo); m.Write(v.byClass); m.Write(v.byTeam); m.Write(v.bySlot); m.Write(v.bMaster);
			m.Write(v.strNickName); m.Write(v.byDeviceType); Write(m, v.eState);
		}
		public static bool Read(Message m, out S_ROOM_PLAYER v)
		{
			v = new S_ROOM_PLAYER();
			return m.Read(out v.nUserNo) & m.Read(out v.byClass) & m.Read(out v.byTeam) & m.Read(out v.bySlot)
				& m.Read(out v.bMaster) & m.Read(out v.strNickName) & m.Read(out v.byDeviceType) & Read(m, out v.eState);
		}
		public static void Write(Message m, S_ROOM_OPTION v)
		{
			// Unlike the other structs, this one begins with an enum, eMatchType, followed by five
			// primitive fields.
			Write(m, v.eMatchType); m.Write(v.nMapIndex); m.Write(v.bIntrusion); m.Write(v.bTeamBalance);
			m.Write(v.byType); m.Write(v.strPassword);
		}
		public static bool Read(Message m, out S_ROOM_OPTION v)
		{
			v = new S_ROOM_OPTION();
			return Read(m, out v.eMatchType) & m.Read(out v.nMapIndex) & m.Read(out v.bIntrusion) & m.Read(out v.bTeamBalance)
				& m.Read(out v.byType) & m.Read(out v.strPassword);
		}
		public static void Write(Message m, S_ROOM_SLOT v)
		{
			// Three fields per slot. RoomManager reads byTeam, bySlot and bLock from them.
			m.Write(v.byTeam); m.Write(v.bySlot); m.Write(v.bLock);
		}
		public static bool Read(Message m, out S_ROOM_SLOT v)
		{
			v = new S_ROOM_SLOT();
			return m.Read(out v.byTeam) & m.Read(out v.bySlot) & m.Read(out v.bLock);
		}

		/// <summary>
		/// Lists of byte, int and string pass the library's Marshaler overloads. The compiler picks
		/// the overload whose item type matches the FastArray.
		/// </summary>
		public static void Write(Message m, FastArray<byte> a) { WriteList(m, a, Marshaler.Write); }
		public static bool Read(Message m, out FastArray<byte> a) { return ReadList(m, out a, Marshaler.Read); }
		public static void Write(Message m, FastArray<int> a) { WriteList(m, a, Marshaler.Write); }
		public static bool Read(Message m, out FastArray<int> a) { return ReadList(m, out a, Marshaler.Read); }
		public static void Write(Message m, FastArray<string> a) { WriteList(m, a, Marshaler.Write); }
		public static bool Read(Message m, out FastArray<string> a) { return ReadList(m, out a, Marshaler.Read); }
		/// <summary>
		/// Struct lists pass this class's own Write or Read. The compiler resolves it to the
		/// single-item overload for the list's item type, so each list pair depends on that item
		/// pair.
		/// </summary>
		public static void Write(Message m, FastArray<S_ACTIVATE_ITEM_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ACTIVATE_ITEM_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_AD_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_AD_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_ATTEND_REWARD_TABLE> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ATTEND_REWARD_TABLE> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_BATTLE_PLAYER> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_BATTLE_PLAYER> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_BATTLE_PLAYER_EQUIPMENT> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_BATTLE_PLAYER_EQUIPMENT> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_BATTLE_PLAYER_STATE> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_BATTLE_PLAYER_STATE> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_BATTLE_PLAYER_UPDATE> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_BATTLE_PLAYER_UPDATE> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_BILL_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_BILL_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_BLOCK_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_BLOCK_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_EQUIPMENT_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_EQUIPMENT_INFO> a) { return ReadList(m, out a, Read); }
		/// <summary>
		/// A count, then five values per server as traced at the single-item Write. For example,
		/// two servers give 1 + 2 × 5 = 11 values.
		/// </summary>
		public static void Write(Message m, FastArray<S_GAME_SERVER_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_GAME_SERVER_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_GAME_SERVER_UPDATE_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_GAME_SERVER_UPDATE_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_INVINCIBLE_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_INVINCIBLE_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_ITEM_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ITEM_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_MAIL_BASE_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_MAIL_BASE_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_MAIL_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_MAIL_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_MISSION_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_MISSION_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_MISSION_UPDATE_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_MISSION_UPDATE_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_NOTICE_ITEM> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_NOTICE_ITEM> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_PERIOD_ITEM_BASE_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_PERIOD_ITEM_BASE_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_PERIOD_ITEM_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_PERIOD_ITEM_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_PLAYER_STATUS_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_PLAYER_STATUS_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_RESPAWN_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_RESPAWN_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_ROOM_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ROOM_INFO> a) { return ReadList(m, out a, Read); }
		/// <summary>
		/// A count, then the eight S_ROOM_PLAYER fields per player, read back in the order the list
		/// was written.
		/// </summary>
		public static void Write(Message m, FastArray<S_ROOM_PLAYER> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ROOM_PLAYER> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_ROOM_PLAYER_STATE> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ROOM_PLAYER_STATE> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_ROOM_PLAYER_TEAM> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ROOM_PLAYER_TEAM> a) { return ReadList(m, out a, Read); }
		/// <summary>
		/// A count, then three values per slot. For example, 8 slots give 1 + 8 × 3 = 25 values.
		/// </summary>
		public static void Write(Message m, FastArray<S_ROOM_SLOT> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_ROOM_SLOT> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_SHOP_TABLE_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_SHOP_TABLE_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_TEAM_KILL_STATUS_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_TEAM_KILL_STATUS_INFO> a) { return ReadList(m, out a, Read); }
		public static void Write(Message m, FastArray<S_TEAM_ROUND_STATUS_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_TEAM_ROUND_STATUS_INFO> a) { return ReadList(m, out a, Read); }
		/// <summary>
		/// A count, then the ten S_USER_RANK_INFO fields per entry. On a failed item, Read returns
		/// false with the entries read so far.
		/// </summary>
		public static void Write(Message m, FastArray<S_USER_RANK_INFO> a) { WriteList(m, a, Write); }
		public static bool Read(Message m, out FastArray<S_USER_RANK_INFO> a) { return ReadList(m, out a, Read); }
	}
}

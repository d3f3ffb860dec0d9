using System.Collections.Generic;
using UnityEngine;
using ShareType;

/// <summary>
/// One slot panel of the wait room, wired on the MultiPlayWaitRoomCenter prefab.
/// </summary>
[System.Serializable]
public class SlotData
{
	public GameObject	inuser;
	public GameObject	lockslot;
	public UILabel		Nickname;
	public UILabel		platform;
	public UILabel		slotstatus;
	public UISprite		slotstatussprite;
	public UISprite		LeaderMark;
	public UISprite		m_SpriteGrade;

	/// <summary>
	/// Set by UpdateAllPlayer while a player is drawn in this slot.
	/// </summary>
	[System.NonSerialized]
	public bool			bInUser = false;
}

/// <summary>
/// The wait room's slots and players as the server sent them (AddRoomSlot, AddRoomPlayer and their
/// updates). Lists keep the server's order; the index getters answer defaults out of range.
/// </summary>
public class RoomManager : ClassSingleton<RoomManager>
{
	private List<S_ROOM_SLOT>	m_SlotList		= new List<S_ROOM_SLOT>();
	private List<S_ROOM_PLAYER>	m_PlayerList	= new List<S_ROOM_PLAYER>();

	protected override void OnDestroy()
	{
		m_SlotList.Clear();
		m_PlayerList.Clear();
		base.OnDestroy();
	}

	#region Slot

	public void ClearSlot()								{ m_SlotList.Clear(); }
	public void AddSlot( S_ROOM_SLOT InSlot )			{ m_SlotList.Add( InSlot ); }
	public int GetSlotListCount()						{ return m_SlotList.Count; }

	public void SetSlot( int InIndex, S_ROOM_SLOT InSlot )
	{
		if ( IsSlotIndex( InIndex ) )
		{
			m_SlotList[InIndex] = InSlot;
		}
	}

	public byte GetSlotListTeam( int InIndex )			{ return IsSlotIndex( InIndex ) ? m_SlotList[InIndex].byTeam : (byte)0; }
	public byte GetSlotListSlotNumber( int InIndex )	{ return IsSlotIndex( InIndex ) ? m_SlotList[InIndex].bySlot : (byte)0; }
	public bool IsSlotListLock( int InIndex )			{ return IsSlotIndex( InIndex ) && m_SlotList[InIndex].bLock; }

	/// <summary>
	/// Open slots of one team, e.g. 5 when 3 of its 8 slots are locked.
	/// </summary>
	public int GetUnLockCount( TeamType InTeam )
	{
		int count = 0;
		for ( int i = 0; i < m_SlotList.Count; ++i )
		{
			if ( (byte)InTeam == m_SlotList[i].byTeam && false == m_SlotList[i].bLock )
			{
				++count;
			}
		}

		return count;
	}

	private bool IsSlotIndex( int InIndex )				{ return 0 <= InIndex && m_SlotList.Count > InIndex; }

	#endregion

	#region Player

	public void ClearPlayer()							{ m_PlayerList.Clear(); }
	public void AddPlayer( S_ROOM_PLAYER InPlayer )		{ m_PlayerList.Add( InPlayer ); }
	public int GetPlayerListCount()						{ return m_PlayerList.Count; }

	public void RemovePlayerAt( int InIndex )
	{
		if ( IsPlayerIndex( InIndex ) )
		{
			m_PlayerList.RemoveAt( InIndex );
		}
	}

	public void SetPlayer( int InIndex, S_ROOM_PLAYER InPlayer )
	{
		if ( IsPlayerIndex( InIndex ) )
		{
			m_PlayerList[InIndex] = InPlayer;
		}
	}

	/// <summary>
	/// Hands out a copy; change it and give it back through SetPlayer.
	/// </summary>
	public bool GetPlayer( int InIndex, out S_ROOM_PLAYER OutPlayer )
	{
		OutPlayer = IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex] : default( S_ROOM_PLAYER );
		return IsPlayerIndex( InIndex );
	}

	public int GetPlayerListUserNo( int InIndex )		{ return IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex].nUserNo : -1; }
	public byte GetPlayerListTeam( int InIndex )		{ return IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex].byTeam : (byte)0; }
	public byte GetPlayerListSlot( int InIndex )		{ return IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex].bySlot : (byte)0; }
	public bool IsPlayerListMaster( int InIndex )		{ return IsPlayerIndex( InIndex ) && m_PlayerList[InIndex].bMaster; }
	public string GetPlayerListNickname( int InIndex )	{ return IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex].strNickName : string.Empty; }

	public E_ROOM_PLAYER_STATE GetPlayerListState( int InIndex )
	{
		return IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex].eState : E_ROOM_PLAYER_STATE.E_NONE;
	}

	/// <summary>
	/// The rank icon of the player's class.
	/// </summary>
	public string GetPlayerListSpriteLevel( int InIndex )
	{
		return GlobalValue.GetSpriteGradeByClass( IsPlayerIndex( InIndex ) ? m_PlayerList[InIndex].byClass : (byte)0 );
	}

	public bool IsPlayerListMasterByUserNo( int InUserNo )
	{
		return IsPlayerListMaster( FindPlayer( InUserNo ) );
	}

	public E_ROOM_PLAYER_STATE GetPlayerListStateByUserNo( int InUserNo )
	{
		return GetPlayerListState( FindPlayer( InUserNo ) );
	}

	public string GetPlayerListNicknameByTeamAndSlot( int InTeam, int InSlot )
	{
		for ( int i = 0; i < m_PlayerList.Count; ++i )
		{
			if ( InTeam == m_PlayerList[i].byTeam && InSlot == m_PlayerList[i].bySlot )
			{
				return m_PlayerList[i].strNickName;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// -1 while no player is marked master.
	/// </summary>
	public int GetMasterUserNo()
	{
		for ( int i = 0; i < m_PlayerList.Count; ++i )
		{
			if ( m_PlayerList[i].bMaster )
			{
				return m_PlayerList[i].nUserNo;
			}
		}

		return -1;
	}

	private int FindPlayer( int InUserNo )
	{
		for ( int i = 0; i < m_PlayerList.Count; ++i )
		{
			if ( InUserNo == m_PlayerList[i].nUserNo )
			{
				return i;
			}
		}

		return -1;
	}

	private bool IsPlayerIndex( int InIndex )			{ return 0 <= InIndex && m_PlayerList.Count > InIndex; }

	#endregion
}

/*
 * Keeps one whisper-room record per nickname, each holding the partner's user number and the time
 * and text of the last message. `AddRoom` creates a record and ignores nicknames that already
 * exist. `SetLastMessage` updates only existing records, and `DelRoom` removes them. The
 * `HasRoomFor` overloads look a room up by nickname or by user number. `OnDestroy` nulls the
 * table, and after that the `HasRoomFor` checks return false.
 */
using System.Collections.Generic;

/// <summary>
/// `m_Time` and `m_Message` stay null until `SetLastMessage` runs for this nickname.
/// </summary>
public class WhisperRoomData
{
	public string	m_Nickname;
	public string	m_Time;
	public int		m_UserNo;
	public string	m_Message;	
}

public class WhisperRoomManager : ClassSingleton<WhisperRoomManager>
{
	const int							c_MaxCount	= 50;
	private Dictionary<string, WhisperRoomData>		m_Rooms		= new Dictionary<string, WhisperRoomData>();

	protected override void Awake()
	{

	}

	protected override void OnDestroy()
	{
		m_Rooms.Clear();
		m_Rooms = null;
	}

	public void AddRoom(string InNickname, int InUserNo)
	{
		// A repeated nickname keeps the existing record, including its old user number.
		if( m_Rooms.ContainsKey(InNickname) ) return;
		
		WhisperRoomData kRoom = new WhisperRoomData();
		kRoom.m_Nickname = InNickname;
		kRoom.m_UserNo = InUserNo;

		m_Rooms.Add(InNickname, kRoom);
	}

	public void DelRoom(string InNickname)
	{
 		if( m_Rooms.ContainsKey(InNickname) == true )
		{
			m_Rooms.Remove(InNickname);
		}
	}

	public void SetLastMessage(string InNickname, string InMessage)
	{
		if( m_Rooms.ContainsKey(InNickname))
		{
			// The time and text are set together, so a room either has both or neither.
			m_Rooms[InNickname].m_Time = GlobalValue.GetNowHHMM();
			// The stored text is wrapped between the fixed markers "[AD50B8]" and "[-]"; it is not
			// kept as received.
			m_Rooms[InNickname].m_Message = "[AD50B8]" + InMessage + "[-]";
		}
	}

	public Dictionary<string, WhisperRoomData> GetData()
	{
		// Returns the live table, not a copy. Changes made through it affect this manager, and it
		// is null after `OnDestroy`.
		return m_Rooms;
	}

	public bool HasRoomFor(string InNickname)
	{
		if( null == m_Rooms || string.IsNullOrEmpty(InNickname) ) return false;

		return m_Rooms.ContainsKey(InNickname);
	}

	public bool HasRoomFor(int InUserNo)
	{
		if( null == m_Rooms ) return false;

		// This is a linear scan over all rooms. It returns true on the first room whose user
		// number matches.
		foreach (WhisperRoomData kRoom in m_Rooms.Values)
		{
			if( InUserNo == kRoom.m_UserNo)
			{
				return true;
			}
		}

		return false;
	}
}

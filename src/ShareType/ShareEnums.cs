namespace ShareType
{
	/// <summary>
	/// Device of a player, sent in S_LOGIN and shown per room player as byDeviceType.
	/// </summary>
	public enum E_DEVICE_TYPE : int
	{
		E_MOBILE = 0,
		E_PC
	}

	/// <summary>
	/// Equipment slots. RED and BLUE come first because they index the {"red", "blue"} thumbnail
	/// names; E_SLOT_MAX is the slot count and stands for "no slot".
	/// </summary>
	public enum E_EQUIP_TYPE : int
	{
		E_SLOT_CHARACTER_RED = 0,
		E_SLOT_CHARACTER_BLUE,
		E_SLOT_MAIN_WEAPON,
		E_SLOT_SUB_WEAPON,
		E_SLOT_KNIFE,
		E_SLOT_THROW,
		E_SLOT_ACCESSORY1,
		E_SLOT_ACCESSORY2,
		E_SLOT_MAX
	}

	/// <summary>
	/// S_ROOM_INFO.byType, which the client fills from (byte)RoomType: an invitation room is a
	/// public one (joined without a password), a camera room a practice one.
	/// </summary>
	public enum ROOM_TYPE : byte
	{
		ROOM_TYPE_INVITATION = 1,
		ROOM_TYPE_CAMERA = 2
	}
}

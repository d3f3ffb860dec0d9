/*
 * A plain data record for a character inventory entry and its equip status.
 */
using UnityEngine;

public class CharacterListDB
{
	public enum Status
	{
		Inactive = 0,
		Unequip = 1,
		Equip = 2,
	}

	public int m_InvenIndex;
	public int m_ItemCode;
	public Status m_Status;
}

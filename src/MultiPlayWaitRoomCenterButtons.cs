/*
 * A slot button that holds the team and slot number it represents.
 */
using UnityEngine;
using ShareType;

public class MultiPlayWaitRoomCenterButtons : UIBase
{
	public int			m_slot;
	public int			m_team;	

	private void Awake()
	{
		
	}
}

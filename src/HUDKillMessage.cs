/*
 * Keeps a fixed-size kill feed: each Add copies every entry down one slot, dropping the one at
 * index 0, and writes the new kill into the last slot.
 */
using UnityEngine;

public class HUDKillMessage : UIBase
{
	[SerializeField]
	private	KillMessage[]	m_KillMessage;
	
	public HUDKillMessage() { }

	private void	OnDestroy()
	{
		Util.DestroyArray<KillMessage>(ref m_KillMessage);
	}

	public void		Add(string InKiller, byte InKillerDevice, TeamType InKillerTeam, string InVictim, byte InVictimDevice, TeamType InVictimTeam, int InWeaponIndex, bool InHeadShot)
	{
		if(null == m_KillMessage)
		{
			return;
		}

		int size = m_KillMessage.Length;
		for (int i = 0; i < size - 1; i++)
		{
			m_KillMessage[i].Set(m_KillMessage[i + 1]);
		}

		m_KillMessage[size - 1].Set(InKiller, InKillerDevice, InKillerTeam, InVictim, InVictimDevice, InVictimTeam, InWeaponIndex, InHeadShot);
	}
}

/*
 * Fills in a first-kill banner: picks the red or blue sprite by team, leaves the sprite unchanged
 * for any other team, and shows the killer's nickname.
 */
using UnityEngine;

public class HUDFirstKillFX : MonoBehaviour
{
	[SerializeField]
	private	UISprite	m_SpriteTeam;

	[SerializeField]
	private	UILabel		m_LabelNickname;

	private void	OnDestroy()
	{
		m_SpriteTeam = null;
		m_LabelNickname = null;
	}

	public void		Set(TeamType InTeam, string InNickname)
	{
		if(null != m_SpriteTeam)
		{
			if(InTeam == TeamType.red)
			{
				m_SpriteTeam.spriteName = "redfirst";
			}
			else if(InTeam == TeamType.blue)
			{
				m_SpriteTeam.spriteName = "bluefirst";
			}
		}
		if(null != m_LabelNickname)
		{
			m_LabelNickname.text = InNickname;
		}
	}
}

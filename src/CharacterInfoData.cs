/*
 * Writes a nickname into the assigned label; the call does nothing when no label is assigned.
 */
using UnityEngine;

public class CharacterInfoData : MonoBehaviour
{
	public UILabel	m_LabelNickname = null;
 
	
	private void OnDestroy()
	{
		m_LabelNickname = null;
	}
	
	public void SetNickname(string InNickname)
	{
		if (null != m_LabelNickname)
		{
			m_LabelNickname.text = InNickname;	
		}
	}
}

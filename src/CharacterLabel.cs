/*
 * Shows or hides the nickname label's object and sets its text; both calls do nothing while the
 * serialized label is unassigned.
 */
using UnityEngine;

public class CharacterLabel : MonoBehaviour
{
	[SerializeField] UILabel m_LabelNickname = null;
	
	private void OnDestroy()
	{
		m_LabelNickname = null;
	}

	public void OnOff(bool InOn)
	{
		if(null != m_LabelNickname)
		{
			m_LabelNickname.gameObject.SetActive(InOn);	
		}
	}
	
	public void SetNickname(string InNickname)
	{
		if (null != m_LabelNickname)
		{
			m_LabelNickname.text = InNickname;	
		}
	}
}

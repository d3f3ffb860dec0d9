/*
 * Writes the given string into a single target label as is; when no label is assigned, the call
 * does nothing.
 */
using UnityEngine;

public class HUDTargetNickname : UIBase
{
	#region SERIALIZE

	[SerializeField]
	private UILabel	m_LabelTarget;

	#endregion

	public HUDTargetNickname()
	{
	}

	void OnDestroy()
	{
		m_LabelTarget		= null;
	}

	public void SetTarget(string InTarget)
	{
		if( null != m_LabelTarget )
		{
			m_LabelTarget.text = InTarget;
		}
	}
}

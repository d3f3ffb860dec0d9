/*
 * Fills the message label with a localized format text and the given number; without a label, the
 * call does nothing.
 */
using UnityEngine;

public class HUDWaiting : UIBase
{
	#region SERIALIZE

	[SerializeField]
	private UILabel	m_LabelMsg;
	
	#endregion
	
	public HUDWaiting()
	{
	}

    void Start()
    {
    }

    void OnDestroy()
    {
		m_LabelMsg			= null;
    }

    public void SetNumber(int InNumber)
    {
		if( null == m_LabelMsg )
			return;

        m_LabelMsg.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.F1_HUDWAITING_LABELMSG), InNumber);
    }
}

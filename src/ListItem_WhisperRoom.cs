/*
 * Row in a whisper room list showing a nickname, a time tag and a message, and keeping the
 * sender's user number in m_IntData. Awake calls Init so selecting the row reaches the scroll view
 * passed to Set.
 */
using UnityEngine;

public class ListItem_WhisperRoom : ListItemBase
{
    [SerializeField]
    private UILabel m_LabelTime;
    [SerializeField]
    private UILabel m_LabelExplain;

    private void Awake()
    {
        this.Init();
    }

    private void OnDestroy()
    {
        m_LabelTime = null;
        m_LabelExplain = null;
    }

    public void Set(WhisperRoomData InData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);

        // Null data clears the name and the message and resets the user number to 0.
        if (null == InData)
        {
            SetLabelMainText(string.Empty);
            SetExplain(string.Empty);
            m_IntData = 0;
        }
        else
        {
            // The name is set before the time because SetTimeText places the time label after the
            // name's printed width.
            SetLabelMainText(InData.m_Nickname);
            SetTimeText(InData.m_Time);
            SetExplain(InData.m_Message);
            m_IntData = InData.m_UserNo;
        }
    }

    private void SetExplain(string InExplain)
    {
        if (null != m_LabelExplain)
        {
            m_LabelExplain.text = InExplain;
        }
    }

    private void SetTimeText(string InTime)
    {
		if (null != m_LabelTime && null != m_LabelMain)
        {
            if ( string.IsNullOrEmpty( InTime ) )
            {
                m_LabelTime.text = string.Empty;
            }            
            else
            {
                // Wrapped in NGUI color markup so the time renders grey inside brackets.
                m_LabelTime.text = "[808080][" + InTime + "][-]";
                Vector3 newPosition = m_LabelMain.transform.localPosition;
                // Placed 10 units right of the name's printed end: a name at x 20 that prints 100
                // wide puts the time at x 130.
                newPosition.x += m_LabelMain.printedSize.x + 10f;
                m_LabelTime.transform.localPosition = newPosition;
            }            
		}
	}
}

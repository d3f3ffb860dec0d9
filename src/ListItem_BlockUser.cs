/*
 * Shows a blocked user's nickname in a list row and keeps their user number as row data; null
 * input clears both.
 */
using UnityEngine;

public class ListItem_BlockUser : ListItemBase
{
	void Awake()
    {
        Init();
    }
	
	public void Set(BlockUserData InData, UIScrollView InScrollView)
	{
        SetUIScrollView(InScrollView);

        if(null == InData)
		{
            SetLabelMainText(string.Empty);
            m_IntData = 0;
		}
		else
		{
			SetLabelMainText(InData.m_Nickname);
            m_IntData = InData.m_UserNo;
		}
	}
}

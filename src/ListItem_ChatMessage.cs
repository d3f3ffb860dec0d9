/*
 * Renders one chat line in a scroll list: header rows show the colored nickname and time, other
 * rows show the colored message text. Each Set clears every label and the row data first, so a
 * reused row never keeps text from an earlier entry.
 */
using UnityEngine;

public class ListItem_ChatMessage : ListItemBase
{
	#region cache component
	[SerializeField] private UILabel	m_LabelNickname;
	[SerializeField] private UILabel	m_LabelTime;
	#endregion

	#region UNITY_FUNCTION
	void Awake()
	{
		Init();
	}
	
	protected override void Init()
	{
		base.Init();
	}
	
	void OnDestroy()
	{
		m_LabelNickname	= null;
		m_LabelTime		= null;
	}
	#endregion
	
	#region LIST_ITEM_FUNCTION
	void ResetUI()
	{
		if(null != m_LabelNickname)
			m_LabelNickname.text = string.Empty;
		
		if(null != m_LabelTime)
			m_LabelTime.text = string.Empty;
		
		SetLabelMainText(string.Empty);

		m_IntData		= 0;
		m_StringData	= string.Empty;
	}
	
	public void Set(ChatData InData, UIScrollView InScrollView)
	{
		ResetUI();

		if(null != InData)
		{
			string strColor	= GlobalValue.GetChattingColor(InData.m_Type, InData.m_TeamType);
			
			// Header and body rows fill different labels, but both store the sender's user number
			// and nickname as row data.
			if(true == InData.m_IsHead)
			{
				if(null != m_LabelNickname)
					m_LabelNickname.text	= strColor + "[" + InData.m_Nickname + "][-]";
			
				if(null != m_LabelTime)
					m_LabelTime.text		= GlobalValue.GetChattingColorTime() + InData.m_Time + "[-]";
			}
			else
			{
				SetLabelMainText(strColor + InData.m_Message + "[-]");
			}

			m_IntData		= InData.m_UserNo;
			m_StringData	= InData.m_Nickname;
		}

		SetUIScrollView(InScrollView);
	}
	#endregion
}

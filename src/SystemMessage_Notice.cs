/*
 * Shows notice system messages one at a time in a label, each for c_LifeTime seconds, in the order
 * they were added. Add colors and queues every message without touching the label. Update counts
 * down the first entry's remaining time and drops it at zero. It then shows the next entry or
 * clears the label, so a first message appears on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------------------------------------------------------
//@brief	위에서 전체적으로 정보를 알려주도록 하는 클래스.
//--------------------------------------------------------------------------------------------------
public class SystemMessage_Notice : UIBase
{
	private class SystemMsgData
	{
		public string m_Message		= string.Empty;
		public float m_LifeTime		= 0f;

		//--------------------------------------------------------------------------------------------------
		public SystemMsgData() 
		{ 
			// Every entry starts with the full five seconds; Set resets the time again.
			m_LifeTime = SystemMessage_Notice.c_LifeTime;
		}

		public void Set(string InMsg)
		{
			m_Message = InMsg;
			m_LifeTime = SystemMessage_Notice.c_LifeTime;
		}
	}

	private const float c_LifeTime	= 5f;

	[SerializeField]
	private UILabel m_LabelMessage = null;

	List<SystemMsgData>	m_DataList = new List<SystemMsgData>();

	//--------------------------------------------------------------------------------------------------
	void Start() { }

	void OnDestroy() 
	{
		m_LabelMessage = null;

		Util.DestroyList<SystemMsgData>(ref m_DataList);
	}

	//--------------------------------------------------------------------------------------------------
	/// \param InMsg 스크롤로 흐를 메시지
	public void Add(string InMsg)
	{
		if (null != m_LabelMessage && null != m_DataList && !string.IsNullOrEmpty(InMsg))
		{
			InMsg = GlobalValue.GetChattingColorSystem_Notice() + InMsg + "[-]";

			SystemMsgData data = new SystemMsgData(); data.Set(InMsg);
			m_DataList.Add(data);
		}
	}

	void Update()
	{
		if (null == m_LabelMessage) { return; }

		// Comparing the count with 0f works the same as an empty-list check.
		if (null == m_DataList || 0f >= m_DataList.Count) { return; }

		if (0f < m_DataList[0].m_LifeTime)
		{
			m_DataList[0].m_LifeTime -= Time.deltaTime;

			// At 60 frames per second, an entry lasts about 300 frames; the next entry is shown in
			// the same frame with its own full five seconds.
			if (0f >= m_DataList[0].m_LifeTime) { m_DataList.RemoveAt(0); }

			if (0 < m_DataList.Count) { m_LabelMessage.text = m_DataList[0].m_Message; }
			else					  { m_LabelMessage.text = string.Empty; }
		}
	}
}

/*
 * Ticker that scrolls item system messages leftward through one label, one at a time. Add shows a
 * message at once when the label is empty and otherwise queues it. Update moves the label left by
 * m_Scrollspeed units per second. Once the label's right edge passes -m_BeginX, Update loads the
 * next queued message and jumps back to m_BeginX.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------------------------------------------------------
//@brief	위에서 전체적으로 정보를 알려주도록 하는 클래스.
//--------------------------------------------------------------------------------------------------
public class SystemMessage_Item : UIBase
{
	private class SystemMsgData
	{
		public string m_Message		= string.Empty;

		//--------------------------------------------------------------------------------------------------
		public SystemMsgData() { }

		public void Set(string InMsg) { m_Message = InMsg; }
	}

	private const float c_LifeTime	= 2f;

	[SerializeField]
	private UILabel m_LabelMessage = null;

	List<SystemMsgData>	m_DataList = new List<SystemMsgData>();

	//@brief 스크롤 초기 위치.
	float m_BeginX			= 500f;

	//@brief 스크롤 speed.
	float m_Scrollspeed		= 150f;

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
		if (null != m_LabelMessage && null != m_DataList && false == string.IsNullOrEmpty(InMsg))
		{
			// Wraps the text in the item system color; "[-]" closes that NGUI color block.
			InMsg = GlobalValue.GetChattingColorSystem_Item() + InMsg + "[-]";

			// A non-empty label means a message is still scrolling, so this one waits in the
			// queue.
			if (false == string.IsNullOrEmpty(m_LabelMessage.text))
			{
				SystemMsgData data = new SystemMsgData();
				data.Set(InMsg);

				m_DataList.Add(data);
			}
			else
			{
				m_LabelMessage.text = InMsg;	
			}
		}
	}

	//--------------------------------------------------------------------------------------------------
	void Update()
	{
		// An empty label stops all movement until Add supplies text.
		if (null == m_DataList || null == m_LabelMessage || string.IsNullOrEmpty(m_LabelMessage.text))
		{
			return;
		}

		Vector3 currentPosition = m_LabelMessage.transform.localPosition;

		currentPosition.x -= Time.deltaTime * m_Scrollspeed;
		// The right edge is x plus the printed width: at x = -801 with width 300 it is -501, which
		// is past -500, so the next message loads.
		float endPosition = currentPosition.x + m_LabelMessage.printedSize.x;

		if (-m_BeginX > endPosition)
		{
			// Cleared first so that with an empty queue the label stays empty and Update stops
			// scrolling.
			m_LabelMessage.text = string.Empty;

			if (0 < m_DataList.Count)
			{
				m_LabelMessage.text = m_DataList[0].m_Message;
				m_DataList.RemoveAt(0);
			}

			// The position resets even when no message follows, so the next Add starts at the
			// right.
			currentPosition.x = m_BeginX;
		}

		m_LabelMessage.transform.localPosition = currentPosition;
	}
}

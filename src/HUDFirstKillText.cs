/*
 * Runs a one-line ticker of first-kill notices. Show builds a coloured, localized message. Add
 * puts it on the label at once if the label is empty, and queues it otherwise. Update scrolls the
 * label left each frame and pulls the next queued message once the current one has fully left the
 * view.
 */
using UnityEngine;
using System.Collections.Generic;


public class HUDFirstKillText : UIBase
{
	[SerializeField]
	private	UILabel	m_LabelMessage;

	private	List<string>				m_DataList = new List<string>();

	private	float						m_BeginX = 400.0f;
	private	float						m_Scrollspeed = 200.0f;

	private void	Start()
	{
	}

	private void	OnDestroy()
	{
		m_LabelMessage = null;

		Util.DestroyList<string>(ref m_DataList);
	}

	public void		Show(TeamType InTeam, string InKiller)
	{
		string strTeam = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_RED);
		if(InTeam == TeamType.blue)
		{
			strTeam = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_BLUE);
		}
		// Blue gets the blue team name and every other team value falls back to the red name; the
		// trailing [-] is NGUI markup that ends the colour set before it.
		string msg = GlobalValue.GetChattingColorSystem_Item() +
			string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_FIRSTKILL_NOTI), strTeam, InKiller)
				+ "[-]";

		Add(msg);
	}

	public void		Add(string InMsg)
	{
		if((null == m_LabelMessage) || (null == m_DataList) || (string.IsNullOrEmpty(InMsg)))
		{
			return;
		}

		if(false == string.IsNullOrEmpty(m_LabelMessage.text))
		{
			m_DataList.Add(InMsg);
		}
		else
		{
			m_LabelMessage.text = InMsg;
		}
	}

	private void	Update()
	{
		if((null == m_DataList) ||
			(null == m_LabelMessage) ||
			(true == string.IsNullOrEmpty(m_LabelMessage.text)))
		{
			return;
		}

		Vector3 pos = m_LabelMessage.transform.localPosition;
		pos.x -= Time.deltaTime * m_Scrollspeed;
		// labelx is the label's right edge. With m_BeginX 400 and a speed of 200 units per second,
		// the text is swapped once that edge passes x = -400, and the label restarts at x = 400.
		float labelx = pos.x + m_LabelMessage.printedSize.x;
		if(labelx < -m_BeginX)
		{
			m_LabelMessage.text = string.Empty;

			if(0 < m_DataList.Count)
			{
				m_LabelMessage.text = m_DataList[0];
				m_DataList.RemoveAt(0);
			}
			pos.x = m_BeginX;
		}
		m_LabelMessage.transform.localPosition = pos;
	}
}

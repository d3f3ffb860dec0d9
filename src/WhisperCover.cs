using UnityEngine;

/// <summary>
/// Cover over the chat list while a whisper conversation is open, naming its partner.
/// </summary>
public class WhisperCover : UIBase
{
	[SerializeField]
	private UILabel m_LabelNickname;

	private string m_Nickname = string.Empty;

	void OnDestroy()
	{
		m_LabelNickname = null;
	}

	public void SetNickname(string InNickname)
	{
		m_Nickname = (null != InNickname) ? InNickname : string.Empty;
		if (null != m_LabelNickname)
			m_LabelNickname.text = m_Nickname;
	}

	/// <summary>
	/// True when the open conversation is with InNickname.
	/// </summary>
	public bool IsNickname(string InNickname)
	{
		return m_Nickname == InNickname;
	}
}

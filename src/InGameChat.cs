/*
 * Keeps a fixed stack of chat slots with the newest message at index 0. AddChat shifts every
 * slot's text and remaining lifetime down by one, dropping the last, then writes the new line,
 * coloured by team, into slot 0 with a 20 second lifetime.
 */
using UnityEngine;

public class InGameChat : UIBase 
{
    [SerializeField]
    private InGameChatMsg[] m_MsgObjs      = null;

    private const float     MAX_LIFETIME    = 20.0f;

	// Use this for initialization
	void Start () 
    {
    }

    void OnDestroy()
    {
        m_MsgObjs   = null;
    }

    // Update is called once per frame
    void Update()
    {
        if(null == m_MsgObjs)
        {
            return;
        }
    }

    public void AddChat(byte byTeam, int nUserNo, string strNickName, string strMessage)
    {
        if (null == m_MsgObjs)
        {
            return;
        }

        int _nLen   = m_MsgObjs.Length;
        if (1 > _nLen)
        {
            return;
        }

        // Move previous chat backward
        m_MsgObjs[_nLen-1].SetMessage(string.Empty, 0.0f);
        for (int _nIdx = _nLen - 1; 1 <= _nIdx; --_nIdx)
        {
            m_MsgObjs[_nIdx].SetMessage(m_MsgObjs[_nIdx - 1].GetMessage(), m_MsgObjs[_nIdx - 1].GetLifeTime());
        }

        // The trailing [-] closes the NGUI colour tag opened by the prefix.
        string _str = GlobalValue.GetChattingColor(ChatTab.Room, (TeamType)byTeam) + "[" + strNickName + "] " + strMessage + "[-]";
        m_MsgObjs[0].SetMessage(_str, MAX_LIFETIME);
    }
}

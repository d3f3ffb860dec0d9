/*
 * Holds one chat line: its tab, time text, sender number and nickname, message text, a flag and
 * team.
 */
using UnityEngine;

public class ChatData
{
    public ChatTab m_Type = ChatTab.LAST;
    public string m_Time;
    public int m_UserNo = 0;
    public string m_Nickname;
    public string m_Message;
    public bool m_IsHead = false;

    public TeamType m_TeamType = TeamType.LAST;

    public ChatData()
    {

    }

    /// <summary>
    /// Copies all seven fields of InData onto this instance without allocating anything.
    /// </summary>
    public void CopyData( ChatData InData )
    {
        m_Type = InData.m_Type;
        m_Time = InData.m_Time;
        m_UserNo = InData.m_UserNo;
        m_Nickname = InData.m_Nickname;
        m_Message = InData.m_Message;
        m_IsHead = InData.m_IsHead;
        m_TeamType = InData.m_TeamType;
    }
}

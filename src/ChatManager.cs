/*
 * Keeps bounded chat history in three stores: per-tab lists, per-nickname whisper lists and one
 * combined list. The combined list gets channel, clan, whisper and system entries. Each Add method
 * builds a ChatData, appends it and drops the oldest entry once a list reaches its cap; GetData
 * hands the live lists to the UI. Normal, room and whisper adds need the player record from
 * GameDocument and return early without it. OnDestroy empties and nulls the stores, and every add
 * then returns early on its null check.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatManager : ClassSingleton<ChatManager>
{
    /// <summary>
    /// Removal happens right after the add once the count reaches the cap, so a list holds at most
    /// 49 entries, and the combined list at most 99, after each add.
    /// </summary>
    const int c_MaxCount = 50;
    const int c_AllMaxCount = 100;

    protected override void Awake() { }
    protected override void OnDestroy()
    {
        m_ChatWhisper.Clear();
        m_ChatWhisper = null;
        m_ChatNormal.Clear();
        m_ChatNormal = null;
        m_ChatAll.Clear();
        m_ChatAll = null;
    }
    
    /// <summary>
    /// Clears only the normal tab list; the same entries stay in the combined list.
    /// </summary>
    public void ClearChat(ChatTab InType)
    {
        if (null == m_ChatNormal)
            return;

        if ( m_ChatNormal.ContainsKey(InType) )
            m_ChatNormal[InType].Clear();
    }

    List<ChatData> m_ChatAll = new List<ChatData>();
    Dictionary<ChatTab, List<ChatData>> m_ChatNormal = new Dictionary<ChatTab, List<ChatData>>();
    Dictionary<string, List<ChatData>> m_ChatWhisper = new Dictionary<string, List<ChatData>>();

    void AddChatNormal( ChatTab InType, string InTime, int InUserNo, string InSender, string InMessage )
    {
        if (null == m_ChatNormal)
            return;

        PlayerDB InPlayer = GameDocument.Instance.GetPlayerDB();
        if (null == InPlayer)
            return;

        if( false == m_ChatNormal.ContainsKey( InType ) )
        {
            m_ChatNormal.Add(InType, new List<ChatData>());
        }
        
        string tChatDataMsgForm = "[FFFFFF]";
        if (InUserNo == InPlayer.GetUserNo())
        {
        }
        else
        {
            if (InType == ChatTab.Clan)
            {
                tChatDataMsgForm = "[4095D6]";
            }
            else
            {
                tChatDataMsgForm = "[E0E642]";
            }
        }

        ChatData InChat = new ChatData();
        InChat.m_Type = InType;
        InChat.m_Time = InTime;
        InChat.m_UserNo = InUserNo;
        InChat.m_Nickname = InSender;
        InChat.m_Message = InMessage;
        // The same ChatData object goes into the tab list and the combined list, so a change to
        // one is seen in both.
        m_ChatNormal[InType].Add(InChat);
        if (c_MaxCount <= m_ChatNormal[InType].Count)
        {
            m_ChatNormal[InType].RemoveAt(0);
        }

        if (null != m_ChatAll)
        {
            m_ChatAll.Add(InChat);
            if (c_AllMaxCount <= m_ChatAll.Count)
            {
                m_ChatAll.RemoveAt(0);
            }
        }
    }
    public void AddChatServer(string InTime, int InUserNo, string InSender, string InMessage)
    {
        AddChatNormal(ChatTab.Channel, InTime, InUserNo, InSender, InMessage);
    }
    public void AddChatClan(string InTime, int InUserNo, string InSender, string InMessage)
    {
        AddChatNormal(ChatTab.Clan, InTime, InUserNo, InSender, InMessage);
    }

    /// <summary>
    /// Room messages get no time, carry the sender's team, and embed the sender in the text as
    /// "[name] message"; they are kept only in the Room tab, not in the combined list.
    /// </summary>
    public void AddChatRoom(byte byTeam, int InUserNo, string InSender, string InMessage)
    {
        if (null == m_ChatNormal)
            return;

        PlayerDB InPlayer = GameDocument.Instance.GetPlayerDB();
        if (null == InPlayer)
            return;

        ChatTab InType = ChatTab.Room;

        if (false == m_ChatNormal.ContainsKey(InType))
        {
            m_ChatNormal.Add(InType, new List<ChatData>());
        }

        ChatData InChat = new ChatData();
        InChat.m_Type = InType;
        InChat.m_Time = string.Empty;
        InChat.m_UserNo = InUserNo;
        InChat.m_Nickname = InSender;
        InChat.m_Message = "[" + InSender + "] " + InMessage;
        InChat.m_TeamType = (TeamType)byTeam;
        m_ChatNormal[InType].Add(InChat);
        if (c_MaxCount <= m_ChatNormal[InType].Count)
        {
            m_ChatNormal[InType].RemoveAt(0);
        }
    }

    /// <summary>
    /// Filed under InTargetNickname rather than the sender, so GetData finds them through the
    /// current whisper room target.
    /// </summary>
    public void AddChatWhisper(string InTime, string InTargetNickname, int InUserNo, string InSender, string InMessage)
    {
        if (null == m_ChatWhisper)
            return;

        PlayerDB InPlayer = GameDocument.Instance.GetPlayerDB();
        if (null == InPlayer)
            return;

        if (false == m_ChatWhisper.ContainsKey(InTargetNickname))
        {
            m_ChatWhisper.Add(InTargetNickname, new List<ChatData>());
        }

        ChatData InChat = new ChatData();
        InChat.m_Type = ChatTab.Whisper;
        InChat.m_Time = InTime;
        InChat.m_UserNo = InUserNo;
        InChat.m_Nickname = InSender;
        InChat.m_Message = InMessage;
        m_ChatWhisper[InTargetNickname].Add(InChat);
        if (c_MaxCount <= m_ChatWhisper[InTargetNickname].Count)
        {
            m_ChatWhisper[InTargetNickname].RemoveAt(0);
        }

        if (null != m_ChatAll)
        {
            m_ChatAll.Add(InChat);
            if (c_AllMaxCount <= m_ChatAll.Count)
            {
                m_ChatAll.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Adds a system line to one whisper conversation, with no sender, time or user number; a null
    /// or empty nickname is ignored and no player record is needed.
    /// </summary>
    public void AddWhisperSystem(string InNickname, string InMessage)
    {
        if (null == m_ChatWhisper || string.IsNullOrEmpty(InNickname))
            return;

        if (false == m_ChatWhisper.ContainsKey(InNickname))
        {
            m_ChatWhisper.Add(InNickname, new List<ChatData>());
        }

        ChatData InChat = new ChatData();
        InChat.m_Type = ChatTab.Whisper;
        InChat.m_Time = string.Empty;
        InChat.m_UserNo = 0;
        InChat.m_Nickname = string.Empty;
        InChat.m_Message = InMessage;
        m_ChatWhisper[InNickname].Add(InChat);
        if (c_MaxCount <= m_ChatWhisper[InNickname].Count)
        {
            m_ChatWhisper[InNickname].RemoveAt(0);
        }

        if (null != m_ChatAll)
        {
            m_ChatAll.Add(InChat);
            if (c_AllMaxCount <= m_ChatAll.Count)
            {
                m_ChatAll.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Files one localized system message under Channel, Clan and Room, creating those tabs if
    /// needed, and in the combined list; a null or empty message is ignored.
    /// </summary>
    public void AddChatSystem( string InMessage )
    {
        if (null == m_ChatNormal || string.IsNullOrEmpty(InMessage))
            return;

        if (false == m_ChatNormal.ContainsKey(ChatTab.Channel))
        {
            m_ChatNormal.Add(ChatTab.Channel, new List<ChatData>());
        }
        if (false == m_ChatNormal.ContainsKey(ChatTab.Clan))
        {
            m_ChatNormal.Add(ChatTab.Clan, new List<ChatData>());
        }
        if (false == m_ChatNormal.ContainsKey(ChatTab.Room))
        {
            m_ChatNormal.Add(ChatTab.Room, new List<ChatData>());
        }

        ChatData InChat = new ChatData();
        // Typed SystemItem though it is filed under three tabs; the one object is shared by every
        // list it enters.
        InChat.m_Type = ChatTab.SystemItem;
        InChat.m_Time = string.Empty;
        InChat.m_UserNo = 0;
        InChat.m_Nickname = string.Empty;
        InChat.m_Message = string.Format(LanguageManager.Instance.Get(ETextCode.CF1_SYSTEM_MESSAGE), InMessage);
        m_ChatNormal[ChatTab.Channel].Add(InChat);
        if (c_MaxCount <= m_ChatNormal[ChatTab.Channel].Count)
        {
            m_ChatNormal[ChatTab.Channel].RemoveAt(0);
        }
        m_ChatNormal[ChatTab.Clan].Add(InChat);
        if (c_MaxCount <= m_ChatNormal[ChatTab.Clan].Count)
        {
            m_ChatNormal[ChatTab.Clan].RemoveAt(0);
        }
        m_ChatNormal[ChatTab.Room].Add(InChat);
        if (c_MaxCount <= m_ChatNormal[ChatTab.Room].Count)
        {
            m_ChatNormal[ChatTab.Room].RemoveAt(0);
        }

        // Also filed into the current whisper conversation, but only while the top-right chat
        // shows the Whisper tab and the normal chat window is visible.
        if ( null != UIManager.Instance.GetChattingTopRight() &&
            UIManager.Instance.GetChattingTopRight().GetCurTab() == ChatTab.Whisper &&
            null != UIManager.Instance.GetNormalChat() &&
            UIManager.Instance.GetNormalChat().IsVisible())
        {
            string sName = ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname();
            if (false == m_ChatWhisper.ContainsKey(sName))
            {
                m_ChatWhisper.Add(sName, new List<ChatData>());
            }
            m_ChatWhisper[sName].Add(InChat);
            if (c_MaxCount <= m_ChatWhisper[sName].Count)
            {
                m_ChatWhisper[sName].RemoveAt(0);
            }
        }

        if (null != m_ChatAll)
        {
            m_ChatAll.Add(InChat);
            if(c_AllMaxCount <= m_ChatAll.Count)
            {
                m_ChatAll.RemoveAt(0);
            }
        }        
    }

    /// <summary>
    /// Returns the stored list itself, not a copy. LAST selects the combined list, Whisper the
    /// current whisper room target's list, and any other tab its own list; null when that key has
    /// never received a message.
    /// </summary>
    public List<ChatData> GetData(ChatTab InTab)
    {
        switch (InTab)
        {
            case ChatTab.LAST: return m_ChatAll;
            case ChatTab.Whisper:
                {
                    if (false == m_ChatWhisper.ContainsKey(GameDocument.Instance.GetWhisperRoomTargetNickname()))
                        return null;
                    return m_ChatWhisper[GameDocument.Instance.GetWhisperRoomTargetNickname()];
                }
            default:
                {
                    if (m_ChatNormal.ContainsKey(InTab) == false)
                        return null;
                    return m_ChatNormal[InTab];
                }
        }
    }
}

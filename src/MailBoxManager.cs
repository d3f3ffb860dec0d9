/*
 * Stores mail received from the server, grouped first by mail group type and then by mail number,
 * and answers count queries per group. Add both stores mail and raises a new-mail alarm event for
 * the gift and item groups. Del removes a single mail, and Clear empties all groups.
 */
using System;
using System.Collections.Generic;
using Nettention.Proud;

/// <summary>
/// MailBases
/// 작성시 서버단에서 보내진 정보를 저장해놓는다. 
/// </summary>
public class MailBoxData
{
    public long                 llMailNo;          // Mail Code
    public byte                 byMailGroupType;    // MailBox Type
    public byte                 byMailType;         // Mail Content
    public byte                 byItemType;         // Item ID.
    public Int32                nItemCode;          // Item Code.
    public byte                 byItemPeriod;       // Item Period.
    public Int32                nItemCount;         // 주는 수량.
    public Int32                nRemainSecond;      // 남은 시간(초).
    public void Set(ShareType.S_MAIL_INFO InInfo)
    {
        llMailNo = InInfo.llMailNo;
        byMailGroupType = InInfo.byMailGroupType;
        byMailType = InInfo.byMailType;
        byItemType = InInfo.byItemType;
        nItemCode = InInfo.nItemCode;
        byItemPeriod = InInfo.byItemPeriod;
        nItemCount = InInfo.nItemCount;
        nRemainSecond = InInfo.nRemainSecond;
    }
}

public class MailBoxManager : ClassSingleton<MailBoxManager>
{
    #region Variable

    /// <summary>
    /// Group type, then mail number; a number received again updates the stored data in place.
    /// </summary>
    private Dictionary<Byte, Dictionary<Int64, MailBoxData>>        m_Mails = new Dictionary<byte, Dictionary<long, MailBoxData>>();

    #endregion
    #region ClassSingleton Method

    protected override void Awake()                                                                                 //객체가 처음 생성될때 생성될 내용
    {
    }
    protected override void OnDestroy()                                                                             //객체가 사라질 때
    {
        if (m_Mails != null)
        {
            foreach (byte Type in m_Mails.Keys)
            {
                m_Mails[Type].Clear();
            }
            Util.DestroyDictionary<Byte, Dictionary<Int64, MailBoxData>>(ref m_Mails);
        }
    }
    #endregion
    #region Method
    /// <summary>
    /// Empties each group but keeps the group keys, so GetMailDatas afterwards returns an empty
    /// dictionary rather than null.
    /// </summary>
    public void Clear()
    {
        foreach (byte Type in m_Mails.Keys)
        {
            m_Mails[Type].Clear();
        }
    }
    public void Add(FastArray<ShareType.S_MAIL_INFO> inMailList)
    {
        Dictionary<Int64, MailBoxData> MailBoxs;
        byte Type = 0;
        for (int i = 0; i < inMailList.Count; ++i)
        {
            Type = inMailList[i].byMailGroupType;
            if (m_Mails.ContainsKey(Type))
            {
                MailBoxs = m_Mails[Type];
            }
            else
            {
                MailBoxs = new Dictionary<Int64, MailBoxData>();
                m_Mails.Add(Type, MailBoxs);
            }
            
            // The alarm fires once for each mail in those groups, before the mail is stored.
            if (Type == (byte)MailGroupType.GiftTab)
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_MAIL_GIFT, true);
            else if (Type == (byte)MailGroupType.ItemTab)
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_MAIL_ITEM, true);
            MailBoxData MailBox;
            if (MailBoxs.ContainsKey(inMailList[i].llMailNo))
            {
                MailBox = MailBoxs[inMailList[i].llMailNo];
            }
            else
            {
                MailBox = new MailBoxData();
                MailBoxs.Add(inMailList[i].llMailNo, MailBox);
            }
            MailBox.Set(inMailList[i]);
        }
    }

    /// <summary>
    /// Nothing happens when the group or the mail number is unknown.
    /// </summary>
    public void Del(ShareType.S_MAIL_BASE_INFO InMailInfo)
    {
        Dictionary<Int64, MailBoxData> MailBoxs;
        MailBoxData MailBox;
        if (m_Mails.TryGetValue(InMailInfo.byMailGroupType, out MailBoxs))
        {
            if (MailBoxs.TryGetValue(InMailInfo.llMailNo, out MailBox))
            {
                MailBoxs.Remove(InMailInfo.llMailNo);
            }
        }
    }
    /// <summary>
    /// Returns the live dictionary, or null for a group that was never added.
    /// </summary>
    public  Dictionary<Int64, MailBoxData>  GetMailDatas( Byte group)
    {
        Dictionary<Int64, MailBoxData>  MailBoxs = null;
        m_Mails.TryGetValue(group, out MailBoxs);
        return MailBoxs;
    }
    public Int32 GetMailCount( Byte group)
    {
        Dictionary<Int64, MailBoxData>  MailBoxs = GetMailDatas(group);
        if (MailBoxs == null)
            return 0;
        return MailBoxs.Count;
    }
    public bool IsAnyMail()
    {
        // Only group values 0, 1 and 2 are checked.
        for (byte type = 0; type < 3; ++type)
        {
            if (0 < GetMailCount(type))
                return true;
        }
        return false;
    }
    #endregion
}

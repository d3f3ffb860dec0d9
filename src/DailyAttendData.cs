/*
 * Stores daily attendance rewards keyed by attendance day, plus the player's current attendance
 * state, both copied from ShareType structures. AddReward fills the reward table, GetReward reads
 * it, and SetAttend records the attended day and the rewarded day.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyAttendRewardData
{
    public byte byAttendDay = 0;
    public byte byItemType = 0;
    public int nItemCode = 0;
    public byte byItemPeriod = 0;
    public int nItemCount = 0;

    public DailyAttendRewardData() { }

    public void Set( ShareType.S_ATTEND_REWARD_TABLE InReward )
    {
        byAttendDay = InReward.byAttendDay;
        byItemType = InReward.byItemType;
        nItemCode = InReward.nItemCode;
        byItemPeriod = InReward.byItemPeriod;
        nItemCount = InReward.nItemCount;
    }
}

public class DailyAttendManager : ClassSingleton<DailyAttendManager>
{
    byte m_AttendDay = 0;
    byte m_AttendRewardDay = 0;

    Dictionary<byte, DailyAttendRewardData> m_RewardDatas = new Dictionary<byte, DailyAttendRewardData>();

    protected override void Awake() { }
    protected override void OnDestroy() 
    {
        Util.DestroyDictionary(ref m_RewardDatas);
    }
    
    public void AddReward( ShareType.S_ATTEND_REWARD_TABLE InReward )
    {
        // A day already present is updated in place through Set, so a reward object returned
        // earlier by GetReward sees the new values.
        if( false == m_RewardDatas.ContainsKey( InReward.byAttendDay ) )
        {
            m_RewardDatas.Add(InReward.byAttendDay, new DailyAttendRewardData());
        }
        m_RewardDatas[InReward.byAttendDay].Set(InReward);
    }

    /// <summary>
    /// Returns null when no reward is registered for that day.
    /// </summary>
    public DailyAttendRewardData GetReward( byte InDay )
    {
        if( m_RewardDatas.ContainsKey(InDay) )
        {
            return m_RewardDatas[InDay];
        }
        return null;
    }

    public void SetAttend(ShareType.S_ATTEND_EVENT_INFO InEvent)
    {
        m_AttendDay = InEvent.byAttendDay;
        m_AttendRewardDay = InEvent.byAttendRewardDay;
    }

    public byte GetAttendDay()
    {
        return m_AttendDay;
    }

    public byte GetAttendRewardDay()
    {
        return m_AttendRewardDay;
    }
}

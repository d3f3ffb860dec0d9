using UnityEngine;

/// <summary>
/// Inventory record for one owned item. Remaining time is counted locally from the last server
/// value, so it drifts with the client clock, not with server ticks.
/// </summary>
public class InvenDB
{
    public int m_ItemCode;                  //무기, 예비무기, 방탄복, 방어구, 방탄복팩, 방어구팩은 코드번호를 갖는다.
    public bool m_bPeriod;
    public bool m_bNew;
    public int m_Count;                     //개수만 있는 아이템에 대한 정보
    public int m_PeriodCount;
    public int m_PeriodTotalDay;
    public bool m_bEquip;                   //로비에서 보여주기 위한 장비번호
    public bool m_bExtend;                  // 연장가능/불가능 여부
    public bool m_bActive;
    public bool m_bInfinity;
    private int m_nRemainSecond = 0;        // 기간제 연장 대비
    private float m_fRefrshTime = -1.0f;    //m_nRemainSecond수치가 변경되는 시간을 체크하도록한다.
    public bool m_bNoneUse;                 // 사용하지 않는 방어구 구분 

    public InvenDB()
    {
        m_ItemCode = -1;
        m_bPeriod = false;
        m_bNew = false;
        m_Count = 0;
        m_PeriodCount = 0;
        m_PeriodTotalDay = 0;
        m_bEquip = false;
        m_bExtend = true;
        m_bActive = true;
        m_bInfinity = false;
        m_nRemainSecond = 0;
        m_fRefrshTime = -1.0f;
        m_bNoneUse = false;
    }

    /// <summary>
    /// int.MaxValue marks an unlimited item; any other value restarts the local countdown from now.
    /// </summary>
    public void SetRemainTime(int remainSecond)
    {
        if (remainSecond == int.MaxValue)
        {
            m_bInfinity = true;
            // -1 means no countdown is running; GetRemainTime never reads it while m_bInfinity is
            // set.
            m_fRefrshTime = -1.0f;
        }
        else
        {
            m_bInfinity = false;
            m_fRefrshTime = Time.realtimeSinceStartup;
        }        
        m_nRemainSecond = remainSecond;
    }

    /// <summary>
    /// Returns int.MaxValue for unlimited items, -1 for unused armour, otherwise seconds left.
    /// Example: 600 set 125.7 seconds ago gives 600 - 125 = 475. The result can go negative once
    /// expired.
    /// </summary>
    public int GetRemainTime()
    {
        if (m_bInfinity)
        {
            return int.MaxValue;
        }

        // This is checked after the infinity test, so an unlimited item flagged as unused still
        // reports int.MaxValue.
        if (m_bNoneUse)
        {
            return -1;
        }


        return m_nRemainSecond - (int)(Time.realtimeSinceStartup - m_fRefrshTime);
    }
}

/// <summary>
/// Period or count grant for one item; the copy constructor copies all three fields.
/// </summary>
public class PeriodItemDB
{
    public int m_ItemCode;      // [무기(코드,기간), 장비(코드,기간), 물약(코드,기간), 그라나드(코드,기간)*3, 방탄복(코드,기간), 방어구(코드,기간), 낫(코드,기간), 마법봉(코드,기간) 무기팩권한 (코드,기간), 방어구팩권한 (코드,기간) 
    public byte m_byPeriod;     // 물약 :  10, 20, 30개        #2049,3049,4049
    public int m_Count;

    public PeriodItemDB()
    {
        m_ItemCode = -1;
        m_byPeriod = 0;
        m_Count = 0;
    }

    public PeriodItemDB(PeriodItemDB origin)
    {
        m_ItemCode = origin.m_ItemCode;
        m_byPeriod = origin.m_byPeriod;
        m_Count = origin.m_Count;
    }
}

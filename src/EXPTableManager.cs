/*
 * Reads the EXPTable script into a grade-to-total-experience map and tracks the highest grade
 * seen, for lookups once LoadScript has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class EXPTableManager : ClassSingleton<EXPTableManager>
{
    #region Variables

    ParserXML			m_ParserXML;

    /// <summary>
    /// Starts at 0, so it only rises for positive grades; with no rows loaded GetMaxGrade returns
    /// 0.
    /// </summary>
    int					m_MaxGrade = 0;
    Dictionary<int, long>	m_DicTable = new Dictionary<int, long>();

    #endregion

    #region Singleton

    protected override void OnDestroy()
    {
        if(null != m_DicTable)
            m_DicTable.Clear();
    }

    protected override void Awake()
    {
        Instance.m_ParserXML = new ParserXML();
    }

    #endregion

    #region Script

    public void LoadScript()
    {
        if (null == m_ParserXML)
            return;

        if(true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("EXPTable")))
        {
            int count = m_ParserXML.GetCount();
            for(int i = 0; i < count; ++i)
            {
                // Total is read as an int and widened to long when stored.
                int grade		= m_ParserXML.GetDataInt(i, "Grade");
                int totalexp	= m_ParserXML.GetDataInt(i, "Total");

                // A repeated Grade keeps the later row's Total and logs the clash.
                if(false == m_DicTable.ContainsKey(grade))
                    m_DicTable.Add(grade, totalexp);
                else
                {
                    m_DicTable[grade] = totalexp;
                    Logger.on("[EXPTableManager] already grade." + grade.ToString() + " / " + totalexp.ToString());
                }

                // max grade
                if (m_MaxGrade < grade)
                    m_MaxGrade = grade;
            }
        }

        m_ParserXML.Clear();
    }
    #endregion

    #region Func

    // InGrade 에 해당하는 총 경험치 반환
    public long GetTotalEXP(int InGrade)
    {
        if(true == m_DicTable.ContainsKey(InGrade))
            return m_DicTable[InGrade];

        // An unknown grade yields long.MaxValue, a total no experience amount can reach.
        return long.MaxValue;
    }

    public int GetMaxGrade()
    {
        return m_MaxGrade;
    }

    #endregion
}

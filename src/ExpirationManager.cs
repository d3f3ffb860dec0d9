/*
 * Holds item codes added one at a time, which callers read back and clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpirationManager : ClassSingleton<ExpirationManager>
{
    protected override void Awake()
    {
    }

    protected override void OnDestroy()
    {
        Util.DestroyList(ref m_Datas);
    }

    #region Variables

    List<int> m_Datas = new List<int>();

    #endregion

    #region functions

    public void Add(int InItemCode)
    {
        m_Datas.Add(InItemCode);
    }

    public void Clear()
    {
        m_Datas.Clear();
    }

    /// <summary>
    /// Returns the live list, so a caller's changes show up here.
    /// </summary>
    public List<int> GetData()
    {
        return m_Datas;
    }
    #endregion
}

/*
 * Ranking row for another user: Set starts a coroutine that, if the ranking UI set is assigned,
 * first waits for Util.CoApplyAtlas on this object and only then passes the data to it. OnDestroy
 * clears that set.
 */
using System.Collections;
using UnityEngine;

public class ListItem_OtherUserRank : ListItemBase
{
    [SerializeField]
    RankingUISet m_MyDatas = null;

    #region END PROCESS
    void OnDestroy()
    {
        if (m_MyDatas != null)
        {
            m_MyDatas.Clear();
        }
        m_MyDatas = null;
    }
    #endregion

    #region INTERFACE
    public void Set(RankingData InData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);
        StartCoroutine(CoSet(InData));
    }

    IEnumerator CoSet(RankingData InData)
    {
        if (m_MyDatas != null)
        {
            yield return StartCoroutine(Util.CoApplyAtlas(gameObject, this));
            m_MyDatas.SetData(InData);
        }
        yield break;
    }
    #endregion
}

/*
 * Builds a language list in an NGUI wrap-content scroll view. After the list-item prefab's asset
 * bundle has loaded, it creates a fixed pool of item objects, binds the item data to them, sorts
 * and repositions them, and one frame later decides whether dragging is locked. The wrap content
 * calls ChangeCard to rebind a pooled object whenever it scrolls into a new data index.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanguageDB
{
    /// <summary>
    /// Index passed to ListItem_Language.Set when ChangeCard rebinds an item.
    /// </summary>
    public int m_Index;
}

public class Option_LanguageTab : UIBase
{
    [SerializeField] UIScrollView m_ScrollView;
    [SerializeField] UIWrapContent m_WrapContent;

    const int m_MinItemCount = 24;		//셋트가 변할 경우만 지정해서 변경해준다.
    const int m_MinMoveCount = 18;		//스크롤 개수 이하인 경우 스크롤 자동 잠금

    /// <summary>
    /// Holds the most recently created pool object; only MakeListPrefabs uses it.
    /// </summary>
    GameObject inst;

    List<LanguageDB> m_ItemDatas = new List<LanguageDB>();
    List<GameObject> m_ItemObjs = new List<GameObject>();

    private const string PrefabName = "ListItem_Language";

    void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    IEnumerator CoLoadListItem()
    {
        // MakeListPrefabs fetches the prefab from ResourceLoader using this same bundle name and
        // path, so the load is awaited before RefreshList runs as a nested coroutine.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", PrefabName));

        yield return RefreshList();
    }

    IEnumerator RefreshList()
    {
        if (null == m_WrapContent)
        {
            yield break;
        }

        // 리스트 데이터 초기화
        m_ItemDatas.Clear();

	    m_WrapContent.minIndex = 0;
        // The range follows the data count, so an empty list gives maxIndex -1.
        m_WrapContent.maxIndex = m_ItemDatas.Count - 1;

        //ItemDatas를 refresh시키는 delegate
        m_WrapContent.onInitializeItem = ChangeCard;

        MakeListPrefabs();

        //데이터 정렬 후 갱신
        InsertInitData();

        SortAndResetPos();

        // Yielding a plain value waits one frame before the drag-lock check.
        yield return true;

        //스크롤 체크
        if (m_ItemDatas.Count < m_MinMoveCount)
        {
            // Fewer than 18 entries lets the scroll view disable dragging when the content fits.
            m_ScrollView.disableDragIfFits = true;
        }
        else
        {
            m_ScrollView.disableDragIfFits = false;
        }
    }

    void MakeListPrefabs()
    {
        GameObject pfListItem = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/" + PrefabName);
        if (null != pfListItem)
        {
            Transform parent = m_WrapContent.transform;
            for (int i = 0; i < m_MinItemCount; i++)
            {
                inst = GameObject.Instantiate(pfListItem, Vector3.zero, Quaternion.identity) as GameObject;
                if (null != inst)
                {
                    inst.SetActive(false);
                    // The "_i" suffix gives each pooled object a distinct name for
                    // SortAlphabetically to order.
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    inst.transform.parent = parent;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;
                    m_ItemObjs.Add(inst);
                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }
        }
    }

    void SortAndResetPos()
    {
        m_WrapContent.SortAlphabetically();
        m_WrapContent.WrapContent();
        m_ScrollView.ResetPosition();
    }

    void InsertInitData()
    {
        for (int i = 0; i < m_ItemObjs.Count; i++)
        {
            // Only as many pooled objects as there are data entries are bound and activated; the
            // rest stay inactive.
            if (i > m_ItemDatas.Count - 1)
            {
                return;
            }

            m_ItemObjs[i].GetComponent<ListItem_Language>().Set(i, m_ScrollView);
            m_ItemObjs[i].SetActive(true);

        }
    }

    void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        // Real indices beyond the data are ignored, so the pooled object keeps its previous
        // binding.
        if (InRealIndex > m_ItemDatas.Count - 1)
        {
            return;
        }
        
        InItemObj.GetComponent<ListItem_Language>().Set(m_ItemDatas[InRealIndex].m_Index, m_ScrollView);
    }
}

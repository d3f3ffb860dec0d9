/*
 * Scrolling list of expiration entries, built on a UIWrapContent that reuses a fixed pool of item
 * objects. Start loads the item prefab from the asset bundle, then builds the pool and fills it
 * for the first time. Later refreshes from OnEnable, RefreshLabel or RefreshUI only reload the
 * data and re-sort the items. Every path copies ExpirationManager's data into m_Datas, which
 * ChangeCard reads whenever the wrap content asks an item to show a given index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExpirationListPanel : UIBase {
    [SerializeField] private UIScrollView m_ScrollView;
    [SerializeField] private UIWrapContent m_WrapContent;

    /// <summary>
    /// With fewer entries than this, the scroll view turns off dragging when the content fits.
    /// </summary>
    private const int m_MinMoveCount = 7;

	void Start()
	{
        StartCoroutine(CoLoadListItem());
	}

	void OnEnable()
	{
        // Skips the refresh until the scene reports its UI as loaded, because the first fill comes
        // from Start after the prefab has loaded.
        if (null == GameDocument.Instance.GetScene() || !GameDocument.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        StartCoroutine(RefreshExpirationUI(false));
	}

    /// <summary>
    /// Size of the pooled item set; maxIndex never falls below this value minus one.
    /// </summary>
    int m_MinItemCount = 12;
    GameObject inst;
    List<int> m_Datas = new List<int>();

    IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Expiration"));

        // 최초 1회 리스트 갱신
        yield return StartCoroutine(RefreshExpirationPanelList());
    }

    public override void RefreshLabel()
    {
        if (isActiveAndEnabled)
        {
            // A moveless refresh keeps the current scroll position instead of resetting it.
            StartCoroutine(RefreshExpirationUI(true));
        }
    }

    IEnumerator RefreshExpirationPanelList()
    {
        // This is checked before the wait indicator is shown, so an early exit does not leave the
        // indicator on screen.
        if (null == m_WrapContent || null == m_ScrollView)
        {
            yield break;
        }

        WaitProgress.Instance.Show();

        m_Datas.Clear();


        List<int> lists;

        lists = ExpirationManager.Instance.GetData();
        if (null == lists || 0 >= lists.Count)
        {
        }
        else
        {
            
            for (int i = 0, imax = lists.Count; i < imax; ++i)
            {
                m_Datas.Add(lists[i]);
            }
            
        }

        m_WrapContent.minIndex = 0;     // wrapcontent 에서 건드리지 않게 설정한다.

        // maxIndex is the larger of the pool size and the data count, minus one. For example, 5
        // entries give 11 and 20 entries give 19. ChangeCard hides any index past the data.
        if (m_MinItemCount > m_Datas.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_Datas.Count - 1;
        }

        yield return StartCoroutine(MakeListPrefabs());
        
        // The initialize callback is hooked only after the pool exists. Sorting and resetting the
        // position then lay the items out and call it.
        m_WrapContent.onInitializeItem = ChangeCard;

        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();

        // 7개 이상일 때만 움직이도록 해준다.
        if (m_Datas.Count < m_MinMoveCount)
        {
            m_ScrollView.disableDragIfFits = true;
        }
        else
        {
            m_ScrollView.disableDragIfFits = false;
        }

        WaitProgress.Instance.Hide();
    }

    IEnumerator MakeListPrefabs()
    {
        GameObject obj = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Expiration");
        if (null != obj)
        {
            Transform parent = m_WrapContent.transform;

            // Each copy is named with its pool index and parented under the wrap content with a
            // reset local transform. It stays inactive until ChangeCard fills it, and a coroutine
            // applies the atlas to each instance.
            for (int i = 0; i < m_MinItemCount; ++i)
            {
                inst = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;

                if (null != inst)
                {
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    inst.transform.parent = parent;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;

                    inst.SetActive(false);

                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }   
        }
        

        yield break;
    }

    /// <summary>
    /// The wrap content calls this with the real data index for an item. An index outside m_Datas
    /// sets the item to -1 and hides it; any other index binds that entry and keeps the item
    /// visible.
    /// </summary>
    void ChangeCard(GameObject InItemObj, int InWrapIndex , int InRealIndex)
    {
        
        if (null == InItemObj || null == m_ScrollView)
        {
            return;
        }

        ListItem_Expiration pComponent = InItemObj.GetComponent<ListItem_Expiration>();
        if (null == pComponent)
        {
            return;
        }

        InItemObj.SetActive(true);

        int CurIndex = InRealIndex;
        if (null == m_Datas || 0 > CurIndex || m_Datas.Count <= CurIndex )
        {
            pComponent.Set(-1, m_ScrollView);
            InItemObj.SetActive(false);
        }
        else
        {
            pComponent.Set(m_Datas[CurIndex], m_ScrollView);
        }
    }

    IEnumerator RefreshExpirationUI(bool InMoveless)
    {
        if (null == m_WrapContent)
        {
            yield break;
        }

        WaitProgress.Instance.Show();

        m_Datas.Clear();

        List<int> lists = ExpirationManager.Instance.GetData();
        // An empty result leaves minIndex and maxIndex as they were. Because m_Datas has been
        // cleared, ChangeCard then hides every item.
        if (null == lists || 0 == lists.Count)
        {
        }
        else
        {
            for (int i = 0, imax = lists.Count; i < imax; ++i)
            {
                m_Datas.Add(lists[i]);
            }

            m_WrapContent.minIndex = 0;     // wrapcontent 에서 건드리지 않게 설정한다.

            if (m_MinItemCount > m_Datas.Count)
            {
                m_WrapContent.maxIndex = m_MinItemCount - 1;
            }
            else
            {
                m_WrapContent.maxIndex = m_Datas.Count - 1;
            }
        }

        // A normal refresh re-sorts and scrolls back to the top; a moveless one repositions the
        // items but keeps the scroll offset.
        if (false == InMoveless)
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }
        else
        {
            m_WrapContent.SortBasedMoveless();
        }

        // 7개 이상일 때만 움직이도록 해준다.
        if (m_Datas.Count < m_MinMoveCount)
        {
            m_ScrollView.disableDragIfFits = true;
        }
        else
        {
            m_ScrollView.disableDragIfFits = false;
        }

        WaitProgress.Instance.Hide();
    }

    public void RefreshUI()
    {
        if (false == isActiveAndEnabled)
        {
            return;
        }

        StartCoroutine(RefreshExpirationUI(false));
    }
}

/*
 * Shows the player's weapons for the tab currently chosen in the weapon top-right UI, as a
 * scrolling list on NGUI's UIWrapContent. The wrap content reuses a fixed pool of 8 card objects.
 * Start first loads the card prefab from the asset bundle and then runs the first build. The first
 * build collects the InvenDB entries, sorts them, sets the wrap index range, creates the pool and
 * hooks ChangeCard. Later refreshes come from enabling, a tab change or item and equip events.
 * They rebuild only the data list, and the moveless form keeps the scroll position. The wait
 * indicator covers each rebuild.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class WeaponListPanel : UIBase
{
    // ********************************************************
    // Unity Function
    // ********************************************************
    
    void Awake()
    {
        // The listeners live from Awake to OnDestroy, so they stay registered while the panel is
        // hidden. The handlers check isActiveAndEnabled for that reason.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshWeapon);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_ACTIVE_ITEM, OnRefreshWeapon);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, OnChangeWeapon);
    }

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshWeapon);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_ACTIVE_ITEM, OnRefreshWeapon);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, OnChangeWeapon);

        m_ScrollView = null;
        m_WrapContent = null;

        Util.DestroyList<InvenDB>(ref m_WeaponDBs);

        Util.DestroyList<GameObject>(ref m_EquipWeaponObjs);
    }

    /// <summary>
    /// Before the scene's UI has loaded, nothing is refreshed; after that, showing the panel always
    /// rebuilds it and resets the scroll position.
    /// </summary>
    void OnEnable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        StartCoroutine(RefreshWeaponCardsUI(false));

    }

    /// <summary>
    /// Hiding the panel clears m_bNew on every listed entry, so items count as new only until the
    /// first time the list is closed.
    /// </summary>
    void OnDisable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        for (int i = 0; i < m_WeaponDBs.Count; ++i)
        {
            m_WeaponDBs[i].m_bNew = false;
        }
    }
    
    void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    /// <summary>
    /// The bundle load is awaited first, because MakeListPrefabs reads the same prefab back through
    /// ResourceLoader. If that lookup returns null, no card objects are made.
    /// </summary>
    IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Weapon"));
        yield return StartCoroutine(RefreshWeaponListPanelList());
    }

    // ********************************************************
    // loading
    // ********************************************************
    public override void RefreshLabel()
    {
        StartCoroutine(RefreshWeaponCardsUI(true));
    }

	// 카드 목록 집중해서 보는 UI
    IEnumerator RefreshWeaponListPanelList()
    {
        // Without the serialized wrap content or scroll view the build is skipped entirely, before
        // the wait indicator is shown.
        if (null == m_WrapContent || null == m_ScrollView)
        {
            yield break;
        }
        WaitProgress.Instance.Show();
        m_WeaponDBs.Clear();

        ItemGroupOne group = UIManager.Instance.GetWeaponTopRight().GetCurTab();
        List<ItemTableData> list = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(group);
        if (null == list || list.Count == 0)
        {
            WaitProgress.Instance.Hide();
            yield break;
        }
        int nCount = list.Count;
        for (int i = 0; i < nCount; ++i)
        {
            // Table items the player does not own have no InvenDB and are left out.
            InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(list[i].m_ItemCode);
            if (null != invenDB)
            {
                m_WeaponDBs.Add(invenDB);
            }
        }
        
        m_WeaponDBs.Sort(new ItemWeaponSort());

        m_WrapContent.minIndex = 0;
        // The index range is never smaller than the pool. For example, 3 weapons give maxIndex 7,
        // so slots 3 to 7 show empty cards, while 12 weapons give maxIndex 11.
        if (m_MinItemCount > m_WeaponDBs.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_WeaponDBs.Count - 1;
        }

        // 목록 아이템 생성
        yield return StartCoroutine(MakeListPrefabs());
        // The callback is set only after the pool exists. SortAlphabetically then positions the
        // children, and the callback fills each one.
        m_WrapContent.onInitializeItem = ChangeCard;
        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();
        
        // With fewer than 6 entries the list fits, so dragging is turned off.
        if (m_WeaponDBs.Count < m_MinMoveCount)
        {
            m_ScrollView.disableDragIfFits = true;
        }
        else
        {
            m_ScrollView.disableDragIfFits = false;
        }
        WaitProgress.Instance.Hide();
    }

    /// <summary>
    /// Creates the pool of m_MinItemCount inactive cards under the wrap content and names them with
    /// a suffix _0 to _7. ChangeCard activates each card on first use. Each card's atlas is applied
    /// in its own coroutine, which is not awaited.
    /// </summary>
    IEnumerator MakeListPrefabs()
    {
        GameObject goModel = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Weapon");
        if (null != goModel)
        {
            Transform trParentWrapContent = m_WrapContent.transform;

            for (int i = 0; i < m_MinItemCount; ++i)
            {
                inst = UnityEngine.Object.Instantiate(goModel, Vector3.zero, Quaternion.identity) as GameObject;
                if (null != inst)
                {
                    inst.SetActive(false);
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    inst.transform.parent = trParentWrapContent;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;

                    m_EquipWeaponObjs.Add(inst);

                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }
            
        }
        yield break;
    }

    IEnumerator RefreshWeaponCardsUI(bool InMoveless)
    {
        if (null == m_WrapContent)
        {
            yield break;
        }
        WaitProgress.Instance.Show();
        // Waits one frame after showing the indicator, so it can appear before the rebuild.
        yield return true;

        m_WeaponDBs.Clear();

        ItemGroupOne group = UIManager.Instance.GetWeaponTopRight().GetCurTab();

        List<ItemTableData> list = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(group);
        if (null == list || list.Count == 0)
        {
            WaitProgress.Instance.Hide();
            yield break;
        }
        
        // 소비성 아이템의 경우 개수가 0이하인것은 보여주지 않는다
        int nCount = list.Count;
        for (int i = 0; i < nCount; ++i)
        {
            InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(list[i].m_ItemCode);
            if (null != invenDB)
            {
                // Only the throwable tab drops entries whose count is zero or less.
                if (ItemGroupOne.WeaponThrow == group && 0 >= invenDB.m_PeriodCount)
                {
                    continue;
                }

                m_WeaponDBs.Add(invenDB);
            }
        }

        m_WeaponDBs.Sort(new ItemWeaponSort());

        m_WrapContent.minIndex = 0;
        if (m_MinItemCount > m_WeaponDBs.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_WeaponDBs.Count - 1;
        }

        //한 번 클릭한 탭은 리스트의 인덱스를 안 바꾸고 Move()로 처리하여 자연스럽게 UI를 처리합니다.
        if (InMoveless)
        {
            m_WrapContent.SortBasedMoveless(); // 이건 리스트의 인덱스를 안 바꾼다.
        }
        else
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }
        yield return true;

        WaitProgress.Instance.Hide();
    }

    /// <summary>
    /// Called by the wrap content for each card slot with the data index. An index outside
    /// m_WeaponDBs passes null to Set, which leaves an empty card. With 3 weapons, for instance,
    /// indexes 3 to 7 come out empty, and only filled cards load a thumbnail.
    /// </summary>
    void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
        {
            return;
        }
        
        InItemObj.SetActive(true);

        ListItem_Weapon card = InItemObj.GetComponent<ListItem_Weapon>();
        if (null == card)
        {
            return;
        }

        int nIndex = InRealIndex;
        // 인벤토리 밖의 영역은 비게 한다
        if (null == m_WeaponDBs || 0 > nIndex || m_WeaponDBs.Count <= nIndex)
        {
            card.Set(null);
        }
        else
        {
            card.Set(m_WeaponDBs[nIndex]);
            card.LoadThumbnail();
        }
    }

    // ********************************************************
    // public function
    // ********************************************************

    public void ChangeTab()
    {
        StartCoroutine(RefreshWeaponCardsUI(false));
    }

    /// <summary>
    /// Events that arrive while the panel is hidden are ignored; the full refresh in OnEnable
    /// covers them once the panel shows again.
    /// </summary>
    public void OnChangeWeapon(object inEquip)
    {
        if (false == isActiveAndEnabled)
        {
            return;
        }
        StartCoroutine(RefreshWeaponCardsUI(true));
    }

    public void OnRefreshWeapon(object inEquip)
    {
        if (false == isActiveAndEnabled)
        {
            return;
        }
        StartCoroutine(RefreshWeaponCardsUI(true));
    }

    // ********************************************************
    // Variable
    // ********************************************************

    [SerializeField]
    private UIScrollView m_ScrollView = null;
    [SerializeField]
    private UIWrapContent m_WrapContent = null;

    /// <summary>
    /// Rebuilt on every refresh and indexed by the data index in ChangeCard.
    /// </summary>
    private List<InvenDB> m_WeaponDBs = new List<InvenDB>();

    // InitList
    const int m_MinItemCount = 8;
    /// <summary>
    /// Below this entry count, the first build turns off dragging.
    /// </summary>
    const int m_MinMoveCount = 6;
    /// <summary>
    /// Holds the pooled card objects created in MakeListPrefabs, which are handed to
    /// Util.DestroyList in OnDestroy.
    /// </summary>
    List<GameObject> m_EquipWeaponObjs = new List<GameObject>();
    GameObject inst;
}

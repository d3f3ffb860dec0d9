/*
 * Lists in play only the weapons marked active for the tab chosen in the weapon top-right UI. The
 * list scrolls on NGUI's UIWrapContent, which reuses a pool of 10 in-game card objects. Start
 * loads the in-game card prefab from the asset bundle, then does the first build. That build
 * filters and sorts the InvenDB entries, sets the wrap index range, creates the pool and hooks
 * ChangeCard. Enabling the panel, a tab change and equip-change events rebuild only the data list,
 * and the moveless form keeps the scroll position.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class WeaponListPanel_InGame : UIBase
{
    // ********************************************************
    // Unity Function
    // ********************************************************

    void Awake()
    {
        // Registered from Awake until OnDestroy, so it also fires while the panel is hidden.
        // OnChangeWeapon ignores it then.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, OnChangeWeapon);
    }

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, OnChangeWeapon);

        m_ScrollView = null;
        m_WrapContent = null;

        Util.DestroyList<InvenDB>(ref m_EquipWeaponDatas);

        Util.DestroyList<GameObject>(ref m_EquipWeaponObjs);
    }

    /// <summary>
    /// Once the scene UI is loaded, each show does a full refresh that resets scroll position.
    /// </summary>
    void OnEnable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        StartCoroutine(RefreshWeaponCardsUI(false));
    }

    void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    /// <summary>
    /// The bundle load must finish first, because MakeListPrefabs reads the prefab back by the same
    /// bundle and path.
    /// </summary>
    IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Weapon_InGame"));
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
        if (null == m_WrapContent || null == m_ScrollView)
        {
            yield break;
        }
        WaitProgress.Instance.Show();
        m_EquipWeaponDatas.Clear();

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
            InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(list[i].m_ItemCode);
            // Only entries flagged m_bActive are listed. Owned but inactive weapons do not appear
            // in game.
            if (null != invenDB && true == invenDB.m_bActive)
            {
                m_EquipWeaponDatas.Add(invenDB);
            }
        }
        m_EquipWeaponDatas.Sort(new ItemWeaponSort());

        m_WrapContent.minIndex = 0;
        // For example, 4 active weapons give maxIndex 9, so 10 slots show with 6 empty, and 14
        // give maxIndex 13.
        if (m_MinItemCount > m_EquipWeaponDatas.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_EquipWeaponDatas.Count - 1;
        }

        // 목록 아이템 생성
        yield return StartCoroutine(MakeListPrefabs());
        // Hooked after the pool exists, so SortAlphabetically can lay out and fill every card.
        m_WrapContent.onInitializeItem = ChangeCard;
        m_WrapContent.SortAlphabetically();

        m_ScrollView.ResetPosition();

        
        // Fewer than 6 entries turns dragging off.
        if (m_EquipWeaponDatas.Count < m_MinMoveCount)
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
    /// Makes m_MinItemCount inactive copies of the in-game card under the wrap content with
    /// suffixes _0 to _9. Atlas coroutines run without being awaited.
    /// </summary>
    IEnumerator MakeListPrefabs()
    {
        GameObject goModel = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Weapon_InGame");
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
        // One frame passes before the rebuild, so the indicator can draw.
        yield return true;

        m_EquipWeaponDatas.Clear();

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
            InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(list[i].m_ItemCode);
            if (null != invenDB && true == invenDB.m_bActive)
            {
                m_EquipWeaponDatas.Add(invenDB);
            }
        }

        m_EquipWeaponDatas.Sort(new ItemWeaponSort());

        m_WrapContent.minIndex = 0;
        if (m_MinItemCount > m_EquipWeaponDatas.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_EquipWeaponDatas.Count - 1;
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
    /// Fills the card at the given data index. Out-of-range slots get Set(null) and stay empty, and
    /// only filled cards load their thumbnail.
    /// </summary>
    void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
        {
            return;
        }

        InItemObj.SetActive(true);

        ListItem_Weapon_InGame card = InItemObj.GetComponent<ListItem_Weapon_InGame>();
        if (null == card)
        {
            return;
        }

        int nIndex = InRealIndex;
        // 인벤토리 밖의 영역은 비게 한다
        if (null == m_EquipWeaponDatas || 0 > nIndex || m_EquipWeaponDatas.Count <= nIndex)
        {
            card.Set(null);
        }
        else
        {
            card.Set(m_EquipWeaponDatas[nIndex]);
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
    /// Hidden panels skip the rebuild. OnEnable brings the list up to date when the panel is shown.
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
    /// Rebuilt on each refresh. ChangeCard reads it by data index.
    /// </summary>
    private List<InvenDB> m_EquipWeaponDatas = new List<InvenDB>();

	// InitList
	const int m_MinItemCount = 10;
	/// <summary>
	/// Under this count, the first build disables dragging.
	/// </summary>
	const int m_MinMoveCount = 6;
	/// <summary>
	/// The pooled cards from MakeListPrefabs, passed to Util.DestroyList in OnDestroy.
	/// </summary>
	List<GameObject> m_EquipWeaponObjs = new List<GameObject>();
	GameObject inst;
}

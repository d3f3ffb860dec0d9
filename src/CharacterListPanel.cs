/*
 * Shows the player's owned character items in a recycled scrolling list. On Start it loads the row
 * prefab from the "Patch" bundle, builds the data list, creates eight reusable rows under the wrap
 * content and hooks ChangeCard so each row is filled when the wrap content asks for a real index.
 * Later refreshes (enable, tab change, label refresh, inventory and equip events) rebuild the same
 * m_CharacterDBs list and re-sort the existing rows without creating new ones. The three event
 * listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterListPanel : UIBase
{
    [SerializeField]
    private UIScrollView m_ScrollView;

    [SerializeField]
    private UIWrapContent m_WrapContent;

    /// <summary>
    /// Filtered and sorted inventory entries. ChangeCard indexes into this list by real index, so
    /// it must be rebuilt before the wrap content re-sorts.
    /// </summary>
    private List<InvenDB> m_CharacterDBs = new List<InvenDB>();
    /// <summary>
    /// This is both the number of row objects created and the smallest index span given to the wrap
    /// content. With 3 characters, maxIndex is still 7 and rows 3 to 7 are shown empty.
    /// </summary>
    private const int m_MinItemCount = 8;
    private List<GameObject> m_CharacterObjs = new List<GameObject>();
    /// <summary>
    /// Holds only the most recently instantiated row; all rows are kept in m_CharacterObjs.
    /// </summary>
    GameObject inst = null;
    /// <summary>
    /// Below this many characters, dragging is disabled when the content fits in the view.
    /// </summary>
    private const int m_MinMoveCount = 6;

    private void Awake()
    {
        // Refresh and remove events share one handler, which re-reads the list and keeps the
        // scroll position.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshCharacter);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_ACTIVE_ITEM, OnRefreshCharacter);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, OnChangeCharacter);

    }

    private void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshCharacter);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_ACTIVE_ITEM, OnRefreshCharacter);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, OnChangeCharacter);
        m_ScrollView = null;
        m_WrapContent = null;

        Util.DestroyList<InvenDB>(ref m_CharacterDBs);
        Util.DestroyList<GameObject>(ref m_CharacterObjs);
    }

    private void OnEnable()
    {
        // Skipped while the scene UI is still loading; in that case the first fill comes from
        // Start through CoLoadListItem.
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI == false)
        {
            return;
        }
        
        StartCoroutine(RefreshCharacterCardsUI());
    }

    private void OnDisable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI == false)
        {
            return;
        }

        // Clears the new flag on every listed entry when the panel closes, so those entries are no
        // longer marked new on the next viewing.
        for(int i = 0; i < m_CharacterDBs.Count; ++i)
        {
            m_CharacterDBs[i].m_bNew = false;
        }
    }

    private void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    private IEnumerator CoLoadListItem()
    {
        // The prefab must be loaded before MakeListPrefabs fetches it from ResourceLoader.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Character"));

        yield return StartCoroutine(RefreshCharListPanelList());
    }

    public override void RefreshLabel()
    {
        StartCoroutine(RefreshCharacterCardsUI(true));
    }

    /// <summary>
    /// First full build. It uses the same filtering as RefreshCharacterCardsUI, then creates the
    /// rows and hooks ChangeCard. Every exit after Show also hides the wait indicator.
    /// </summary>
    IEnumerator RefreshCharListPanelList()
    {
        if (null == m_WrapContent)
        {
            yield break;
        }

        WaitProgress.Instance.Show();

        m_CharacterDBs.Clear();

        List<ItemTableData> infoList = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(ItemGroupOne.Character);

        if (null == infoList || 0 == infoList.Count)
        {
            WaitProgress.Instance.Hide();
            yield break;
        }

        InvenDB invenDB = null;
        int infoCount = infoList.Count;
        for (int i = 0; i < infoCount; ++i)
        {
            if (null == infoList[i])
            {
                continue;
            }

            // Items with a zero pair code are left out of the list.
            if (0 == infoList[i].m_PairItemCode)
            {
                continue;
            }

            // Only characters that have an inventory entry are listed; table items without one are
            // skipped.
            invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(infoList[i].m_ItemCode);
            if (null == invenDB)
            {
                continue;
            }

            m_CharacterDBs.Add(invenDB);
        }

        m_CharacterDBs.Sort(new ItemCharacterSort());

        m_WrapContent.minIndex = 0;
        // maxIndex never drops below 7, so the wrap content always spans at least the eight rows.
        // With 12 characters the span is 0 to 11.
        if (m_MinItemCount > m_CharacterDBs.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_CharacterDBs.Count - 1;
        }


        yield return StartCoroutine(MakeListPrefabs());

        // ChangeCard is hooked only after the rows exist; SortAlphabetically then makes the wrap
        // content fill each row through it.
        m_WrapContent.onInitializeItem = ChangeCard;

        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();
        if (m_CharacterDBs.Count < m_MinMoveCount)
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
        // If the prefab is not loaded, no rows are made and the list shows nothing.
        GameObject listItem = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Character");
        if (null != listItem)
        {
            Transform parent = m_WrapContent.transform;

            for (int i = 0; i < m_MinItemCount; ++i)
            {
                inst = Instantiate<GameObject>(listItem, Vector3.zero, Quaternion.identity);

                if (null != inst)
                {
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    // The local transform is reset after parenting so each row starts at the
                    // parent's origin before the wrap content lays it out.
                    inst.transform.parent = parent;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;

                    m_CharacterObjs.Add(inst);
                    
                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Rebuilds the data without creating rows. InMoveless true keeps the current scroll position
    /// (label refresh, events); false resets to the top (enable, tab change).
    /// </summary>
    IEnumerator RefreshCharacterCardsUI(bool InMoveless = false)
    {
        if (null == m_WrapContent)
        {
            yield break;
        }

        WaitProgress.Instance.Show();

        // Waits one frame before reading the inventory.
        yield return true;

        m_CharacterDBs.Clear();

        List<ItemTableData> infoList = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(ItemGroupOne.Character);

        if (null == infoList || 0 == infoList.Count)
        {
            WaitProgress.Instance.Hide();
            yield break;
        }

        int infoCount = infoList.Count;
        InvenDB invenDB = null;
        for (int i = 0; i < infoCount; ++i)
        {
            if (null == infoList[i])
            {
                continue;
            }

            if (0 == infoList[i].m_PairItemCode)
            {
                continue;
            }

            invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(infoList[i].m_ItemCode);
            if (null == invenDB)
            {
                continue;
            }

            m_CharacterDBs.Add(invenDB);
        }

        m_CharacterDBs.Sort(new ItemCharacterSort());

        m_WrapContent.minIndex = 0;
        if (m_MinItemCount > m_CharacterDBs.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_CharacterDBs.Count - 1;
        }

        if (InMoveless)
        {
            m_WrapContent.SortBasedMoveless();
        }
        else
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }

        yield return true;
        WaitProgress.Instance.Hide();
    }

    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
        {
            return;
        }

        ListItem_Character listItem = InItemObj.GetComponent<ListItem_Character>();
        if (null == listItem)
        {
            return;
        }

        // The real index maps straight onto the sorted list. Indexes out of range, such as padding
        // rows when there are fewer than eight characters, get Set(null).
        int index = InRealIndex;
        if (null == m_CharacterDBs || 0 > index || m_CharacterDBs.Count <= index)
        {
            listItem.Set(null);
        }
        else
        {
            listItem.Set(m_CharacterDBs[index]);
            listItem.LoadThumbnail();
        }
    }

    public void ChangeTab()
    {
        StartCoroutine(RefreshCharacterCardsUI());
    }

    public void OnChangeCharacter(object inEquip)
    {
        sEQUIP_CHANGE information = (sEQUIP_CHANGE)inEquip;

        // The list refreshes only while the panel is visible, but the lobby character swap below
        // runs either way.
        if(isActiveAndEnabled)
        {
            StartCoroutine(RefreshCharacterCardsUI(true));
        }
        
        // The lobby model changes only when the equipped item actually differs and the current
        // scene is SceneLobby.
        if(information.BeforeItemCode != information.CurItemCode)
        {
            SceneBase scene = ClassSingleton<GameDocument>.Instance.GetScene();

            if(scene is SceneLobby)
            {
                SceneLobby sceneLobby = scene as SceneLobby;
                
                sceneLobby.ChangeCharacter(information.CurItemCode);
            }
        }
        
    }

    public void OnRefreshCharacter(object inEquip)
    {
        // Events that arrive while the panel is hidden are ignored; OnEnable rebuilds the list
        // anyway.
        if (isActiveAndEnabled == false)
        {
            return;
        }

        StartCoroutine(RefreshCharacterCardsUI(true));
    }
}

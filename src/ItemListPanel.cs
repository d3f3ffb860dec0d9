/*
 * Shows the player's held items for the current item group as a scrolling card list that reuses a
 * fixed set of card objects. Start loads the card asset bundle and then builds the list once,
 * creating the card pool under the wrap content. Later refreshes only rebuild m_ItemDBs and
 * re-sort the existing cards. The wrap content calls ChangeCard to fill each card from m_ItemDBs
 * by its real index. Item and equip events, tab changes and re-enabling all trigger the lighter
 * refresh coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ItemListPanel : UIBase
{
	[SerializeField]
	private UIScrollView	m_ScrollView	= null;
	[SerializeField]
	private UIWrapContent	m_WrapContent	= null;
	private GameObject		inst			= null;

	/// <summary>
	/// Size of the card pool and the lower limit for maxIndex, so the list always has at least 8
	/// slots even with fewer items.
	/// </summary>
	private const int m_MinItemCount = 8;   // 최소 카드 갯수    // UI_List List Item CardCount
	/// <summary>
	/// With fewer items than this, the scroll view stops dragging when the content fits.
	/// </summary>
	private const int m_MinMoveCount = 6;   // 카드 이동이 가능한 최소 갯수

	/// <summary>
	/// Held items shown in the list, in card order. ChangeCard reads it by real index, so it must
	/// be rebuilt before the wrap content is re-sorted.
	/// </summary>
	private List<InvenDB>		m_ItemDBs		= new List<InvenDB>();
	private List<GameObject>	m_EquipItemObjs	= new List<GameObject>();

	void Awake()
	{
		// Count and active item changes refresh without resetting the scroll position. Equip
		// changes go through OnChangeItem, which does reset it.
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_COUNT_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_COUNT_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_ACTIVE_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, OnChangeItem);
	}

	void OnDestroy()
	{
		// Removes the same five listeners registered in Awake, so the event controller stops
		// calling into a destroyed panel.
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_COUNT_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_COUNT_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_ACTIVE_ITEM, OnRefreshItem);
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, OnChangeItem);

		m_ScrollView	= null;
		m_WrapContent	= null;

		Util.DestroyList<InvenDB>(ref m_ItemDBs);
		Util.DestroyList<GameObject>(ref m_EquipItemObjs);
	}

	void OnEnable()
	{
		// Skips the refresh until the scene's UI has finished loading; Start handles the first
		// build.
		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		StartCoroutine(RefreshItemCardsUI(false));
	}

    void OnDisable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

        // Clears the new flag on every listed item once the panel is hidden, so new markers show
        // for only one viewing.
        int count = m_ItemDBs.Count;
        for (int i = 0; i < count; i++) {
            m_ItemDBs[i].m_bNew = false;
        }
    }

	void Start()
	{
		StartCoroutine(CoLoadListItem());
	}

	IEnumerator CoLoadListItem()
	{
		// The card asset must be loaded before RefreshItemList, because MakeListPrefabs fetches
		// the prefab from ResourceLoader.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Item"));

		yield return RefreshItemList();
	}

	/// <summary>
	/// Full build, run once from Start: collects held items, sorts them, sizes the wrap content,
	/// creates the card pool and wires ChangeCard.
	/// </summary>
	IEnumerator RefreshItemList()
	{
		if (null == m_WrapContent)
			yield break;
			
		WaitProgress.Instance.Show();

		m_ItemDBs.Clear();

		ItemGroupOne group = UIManager.Instance.GetItemTopRight().GetCurTab();
		List<ItemTableData> datas = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(group);
		if( null == datas || 0 == datas.Count ) {
			WaitProgress.Instance.Hide();
			yield break;
		}
		
		int count = datas.Count;
		for( int i=0; i<count; ++i ) {
			// Only table entries with a non-null inventory entry are listed; the rest are skipped.
			InvenDB itemDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( datas[i].m_ItemCode );
			if( null != itemDB )
				m_ItemDBs.Add( itemDB );
		}
        
        // Throwing weapons use ItemWeaponSort and every other group uses CountItemSort. A new
        // comparer is created for each comparison.
        if( group == ItemGroupOne.WeaponThrow )
            m_ItemDBs.Sort((x,y) => {
                return new ItemWeaponSort().Compare(x, y);
            });
        else
            m_ItemDBs.Sort((x, y) => {
                return new CountItemSort().Compare(x, y);
            });


		m_WrapContent.minIndex = 0;
		// maxIndex is at least 7. With 3 items it is 7, so slots 3 to 7 exist and ChangeCard
		// blanks them; with 20 items it is 19.
		if (m_MinItemCount > m_ItemDBs.Count)
			m_WrapContent.maxIndex = ( m_MinItemCount - 1 );
		else
			m_WrapContent.maxIndex = m_ItemDBs.Count - 1;

		yield return StartCoroutine(MakeListPrefabs());

		// The callback is set after the pool exists, so SortAlphabetically can fill each card
		// through ChangeCard.
		m_WrapContent.onInitializeItem = ChangeCard;
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();

		// For example, 5 items sets disableDragIfFits to true, and 6 or more sets it to false.
		if (m_ItemDBs.Count < m_MinMoveCount)
			m_ScrollView.disableDragIfFits = true;
		else
			m_ScrollView.disableDragIfFits = false;

		WaitProgress.Instance.Hide();
	}

	/// <summary>
	/// Lighter refresh that reuses the existing cards and leaves m_ItemDBs in table order.
	/// InMoveless picks SortBasedMoveless instead of SortAlphabetically plus ResetPosition.
	/// </summary>
	IEnumerator RefreshItemCardsUI(bool InMoveless)
	{
		if (null == m_WrapContent)
			yield break;

		WaitProgress.Instance.Show();

		// Waits one frame so the progress indicator appears before the work runs.
		yield return true;

		m_ItemDBs.Clear();

		ItemGroupOne group = UIManager.Instance.GetItemTopRight().GetCurTab();
		List<ItemTableData> datas = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(group);
		if( null == datas || 0 == datas.Count ) {
			WaitProgress.Instance.Hide();
			yield break;
		}
		
		// 전체 테이블 데이타 검색
		int count = datas.Count;
		for( int i=0; i<count; ++i ) {
			InvenDB itemDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( datas[i].m_ItemCode );
			if( null != itemDB )
				m_ItemDBs.Add( itemDB );
		}

		m_WrapContent.minIndex = 0;

		if (m_MinItemCount > m_ItemDBs.Count)
			m_WrapContent.maxIndex = (m_MinItemCount - 1);
		else
			m_WrapContent.maxIndex = m_ItemDBs.Count - 1;

		if (InMoveless) {
			m_WrapContent.SortBasedMoveless();
		} else {
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}

		// Waits a frame after the re-sort before hiding the progress indicator.
		yield return true;

		WaitProgress.Instance.Hide();
	}

	/// <summary>
	/// Wrap content callback: activates the card and fills it from m_ItemDBs at InRealIndex.
	/// Indexes beyond the list, such as filler slots, get Set(null) and no thumbnail load.
	/// </summary>
	void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (null == InItemObj)
			return;

		InItemObj.SetActive(true);

		ListItem_Item uiItem = InItemObj.GetComponent<ListItem_Item>();
		if (null == uiItem)
			return;

		int dbIndex = InRealIndex;
		if (null == m_ItemDBs || 0 > dbIndex || m_ItemDBs.Count <= dbIndex)
			uiItem.Set(null);
		else {
			uiItem.Set( m_ItemDBs[InRealIndex] );

			// 보이는 카드 이미지 로드 요청
			uiItem.LoadThumbnail();
		}
	}

	/// <summary>
	/// Creates m_MinItemCount hidden cards, numbered by suffix and parented to the wrap content
	/// with a reset local transform. It starts an atlas coroutine for each card, and makes no cards
	/// if the prefab is not found.
	/// </summary>
	IEnumerator MakeListPrefabs()
	{
		GameObject prefab = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Item");
		if (null != prefab) {
			Transform parent = m_WrapContent.transform;
			for (int i = 0; i < m_MinItemCount; i++) {
				inst = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				if (null != inst) {
					inst.SetActive(false);	// 처음 생성시 Hide
					inst.name = string.Format("{0}_{1}", inst.name, i);
					inst.transform.parent = parent;
					inst.transform.localPosition = Vector3.zero;
					inst.transform.localRotation = Quaternion.identity;
					inst.transform.localScale = Vector3.one;
					m_EquipItemObjs.Add(inst);

					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	public void ChangeTab()
	{
		StartCoroutine(RefreshItemCardsUI(false));
	}

	public void OnChangeItem (object inEquip)
	{
		// Ignores events while the panel is inactive; OnEnable refreshes on the next show instead.
		if (!isActiveAndEnabled)
			return;

		StartCoroutine(RefreshItemCardsUI(false));
	}

	public void OnRefreshItem(object inEquip)
	{
		if (!isActiveAndEnabled)
			return;

		StartCoroutine(RefreshItemCardsUI(true));
	}
}

/*
 * Shows the active items of the current item group as a scrolling card list with a pool of 10
 * reused cards. It follows the same flow as ItemListPanel: Start loads the in-game card asset and
 * builds the pool once, and later refreshes rebuild m_EquipItemDatas and re-sort the cards.
 * ChangeCard fills each card by real index. Equip change events, RefreshLabel, tab changes and
 * re-enabling trigger a refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;

public class ItemListPanel_InGame : UIBase
{
	[SerializeField]
	private UIScrollView	m_ScrollView	= null;
	[SerializeField]
	private UIWrapContent	m_WrapContent	= null;
	private GameObject		inst			= null;

	/// <summary>
	/// Pool size and lower limit for maxIndex: fewer than 10 active items still gives slots 0 to 9,
	/// with the extra slots blank.
	/// </summary>
	const int m_MinItemCount = 10;   // 최소 카드 갯수    // UI_List List Item CardCount
	const int m_MinMoveCount = 6;	// 카드 이동이 가능한 최소 갯수

	/// <summary>
	/// Only items with m_bActive set, kept in table order; no sort is applied.
	/// </summary>
	private List<InvenDB>		m_EquipItemDatas	= new List<InvenDB>();
	private List<GameObject>	m_EquipItemObjs		= new List<GameObject>();

	void Awake()
	{
		// Only equip changes are subscribed here, and OnDestroy removes the same listener.
		ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, OnChangeItem);
	}

	void OnDestroy()
	{
		ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, OnChangeItem);

		m_ScrollView	= null;
		m_WrapContent	= null;

		Util.DestroyList<InvenDB>(ref m_EquipItemDatas);
		Util.DestroyList<GameObject>(ref m_EquipItemObjs);
	}

	void OnEnable()
	{
		// Waits for the scene's UI to finish loading; Start builds the list the first time.
		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		StartCoroutine(RefreshItemCardsUI(false));
	}

	void Start()
	{
		StartCoroutine(CoLoadListItem());
	}

	IEnumerator CoLoadListItem()
	{
		// The asset must be loaded first, because MakeListPrefabs fetches the prefab from
		// ResourceLoader.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Item_InGame"));

		yield return RefreshItemList();
	}

	/// <summary>
	/// Refreshes the cards with the moveless re-sort, so the scroll position is not reset.
	/// </summary>
	public override void RefreshLabel()
	{
		StartCoroutine(RefreshItemCardsUI(true));
	}

	IEnumerator RefreshItemList()
	{
		if (null == m_WrapContent)
			yield break;
			
		WaitProgress.Instance.Show();

		m_EquipItemDatas.Clear();

		ItemGroupOne group = UIManager.Instance.GetItemTopRight().GetCurTab();
		List<ItemTableData> datas = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(group);
		if( null == datas || 0 == datas.Count ) {
			WaitProgress.Instance.Hide();
			yield break;
		}
		
		// 착용중인 데이타 미리 검색
		int count = datas.Count;
		for( int i=0; i<count; ++i ) {
			InvenDB itemDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( datas[i].m_ItemCode );
			// An item is listed only if it is held and active; held but inactive items are
			// skipped.
			if( null != itemDB && itemDB.m_bActive )
				m_EquipItemDatas.Add( itemDB );
		}

		m_WrapContent.minIndex = 0;
		if (m_MinItemCount > m_EquipItemDatas.Count)
			m_WrapContent.maxIndex = (m_MinItemCount - 1);
		else
			m_WrapContent.maxIndex = m_EquipItemDatas.Count - 1;

		yield return StartCoroutine(MakeListPrefabs());

		m_WrapContent.onInitializeItem = ChangeCard;
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();

		// Drag stops when the content fits and there are fewer than 6 active items.
		if (m_EquipItemDatas.Count < m_MinMoveCount)
			m_ScrollView.disableDragIfFits = true;
		else
			m_ScrollView.disableDragIfFits = false;

		WaitProgress.Instance.Hide();
	}

	/// <summary>
	/// Lighter refresh that reuses the existing cards. InMoveless picks SortBasedMoveless over
	/// SortAlphabetically plus ResetPosition.
	/// </summary>
	IEnumerator RefreshItemCardsUI(bool InMoveless)
	{
		if (null == m_WrapContent)
			yield break;

		WaitProgress.Instance.Show();

		yield return true;

		m_EquipItemDatas.Clear();

		ItemGroupOne group = UIManager.Instance.GetItemTopRight().GetCurTab();
		List<ItemTableData> tableDatas = ClassSingleton<ItemManager>.Instance.GetGroupItemTableDatas(group);
		if( null == tableDatas || 0 == tableDatas.Count ) {
			WaitProgress.Instance.Hide();
			yield break;
		}
		
		int count = tableDatas.Count;
		for( int i=0; i<count; ++i ) {
			InvenDB itemDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( tableDatas[i].m_ItemCode );
			if( null != itemDB && itemDB.m_bActive )
				m_EquipItemDatas.Add( itemDB );
		}

		m_WrapContent.minIndex = 0;

		if (m_MinItemCount > m_EquipItemDatas.Count)
			m_WrapContent.maxIndex = (m_MinItemCount - 1);
		else
			m_WrapContent.maxIndex = m_EquipItemDatas.Count - 1;

		if (InMoveless) {
			m_WrapContent.SortBasedMoveless();
		} else {
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}

		yield return true;

		WaitProgress.Instance.Hide();
	}

	void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (null == InItemObj)
			return;

		InItemObj.SetActive(true);

		ListItem_Item_InGame uiItem = InItemObj.GetComponent<ListItem_Item_InGame>();
		if (null == uiItem)
			return;

		int equipIndex = InRealIndex;
		// Indexes past the list, for example slots 4 to 9 with 4 active items, are blanked with
		// Set(null).
		if (null == m_EquipItemDatas || 0 > equipIndex || m_EquipItemDatas.Count <= equipIndex)
			uiItem.Set(null);
		else {
			uiItem.Set(m_EquipItemDatas[InRealIndex]);
			uiItem.LoadThumbnail();
		}
	}

	/// <summary>
	/// Creates 10 hidden, numbered cards under the wrap content, each with an atlas coroutine.
	/// </summary>
	IEnumerator MakeListPrefabs()
	{
		GameObject prefab = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Item_InGame");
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

	/// <summary>
	/// Reruns the full RefreshItemList, including MakeListPrefabs, instead of the lighter card
	/// refresh.
	/// </summary>
	public void OnRemoveItem(object inEquip)
	{
		if (!isActiveAndEnabled)
			return;

		StartCoroutine(RefreshItemList());
	}
}

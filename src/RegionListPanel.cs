/*
 * Shows the region list from RegionManager in a wrapping scroll view, in the same pattern as the
 * ranking list, but it keeps every server entry and uses the ListItem_Region prefab. Start builds
 * the item pool and hooks ChangeCard through RefreshRegionPanelList. OnEnable, RefreshLabel and
 * RefreshUI later recopy the data and re-sort, and ChangeCard binds each pooled item to its entry
 * or hides it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RegionListPanel : UIBase {
	[SerializeField]
	UIScrollView					m_ScrollView;

	[SerializeField]
	UIWrapContent					m_WrapContent;

	/// <summary>
	/// Holds the RegionManager entries themselves; unlike the ranking panel, no copies are made.
	/// </summary>
	List<RegionData>				m_Datas = new List<RegionData>();

	GameObject						inst;

	void Start() {
		StartCoroutine(CoLoadListItem());
	}

	void OnEnable() {
		if (	null == ClassSingleton<GameDocument>.Instance.GetScene() ||
				false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI
		) {
			return;
		}

		StartCoroutine(RefreshRegionUI());
	}

	/// <summary>
	/// No bundle is loaded first; the prefab is read straight from the Static group.
	/// </summary>
	IEnumerator CoLoadListItem() {
		yield return StartCoroutine(RefreshRegionPanelList());
	}

	public override void RefreshLabel() {
		// The moveless refresh skips ResetPosition, so the scroll position is kept.
		if (true == isActiveAndEnabled) StartCoroutine(RefreshRegionUI(true));
	}

	/// <summary>
	/// Six pooled items; with fewer than four regions, dragging is disabled when the content fits.
	/// </summary>
	int			m_MinItemCount		= 6;
	const int	m_MinMoveCount		= 4;

	IEnumerator RefreshRegionPanelList() {
		if (	null == m_WrapContent ||
				null == m_ScrollView
			)
		{
			yield break;
		}

		// -------------------------------------------------------
		WaitProgress.Instance.Show();

		// -------------------------------------------------------
		m_Datas.Clear();
		List<RegionData>	serverDatas = ClassSingleton<RegionManager>.Instance.GetData();
		if (	null == serverDatas ||
				0 >= serverDatas.Count
			)
		{
		}
		else
		{
			int DataCount = serverDatas.Count;
			// Every entry from index 0 is kept, so 3 regions give 3 listed items.
			for (int i = 0; i < DataCount; i++) {
				m_Datas.Add(serverDatas[i]);
			}
		}

		// -------------------------------------------------------
		m_WrapContent.minIndex = 0;
		// With 3 regions maxIndex is 5, and ChangeCard hides the three slots past the data.
		if (m_MinItemCount > m_Datas.Count)
		{
			m_WrapContent.maxIndex = m_MinItemCount - 1;
		}
		else
		{
			m_WrapContent.maxIndex = m_Datas.Count - 1;
		}

		// -------------------------------------------------------
		yield return StartCoroutine(MakeListPrefabs());
		// The initializer is set only after the pool exists, and only on this path.
		m_WrapContent.onInitializeItem = ChangeCard;

		// -------------------------------------------------------
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();

		if (m_MinMoveCount > m_Datas.Count) {
			m_ScrollView.disableDragIfFits = true;
		}
		else {
			m_ScrollView.disableDragIfFits = false;
		}

		// -------------------------------------------------------
		WaitProgress.Instance.Hide();
	}

	IEnumerator MakeListPrefabs()
	{
		GameObject	ListItem = ResourceLoader.Instance.Get<GameObject>("Static", "/UI/ListItem_Region");
		if (null != ListItem) {
			Transform	Content = m_WrapContent.transform;
			// The created items aren't kept in a list; the wrap content reaches them as its
			// children.
			for (int i = 0; i < m_MinItemCount; i++)
			{
				inst = Instantiate(ListItem, Vector3.zero, Quaternion.identity) as GameObject;
				if (null != inst) {
					inst.name = string.Format("{0}_{1}", inst.name, i);

					inst.transform.parent = Content;
					inst.transform.localPosition = Vector3.zero;
					inst.transform.localRotation = Quaternion.identity;
					inst.transform.localScale = Vector3.one;
					// Each item is deactivated after parenting; ChangeCard activates the ones that
					// get data.
					inst.SetActive(false);
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	IEnumerator RefreshRegionUI(bool InMoveless = false)
	{
		if (null == m_WrapContent)
		{
			yield break;
		}

		// -------------------------------------------------------
		WaitProgress.Instance.Show();

		// -------------------------------------------------------
		m_Datas.Clear();
		List<RegionData>	serverDatas = ClassSingleton<RegionManager>.Instance.GetData();
		// Empty data leaves minIndex and maxIndex at their earlier values.
		if (	null == serverDatas ||
				0 == serverDatas.Count
		)
		{
		}
		else
		{
			int	DataCount = serverDatas.Count;
			for (int i = 0; i < DataCount; i++) {
				m_Datas.Add(serverDatas[i]);
			}

			m_WrapContent.minIndex = 0;
			if (m_MinItemCount > m_Datas.Count) {
				m_WrapContent.maxIndex = m_MinItemCount - 1;
			}
			else {
				m_WrapContent.maxIndex = m_Datas.Count - 1;
			}
		}

		// -------------------------------------------------------
		if (true == InMoveless) {
			m_WrapContent.SortBasedMoveless();
		}
		else {
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}

		if (m_MinMoveCount > m_Datas.Count) {
			m_ScrollView.disableDragIfFits = true;
		}
		else {
			m_ScrollView.disableDragIfFits = false;
		}

		// -------------------------------------------------------
		WaitProgress.Instance.Hide();
	}

	void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (	null == InItemObj ||
				null == m_ScrollView
		) {
			return;
		}

		ListItem_Region	ItemData = InItemObj.GetComponent<ListItem_Region>();
		if (null == ItemData) {
			return;
		}

		InItemObj.SetActive(true);
		int	RealIndex = InRealIndex;
		// An out-of-range real index, such as 4 with 3 regions, clears the item and hides it.
		if (	null == m_Datas ||
				0 > RealIndex ||
				m_Datas.Count <= RealIndex
		) {
			ItemData.Set(null, m_ScrollView);
			InItemObj.SetActive(false);
			return;
		}

		ItemData.Set(m_Datas[RealIndex], m_ScrollView);
	}

	public void RefreshUI()
	{
		if (false == isActiveAndEnabled) {
			return;
		}

		StartCoroutine(RefreshRegionUI());
	}
}

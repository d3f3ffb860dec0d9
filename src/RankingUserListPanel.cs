/*
 * Fills a wrapping scroll list with other users' ranking entries copied from RankingManager. On
 * Start it loads the ListItem_OtherUserRank bundle asset. RefreshPanelList then copies the data,
 * builds a fixed pool of item objects and hooks ChangeCard as the wrap content's item initializer.
 * Later refreshes through OnEnable, RefreshLabel or RefreshUI only recopy the data and re-sort.
 * ChangeCard binds each pooled item to the entry at its real index and hides items past the end of
 * the data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RankingUserListPanel : UIBase {
	[SerializeField]
	UIScrollView					m_ScrollView;

	[SerializeField]
	UIWrapContent					m_WrapContent;
	List<RankingData>				m_Datas = new List<RankingData>();
	List<GameObject>				m_ItemObj = new List<GameObject>();
	/// <summary>
	/// Holds the last item made by MakeListPrefabs; every created item is also kept in m_ItemObj.
	/// </summary>
	GameObject						inst;

	void OnDestroy() {
		Util.DestroyList(ref m_ItemObj);
	}

	void OnEnable() {
		if (	null == ClassSingleton<GameDocument>.Instance.GetScene() ||
				false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI
		) {
			return;
		}

		StartCoroutine(RefreshRankingUI());
	}

	void Start() {
		StartCoroutine(CoLoadListItem());
	}

	IEnumerator CoLoadListItem() {
		// The list is built only after the bundle load coroutine has finished.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_OtherUserRank"));
		yield return StartCoroutine(RefreshPanelList());
	}

	public override void RefreshLabel() {
		// The moveless refresh skips ResetPosition, so the current scroll position is kept.
		if (true == isActiveAndEnabled) StartCoroutine(RefreshRankingUI(true));
	}
	
	/// <summary>
	/// Sets both the pool size and the lowest maxIndex range; m_MinMoveCount is the entry count
	/// below which dragging is disabled when the content fits.
	/// </summary>
	int								m_MinItemCount		= 8;
	const int						m_MinMoveCount		= 6;

	IEnumerator RefreshPanelList() {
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
		List<RankingData>	serverDatas = ClassSingleton<RankingManager>.Instance.GetData();
		if (	null == serverDatas ||
				0 >= serverDatas.Count
			)
		{
		}
		else
		{
			int	DataCount = serverDatas.Count;
			// The loop starts at 1, so the first server entry is never listed, and each kept entry
			// is copied into a new RankingData; 5 server entries give 4 listed ones.
			for (int i = 1; i < DataCount; i++)
			{
				RankingData	Data = new RankingData();
				Data.Copy(serverDatas[i]);
				m_Datas.Add(Data);
			}
		}

		// -------------------------------------------------------
		m_WrapContent.minIndex = 0;
		// maxIndex never drops below m_MinItemCount - 1: with 4 entries it is 7, with 20 it is 19,
		// and ChangeCard hides slots past the data.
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
		// The initializer is assigned once, after the pool exists; the later refreshes don't set
		// it again.
		m_WrapContent.onInitializeItem = ChangeCard;

		// -------------------------------------------------------
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();

		// Fewer than 6 entries let the view disable dragging when the content fits.
		if (m_Datas.Count < m_MinMoveCount) {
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
		GameObject	ListItem = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_OtherUserRank");
		if (null != ListItem) {
			Transform	Content = m_WrapContent.transform;
			// Always creates m_MinItemCount items whatever the data count; the wrap content reuses
			// them as the view scrolls.
			for (int i = 0; i < m_MinItemCount; i++)
			{
				inst = Instantiate(ListItem, Vector3.zero, Quaternion.identity) as GameObject;
				if (null != inst) {
					// Items start inactive, and ChangeCard activates each one when it binds data.
					inst.SetActive(false);

					inst.name = string.Format("{0}_{1}", inst.name, i);
					inst.transform.parent = Content;
					inst.transform.localPosition = Vector3.zero;
					inst.transform.localRotation = Quaternion.identity;
					inst.transform.localScale = Vector3.one;
					m_ItemObj.Add(inst);
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	IEnumerator RefreshRankingUI(bool InMoveless = false)
	{
		if (null == m_WrapContent)
		{
			yield break;
		}

		// -------------------------------------------------------
		WaitProgress.Instance.Show();
		// Waits one frame after showing the wait indicator before rebuilding.
		yield return true;

		// -------------------------------------------------------
		m_Datas.Clear();
		List<RankingData>	serverDatas = ClassSingleton<RankingManager>.Instance.GetData();
		// With no server data, m_Datas stays empty and minIndex and maxIndex keep their earlier
		// values.
		if (	null == serverDatas ||
				0 == serverDatas.Count
			)
		{
		}
		else
		{
			int	DataCount = serverDatas.Count;
			for (int i = 1; i < DataCount; i++) {
				RankingData	Data = new RankingData();
				Data.Copy(serverDatas[i]);
				m_Datas.Add(Data);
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

		if (m_Datas.Count < m_MinMoveCount) {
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

		ListItem_OtherUserRank ItemData = InItemObj.GetComponent<ListItem_OtherUserRank>();
		if (null == ItemData) {
			return;
		}

		InItemObj.SetActive(true);
		int			RealIndex = InRealIndex;
		// An out-of-range real index, such as 5 with only 3 entries, clears the item and hides it.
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

		StartCoroutine(RefreshRankingUI());
	}
}

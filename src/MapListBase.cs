/*
 * Map selection list for m_GameType, with the count of maps to show in m_Itemcount. The first
 * enable loads the row prefab bundle, creates m_MinItemCount rows, fills the first m_Itemcount of
 * them with maps by order, and stores the first map found as the local map index. Later enables
 * keep the rows and only reapply the map data of the row whose toggle is on. WaitProgress stays
 * shown while loading.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


public class MapListBase : UIBase {
	[SerializeField] private UIScrollView	m_ScrollView = null;
	[SerializeField] private UIWrapContent	m_WrapContent = null;
	private List<GameObject> m_MapListObjs = new List<GameObject>();


	private const int m_MinItemCount = 8;	// 보여지는 계열 체크
	private const int m_MinMoveCount = 6;	// 스크롤이 동작하는 계열 체크

	GameObject		inst = null;

	protected int m_Itemcount = 0;			// UI에 보여질 카운트

	// 기본 맵 리스트는 데스매치 입니다
	protected GameType	m_GameType = GameType.DeathMatch;

	void Start() {
	}

	// 한 번 가져온 데이터를 재사용
	void OnEnable() {
		// Once rows exist, no rebuild happens; only the selected row reapplies its map data.
		if( isActiveAndEnabled == false || m_MapListObjs.Count > 0 ) {
			for( int a=m_MapListObjs.Count, i=0; i<a; ++i ) {
				UIToggle toggle	= m_MapListObjs[i].GetComponent<UIToggle>();
				if (null != toggle && true == toggle.value ) {
					ListItem_MapList listItem = m_MapListObjs[i].GetComponent<ListItem_MapList>();
					if (null != listItem && listItem.gameObject.activeSelf ) {
						listItem.ApplyMapData();
					}
					break;
				}
			}
			return;
		}

		StartCoroutine(CoLoadListItem());
	}

	private IEnumerator CoLoadListItem() {

		WaitProgress.Instance.Show();

		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_MapList"));

		yield return RefreshMapList();

		WaitProgress.Instance.Hide();
	}

	private IEnumerator RefreshMapList() {
		if (null == m_WrapContent) {
			yield break;
		}

		m_WrapContent.minIndex = 0;
		// maxIndex is min(8, m_Itemcount) minus one: a count of 5 gives 4, 12 gives 7, and 0 gives
		// -1.
		if (m_MinItemCount < m_Itemcount) {
			m_WrapContent.maxIndex = (m_MinItemCount - 1);
		} else {
			m_WrapContent.maxIndex = (m_Itemcount - 1);
		}

		m_WrapContent.onInitializeItem = ChangeCard;

		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/" + "ListItem_MapList");

		if (null != go) {
			Transform gridTrans = this.m_WrapContent.transform; 
			for (int i = 0; i < m_MinItemCount; i++) {
				inst = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;

				if (null != inst) {
					inst.SetActive(false);
					inst.name = string.Format("{0}_{1}", inst.name, i);
					// Yielding once per row spreads creation over frames; each row stays inactive
					// until it is filled.
					yield return null;
					inst.transform.parent			= gridTrans;
					inst.transform.localPosition	= Vector3.zero;
					inst.transform.localRotation	= Quaternion.identity;
					inst.transform.localScale		= Vector3.one;


					// Rows are kept so later enables can reuse them.
					m_MapListObjs.Add(inst);
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}

		bool isFirst = true;

		// Filling is indexed by i, so only as many maps as there are created rows
		// (at most m_MinItemCount) are filled.
		for (int i = 0; i < m_Itemcount && i < m_MapListObjs.Count; ++i) {
			MapInfoData mapData = MapInfoManager.Instance.GetDataByGameTypeAndOrder(m_GameType, i); 

			if (null == mapData) {
				continue;
			}

			// The first non-null map is stored, which may not be order 0 if earlier orders return
			// null.
			if (isFirst) {
				// 첫번째 맵 인덱스를 저장
				ClassSingleton<GameDocument>.Instance.SetLocalMapIndex( mapData.m_Index );
				isFirst = false;
			}

			m_MapListObjs[i].GetComponent<ListItem_MapList>().Set(mapData, m_ScrollView);

			m_MapListObjs[i].SetActive(true);
		}

		m_WrapContent.SortAlphabetically();
        m_WrapContent.WrapContent();
        m_ScrollView.ResetPosition();
		// Waits a frame after the layout reset before setting drag behaviour.
		yield return true;

		// The drag check uses MapInfoManager.GetCount, not m_Itemcount.
		if (MapInfoManager.Instance.GetCount() < m_MinMoveCount) m_ScrollView.disableDragIfFits = true;
		else m_ScrollView.disableDragIfFits = false;
	}

	private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex) {
		// Left this empty.
	}
}

/*
 * Scrollable mailbox list built on UIWrapContent, which recycles a fixed pool of m_MinItemCount
 * rows. Start loads the row prefab bundle and builds the list once: it copies the mails of the tab
 * selected in MailBoxCenter into m_MailBoxDatas, sizes the wrap index range, instantiates the rows
 * and hooks ChangeCard. Later refreshes through OnEnable, RefreshUI or RefreshLabel rebuild only
 * the data list and re-sort, without creating rows. ChangeCard binds the mail at each real index
 * to a row or hides the row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MailBoxListPanel : UIBase {
	[SerializeField] private UIScrollView   m_ScrollView = null;
	[SerializeField] private UIWrapContent	m_WrapContent = null;

	/// <summary>
	/// Below this many mails, dragging is disabled when the content fits.
	/// </summary>
	const  int m_MinMoveCount = 4; 

	GameObject inst = null;

	/// <summary>
	/// Size of the row pool and also the smallest wrap index range.
	/// </summary>
	private int m_MinItemCount = 6;	
	private List<MailBoxData> m_MailBoxDatas = new List<MailBoxData>();
	
	void Start() {
		StartCoroutine(CoLoadListItem());
	}

	void OnEnable() {
		// 초기화 작업이 완료되지 않았다면 리턴.
		if( null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI) {
			return;
		}
		StartCoroutine(RefreshMailBoxUI(false));
	}

	private IEnumerator CoLoadListItem() {
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_MailBoxItem"));
		yield return StartCoroutine(RefreshMailBoxListPanelList());
	}

	public override void RefreshLabel() {

		if( isActiveAndEnabled ) {
			StartCoroutine(RefreshMailBoxUI(true));
		}

	}

	private IEnumerator RefreshMailBoxListPanelList() {
		if (null == m_WrapContent || null == m_ScrollView) {
			yield break;
		}

		WaitProgress.Instance.Show();
		
		// --------------------------------------------------------

		m_MailBoxDatas.Clear();

		MailGroupType tab = MailGroupType.GiftTab;
		if(UIManager.Instance.GetMailBoxCenter()) {
			tab = UIManager.Instance.GetMailBoxCenter().GetTab();
		}

		Dictionary<long, MailBoxData> dics = ClassSingleton<MailBoxManager>.Instance.GetMailDatas((byte)tab);
		if(null == dics || 0 >= dics.Count) {
		} else {
			foreach( long key in dics.Keys ) {
				m_MailBoxDatas.Add( dics[key] );
			}
		}
		// --------------------------------------------------------

		m_WrapContent.minIndex = 0;
		// maxIndex is at least 5: with 3 mails it is 5 and ChangeCard hides the rows for indices 3
		// to 5; with 10 mails it is 9.
		if (m_MinItemCount > m_MailBoxDatas.Count) {
			m_WrapContent.maxIndex = m_MinItemCount - 1;
		} else {
			m_WrapContent.maxIndex = m_MailBoxDatas.Count - 1;
		}

		yield return StartCoroutine(MakeListPrefabs());

		// Hooked after the rows exist; SortAlphabetically then lays them out and initializes each
		// one through ChangeCard.
		m_WrapContent.onInitializeItem	= ChangeCard;
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();

		if (m_MailBoxDatas.Count < m_MinMoveCount) m_ScrollView.disableDragIfFits = true;
		else m_ScrollView.disableDragIfFits = false;

		WaitProgress.Instance.Hide();
	}

	private IEnumerator MakeListPrefabs() {
		GameObject prefab =  ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/" + "ListItem_MailBoxItem");

		if (null != prefab) {
			Transform gridTrans = m_WrapContent.transform;
			// All six rows are created inactive whatever the mail count, and ChangeCard activates
			// only those that get data. The suffixes 0 to 5 are single digits, so alphabetical
			// order matches creation order.
			for (int i = 0; i < m_MinItemCount; i++) {
				inst = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

				if (null != inst) {
					inst.SetActive(false);
					inst.name = string.Format("{0}_{1}", inst.name, i);
					inst.transform.parent = gridTrans;
					inst.transform.localPosition = Vector3.zero;
					inst.transform.localRotation = Quaternion.identity;
					inst.transform.localScale = Vector3.one;

					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// When the tab is empty, the wrap index range keeps its previous values. A true InMoveless
	/// calls SortBasedMoveless and leaves the scroll position untouched; false re-sorts and resets
	/// the scroll view.
	/// </summary>
	private IEnumerator RefreshMailBoxUI(bool InMoveless) {

		if( null == m_WrapContent) {
			yield break;
		}


		WaitProgress.Instance.Show();
		
		// --------------------------------------------------------
		m_MailBoxDatas.Clear();

		// 현재 선택된 탭 확인
		MailGroupType tab = MailGroupType.GiftTab;
		if(UIManager.Instance.GetMailBoxCenter()) {
			tab = UIManager.Instance.GetMailBoxCenter().GetTab();
		}
		
		Dictionary<long, MailBoxData> dics = ClassSingleton<MailBoxManager>.Instance.GetMailDatas((byte)tab);
		if( null == dics || 0 == dics.Count ) {
		} else {
			foreach( long key in dics.Keys ) {
				m_MailBoxDatas.Add( dics[key] );
			}
			m_WrapContent.minIndex = 0;
			if (m_MinItemCount > m_MailBoxDatas.Count) {
				m_WrapContent.maxIndex = m_MinItemCount - 1;
			} else {
				m_WrapContent.maxIndex = m_MailBoxDatas.Count - 1;
			}
		}


		if(InMoveless) {
			m_WrapContent.SortBasedMoveless();
		} else {
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}

		if (m_MailBoxDatas.Count < m_MinMoveCount) m_ScrollView.disableDragIfFits = true;
		else m_ScrollView.disableDragIfFits = false;

		WaitProgress.Instance.Hide();
	}
	
	public int GetDataCount() {
		if(null == m_MailBoxDatas) {
			return 0;
		}
		return m_MailBoxDatas.Count;
	}

	/// <summary>
	/// A real index outside m_MailBoxDatas clears the row and hides it, so with fewer mails than
	/// rows the spare rows stay hidden.
	/// </summary>
	private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex) {
		if (null == InItemObj || null == m_ScrollView) return;
		
		ListItem_MailBoxItem item = InItemObj.GetComponent<ListItem_MailBoxItem>();
		if (null == item) return;
		
		// 2016.03.01 아이템 개수 10개 미만일 경우 서버 보내는 로직 처리 중에 문제가 생기는 현상 수정.
		InItemObj.SetActive(true);

		int itemIndex = InRealIndex;
		if (null == m_MailBoxDatas || 0 > itemIndex || m_MailBoxDatas.Count <= itemIndex) {
			item.Set(null, m_ScrollView);
			InItemObj.SetActive(false);
		} else {
			item.Set(m_MailBoxDatas[itemIndex], m_ScrollView);
		}
	}

	/// <summary>
	/// Called from MailBoxCenter.RefreshPanelList; an inactive panel returns early because it
	/// cannot start a coroutine.
	/// </summary>
	public void RefreshUI() {
		if( false == isActiveAndEnabled ) {
			return;
		}
		StartCoroutine(RefreshMailBoxUI(false));
	}
}

/*
 * Lists the game servers other than the one the player is on, in a recycled wrap-content scroll
 * view. Start loads the ListItem_Server prefab bundle, builds a pool of nine hidden rows and wires
 * ChangeCard as the row filler. OnEnable, RefreshUI and RefreshLabel later rebuild the filtered,
 * index-sorted list and resort the existing pool. ChangeCard fills each pooled row from that
 * shared list and hides rows past its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class ServerListPanel : UIBase {
	[SerializeField]
	private UIScrollView 			m_ScrollView	= null;
	[SerializeField]
	private UIWrapContent			m_WrapContent	= null;
	
	/// <summary>
	/// Below seven entries, the scroll view disables dragging when its content fits.
	/// </summary>
	private const int 				m_MinMoveCount 	= 7;
	/// <summary>
	/// Sets the pool size and the floor for maxIndex, so nine wrap slots exist even with fewer
	/// servers.
	/// </summary>
	private int						m_MinItemCount	= 9;
	
	private List<ServerListData>		m_Datas 	= new List<ServerListData>();
	private GameObject					inst 		= null;
	
	/// <summary>
	/// Orders entries by ascending nIndex; a null on either side compares equal.
	/// </summary>
	public class ServerListDataSort : IComparer<ServerListData> {
		public int Compare(ServerListData InLeft, ServerListData InRight) {
			if(null == InLeft || null == InRight) { return 0; }
			
			if(InLeft.nIndex > InRight.nIndex) { return 1; }
			if(InLeft.nIndex < InRight.nIndex) { return -1; }
		
			return 0;
		}
	}
	
	private void Start() {
		StartCoroutine(CoLoadListItem());
	}
	
	private void OnEnable () {
		// Skipped while there is no scene or its UI is not loaded yet; the first build runs from
		// Start.
		if(null == ClassSingleton<GameDocument>.Instance.GetScene() || ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI == false) { return; }
		
		StartCoroutine(RefreshServerUI());
	}
	
	private IEnumerator CoLoadListItem () {
		// The bundle must finish loading before MakeListPrefabs reads the prefab from
		// ResourceLoader.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Server"));
		
		yield return StartCoroutine(RefreshServerPanelList());
	}
	
	public override void RefreshLabel () {
		if(isActiveAndEnabled == false) { return; }
		
		StartCoroutine(RefreshServerUI(true));
	}
	
	private IEnumerator RefreshServerPanelList () {
		if(null == m_WrapContent || null == m_ScrollView) { yield break; }
		
		WaitProgress.Instance.Show();
		m_Datas.Clear();
		
		List<ServerListData> tempList = ClassSingleton<ServerListManager>.Instance.GetData();
		
		// Missing or empty data leaves m_Datas empty; the pool is still built, and ChangeCard
		// hides every row.
		if(null == tempList || 0 >= tempList.Count) { 
			
		} else {
			for(int i = 0, icnt = tempList.Count; i < icnt; i++) {
				// Drops the server the player is on now, matched by nIndex.
				if(ClassSingleton<GameDocument>.Instance.GetServerInfo().nIndex != tempList[i].nIndex) { m_Datas.Add(tempList[i]); }
			}
		}
		
		m_Datas.Sort(new ServerListDataSort());
		
		m_WrapContent.minIndex = 0;
		
		// Example: 3 servers give maxIndex 8, so all nine slots exist and slots 3-8 stay hidden;
		// 12 servers give maxIndex 11.
		if(m_MinItemCount > m_Datas.Count) {
			m_WrapContent.maxIndex = (m_MinItemCount-1);
		} else {
			m_WrapContent.maxIndex = (m_Datas.Count-1);	
		}
		
		yield return StartCoroutine(MakeListPrefabs());
		
		m_WrapContent.onInitializeItem = ChangeCard;
		
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();
		
		if(m_Datas.Count < m_MinMoveCount) {
			m_ScrollView.disableDragIfFits = true;
		} else {
			m_ScrollView.disableDragIfFits = false;
		}
		
		WaitProgress.Instance.Hide();
	}
	
	private IEnumerator MakeListPrefabs () {
		GameObject 					go 				= ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Server");

		if(null != go) {
			Transform				gridTrans	= m_WrapContent.transform;

			for(int i = 0; i < m_MinItemCount; i++) {
				inst = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
				
				if(null != inst) {
					inst.name = string.Format("{0}_{1}", inst.name, i);
					
					inst.transform.parent 			= gridTrans;
					inst.transform.localPosition 	= Vector3.zero;
					inst.transform.localRotation 	= Quaternion.identity;
					inst.transform.localScale 		= Vector3.one;
					
					// Rows start hidden; ChangeCard activates those that map to an entry.
					inst.SetActive(false);
					
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		
		yield break;
	}
	
	/// <summary>
	/// Uses the same filtering and index range as RefreshServerPanelList but keeps the existing
	/// pool. InMoveless selects SortBasedMoveless and skips ResetPosition; otherwise the rows are
	/// resorted and the view is scrolled back.
	/// </summary>
	private IEnumerator RefreshServerUI (bool InMoveless = false) {
		if(null == m_WrapContent) { yield break; }
		
		WaitProgress.Instance.Show();
		
		m_Datas.Clear();

		List<ServerListData> tempList = ClassSingleton<ServerListManager>.Instance.GetData();
		
		if(null == tempList || 0 == tempList.Count) { 
			
		} else {
			for(int i = 0, icnt = tempList.Count; i < icnt; i++) {
				if(ClassSingleton<GameDocument>.Instance.GetServerInfo().nIndex != tempList[i].nIndex) { m_Datas.Add(tempList[i]); }
			}
		}

		m_Datas.Sort(new ServerListDataSort());
		
		m_WrapContent.minIndex = 0;
		
		if(m_MinItemCount > m_Datas.Count) {
			m_WrapContent.maxIndex = (m_MinItemCount-1);
		} else {
			m_WrapContent.maxIndex = (m_Datas.Count-1);	
		}
		
		if(InMoveless) {
			m_WrapContent.SortBasedMoveless();
		} else {
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}
		
		if(m_Datas.Count < m_MinMoveCount) {
			m_ScrollView.disableDragIfFits = true;
		} else {
			m_ScrollView.disableDragIfFits = false;
		}
		
		WaitProgress.Instance.Hide();
	}
	
	private void ChangeCard (GameObject InItemObj, int InWrapIndex, int InRealIndex) {
		if(null == InItemObj || null == m_ScrollView) { return; }
		
		ListItem_Server		tempItem	= InItemObj.GetComponent<ListItem_Server>();
		
		if(null == tempItem) { return; }
		
		// Activated before Set runs; rows with no matching entry are turned off again below.
		InItemObj.SetActive(true);
		
		int	tempRealIndex	= InRealIndex;
	
		// Example: with 3 entries, real indices 3 to 8 clear the row with null data and hide it.
		if(null == m_Datas || 0 > tempRealIndex || m_Datas.Count <= tempRealIndex) {
			tempItem.Set(null, m_ScrollView);
			
			InItemObj.SetActive(false);
		} else {
			tempItem.Set(m_Datas[tempRealIndex], m_ScrollView);
		}
	}
	
	public void RefreshUI () {
		if(isActiveAndEnabled == false) { return; }
		
		StartCoroutine(RefreshServerUI());
	}
}

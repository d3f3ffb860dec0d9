/*
 * Shows the mission list from MissionManager in a recycled NGUI scroll list, with the last entry
 * of the manager's list at the top. Start loads the ListItem_Mission prefab, builds a pool of 6
 * items and lays it out. OnEnable, RefreshUI and RefreshLabel later rebuild the data and re-sort
 * the existing items, while ChangeCard fills each slot as UIWrapContent asks for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

#pragma warning disable 1591

/// <summary>
/// MissionListPanel.
/// </summary>
public class MissionListPanel : UIBase
{
	/// <summary>
	/// MissionListPanel UIScrollView
	/// </summary>
	[SerializeField] private UIScrollView m_ScrollView = null;

	/// <summary>
	/// 가상 스크롤 리스트 UI.
	/// </summary>
	[SerializeField] private UIWrapContent m_WrapContent = null;

	/// <summary>
	/// 최소 생성 ListItem Count.
	/// </summary>
	private int m_MinItemCount = 6;

	/// <summary>
	/// ScrollView 끌려가게 하는 ㄱ 최소 수.
	/// </summary>
	private const int m_MinMoveCount = 4;

	/// <summary>
	/// Data.
	/// </summary>
	private List<MissionData> m_MissionDatas = new List<MissionData>();

	/// <summary>
	/// Item 가상 스크롤 복제본.
	/// </summary>
	private GameObject inst;

	private void Start()
	{
		StartCoroutine(CoLoadListItem());
	}

	private void OnEnable()
	{
		// Skipped until the scene's UI is loaded; Start does the first build.
		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
		    false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
		{
			return;
		}
		
		StartCoroutine(RefreshMissionUI());
	}
	
	private IEnumerator CoLoadListItem()
	{
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Mission"));
		
		yield return StartCoroutine(RefreshMissionListPanelList());
	}
	
	public override void RefreshLabel()
	{
		if (isActiveAndEnabled)
		{
			// Re-sorts in place without resetting the scroll position.
			StartCoroutine(RefreshMissionUI(true));
		}
	}

	//===============================================================================
	/// <summary>
	/// 미션 리스트 정렬 - Panel에 다시 그리기
	/// </summary>
	private IEnumerator RefreshMissionListPanelList()
	{
		if (null == m_WrapContent || null == m_ScrollView)
		{
			yield break;
		}

		WaitProgress.Instance.Show();
		
		// 리스트 데이터 초기화
		m_MissionDatas.Clear();
		List<MissionData> lists = ClassSingleton<MissionManager>.Instance.GetData();
		if (null == lists || 0 >= lists.Count)
		{
		}
		else
		{
			// Missions are copied and then reversed: a manager list of A, B, C is shown as C, B,
			// A.
			int nListsCount = lists.Count;
			for (int i = 0; i < nListsCount; ++i)
			{
				m_MissionDatas.Add(lists[i]);
			}
			
			// 최신것이 제일 위로 오게
			m_MissionDatas.Reverse();
		}

		m_WrapContent.minIndex = 0;
		// At least 6 slots are indexed: 2 missions give maxIndex 5, and 9 missions give 8.
		if (m_MinItemCount > m_MissionDatas.Count)
		{
			m_WrapContent.maxIndex = m_MinItemCount - 1;
		}
		else
		{
			m_WrapContent.maxIndex = m_MissionDatas.Count - 1;
		}
		
		// The pool must exist before the callback is set and the items are sorted.
		yield return StartCoroutine(MakeListPrefabs());
		
		m_WrapContent.onInitializeItem = ChangeCard;

			m_WrapContent.SortAlphabetically();
			
			m_ScrollView.ResetPosition();
			
			// With fewer than 4 missions dragging is disabled while the content fits.
			if (m_MissionDatas.Count < m_MinMoveCount)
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
	/// Lists the Item 가상 스크롤 복제.
	/// </summary>
	/// <returns>The index prefab.</returns>
	private IEnumerator MakeListPrefabs()
	{
		// 프리팹 삽입
		GameObject prefab_onetime = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Mission");

		if (null != prefab_onetime)
		{
			Transform parent_transform = m_WrapContent.transform;

            // Always makes m_MinItemCount clones, each named with its index so alphabetical
            // sorting keeps creation order.
            for (int i = 0; i < m_MinItemCount; ++i)
			{
				inst = Instantiate(prefab_onetime, Vector3.zero, Quaternion.identity) as GameObject;

				if (null != inst)
				{
					inst.name = string.Format("{0}_{1}", inst.name, i);
 
                    // Resetting the local transform after parenting keeps each clone at the wrap
                    // content's origin at unit scale.
                    inst.transform.parent = parent_transform; // 중요
                    inst.transform.localPosition = Vector3.zero; // 삭제 금지
                    inst.transform.localRotation = Quaternion.identity; // 삭제 금지
                    inst.transform.localScale = Vector3.one; // 삭제 금지

                    inst.SetActive(false);
                    
					// 동적생성은 swtichlangeup을 안탄다.
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	private IEnumerator RefreshMissionUI(bool InMoveless = false)
	{
		if (null == m_WrapContent)
		{
			yield break;
		}

		// This refresh does not wait a frame; it shows and hides the progress overlay within the
		// same call.
		WaitProgress.Instance.Show();
		
		// 리스트 데이터 초기화
		m_MissionDatas.Clear();
		List<MissionData> lists = ClassSingleton<MissionManager>.Instance.GetData();
		// With no missions the index range from the last build is kept.
		if (null == lists || 0 >= lists.Count)
		{
		}
		else
		{
			int nListsCount = lists.Count;
			for (int i = 0; i < nListsCount; ++i)
			{
				m_MissionDatas.Add(lists[i]);
			}
			
			// 최신것이 제일 위로 오게
			m_MissionDatas.Reverse();
			
			m_WrapContent.minIndex = 0;
			if (m_MinItemCount > m_MissionDatas.Count)
			{
				m_WrapContent.maxIndex = m_MinItemCount - 1;
			}
			else
			{
				m_WrapContent.maxIndex = m_MissionDatas.Count - 1;
			}
		}

			// InMoveless uses SortBasedMoveless and skips ResetPosition.
			if (InMoveless)
			{
				m_WrapContent.SortBasedMoveless();
			}
			else
			{
				m_WrapContent.SortAlphabetically();

				m_ScrollView.ResetPosition();
			}

			if (m_MissionDatas.Count < m_MinMoveCount)
			{
				m_ScrollView.disableDragIfFits = true;
			}
			else
			{
				m_ScrollView.disableDragIfFits = false;
			}
		
		WaitProgress.Instance.Hide();
	}

	private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (null == InItemObj || null == m_ScrollView)
		{
			return;
		}
		
		ListItem_Mission sItem = InItemObj.GetComponent<ListItem_Mission>();
		if (null == sItem)
		{
			return;
		}
		
		InItemObj.SetActive(true);

		var index = InRealIndex;
		// Slots past the data are cleared and hidden: with 2 missions, real indices 2 to 5 show
		// nothing.
		if (null == m_MissionDatas || 0 > index || m_MissionDatas.Count <= index)
		{
			sItem.Set(null, m_ScrollView);
			InItemObj.SetActive(false);
		}
		else
		{
			sItem.Set(m_MissionDatas[index], m_ScrollView);
		}
	}

	/// <summary>
	/// Refreshs the UI.
	/// IFetch, ISuccess, IFail, ISocket에 의해 호출 됨.
	/// </summary>
	public void RefreshUI()
	{
		// Ignored while inactive; OnEnable refreshes the list when the panel is shown again.
		if (false == isActiveAndEnabled)
		{
			return;
		}
		
		StartCoroutine(RefreshMissionUI());
	}
	
	//===============================================================================
}

//===============================================================================
#pragma warning restore 1591

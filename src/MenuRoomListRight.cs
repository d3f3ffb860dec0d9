/*
 * Shows the lobby's room list in a recycled NGUI scroll list. Room entries from
 * SceneLobby.m_RoomLists are copied into RoomInfoData, sorted by RoomInfoSort and handed to pooled
 * list items through ChangeCard as UIWrapContent asks for each index. Start loads the item prefab,
 * builds the pool and lays it out. Later refreshes from OnEnable, RefreshUI and RefreshLabel
 * rebuild the data and re-sort the existing items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 1591

/// <summary>
/// 룸 이름 정보.
/// </summary>
public class RoomInfoData
{
    public int nRoomNo;
    public ShareType.E_MATCH_TYPE eMatchType;
    public int nMapIndex;
    public byte byType;
    public int nCurPlayerCount;
    public int nMaxPlayerCount;
    public bool bPlaying;

    /// <summary>
    /// Copies each field of the network room info, so the list works from its own snapshot.
    /// </summary>
    public void Set(ShareType.S_ROOM_INFO InData)
    {
        nRoomNo = InData.nRoomNo;
        eMatchType = InData.eMatchType;
        nMapIndex = InData.nMapIndex;
        byType = InData.byType;
        nCurPlayerCount = InData.nCurPlayerCount;
        nMaxPlayerCount = InData.nMaxPlayerCount;
        bPlaying = InData.bPlaying;
    }
}

/// <summary>
/// 룸리스트 우측 정렬을 위해.
/// </summary>
public class RoomInfoSort : IComparer<RoomInfoData>
{
    /// <summary>
    /// Orders public rooms first, then zombie-attack rooms, then rooms by ascending number.
    /// Example: public room 9 comes before private room 2, and among public rooms a zombie room 12
    /// comes before a non-zombie room 4. A null on either side counts as equal.
    /// </summary>
    public int Compare(RoomInfoData InLeft, RoomInfoData InRight)
    {
        if (null == InLeft || null == InRight)
        {
            return 0;
        }

        // byType이 1인 방을 앞으로
        if ((byte)RoomType.Public == InLeft.byType && (byte)RoomType.Public != InRight.byType)
        {
            return -1;
        }
        else if ((byte)RoomType.Public != InLeft.byType && (byte)RoomType.Public == InRight.byType)
        {
            return 1;
        }

        // 좀비 게임이 우선
        if (ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK == InLeft.eMatchType && ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK != InRight.eMatchType)
        {
            return -1;
        }
        else if (ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK != InLeft.eMatchType && ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK == InRight.eMatchType)
        {
            return 1;
        }

        if (InLeft.nRoomNo < InRight.nRoomNo)
        {
            return -1;
        }
        else if (InLeft.nRoomNo > InRight.nRoomNo)
        {
            return 1;
        }

        return 0;
    }
}

/// <summary>
/// MenuRoomListRight.
/// </summary>
public class MenuRoomListRight : UIBase
{
	/// <summary>
	/// RoomList UIScrollView.
	/// </summary>
	[SerializeField] private UIScrollView m_ScrollView = null;
	
	/// <summary>
	/// 가상 스크롤 리스트 UI.
	/// </summary>
	[SerializeField] private UIWrapContent m_WrapContent = null;
	
	/// <summary>
	/// m_SceneLobby.
	/// </summary>
	private SceneLobby m_SceneLobby = null;

	/// <summary>
	/// 최소 생성 ListItem Count.
	/// </summary>
	private int m_MinItemCount = 8;
	
	/// <summary>
	/// ScrollView 끌려가게 하는 ㄱ 최소 수.
	/// </summary>
	private const int m_MinMoveCount = 6;
	
	/// <summary>
	/// List Data.
	/// </summary>
	private List<RoomInfoData> m_Datas = new List<RoomInfoData>();

	/// <summary>
	/// Item 가상 스크롤 복제본.
	/// </summary>
	private List<GameObject> m_ItemObj = new List<GameObject>();

	/// <summary>
	/// 마지막으로 생성한 Item.
	/// </summary>
	private GameObject inst;
	
	//===============================================================================
	// Unity Override
	//===============================================================================
	private void Awake()
	{
		// Clicks inside this panel are routed to the current scene's OnClick, not to this class.
		InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
		
		// The lobby is found through the GameObject named "SceneLobby".
		m_SceneLobby = GameObject.Find("SceneLobby").GetComponent<SceneLobby>();
	}

	private void OnDestroy()
	{
		// Destroys the pooled items that MakeListPrefabs created.
		Util.DestroyList(ref m_ItemObj);
		
		m_LabelChannel = null;
	}

	private void OnEnable()
	{
		// The refresh waits until the scene's UI is loaded, so an enable during setup leaves the
		// first build to Start.
		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
		    false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
		{
			return;
		}
		
		StartCoroutine(RefreshRoomUI());
	}

	private void Start()
	{		
		StartCoroutine(CoLoadListItem());
	}
	
	private IEnumerator CoLoadListItem()
	{
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_RoomList"));

		yield return StartCoroutine(RefreshPanelList());
	}
	
	public override void RefreshLabel()
	{
		if (isActiveAndEnabled)
		{
			// Re-sorts without moving the scroll view, and updates the channel label even while
			// the panel is inactive.
			StartCoroutine(RefreshRoomUI(true));
		}

		RefreshChannel();
	}
	//===============================================================================

	#region Extra
	[SerializeField] private UILabel m_LabelChannel = null;
	
	public void RefreshChannel()
	{
		if (null != m_LabelChannel)
		{
			// The channel label shows the current server's index inside the localized format.
			m_LabelChannel.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ROOMLIST_SERVER), ClassSingleton<GameDocument>.Instance.GetServerInfo().nIndex);
		}
	}
	#endregion

	//===============================================================================
	/// <summary>
	/// Refreshs the panel list.
	/// </summary>
	/// <returns>The panel list.</returns>
	private IEnumerator RefreshPanelList()
	{
		// Any missing reference stops the build before WaitProgress is shown, so no progress
		// overlay is left open.
		if (null == m_WrapContent || null == m_ScrollView || null == m_SceneLobby || null == m_SceneLobby.m_RoomLists)
		{
			yield break;
		}

		WaitProgress.Instance.Show();
		
		m_Datas.Clear();
		if (0 >= m_SceneLobby.m_RoomLists.Count)
		{
		}
		else
		{
			foreach (var info in m_SceneLobby.m_RoomLists.Values)
			{
				RoomInfoData sData = new RoomInfoData();
				sData.Set(info);
				m_Datas.Add(sData);
			}
		}

		m_Datas.Sort(new RoomInfoSort());

		m_WrapContent.minIndex = 0;
		// The index range covers at least m_MinItemCount slots: 3 rooms give maxIndex 7, and 12
		// rooms give 11.
		if (m_MinItemCount > m_Datas.Count)
		{
			m_WrapContent.maxIndex = m_MinItemCount - 1;
		}
		else
		{
			m_WrapContent.maxIndex = m_Datas.Count - 1;
		}
		
		// The pool must exist before the callback is set and the items are sorted, because the
		// wrap content lays out and fills the children that exist when it sorts.
		yield return StartCoroutine(MakeListPrefabs());
		
		m_WrapContent.onInitializeItem = ChangeCard;
		
		m_WrapContent.SortAlphabetically();

		m_ScrollView.ResetPosition();
		
		// With fewer than 6 rooms the view cannot be dragged while its content fits.
		if (m_Datas.Count < m_MinMoveCount)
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
		// Builds m_MinItemCount (8) clones whatever the room count is; if the prefab is not
		// loaded, no items are made.
		GameObject prefab_onetime = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_RoomList");
		if (null != prefab_onetime)
		{
			Transform parent_transform = m_WrapContent.transform;
			for (int i = 0; i < m_MinItemCount; i++)
			{
				inst = Instantiate(prefab_onetime, Vector3.zero, Quaternion.identity) as GameObject;

				if (null != inst)
				{
					inst.SetActive(false);
					// The index suffix gives each clone a distinct name, such as
					// ListItem_RoomList(Clone)_3, which SortAlphabetically orders by.
					inst.name = string.Format("{0}_{1}", inst.name, i);
 
                    	// Parenting first and then resetting the local position, rotation and
                    	// scale places each clone at the wrap content's origin at unit scale.
                    	inst.transform.parent = parent_transform; // 중요
					inst.transform.localPosition = Vector3.zero; // 삭제 금지
					inst.transform.localRotation = Quaternion.identity; // 삭제 금지
					inst.transform.localScale = Vector3.one; // 삭제 금지

					m_ItemObj.Add(inst);
					
					// 동적생성은 swtichlangeup을 안탄다.
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Refreshs the room UI.
	/// </summary>
	/// <param name="InMoveless">If set to <c>true</c> in moveless.</param>
	private IEnumerator RefreshRoomUI(bool InMoveless = false)
	{
		if (null == m_WrapContent)
		{
			yield break;
		}

		// Waits one frame before reading the room list.
		yield return true;
		
		m_Datas.Clear();
		
		// With no rooms only the data list is emptied; the index range keeps its previous values.
		if (0 >= m_SceneLobby.m_RoomLists.Count)
		{
		}
		else
		{
			foreach (var info in m_SceneLobby.m_RoomLists.Values)
			{
				RoomInfoData sData = new RoomInfoData();
				sData.Set(info);
				m_Datas.Add(sData);
			}

			m_WrapContent.minIndex = 0;
			if (m_MinItemCount > m_Datas.Count)
			{
				m_WrapContent.maxIndex = m_MinItemCount - 1;
			}
			else
			{
				m_WrapContent.maxIndex = m_Datas.Count - 1;
			}
		}
		
		m_Datas.Sort(new RoomInfoSort());

		// InMoveless uses SortBasedMoveless and skips ResetPosition; otherwise the list is
		// re-sorted and scrolled back to its start.
		if (InMoveless)
		{
			m_WrapContent.SortBasedMoveless();
		}
		else
		{
			m_WrapContent.SortAlphabetically();

			m_ScrollView.ResetPosition();
		}
		
		if (m_Datas.Count < m_MinMoveCount)
		{
			m_ScrollView.disableDragIfFits = true;
		}
		else
		{
			m_ScrollView.disableDragIfFits = false;
		}
	}

	/// <summary>
	/// Changes the card.
	/// </summary>
	/// <param name="InItemObj">In item object.</param>
	/// <param name="InWrapIndex">In wrap index.</param>
	/// <param name="InRealIndex">In real index.</param>
	private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (null == InItemObj || null == m_ScrollView)
		{
			return;
		}
		
		ListItem_RoomList sItem = InItemObj.GetComponent<ListItem_RoomList>();
		if (null == sItem)
		{
			return;
		}
		
		InItemObj.SetActive(true);

		var index = InRealIndex;
		// UIWrapContent passes the real data index. Slots past the data, such as slots 3 to 7 when
		// there are 3 rooms, are cleared and hidden, and the rest get their room.
		if (null == m_Datas || 0 > index || m_Datas.Count <= index)
		{
			sItem.Set(null, m_ScrollView);
			InItemObj.SetActive(false);
		}
		else
		{
			sItem.Set(m_Datas[index], m_ScrollView);
		}
	}
	
	/// <summary>
	/// Refreshs the UI.
	/// IFetch, ISuccess, IFail, ISocket에 의해 호출 됨.
	/// </summary>
	public void RefreshUI()
	{
		// Does nothing while the panel is inactive, because a coroutine cannot start on an
		// inactive object; OnEnable refreshes the list when the panel is shown again.
		if (false == isActiveAndEnabled)
		{
			return;
		}
		
		StartCoroutine(RefreshRoomUI());

		RefreshChannel();
	}
	//===============================================================================
}

//===============================================================================
#pragma warning restore 1591

/*
 * Loads the row prefab from the "Patch" bundle, builds a pool of rows under the wrap content, and
 * fills them from WhisperRoomManager's rooms. RefreshUI copies the room dictionary into m_Rooms,
 * grows the pool when rooms outnumber rows, and sets the wrap range. UIWrapContent then calls
 * ChangeCard for each row with its real index. OnEnable refreshes only once the scene's UI is
 * loaded, and RefreshUI does nothing while the panel is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list of the open whisper rooms of WhisperRoomManager, reusing a pool of
/// ListItem_WhisperRoom rows through UIWrapContent.
/// </summary>
public class WhisperRoomListPanel : UIBase
{
	[SerializeField] private UIScrollView	m_ScrollView;
	[SerializeField] private UIWrapContent	m_WrapContent;

	/// <summary>
	/// At least this many rows are built so a short list still fills the view; below
	/// m_MinMoveCount rooms dragging is off.
	/// </summary>
	private const int m_MinItemCount = 7;
	private const int m_MinMoveCount = 6;
	private List<WhisperRoomData> m_Rooms = new List<WhisperRoomData>();
	private List<GameObject> m_RoomObjs = new List<GameObject>();

	void OnDestroy()
	{
		m_ScrollView = null;
		m_WrapContent = null;
		Util.DestroyList(ref m_Rooms);
		Util.DestroyList(ref m_RoomObjs);
	}

	void OnEnable()
	{
		if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		RefreshUI();
	}

	void Start()
	{
		StartCoroutine(CoLoadListItem());
	}

	IEnumerator CoLoadListItem()
	{
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_WhisperRoom"));

		// Builds the minimum rows first, and hooks ChangeCard before the refresh so the rows are
		// filled when the refresh lays them out.
		MakeListPrefabs(m_MinItemCount);
		if (null != m_WrapContent)
			m_WrapContent.onInitializeItem = ChangeCard;
		RefreshUI();
	}

	private void MakeListPrefabs(int InCount)
	{
		GameObject listItem = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_WhisperRoom");
		if (null == listItem || null == m_WrapContent)
			return;

		// Starts at the current pool size, so only missing rows are added; for example, 7 rows and
		// 10 rooms adds rows 7 to 9.
		for (int i = m_RoomObjs.Count; i < InCount; ++i)
		{
			GameObject inst = Instantiate(listItem, Vector3.zero, Quaternion.identity) as GameObject;
			if (null == inst)
				continue;

			inst.SetActive(false);
			// The index suffix gives each row its own name, and SortAlphabetically orders the rows
			// by name.
			inst.name = string.Format("{0}_{1}", inst.name, i);
			inst.transform.parent = m_WrapContent.transform;
			inst.transform.localPosition = Vector3.zero;
			inst.transform.localRotation = Quaternion.identity;
			inst.transform.localScale = Vector3.one;
			m_RoomObjs.Add(inst);

			StartCoroutine(Util.CoApplyAtlas(inst, this));
		}
	}

	/// <summary>
	/// Rebuilds the rows from WhisperRoomManager; skipped while hidden, since OnEnable refreshes.
	/// </summary>
	public void RefreshUI()
	{
		if (false == isActiveAndEnabled || null == m_WrapContent || null == m_ScrollView)
			return;

		m_Rooms.Clear();
		Dictionary<string, WhisperRoomData> rooms = ClassSingleton<WhisperRoomManager>.Instance.GetData();
		if (null != rooms)
			m_Rooms.AddRange(rooms.Values);

		if (m_RoomObjs.Count < m_Rooms.Count)
			MakeListPrefabs(m_Rooms.Count);

		m_WrapContent.minIndex = 0;
		// The range always spans at least seven rows: 3 rooms gives maxIndex 6, and 10 rooms gives
		// 9.
		m_WrapContent.maxIndex = Mathf.Max(m_MinItemCount, m_Rooms.Count) - 1;
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();
		m_ScrollView.disableDragIfFits = m_Rooms.Count < m_MinMoveCount;
	}

	void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (null == InItemObj)
			return;

		InItemObj.SetActive(true);
		ListItem_WhisperRoom item = InItemObj.GetComponent<ListItem_WhisperRoom>();
		if (null == item)
			return;

		// Indices past the last room are padding rows, so they are cleared and hidden.
		if (0 > InRealIndex || m_Rooms.Count <= InRealIndex)
		{
			item.Set(null, m_ScrollView);
			InItemObj.SetActive(false);
		}
		else
		{
			item.Set(m_Rooms[InRealIndex], m_ScrollView);
		}
	}
}

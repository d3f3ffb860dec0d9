/*
 * Shows the blocked-user list in a wrapping scroll view backed by a pool of reusable rows. Start
 * loads the row bundle; RefreshItemListPanel then copies BlockUserManager's entries into
 * m_BlockUser, builds m_MinItemCount rows and hooks ChangeCard, which binds each row to its real
 * list index. Later refreshes come from OnEnable once the scene UI is loaded, or from the public
 * RefreshUI. They re-copy the data, grow the pool when the list reaches its size, and re-sort.
 * maxIndex never drops below the pool size minus one; rows past the data are hidden by ChangeCard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockUserListPanel : UIBase
{
	[SerializeField] private UIScrollView					m_ScrollView;
	[SerializeField] private UIWrapContent					m_WrapContent;

	/// <summary>
	/// Lists with fewer than six entries turn on disableDragIfFits.
	/// </summary>
	private const int						m_MinMoveCount = 6;
	/// <summary>
	/// The number of pooled rows; it starts at seven and can grow in RefreshUI.
	/// </summary>
	private int								m_MinItemCount = 7;
	private List<BlockUserData>				m_BlockUser = new List<BlockUserData>();
	private List<GameObject>				m_BlockUserObjs = new List<GameObject>();

	void Awake()
	{
	}

	void OnDestroy()
	{
        m_ScrollView = null;
        m_WrapContent = null;
		Util.DestroyList(ref m_BlockUser);
		Util.DestroyList(ref m_BlockUserObjs);
	}

	void OnEnable()
	{
		// Skips the refresh until the scene UI is loaded; the first fill comes from Start.
		if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
		{
			return;
		}

		StartCoroutine(RefreshUI(false));
	}

	void Start()
	{
		StartCoroutine(CoLoadListItem());
	}

	IEnumerator CoLoadListItem()
	{
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_BlockUser"));
		yield return StartCoroutine(RefreshItemListPanel());
	}

	IEnumerator RefreshItemListPanel()
	{
		if (null == m_WrapContent || null == m_ScrollView)
		{
			yield break;
		}

		// Without the chatting HUD the list is not built at all.
		if (false == UIManager.Instance.GetChattingTopRight())
		{
			yield break;
		}

		WaitProgress.Instance.Show();

		m_BlockUser.Clear();

		Dictionary<int, BlockUserData> dics = ClassSingleton<BlockUserManager>.Instance.GetData();
		if(null != dics && 0 != dics.Count)
		{
			foreach (int InUID in dics.Keys)
			{
				m_BlockUser.Add(dics[InUID]);
			}
		}

		m_WrapContent.minIndex = 0;
		// With 3 blocked users, maxIndex is 6, giving seven slots, four of which ChangeCard hides;
		// with 10 users, maxIndex is 9.
		if (m_MinItemCount > m_BlockUser.Count)
		{
			m_WrapContent.maxIndex = m_MinItemCount - 1;
		}
		else
		{
			m_WrapContent.maxIndex = m_BlockUser.Count - 1;
		}

		yield return StartCoroutine(MakeListPrefabs(0, m_MinItemCount));

		// Assigned after the rows exist, so the following sort initialises each row through
		// ChangeCard.
		m_WrapContent.onInitializeItem = ChangeCard;
		m_WrapContent.SortAlphabetically();
		m_ScrollView.ResetPosition();

		if (m_BlockUser.Count < m_MinMoveCount)
		{
			m_ScrollView.disableDragIfFits = true;
		}
		else
		{
			m_ScrollView.disableDragIfFits = false;
		}

		WaitProgress.Instance.Hide();
	}

	IEnumerator MakeListPrefabs(int InBegin, int InEnd)
	{
		GameObject ListItem = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_BlockUser");
		if (null != ListItem)
		{
			Transform ParentTransform = m_WrapContent.transform;
			for (int i = InBegin; i < InEnd; ++i)
			{
				// inst is a field that each iteration overwrites. Rows start inactive, and
				// ChangeCard activates the ones it binds.
				inst = Instantiate(ListItem, Vector3.zero, Quaternion.identity) as GameObject;
				if (null != inst)
				{
					inst.SetActive(false);

					inst.name = string.Format("{0}_{1}", inst.name, i);
					inst.transform.parent = ParentTransform;
					inst.transform.localPosition = Vector3.zero;
					inst.transform.localRotation = Quaternion.identity;
					inst.transform.localScale = Vector3.one;

					m_BlockUserObjs.Add(inst);

					// The atlas is applied in a separate coroutine that this loop does not wait
					// for.
					StartCoroutine(Util.CoApplyAtlas(inst, this));
				}
			}
		}
		yield break;
	}

	GameObject inst;

	IEnumerator RefreshUI(bool InMoveless = false)
	{
		if (null == m_WrapContent)
		{
			yield break;
		}

		// Waits one frame before reading the block data.
		yield return true;

		m_BlockUser.Clear();

		Dictionary<int, BlockUserData> dics = ClassSingleton<BlockUserManager>.Instance.GetData();
		if (null != dics && 0 != dics.Count)
		{
			foreach (int InUID in dics.Keys)
			{
				m_BlockUser.Add(dics[InUID]);
			}

			m_WrapContent.minIndex = 0;
			// Grows the pool only while it is under 50 rows. With a pool of 7 and 9 users, rows 7
			// and 8 are made and the pool becomes 9. When the manager is empty, maxIndex keeps its
			// previous value.
			if (50 > m_MinItemCount && m_MinItemCount <= m_BlockUser.Count)
			{
				int OldCount = m_MinItemCount;
				m_MinItemCount = m_BlockUser.Count;
				yield return StartCoroutine(MakeListPrefabs(OldCount, m_MinItemCount));
			}

			if (m_MinItemCount > m_BlockUser.Count)
			{
				m_WrapContent.maxIndex = m_MinItemCount - 1;
			}
			else
			{
				m_WrapContent.maxIndex = m_BlockUser.Count - 1;
			}
		}

		// The moveless sort keeps the current scroll position; otherwise rows are re-sorted and
		// the view resets to the start.
		if (true == InMoveless)
		{
			m_WrapContent.SortBasedMoveless();
		}
		else
		{
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}

		if (m_BlockUser.Count < m_MinMoveCount)
		{
			m_ScrollView.disableDragIfFits = true;
		}
		else
		{
			m_ScrollView.disableDragIfFits = false;
		}

		yield return true;

		WaitProgress.Instance.Hide();
	}

	void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
	{
		if (null == InItemObj || null == m_ScrollView)
		{
			return;
		}

		InItemObj.SetActive(true);
		ListItem_BlockUser pListItem = InItemObj.GetComponent<ListItem_BlockUser>();
		if (null == pListItem)
		{
			return;
		}

		int ListIndex = InRealIndex;
		// A real index outside the data clears the row and hides it.
		if (null == m_BlockUser || 0 > ListIndex || m_BlockUser.Count <= ListIndex)
		{
			pListItem.Set(null, m_ScrollView);
			InItemObj.SetActive(false);
		}
		else
		{
			pListItem.Set(m_BlockUser[ListIndex], m_ScrollView);
		}
	}

	public void RefreshUI()
	{
		// Ignored while inactive; enabling the panel runs its own refresh through OnEnable.
		if (false == isActiveAndEnabled)
		{
			return;
		}

		StartCoroutine(RefreshUI(false));
	}
}

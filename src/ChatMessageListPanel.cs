/*
 * Shows the chat for the current chat tab in a recycled scrolling list. Each message is split into
 * display lines by measuring it in a buffer label, so each list row holds one line; messages other
 * than system-item and room types also get a head row. The first build loads the row prefab and
 * creates 15 rows. Later refreshes grow the row pool to match the line count while the pool is
 * under 50 rows, and ChangeCard maps wrap indexes onto m_ChatDatas in reverse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChatMessageListPanel : UIBase
{
    [SerializeField]
    private UIScrollView m_ScrollView;

    [SerializeField]
    private UIWrapContent m_WrapContent;

    [SerializeField]
    private UILabel m_LabelBuffer;    

    /// <summary>
    /// One entry per display line, not per message. The list is stored reversed from ChatManager's
    /// order, and ChangeCard reverses it again when filling rows.
    /// </summary>
    private List<ChatData> m_ChatDatas = new List<ChatData>();
    /// <summary>
    /// Not const: RefreshUI raises it when it adds rows, and it then serves as both the row count
    /// and the minimum index span.
    /// </summary>
    private int m_MinItemCount = 15;
    private const int m_MinMoveCount = 15;
    private List<GameObject> m_ChatMessageObjs = new List<GameObject>();
    GameObject inst = null;

    private void Awake()
    {
    }

    private void OnDestroy()
    {
        m_ScrollView = null;
        m_WrapContent = null;
        m_LabelBuffer = null;

        Util.DestroyList<ChatData>(ref m_ChatDatas);
        Util.DestroyList<GameObject>(ref m_ChatMessageObjs);
    }

    private void OnEnable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI == false)
        {
            return;
        }

        StartCoroutine(RefreshUI());
    }

    private void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    private IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_ChatMessage"));

        yield return StartCoroutine(RefreshChatMessageListPanelList());
    }

    public override void RefreshLabel()
    {
        StartCoroutine(RefreshUI(true));
    }

    IEnumerator RefreshChatMessageListPanelList()
    {
        if (null == m_WrapContent || null == m_ScrollView)
        {
            yield break;
        }

        if (null == UIManager.Instance.GetChattingTopRight())
		{
			yield break;
		}

        WaitProgress.Instance.Show();

        m_ChatDatas.Clear();

        ChatTab chatTab = UIManager.Instance.GetChattingTopRight().GetCurTab();

        List<ChatData> chatList = ClassSingleton<ChatManager>.Instance.GetData(chatTab);
        // An empty tab still gets 15 empty padding rows.
        if (null == chatList || 0 == chatList.Count)
        {
		}
        else
        {
            int chatCount = chatList.Count;
            for (int i = 0; i < chatCount; ++i)
            {
                ArrangeChatList(chatList[i]);
            }
            m_ChatDatas.Reverse();
        }
        
        m_WrapContent.minIndex = 0;
        if (m_MinItemCount > m_ChatDatas.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_ChatDatas.Count - 1;
        }

        // Creates rows with suffixes _0 to _14.
        yield return StartCoroutine(MakeListPrefabs(0, m_MinItemCount));

        m_WrapContent.onInitializeItem = ChangeCard;

        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();
        if (m_ChatDatas.Count < m_MinMoveCount)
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
        GameObject listItem = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_ChatMessage");
        if (null != listItem)
        {
            Transform parent = m_WrapContent.transform;

            for (int i = InBegin; i < InEnd; ++i)
            {
                inst = Instantiate<GameObject>(listItem, Vector3.zero, Quaternion.identity);
                if (null != inst)
                {
                    // Rows start inactive; ChangeCard activates a row the first time it fills it.
                    inst.SetActive(false);
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    inst.transform.parent = parent;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;

                    m_ChatMessageObjs.Add(inst);

                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }
        }
        yield break;
    }

	IEnumerator RefreshUI(bool InMoveless = false)
	{
		if (null == m_WrapContent)
		{
			yield break;
		}
		yield return true;

		m_ChatDatas.Clear();
		
        ChatTab chatTab = UIManager.Instance.GetChattingTopRight().GetCurTab();
        
        List<ChatData> chatList = ClassSingleton<ChatManager>.Instance.GetData(chatTab);
        if (null == chatList || 0 == chatList.Count)
		{
		}
		else
		{
			int chatCount = chatList.Count;
			for (int i = 0; i < chatCount; i++)
			{
				ArrangeChatList(chatList[i]);
			}
            m_ChatDatas.Reverse();
            
            m_WrapContent.minIndex = 0;
            // Example: with a pool of 15 and 40 lines, 25 rows are added and the pool becomes 40.
            // With a pool of 60 and 100 lines, nothing is added and maxIndex becomes 99.
            if (50 > m_MinItemCount && m_MinItemCount <= m_ChatDatas.Count)
            {
                int oldCount = m_MinItemCount;
                m_MinItemCount = m_ChatDatas.Count;

                yield return StartCoroutine(MakeListPrefabs(oldCount, m_MinItemCount));
            }
            

            if ( m_MinItemCount > m_ChatDatas.Count)
            {
                m_WrapContent.maxIndex = m_MinItemCount - 1;
            }
            else
            {
                m_WrapContent.maxIndex = m_ChatDatas.Count - 1;
			}            
            
		}

        if (InMoveless)
        {
            m_WrapContent.SortBasedMoveless();
        }
        else
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }

        // Drag is disabled for fewer than 15 lines when the content fits.
        if (m_ChatDatas.Count < m_MinMoveCount)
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

    private void ArrangeChatList(ChatData InData)
    {
        if (null == m_LabelBuffer || null == m_ChatDatas || null == InData)
        {
            return;
        }

        // System-item and room messages get no head row; the other types get a copy flagged
        // m_IsHead ahead of their text lines.
        if (InData.m_Type != ChatTab.SystemItem && InData.m_Type != ChatTab.Room)
        {
            ChatData newData = new ChatData();
            newData.CopyData(InData);
            newData.m_IsHead = true;
            m_ChatDatas.Add(newData);
        }

        string remainderString = InData.m_Message;
        string tempString = string.Empty;

        // Each pass takes one line off the remainder. The buffer label measures the remaining
        // text; if it is wider than 645, the character index at x 645 splits it. The left part
        // becomes this row, and the right part is measured again on the next pass. Text about 1300
        // wide therefore yields about three rows.
        while (string.IsNullOrEmpty(remainderString) == false)
        {
            ChatData chatData = new ChatData();
            chatData.CopyData(InData);
            chatData.m_IsHead = false;

            m_LabelBuffer.text = remainderString;
            if (m_LabelBuffer.printedSize.x > 645)
            {
                int messageLength = remainderString.Length;
                Vector2 cachingSize = m_LabelBuffer.printedSize;
                cachingSize.x = 645;
                int limitIndex = m_LabelBuffer.GetCharacterIndexAtPosition(cachingSize, false);
                m_LabelBuffer.text = remainderString.Substring(0, limitIndex);
                tempString = remainderString.Substring(limitIndex, messageLength - limitIndex);
            }
            else
            {
            }

            chatData.m_Message = m_LabelBuffer.text;

            m_ChatDatas.Add(chatData);

            // tempString stays empty when the remainder fits, which ends the loop after that row.
            remainderString = tempString;
            tempString = string.Empty;

        }
    }

    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj || null == m_ScrollView)
        {
			return;
		}
        InItemObj.SetActive(true);
        ListItem_ChatMessage chatListItem = InItemObj.GetComponent<ListItem_ChatMessage>();
        if (null == chatListItem)
        {
            return;
        }

        // Example: with 15 rows and 10 lines, real index 0 maps to index 14 and shows empty, while
        // real index 14 maps to index 0. With 30 lines, real index 0 maps to index 29.
        int itemCount = (null == m_ChatDatas) ? m_MinItemCount : Mathf.Max(m_MinItemCount, m_ChatDatas.Count);
        int index = itemCount - InRealIndex - 1;
        if (null == m_ChatDatas || 0 > index || m_ChatDatas.Count <= index)
        {
            chatListItem.Set(null, m_ScrollView);
        }
        else
        {
            chatListItem.Set(m_ChatDatas[index], m_ScrollView);
        }
    }

    public void ChangeTab()
    {
        if (isActiveAndEnabled == false)
        {
            return;
        }

        StartCoroutine(RefreshUI());
    }
}

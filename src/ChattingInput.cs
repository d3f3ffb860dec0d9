/*
 * Chat input box that clears its text and takes focus when enabled, and hides itself once it loses
 * focus. On Submit it strips NGUI symbols, replaces bad words and sends the text to the server
 * through the Proud proxy as a battle chat. OnChange keeps the typed text to one line of at most
 * 100 characters, and SetBan posts a ban notice into the chat.
 */
using UnityEngine;
using Nettention.Proud;

public class ChattingInput : UIBase
{
    public UIInput m_Input;
    private bool m_IsBanned = false;

    private void Awake()
    {
    }
    private void OnDestroy()
    {
	}

	private void OnEnable()
	{
        if (null != m_Input)
        {
            m_Input.value = string.Empty;
            OnOffInputSelected(true);
        }
    }

    private void OnDisable()
    {
        if (null != m_Input)
        {
            m_Input.value = string.Empty;
            OnOffInputSelected(false);
        }
    }
	
	private void Update()
	{
        // Checked every frame: losing focus clears the text and deactivates the whole object.
        if (false == m_Input.isSelected)
        {
            m_Input.value = string.Empty;
            gameObject.SetActive(false);
        }
    }

    public void Submit()
	{
		if (null == m_Input)
		{
			return;
		}

        string ChattingMessage = NGUIText.StripSymbols(m_Input.value);
		// If nothing remains after stripping, focus is dropped and nothing is sent.
		if (string.IsNullOrEmpty(ChattingMessage))
		{
            OnOffInputSelected(false);
            return;
		}
        
        if(ClassSingleton<BadWordsManager>.Instance.IsBad(ChattingMessage))
        {
            ChattingMessage = ClassSingleton<BadWordsManager>.Instance.MakeGood(ChattingMessage);
        }

		// The input is cleared before the send, so the text is gone even when no proxy exists.
		m_Input.value = string.Empty;
		
        if (null != NetworkClient.Instance.GetProxy())
        {
            NetworkClient.Instance.GetProxy().BattleChat(HostID.HostID_Server, RmiContext.SecureReliableSend, ChattingMessage);
        }
    }

    public void OnChange()
    {
        if (null == m_Input || null == m_Input.label)
        {
            return;
        }

        string chattingMessage = m_Input.label.processedText;
        if (chattingMessage.Contains("\n"))
        {
            chattingMessage = chattingMessage.Replace("\n", string.Empty);
        }

        // For example, 130 characters are cut to the first 100.
        if (100 < chattingMessage.Length)
        {
            chattingMessage = chattingMessage.Substring(0, 100);
        }
        
        // The value is written back only when trimming made the text shorter, so ordinary edits
        // are left untouched.
        if (m_Input.label.text.Length > chattingMessage.Length)
        {
            m_Input.value = m_Input.label.text = chattingMessage;
        }
    }

    public void SetBan(bool InBanned, int InTime)
    {
        m_IsBanned = InBanned;

        if (m_IsBanned)
        {
            // The ban time is formatted into the localized template, added as a system chat line,
            // and the chat list is refreshed to show it.
            string cachedMessage = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_CHAT_BANNED), InTime);

            ClassSingleton<ChatManager>.Instance.AddChatSystem(cachedMessage);

            if (UIManager.Instance.GetChatMessageListPanel())
            {
                UIManager.Instance.GetChatMessageListPanel().ChangeTab();
            }
        }
    }

    public void OnOffInputSelected(bool InSelected)
    {
        if (null != m_Input)
        {
            m_Input.isSelected = InSelected;
        }
    }
}

/*
 * Popup that asks the server to open a whisper room with a nickname, either typed into the input
 * field or taken from m_WhisperNickname. OnChange keeps typed text on one line and within the
 * nickname length limit, and Submit strips NGUI symbols and masks bad words. Submit and the
 * SuggestBtn click both end in Request. Request clears the input and refuses a nickname that
 * already has a room. Otherwise it stores the target nickname, hides the popup and sends
 * CreateWhisper to the server while a wait indicator is shown.
 */
using UnityEngine;
using Nettention.Proud;


//--------------------------------------------------------------------------------------------------
//@brief	귓속말 방 생성 팝업.
//--------------------------------------------------------------------------------------------------
public class SuggestChatPopUpCenter : UIBase
{
	[SerializeField]
	private UISprite m_SpriteBack = null;

	[SerializeField]
	private UIInput m_Input = null;

	//@brief Popup에서 어떤 대상을 위한 Whisper인가를 보여준다.
	public UILabel	m_WhisperNickname;


	//--------------------------------------------------------------------------------------------------
	void Awake()
	{
		// Routes button clicks inside this popup to OnClick.
		InitEventDelegate(this, "OnClick");

		Util.ArrangeBackground(m_SpriteBack);
	}

	void OnDestroy() 
	{ 
		m_SpriteBack = null;
		m_Input = null;
	}

    /// <summary>
    /// Every opening starts with an empty field; OnDisable also drops focus so no stale text or
    /// caret carries over.
    /// </summary>
    void OnEnable() 
    {
        if (null != m_Input)
        {
            m_Input.value = string.Empty;
        }
    }

    void OnDisable() 
    {
        if (null != m_Input)
        {
            m_Input.value = string.Empty;
            m_Input.isSelected = false;
        }
    }

    //--------------------------------------------------------------------------------------------------
    public void OnChange()
	{
		if (null == m_Input || null == m_Input.label) { return; }

		string st = m_Input.label.processedText;

		// A pressed Enter shows up as a newline in the text; it is removed so the nickname stays
		// on one line.
		if (st.Contains("\n")) { st = st.Replace("\n", string.Empty); }

		// Truncation only happens while the input value is non-empty; with a limit of 8 and 10
		// typed characters, the first 8 are kept.
		if (GlobalValue.GetNicknameLength() < st.Length)
		{
			if (!string.IsNullOrEmpty(m_Input.value))
			{
				st = st.Substring(0, GlobalValue.GetNicknameLength());
			}
		}

		// Text is written back only when cleaning made it shorter than the label text, so ordinary
		// typing is not reassigned.
		if (m_Input.label.text.Length > st.Length)
		{
			m_Input.value = m_Input.label.text = st;
		}
	}

    //--------------------------------------------------------------------------------------------------
    public void Submit()
	{
		if (null == m_Input) { return; }

		// Removes NGUI markup such as color codes before the empty and bad-word checks.
		string st = NGUIText.StripSymbols(m_Input.value);

		if (string.IsNullOrEmpty(st)) { return; }

		if (ClassSingleton<BadWordsManager>.Instance.IsBad(st))
		{
			st = ClassSingleton<BadWordsManager>.Instance.MakeGood(st);
		}

		Request(st);
	}

	//--------------------------------------------------------------------------------------------------
	void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[CreateRoomPopupCenter] OnClick." + UIButton.current.name);

		// With no network proxy, no button is handled, Cancel included.
		if (null == NetworkClient.Instance.GetProxy()) { return; }

		switch (UIButton.current.name)
		{
			// FindBtn has no action here.
			case "FindBtn":		break;
			case "SuggestBtn":
			{	
				if (string.IsNullOrEmpty(m_WhisperNickname.text)) { return; }

				Request(m_WhisperNickname.text);
			}break;

			case "CancelBtn":
			{
				UIManager.Instance.GetSuggestChatPopUpCenter().SetVisible(false); 
			}break; 
		}
	}

	//--------------------------------------------------------------------------------------------------
	private void Request(string InNickname)
	{
		//@brief UI 첫 상태.
		m_Input.value			= string.Empty;
		m_Input.isSelected		= false;
		// Also releases focus from the right-side chat input, if that panel exists.
		if (UIManager.Instance.GetChattingRight())
		{
			UIManager.Instance.GetChattingRight().OnOffInputSelected(false);
		}

		// With a room already open for this nickname, only a message box is shown and the popup
		// stays open with its field cleared.
		if (ClassSingleton<WhisperRoomManager>.Instance.HasRoomFor(InNickname))
		{
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WHISPER_ROOM_ALREADY_CREATED), null);
			return;
		}

		// The target nickname is stored on the shared game document before the request is sent.
		ClassSingleton<GameDocument>.Instance.SetWhisperRoomTargetNickname(InNickname);
		UIManager.Instance.GetSuggestChatPopUpCenter().SetVisible(false);

		WaitProgress.Instance.Show();
		// Sent to the server with secure reliable delivery.
		NetworkClient.Instance.GetProxy().CreateWhisper(HostID.HostID_Server, RmiContext.SecureReliableSend, InNickname);
	}
}

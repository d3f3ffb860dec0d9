/*
 * Collects a new nickname and sends it to the server together with the item code stored by
 * SetUsedItemCode. The input is emptied on both enable and disable and is focused on enable, so
 * each opening starts blank. OnChange trims live input to fifteen characters with no line breaks.
 * The OK button checks only the two-character minimum before it calls ChangeNickName, shows the
 * wait indicator and closes.
 */
using UnityEngine;

public class PopUp_Nickname : PopupBase
{
    [SerializeField]
    private UISprite                    m_SpriteMask;
    [SerializeField]
    private UIInput                     m_Input;
    
    private int                         m_UsedItemCode;

    private const int                   m_MinNameLength = 2;
    private const int                   m_MaxNameLength = 15;

    // ------------------------------------------------------------
    private void Awake()
    {
        InitEventDelegate(this, "OnClick");
        Util.ArrangeBackground(m_SpriteMask);
    }

    private void OnEnable()
    {
        if (null != m_Input)
        {
            m_Input.value = string.Empty;
            m_Input.isSelected = true;
        }
    }

    private void OnDisable()
    {
        if (null != m_Input)
        {
            m_Input.value = string.Empty;
            m_Input.isSelected = false;
        }
    }

    protected override void OnDestroy()
    {
        m_SpriteMask        = null;
        m_Input             = null;

        base.OnDestroy();
    }

    public void SetUsedItemCode(int InItemCode)
    {
        m_UsedItemCode = InItemCode;
    }

    private int GetUsedItemCode()
    {
        return m_UsedItemCode;
    }

    // ------------------------------------------------------------
    // 
    // ------------------------------------------------------------
    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[PopUp_Nickname] OnClick." + UIButton.current.name);

        if (null == m_Input)
        {
            return;
        }

        switch (UIButton.current.name)
        {
            case "Button(Ok)":
                // A name shorter than two characters only shows a message and leaves the popup
                // open; when the proxy is null, nothing happens and the popup also stays open.
                if (m_MinNameLength > m_Input.value.Length) {
                    Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOGIN_NICKNAME_LENGTH), null);
                } else if (null != NetworkClient.Instance.GetProxy()) {
                    NetworkClient.Instance.GetProxy().ChangeNickName(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, GetUsedItemCode(), m_Input.value);
                    WaitProgress.Instance.Show();
                    Hide();
                }
                break;
            case "Button(Cancel)":
                Hide();
                break;
        }
    }

    private void Hide()
    {
        Close();
    }

    public void OnChange()
    {
        if (null == m_Input || null == m_Input.label)
        {
            return;
        }

        // Works on the label's processed text: it strips line breaks, then cuts the text to
        // m_MaxNameLength, so 18 typed characters become the first 15.
        string str = m_Input.label.processedText;

        if (str.Contains("\n"))
        {
            str = str.Replace("\n", string.Empty);
        }

        if (m_MaxNameLength < str.Length)
        {
            str = str.Substring(0, m_MaxNameLength);
        }

        // Writes back only when the result is shorter than the label text, so input within the
        // limit is left untouched.
        if (m_Input.label.text.Length > str.Length)
        {
            m_Input.value = m_Input.label.text = str;
        }
    }
}

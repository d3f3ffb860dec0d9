using UnityEngine;

/// <summary>
/// Login panel. It shows the store login button for the current market, the nickname popup and the
/// language button.
/// </summary>
public class MenuLoginCenter : UIBase
{
    [SerializeField]
    private GameObject  m_LoginButtons;

    [SerializeField]
    private GameObject  m_PopupNickName;

    [SerializeField]
    private GameObject  m_LanguageButton;

    [SerializeField]
    private GameObject  m_GoogleBtn;
    [SerializeField]
    private GameObject  m_GameCenterBtn;
    [SerializeField]
    private GameObject  m_GuestBtn;

    [SerializeField]
    private UIInput     m_InputID;

    // Use this for initialization
    void Awake()
    {
        InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
    }

    void OnDestroy()
    {
        m_LoginButtons      = null;
        m_PopupNickName     = null;
        m_LanguageButton    = null;
        m_GoogleBtn         = null;
        m_GameCenterBtn     = null;
        m_GuestBtn          = null;
        m_InputID           = null;
    }

#region Public UI_DEPENDENT_FUNCTIONS

    /// <summary>플레이 서비스를 선택하는 페이지 활성화 비활성화</summary>
    public void SetLoginBtn(bool bTrue)
    {
        // The guest button is hidden on every call, whether showing or hiding.
        m_LoginButtons.SetActive(bTrue);
        m_GuestBtn.SetActive(false);

        if (bTrue)
        {
            ShareType.E_MARKET_TYPE eMarketType = GlobalValue.Instance.GetMarketType();

            // The App Store shows Game Center. Every other market shows the Google button.
            if (ShareType.E_MARKET_TYPE.E_APP_STORE != eMarketType)
            {
                m_GoogleBtn.SetActive(true);
                m_GameCenterBtn.SetActive(false);
            }
            else
            {
                m_GoogleBtn.SetActive(false);
                m_GameCenterBtn.SetActive(true);
            }
        }
    }

    /// <summary>닉네임을 입력하는 페이지 활성화 비활성화</summary>
    public void SetPopupNickName(bool bTrue)
    {
        m_PopupNickName.SetActive(bTrue);
    }

    /// <summary>구글 로그인 이후 계정 입력을 진행하지 않고 확인을 누르는 경우가 간헐적으로 발생하기 때문에 UI를 다시 확인하여 미입력 상태이면 다시 입력하거나 네트워크 끊김이라 판단하고 싱글 게임 진입하도록 유도</summary>
    public string GetNickName()
    {
        return m_InputID.value;
    }

    public void SetNickName(string nickName)
    {
        m_InputID.value = nickName;
    }

    public void ResetID()
    {
        // Does nothing when the input field is not assigned.
        if (null != m_InputID)
            m_InputID.value = string.Empty;
    }

    /// <summary>다국어 지원 버튼 On Off</summary>
    public void OnOffLanguageButton(bool InOn)
    {
        if(null != m_LanguageButton)
            m_LanguageButton.SetActive(InOn);
    }
#endregion
}

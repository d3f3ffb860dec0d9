/*
 * Drives the in-game touch or gamepad HUD. On Start, SetPositionAll places every control for the
 * active control mode, using the player's saved layout or the stored initial layout. Start then
 * caches the AudioSource and works out the ratio between screen pixels and UI units from the
 * UIRoot under "Constrained". Other members switch the mobile controls on or off, play the start
 * sound, and toggle the Naver panel tween.
 */
using UnityEngine;

public class MenuGameMulti : UIBase
{
    public GameObject m_Navigation;
    public GameObject m_BtnCrouch;
    public GameObject m_BtnJump;
    public GameObject m_BtnReload;
    public GameObject m_BtnFire;
    public GameObject m_BtnGrenade;
    public GameObject m_BtnSwap;
    public GameObject m_BtnTurn;
    public GameObject m_BtnPointMove;
    public GameObject m_BtnLeft;
    public GameObject m_BtnRight;
    public GameObject m_BtnBack;
    public GameObject m_MovePad;
    public GameObject m_PlayerHealth;
    public GameObject m_BtnZooming;
    public GameObject m_BtnCut;
    public GameObject m_BtnMainWeapon;
    public GameObject m_BtnSubWeapon;
    public GameObject m_BtnThrowWeapon;

    AudioSource m_AudioSource;

    float RootWidth { get; set; }
    float RootHeight { get; set; }

    /// <summary>
    /// Half of the screen size in pixels, set only when the Constrained UIRoot exists.
    /// </summary>
    public Vector3 ScreenResolution { get; set; }
    /// <summary>
    /// UI units per screen pixel on each axis.
    /// </summary>
    public Vector2 RootResolution { get; set; }

    /// <summary>
    /// Objects switched together by OnOffMobileControls; null entries are allowed.
    /// </summary>
    [SerializeField]
    private GameObject[]    m_MobileControls            = null;

    [SerializeField]
    private TweenPosition   m_NaverToggle   = null;
    /// <summary>
    /// Flipped on every OnNaverToggle, so it tracks which way the panel tween last played.
    /// </summary>
    private bool            bActiveNaver    = false;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Layout runs before the UIRoot lookup, so it does not depend on the resolution values set
        // below.
        SetPositionAll();

        m_AudioSource = GetComponent<AudioSource>();

        Transform TrConstrained = base.gameObject.transform.Find("Constrained");
        if (null != TrConstrained)
        {
            UIRoot uiRootInfo = TrConstrained.GetComponent<UIRoot>();
            if (null != uiRootInfo)
            {
                // For example, on a 1920x1080 screen with activeHeight 720, ScreenRate is 1.777,
                // RootWidth is floor(1280.0) = 1280, ScreenResolution is (960, 540, 0) and
                // RootResolution is (0.667, 0.667).
                float ScreenRate = (float)Screen.width / (float)Screen.height;

                RootHeight = uiRootInfo.activeHeight;
                RootWidth = Mathf.Floor(RootHeight * ScreenRate);

                ScreenResolution = new Vector3(Screen.width, Screen.height, 0.0f) * 0.5f;
                RootResolution = new Vector2(RootWidth / Screen.width, RootHeight / Screen.height);
            }
        }
    }

    void OnDestroy()
    {
        m_NaverToggle   = null;
        m_AudioSource = null;
    }

    /// <summary>
    /// Applies the position, panel alpha and uniform panel scale stored under the Init key. If that
    /// key is missing, or the object has no UIPanel, nothing changes.
    /// </summary>
    void ResetPositionAndAlpha(string InInitKeyName, GameObject InBtnObj, float InScale)
    {
        if (null == InBtnObj || null == Util.GetUIPanel(InBtnObj))
            return;

        if (PlayerPrefs.HasKey(InInitKeyName) == true)
        {
            float fAlpha = 0.75f;
            float fScale = 1.0f;
            InBtnObj.transform.localPosition = Util.GetUICustomValueFromPlayerProps(InInitKeyName, out fAlpha, out fScale);
            Util.GetUIPanel(InBtnObj).alpha = fAlpha;

            Vector3 ScaleValue = new Vector3(fScale, fScale, fScale);
            Util.GetUIPanel(InBtnObj).transform.localScale = ScaleValue;
        }
    }

    /// <summary>
    /// A layout the player saved under InKeyName wins. Otherwise the scale is looked up by that key
    /// in the custom-layout option for the current mode, and the stored layout under "Init" plus
    /// the key is applied instead.
    /// </summary>
    void SetPositionAndAlpha(string InKeyName, GameObject InBtnObj)
    {
        if( null == InBtnObj || null == Util.GetUIPanel(InBtnObj) )
            return;

        if (PlayerPrefs.HasKey(InKeyName) == true)
        {
            float fAlpha = 0.75f;
            float fScale = 1.0f;
            InBtnObj.transform.localPosition = Util.GetUICustomValueFromPlayerProps(InKeyName, out fAlpha, out fScale);
            Util.GetUIPanel(InBtnObj).alpha = fAlpha;

            Vector3 ScaleValue = new Vector3(fScale, fScale, fScale);
            Util.GetUIPanel(InBtnObj).transform.localScale = ScaleValue;
        }
        else
        {
            float fScale = 1.0f;
            if( OptionData.Instance.IsUsePadControl() == true)
            {
                fScale = UIManager.Instance.GetOptionControlCustomPad().GetScale(InKeyName);
            }
            else
            {
                fScale = UIManager.Instance.GetOptionControlCustom().GetScale(InKeyName);
            }

            ResetPositionAndAlpha("Init" + InKeyName, InBtnObj, fScale);
        }
    }

    /// <summary>
    /// Pad mode lays out 12 controls using the Pad_ keys and includes the move pad. Touch mode lays
    /// out 17 controls and adds reload, swap, point-move, left, right and back buttons. Each key is
    /// paired with the object it positions.
    /// </summary>
    public void SetPositionAll()
    {
        if (OptionData.Instance.IsUsePadControl() == true)
        {
            SetPositionAndAlpha(InGameUI.Pad_Navigation, m_Navigation);
            SetPositionAndAlpha(InGameUI.Pad_BtnCrouch, m_BtnCrouch);
            SetPositionAndAlpha(InGameUI.Pad_BtnJump, m_BtnJump);
            SetPositionAndAlpha(InGameUI.Pad_BtnFire, m_BtnFire);
            SetPositionAndAlpha(InGameUI.Pad_BtnTurn, m_BtnTurn);
            SetPositionAndAlpha(InGameUI.Pad_MovePad, m_MovePad);
            SetPositionAndAlpha(InGameUI.Pad_PlayerHealth, m_PlayerHealth);
            SetPositionAndAlpha(InGameUI.Pad_BtnZooming, m_BtnZooming);
            SetPositionAndAlpha(InGameUI.Pad_BtnCut, m_BtnCut);
            SetPositionAndAlpha(InGameUI.Pad_BtnMainWeapon, m_BtnMainWeapon);
            SetPositionAndAlpha(InGameUI.Pad_BtnSubWeapon, m_BtnSubWeapon);
            SetPositionAndAlpha(InGameUI.Pad_BtnThrowWeapon, m_BtnThrowWeapon);
        }
        else
        {
            SetPositionAndAlpha(InGameUI.Navigation, m_Navigation);
            SetPositionAndAlpha(InGameUI.BtnCrouch, m_BtnCrouch);
            SetPositionAndAlpha(InGameUI.BtnJump, m_BtnJump);
            SetPositionAndAlpha(InGameUI.BtnReload, m_BtnReload);
            SetPositionAndAlpha(InGameUI.BtnFire, m_BtnFire);
            SetPositionAndAlpha(InGameUI.BtnSwap, m_BtnSwap);
            SetPositionAndAlpha(InGameUI.BtnTurn, m_BtnTurn);
            SetPositionAndAlpha(InGameUI.PlayerHealth, m_PlayerHealth);
            SetPositionAndAlpha(InGameUI.BtnPointMove, m_BtnPointMove);
            SetPositionAndAlpha(InGameUI.BtnLeft, m_BtnLeft);
            SetPositionAndAlpha(InGameUI.BtnRight, m_BtnRight);
            SetPositionAndAlpha(InGameUI.BtnBack, m_BtnBack);
            SetPositionAndAlpha(InGameUI.BtnZooming, m_BtnZooming);
            SetPositionAndAlpha(InGameUI.BtnCut, m_BtnCut);
            SetPositionAndAlpha(InGameUI.BtnMainWeapon, m_BtnMainWeapon);
            SetPositionAndAlpha(InGameUI.BtnSubWeapon, m_BtnSubWeapon);
            SetPositionAndAlpha(InGameUI.BtnThrowWeapon, m_BtnThrowWeapon);
        }

    }

    public void OnOffMobileControls(bool InOn)
    {
        if (m_MobileControls == null)
            return;

        int Length = m_MobileControls.Length;
        // Null entries are skipped, so gaps in the serialized array are harmless.
        for (int i = 0; i < Length; ++i)
        {
            if (null != m_MobileControls[i])
                m_MobileControls[i].SetActive(InOn);
        }
    }

    public void PlayStart()
    {
        if (null != m_AudioSource)
        {
            m_AudioSource.Play();
        }
    }

#region NAVER
    /// <summary>
    /// Swapping from and to before restarting makes each call play the tween in the opposite
    /// direction. This slides the panel out, then back, on alternate clicks.
    /// </summary>
    public void OnNaverToggle()
    {
        Vector3 strTemp   = m_NaverToggle.to;
        Vector3 endTemp   = m_NaverToggle.from;

        m_NaverToggle.from      = strTemp;
        m_NaverToggle.to        = endTemp;

        // ResetToBeginning followed by enabling replays the tween from its new start point.
        m_NaverToggle.ResetToBeginning();
        m_NaverToggle.enabled   = true;

        bActiveNaver            = !bActiveNaver;
    }

    public void OnClickGlinkButton()
    {
        NaverManager.Instance.OnClickGlinkButton();
    }

    public void OnOnClickScreenShotButton()
    {
        NaverManager.Instance.OnClickScreenShotButton();
    }
#endregion
}

/*
 * Drives an options popup made of tab toggles with matching content panels, paired on/off toggles
 * for several settings, and four sensitivity sliders with numeric labels. On Start, and on each
 * enable once the scene's UI is loaded, it returns to the Base tab and copies the values stored in
 * OptionData into the widgets. Closing copies the widget state back and saves it, while some
 * toggle handlers save their setting at once. Button clicks are dispatched by GameObject name in
 * OnClick. In a lobby scene the System tab toggle is hidden in Room mode, both through the
 * CHANGE_LOBBY_MODE event and by a direct check on enable.
 */
using UnityEngine;

public class OptionPopUpCenter : UIBase
{
    /// <summary>
    /// Index pairs as used by InitOptionUI and Save: 0/1 BGM, 8/9 FX, 2/3 vibration, 6/7 push, 4/5
    /// gun carry, 10/11 control style (11 means pad), and 12/13/14 frame rate 2/1/0. The array must
    /// hold at least 15 entries.
    /// </summary>
    public UIToggle[]    OptionPopupToggle;

    /// <summary>
    /// m_Toggles and m_OptionInfos run in parallel and are indexed by OptionTab. RefreshTab walks
    /// m_Toggles.Length, so m_OptionInfos needs at least as many entries. ChangeLobbyMode reads
    /// index 2, so both need at least three.
    /// </summary>
    public UIToggle[]    m_Toggles;
    public GameObject[]  m_OptionInfos;
    public UISlider      Slider_CameraSensivity;
    public UISlider      Slider_MicroSensivity;
    public UISlider      Slider_SniperSensivity;
    public UISlider      Slider_UpDownSensivity;

    private OptionPopUpCenter.OptionTab m_OptionTab = OptionPopUpCenter.OptionTab.Base;

    [SerializeField]
    private UILabel m_LabelCameraSensivity;

    [SerializeField]
    private UILabel m_LabelMicroSensivity;

    [SerializeField]
    private UILabel m_LabelSniperSensivity;

    [SerializeField]
    private UILabel m_LabelUpDownSensivity;

    void Awake()
    {
        this.InitEventDelegate(this, "OnClick");
    }

    // Use this for initialization
    void Start () {

        // On the first activation OnEnable may already have done this reset; repeating it here is
        // harmless because it only sets toggles and sliders.
        m_OptionTab = OptionPopUpCenter.OptionTab.Base;
        RefreshTab();
        this.InitOptionUI();

        // Registered here and removed in OnDestroy, so the listener stays bound for the object's
        // whole lifetime rather than per enable.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.CHANGE_LOBBY_MODE, ChangeLobbyMode);
    }

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.CHANGE_LOBBY_MODE, ChangeLobbyMode);

        Util.DestroyArray(ref  OptionPopupToggle);
        Util.DestroyArray(ref  m_Toggles);
        Util.DestroyArray(ref  m_OptionInfos);

        Slider_CameraSensivity = null;
        Slider_MicroSensivity = null;
        Slider_SniperSensivity = null;
        Slider_UpDownSensivity = null;

        m_LabelCameraSensivity = null;
        m_LabelMicroSensivity = null;
        m_LabelSniperSensivity = null;
        m_LabelUpDownSensivity = null;
    }

    void OnEnable()
    {
        // Load runs before the scene guard, so OptionData is refreshed even when the widgets are
        // left untouched.
        OptionData.Instance.Load();

        // If there is no scene or its UI is not loaded yet, the widgets are not touched.
        if(null == ClassSingleton<GameDocument>.Instance.GetScene() || !ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        m_OptionTab = OptionPopUpCenter.OptionTab.Base;
        RefreshTab();
        this.InitOptionUI();

        // Applies the mode current at enable time, so the System tab's visibility is right without
        // waiting for the next CHANGE_LOBBY_MODE event.
        if(ClassSingleton<GameDocument>.Instance.GetScene() is SceneLobby)
        {
            ChangeLobbyMode(((SceneLobby)ClassSingleton<GameDocument>.Instance.GetScene()).GetLobbyMode());
        }
    }

    public void ChangeLobbyMode(object InData)
    {
        // InData is unboxed directly, so it must be a boxed SceneLobby.LobbyMode, and any other
        // type throws InvalidCastException. The tab is hidden only in Room mode.
        bool isSystemTabVisible = (SceneLobby.LobbyMode.Room != (SceneLobby.LobbyMode)InData);

        if(null != m_Toggles[(int)OptionTab.System])
        {
            m_Toggles[(int)OptionTab.System].gameObject.SetActive(isSystemTabVisible);
        }
    }

    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + this.name);
            return;
        }

        Logger.on("[OptionPopUpCenter] OnClick." + UIButton.current.name);

        // Matching is on exact GameObject names. A name not listed here falls through and does
        // nothing.
        switch (UIButton.current.name)
        {
        case "BaseSettingTab":
            {
                m_OptionTab = OptionPopUpCenter.OptionTab.Base;
                RefreshTab();
            }
            break;

        case "ControlSettingTab":
            {
                m_OptionTab = OptionPopUpCenter.OptionTab.Control;
                RefreshTab();
            }
            break;

        case "SystemSettingTab":
            {
                m_OptionTab = OptionPopUpCenter.OptionTab.System;
                RefreshTab();
            }
            break;

        case "CustomControlBtn":
            {
                // The choice uses the stored value, which OnToggleBasicMove and
                // OnToggleClassicMove update as soon as the control-style toggle turns on.
                if (OptionData.Instance.IsUsePadControl())
                {
                    if (UIManager.Instance.GetOptionControlCustomPad())
                    {
                        UIManager.Instance.GetOptionControlCustomPad().SetVisible(true);
                    }
                }
                else
                {
                    if (UIManager.Instance.GetOptionControlCustom())
                    {
                        UIManager.Instance.GetOptionControlCustom().SetVisible(true);
                    }
                }
            }
            break;

        case "CloseBtn":
        case "Sprite(BackShadow)":
            {
                // Both the close button and the backdrop save before hiding, so push and gun
                // carry, which have no immediate handler, reach OptionData only here.
                Save();
                UIManager.Instance.GetOptionPopupCenter().SetVisible(false);
            }
            break;

        case "ControlLeftArrowBox":
            {
                // Each arrow moves the slider by a delta from GlobalValue, then refreshes the
                // label explicitly.
                Slider_CameraSensivity.value -= GlobalValue.GetNormalSensiDelta(0.1f);
                RefreshUICameraValue();
            }
            break;

        case "ControlRightArrowBox":
            {
                Slider_CameraSensivity.value += GlobalValue.GetNormalSensiDelta(0.1f);
                RefreshUICameraValue();
            }
            break;

        case "MicroLeftArrowBox":
            {
                Slider_MicroSensivity.value -= GlobalValue.GetMicroSensiDelta(0.1f);
                RefreshUIMicroValue();
            }
            break;

        case "MicroRightArrowBox":
            {
                Slider_MicroSensivity.value += GlobalValue.GetMicroSensiDelta(0.1f);
                RefreshUIMicroValue();
            }
            break;

        case "SniperLeftArrowBox":
            {
                Slider_SniperSensivity.value -= GlobalValue.GetSniperSensiDelta(0.1f);
                RefreshUISniperValue();
            }
            break;

        case "SniperRightArrowBox":
            {
                Slider_SniperSensivity.value += GlobalValue.GetSniperSensiDelta(0.1f);
                RefreshUISniperValue();
            }
            break;

        case "UpDownLeftArrowBox":
            {
                Slider_UpDownSensivity.value -= GlobalValue.GetUpDownSensiDelta(0.1f);
                RefreshUIUpDownValue();
            }
            break;

        case "UpDownRightArrowBox":
            {
                Slider_UpDownSensivity.value += GlobalValue.GetUpDownSensiDelta(0.1f);
                RefreshUIUpDownValue();
            }
            break;
        }
    }

    private void Save()
    {
        // Only the first toggle of each pair is read. It stands for "off" only if setting its
        // partner true cleared it.
        OptionData.Instance.SetPlayBGMSound(this.OptionPopupToggle[0].value);
        OptionData.Instance.SetPlayFXSound(this.OptionPopupToggle[8].value);

        OptionData.Instance.SetVibration(this.OptionPopupToggle[2].value);
        OptionData.Instance.SetPush(this.OptionPopupToggle[6].value);
        OptionData.Instance.SetGunCarry(this.OptionPopupToggle[4].value);

        OptionData.Instance.SetCameraSensitivity(this.Slider_CameraSensivity.value);
        OptionData.Instance.SetMicroSensitivity(this.Slider_MicroSensivity.value);
        OptionData.Instance.SetSniperSensitivity(this.Slider_SniperSensivity.value);
        OptionData.Instance.SetUpDownSensitivity(this.Slider_UpDownSensivity.value);

        OptionData.Instance.SetUsePadControl(this.OptionPopupToggle[11].value);

        // Starts from 2, which also covers toggle 12 or no toggle being on. For example, if toggle
        // 14 is on, the value becomes 0.
        int FrameRateHigh = 2;
        if (this.OptionPopupToggle[13].value)        FrameRateHigh = 1;
        else if (this.OptionPopupToggle[14].value)   FrameRateHigh = 0;
        OptionData.Instance.SetUseFrameRateHigh(FrameRateHigh);

        // The setters change OptionData only; this call persists them.
        OptionData.Instance.Save();
    }

    private void InitOptionUI()
    {
        // Each branch sets a single toggle true and never sets its partner false. The pair must
        // exclude each other for the other toggle to read false afterwards.
        if ( OptionData.Instance.GetPlayBGMSound())
        {
            OptionPopupToggle[0].value = true;
        }
        else
        {
            OptionPopupToggle[1].value = true;
        }

        if ( OptionData.Instance.GetPlayFXSound() )
        {
            OptionPopupToggle[8].value = true;
        }
        else
        {
            OptionPopupToggle[9].value = true;
        }

        if ( OptionData.Instance.GetVibration() )
        {
            OptionPopupToggle[2].value = true;
        }
        else
        {
            OptionPopupToggle[3].value = true;
        }

        // Notice Setting
        if ( OptionData.Instance.GetPush() )
        {
            OptionPopupToggle[6].value = true;
        }
        else
        {
            OptionPopupToggle[7].value = true;
        }

        // 장비설정
        if ( OptionData.Instance.GetGunCarry() )
        {
            OptionPopupToggle[4].value = true;
        }
        else
        {
            OptionPopupToggle[5].value = true;
        }

        this.Slider_CameraSensivity.value = OptionData.Instance.GetCameraSensitivityValue();
        this.Slider_MicroSensivity.value = OptionData.Instance.GetMicroSensitivityValue();
        this.Slider_SniperSensivity.value = OptionData.Instance.GetSniperSensitivityValue();
        this.Slider_UpDownSensivity.value = OptionData.Instance.GetUpDownSensitivityValue();

        if( OptionData.Instance.IsUsePadControl() )
        {
            this.OptionPopupToggle[11].value = true;
        }
        else
        {
            this.OptionPopupToggle[10].value = true;
        }

        // Any stored value other than 2 or 1, such as 0 or an out-of-range number, selects toggle
        // 14.
        if (OptionData.Instance.GetFrameRateHigh() == 2)
        {
            this.OptionPopupToggle[12].value = true;
        }
        else if (OptionData.Instance.GetFrameRateHigh() == 1)
        {
            this.OptionPopupToggle[13].value = true;
        }
        else
        {
            this.OptionPopupToggle[14].value = true;
        }

        // The labels are refreshed after all four sliders are set, so they show the loaded values.
        this.RefreshUICameraValue();
        this.RefreshUIMicroValue();
        this.RefreshUISniperValue();
        this.RefreshUIUpDownValue();
    }

    private void RefreshTab()
    {
        // First clears every tab toggle and hides every panel, running each toggle's onChange
        // explicitly so listeners see the cleared state. Only after that are the selected toggle
        // and panel switched on. For example, with Control (1), all are cleared and then toggle 1
        // and panel 1 are activated.
        for (int i = 0; i < m_Toggles.Length; i++)
        {
            m_Toggles[i].Set(false, true);
            m_OptionInfos[i].SetActive(false);

            if (EventDelegate.IsValid(m_Toggles[i].onChange))
            {
                EventDelegate.Execute(m_Toggles[i].onChange);
            }
        }

        m_Toggles[(int)m_OptionTab].Set(true, true);
        m_OptionInfos[(int)m_OptionTab].SetActive(true);
    }

    /// <summary>
    /// Public so it can be bound as a slider callback. It only updates the label; the value reaches
    /// OptionData on Save.
    /// </summary>
    public void OnChangedCameraValue()
    {
        this.RefreshUICameraValue();
    }

    private void RefreshUICameraValue()
    {
        if(null != m_LabelCameraSensivity)
        {
            // Maps the slider's 0..1 range onto 1..100 and formats with no decimals. For example,
            // 0.25 gives 25.75, shown as "26".
            float fValue = (this.Slider_CameraSensivity.value * 99.0f) + 1.0f;
            m_LabelCameraSensivity.text = string.Format("{0:N0}", fValue);
        }
    }

    public void OnChangedMicroValue()
    {
        this.RefreshUIMicroValue();
    }

    private void RefreshUIMicroValue()
    {
        if(null != m_LabelMicroSensivity)
        {
            float fValue = (Slider_MicroSensivity.value * 99.0f) + 1.0f;
            m_LabelMicroSensivity.text = string.Format("{0:N0}", fValue);
        }
    }

    public void OnChangedSniperValue()
    {
        this.RefreshUISniperValue();
    }

    private void RefreshUISniperValue()
    {
        if(null != m_LabelSniperSensivity)
        {
            float fValue = (Slider_SniperSensivity.value * 99.0f) + 1.0f;
            m_LabelSniperSensivity.text = string.Format("{0:N0}", fValue);
        }
    }

    public void OnChangedUpDownValue()
    {
        this.RefreshUIUpDownValue();
    }

    private void RefreshUIUpDownValue()
    {
        if(null != m_LabelUpDownSensivity)
        {
            float fValue = (Slider_UpDownSensivity.value * 99.0f) + 1.0f;
            m_LabelUpDownSensivity.text = string.Format("{0:N0}", fValue);
        }
    }

    public void OnToggleBGMSound()
    {
        if(null == UIToggle.current)
        {
            return;
        }

        // Acts only on the toggle that turned on, so switching a pair triggers one save, not two.
        // It reads toggle 0, so turning on toggle 1 stores toggle 0's value.
        if(UIToggle.current.value == true)
        {
            OptionData.Instance.SetPlayBGMSound(this.OptionPopupToggle[0].value);
            OptionData.Instance.Save();
        }
    }

    public void OnToggleFXSound()
    {
        if(null == UIToggle.current)
        {
            return;
        }

        if(UIToggle.current.value == true)
        {
            // Reads toggle 8 regardless of which toggle of the FX pair fired.
            OptionData.Instance.SetPlayFXSound(this.OptionPopupToggle[8].value);
            OptionData.Instance.Save();
        }
    }

    public void OnToggleVibration()
    {
        if(null == UIToggle.current)
        {
            return;
        }

        if(UIToggle.current.value == true)
        {
            // Reads toggle 2, so turning on toggle 3 stores toggle 2's value.
            OptionData.Instance.SetVibration(this.OptionPopupToggle[2].value);
            OptionData.Instance.Save();
        }
    }

    // 프레임 전환 버튼
    public void OnToggleFrameRate()
    {
        if(null == UIToggle.current)
        {
            return;
        }

        if(UIToggle.current.value == true)
        {
            // Uses the same derivation as Save, so an immediate save and a save on close agree.
            int FrameRateHigh = 2;
            if (this.OptionPopupToggle[13].value)        FrameRateHigh = 1;
            else if (this.OptionPopupToggle[14].value)   FrameRateHigh = 0;

            OptionData.Instance.SetUseFrameRateHigh(FrameRateHigh);
            OptionData.Instance.Save();
        }
    }

    public void OnToggleBasicMove()
    {
        if(null == UIToggle.current)
        {
            return;
        }

        if(UIToggle.current.value == true)
        {
            // Writes a constant rather than reading a toggle: basic movement always means pad
            // control off.
            OptionData.Instance.SetUsePadControl(false);
            OptionData.Instance.Save();
        }
    }

    public void OnToggleClassicMove()
    {
        if(null == UIToggle.current)
        {
            return;
        }

        if(UIToggle.current.value == true)
        {
            // Classic movement always stores pad control on, which matches toggle 11 in Save and
            // InitOptionUI.
            OptionData.Instance.SetUsePadControl(true);
            OptionData.Instance.Save();
        }
    }

    /// <summary>
    /// The values double as indexes into m_Toggles and m_OptionInfos, so their order must match the
    /// inspector arrays.
    /// </summary>
    enum OptionTab
    {
        Base = 0,
        Control,
        System,
    }
}

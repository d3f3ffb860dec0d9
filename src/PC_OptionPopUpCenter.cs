/*
 * Drives the PC options window with four tabs, where a tab's index picks both a toggle in
 * m_Toggles and a panel in m_OptionInfos. Whenever it is enabled with the scene UI loaded, and
 * again in Start, it selects the Base tab. It then copies OptionData into the blood and gun carry
 * toggles, the two volume sliders, the three sensitivity sliders, the resolution label and the key
 * labels. Volume changes go to OptionData at once, while sensitivities and toggles are written
 * only when CloseBtn runs SaveOption. Unmatched button names open key binding, and a lobby mode
 * event hides the System tab in Room mode.
 */
using UnityEngine;

public class PC_OptionPopUpCenter : UIBase
{
    /// <summary>
    /// Index 0/1 is blood on/off and 2/3 is gun carry on/off. SaveOption reads only 0 and 2.
    /// </summary>
    public UIToggle[] OptionPopupToggle = null;

    /// <summary>
    /// These values index both m_Toggles and m_OptionInfos, so each array needs at least four
    /// entries in this order.
    /// </summary>
    enum OptionTab
    {
        Base = 0,
        Game = 1,
        Keyboard = 2,
        System = 3,
    }

    public UIToggle[] m_Toggles = null;
    public GameObject[] m_OptionInfos = null;

    // 리졸루션

    [SerializeField]
    UILabel m_LabelResolution = null;

    // 사운드.
    public UISlider Slider_FXSoundVolume = null;
    public UISlider Slider_BGMSoundVolume = null;
    /// <summary>
    /// The arrow buttons step from these cached values. The OnChanged methods copy them from the
    /// sliders, and the sensitivity caches start at 0.
    /// </summary>
    float FXSoundVolume = 1.0f;
    /// <summary>
    /// Step size per arrow press on a 0 to 1 scale, so ten presses cross the full range.
    /// </summary>
    float m_FXSoundSliderValueChange = 0.1f;
    float BGMSoundVolume = 1.0f;
    float m_BGMSoundSliderValueChange = 0.1f;

    // 조작감.
    public UISlider Slider_CameraSensivity = null;
    public UISlider Slider_MicroSensivity = null;
    public UISlider Slider_SniperSensivity = null;

    float CameraSensivity;
    float m_CameraSliderValueChange = 0.1f;
    float MicroSensivity;
    float m_MicroSliderValueChange = 0.1f;
    float SniperSensivity;
    float m_SniperSliderValueChange = 0.1f;

    OptionTab m_OptionTab;

    [SerializeField]
    UILabel[] m_LabelKeyboard = null;

    void Awake()
    {
        InitEventDelegate(this, "OnClick");
        // The listener is added here and removed in OnDestroy, so it lives exactly as long as this
        // object.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.CHANGE_LOBBY_MODE, ChangeLobbyMode);
    }

    // Use this for initialization
	void Start ()
    {
        // Unity runs Start after the first OnEnable. Start repeats that setup without the scene
        // check, so the first showing is filled even if the scene UI was not loaded at OnEnable.
        m_OptionTab = OptionTab.Base;
        RefreshTab();
        InitOptionUI();
	}

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.CHANGE_LOBBY_MODE, ChangeLobbyMode);

        // 임시 변수 해제.
        Util.DestroyArray(ref OptionPopupToggle);

        Util.DestroyArray(ref m_Toggles);
        Util.DestroyArray(ref m_OptionInfos);

        Slider_FXSoundVolume = null;
        Slider_BGMSoundVolume = null;

        Slider_CameraSensivity = null;
        Slider_MicroSensivity = null;
        Slider_SniperSensivity = null;

        m_LabelResolution = null;

        Util.DestroyArray(ref m_LabelKeyboard);
    }

    public void ChangeLobbyMode(object InData)
    {
        // The System tab button is shown in every lobby mode except Room.
        bool isSystemTabVisible = SceneLobby.LobbyMode.Room != (SceneLobby.LobbyMode)InData;
        if (null != m_Toggles[(int)OptionTab.System])
        {
            m_Toggles[(int)OptionTab.System].gameObject.SetActive(isSystemTabVisible);
        }
    }
  
    void OnEnable()
    {
        // Options are reloaded even when the UI is not ready. The tab and widgets are reset only
        // once the scene's UI has loaded.
        OptionData.Instance.Load();
        if (null == ClassSingleton<GameDocument>.Instance.GetScene()
            || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }
        m_OptionTab = OptionTab.Base;
        RefreshTab();
        InitOptionUI();
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[PC_OptionPopUpCenter] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "BaseSettingTab":
            {
                m_OptionTab = OptionTab.Base;
                RefreshTab();
            }
            break;

            case "GameSettingTab":
            {
                m_OptionTab = OptionTab.Game;
                RefreshTab();
            }
            break;

            case "KeyBoardSettingTab":
            {
                m_OptionTab = OptionTab.Keyboard;
                RefreshTab();
            }
            break;

            case "SystemSettingTab":
            {
                m_OptionTab = OptionTab.System;
                RefreshTab();
            }
            break;

            case "CloseBtn":
            {
                SaveOption();
                UIManager.Instance.GetPC_OptionPopupCenter().SetVisible(false);
            }
            break;


            case "FXSoundLeftArrowBox":
            {
                // Steps down by 0.1 and snaps anything below 1e-05 to 0. This absorbs float drift,
                // since 1.0 minus ten steps of 0.1 may leave a tiny residue instead of exactly 0.
                FXSoundVolume -= m_FXSoundSliderValueChange;
                if (1e-05f > FXSoundVolume)
                {
                    FXSoundVolume = 0.0f;
                }
                Slider_FXSoundVolume.value = FXSoundVolume;
                // Unlike the sensitivity arrows, the volume arrows pass the new value to
                // OptionData on every press. OptionData.Save still runs only in SaveOption.
                OptionData.Instance.SetFXSoundVolume(FXSoundVolume);
            }
            break;

            case "FXSoundRightArrowBox":
            {
                FXSoundVolume += m_FXSoundSliderValueChange;
                // Clamps at 1.0, mirroring the left arrow's clamp at 0.
                if (1.0f <= FXSoundVolume)
                {
                    FXSoundVolume = 1.0f;
                }
                Slider_FXSoundVolume.value = FXSoundVolume;
                OptionData.Instance.SetFXSoundVolume(FXSoundVolume);
            }
            break;

            case "BGMSoundLeftArrowBox":
            {
                BGMSoundVolume -= m_BGMSoundSliderValueChange;
                if (1e-05f > BGMSoundVolume)
                {
                    BGMSoundVolume = 0.0f;
                }
                Slider_BGMSoundVolume.value = BGMSoundVolume;
                OptionData.Instance.SetBGMSoundVolume(BGMSoundVolume);
            }
            break;

            case "BGMSoundRightArrowBox":
            {
                BGMSoundVolume += m_BGMSoundSliderValueChange;
                if (1.0f <= BGMSoundVolume)
                {
                    BGMSoundVolume = 1.0f;
                }
                Slider_BGMSoundVolume.value = BGMSoundVolume;
                OptionData.Instance.SetBGMSoundVolume(BGMSoundVolume);
            }
            break;

            case "ControlLeftArrowBox":
            {
                // Sensitivity arrows change only the slider. OptionData receives the value later,
                // in SaveOption.
                CameraSensivity -= m_CameraSliderValueChange;
                if (1e-05f > CameraSensivity)
                {
                    CameraSensivity = 0.0f;
                }
                Slider_CameraSensivity.value = CameraSensivity;
            }
            break;

            case "ControlRightArrowBox":
            {
                CameraSensivity += m_CameraSliderValueChange;
                if (1.0f <= CameraSensivity)
                {
                    CameraSensivity = 1.0f;
                }
                Slider_CameraSensivity.value = CameraSensivity;
            }
            break;

            case "MicroLeftArrowBox":
            {
                MicroSensivity -= m_MicroSliderValueChange;
                if (1e-05f > MicroSensivity)
                {
                    MicroSensivity = 0.0f;
                }
                Slider_MicroSensivity.value = MicroSensivity;
            }
            break;

            case "MicroRightArrowBox":
            {
                MicroSensivity += m_MicroSliderValueChange;
                if (1.0f <= MicroSensivity)
                {
                    MicroSensivity = 1.0f;
                }
                Slider_MicroSensivity.value = MicroSensivity;
            }
            break;

            case "SniperLeftArrowBox":
            {
                SniperSensivity -= m_SniperSliderValueChange;
                if (1e-05f > SniperSensivity)
                {
                    SniperSensivity = 0.0f;
                }
                Slider_SniperSensivity.value = SniperSensivity;
            }
            break;

            case "SniperRightArrowBox":
            {
                SniperSensivity += m_SniperSliderValueChange;
                if (1.0f <= SniperSensivity)
                {
                    SniperSensivity = 1.0f;
                }
                Slider_SniperSensivity.value = SniperSensivity;
            }
            break;

            case "BtnResetKeyboard":
                {
                    OptionData.Instance.ResetKeyboard();
                    RefreshKeyboardUI();
                    break;
                }

            default:
                {
                    // Button names not matched above are tried as key names.
                    CheckKeyboard(UIButton.current.name);
                }
                break;
        }
    }

    /// <summary>
    /// Opens the key input UI only if it exists and the key's index has a label. LAST means no key
    /// matched the name.
    /// </summary>
    void CheckKeyboard(string InPCKeyboardName)
    {
        PCKeyboard pcKey = OptionData.Instance.GetPCKeyboard(InPCKeyboardName);

        // 정상 값이 아닐 경우 예외찾기.
        if (PCKeyboard.LAST == pcKey)
        {
            return;
        }

        // assign keyboard 정리.
        // 설정 창의 keyUI, keyboard 기호 표시
        if (null != UIManager.Instance.GetKeyInput() &&
            null != m_LabelKeyboard &&
            (int)pcKey < m_LabelKeyboard.Length)
        {
            UIManager.Instance.GetKeyInput().SetLabel(m_LabelKeyboard[(int)pcKey], pcKey);
            UIManager.Instance.GetKeyInput().SetVisible(true);
        }
    }

    void SaveOption()
    {
        // Without the toggle array nothing at all is saved, including the sliders and volumes.
        if (null == OptionPopupToggle)
        {
            return;
        }

        // 실제 OptionData를 갱신.
        if (0 < OptionPopupToggle.Length && null != OptionPopupToggle[0])
        {
            // Each toggle read is guarded by length and null, so a short array simply skips that
            // setting.
            OptionData.Instance.SetEnabledBlood(OptionPopupToggle[0].value);
        }
        if (2 < OptionPopupToggle.Length && null != OptionPopupToggle[2])
        {
            OptionData.Instance.SetGunCarry(OptionPopupToggle[2].value);
        }
      
        OptionData.Instance.SetFXSoundVolume(Slider_FXSoundVolume.value);
        OptionData.Instance.SetBGMSoundVolume(Slider_BGMSoundVolume.value);

        OptionData.Instance.SetCameraSensitivity(Slider_CameraSensivity.value);
        OptionData.Instance.SetMicroSensitivity(Slider_MicroSensivity.value);
        OptionData.Instance.SetSniperSensitivity(Slider_SniperSensivity.value);

        // A single Save after all the setters persists the whole batch.
        OptionData.Instance.Save();
    }

    void InitOptionUI()
    {
        // A missing toggle array also skips the sliders, the resolution label and the key labels.
        if (null == OptionPopupToggle)
        {
            return;
        }

        if (OptionData.Instance.IsEnabledBlood())
        {
            // Only the toggle for the stored state is switched on. SetOptionValue ignores a slot
            // that is out of range or null.
            this.SetOptionValue(0, true);
        }
        else
        {
            this.SetOptionValue(1, true);
        }

        if (OptionData.Instance.GetGunCarry())
        {
            this.SetOptionValue(2, true);
        }
        else
        {
            this.SetOptionValue(3, true);
        }

        if (null != Slider_FXSoundVolume)
        {
            Slider_FXSoundVolume.value = OptionData.Instance.GetFXSoundVolume();
        }

        if (null != Slider_BGMSoundVolume)
        {
            Slider_BGMSoundVolume.value = OptionData.Instance.GetBGMSoundVolume();
        }


        if (null != Slider_CameraSensivity)
        {
            Slider_CameraSensivity.value = OptionData.Instance.GetCameraSensitivityValue();
        }

        if (null != Slider_MicroSensivity)
        {
            Slider_MicroSensivity.value = OptionData.Instance.GetMicroSensitivityValue();
        }

        if (null != Slider_SniperSensivity)
        {
            Slider_SniperSensivity.value = OptionData.Instance.GetSniperSensitivityValue();
        }

        if (null != m_LabelResolution)
        {
            m_LabelResolution.text = OptionData.Instance.GetResolution();
        }

        InitKeyboardUI();
    }

    /// <summary>
    /// Writes key names into labels by PCKeyboard index, stopping at the smaller of LAST and the
    /// label count. For example, 3 labels fill keys 0, 1 and 2.
    /// </summary>
    void InitKeyboardUI()
    {
        if (null == m_LabelKeyboard)
        {
            return;
        }
        // PCHub와 InGame 두군데서 사용해야함.
        int tmpCount = m_LabelKeyboard.Length;


        //현재 입력된 keyboard로 치환
        for (int tmpInt = 0; tmpInt < (int)PCKeyboard.LAST; ++tmpInt)
        {
            if (tmpCount <= tmpInt)
            {
                break;
            }
            m_LabelKeyboard[tmpInt].text = OptionData.Instance.GetKeyDataName((PCKeyboard)tmpInt);
        }
    }

    public void RefreshKeyboardUI()
    {
        InitKeyboardUI();
    }

    /// <summary>
    /// A bounds- and null-checked setter. For example, order 3 with a three-element array returns
    /// without any change.
    /// </summary>
    void SetOptionValue(int InOrder, bool InValue)
    {
        if (null == OptionPopupToggle ||
            InOrder >= OptionPopupToggle.Length ||
            null == OptionPopupToggle[InOrder])
        {
            return;
        }
        OptionPopupToggle[InOrder].value = InValue;
    }

    /// <summary>
    /// Switches every tab toggle off and hides every panel, running each toggle's onChange by hand
    /// when it holds valid delegates. Then only the selected tab's toggle and panel are switched
    /// on. m_OptionInfos must be at least as long as m_Toggles.
    /// </summary>
    void RefreshTab()
    {
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            m_Toggles[i].Set(false, true);
            m_OptionInfos[i].SetActive(false);

            if (EventDelegate.IsValid(m_Toggles[i].onChange))
            {
                EventDelegate.Execute(m_Toggles[i].onChange);
            }
        }
        // This runs after the loop so the selected tab ends up on, even though the loop switched
        // it off.
        m_Toggles[(int)m_OptionTab].Set(true, true);
        m_OptionInfos[(int)m_OptionTab].SetActive(true);
    }

    public void OnChangedFXSoundValue()
    {
        // Keeps the cache used by the arrows equal to the slider, and passes the volume straight
        // to OptionData.
        FXSoundVolume = Slider_FXSoundVolume.value;
        OptionData.Instance.SetFXSoundVolume(FXSoundVolume);
    }
    public void OnChangedBGMSoundValue()
    {
        BGMSoundVolume = Slider_BGMSoundVolume.value;
        OptionData.Instance.SetBGMSoundVolume(BGMSoundVolume);
    }

    public void OnChangedCameraValue()
    {
        // Sensitivity moves update only the cache. SaveOption reads the slider itself.
        CameraSensivity = Slider_CameraSensivity.value;
    }

    public void OnChangedMicroValue()
    {
        MicroSensivity = Slider_MicroSensivity.value;
    }

    public void OnChangedSniperValue()
    {
        SniperSensivity = Slider_SniperSensivity.value;
    }
}

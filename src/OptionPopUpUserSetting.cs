/*
 * Shows the user settings popup. Show reloads OptionData, copies its sound, vibration, gun carry,
 * frame rate and four sensitivity values into toggles and sliders, then calls Regist. Each on/off
 * setting uses a pair of toggles and the frame rate uses three; only the toggle that matches the
 * stored value is switched on. Arrow buttons nudge the sliders and refresh their 1 to 100 labels,
 * while the toggle handlers write their own setting and save OptionData at once. CloseBtn writes
 * every setting back, saves OptionData, and applies gun carry to the current player if there is
 * one.
 */
using UnityEngine;

public class OptionPopUpUserSetting : PopupBase
{
    /// <summary>
    /// Toggle slots by index: 0/1 music on/off, 2/3 vibration on/off, 4/5 gun carry on/off, 8/9
    /// effect sound on/off, and 12/13/14 frame levels 2/1/0. InitOptionUI and Save use these exact
    /// indexes, so the array needs at least 15 entries in this order.
    /// </summary>
    public UIToggle[] OptionPopupToggle = null;

    // 슬라이드 관련.
    public UISlider Slider_CameraSensivity = null;
    public UISlider Slider_MicroSensivity = null;
    public UISlider Slider_SniperSensivity = null;
    public UISlider Slider_UpDownSensivity = null;

    /// <summary>
    /// Each label shows its slider as a whole number from 1 to 100. A null label makes its refresh
    /// method do nothing.
    /// </summary>
    [SerializeField]
    UILabel m_LabelCameraSensivity = null;
    [SerializeField]
    UILabel m_LabelMicroSensivity = null;
    [SerializeField]
    UILabel m_LabelSniperSensivity = null;
    [SerializeField]
    UILabel m_LabelUpDownSensivity = null;

    void Awake()
    {
        // OnClick is passed to InitEventDelegate by name, so the button handler below must keep
        // that exact name.
        InitEventDelegate(this, "OnClick");
    }

    protected override void OnDestroy()
    {
        // Releases the toggle array and drops the slider and label references before the base
        // class does its own cleanup.
        Util.DestroyArray(ref OptionPopupToggle);

        Slider_CameraSensivity = null;
        Slider_MicroSensivity = null;
        Slider_SniperSensivity = null;
        Slider_UpDownSensivity = null;

        m_LabelCameraSensivity = null;
        m_LabelMicroSensivity = null;
        m_LabelSniperSensivity = null;
        m_LabelUpDownSensivity = null;

        base.OnDestroy();
    }

    public void Show()
    {
        // Order matters here: stored options are reloaded before InitOptionUI copies them into the
        // widgets.
        OptionData.Instance.Load();
        InitOptionUI();
        Regist(false, false);
    }

    protected override void Open()
    {
        base.Open();
    }

    public void Hide()
    {
        Close();
    }



    /// <summary>
    /// Only the toggle for the stored state is set to true. The partner toggle of each pair is not
    /// touched here.
    /// </summary>
    void InitOptionUI()
    {
        // 배경음 
        if (OptionData.Instance.GetPlayBGMSound())
        {
            OptionPopupToggle[0].value = true;
        }
        else
        {
            OptionPopupToggle[1].value = true;
        }

        // 효과음
        if (OptionData.Instance.GetPlayFXSound())
        {
            OptionPopupToggle[8].value = true;
        }
        else
        {
            OptionPopupToggle[9].value = true;
        }

        // 진동
        if (OptionData.Instance.GetVibration())
        {
            OptionPopupToggle[2].value = true;
        }
        else
        {
            OptionPopupToggle[3].value = true;
        }

        // 총 들기.
        if (OptionData.Instance.GetGunCarry())
        {
            OptionPopupToggle[4].value = true;
        }
        else
        {
            OptionPopupToggle[5].value = true;
        }

        // 프레임 30 60 120
        if (OptionData.Instance.GetFrameRateHigh() == 2)
        {
            // Frame level 2 selects toggle 12 and level 1 selects toggle 13. Any other value, 0
            // included, falls through to toggle 14.
            OptionPopupToggle[12].value = true;
        }
        else if (OptionData.Instance.GetFrameRateHigh() == 1)
        {
            OptionPopupToggle[13].value = true;
        }
        else
        {
            OptionPopupToggle[14].value = true;
        }

        // The sliders take the stored sensitivities directly, and then each label is recomputed
        // from its slider.
        Slider_CameraSensivity.value = OptionData.Instance.GetCameraSensitivityValue();
        Slider_MicroSensivity.value = OptionData.Instance.GetMicroSensitivityValue();
        Slider_SniperSensivity.value = OptionData.Instance.GetSniperSensitivityValue();
        Slider_UpDownSensivity.value = OptionData.Instance.GetUpDownSensitivityValue();

        RefreshUICameraValue();
        RefreshUIMicroValue();
        RefreshUISniperValue();
        RefreshUIUpDownValue();
    }

    void OnClick()
    {
        // A click with no current button is logged and ignored.
        if (null == UIButton.current)
        {
            Logger.on("[OptionPopUpUserSetting] UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[OptionPopUpUserSetting] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "CloseBtn":
                // CloseBtn is the only path that writes the sensitivities and the frame level back
                // to OptionData, so Save runs before the popup closes.
                Save();
                Hide();
                break;

            case "ControlLeftBtn":
                // Each arrow press moves its slider by the delta GlobalValue returns for an
                // argument of 0.1. Only that slider's label is refreshed.
                Slider_CameraSensivity.value -= GlobalValue.GetNormalSensiDelta(0.1f);
                RefreshUICameraValue();
                break;

            case "ControlRightBtn":
                Slider_CameraSensivity.value += GlobalValue.GetNormalSensiDelta(0.1f);
                RefreshUICameraValue();
                break;

            case "MicroLeftBtn":
                Slider_MicroSensivity.value -= GlobalValue.GetMicroSensiDelta(0.1f);
                RefreshUIMicroValue();
                break;

            case "MicroRightBtn":
                Slider_MicroSensivity.value += GlobalValue.GetMicroSensiDelta(0.1f);
                RefreshUIMicroValue();
                break;

            case "SniperLeftBtn":
                Slider_SniperSensivity.value -= GlobalValue.GetSniperSensiDelta(0.1f);
                RefreshUISniperValue();
                break;

            case "SniperRightBtn":
                Slider_SniperSensivity.value += GlobalValue.GetSniperSensiDelta(0.1f);
                RefreshUISniperValue();
                break;

            case "UpDownLeftBtn":
                Slider_UpDownSensivity.value -= GlobalValue.GetSniperSensiDelta(0.1f);
                RefreshUIUpDownValue();
                break;

            case "UpDownRightBtn":
                Slider_UpDownSensivity.value += GlobalValue.GetSniperSensiDelta(0.1f);
                RefreshUIUpDownValue();
                break;
        }

    }

    /// <summary>
    /// Only the 'on' toggle of each pair is read (0, 8, 2 and 4), so a pair whose on toggle is off
    /// is stored as off.
    /// </summary>
    void Save()
    {
        // 음소거 관련.
        OptionData.Instance.SetPlayBGMSound(OptionPopupToggle[0].value);
        OptionData.Instance.SetPlayFXSound(OptionPopupToggle[8].value);
        OptionData.Instance.SetVibration(OptionPopupToggle[2].value);
        OptionData.Instance.SetGunCarry(OptionPopupToggle[4].value);

        // 감도.
        OptionData.Instance.SetCameraSensitivity(Slider_CameraSensivity.value);
        OptionData.Instance.SetMicroSensitivity(Slider_MicroSensivity.value);
        OptionData.Instance.SetSniperSensitivity(Slider_SniperSensivity.value);
        OptionData.Instance.SetUpDownSensitivity(Slider_UpDownSensivity.value);

        // 프레임.
        int tmpFrame = 2;
        // The frame level starts at 2 and drops to 1 or 0 only if toggle 13 or 14 is on. With
        // neither on, 2 is saved even when toggle 12 is off too.
        if (OptionPopupToggle[13].value)        // 60프레임 중간
        {
            tmpFrame = 1;
        }
        else if(OptionPopupToggle[14].value)    // 30프레임 낮음
        {
            tmpFrame = 0;
        }

        OptionData.Instance.SetUseFrameRateHigh(tmpFrame);
        // All setters run before a single Save. Gun carry is then pushed to the live player; with
        // no player, only the stored option changes.
        OptionData.Instance.Save();

        // 실제 반영
        Player tmpPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != tmpPlayer)
        {
            tmpPlayer.SetGunCarry(OptionData.Instance.GetGunCarry());
        }
    }

    #region 슬라이더 관련.
    /// <summary>
    /// This is public so a slider callback can call it. It updates only the label text, not
    /// OptionData.
    /// </summary>
    public void OnChangedCameraValue()
    {
        RefreshUICameraValue();
    }

    /// <summary>
    /// Maps the slider to 1 to 100 as value*99+1, printed with no decimals. For example, 0 gives 1,
    /// 0.25 gives 25.75 shown as 26, and 1 gives 100.
    /// </summary>
    void RefreshUICameraValue()
    {
        if (null != m_LabelCameraSensivity)
        {
            float tmpNormalValue = Slider_CameraSensivity.value * 99.0f + 1;

            m_LabelCameraSensivity.text = string.Format("{0:N0}", tmpNormalValue);

        }
    }

    public void OnChangedMicroValue()
    {
        RefreshUIMicroValue();
    }

    /// <summary>
    /// 마이크로용 갱신. 
    /// </summary>
    void RefreshUIMicroValue()
    {
        if (null != m_LabelMicroSensivity)
        {
            float tmpNormalValue = Slider_MicroSensivity.value * 99.0f + 1;

            m_LabelMicroSensivity.text = string.Format("{0:N0}", tmpNormalValue);

        }
    }

    public void OnChangedSniperValue()
    {
        RefreshUISniperValue();
    }

    /// <summary>
    /// 스나이퍼용 갱신.
    /// </summary>
    void RefreshUISniperValue()
    {
        if (null != m_LabelSniperSensivity)
        {
            float tmpNormalValue = Slider_SniperSensivity.value * 99.0f + 1;

            m_LabelSniperSensivity.text = string.Format("{0:N0}", tmpNormalValue);

        }
    }

    public void OnChangedUpDownValue()
    {
        RefreshUIUpDownValue();
    }

    /// <summary>
    /// 상하 감도.
    /// </summary>
    void RefreshUIUpDownValue()
    {
        if (null != m_LabelUpDownSensivity)
        {
            float tmpNormalValue = Slider_UpDownSensivity.value * 99.0f + 1;

            m_LabelUpDownSensivity.text = string.Format("{0:N0}", tmpNormalValue);

        }
    }
    #endregion

    #region 체크박스 처리.

    /// <summary>
    /// Acts only when the toggle that fired has just turned on. It always stores toggle 0's value
    /// rather than the firing toggle's, so turning on toggle 1 stores false. OptionData is saved
    /// immediately instead of waiting for CloseBtn.
    /// </summary>
    public void OnToggleBGMSound()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            OptionData.Instance.SetPlayBGMSound(OptionPopupToggle[0].value);
            OptionData.Instance.Save();
        }
    }

    /// <summary>
    /// Follows the same pattern as the music handler, but reads toggle 8.
    /// </summary>
    public void OnToggleFXSound()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            OptionData.Instance.SetPlayFXSound(OptionPopupToggle[8].value);
            OptionData.Instance.Save();
        }
    }

    /// <summary>
    /// Follows the same pattern, but reads toggle 2.
    /// </summary>
    public void OnToggleVibration()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            OptionData.Instance.SetVibration(OptionPopupToggle[2].value);
            OptionData.Instance.Save();
        }
    }


    /// <summary>
    /// Follows the same pattern, but reads toggle 4. It does not push gun carry to the player; only
    /// Save does that.
    /// </summary>
    public void OnToggleGunCarry()
    {
        if (null == UIToggle.current)
        {
            return;
        }

        if (UIToggle.current.value)
        {
            OptionData.Instance.SetGunCarry(OptionPopupToggle[4].value);
            OptionData.Instance.Save();
        }
    }

    public void OnToggleFrameRate()
    {
        if (null == UIToggle.current)
        {
            return;
        }
    }

    #endregion
}

/*
 * Runs a smaller settings popup that holds gun carry, three sensitivities and two volumes. Show
 * reloads OptionData and copies it into the widgets before calling Regist. Arrow buttons step
 * cached values within 0 to 1 and push them into the sliders, and the OnChanged methods copy
 * slider moves back into the caches. Volume slider changes reach OptionData at once. CloseBtn runs
 * Save, which writes everything, saves OptionData and applies gun carry to the current player, and
 * then closes the popup.
 */
using UnityEngine;

public class PC_OptionPopUpUserSetting : PopupBase
{
    public UIToggle[] OptionPopupToggle = null;

    // 슬라이드 관련.
    [SerializeField]
    UISlider Slider_CameraSensivity = null;
    /// <summary>
    /// The arrow buttons step from these caches. They start at 0 and are updated from the sliders
    /// only by the OnChanged methods.
    /// </summary>
    float CameraSensivity;

    [SerializeField]
    UISlider Slider_MicroSensivity = null;
    float MicroSensivity;

    [SerializeField]
    UISlider Slider_SniperSensivity = null;
    float SniperSensivity;

    [SerializeField]
    UISlider Slider_FXSoundVolume = null;
    float FXSoundVolume;

    [SerializeField]
    UISlider Slider_BGMSoundVolume = null;
    float BGMSoundVolume;

    void Awake()
    {
        // OnClick is bound by name, so renaming it would break button handling.
        InitEventDelegate(this, "OnClick");
    }


    protected override void OnDestroy()
    {
        Util.DestroyArray(ref OptionPopupToggle);

        Slider_CameraSensivity = null;
        Slider_MicroSensivity = null;
        Slider_SniperSensivity = null;

        Slider_FXSoundVolume = null;
        Slider_BGMSoundVolume = null;
        

        base.OnDestroy();
    }

    public void Show()
    {
        // Options are reloaded before InitOptionUI, so the widgets show the stored values.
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
    /// Gun carry is shown on toggles 0/1, and Save reads toggle 0.
    /// </summary>
    void InitOptionUI()
    {
        if (OptionData.Instance.GetGunCarry())
        {
            OptionPopupToggle[0].value = true;
        }
        else
        {
            OptionPopupToggle[1].value = true;
        }
        // Setting the slider values here does not write the cached fields directly.
        Slider_CameraSensivity.value = OptionData.Instance.GetCameraSensitivityValue();
        Slider_MicroSensivity.value = OptionData.Instance.GetMicroSensitivityValue();
        Slider_SniperSensivity.value = OptionData.Instance.GetSniperSensitivityValue();

        Slider_FXSoundVolume.value = OptionData.Instance.GetFXSoundVolume();
        Slider_BGMSoundVolume.value = OptionData.Instance.GetBGMSoundVolume();
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[PC_OptionPopUpUserSetting] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "CloseBtn":
                // Save runs before Hide, because closing is the only path that writes the
                // sensitivities and gun carry.
                Save();
                Hide();
                break;

            case "ControlLeftBtn":
                // Each press moves by GlobalValue's delta for 1.0. Results below 1e-05 snap to 0,
                // and results at or above 1 clamp to 1, so the slider stays within 0 to 1.
                CameraSensivity -= GlobalValue.GetNormalSensiDelta(1.0f);
                if (1e-05f > CameraSensivity)
                {
                    CameraSensivity = 0.0f;
                }
                Slider_CameraSensivity.value = CameraSensivity;
                break;

            case "ControlRightBtn":
                CameraSensivity += GlobalValue.GetNormalSensiDelta(1.0f);
                if (1.0f <= CameraSensivity)
                {
                    CameraSensivity = 1.0f;
                }
                Slider_CameraSensivity.value = CameraSensivity;
                break;

            case "MicroLeftBtn":
                MicroSensivity -= GlobalValue.GetMicroSensiDelta(1.0f);
                if (1e-05f > MicroSensivity)
                {
                    MicroSensivity = 0.0f;
                }
                Slider_MicroSensivity.value = MicroSensivity;
                break;

            case "MicroRightBtn":
                MicroSensivity += GlobalValue.GetMicroSensiDelta(1.0f);
                if (1.0f <= MicroSensivity)
                {
                    MicroSensivity = 1.0f;
                }
                Slider_MicroSensivity.value = MicroSensivity;
                break;

            case "SniperLeftBtn":
                SniperSensivity -= GlobalValue.GetSniperSensiDelta(1.0f);
                if (1e-05f > SniperSensivity)
                {
                    SniperSensivity = 0.0f;
                }
                Slider_SniperSensivity.value = SniperSensivity;
                break;

            case "SniperRightBtn":
                SniperSensivity += GlobalValue.GetSniperSensiDelta(1.0f);
                if (1.0f <= SniperSensivity)
                {
                    SniperSensivity = 1.0f;
                }
                Slider_SniperSensivity.value = SniperSensivity;
                break;

            case "FXLeftBtn":
                // The volume arrows use the same normal delta as the camera arrows. Unlike the
                // volume callbacks, they do not write OptionData themselves.
                FXSoundVolume -= GlobalValue.GetNormalSensiDelta(1.0f);
                if (1e-05f > FXSoundVolume)
                {
                    FXSoundVolume = 0.0f;
                }
                Slider_FXSoundVolume.value = FXSoundVolume;
                break;

            case "FXRightBtn":
                FXSoundVolume += GlobalValue.GetNormalSensiDelta(1.0f);
                if (1.0f <= FXSoundVolume)
                {
                    FXSoundVolume = 1.0f;
                }
                Slider_FXSoundVolume.value = FXSoundVolume;
                break;

            case "BGMLeftBtn":
                BGMSoundVolume -= GlobalValue.GetNormalSensiDelta(1.0f);
                if (1e-05f > BGMSoundVolume)
                {
                    BGMSoundVolume = 0.0f;
                }
                Slider_BGMSoundVolume.value = BGMSoundVolume;
                break;

            case "BGMRightBtn":
                BGMSoundVolume += GlobalValue.GetNormalSensiDelta(1.0f);
                if (1.0f <= BGMSoundVolume)
                {
                    BGMSoundVolume = 1.0f;
                }
                Slider_BGMSoundVolume.value = BGMSoundVolume;
                break;
        }
    }

    void Save()
    {
        // Only toggle 0 is read for gun carry. The sensitivities come from the sliders, not from
        // the caches.
        OptionData.Instance.SetGunCarry(OptionPopupToggle[0].value);
        OptionData.Instance.SetCameraSensitivity(Slider_CameraSensivity.value);
        OptionData.Instance.SetMicroSensitivity(Slider_MicroSensivity.value);
        OptionData.Instance.SetSniperSensitivity(Slider_SniperSensivity.value);
        OptionData.Instance.SetFXSoundVolume(Slider_FXSoundVolume.value);
        OptionData.Instance.SetBGMSoundVolume(Slider_BGMSoundVolume.value);

        // Persisted once, after all the setters. The player, if there is one, then gets the saved
        // gun carry.
        OptionData.Instance.Save();

        // 실제 반영
        Player tmpPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != tmpPlayer)
        {
            tmpPlayer.SetGunCarry(OptionData.Instance.GetGunCarry());
        }
    }

    #region 슬라이더 관련.
    public void OnChangedCameraValue()
    {
        // Keeps the cache equal to the slider, so the next arrow press steps from the slider's
        // current position.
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

    /// <summary>
    /// Volume moves write OptionData immediately, unlike the sensitivities, which wait for Save.
    /// </summary>
    public void OnChangedFXSoundVolume()
    {
        FXSoundVolume = Slider_FXSoundVolume.value;
        OptionData.Instance.SetFXSoundVolume(FXSoundVolume);
    }

    public void OnChangedBGMSoundVolume()
    {
        BGMSoundVolume = Slider_BGMSoundVolume.value;
        OptionData.Instance.SetBGMSoundVolume(BGMSoundVolume);
    }

    #endregion
}

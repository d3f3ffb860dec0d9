/*
 * Lets the player pick the UI language from a row of toggles. Show reads the current language from
 * LanguageManager and registers the popup; Open then calls RefreshTab, which syncs the toggles to
 * the held language and writes that language back to LanguageManager. Each language button changes
 * the held value and refreshes at once, so a choice applies without any confirm step.
 */
#pragma warning disable 414, 219
using UnityEngine;

public class PopupLanguage : PopupBase
{
    [SerializeField]
    private UISprite m_SpriteMask;

    [SerializeField]
    private UIToggle[] m_Toggles;

    private LanguageType      m_LanguageType;

    #region MonoBehaviour functions
    void Awake()
    {
        InitEventDelegate(this, "OnClick");
        Util.ArrangeBackground(m_SpriteMask);
    }

    protected override void OnDestroy()
    {
        m_SpriteMask        = null;
        base.OnDestroy();
    }
    #endregion MonoBehaviour functions

    public void Show()
    {
        // The current language is captured before Regist so that RefreshTab during Open marks it,
        // rather than the enum's default value.
        m_LanguageType = ClassSingleton<LanguageManager>.Instance.GetLanguageType();
        Regist();
    }

    protected override void Open()
    {
        base.Open();
        RefreshTab();
    }

    public void OnClose()
    {
        Close();
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[PopupLanguage] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "Korean":          m_LanguageType = LanguageType.ko;        RefreshTab();       break;
            case "English":         m_LanguageType = LanguageType.en;        RefreshTab();       break;
            case "CloseBtn":        OnClose();  break;
        }
    }

    public void RefreshTab()
    {
        // With no toggles configured, the language is not applied either, because SetLanguageType
        // comes after this guard.
        if (m_Toggles == null || 0 >= m_Toggles.Length)
        {
            return;
        }

        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            // Every toggle is cleared and its onChange handlers are run so that their visuals
            // reset; only the selected toggle is then set.
            m_Toggles[i].Set(false, true);
            if (EventDelegate.IsValid(m_Toggles[i].onChange))
            {
                EventDelegate.Execute(m_Toggles[i].onChange);
            }
        }

        // The enum value is used directly as the array index, so the toggles must be ordered by
        // LanguageType value; a value past the array's end throws.
        m_Toggles[(int)m_LanguageType].Set(true, true);
        ClassSingleton<LanguageManager>.Instance.SetLanguageType(m_LanguageType);
    }
}

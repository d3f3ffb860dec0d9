/*
 * Top-right tab bar for the character screen, with man and woman toggles and a close button. The
 * tab state lives in m_CharacterTab, which is reset to man on Start and on each enable after the
 * scene UI loads. RefreshTab syncs the toggles to that state and, if the character list panel is
 * active, asks it to rebuild. Button clicks arrive through OnClick and are dispatched by the
 * clicked button's name.
 */
using UnityEngine;

public class CharacterTopRight : UIBase
{
    private TweenPosition m_TweenPos;
    private CharacterTab m_CharacterTab;
    [SerializeField]
    private UIToggle[] m_Toggles;

    /// <summary>
    /// These values double as indexes into m_Toggles, so toggle 0 must be the man tab and toggle 1
    /// the woman tab.
    /// </summary>
    private enum CharacterTab
    {
        man,
        woman
    }

    private void Awake()
    {
        m_TweenPos = GetComponent<TweenPosition>();
        InitEventDelegate(this, "OnClick");
    }

    private void OnDestroy()
    {
        Util.DestroyArray<UIToggle>(ref m_Toggles);
    }

    private void OnEnable()
    {
        // Without a tween component, enabling does nothing, including the tab reset.
        if (null == m_TweenPos)
        {
            return;
        }

        m_TweenPos.PlayForward();

		if (null == ClassSingleton<GameDocument>.Instance.GetScene () || ClassSingleton<GameDocument>.Instance.GetScene ().isLoadedUI == false) 
		{
			return;
		}
		
		m_CharacterTab = CharacterTab.man;
		RefreshTab();
    }

    private void Start()
    {
        m_CharacterTab = CharacterTab.man;
        RefreshTab();
    }

    private void OnDisable()
    {
        m_TweenPos.ResetToBeginning();

        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI == false)
        {
            return;
        }

        // Closing this bar also hides the character detail popup if it is open.
        if (UIManager.Instance.GetPopup_CharacterDetail() && UIManager.Instance.GetPopup_CharacterDetail().IsVisible())
        {
            UIManager.Instance.GetPopup_CharacterDetail().Hide();
        }
    }

    private void RefreshTab()
    {
        // Every toggle is first switched off and its onChange run so listeners see the off state;
        // afterwards only the selected toggle is switched on.
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            m_Toggles[i].Set(false, true);
            if (EventDelegate.IsValid(m_Toggles[i].onChange))
            {
                EventDelegate.Execute(m_Toggles[i].onChange);
            }
        }
        m_Toggles[(int)m_CharacterTab].Set(true, true);

        if (null == UIManager.Instance.GetCharacterListPanel() || UIManager.Instance.GetCharacterListPanel().isActiveAndEnabled == false)
        {
            return;
        }

        // ChangeTab on the list panel re-reads its data and resets its scroll position.
        UIManager.Instance.GetCharacterListPanel().ChangeTab();
    }

    public bool IsWomanTab()
    {
        return (CharacterTab.woman == m_CharacterTab) ? true : false;
    }

    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[CharacterTopRight] OnClick." + UIButton.current.name);
        // Button names must match these strings exactly; any other name is ignored.
        switch (UIButton.current.name)
        {
            case "ManTab":
                m_CharacterTab = CharacterTab.man;
                RefreshTab();
                break;
            case "WomanTab":
                m_CharacterTab = CharacterTab.woman;
                RefreshTab();
                break;
            case "CloseBtn":
                UIManager.Instance.GetCharacterTopRight().SetVisible(false);
                UIManager.Instance.GetCharacterRight().SetVisible(false);

                // After both character panels are hidden, the current scene receives an OnClick
                // message.
                ClassSingleton<GameDocument>.Instance.GetScene().SendMessage("OnClick");
                break;
        }
    }
}

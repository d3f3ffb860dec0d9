/*
 * Tab bar for the weapon, character and item inventories. A tab button stores the chosen tab, then
 * RefreshTabAndPanel shows only the matching right-hand panel and lobby tab. RefreshTab then
 * updates the toggles and tells the active list panel to change tab. Enabling the bar slides it in
 * and resets it to the weapon tab once the scene UI is loaded. Disabling the bar resets the slide
 * and closes any open weapon or character detail popup.
 */
using UnityEngine;

public class InvenTopRight : UIBase
{
    public enum InvenTab
    {
        Weapon      = 0,
        Character,
        Item,
    }

    private TweenPosition   m_TweenPos      = null;
    private InvenTab        m_InvenTab      = InvenTab.Weapon;
    [SerializeField]
    private UIToggle[]      m_Toggles       = null;

    void Awake()
    {
        m_TweenPos  = GetComponent<TweenPosition>();

        InitEventDelegate(this, "OnClick");
    }

    void OnDestroy()
    {
        Util.DestroyArray<UIToggle>(ref m_Toggles);
    }

    void OnEnable()
    {
        if(null == m_TweenPos)
        {
            return;
        }
        m_TweenPos.PlayForward();

        // Before the scene UI is loaded only the slide plays; Start does the first tab setup.
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        m_InvenTab  = InvenTab.Weapon;
        RefreshTab();
    }

    void Start()
    {
        m_InvenTab = InvenTab.Weapon;
        RefreshTab();
    }

    void OnDisable()
    {
        m_TweenPos.ResetToBeginning();

        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }

        // Each popup is tested before IsVisible is called on it, so a missing popup is skipped.
        if ((true == UIManager.Instance.GetPopup_WeaponDetail()) && (true == UIManager.Instance.GetPopup_WeaponDetail().IsVisible()))
        {
            UIManager.Instance.GetPopup_WeaponDetail().Hide();
        }

        if ((true == UIManager.Instance.GetPopup_CharacterDetail()) && (true == UIManager.Instance.GetPopup_CharacterDetail().IsVisible()))
        {
            UIManager.Instance.GetPopup_CharacterDetail().Hide();
        }
    }

    void RefreshTab()
    {
        // Every toggle is switched off and its change handlers are run first, so the toggle
        // switched on below is the only one left selected.
        for (int _i = 0; _i < m_Toggles.Length; ++_i)
        {
            m_Toggles[_i].Set(false, true);
            if (EventDelegate.IsValid(m_Toggles[_i].onChange))
            {
                EventDelegate.Execute(m_Toggles[_i].onChange);
            }
        }

        m_Toggles[(int)m_InvenTab].Set(true, true);

        switch (m_InvenTab)
        {
            case InvenTab.Weapon:
            // Any unknown tab value falls through to the weapon list.
            default:
                {
                    // A list panel that is missing or inactive is left alone, and no tab change is
                    // pushed to it.
                    if(null == UIManager.Instance.GetWeaponListPanel() ||
                        false == UIManager.Instance.GetWeaponListPanel().isActiveAndEnabled)
                    {
                        return;
                    }

                    UIManager.Instance.GetWeaponListPanel().ChangeTab();
                }
                break;
            case InvenTab.Character:
                {
                    if (null == UIManager.Instance.GetCharacterListPanel() ||
                        false == UIManager.Instance.GetCharacterListPanel().isActiveAndEnabled)
                    {
                        return; 
                    }

                    UIManager.Instance.GetCharacterListPanel().ChangeTab();
                }
                break;
            case InvenTab.Item:
                {
                    if (null == UIManager.Instance.GetItemListPanel() ||
                        false == UIManager.Instance.GetItemListPanel().isActiveAndEnabled)
                    {
                        return; 
                    }

                    UIManager.Instance.GetItemListPanel().ChangeTab();
                }
                break;
        }
    }

    public InvenTab GetCurTab()
    {
        return m_InvenTab;
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[CharacterTopRight] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "WpnTab":
                // The tab is stored before RefreshTab runs, because RefreshTab reads it to pick
                // the toggle and the list panel.
                m_InvenTab  = InvenTab.Weapon;
                RefreshTabAndPanel(true, false, false);
                RefreshTab();
                break;
            case "CharTab":
                m_InvenTab  = InvenTab.Character;
                RefreshTabAndPanel(false, true, false);
                RefreshTab();
                break;
            case "ItemTab":
                m_InvenTab  = InvenTab.Item;
                RefreshTabAndPanel(false, false, true);
                RefreshTab();
                break;
            case "CloseBtn":
                UIManager.Instance.GetInvenTopRight().SetVisible(false);
                // All three right panels and lobby tabs are hidden before the scene's OnClick
                // methods are called through Unity messaging.
                RefreshTabAndPanel(false, false, false);
                ClassSingleton<GameDocument>.Instance.GetScene().SendMessage("OnClick");
                break;
        }
    }

    private void RefreshTabAndPanel(bool InWpnTab, bool InCharTab, bool InItemTab)
    {
        // Outside the lobby scene, the right panels and lobby tabs are left as they are.
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || 
            false == (ClassSingleton<GameDocument>.Instance.GetScene() is SceneLobby))
        {
            return;
        }

        SceneLobby _scene   = (SceneLobby)ClassSingleton<GameDocument>.Instance.GetScene();

        // The flags passed in decide each panel on their own, so passing three false values hides
        // them all.
        UIManager.Instance.GetWeaponRight().SetVisible(InWpnTab);
        UIManager.Instance.GetCharacterRight().SetVisible(InCharTab);
        UIManager.Instance.GetItemRight().SetVisible(InItemTab);
        _scene.WeaponTabVisible(InWpnTab);
        _scene.CharTabVisible(InCharTab);
        _scene.ItemTabVisible(InItemTab);
    }
}

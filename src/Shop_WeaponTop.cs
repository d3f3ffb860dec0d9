//-------------------------------------------------------
// 상점 - 무기 선택
//-------------------------------------------------------
using UnityEngine;

//! 상점 - 무기 선택
public class Shop_WeaponTop : UIBase
{
    //! 무기상점 창에서 탭의 종류
    public enum ShopWeaponTab : byte
    {
        /// <summary>
        /// The values index m_Toggles in RefreshTab, so the toggle array must be ordered Main, Sub,
        /// Melee, Throw.
        /// </summary>
        Main    = 0,          //!< 주무기 탭
        Sub     = 1,          //!< 보조 무기 탭
        Melee   = 2,          //!< 근접 무기 탭
        Throw   = 3,          //!< 폭발물 탭
    }

    //-------------------------------------------------------
    // Private Variables
    //-------------------------------------------------------
    private ShopWeaponTab   m_ShopWeaponTab     = ShopWeaponTab.Main;

    [SerializeField]
    private UIToggle[]      m_Toggles;          //!< 무기상점 창의 상단 탭들


    //-------------------------------------------------------
    //  MonoBehaviour
    //-------------------------------------------------------
    //! 초기화. 초기에 활성화된 상태에서 호출됨.
    void Awake()
    {
        InitEventDelegate(this, "OnClick");
    }

    //! 해제
    void OnDestroy()
    {
        Util.DestroyArray(ref m_Toggles);
    }

    //! 직접 혹은 간접에 의해 활성화시 호출됨.
    void OnEnable()
    {
        // Without a weapon center panel, enabling does nothing, leaving the stored tab and the
        // toggles as they were.
        if (null == UIManager.Instance.GetShopWeaponCenter())
            return;

        // In the lobby scene the selection is restored from the scene's remembered sub-tab; in any
        // other scene it resets to Main.
        SceneBase sceneBase = ClassSingleton<GameDocument>.Instance.GetScene();
        if (null != sceneBase && sceneBase is SceneLobby)
        {
            m_ShopWeaponTab = ((SceneLobby)sceneBase).GetShopTabSub();
        }
        else
        {
            m_ShopWeaponTab = ShopWeaponTab.Main;
        }

        RefreshTab();
    }

    //! 탭 갱신
    public void RefreshTab()
    {
        // 시각화 및 스크립트
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            // All toggles are switched off with their onChange handlers run, then the current
            // tab's toggle is switched on. m_Toggles needs at least four entries for the Throw
            // index.
            m_Toggles[i].Set(false, true);
            if (EventDelegate.IsValid(m_Toggles[i].onChange))
                EventDelegate.Execute(m_Toggles[i].onChange);
        }
        m_Toggles[(byte)GetShopWeaponTab()].Set(true, true);

        // 후처리
        if (null != UIManager.Instance.GetShopWeaponCenter())
        {            
            // The center panel is shown and then told to ChangeTab only after the toggles have
            // moved to the current tab.
            UIManager.Instance.GetShopWeaponCenter().SetVisible(true);
            UIManager.Instance.GetShopWeaponCenter().ChangeTab();
        }
    }

    //! 클릭 이벤트
    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        switch (UIButton.current.name)
        {
            case "MainWeaponTab":
                SetShopWeaponTab(ShopWeaponTab.Main);
                // Every tab click writes Main, not the clicked tab, into the lobby scene's
                // remembered sub-tab before refreshing.
                SetShopWeaponTabSub(ShopWeaponTab.Main);
                RefreshTab();
                break;
            case "SubWeaponTab":
                SetShopWeaponTab(ShopWeaponTab.Sub);
                SetShopWeaponTabSub(ShopWeaponTab.Main);
                RefreshTab();
                break;
            case "KnifeWeaponTab":
                SetShopWeaponTab(ShopWeaponTab.Melee);
                SetShopWeaponTabSub(ShopWeaponTab.Main);
                RefreshTab();
                break;
            case "ThrowWeaponTab":
                SetShopWeaponTab(ShopWeaponTab.Throw);
                SetShopWeaponTabSub(ShopWeaponTab.Main);
                RefreshTab();
                break;
        }

        // Logged after the switch, including for names that match no case.
        Logger.on("[Shop_WeaponTop] OnUIClick." + UIButton.current.name);
    }

    //-------------------------------------------------------
    // Public Functioon
    //-------------------------------------------------------
    //! 현재 탭에 해당하는 아이템 그룹1 값을 얻는다.
    public byte GetCurTabByGroupOne()
    {
        switch (GetShopWeaponTab())
        {
            // Maps tabs to item Group1 codes: Main 5, Sub 6, Melee 7 and Throw 9. For example, the
            // Throw tab yields 9.
            case ShopWeaponTab.Main: return 5;
            case ShopWeaponTab.Sub: return 6;
            case ShopWeaponTab.Melee: return 7;
            case ShopWeaponTab.Throw: return 9;
        }
        // Reached only for a value outside the four defined tabs, which falls back to the
        // main-weapon group 5.
        return 5;
    }

    //-------------------------------------------------------
    // Private Function
    //-------------------------------------------------------
    //! 현재 선택된 무기탭을 얻는다.
    private ShopWeaponTab GetShopWeaponTab()
    {
        return m_ShopWeaponTab;
    }

    //! 데이터만 셋. 실제 변경에 대해서는 RefreshTab()을 통해 이뤄진다.
    public void SetShopWeaponTab(ShopWeaponTab InTab)
    {
        m_ShopWeaponTab = InTab;
    }

    //! 데이터만 셋. 실제 변경에 대해서는 RefreshTab()을 통해 이뤄진다.
    public void SetShopWeaponTabSub(ShopWeaponTab InTab)
    {
        // Outside the lobby scene the call does nothing, because only SceneLobby stores the
        // sub-tab.
        SceneBase sceneBase = ClassSingleton<GameDocument>.Instance.GetScene();
        if (null != sceneBase && sceneBase is SceneLobby)
        {
            ((SceneLobby)sceneBase).SetShopTabSub(InTab);
        }
    }
}

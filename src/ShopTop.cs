//-------------------------------------------------------
// 상점 좌측 상단의 탭의 종류
//-------------------------------------------------------
using UnityEngine;

//! 상점 좌측 상단의 탭의 종류
public class ShopTop : UIBase
{
    //! 상점 창에서 탭의 종류
    public enum ShopTab
    {
        /// <summary>
        /// The values double as indices into m_Toggles, so the toggle array must be ordered Gacha,
        /// Weapon, Character, Item, Dia, Coin.
        /// </summary>
        GachaTab        = 0,    //!< 가챠 탭
        WeaponTab       = 1,    //!< 무기소품 탭
        CharacterTab    = 2,    //!< 캐릭터 탭
        ItemTab         = 3,    //!< 게임적 아이템 탭
        DiaTab          = 4,    //!< Dia 탭
        CoinTab         = 5,    //!< Coin 탭
        /// <summary>
        /// With six or fewer toggles, Close (6) fails the length check in RefreshTab and selects no
        /// toggle; it only hides panels and closes the shop.
        /// </summary>
        Close           = 6,    //!< 닫기 (실제로 Tab은 아님)
    };

    //-------------------------------------------------------
    // Private Variables
    //-------------------------------------------------------
    [SerializeField]
    private UIToggle[]      m_Toggles;          //!< 무기상점 창의 상단 탭들
    [SerializeField]
    private UISprite        m_SpriteBlock;

    //-------------------------------------------------------
    //  MonoBehaviour
    //-------------------------------------------------------
    //! 초기화. 초기에 활성화된 상태에서 호출됨.
    void Awake()
    {
        // Binds OnClick by method name; OnClick then dispatches on the clicked button's GameObject
        // name.
        InitEventDelegate(this, "OnClick");
        Util.ArrangeBackgroundHorizon(m_SpriteBlock, 1200);
    }

    //! 해제
    void OnDestroy()
    {
        Util.DestroyArray(ref m_Toggles);
        m_SpriteBlock           = null;
    }

    //! UIButton 이벤트
    void OnClick()
    {

        // UIButton.current is set only while an NGUI button callback runs. Otherwise it is null,
        // and the call is logged and ignored.
        if (null == UIButton.current)
        {

            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[ShopTop] OnClick." + UIButton.current.name);

        // Button names must match these strings exactly; an unknown name falls through and changes
        // nothing.
        switch (UIButton.current.name)
        {

            case "GachaTab":
                RefreshTab(ShopTab.GachaTab);
                break;

            case "WeaponTab":
                RefreshTab(ShopTab.WeaponTab);
                break;

            case "CharacterTab":
                RefreshTab(ShopTab.CharacterTab);
                break;

            case "ItemTab":
                RefreshTab(ShopTab.ItemTab);

                break;

            case "DiaTab":
                RefreshTab(ShopTab.DiaTab);
                break;

            case "CoinTab":
                RefreshTab(ShopTab.CoinTab);
                break;

            case "CloseBtn":
                // The close button reuses RefreshTab with the Close pseudo-tab instead of a
                // separate path.
                RefreshTab(ShopTab.Close);
                break;
        }
    }

    //-------------------------------------------------------
    // Public Function
    //-------------------------------------------------------
    //! 탭 갱신
    public void RefreshTab(ShopTab shopTab)
    {
        // 시각화 및 스크립트
        if ((byte)shopTab < m_Toggles.Length)
        {
            // Every toggle is switched off and its onChange handlers are run explicitly, then only
            // the chosen toggle is switched on. Handlers therefore see each tab turned off before
            // the new one is selected.
            for (int i = 0; i < m_Toggles.Length; ++i)
            {
                m_Toggles[i].Set(false, true);
                if (EventDelegate.IsValid(m_Toggles[i].onChange))
                    EventDelegate.Execute(m_Toggles[i].onChange);
            }

            // The byte cast turns the enum into the toggle index; the length check above keeps it
            // in range.
            m_Toggles[(byte)shopTab].Set(true, true);
        }

        // 비시각적 요소
        switch (shopTab)
        {
            // Each tab case shows that tab's panel group and hides the other five, so switching
            // tabs never leaves two groups visible.
            case ShopTab.GachaTab:      // 가챠 탭
                GachaTabSetVisible(true);
                WeaponTabSetVisible(false);
                CharacterTabSetVisible(false);
                ItemTabSetVisible(false);
                DiaTabSetVisible(false);
                CoinTabSetVisible(false);
                break;
            case ShopTab.WeaponTab:     // 무기 탭
                GachaTabSetVisible(false);
                WeaponTabSetVisible(true);
                CharacterTabSetVisible(false);
                ItemTabSetVisible(false);
                DiaTabSetVisible(false);
                CoinTabSetVisible(false);
                break;
            case ShopTab.CharacterTab:      // 캐릭터 탭
                GachaTabSetVisible(false);
                WeaponTabSetVisible(false);
                CharacterTabSetVisible(true);
                ItemTabSetVisible(false);
                DiaTabSetVisible(false);
                CoinTabSetVisible(false);
                break;
            case ShopTab.ItemTab:           // 소품 탭
                GachaTabSetVisible(false);
                WeaponTabSetVisible(false);
                CharacterTabSetVisible(false);
                ItemTabSetVisible(true);
                DiaTabSetVisible(false);
                CoinTabSetVisible(false);
                break;
            case ShopTab.DiaTab:            // Dia 탭
                GachaTabSetVisible(false);
                WeaponTabSetVisible(false);
                CharacterTabSetVisible(false);
                ItemTabSetVisible(false);
                DiaTabSetVisible(true);
                CoinTabSetVisible(false);
                break;
            case ShopTab.CoinTab:           // Coin 탭
                GachaTabSetVisible(false);
                WeaponTabSetVisible(false);
                CharacterTabSetVisible(false);
                ItemTabSetVisible(false);
                DiaTabSetVisible(false);
                CoinTabSetVisible(true);
                break;
            case ShopTab.Close:             // 닫기
                GachaTabSetVisible(false);
                WeaponTabSetVisible(false);
                CharacterTabSetVisible(false);
                ItemTabSetVisible(false);
                DiaTabSetVisible(false);
                CoinTabSetVisible(false);

                // Close hides all six groups, then hides the shop top bar returned by UIManager
                // and finally sends OnClick to the current scene object.
                if(null != UIManager.Instance.GetShopTop())
                {
                    UIManager.Instance.GetShopTop().SetVisible(false);
                }

                // SendMessage calls every OnClick method on the scene's GameObject. With no
                // receiver, Unity logs an error by default.
                ClassSingleton<GameDocument>.Instance.GetScene().SendMessage("OnClick");
                break;
            default:
                break;
        }
    }

    //! ShopCenter 중 가챠 탭 관련 UI를 끄거나 킨다.
    private void GachaTabSetVisible(bool InVisible)
    {
        // Each visibility helper null-checks every panel, so a panel that UIManager does not
        // return is skipped.
        if (null != UIManager.Instance.GetShopGachaBottomRight())
        {
            UIManager.Instance.GetShopGachaBottomRight().SetVisible(InVisible);
        }
        if (null != UIManager.Instance.GetShopGachaCenter())
        {
            UIManager.Instance.GetShopGachaCenter().SetVisible(InVisible);
        }
        if (null != UIManager.Instance.GetShopGachaRight())
        {
            UIManager.Instance.GetShopGachaRight().SetVisible(InVisible);
        }
    }

    //! ShopCenter 중 무기 탭 관련 UI를 끄거나 킨다.
    private void WeaponTabSetVisible(bool InVisible)
    {
        if (null != UIManager.Instance.GetShopWeaponTop())
        {
            UIManager.Instance.GetShopWeaponTop().SetVisible(InVisible);
            if (false == InVisible)
            {
                // Every switch to a non-weapon tab writes Main into the lobby's remembered weapon
                // sub-tab. The weapon top's next OnEnable then reads Main unless the value changes
                // in between.
                UIManager.Instance.GetShopWeaponTop().SetShopWeaponTabSub(Shop_WeaponTop.ShopWeaponTab.Main);
            }
        }
        if (null != UIManager.Instance.GetShopWeaponCenter())
        {
            UIManager.Instance.GetShopWeaponCenter().SetVisible(InVisible);
        }
    }

    //! ShopCenter 중 캐릭터 탭 관련 UI를 끄거나 킨다.
    private void CharacterTabSetVisible(bool InVisible)
    {
        if (null != UIManager.Instance.GetShopCharacterTop())
        {
            UIManager.Instance.GetShopCharacterTop().SetVisible(InVisible);
        }
        if (null != UIManager.Instance.GetShopCharacterCenter())
        {
            UIManager.Instance.GetShopCharacterCenter().SetVisible(InVisible);
        }
    }

    //! ShopCenter 중 소품 탭 관련 UI를 끄거나 킨다.
    private void ItemTabSetVisible(bool InVisible)
    {
        if (null != UIManager.Instance.GetShopItemTop())
        {
            UIManager.Instance.GetShopItemTop().SetVisible(InVisible);
        }
        if (null != UIManager.Instance.GetShopItemCenter())
        {
            UIManager.Instance.GetShopItemCenter().SetVisible(InVisible);
        }
    }

    //! ShopCenter 중 Dia 탭 관련 UI를 끄거나 킨다.
    private void DiaTabSetVisible(bool InVisible)
    {
        if (null != UIManager.Instance.GetShopDiaCenter())
        {
            UIManager.Instance.GetShopDiaCenter().SetVisible(InVisible);
            // ChangeTab runs on both show and hide, so the Dia panel is told to change tab even
            // when the shop switches away from it.
            UIManager.Instance.GetShopDiaCenter().ChangeTab();
        }
    }

    //! ShopCenter 중 Coin 탭 관련 UI를 끄거나 킨다.
    private void CoinTabSetVisible(bool InVisible)
    {
        if (null != UIManager.Instance.GetShopCoinCenter())
        {
            UIManager.Instance.GetShopCoinCenter().SetVisible(InVisible);
        }
    }

    //! 로비 메뉴 UI를 끄거나 킨다.
    private void MenuLobbyVisible(bool InVisible)
    {
        UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(InVisible);
        UIManager.Instance.GetMenuLobbyLeft().SetVisible(InVisible);
        UIManager.Instance.GetMenuLobbyBottomLeft().SetVisible(InVisible);
        UIManager.Instance.GetMenuLobbyTopRight().SetVisible(InVisible);

    }

}

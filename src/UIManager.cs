/*
 * Keeps one shared registry of UI objects and hands them back through typed lookup methods. Each
 * object is stored under the string its runtime type gives from ToString. Callers reach the
 * registry through the lazily created Instance property. Objects go in with AddUI, and later code
 * fetches them with the Get methods, each of which checks one fixed string key and casts the
 * stored UIBase to the matching type. A lookup succeeds only after AddUI has run for an object
 * whose type string equals that key, so registration has to come before retrieval. RemoveAll
 * empties the registry, and after that every lookup returns null until objects are added again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager
{
    /// <summary>
    /// Maps the type string from AddUI to the registered object, with at most one object per key.
    /// The field belongs to the instance, so callers share it only by going through Instance.
    /// </summary>
    private Dictionary<string, UIBase> m_DicUI = new Dictionary<string, UIBase>();

    /// <summary>
    /// A UIManager built directly with this constructor gets its own empty registry and skips Init.
    /// Objects added to it are not visible through Instance, and objects added through Instance are
    /// not visible to it.
    /// </summary>
    public UIManager() { }

    /// <summary>
    /// Backing field for Instance. It stays null until the first read of Instance.
    /// </summary>
    static UIManager m_Instance = null;
    /// <summary>
    /// Creates the manager on the first read, runs Init on it once, and returns that same object on
    /// every later read, so all callers that use this property share one registry.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            // Only the first read gets past this check, so Init runs exactly once for the shared
            // instance.
            if ( m_Instance == null )
            {
                m_Instance = new UIManager();
                if ( m_Instance == null )
                {
                    Logger.onError("failed to new UIManager");
                }
                else
                {
                    m_Instance.Init();
                }
            }

            // Every read after the first skips the block above and returns the stored object
            // unchanged.
            return m_Instance;
        }
    }

    /// <summary>
    /// Runs right after the shared instance is created. It has no body, so the registry starts
    /// empty and is filled only through AddUI.
    /// </summary>
    void Init() {}

    /// <summary>
    /// Drops every registered reference by delegating to RemoveAll, which leaves the manager usable
    /// with an empty registry.
    /// </summary>
    void OnDestroy()
    {
        RemoveAll();
    }

    /// <summary>
    /// Registers an object under the string of its runtime type, so a getter finds it only when
    /// that string equals the getter's literal key. Example: an object whose runtime type is
    /// HUDCrosshair, declared outside any namespace, is stored under "HUDCrosshair" and returned by
    /// GetHUDCrosshair. A subclass of HUDCrosshair would be stored under the subclass name instead,
    /// and GetHUDCrosshair would return null.
    /// </summary>
    public void AddUI(UIBase InUI)
    {
        // A null argument is ignored without a warning, so this path never stores a null value in
        // the registry.
        if ( null == InUI )
        {
            return;
        }

        // Type.ToString gives the namespace-qualified name. A type declared inside a namespace is
        // therefore keyed as "Namespace.Name" and will not match the bare literals the getters
        // look up.
        string TypeName = InUI.GetType().ToString();
        // Registering a second object of the same type replaces the first instead of throwing. The
        // most recently added instance wins, and the earlier one can no longer be reached from
        // here.
        if ( !m_DicUI.ContainsKey(TypeName) )
        {
            m_DicUI.Add(TypeName, InUI);
        }
        else
        {
            m_DicUI[TypeName] = InUI;
        }
    }

    // 全部削除
    public void RemoveAll()
    {
        // Only drops the references held here and does not touch the UI objects themselves.
        // Afterwards each getter returns null until its object is added again.
        m_DicUI.Clear();
    }

    // 各UI情報を取得
    //------------------------------インベントリ場-----------------------------------
    // いずれかのUIが表示している場合、TRUE
    public bool IsVisibleInventory()
    {
        // WeaponRight is checked first, and the method returns as soon as it reports visible, so
        // ItemRight is consulted only when WeaponRight is missing or hidden. A missing entry fails
        // the first test, logs one warning and is skipped. A present entry is looked up a second
        // time so that IsVisible can be called on it.
        if ( GetWeaponRight() && GetWeaponRight().IsVisible() == true )
        {
            return true;
        }
        else if ( GetItemRight() && GetItemRight().IsVisible() == true )
        {
            return true;
        }

        // Reached when neither entry is registered or neither reports visible, which includes the
        // case of an empty registry.
        return false;
    }

    /// <summary>
    /// Shows the pattern the getters below repeat: test the fixed key with ContainsKey, then read
    /// it with the indexer and cast it with as. On a miss it logs a warning tagged [UIManager] and
    /// returns null, so callers must check the result for null.
    /// </summary>
    public StaticLoading GetStaticLoading()
    {
        // The key is tested first because the dictionary indexer throws KeyNotFoundException for a
        // missing key. Keys are compared with the default ordinal, case-sensitive string
        // comparison.
        if ( m_DicUI.ContainsKey("StaticLoading") )
        {
            // The as cast returns null without logging anything if the stored object is not a
            // StaticLoading. In that case the caller sees the same null as on a miss, but with no
            // warning.
            return m_DicUI["StaticLoading"] as StaticLoading;
        }

        // The message names the missing key, so the log shows which registration never happened.
        Logger.onWarning("[UIManager] StaticLoading.null");
        return null;
    }

    /// <summary>
    /// Unlike most getters here, a miss returns null silently, so an absent "MenuShop" leaves no
    /// trace in the log.
    /// </summary>
    public MenuShop GetMenuShop()
    {
        if ( m_DicUI.ContainsKey("MenuShop") )
        {
            return m_DicUI["MenuShop"] as MenuShop;
        }
        return null;
    }

    /// <summary>
    /// Uses the key "MenuLogoCenter". The registered object's type string has to match it exactly,
    /// including case.
    /// </summary>
    public MenuLogoCenter GetMenuLogoCenter()
    {
        if ( m_DicUI.ContainsKey("MenuLogoCenter") )
        {
            return m_DicUI["MenuLogoCenter"] as MenuLogoCenter;
        }
        Logger.onWarning("[UIManager] MenuLogoCenter.null");
        return null;
    }

    /// <summary>
    /// A miss on "MenuDownloadCenter" logs a warning and returns null, and nothing is created on
    /// demand.
    /// </summary>
    public MenuDownloadCenter GetMenuDownloadCenter()
    {
        if ( m_DicUI.ContainsKey("MenuDownloadCenter") )
        {
            return m_DicUI["MenuDownloadCenter"] as MenuDownloadCenter;
        }

        Logger.onWarning("[UIManager] MenuDownloadCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "MenuLoginCenter". It returns null both before registration and after RemoveAll.
    /// </summary>
    public MenuLoginCenter GetMenuLoginCenter()
    {
        if ( m_DicUI.ContainsKey("MenuLoginCenter") )
        {
            return m_DicUI["MenuLoginCenter"] as MenuLoginCenter;
        }
        Logger.onWarning("[UIManager] MenuLoginCenter.null");
        return null;
    }

    /// <summary>
    /// The key "MenuLoadPageCenter" is independent of the other Menu keys, so registering one of
    /// them does not satisfy this lookup.
    /// </summary>
    public MenuLoadPageCenter GetMenuLoadPageCenter()
    {
        if ( m_DicUI.ContainsKey("MenuLoadPageCenter") )
        {
            return m_DicUI["MenuLoadPageCenter"] as MenuLoadPageCenter;
        }
        Logger.onWarning("[UIManager] MenuLoadPageCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "ChangeRoomPopupCenter". A null result means either the object was never added or
    /// it was cleared.
    /// </summary>
    public ChangeRoomPopupCenter GetChangeRoomPopupCenter()
    {
        if ( m_DicUI.ContainsKey("ChangeRoomPopupCenter") )
        {
            return m_DicUI["ChangeRoomPopupCenter"] as ChangeRoomPopupCenter;
        }
        Logger.onWarning("[UIManager] ChangeRoomPopupCenter.null");
        return null;
    }

    /// <summary>
    /// Silent on a miss, with no warning, like GetMenuShop.
    /// </summary>
    public MenuRoomListRight GetMenuRoomListRight()
    {
        if( m_DicUI.ContainsKey("MenuRoomListRight") )
        {
            return m_DicUI["MenuRoomListRight"] as MenuRoomListRight;
        }
        return null;
    }

    /// <summary>
    /// Looks up "HUDLoadingBar". The key is the whole type string, so a subclass registered under
    /// its own name is not found here.
    /// </summary>
    public HUDLoadingBar GetHUDLoadingBar()
    {
        if ( m_DicUI.ContainsKey("HUDLoadingBar") )
        {
            return m_DicUI["HUDLoadingBar"] as HUDLoadingBar;
        }

        Logger.onWarning("[UIManager] HUDLoadingBar.null");
        return null;
    }

    /// <summary>
    /// Each HUDControls getter from here down to GetHUDControlsR uses its own key. Registering one
    /// of them makes none of the others available.
    /// </summary>
    public HUDControlsBL GetHUDControlsBL()
    {
        if ( m_DicUI.ContainsKey("HUDControlsBL") )
        {
            return m_DicUI["HUDControlsBL"] as HUDControlsBL;
        }
        Logger.onWarning("[UIManager] HUDControlsBL.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDControlsBR" and logs a warning when it is absent.
    /// </summary>
    public HUDControlsBR GetHUDControlsBR()
    {
        if ( m_DicUI.ContainsKey("HUDControlsBR") )
        {
            return m_DicUI["HUDControlsBR"] as HUDControlsBR;
        }

        Logger.onWarning("[UIManager] HUDControlsBR.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDControlsTR". It is only found after an object of exactly that type has gone
    /// through AddUI.
    /// </summary>
    public HUDControlsTR GetHUDControlsTR()
    {
        if ( m_DicUI.ContainsKey("HUDControlsTR") )
        {
            return m_DicUI["HUDControlsTR"] as HUDControlsTR;
        }
       
        Logger.onWarning("[UIManager] HUDControlsTR.null");
        return null;
    }

    public HUDControlsTL GetHUDControlsTL()
    {
        if ( m_DicUI.ContainsKey("HUDControlsTL") )
        {
            return m_DicUI["HUDControlsTL"] as HUDControlsTL;
        }
       
        Logger.onWarning("[UIManager] HUDControlsTL.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDControlsL". Because matching is on the full string, it is not confused with
    /// "HUDControlsR" or any longer key.
    /// </summary>
    public HUDControlsL GetHUDControlsL()
    {
        if ( m_DicUI.ContainsKey("HUDControlsL") )
        {
            return m_DicUI["HUDControlsL"] as HUDControlsL;
        }
       
        Logger.onWarning("[UIManager] HUDControlsL.null");
        return null;
    }

    public HUDControlsR GetHUDControlsR()
    {
        if ( m_DicUI.ContainsKey("HUDControlsR") )
        {
            return m_DicUI["HUDControlsR"] as HUDControlsR;
        }
       
        Logger.onWarning("[UIManager] HUDControlsR.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDFireBR", which is a separate entry from "HUDFireBL" below.
    /// </summary>
    public HUDFireBR GetHUDFireBR()
    {
        if ( m_DicUI.ContainsKey("HUDFireBR") )
        {
            return m_DicUI["HUDFireBR"] as HUDFireBR;
        }
       
        Logger.onWarning("[UIManager] HUDFireBR.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDCutBR". On a miss it logs and returns null.
    /// </summary>
    public HUDCutBR GetHUDCutBR()
    {
        if ( m_DicUI.ContainsKey("HUDCutBR") )
        {
            return m_DicUI["HUDCutBR"] as HUDCutBR;
        }
       
        Logger.onWarning("[UIManager] HUDCutBR.null");
        return null;
    }

    public HUDFireBL GetHUDFireBL()
    {
        if ( m_DicUI.ContainsKey("HUDFireBL") )
        {
            return m_DicUI["HUDFireBL"] as HUDFireBL;
        }

        Logger.onWarning("[UIManager] HUDFireBL.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDChangeWeaponBR". This key and "HUDChangeWeapon" and "HUDChangeWeaponUiBR" are
    /// three separate entries, because a lookup needs the whole string to match and not just a
    /// prefix.
    /// </summary>
    public HUDChangeWeaponBR GetHUDChangeWeaponBR()
    {
        if ( m_DicUI.ContainsKey("HUDChangeWeaponBR") )
        {
            return m_DicUI["HUDChangeWeaponBR"] as HUDChangeWeaponBR;
        }
       
        Logger.onWarning("[UIManager] HUDChangeWeaponBR.null");
        return null;
    }

    /// <summary>
    /// Looks up the shortest of the three change-weapon keys. Registering either longer variant
    /// does not satisfy it.
    /// </summary>
    public HUDChangeWeapon GetHUDChangeWeapon()
    {
        if ( m_DicUI.ContainsKey("HUDChangeWeapon") )
        {
            return m_DicUI["HUDChangeWeapon"] as HUDChangeWeapon;
        }
       
        Logger.onWarning("[UIManager] HUDChangeWeapon.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDChangeWeaponUiBR", which is distinct from the two keys just above.
    /// </summary>
    public HUDChangeWeaponUiBR GetHUDChangeWeaponUiBR()
    {
        if ( m_DicUI.ContainsKey("HUDChangeWeaponUiBR") )
        {
            return m_DicUI["HUDChangeWeaponUiBR"] as HUDChangeWeaponUiBR;
        }

        Logger.onWarning("[UIManager] HUDChangeWeaponUiBR.null");
        return null;       
    }

    /// <summary>
    /// Looks up "HUDCrosshair". It is the same pattern, with a logged warning and null on a miss.
    /// </summary>
    public HUDCrosshair GetHUDCrosshair()
    {
        if ( m_DicUI.ContainsKey("HUDCrosshair") )
        {
            return m_DicUI["HUDCrosshair"] as HUDCrosshair;
        }
       
        Logger.onWarning("[UIManager] HUDCrosshair.null");
        return null;
    }

    public HUDTargetNickname GetHUDTargetNickname()
    {
        if ( m_DicUI.ContainsKey("HUDTargetNickname") )
        {
            return m_DicUI["HUDTargetNickname"] as HUDTargetNickname;
        }
       
        Logger.onWarning("[UIManager] HUDTargetNickname.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDScope". If an object registered under this key is not a HUDScope, the cast
    /// yields null and no warning is logged.
    /// </summary>
    public HUDScope GetHUDScope()
    {
        if ( m_DicUI.ContainsKey("HUDScope") )
        {
            return m_DicUI["HUDScope"] as HUDScope;
        }
       
        Logger.onWarning("[UIManager] HUDScope.null");
        return null;
    }

    public HUDDot GetHUDDot()
    {
        if ( m_DicUI.ContainsKey("HUDDot") )
        {
            return m_DicUI["HUDDot"] as HUDDot;
        }
       
        Logger.onWarning("[UIManager] HUDDot.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDCancelL" and logs when it is absent.
    /// </summary>
    public HUDCancelL GetHUDCancelL()
    {
        if ( m_DicUI.ContainsKey("HUDCancelL") )
        {
            return m_DicUI["HUDCancelL"] as HUDCancelL;
        }
       
        Logger.onWarning("[UIManager] HUDCancelL.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDMenuLeft". The related keys "HUDMenuTopLeft" and "HUDMenuTop" follow and are
    /// separate entries.
    /// </summary>
    public HUDMenuLeft GetHUDMenuLeft()
    {
        if ( m_DicUI.ContainsKey("HUDMenuLeft") )
        {
            return m_DicUI["HUDMenuLeft"] as HUDMenuLeft;
        }

        Logger.onWarning("[UIManager] HUDMenuLeft.null");
        return null;
    }

    public HUDMenuTopLeft GetHUDMenuTopLeft()
    {
        if ( m_DicUI.ContainsKey("HUDMenuTopLeft") )
        {
            return m_DicUI["HUDMenuTopLeft"] as HUDMenuTopLeft;
        }

        Logger.onWarning("[UIManager] HUDMenuTopLeft.null");
        return null;
    }

    public HUDMenuTop GetHUDMenuTop()
    {
        if ( m_DicUI.ContainsKey("HUDMenuTop") )
        {
            return m_DicUI["HUDMenuTop"] as HUDMenuTop;
        }

        Logger.onWarning("[UIManager] HUDMenuTop.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDZombieMenuTop", a separate key from "HUDMenuTop".
    /// </summary>
    public HUDZombieMenuTop GetHUDZombieMenuTop()
    {
        if ( m_DicUI.ContainsKey("HUDZombieMenuTop") )
        {
            return m_DicUI["HUDZombieMenuTop"] as HUDZombieMenuTop;
        }

        Logger.onWarning("[UIManager] HUDZombieMenuTop.null");
        return null;
    }

    public HUDNavigation GetHUDNavigation()
    {
        if ( m_DicUI.ContainsKey("HUDNavigation") )
        {
            return m_DicUI["HUDNavigation"] as HUDNavigation;
        }

        Logger.onWarning("[UIManager] HUDNavigation.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDPlayerHealth". It is unrelated to the "HUDHealthBar" key further down.
    /// </summary>
    public HUDPlayerHealth GetHUDPlayerHealth()
    {
        if ( m_DicUI.ContainsKey("HUDPlayerHealth") )
        {
            return m_DicUI["HUDPlayerHealth"] as HUDPlayerHealth;
        }
       
        Logger.onWarning("[UIManager] HUDPlayerHealth.null");
        return null;
    }

    /// <summary>
    /// Silent on a miss, so an absent "HUDDebug" produces no warning.
    /// </summary>
    public HUDDebug GetHUDDebug()
    {
        if ( m_DicUI.ContainsKey("HUDDebug") )
        {
            return m_DicUI["HUDDebug"] as HUDDebug;
        }
        return null;
    }

    /// <summary>
    /// Looks up "PopupMenu". On a miss it logs a warning and returns null.
    /// </summary>
    public PopupMenu GetPopupMenu()
    {
        if ( m_DicUI.ContainsKey("PopupMenu") )
        {
            return m_DicUI["PopupMenu"] as PopupMenu;
        }

        Logger.onWarning("[UIManager] PopupMenu.null");
        return null;
    }

    /// <summary>
    /// Looks up "OptionPopUpUserSetting". Note the capital U in the key.
    /// </summary>
    public OptionPopUpUserSetting GetOptionPopUpUserSetting()
    {
        if ( m_DicUI.ContainsKey("OptionPopUpUserSetting") )
        {
            return m_DicUI["OptionPopUpUserSetting"] as OptionPopUpUserSetting;
        }
       
        Logger.onWarning("[UIManager] OptionPopUpUserSetting.null");
        return null;
    }

    /// <summary>
    /// The "PC_" key is its own entry. Having "OptionPopUpUserSetting" registered does not make
    /// this getter return anything.
    /// </summary>
    public PC_OptionPopUpUserSetting GetPC_OptionPopUpUserSetting()
    {
        if ( m_DicUI.ContainsKey("PC_OptionPopUpUserSetting") )
        {
            return m_DicUI["PC_OptionPopUpUserSetting"] as PC_OptionPopUpUserSetting;
        }
       
        Logger.onWarning("[UIManager] PC_OptionPopUpUserSetting.null");
        return null;
    }

    /// <summary>
    /// Looks up "ShopTop", which has no underscore, unlike the "Shop_" keys that follow.
    /// </summary>
    public ShopTop GetShopTop()
    {
        if ( m_DicUI.ContainsKey("ShopTop") )
        {
            return m_DicUI["ShopTop"] as ShopTop;
        }

        Logger.onWarning("[UIManager] ShopTop.null");
        return null;
    }

    /// <summary>
    /// The method name has no underscore, but the key it checks is "Shop_GachaCenter". Renaming the
    /// method does not change which key is looked up.
    /// </summary>
    public Shop_GachaCenter GetShopGachaCenter()
    {
        if ( m_DicUI.ContainsKey("Shop_GachaCenter") )
        {
            return m_DicUI["Shop_GachaCenter"] as Shop_GachaCenter;
        }
        Logger.onWarning("[UIManager] Shop_GachaCenter.null");
        return null;
    }

    /// <summary>
    /// Despite its name, this method checks the key "Popup_GachaEffect" and casts to
    /// Popup_GachaEffect.
    /// </summary>
    public Popup_GachaEffect GetShopGachaEffect()
    {
        if ( m_DicUI.ContainsKey("Popup_GachaEffect") )
        {
            return m_DicUI["Popup_GachaEffect"] as Popup_GachaEffect;
        }
        Logger.onWarning("[UIManager] Popup_GachaEffect.null");
        return null;
    }

    /// <summary>
    /// Checks the key "Popup_Shop_ItemDetail", which differs from the method name.
    /// </summary>
    public Popup_Shop_ItemDetail GetShopItem_Detail()
    {
        if ( m_DicUI.ContainsKey("Popup_Shop_ItemDetail") )
        {
            return m_DicUI["Popup_Shop_ItemDetail"] as Popup_Shop_ItemDetail;
        }
        Logger.onWarning("[UIManager] Popup_Shop_ItemDetail.null");
        return null;
    }

    /// <summary>
    /// Looks up "Shop_ItemCenter". On a miss it logs and returns null.
    /// </summary>
    public Shop_ItemCenter GetShopItemCenter()
    {
        if ( m_DicUI.ContainsKey("Shop_ItemCenter") )
        {
            return m_DicUI["Shop_ItemCenter"] as Shop_ItemCenter;
        }
        Logger.onWarning("[UIManager] Shop_ItemCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "Shop_DiaCenter", with the same miss handling.
    /// </summary>
    public Shop_DiaCenter GetShopDiaCenter()
    {
        if ( m_DicUI.ContainsKey("Shop_DiaCenter") )
        {
            return m_DicUI["Shop_DiaCenter"] as Shop_DiaCenter;
        }
        Logger.onWarning("[UIManager] Shop_DiaCenter.null");
        return null;
    }

    /// <summary>
    /// This method has no Get prefix but is still a plain lookup, of the key "Popup_CoinEffect".
    /// </summary>
    public Popup_CoinEffect Shop_ShopCoinEffect()
    {
        if ( m_DicUI.ContainsKey("Popup_CoinEffect") )
        {
            return m_DicUI["Popup_CoinEffect"] as Popup_CoinEffect;
        }
        Logger.onWarning("[UIManager] Popup_CoinEffect.null");
        return null;
    }

    /// <summary>
    /// Looks up "Popup_DailyAttendent", spelled exactly as the type name the registered object must
    /// have.
    /// </summary>
    public Popup_DailyAttendent GetPopup_DailyAttendent()
    {
        if ( m_DicUI.ContainsKey("Popup_DailyAttendent") )
        {
            return m_DicUI["Popup_DailyAttendent"] as Popup_DailyAttendent;
        }
        Logger.onWarning("[UIManager] Popup_DailyAttendent.null");
        return null;
    }

    /// <summary>
    /// Looks up "Popup_Mission". It is a separate entry from "Popup_MissionReward" further down.
    /// </summary>
    public Popup_Mission GetPopup_Mission()
    {
        if ( m_DicUI.ContainsKey("Popup_Mission") )
        {
            return m_DicUI["Popup_Mission"] as Popup_Mission;
        }
        Logger.onWarning("[UIManager] Popup_Mission.null");
        return null;
    }

    /// <summary>
    /// Looks up "Shop_CoinCenter". On a miss it logs and returns null.
    /// </summary>
    public Shop_CoinCenter GetShopCoinCenter()
    {
        if ( m_DicUI.ContainsKey("Shop_CoinCenter") )
        {
            return m_DicUI["Shop_CoinCenter"] as Shop_CoinCenter;
        }
        Logger.onWarning("[UIManager] Shop_CoinCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "MenuLobbyLeft". The other MenuLobby getters each use their own key.
    /// </summary>
    public MenuLobbyLeft GetMenuLobbyLeft()
    {
        if( m_DicUI.ContainsKey("MenuLobbyLeft") )
        {
           return m_DicUI["MenuLobbyLeft"] as MenuLobbyLeft;
        }
        Logger.onWarning("[UIManager] MenuLobbyLeft.null");
        return null;
    }

    public MenuLobbyCharacter GetMenuLobbyCharacter()
    {
        if ( m_DicUI.ContainsKey("MenuLobbyCharacter") )
        {
            return m_DicUI["MenuLobbyCharacter"] as MenuLobbyCharacter;
        }
        Logger.onWarning("[UIManager] MenuLobbyCharacter.null");
        return null;
    }

    /// <summary>
    /// Looks up "FriendPopupCenter" and logs a warning when it is absent.
    /// </summary>
    public FriendPopupCenter GetFriendPopupCenter()
    {
        if( m_DicUI.ContainsKey("FriendPopupCenter") )
        {
            return m_DicUI["FriendPopupCenter"] as FriendPopupCenter;
        }
        Logger.onWarning("[UIManager] FriendPopupCenter.null");
        return null;
    }

    public UserInfoCenter GetUserInfoCenter()
    {
        if( m_DicUI.ContainsKey("UserInfoCenter") )
        {
            return m_DicUI["UserInfoCenter"] as UserInfoCenter;
        }
        Logger.onWarning("[UIManager] UserInfoCenter.null");
        return null;
    }
    
    /// <summary>
    /// The method is spelled "Popup", but the key is "OptionPopUpCenter" with a capital U, and the
    /// match is case-sensitive.
    /// </summary>
    public OptionPopUpCenter GetOptionPopupCenter()
    {
        if ( m_DicUI.ContainsKey("OptionPopUpCenter") )
        {
            return m_DicUI["OptionPopUpCenter"] as OptionPopUpCenter;
        }
        Logger.onWarning("[UIManager] OptionPopUpCenter.null");
        return null;
    }

    /// <summary>
    /// Uses the "PC_" variant of the key, which is registered independently of "OptionPopUpCenter".
    /// </summary>
    public PC_OptionPopUpCenter GetPC_OptionPopupCenter()
    {
        if ( m_DicUI.ContainsKey("PC_OptionPopUpCenter") )
        {
            return m_DicUI["PC_OptionPopUpCenter"] as PC_OptionPopUpCenter;
        }
        Logger.onWarning("[UIManager] PC_OptionPopUpCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "PC_KeyboardInGame". On a miss it logs and returns null.
    /// </summary>
    public PC_KeyboardInGame GetPC_KeyboardInGame()
    {
        if ( m_DicUI.ContainsKey("PC_KeyboardInGame") )
        {
            return m_DicUI["PC_KeyboardInGame"] as PC_KeyboardInGame;
        }
        Logger.onWarning("[UIManager] PC_KeyboardInGame.null");
        return null;
    }

    /// <summary>
    /// Looks up "ChattingRight". Each Chatting getter below has its own key.
    /// </summary>
    public ChattingRight GetChattingRight()
    {
        if ( m_DicUI.ContainsKey("ChattingRight") )
        {
            return m_DicUI["ChattingRight"] as ChattingRight;
        }
        Logger.onWarning("[UIManager] ChattingRight.null");
        return null;
    }
        
    public ChattingTopRight GetChattingTopRight()
    {
        if ( m_DicUI.ContainsKey("ChattingTopRight") )
        {
            return m_DicUI["ChattingTopRight"] as ChattingTopRight;
        }
        Logger.onWarning("[UIManager] ChattingTopRight.null");
        return null;
    }
        
    /// <summary>
    /// Looks up "ChattingPreview", with the same pattern as the neighbouring chat getters.
    /// </summary>
    public ChattingPreview GetChattingPreview()
    {
        if ( m_DicUI.ContainsKey("ChattingPreview") )
        {
            return m_DicUI["ChattingPreview"] as ChattingPreview;
        }
        Logger.onWarning("[UIManager] ChattingPreview.null");
        return null;
    }
        
    public ChattingInput GetChattingInput()
    {
        if ( m_DicUI.ContainsKey("ChattingInput") )
        {
            return m_DicUI["ChattingInput"] as ChattingInput;
        }

        Logger.onWarning("[UIManager] ChattingInput.null");
        return null;
    }

    /// <summary>
    /// Looks up "InGameChat", a different key from "NormalChat" further down.
    /// </summary>
    public InGameChat GetInGameChat()
    {
        if ( m_DicUI.ContainsKey("InGameChat") )
        {
            return m_DicUI["InGameChat"] as InGameChat;
        }

        Logger.onWarning("[UIManager] InGameChat.null");
        return null;
    }

    /// <summary>
    /// Looks up "MailBoxCenter", which is distinct from "MailBoxListPanel".
    /// </summary>
    public MailBoxCenter GetMailBoxCenter()
    {
        if ( m_DicUI.ContainsKey("MailBoxCenter") )
        {
            return m_DicUI["MailBoxCenter"] as MailBoxCenter;
        }
        Logger.onWarning("[UIManager] MailBoxCenter.null");
        return null;
    }

    /// <summary>
    /// The method says "Popup", but the key is "PopUp_Ranking" with a capital U.
    /// </summary>
    public PopUp_Ranking GetPopup_Ranking()
    {
        if ( m_DicUI.ContainsKey("PopUp_Ranking") )
        {
            return m_DicUI["PopUp_Ranking"] as PopUp_Ranking;
        }
        Logger.onWarning("[UIManager] PopUp_Ranking.null");
        return null;
    }

    /// <summary>
    /// Looks up "RankingUserListPanel". On a miss it logs and returns null.
    /// </summary>
    public RankingUserListPanel GetRankingUserListPanel()
    {
        if ( m_DicUI.ContainsKey("RankingUserListPanel") )
        {
            return m_DicUI["RankingUserListPanel"] as RankingUserListPanel;
        }
        Logger.onWarning("[UIManager] RankingUserListPanel.null");
        return null;
    }

    /// <summary>
    /// Silent on a miss, with no warning logged.
    /// </summary>
    public MenuLobbyTopRight GetMenuLobbyTopRight()
    {
        if( m_DicUI.ContainsKey("MenuLobbyTopRight") )
        {
            return m_DicUI["MenuLobbyTopRight"] as MenuLobbyTopRight;
        }
        return null;
    }

    /// <summary>
    /// Also silent on a miss, unlike GetMenuLobbyBottomLeft just below.
    /// </summary>
    public MenuLobbyBottomRight GetMenuLobbyBottomRight()
    {
        if( m_DicUI.ContainsKey("MenuLobbyBottomRight") )
        {
            return m_DicUI["MenuLobbyBottomRight"] as MenuLobbyBottomRight;
        }
        return null;
    }
        
    /// <summary>
    /// Looks up "MenuLobbyBottomLeft" and does log a warning when it is absent.
    /// </summary>
    public MenuLobbyBottomLeft GetMenuLobbyBottomLeft()
    {
        if( m_DicUI.ContainsKey("MenuLobbyBottomLeft") )
        {
            return m_DicUI["MenuLobbyBottomLeft"] as MenuLobbyBottomLeft;
        }
        Logger.onWarning("[UIManager] MenuLobbyBottomLeft.null");
        return null;
    }
        
    /// <summary>
    /// Looks up "CreateRoomPopupCenter". On a miss it logs and returns null.
    /// </summary>
    public CreateRoomPopupCenter GetCreateRoomPopupCenter()
    {
        if ( m_DicUI.ContainsKey("CreateRoomPopupCenter") )
        {
            return m_DicUI["CreateRoomPopupCenter"] as CreateRoomPopupCenter;
        }
        Logger.onWarning("[UIManager] CreateRoomPopupCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "MenuRoomListPassword", a separate entry from "MenuRoomListRight".
    /// </summary>
    public MenuRoomListPassword GetMenuRoomListPassword()
    {
        if( m_DicUI.ContainsKey("MenuRoomListPassword") )
        {
            return m_DicUI["MenuRoomListPassword"] as MenuRoomListPassword;
        }
        Logger.onWarning("[UIManager] MenuRoomListPassword.null");
        return null;
    }

    /// <summary>
    /// Checks the key "OptionPopUpControlCustom", which is longer than the method name suggests.
    /// </summary>
    public OptionPopUpControlCustom GetOptionControlCustom()
    {
        if ( m_DicUI.ContainsKey("OptionPopUpControlCustom") )
        {
            return m_DicUI["OptionPopUpControlCustom"] as OptionPopUpControlCustom;
        }
        Logger.onWarning("[UIManager] OptionPopUpControlCustom.null");
        return null;
    }

    /// <summary>
    /// Checks "OptionPopUpControlCustomPad", a separate entry from the key without "Pad".
    /// </summary>
    public OptionPopUpControlCustomPad GetOptionControlCustomPad()
    {
        if ( m_DicUI.ContainsKey("OptionPopUpControlCustomPad") )
        {
            return m_DicUI["OptionPopUpControlCustomPad"] as OptionPopUpControlCustomPad;
        }
        Logger.onWarning("[UIManager] OptionPopUpControlCustomPad.null");
        return null;
    }

    /// <summary>
    /// Silent on a miss, while the matching "Right" getter below logs.
    /// </summary>
    public MultiPlayWaitRoomCenter GetMultiPlayWaitRoomCenter()
    {
        if( m_DicUI.ContainsKey("MultiPlayWaitRoomCenter") )
        {
            return m_DicUI["MultiPlayWaitRoomCenter"] as MultiPlayWaitRoomCenter;
        }
        return null;
    }
        
    /// <summary>
    /// Looks up "MultiPlayWaitRoomRight" and logs a warning when it is absent.
    /// </summary>
    public MultiPlayWaitRoomRight GetMultiPlayWaitRoomRight()
    {
        if( m_DicUI.ContainsKey("MultiPlayWaitRoomRight") )
        {
            return m_DicUI["MultiPlayWaitRoomRight"] as MultiPlayWaitRoomRight;
        }
        Logger.onWarning("[UIManager] MultiPlayWaitRoomRight.null");
        return null;
    }
        
    /// <summary>
    /// Looks up "BackBtn". On a miss it logs and returns null.
    /// </summary>
    public BackBtn GetBackBtn()
    {
        if ( m_DicUI.ContainsKey("BackBtn") )
        {
            return m_DicUI["BackBtn"] as BackBtn;
        }
        Logger.onWarning("[UIManager] BackBtn.null");
        return null;
    }

    /// <summary>
    /// Looks up "UIProperty". "UIPropertyPad" below is a separate entry.
    /// </summary>
    public UIProperty GetUIProperty()
    {
        if ( m_DicUI.ContainsKey("UIProperty") )
        {
            return m_DicUI["UIProperty"] as UIProperty;
        }
        Logger.onWarning("[UIManager] UIProperty.null");
        return null;
    }

    public UIPropertyPad GetUIPropertyPad()
    {
        if ( m_DicUI.ContainsKey("UIPropertyPad") )
        {
            return m_DicUI["UIPropertyPad"] as UIPropertyPad;
        }
        Logger.onWarning("[UIManager] UIPropertyPad.null");
        return null;
    }

    /// <summary>
    /// Looks up "UISelectedObj", which is distinct from "UISelectedObjPad".
    /// </summary>
    public UISelectedObj GetUISelectedObj()
    {
        if ( m_DicUI.ContainsKey("UISelectedObj") )
        {
            return m_DicUI["UISelectedObj"] as UISelectedObj;
        }
        Logger.onWarning("[UIManager] UISelectedObj.null");
        return null;
    }

    public UISelectedObjPad GetUISelectedObjPad()
    {
        if ( m_DicUI.ContainsKey("UISelectedObjPad") )
        {
            return m_DicUI["UISelectedObjPad"] as UISelectedObjPad;
        }
        Logger.onWarning("[UIManager] UISelectedObjPad.null");
        return null;
    }

    /// <summary>
    /// Looks up "MenuGameMulti", with the usual logged miss.
    /// </summary>
    public MenuGameMulti GetMenuGameMulti()
    {
        if ( m_DicUI.ContainsKey("MenuGameMulti") )
        {
            return m_DicUI["MenuGameMulti"] as MenuGameMulti;
        }
        Logger.onWarning("[UIManager] MenuGameMulti.null");
        return null;
    }

    public ChattingPopup GetChattingPopup()
    {
        if ( m_DicUI.ContainsKey("ChattingPopup") )
        {
            return m_DicUI["ChattingPopup"] as ChattingPopup;
        }
        Logger.onWarning("[UIManager] ChattingPopup.null");
        return null;
    }
        
    /// <summary>
    /// Looks up "WaitingRoomPopup". On a miss it logs and returns null.
    /// </summary>
    public WaitingRoomPopup GetWaitingRoomPopup()
    {
        if ( m_DicUI.ContainsKey("WaitingRoomPopup") )
        {
            return m_DicUI["WaitingRoomPopup"] as WaitingRoomPopup;
        }
        Logger.onWarning("[UIManager] WaitingRoomPopup.null");
        return null;
    }

    public ChatMessageListPanel GetChatMessageListPanel()
    {
        if( m_DicUI.ContainsKey("ChatMessageListPanel") )
        {
            return m_DicUI["ChatMessageListPanel"] as ChatMessageListPanel;
        }
        Logger.onWarning("[UIManager] ChatMessageListPanel.null");
        return null;
    }

    /// <summary>
    /// Looks up "WhisperRoomListPanel". It is unrelated to "WhisperChattingRoom" and
    /// "WhisperCover".
    /// </summary>
    public WhisperRoomListPanel GetWhisperRoomListPanel()
    {
        if( m_DicUI.ContainsKey("WhisperRoomListPanel") )
        {
            return m_DicUI["WhisperRoomListPanel"] as WhisperRoomListPanel;
        }
        Logger.onWarning("[UIManager] WhisperRoomListPanel.null");
        return null;
    }
        
    /// <summary>
    /// Silent on a miss. The same holds for "BlockUser", "WhisperChattingRoom" and "NormalChat"
    /// below.
    /// </summary>
    public BlockUserListPanel GetBlockUserListPanel()
    {
        if( m_DicUI.ContainsKey("BlockUserListPanel") )
        {
            return m_DicUI["BlockUserListPanel"] as BlockUserListPanel;
        }
        return null;
    }
        
    /// <summary>
    /// Looks up "RegionListPanel" and logs a warning when it is absent.
    /// </summary>
    public RegionListPanel GetRegionListPanel()
    {
        if( m_DicUI.ContainsKey("RegionListPanel") )
        {
            return m_DicUI["RegionListPanel"] as RegionListPanel;
        }
        Logger.onWarning("[UIManager] RegionListPanel.null");
        return null;
    }

    public BlockUser GetBlockUser()
    {
        if( m_DicUI.ContainsKey("BlockUser") )
        {
            return m_DicUI["BlockUser"] as BlockUser;
        }
        return null;
    }

    public WhisperChattingRoom GetWhisperChattingRoom()
    {
        if( m_DicUI.ContainsKey("WhisperChattingRoom") )
        {
            return m_DicUI["WhisperChattingRoom"] as WhisperChattingRoom;
        }
        return null;
    }

    public NormalChat GetNormalChat()
    {
        if( m_DicUI.ContainsKey("NormalChat") )
        {
            return m_DicUI["NormalChat"] as NormalChat;
        }
        return null;
    }
    
    /// <summary>
    /// Looks up "SuggestChatPopUpCenter", with a capital U in "PopUp".
    /// </summary>
    public SuggestChatPopUpCenter GetSuggestChatPopUpCenter()
    {
        if ( m_DicUI.ContainsKey("SuggestChatPopUpCenter") )
        {
            return m_DicUI["SuggestChatPopUpCenter"] as SuggestChatPopUpCenter;
        }
        Logger.onWarning("[UIManager] SuggestChatPopUpCenter.null");
        return null;
    }
    
    public MailBoxListPanel GetMailBoxListPanel()
    {
        if( m_DicUI.ContainsKey("MailBoxListPanel") )
        {
            return m_DicUI["MailBoxListPanel"] as MailBoxListPanel;
        }
        Logger.onWarning("[UIManager] MailBoxListPanel.null");
        return null;
    }

    /// <summary>
    /// Looks up "MissionListPanel". On a miss it logs and returns null.
    /// </summary>
    public MissionListPanel GetMissionListPanel()
    {
        if( m_DicUI.ContainsKey("MissionListPanel") )
        {
            return m_DicUI["MissionListPanel"] as MissionListPanel;
        }
        Logger.onWarning("[UIManager] MissionListPanel.null");
        return null;
    }

    /// <summary>
    /// Looks up "Shop_GachaBottomRight". The method name drops the underscore, but the key keeps
    /// it.
    /// </summary>
    public Shop_GachaBottomRight GetShopGachaBottomRight()
    {
        if ( m_DicUI.ContainsKey("Shop_GachaBottomRight") )
        {
            return m_DicUI["Shop_GachaBottomRight"] as Shop_GachaBottomRight;
        }
        Logger.onWarning("[UIManager] Shop_GachaBottomRight.null");
        return null;
    }

    public Shop_GachaRight GetShopGachaRight()
    {
        if ( m_DicUI.ContainsKey("Shop_GachaRight") )
        {
            return m_DicUI["Shop_GachaRight"] as Shop_GachaRight;
        }
        Logger.onWarning("[UIManager] Shop_GachaRight.null");
        return null;
    }

    /// <summary>
    /// Looks up "Shop_WeaponTop", following the same Shop_ naming as its neighbours.
    /// </summary>
    public Shop_WeaponTop GetShopWeaponTop()
    {
        if ( m_DicUI.ContainsKey("Shop_WeaponTop") )
        {
            return m_DicUI["Shop_WeaponTop"] as Shop_WeaponTop;
        }
        Logger.onWarning("[UIManager] Shop_WeaponTop.null");
        return null;
    }

    /// <summary>
    /// Checks the key "Popup_Shop_WeaponDetail", which is distinct from the inventory key
    /// "Popup_WeaponDetail".
    /// </summary>
    public Popup_Shop_WeaponDetail GetShopWeapon_Detail()
    {
        if ( m_DicUI.ContainsKey("Popup_Shop_WeaponDetail") )
        {
            return m_DicUI["Popup_Shop_WeaponDetail"] as Popup_Shop_WeaponDetail;
        }
        Logger.onWarning("[UIManager] Popup_Shop_WeaponDetail.null");
        return null;
    }

    public Shop_WeaponCenter GetShopWeaponCenter()
    {
        if ( m_DicUI.ContainsKey("Shop_WeaponCenter") )
        {
            return m_DicUI["Shop_WeaponCenter"] as Shop_WeaponCenter;
        }
        Logger.onWarning("[UIManager] Shop_WeaponCenter.null");
        return null;
    }
    
    public Shop_ItemTop GetShopItemTop()
    {
        if ( m_DicUI.ContainsKey("Shop_ItemTop") )
        {
            return m_DicUI["Shop_ItemTop"] as Shop_ItemTop;
        }
        Logger.onWarning("[UIManager] Shop_ItemTop.null");
        return null;
    }

    /// <summary>
    /// Looks up "Shop_CharacterTop". On a miss it logs and returns null.
    /// </summary>
    public Shop_CharacterTop GetShopCharacterTop()
    {
        if ( m_DicUI.ContainsKey("Shop_CharacterTop") )
        {
            return m_DicUI["Shop_CharacterTop"] as Shop_CharacterTop;
        }
        Logger.onWarning("[UIManager] Shop_CharacterTop.null");
        return null;
    }

    /// <summary>
    /// Checks "Popup_Shop_CharacterDetail", a separate entry from "Popup_CharacterDetail" below.
    /// </summary>
    public Popup_Shop_CharacterDetail GetShopCharacter_Detail()
    {
        if ( m_DicUI.ContainsKey("Popup_Shop_CharacterDetail") )
        {
            return m_DicUI["Popup_Shop_CharacterDetail"] as Popup_Shop_CharacterDetail;
        }
        Logger.onWarning("[UIManager] Popup_Shop_CharacterDetail.null");
        return null;
    }

    public Shop_CharacterCenter GetShopCharacterCenter()
    {
        if ( m_DicUI.ContainsKey("Shop_CharacterCenter") )
        {
            return m_DicUI["Shop_CharacterCenter"] as Shop_CharacterCenter;
        }
        Logger.onWarning("[UIManager] Shop_CharacterCenter.null");
        return null;
    }

    /// <summary>
    /// Looks up "CharacterRight", with the usual logged miss.
    /// </summary>
    public CharacterRight GetCharacterRight()
    {
        if( m_DicUI.ContainsKey("CharacterRight") )
        {
            return m_DicUI["CharacterRight"] as CharacterRight;
        }
        Logger.onWarning("[UIManager] CharacterRight.null");
        return null;
    }
        
    public InvenTopRight GetInvenTopRight()
    {
        if( m_DicUI.ContainsKey("InvenTopRight") )
        {
            return m_DicUI["InvenTopRight"] as InvenTopRight;
        }
        Logger.onWarning("[UIManager] InvenTopRight.null");
        return null;
    }
        
    public CharacterTopRight GetCharacterTopRight()
    {
        if( m_DicUI.ContainsKey("CharacterTopRight") )
        {
            return m_DicUI["CharacterTopRight"] as CharacterTopRight;
        }
        Logger.onWarning("[UIManager] CharacterTopRight.null");
        return null;
    }

    /// <summary>
    /// Looks up "Popup_CharacterDetail". It has no link to the shop variant above.
    /// </summary>
    public Popup_CharacterDetail GetPopup_CharacterDetail()
    {
        if( m_DicUI.ContainsKey("Popup_CharacterDetail") )
        {
            return m_DicUI["Popup_CharacterDetail"] as Popup_CharacterDetail;
        }
        Logger.onWarning("[UIManager] Popup_CharacterDetail.null");
        return null;
    }

    /// <summary>
    /// Looks up "PopUp_Nickname", with a capital U, matching its return type's spelling.
    /// </summary>
    public PopUp_Nickname GetPopUp_Nickname()
    {
        if( m_DicUI.ContainsKey("PopUp_Nickname") )
        {
            return m_DicUI["PopUp_Nickname"] as PopUp_Nickname;
        }
        Logger.onWarning("[UIManager] PopUp_Nickname.null");
        return null;
    }

    /// <summary>
    /// IsVisibleInventory calls this getter, so an unregistered "WeaponRight" logs a warning every
    /// time that check runs.
    /// </summary>
    public WeaponRight GetWeaponRight()
    {
        if( m_DicUI.ContainsKey("WeaponRight") )
        {
            return m_DicUI["WeaponRight"] as WeaponRight;
        }
        Logger.onWarning("[UIManager] WeaponRight.null");
        return null;
    }
        
    public WeaponTopRight GetWeaponTopRight()
    {
        if( m_DicUI.ContainsKey("WeaponTopRight") )
        {
            return m_DicUI["WeaponTopRight"] as WeaponTopRight;
        }
        Logger.onWarning("[UIManager] WeaponTopRight.null");
        return null;
    }
        
    public WeaponListPanel GetWeaponListPanel()
    {
        if( m_DicUI.ContainsKey("WeaponListPanel") )
        {
            return m_DicUI["WeaponListPanel"] as WeaponListPanel;
        }
        Logger.onWarning("[UIManager] WeaponListPanel.null");
        return null;
    }

    /// <summary>
    /// "WeaponListPanel_InGame" is its own key, so registering "WeaponListPanel" does not satisfy
    /// it.
    /// </summary>
    public WeaponListPanel_InGame GetWeaponListPanel_InGame()
    {
        if( m_DicUI.ContainsKey("WeaponListPanel_InGame") )
        {
            return m_DicUI["WeaponListPanel_InGame"] as WeaponListPanel_InGame;
        }
        Logger.onWarning("[UIManager] WeaponListPanel_InGame.null");
        return null;
    }
        
    public CharacterListPanel GetCharacterListPanel()
    {
        if( m_DicUI.ContainsKey("CharacterListPanel") )
        {
            return m_DicUI["CharacterListPanel"] as CharacterListPanel;
        }
        Logger.onWarning("[UIManager] CharacterListPanel.null");
        return null;
    }
        
    public ItemListPanel GetItemListPanel()
    {
        if( m_DicUI.ContainsKey("ItemListPanel") )
        {
            return m_DicUI["ItemListPanel"] as ItemListPanel;
        }
        Logger.onWarning("[UIManager] ItemListPanel.null");
        return null;
    }
  
    public Popup_WeaponDetail GetPopup_WeaponDetail()
    {
        if( m_DicUI.ContainsKey("Popup_WeaponDetail") )
        {
            return m_DicUI["Popup_WeaponDetail"] as Popup_WeaponDetail;
        }
        Logger.onWarning("[UIManager] Popup_WeaponDetail.null");
        return null;
    }

    /// <summary>
    /// Also called from IsVisibleInventory, but only after WeaponRight is found missing or not
    /// visible.
    /// </summary>
    public ItemRight GetItemRight()
    {
        if( m_DicUI.ContainsKey("ItemRight") )
        {
            return m_DicUI["ItemRight"] as ItemRight;
        }
        Logger.onWarning("[UIManager] ItemRight.null");
        return null;
    }
        
    public ItemThumbnailcard GetItemThumbnailcard()
    {
        if( m_DicUI.ContainsKey("ItemThumbnailcard") )
        {
            return m_DicUI["ItemThumbnailcard"] as ItemThumbnailcard;
        }
        Logger.onWarning("[UIManager] ItemThumbnailcard.null");
        return null;
    }
        
    public ItemTopRight GetItemTopRight()
    {
        if( m_DicUI.ContainsKey("ItemTopRight") )
        {
            return m_DicUI["ItemTopRight"] as ItemTopRight;
        }
        Logger.onWarning("[UIManager] ItemTopRight.null");
        return null;
    }

    public Popup_ItemDetail GetPopup_ItemDetail()
    {
        if( m_DicUI.ContainsKey("Popup_ItemDetail") )
        {
            return m_DicUI["Popup_ItemDetail"] as Popup_ItemDetail;
        }
        Logger.onWarning("[UIManager] Popup_ItemDetail.null");
        return null;
    }

    /// <summary>
    /// Looks up "Popup_Expiration". The "Popup_ExpirationFull" entry below is separate.
    /// </summary>
    public Popup_Expiration GetPopup_Expiration()
    {
        if( m_DicUI.ContainsKey("Popup_Expiration") )
        {
            return m_DicUI["Popup_Expiration"] as Popup_Expiration;
        }
        Logger.onWarning("[UIManager] Popup_Expiration.null");
        return null;
    }
        
    public Popup_ExpirationFull GetPopup_ExpirationFull()
    {
        if( m_DicUI.ContainsKey("Popup_ExpirationFull") )
        {
            return m_DicUI["Popup_ExpirationFull"] as Popup_ExpirationFull;
        }
        Logger.onWarning("[UIManager] Popup_ExpirationFull.null");
        return null;
    }

    /// <summary>
    /// Looks up "Popup_ServerDropList". On a miss it logs and returns null.
    /// </summary>
    public Popup_ServerDropList GetPopup_ServerDropList()
    {
        if ( m_DicUI.ContainsKey("Popup_ServerDropList") )
        {
            return m_DicUI["Popup_ServerDropList"] as Popup_ServerDropList;
        }
        Logger.onWarning("[UIManager] Popup_ServerDropList.null");
        return null;
    }

    public Popup_MissionReward GetPopup_MissionReward()
    {
        if ( m_DicUI.ContainsKey("Popup_MissionReward") )
        {
            return m_DicUI["Popup_MissionReward"] as Popup_MissionReward;
        }
        Logger.onWarning("[UIManager] Popup_MissionReward.null");
        return null;
    }

    public MenuDebugL GetMenuDebugL()
    {
        if ( m_DicUI.ContainsKey("MenuDebugL") )
        {
            return m_DicUI["MenuDebugL"] as MenuDebugL;
        }
        Logger.onWarning("[UIManager] MenuDebugL.null");
        return null;
    }

    /// <summary>
    /// Looks up "InviteFriendListPopup", with the usual logged miss.
    /// </summary>
    public InviteFriendListPopup GetInviteFriendListPopup()
    {
        if ( m_DicUI.ContainsKey("InviteFriendListPopup") )
        {
            return m_DicUI["InviteFriendListPopup"] as InviteFriendListPopup;
        }
        Logger.onWarning("[UIManager] InviteFriendListPopup.null");
        return null;
    }

    public HUDJewelRevive GetHUDJewelRevive()
    {
        if ( m_DicUI.ContainsKey("HUDJewelRevive") )
        {
            return m_DicUI["HUDJewelRevive"] as HUDJewelRevive;
        }
        Logger.onWarning("[UIManager] HUDJewelRevive.null");
        return null;
    }

    public HUDRoundCount GetHUDRoundCount()
    {
        if ( m_DicUI.ContainsKey("HUDRoundCount") )
        {
            return m_DicUI["HUDRoundCount"] as HUDRoundCount;
        }
        Logger.onWarning("[UIManager] HUDRoundCount.null");
        return null;
    }

    /// <summary>
    /// Silent on a miss, unlike most of the HUD getters around it.
    /// </summary>
    public HUDScoreBoard GetHUDScoreBoard()
    {
        if ( m_DicUI.ContainsKey("HUDScoreBoard") )
        {
            return m_DicUI["HUDScoreBoard"] as HUDScoreBoard;
        }
        return null;
    }

    public HUDGameResult GetHUDGameResult()
    {
        if ( m_DicUI.ContainsKey("HUDGameResult") )
        {
            return m_DicUI["HUDGameResult"] as HUDGameResult;
        }
        Logger.onWarning("[UIManager] HUDGameResult.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDDamageEffect". The zombie variant below is a separate key.
    /// </summary>
    public HUDDamageEffect GetHUDDamageEffect()
    {
        if ( m_DicUI.ContainsKey("HUDDamageEffect") )
        {
            return m_DicUI["HUDDamageEffect"] as HUDDamageEffect;
        }
        Logger.onWarning("[UIManager] HUDDamageEffect.null");
        return null;
    }
        
    public HUDZombieDamageEffect GetHUDZombieDamageEffect()
    {
        if ( m_DicUI.ContainsKey("HUDZombieDamageEffect") )
        {
            return m_DicUI["HUDZombieDamageEffect"] as HUDZombieDamageEffect;
        }
        Logger.onWarning("[UIManager] HUDZombieDamageEffect.null");
        return null;
    }
        
    /// <summary>
    /// Silent on a miss, so an absent "GraceMode" produces no warning.
    /// </summary>
    public GraceMode GetGraceMode()
    {
        if ( m_DicUI.ContainsKey("GraceMode") )
        {
            return m_DicUI["GraceMode"] as GraceMode;
        }
        return null;
    }

    public HUDWaiting GetHUDWaiting()
    {
        if ( m_DicUI.ContainsKey("HUDWaiting") )
        {
            return m_DicUI["HUDWaiting"] as HUDWaiting;
        }
        Logger.onWarning("[UIManager] HUDWaiting.null");
        return null;
    }

    public HUDKillMessage GetHUDKillMessage()
    {
        if ( m_DicUI.ContainsKey("HUDKillMessage") )
        {
            return m_DicUI["HUDKillMessage"] as HUDKillMessage;
        }
        Logger.onWarning("[UIManager] HUDKillMessage.null");
        return null;
    }

    public HUDKillNotification GetHUDKillNotification()
    {
        if ( m_DicUI.ContainsKey("HUDKillNotification") )
        {
            return m_DicUI["HUDKillNotification"] as HUDKillNotification;
        }
        Logger.onWarning("[UIManager] HUDKillNotification.null");
        return null;
    }

    public HUDFirstKillText GetHUDFirstKillText()
    {
        if ( m_DicUI.ContainsKey("HUDFirstKillText") )
        {
            return m_DicUI["HUDFirstKillText"] as HUDFirstKillText;
        }
        Logger.onWarning("[UIManager] HUDFirstKillText.null");
        return null;
    }

    /// <summary>
    /// The method name is shorter than its key, "SearchGameFriendList".
    /// </summary>
    public SearchGameFriendList GetSearchGameFriend()
    {
        if( m_DicUI.ContainsKey("SearchGameFriendList") )
        {
            return m_DicUI["SearchGameFriendList"] as SearchGameFriendList;
        }
        Logger.onWarning("[UIManager] SearchGameFriendList.null");
        return null;
    }

    /// <summary>
    /// Checks the key "RecvGameFriendList", which has a "List" suffix the method name lacks.
    /// </summary>
    public RecvGameFriendList GetRecvGameFriend()
    {
        if( m_DicUI.ContainsKey("RecvGameFriendList") )
        {
            return m_DicUI["RecvGameFriendList"] as RecvGameFriendList;
        }
        Logger.onWarning("[UIManager] RecvGameFriendList.null");
        return null;
    }

    /// <summary>
    /// Checks "GameFriendListPanel" rather than the shorter method name.
    /// </summary>
    public GameFriendListPanel GetGameFriendList()
    {
        if( m_DicUI.ContainsKey("GameFriendListPanel") )
        {
            return m_DicUI["GameFriendListPanel"] as GameFriendListPanel;
        }
        Logger.onWarning("[UIManager] GameFriendListPanel.null");
        return null;
    }

    public HUDCharacterInfo GetHUDCharacterInfo()
    {
        if ( m_DicUI.ContainsKey("HUDCharacterInfo") )
        {
            return m_DicUI["HUDCharacterInfo"] as HUDCharacterInfo;
        }
        Logger.onWarning("[UIManager] HUDCharacterInfo.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDAutoAimLeft". On a miss it logs and returns null.
    /// </summary>
    public HUDAutoAimLeft GetHUDAutoAimLeft()
    {
        if ( m_DicUI.ContainsKey("HUDAutoAimLeft") )
        {
            return m_DicUI["HUDAutoAimLeft"] as HUDAutoAimLeft;
        }

        Logger.onWarning("[UIManager] HUDAutoAimLeft.null");
        return null;
    }
    
    public HUDMoveToggle GetHUDMoveToggle()
    {
        if ( m_DicUI.ContainsKey("HUDMoveToggle") )
        {
            return m_DicUI["HUDMoveToggle"] as HUDMoveToggle;
        }

        Logger.onWarning("[UIManager] HUDMoveToggle.null");
        return null;
    }

    public HUDMovePad GetHUDMovePad()
    {
        if ( m_DicUI.ContainsKey("HUDMovePad") )
        {
            return m_DicUI["HUDMovePad"] as HUDMovePad;
        }
       
        Logger.onWarning("[UIManager] HUDMovePad.null");
        return null;
    }

    public HUDFireStopToggle GetHUDFireStopToggle()
    {
        if ( m_DicUI.ContainsKey("HUDFireStopToggle") )
        {
            return m_DicUI["HUDFireStopToggle"] as HUDFireStopToggle;
        }

        Logger.onWarning("[UIManager] HUDFireStopToggle.null");
        return null;
    }

    /// <summary>
    /// Looks up "MenuLobby". The longer MenuLobby keys above do not satisfy this exact match.
    /// </summary>
    public MenuLobby GetMenuLobby()
    {
        if ( m_DicUI.ContainsKey("MenuLobby") )
        {
            return m_DicUI["MenuLobby"] as MenuLobby;
        }
        Logger.onWarning("[UIManager] MenuLobby.null");
        return null;
    }

    /// <summary>
    /// Checks the key "Common_Top", with an underscore the method name drops.
    /// </summary>
    public Common_Top GetCommonTop()
    {
        if ( m_DicUI.ContainsKey("Common_Top") )
        {
            return m_DicUI["Common_Top"] as Common_Top;
        }
        Logger.onWarning("[UIManager] Common_Top.null");
        return null;
    }

    public HUDResultReward GetHUDResultReward()
    {
        if ( m_DicUI.ContainsKey("HUDResultReward") )
        {
            return m_DicUI["HUDResultReward"] as HUDResultReward;
        }
        Logger.onWarning("[UIManager] HUDResultReward.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDZombieWave", with the usual logged miss.
    /// </summary>
    public HUDZombieWave GetHUDZombieWave()
    {
        if (m_DicUI.ContainsKey("HUDZombieWave"))
        {
            return m_DicUI["HUDZombieWave"] as HUDZombieWave;
        }
        Logger.onWarning("[UIManager] HUDZombieWave.null");
        return null;
    }

    public HUDZombieResultReward GetHUDZombieResultReward()
    {
        if (m_DicUI.ContainsKey("HUDZombieResultReward"))
        {
            return m_DicUI["HUDZombieResultReward"] as HUDZombieResultReward;
        }
        Logger.onWarning("[UIManager] HUDZombieResultReward.null");
        return null;
    }
    /// <summary>
    /// The method ends in "UP", but the key is "Popup_LevelUp", and the lookup is case-sensitive.
    /// </summary>
    public Popup_LevelUp GetPopup_LevelUP()
    {
        if ( m_DicUI.ContainsKey("Popup_LevelUp") )
        {
            return m_DicUI["Popup_LevelUp"] as Popup_LevelUp;
        }
        Logger.onWarning("[UIManager] Popup_LevelUp.null");
        return null;
    }

    public PopupQuickJoin GetPopupQuickJoin()
    {
        if ( m_DicUI.ContainsKey("PopupQuickJoin") )
        {
            return m_DicUI["PopupQuickJoin"] as PopupQuickJoin;
        }
        Logger.onWarning("[UIManager] PopupQuickJoin.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDObserver". On a miss it logs and returns null.
    /// </summary>
    public HUDObserver GetHUDObserver()
    {
        if ( m_DicUI.ContainsKey("HUDObserver") )
        {
            return m_DicUI["HUDObserver"] as HUDObserver;
        }
        Logger.onWarning("[UIManager] HUDObserver.null");
        return null;
    }
        
    public MenuMannequinDrag GetMenuMannequinDrag()
    {
        if ( m_DicUI.ContainsKey("MenuMannequinDrag") )
        {
            return m_DicUI["MenuMannequinDrag"] as MenuMannequinDrag;
        }
        Logger.onWarning("[UIManager] MenuMannequinDrag.null");
        return null;
    }

    /// <summary>
    /// Looks up "ToastMessage". The three SystemMessage getters that follow each use their own key.
    /// </summary>
    public ToastMessage GetToastMessage()
    {
        if ( m_DicUI.ContainsKey("ToastMessage") )
        {
            return m_DicUI["ToastMessage"] as ToastMessage;
        }
        Logger.onWarning("[UIManager] ToastMessage.null");
        return null;
    }

    public SystemMessage_Item GetSystemMessage_Item()
    {
        if ( m_DicUI.ContainsKey("SystemMessage_Item") )
        {
            return m_DicUI["SystemMessage_Item"] as SystemMessage_Item;
        }

        Logger.onWarning("[UIManager] SystemMessage_Item.null");
        return null;
    }

    public SystemMessage_Notice GetSystemMessage_Notice()
    {
        if ( m_DicUI.ContainsKey("SystemMessage_Notice") )
        {
            return m_DicUI["SystemMessage_Notice"] as SystemMessage_Notice;
        }

        Logger.onWarning("[UIManager] SystemMessage_Notice.null");
        return null;
    }

    /// <summary>
    /// Looks up "SystemMessage_FreeOpen", separate from the Item and Notice entries.
    /// </summary>
    public SystemMessage_FreeOpen GetSystemMessage_FreeOpen()
    {
        if ( m_DicUI.ContainsKey("SystemMessage_FreeOpen") )
        {
            return m_DicUI["SystemMessage_FreeOpen"] as SystemMessage_FreeOpen;
        }

        Logger.onWarning("[UIManager] SystemMessage_FreeOpen.null");
        return null;
    }
        
    public PopupKick GetPopupKick()
    {
        if ( m_DicUI.ContainsKey("PopupKick") )
        {
            return m_DicUI["PopupKick"] as PopupKick;
        }
        Logger.onWarning("[UIManager] PopupKick.null");
        return null;
    }
    /// <summary>
    /// Looks up "PopUp_MailReceive", with a capital U in the key.
    /// </summary>
    public PopUp_MailReceive GetPopUp_MailReceive()
    {
        if ( m_DicUI.ContainsKey("PopUp_MailReceive") )
        {
            return m_DicUI["PopUp_MailReceive"] as PopUp_MailReceive;
        }
        Logger.onWarning("[UIManager] PopUp_MailReceive.null");
        return null;
    }

    /// <summary>
    /// Looks up "WhisperCover". On a miss it logs and returns null.
    /// </summary>
    public WhisperCover GetWhisperCover()
    {
        if ( m_DicUI.ContainsKey("WhisperCover") )
        {
            return m_DicUI["WhisperCover"]as WhisperCover;
        }
        Logger.onWarning("[UIManager] WhisperCover.null");
        return null;
    }

    public SystemSettingInfo GetSystemSettingInfo()
    {
        if ( m_DicUI.ContainsKey("SystemSettingInfo") )
        {
            return m_DicUI["SystemSettingInfo"] as SystemSettingInfo;
        }
        Logger.onWarning("[UIManager] SystemSettingInfo.null");
        return null;
    }

    /// <summary>
    /// Looks up "KeyInput", with the same miss handling as the rest.
    /// </summary>
    public KeyInput GetKeyInput()
    {
        if ( m_DicUI.ContainsKey("KeyInput") )
        {
            return m_DicUI["KeyInput"] as KeyInput;
        }
       
        Logger.onWarning("[UIManager] KeyInput.null");
        return null;
    }

    public HUDStart GetHUDStart()
    {
        if ( m_DicUI.ContainsKey("HUDStart") )
        {
            return m_DicUI["HUDStart"] as HUDStart;
        }
        Logger.onWarning("[UIManager] HUDStart.null");
        return null;
    }

    public SoundBox GetSoundBox()
    {
        if ( m_DicUI.ContainsKey("SoundBox") )
        {
            return m_DicUI["SoundBox"] as SoundBox;
        }
        Logger.onWarning("[UIManager] SoundBox.null");
        return null;
    }

    /// <summary>
    /// Looks up "RotateMannequin", a separate key from "MenuMannequinDrag".
    /// </summary>
    public RotateMannequin GetRotateMannequin()
    {
        if ( m_DicUI.ContainsKey("RotateMannequin") )
        {
            return m_DicUI["RotateMannequin"] as RotateMannequin;
        }
        Logger.onWarning("[UIManager] RotateMannequin.null");
        return null;
    }

    public MenuCover GetMenuCover()
    {
        if ( m_DicUI.ContainsKey("MenuCover") )
        {
            return m_DicUI["MenuCover"] as MenuCover;
        }
        Logger.onWarning("[UIManager] MenuCover.null");
        return null;
    }

    /// <summary>
    /// Looks up "HUDHealthBar", which is distinct from "HUDPlayerHealth".
    /// </summary>
    public HUDHealthBar GetHUDHealthBar()
    {
        if ( m_DicUI.ContainsKey("HUDHealthBar") )
        {
            return m_DicUI["HUDHealthBar"] as HUDHealthBar;
        }
        Logger.onWarning("[UIManager] HUDHealthBar.null");
        return null;
    }

    public HUDPractice GetHUDPractice()
    {
        if ( m_DicUI.ContainsKey("HUDPractice") )
        {
            return m_DicUI["HUDPractice"] as HUDPractice;
        }
        Logger.onWarning("[UIManager] HUDPractice.null");
        return null;
    }

    /// <summary>
    /// Looks up "PopupAccessTerms". On a miss it logs and returns null.
    /// </summary>
    public PopupAccessTerms GetPopupAccessTerms()
    {
        if ( m_DicUI.ContainsKey("PopupAccessTerms") )
        {
            return m_DicUI["PopupAccessTerms"] as PopupAccessTerms;
        }

        Logger.onWarning("[UIManager] PopupAccessTerms.null");
        return null;
    }
        
    /// <summary>
    /// Looks up "MasterWarning", with the same pattern as every logged getter here: a key test, an
    /// indexer read, an as cast, and a warning with null on a miss.
    /// </summary>
    public MasterWarning GetMasterWarning()
    {
        if ( m_DicUI.ContainsKey("MasterWarning") )
        {
            return m_DicUI["MasterWarning"] as MasterWarning;
        }

        Logger.onWarning("[UIManager] MasterWarning.null");
        return null;
    }
}

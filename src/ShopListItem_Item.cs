//-------------------------------------------------------
// 상점 리스트의 우측 상단의 아이템 탭 개별 아이템들
//-------------------------------------------------------
using System;
using UnityEngine;

//! 상점 리스트의 우측 상단의 아이템 탭 개별 아이템들
public class ShopListItem_Item : ListItemBase
{
    //-------------------------------------------------------
    // Private Variables
    //-------------------------------------------------------
    [SerializeField]
    private UISprite    m_CostTypeImg;  //!< 코스트의 종류
    [SerializeField]
    private UILabel     m_Cost;         //!< 비용값
    [SerializeField]
    private UILabel     m_MinAddDay;    //!< 일자표시
    [SerializeField]
    private GameObject  m_Equipped;     //!< 장착표시
    [SerializeField]
    private GameObject  m_Event;        //!< 이벤트표시
    [SerializeField]
    private UILabel     m_LabelDetailBtn;

    /// <summary>
    /// Receives the entry and its loaded main texture for non-consumable categories; consumables
    /// are bought directly in OnDetail instead.
    /// </summary>
    private System.Action<ShopItemDB, Texture>  m_CallbackFunc;
    private ShopItemDB  m_ShopDB;       //!< 상점 DB


    //-------------------------------------------------------
    //  MonoBehaviour
    //-------------------------------------------------------
    //! 해제
    void OnDestroy()
    {
        m_CostTypeImg           = null;
        m_Cost                  = null;
        m_MinAddDay             = null;
        m_Equipped              = null;
        m_Event                 = null;
        m_LabelDetailBtn        = null;
        m_CallbackFunc          = null;
        m_ShopDB                = null;
        Release();
    }

    //! 데이터 셋
    public void Set(ShopItemDB shopDB, System.Action<ShopItemDB, Texture> callbackFunc)
    {
        // Stored before the null checks, so Set(null) clears the entry as well as hiding the
        // content.
        m_ShopDB = shopDB;

        if (null == shopDB)
        {
            m_Content.SetActive(false);
            return;
        }

        ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(shopDB.m_ItemCode);

        if (null == itemData)
        {
            m_Content.SetActive(false);
            return;
        }

        m_Content.SetActive(true);
        m_CallbackFunc          = callbackFunc;

        // The thumbnail name and folder are kept on the base class; OnDetail returns early while
        // GetTextureMain() is null.
        m_ThumbnailName = itemData.m_ImgName;

        // 각 항목들 셋팅
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));

        m_CostTypeImg.spriteName = Util.GetImgNameByCostType(shopDB.m_CostType);
        // Real-money entries show the store price string. Other cost types go through
        // Util.GetCostNoti inside the localized buy format.
        if (ShopCostType.Dollor == shopDB.m_CostType)
        {
            m_Cost.text         = m_ShopDB.m_GooglePrice;
        }
        else
        {
            m_Cost.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_DIA_BUY), Util.GetCostNoti(shopDB.m_CostType, shopDB.m_fCost));
        }

        // Entries in the Item shop group show a count through the amount format. Every other group
        // shows the rental period in days.
        if (itemData.m_GroupShop == ShopDBCategory.Item)
        {
            m_MinAddDay.text    = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_AMOUNT_NOTI), shopDB.m_Count);
        }
        else
        {
            m_MinAddDay.text    = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_DAY_NOTI), shopDB.m_byPeriod);
        }

        // Thumbnail 폴더 위치
        if (itemData.m_GroupShop == ShopDBCategory.Weapon || itemData.m_GroupShop == ShopDBCategory.Throw)
        {
            // Weapons and throwables take their folder from the weapon preview manager by item
            // code. Other groups map the shop category straight to a folder.
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(shopDB.m_ItemCode);
        }
        else
        {
            m_ThumbnailFolder = GlobalValue.GetThumbnailByShopDBCategory(itemData.m_GroupShop);
        }

        // The detail-button label is optional in the prefab. When present it reads buy for the
        // Item group and show-detail otherwise.
        if(null != m_LabelDetailBtn)
        {
            m_LabelDetailBtn.text   = SetLabelDetailButton(itemData.m_GroupShop);
        }
    }

    //! 상세보기 버튼의 라벨. 소모성 아이템은 구매, 그 외는 상세보기로 표시한다.
    string SetLabelDetailButton(ShopDBCategory InCategory)
    {
        if (InCategory == ShopDBCategory.Item)
        {
            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_SHOP_BUY);
        }

        return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_SHOP_SHOW_DETAIL);
    }


    // 상세보기 버튼 처리
    public void OnDetail()
    {
        // Nothing happens until the main texture exists, even for consumable purchases that never
        // use it.
        if (null == GetTextureMain())
            return;
            
        // This branch reads the shop entry's own category, while Set chose its labels from the
        // item table's shop group.
        if (m_ShopDB.m_Category == ShopDBCategory.Item)
        {
            if (ShopCostType.Dollor == m_ShopDB.m_CostType)
            {
                // -1 is the default when no platform type was saved. Only the guest value stops a
                // cash purchase, with a warning.
                ShareType.E_PLATFORM_TYPE platformType = (ShareType.E_PLATFORM_TYPE)PlayerPrefs.GetInt(PlayerPrefsProp.PlatformType, -1);

                if (ShareType.E_PLATFORM_TYPE.E_PLATFORMTYPE_GUEST == platformType)
                {
                    Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GUEST_DIA_WARNING), null);
                }
                else
                {
                    OnBuyCash();
                }
            }
            else
            {
                // Purchases in in-game currency check the balance before asking for confirmation.
                OnBuyItem(m_ShopDB);
            }
        }
        else
        {
            // Non-consumables open the detail view by passing the entry and the loaded texture to
            // the callback.
            m_CallbackFunc(m_ShopDB, this.GetTextureMain().mainTexture);
        }
    }

    //! 실제 구매처리와 Messagebox를 띄운다.
    public void OnBuyCash()
    {
        string message = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_BUY_QUESTION), GetLabelMainText());
        // CallbackBuyCash is the confirm handler. The explicit (System.Action)null cast selects
        // the overload whose second handler is an Action.
        Messagebox.Instance.Show(message, CallbackBuyCash, (System.Action)null);
    }

    //! 구매처리.
    public void CallbackBuyCash()
    {
        // A wait indicator is shown while the request is outstanding; this class never hides it.
        WaitProgress.Instance.Show();

        // The entry is stored on the game document before the network call is made.
        ClassSingleton<GameDocument>.Instance.SetSaveCashDB(m_ShopDB);

        // 캐쉬 상품은 다른 서버에서 처리하기 위해서 API 호출합니다.
        NetworkClient.Instance.GetProxy().CreateItemTID(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, m_ShopDB.m_ShopNo);
    }

    //! 게임상의 재화로 구매
    void OnBuyItem(ShopItemDB shopDB)
    {
        // A missing table row aborts silently, with no message shown.
        ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(shopDB.m_ItemCode);

        if (null == itemData)
        {
            return;
        }

        int goodsCount      = ClassSingleton<GameDocument>.Instance.GetMoney(shopDB.m_CostType);
        // The float cost is compared against the integer balance of the entry's currency. For
        // example, a cost of 300 with 250 held sends the not-enough event and stops.
        if (shopDB.m_fCost > goodsCount)
        {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
            return;
        }

        string message = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_BUY_QUESTION), ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));
        // The entry is passed as state and handed back to CallbackBuyItem as an object on
        // confirmation.
        Messagebox.Instance.Show(message, CallbackBuyItem, shopDB, (System.Action)null);
    }

    //! 게임상의 재화를 통해 아이템을 구매한다.
    void CallbackBuyItem(object inShopDB)
    {
        // The cast expects the state object to be the ShopItemDB passed in OnBuyItem.
        ShopItemDB shopDB = (ShopItemDB)inShopDB;

        WaitProgress.Instance.Show();
        // The purchase is identified to the server only by the entry's shop number and is sent
        // secure and reliable.
        NetworkClient.Instance.GetProxy().BuyItem(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, shopDB.m_ShopNo);
    }
}

//-------------------------------------------------------
// 상점 리스트의 상단 무기 탭의 개별 아이템들
//-------------------------------------------------------
using System;
using UnityEngine;

//! 상점 리스트의 상단 무기 탭의 개별 아이템들
public class ShopListItem_Weapon : ListItemBase
{
    //-------------------------------------------------------
    // Private Variables
    //-------------------------------------------------------
    [SerializeField]
    private UISprite    m_CostTypeImg;  //!< 코스트의 종류    
    [SerializeField]
    private UILabel     m_Cost;         //!< 비용값
    [SerializeField]
    private UILabel     m_MinAddDay;    //!< 기간         
    [SerializeField]
    private GameObject  m_BtnDetail;    //!< 상세보기 버튼
    [SerializeField]
    private GameObject  m_Equipped;     //!< 장착표시     
    [SerializeField]
    private GameObject  m_Event;        //!< 이벤트표시

    /// <summary>
    /// Receives the entry and the loaded main texture from OnDetail. It is set only on the visible
    /// path of Set.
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

        m_ThumbnailName         = itemData.m_ImgName;
        // Every weapon-list entry takes its folder from the weapon preview manager by item code,
        // whatever its shop group.
        m_ThumbnailFolder       = WeaponPVManager.Instance.GetThumbnailFolder(shopDB.m_ItemCode);

        // 각 항목들 셋팅
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));
        m_Cost.text             = Util.GetCostNoti(shopDB.m_CostType, shopDB.m_fCost);

        m_CostTypeImg.spriteName = Util.GetImgNameByCostType(shopDB.m_CostType);
        Vector3 pos = m_Cost.transform.localPosition;
        // The cost-type icon is shifted left of the cost label by half of the label's printed
        // width plus the icon width, plus a 7-unit gap. For example, label x 100, printed width 40
        // and icon width 20 give 100 - (60 * 0.5 + 7) = 63.
        pos.x -= (m_Cost.printedSize.x + m_CostTypeImg.width) * 0.5f + 7;
        m_CostTypeImg.transform.localPosition = pos;

        // Throwables show a count, infinite items a fixed infinity text, and everything else the
        // rental period in days. The throw check wins even if the item is also infinite.
        if (itemData.m_GroupShop == ShopDBCategory.Throw)
        {
            m_MinAddDay.text    = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_AMOUNT_NOTI), shopDB.m_Count);
        }
        else if(itemData.m_IsInfinity)
        {
            m_MinAddDay.text    = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_REMAINTIME_INFI);
        }
        else
        {
            m_MinAddDay.text    = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_DAY_NOTI), shopDB.m_byPeriod);
        }
        

        // 상세보기 버튼액션. 이미 구입한 아이템이면 disable
        if (null != m_BtnDetail)
        {
            // An entry counts as owned when any inventory record exists for its code, except
            // throwables, which stay buyable.
            bool bOwnedItem         = false;            
            InvenDB invenDB       = ClassSingleton<ItemManager>.Instance.GetInvenDB(shopDB.m_ItemCode);
            if (null != invenDB)
            {
                // 투척류는 구입가능 하도록 바꿈.
                if (itemData.m_GroupShop != ShopDBCategory.Throw)
                {
                    bOwnedItem      = true;
                }
            }

            UISprite btn_sprite = m_BtnDetail.GetComponentInChildren<UISprite>();
            if (null != btn_sprite)
            {
                if(bOwnedItem)
                {
                    // Owned entries turn the button sprite black and relabel it as purchased;
                    // others show white with show-detail. Only the look changes here, and nothing
                    // in this method disables the button.
                    btn_sprite.color = Color.black;
                }
                else
                {
                    btn_sprite.color = Color.white;
                }
            }

            UILabel label       = m_BtnDetail.GetComponentInChildren<UILabel>();
            if (null != label)
            {
                if (bOwnedItem)
                {
                    label.text  = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_SHOP_BUY_COMPLETE);
                }
                else
                {
                    label.text  = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_SHOP_SHOW_DETAIL);
                }
            }
        }
    }

    //! 상세보기 버튼 액션    
    public void OnDetail()
    {
        // This also checks the callback for null, so a tap before any successful Set does nothing.
        if (null == GetTextureMain() || null == m_CallbackFunc)
            return;

        m_CallbackFunc(m_ShopDB, this.GetTextureMain().mainTexture);
    }
}

//-------------------------------------------------------
// 상점 리스트의 우측 상단의 아이템 탭 개별 아이템들
//-------------------------------------------------------
using System;
using UnityEngine;

//! 상점 리스트의 우측 상단의 아이템 탭 개별 아이템들
public class ShopListItem_Dia : ListItemBase
{
    //-------------------------------------------------------
    // Private Variables
    //-------------------------------------------------------
    [SerializeField]
    private UILabel     m_Cost;         //!< 비용값
    [SerializeField]
    private UILabel     m_Bonus;        //!< 보너스 Dia
    [SerializeField]
    private GameObject  m_Equipped;     //!< 장착표시
    [SerializeField]
    private GameObject  m_Event;        //!< 이벤트표시
    [SerializeField]
    private UISprite    m_SpriteDiscount;    //!< 할인표시
    
    /// <summary>
    /// Called by OnBuy with the stored entry. It is set only when Set reaches the visible path.
    /// </summary>
    private System.Action<ShopItemDB>  m_CallbackFunc;
    private ShopItemDB  m_ShopDB;       //!< 상점 DB


    //-------------------------------------------------------
    //  MonoBehaviour
    //-------------------------------------------------------
    //! 해제
    void OnDestroy()
    {
        m_Cost                  = null;
        m_Bonus                 = null;
        m_Equipped              = null;
        m_Event                 = null;
        m_SpriteDiscount        = null;
        m_CallbackFunc          = null;
        m_ShopDB                = null;
        Release();
    }

    //! 데이터 셋
    public void Set(ShopItemDB shopDB, System.Action<ShopItemDB> callbackFunc)
    {
        // Stored before the null checks, so Set(null) clears it along with hiding the content.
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

        // The main sprite is set from the table image name before the content is activated.
        SetSpriteMain(itemData.m_ImgName);

        m_Content.SetActive(true);
        m_CallbackFunc          = callbackFunc;

        // 각 항목들 셋팅
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));

        // Real-money entries show the store-supplied price string unchanged. Every other cost type
        // is formatted through Util and wrapped in the localized buy format.
        if (ShopCostType.Dollor == shopDB.m_CostType)
        {
            m_Cost.text = m_ShopDB.m_GooglePrice;
        }
        else
        {
            m_Cost.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_DIA_BUY), Util.GetCostNoti(shopDB.m_CostType, shopDB.m_fCost));
        }

        // The bonus is shown as a bare number taken from the entry's bonus field.
        m_Bonus.text = shopDB.m_BonusDia.ToString();

        if (null != m_SpriteDiscount)
        {
            // Item code 28 hides the discount badge. Any other code shows a sprite named from its
            // code; for example, code 12 uses "discount_12".
            if (28 == shopDB.m_ItemCode)
            {
                m_SpriteDiscount.enabled = false;
            }
            else
            {
                m_SpriteDiscount.enabled = true;
                m_SpriteDiscount.spriteName = "discount_" + shopDB.m_ItemCode;
            }
        }
    }

    //! 구입(상세보기) 버튼 처리
    public void OnBuy()
    {
        // The platform type is read from PlayerPrefs, with -1 as the default when none is stored.
        // Only the guest value blocks the purchase with a warning.
        ShareType.E_PLATFORM_TYPE platformType = (ShareType.E_PLATFORM_TYPE)PlayerPrefs.GetInt(PlayerPrefsProp.PlatformType, -1);        
        if (ShareType.E_PLATFORM_TYPE.E_PLATFORMTYPE_GUEST == platformType)
        {
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GUEST_DIA_WARNING), null);
        }
        else
        {
            // Non-guest accounts hand the stored entry to the callback given to the last
            // successful Set.
            m_CallbackFunc(m_ShopDB);
        }        
    }
}

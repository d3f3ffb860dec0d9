/*
 * Shows one shop offer for extending or restocking an owned item, and asks for confirmation before
 * acting on it. Set stores the shop record, the item data and the callback. It then fills in the
 * amount or added-days label, the button text and the cost labels. Throwable items show a count
 * and a buy label, and other items show a period and an extend label. OnExtend builds a
 * confirmation text from the same two cases and gives CallbackExtend to the message box, which
 * passes the stored shop record to the callback.
 */
using System;
using UnityEngine;

public class ListItem_Goods_Buy : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------
    // Inspector
    //----------------------------------------------------------------------------------------------
    [SerializeField]
    private UILabel m_AddDays;
    [SerializeField]
    private UILabel m_Cost;
    [SerializeField]
    private UILabel m_SaleCost;
    [SerializeField]
    private UILabel m_BtnLabel;
    [SerializeField]
    private UISprite m_CostType;

    private ShopItemDB m_ShopDB;
    private ItemTableData m_Data;
    /// <summary>
    /// Supplied by the caller through Set and invoked only from CallbackExtend, after the message
    /// box confirms.
    /// </summary>
    private Action<ShopItemDB> m_ExtendFunc;

    void OnDestroy()
    {
        m_AddDays = null;
        m_Cost = null;
        m_SaleCost = null;
        m_BtnLabel = null;
        m_CostType = null;

        m_ShopDB = null;
        m_ExtendFunc = null;
    }

    public void Set(ShopItemDB shopDB, ItemTableData data, Action<ShopItemDB> extendFunc)
    {
        m_ShopDB = shopDB;
        m_Data = data;
        m_ExtendFunc = extendFunc;
        // Set reads data, shopDB, m_AddDays, m_CostType and m_Cost without null checks; only
        // m_BtnLabel and m_SaleCost are checked before use.
        if (data.m_Group1 == (byte)ItemGroupOne.WeaponThrow)
        {
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_AMOUNT_NOTI), m_ShopDB.m_Count);
            if (null != m_BtnLabel)
            {
                m_BtnLabel.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_INVENTORY_BTN_BUY);
            }
        }
        else
        {
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_ADDDAY), m_ShopDB.m_byPeriod);
            if (null != m_BtnLabel)
            {
                m_BtnLabel.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_INVENTORY_BTN_EXTEND);
            }
        }

        m_CostType.spriteName = Util.GetImgNameByCostType(m_ShopDB.m_ExtendCostType);
        float fCost = m_ShopDB.m_ExtendCost;
        m_Cost.text = Util.GetCostNoti(m_ShopDB.m_ExtendCostType, fCost);

        if (null != m_SaleCost)
        {
            // The discount rate is scaled by 0.01, so a rate of 20 becomes 0.2, which is then
            // formatted with the extend cost type.
            fCost = m_ShopDB.m_byDiscountRate * 0.01f;
            m_SaleCost.text = Util.GetCostNoti(m_ShopDB.m_ExtendCostType, fCost);
        }
    }

    public void OnExtend()
    {
        if (null == m_ExtendFunc || null == m_Data)
        {
            return;
        }

        string strResult = string.Empty;
        // The same throwable test as in Set picks the text: a quantity for throwables, an
        // extension period for everything else.
        if (m_Data.m_Group1 == (byte)ItemGroupOne.WeaponThrow)
        {
            strResult = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_POPUP_INVEN_QUANTITY),
                ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line),
                m_ShopDB.m_Count);
        }
        else
        {
            strResult = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_POPUP_INVEN_EXTEND_PERIOD),
                ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line),
                m_ShopDB.m_byPeriod);
        }

        if (string.IsNullOrEmpty(strResult))
        {
            return;
        }

        Messagebox.Instance.Show(strResult, CallbackExtend);
    }

    private void CallbackExtend()
    {
        m_ExtendFunc(m_ShopDB);
    }
}

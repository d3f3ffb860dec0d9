/*
 * Shows one shop offer with its amount or period and its price, and forwards a buy press to a
 * callback supplied by the caller. Set hides the advertisement object and stores the record, the
 * item data and both callbacks. It then picks the label: a count for the throw category, an
 * unlimited text for infinite items, and added days otherwise. RefreshAD switches between the
 * advertisement and buy objects, depending on whether the given value is the shop placement id and
 * its advertisement record is active. OnAdvertisement only checks whether its callback is set.
 */
using System;
using UnityEngine;

public class ListItem_Goods_Shop : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------
    // Inspector
    //----------------------------------------------------------------------------------------------
    [SerializeField]
    private UILabel m_AddDays;
    [SerializeField]
    private UILabel m_Cost;
    [SerializeField]
    private UISprite m_CostType;
    [SerializeField]
    private GameObject m_BuyObj;
    [SerializeField]
    private GameObject m_ADObj;

    private ShopItemDB m_ShopDB;
    private ItemTableData m_Data;
    private Action<ShopItemDB> m_BuyFunc;
    private Action<int> m_ADFunc;

    void OnDestroy()
    {
        m_AddDays = null;
        m_Cost = null;
        m_CostType = null;
        m_BuyObj = null;
        m_ADObj = null;

        m_ShopDB = null;
        m_BuyFunc = null;
        m_ADFunc = null;
    }

    public void Set(ShopItemDB shopDB, ItemTableData data, Action<ShopItemDB> buyFunc, Action<int> adFunc = null)
    {
        // 광고 주석처리
        if (null != m_ADObj)
        {
            m_ADObj.SetActive(false);
        }
        m_ShopDB = shopDB;
        m_Data = data;
        m_BuyFunc = buyFunc;
        m_ADFunc = adFunc;

        // The category is read from the shop record and tested before the infinity flag, so a
        // throw offer shows its count even if the item data is marked infinite.
        if (m_ShopDB.m_Category == ShopDBCategory.Throw)
        {
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_AMOUNT_NOTI), m_ShopDB.m_Count);
        }
        else if (data.m_IsInfinity)
        {
            m_AddDays.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_REMAINTIME_INFI);
        }
        else
        {
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_ADDDAY), m_ShopDB.m_byPeriod);
        }

        m_CostType.spriteName = Util.GetImgNameByCostType(m_ShopDB.m_CostType);
        // The displayed price comes from m_ExtendCost, while its currency sprite and format come
        // from m_CostType.
        float fCost = m_ShopDB.m_ExtendCost;
        m_Cost.text = Util.GetCostNoti(m_ShopDB.m_CostType, fCost);
    }

    private void RefreshAD(object InData)
    {
        // 광고 주석처리
        if (null == m_ADObj)
        {
            return;
        }

        // 체크
        if (InData == null ||
            (InData is AdvertisementMgr.ADPlacementID == false))
        {
            m_ADObj.SetActive(false);
            m_BuyObj.SetActive(true);
            return;
        }

        AdvertisementMgr.ADPlacementID TheID = (AdvertisementMgr.ADPlacementID)InData;
        // Any placement id other than shopAD also falls back to the buy view without changing the
        // labels.
        if (TheID != AdvertisementMgr.ADPlacementID.shopAD)
        {
            m_ADObj.SetActive(false);
            m_BuyObj.SetActive(true);
            return;
        }

        // 해당 ID를 이용해 어드밴티이즈먼트 가져오기
        AdvertiseDB TheDB = ClassSingleton<AdvertisementMgr>.Instance.GetAdvertisement(TheID);
        // A missing or inactive advertisement restores the normal price and added-days text, which
        // undoes anything the active branch wrote earlier.
        if (null == TheDB || !TheDB.m_isActivate)
        {
            float fCost = m_ShopDB.m_ExtendCost;
            m_Cost.text = Util.GetCostNoti(m_ShopDB.m_CostType, fCost);
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_ADDDAY), m_ShopDB.m_byPeriod);

            m_ADObj.SetActive(false);
            m_BuyObj.SetActive(true);
        }
        else
        {
            // An active advertisement shows one added day and a free-price text in place of the
            // cost, and shows the advertisement object instead of the buy object.
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_ADDDAY), 1);
            m_Cost.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_DETAIL_AD_FREE);

            m_ADObj.SetActive(true);
            m_BuyObj.SetActive(false);
        }
    }

    public void OnBuy()
    {
        // OnBuy does nothing until Set has stored a callback.
        if (null == m_BuyFunc)
        {
            return;
        }

        m_BuyFunc(m_ShopDB);
    }

    public void OnAdvertisement()
    {
        // 광고 주석처리
        if (null == m_ADFunc)
        {
            return;
        }
    }
}

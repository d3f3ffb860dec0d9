/*
 * Shows the gacha buy button and starts a gacha purchase. Start reads the gacha shop list at index
 * 1, caches its first entry and formats the button label with its diamond cost; RefreshLabel
 * simply runs Start again. OnBuyBtn checks the player's diamonds and raises NOT_ENOUGH_COST when
 * short. Otherwise it opens a confirm box, whose callback marks the gacha ready in ItemManager and
 * sends BuyItem.
 */
using UnityEngine;
using Nettention.Proud;
using System.Collections.Generic;
using System;

public class Shop_GachaBottomRight : UIBase
{

    [SerializeField]
    private UILabel m_GachaBtnLabel;

    private const int m_GachaItemIdx = 1;

    private ShopItemDB m_ShopItemDB;

    void OnDestroy()
    {
        m_GachaBtnLabel = null;
    }

    void Start()
    {
        List<ShopItemDB> dbs = ClassSingleton<ItemManager>.Instance.GetShopItemDBList(ShopDBCategory.Gacha, m_GachaItemIdx);
        // A missing or empty list blanks the label and keeps the cached entry. On the first run
        // that entry stays null, so OnBuyBtn returns at once.
        if (null == dbs || 1 > dbs.Count)
        {
            m_GachaBtnLabel.text = string.Empty;
            return;
        }

        m_ShopItemDB = dbs[0];
        m_GachaBtnLabel.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_GACHA_BTN),
                                            Util.GetCostNoti(ShopCostType.Dia, m_ShopItemDB.m_fCost));
    }

    #region RefreshUI

    public override void RefreshLabel()
    {
        Start();
    }

    #endregion RefreshUI

    #region Callback
    public void OnBuyBtn()
    {
        if (null == m_ShopItemDB)
            return;

        int currDia = ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetDia();
        // The float cost is cut to an int before it is compared with the diamond count.
        if ((int)m_ShopItemDB.m_fCost > currDia)
        {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
            return;
        }

        ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(m_ShopItemDB.m_ItemCode);
        if (null == itemData)
            return;

        string msg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_BUY_QUESTION), ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));
        Messagebox.Instance.Show(msg, CallbackBuyItem);
    }

    private void CallbackBuyItem()
    {
        // The ready flag is set before the BuyItem request is sent.
        ClassSingleton<ItemManager>.Instance.SetSaveGachaReady(true);

        WaitProgress.Instance.Show();
        NetworkClient.Instance.GetProxy().BuyItem(HostID.HostID_Server, RmiContext.SecureReliableSend, m_ShopItemDB.m_ShopNo);
    }
    #endregion Callback
}

/*
 * Shows two fixed coin products, a plain coin and a jackpot coin, and starts buying them with
 * diamonds. RefreshLabel runs from Start. It looks up item table data and Coin-category shop
 * entries at indices 2 and 3, caches the entries and fills the name, description and cost labels.
 * Each buy handler compares the cached cost with the player's diamonds and raises NOT_ENOUGH_COST
 * when short. Otherwise it opens a confirm box, whose callback shows the wait indicator and sends
 * BuyCoin with that entry's shop number.
 */
using UnityEngine;
using Nettention.Proud;

public class Shop_CoinCenter : UIBase
{
    [SerializeField]
    private UILabel m_CoinNameLabel;
    [SerializeField]
    private UILabel m_CoinDescLabel;
    [SerializeField]
    private UILabel m_CoinCostLabel;
    [SerializeField]
    private UILabel m_JackpotNameLabel;
    [SerializeField]
    private UILabel m_JackpotDescLabel;
    [SerializeField]
    private UILabel m_JackpotCostLabel;

    /// <summary>
    /// Each index is the key for both the item table and the Coin shop category.
    /// </summary>
    private const int m_CoinItemIdx = 2;
    private const int m_JackpotItemIdx = 3;
    private ShopItemDB m_CoinDB;
    private ShopItemDB m_JackpotDB;

    void OnDestroy()
    {
        m_CoinNameLabel = null;
        m_CoinDescLabel = null;
        m_CoinCostLabel = null;
        m_JackpotNameLabel = null;
        m_JackpotDescLabel = null;
        m_JackpotCostLabel = null;

        m_CoinDB = null;
        m_JackpotDB = null;
    }

    void Start()
    {
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        ItemTableData coinItemData = ClassSingleton<ItemManager>.Instance.GetItemData(m_CoinItemIdx);
        ItemTableData jackpotItemData = ClassSingleton<ItemManager>.Instance.GetItemData(m_JackpotItemIdx);
        // Both cached entries are overwritten before the null check below, so a failed lookup also
        // replaces what an earlier refresh cached.
        m_CoinDB = ClassSingleton<ItemManager>.Instance.GetMainShopItemDB(ShopDBCategory.Coin, m_CoinItemIdx);
        m_JackpotDB = ClassSingleton<ItemManager>.Instance.GetMainShopItemDB(ShopDBCategory.Coin, m_JackpotItemIdx);

        // If any of the four lookups returns null, every label keeps its previous text.
        if (null == coinItemData || null == jackpotItemData || null == m_CoinDB || null == m_JackpotDB)
            return;

        m_CoinNameLabel.text = ClassSingleton<LanguageManager>.Instance.Get(coinItemData.m_Name1Line);
        m_CoinDescLabel.text = ClassSingleton<LanguageManager>.Instance.Get(coinItemData.m_Desc);
        m_CoinCostLabel.text = Util.GetCostNoti(ShopCostType.Dia, m_CoinDB.m_fCost);

        m_JackpotNameLabel.text = ClassSingleton<LanguageManager>.Instance.Get(jackpotItemData.m_Name1Line);
        m_JackpotDescLabel.text = ClassSingleton<LanguageManager>.Instance.Get(jackpotItemData.m_Desc);
        m_JackpotCostLabel.text = Util.GetCostNoti(ShopCostType.Dia, m_JackpotDB.m_fCost);
    }

    public void OnBuyCoin()
    {
        int currDia = ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetDia();
        // The float cost is cut to an int before comparing: a cost of 10.9 against 10 diamonds
        // gives 10 > 10, which is false, so the confirm box opens.
        if ((int)m_CoinDB.m_fCost > currDia)
        {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
            return;
        }

        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_BUY_COIN), CallbackBuyCoin);
    }

    public void OnBuyJackpotCoin()
    {
        int currDia = ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetDia();
        if ((int)m_JackpotDB.m_fCost > currDia)
        {
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.NOT_ENOUGH_COST, ShopCostType.Dia);
            return;
        }

        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_POPUP_SHOP_BUY_JACKPOT), CallbackBuyJackpotCoin);
    }

    private void CallbackBuyCoin()
    {
        WaitProgress.Instance.Show();
        // Both callbacks send the same BuyCoin request; only the shop number differs.
        NetworkClient.Instance.GetProxy().BuyCoin(HostID.HostID_Server, RmiContext.SecureReliableSend, m_CoinDB.m_ShopNo);
    }

    private void CallbackBuyJackpotCoin()
    {
        WaitProgress.Instance.Show();
        NetworkClient.Instance.GetProxy().BuyCoin(HostID.HostID_Server, RmiContext.SecureReliableSend, m_JackpotDB.m_ShopNo);
    }
}

/*
 * Shows an item's picture, name, description and remaining time, plus a bottom section chosen by a
 * DetailPopupType mode: shop buy entries, sale entries, a scrolling list of owned period copies,
 * or a plain view. Show fills the popup from a WeaponUi or a ListItem_Item and then registers it.
 * After that, the five item events listed in Awake call RefreshUI, which derives the mode again
 * from the current inventory record. Buy, use and delete actions send requests through the network
 * proxy and show the wait indicator. CoLoadInven builds the owned-copy list once with six reusable
 * cards; later refreshes only refill and re-sort it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_ItemDetail : PopupBase
{
    [SerializeField]
    private UITexture                       m_ItemTexture;
    [SerializeField]
    private UILabel                         m_ItemName;
    [SerializeField]
    private UILabel                         m_ExplainMain;
    [SerializeField]
    private UILabel                         m_RemainTime;

    [SerializeField]
    private GameObject[]                    m_ModeObjs;
    [SerializeField]
    private GameObject                      m_DeleteBtnObj;

    [SerializeField]
    private ListItem_Goods_Buy[]            m_BuyItems;
    [SerializeField]
    private ListItem_Goods_Buy[]            m_SaleItems;

    [SerializeField]
    private UIScrollView                    m_ScrollView;
    [SerializeField]
    private UIWrapContent                   m_WrapContent;

    /// <summary>
    /// Table row of the shown item. It is null after a failed Set, which makes RefreshUI and
    /// RefreshLabel do nothing.
    /// </summary>
    private ItemTableData                   m_Data;
    /// <summary>
    /// Inventory record for m_Data's item code, or null when the item is not owned; this null check
    /// decides the buy mode and the delete button.
    /// </summary>
    private InvenDB                         m_InvenDB;

    private DetailPopupType                 m_Type;

    /// <summary>
    /// False until CoLoadInven finishes; it chooses between the full build and the lighter
    /// RefreshInvenListUI refill.
    /// </summary>
    private bool                            m_IsInit;

    private List<PeriodItemDB>              m_InvenList = new List<PeriodItemDB>();

    /// <summary>
    /// Number of list cards built, and the smallest number of indices the wrap content covers, so
    /// short lists still fill six slots.
    /// </summary>
    private const int                       m_MinItemCount = 6;
    /// <summary>
    /// Below this many owned copies, dragging is turned off when the list fits.
    /// </summary>
    private const int                       m_MinMoveCount = 4;

    // ----------------------------------------------------------------------------------------------------

    private void Awake()
    {
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, 		    OnRefreshUI);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_PERIOD_ITEM, 		    OnRefreshUI);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_PERIOD_ITEM, 		    OnRefreshUI);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_COUNT_ITEM,   		OnRefreshUI);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_COUNT_ITEM,	 		OnRefreshUI);
    }

    // ----------------------------------------------------------------------------------------------------

    protected override void OnDestroy()
    {
        // Removes exactly the five listeners added in Awake, so the events no longer reach a
        // destroyed popup.
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM,       OnRefreshUI);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_PERIOD_ITEM, 		OnRefreshUI);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_PERIOD_ITEM,         OnRefreshUI);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_COUNT_ITEM, 		OnRefreshUI);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_COUNT_ITEM, 		OnRefreshUI);

        m_ItemTexture           = null;
        m_ItemName              = null;
        m_ExplainMain           = null;
        m_RemainTime            = null;

        Util.DestroyArray<GameObject>(ref m_ModeObjs);
        m_DeleteBtnObj          = null;
        Util.DestroyArray<ListItem_Goods_Buy>(ref m_BuyItems);
        Util.DestroyArray<ListItem_Goods_Buy>(ref m_SaleItems);
        m_ScrollView            = null;
        m_WrapContent           = null;
        
        m_Data                  = null;
        m_InvenDB               = null;

        Util.DestroyList<PeriodItemDB>(ref m_InvenList);

        base.OnDestroy();
    }

    // ----------------------------------------------------------------------------------------------------

    private void FixedUpdate()
    {
        // 비활성화 상태에서 사용하지 않는 일부 함수 최적화
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Keeps the remaining-time countdown current on each physics step while the popup is
        // active.
        RefreshRemainTime();
    }

    // ------------------------------------------------------------
    // ui
    // ------------------------------------------------------------
    public void Show(DetailPopupType type, WeaponUi InData)
    {
        Set(type, InData);

        // Set runs before Regist, so the content is filled before the popup is registered.
        Regist();
    }

    // ------------------------------------------------------------
    // ui
    // ------------------------------------------------------------
    public void Show(DetailPopupType type, ListItem_Item itemData) {
        Set(type, itemData);

        Regist();
    }

	protected override void Open()
	{
        base.Open();

    }

    public void Hide()
    {        
        Close();
    }

    private void Set(DetailPopupType type, WeaponUi InData)
    {
        // All mode sections start hidden; if the lookups below fail, they stay hidden and m_Data
        // stays null.
        for (int i = 0; i < m_ModeObjs.Length; ++i)
        {
            m_ModeObjs[i].SetActive(false);
        }

        m_Data = null;
        m_InvenDB = null;
        // Only a weapon backed by an inventory record can be shown; any other input leaves the
        // popup empty.
        if (null == InData || !InData.IsInvenDB()) return;

        int itemIndex = InData.GetItemCode();
        m_Data = ClassSingleton<ItemManager>.Instance.GetItemData(itemIndex);
        if (null == m_Data) return;

        m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

        // Unlimited items always use InfiItemMode, whatever type the caller asked for.
        if (m_Data.m_IsInfinity)
        {
            m_Type = DetailPopupType.InfiItemMode;
        }
        else
        {
            m_Type = type;
        }

        m_ItemTexture.mainTexture = InData.GetTexture();
        m_ItemName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
        m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

        // RefreshRemainTime runs before RefreshBottomUI sets the label's active state, so it reads
        // the state left from the previous show; FixedUpdate updates the text on the next step.
        RefreshRemainTime();
        RefreshBottomUI();
    }

    private void Set(DetailPopupType type, ListItem_Item InData)
    {
        for (int i = 0; i < m_ModeObjs.Length; ++i)
        {
            m_ModeObjs[i].SetActive(false);
        }

        m_Data = null;
        m_InvenDB = null;
        if (null == InData) return;

        // This overload looks the item up by the list item's unique index rather than by its item
        // code.
        int itemIndex = InData.GetUniqueIndex();
        m_Data = ClassSingleton<ItemManager>.Instance.GetItemData(itemIndex);
        if (null == m_Data) return;

        m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

        if (m_Data.m_IsInfinity)
        {
            m_Type = DetailPopupType.InfiItemMode;
        }
        else
        {
            m_Type = type;
        }

        m_ItemTexture.mainTexture       = InData.m_TextureMain.mainTexture;
        m_ItemName.text                 = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
        m_ExplainMain.text              = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

        RefreshRemainTime();
        RefreshBottomUI();
    }

    // ----------------------------------------------------------------------------------------------------

    private void RefreshUI()
    {
        for (int i = 0; i < m_ModeObjs.Length; ++i)
        {
            m_ModeObjs[i].SetActive(false);
        }

        if (null == m_Data) return;

        // Reloads the record, since the event that triggered this refresh may have changed or
        // removed it.
        m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

        int iPeriodCount = 0;
        if(null != m_InvenDB)
        {
            iPeriodCount = m_InvenDB.m_PeriodCount;
        }
        
        // With no owned copies, a missing or extendable record gives BuyMode, and a record with
        // m_bExtend false gives NotExtendMode; any positive m_PeriodCount gives InvenMode.
        if (0 == iPeriodCount)
        {
            if (null == m_InvenDB || true == m_InvenDB.m_bExtend)
            {
                m_Type = DetailPopupType.BuyMode;
            }
            else
            {
                m_Type = DetailPopupType.NotExtendMode;
            }
        }
        else
        {
            m_Type = DetailPopupType.InvenMode;
        }

        // Unlimited items override whatever mode was derived above.
        if (m_Data.m_IsInfinity)
        {
            m_Type = DetailPopupType.InfiItemMode;
        }

        RefreshBottomUI();
    }

    public override void RefreshLabel()
    {
        if (m_Data == null) {
            return;
        }

        m_ItemName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
        m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);
        RefreshBottomUI();
    }

    private void RefreshRemainTime()
    {
        // Skips the work when nothing is owned or when the label is hidden in the current mode.
        if (null == m_InvenDB || !m_RemainTime.gameObject.activeSelf)
        {
            return;
        }

        int iRemainTime = m_InvenDB.GetRemainTime();
        // A remaining time of int.MaxValue clears the label instead of being formatted.
        if (iRemainTime == int.MaxValue)
        {
            m_RemainTime.text = string.Empty;
            return;
        }

        m_RemainTime.text = Util.GetStringItemRemainTime(iRemainTime, false);
    }

    private void RefreshBottomUI()
    {
        // The delete button shows when nothing is owned, or when the record is extendable and its
        // remaining time is zero or less.
        bool bDeleteBtn = ((null == m_InvenDB) || (m_InvenDB.m_bExtend && 0 >= m_InvenDB.GetRemainTime()));
        m_DeleteBtnObj.SetActive(bDeleteBtn);

        switch (m_Type)
        {
            case DetailPopupType.BuyMode:
                m_RemainTime.gameObject.SetActive(true);

                List<ShopItemDB> buylist = ClassSingleton<ItemManager>.Instance.GetShopItemDBList(m_Data.m_GroupShop, m_Data.m_ItemCode);
                // Slots beyond the shop list are hidden; only the first buylist.Count slots are
                // set and shown.
                for(int i = 0; i < m_BuyItems.Length; i++)
                {
                    if(i < buylist.Count)
                    {
                        m_BuyItems[i].gameObject.SetActive(true);
                        m_BuyItems[i].Set(buylist[i], m_Data, OnBuy);
                    }
                    else
                    {
                        m_BuyItems[i].gameObject.SetActive(false);
                    }
                }
                break;

            case DetailPopupType.SaleMode:
                m_RemainTime.gameObject.SetActive(true);

                // Sale slots are filled in list order up to the shorter of the two lengths, and
                // their active state is left as it is.
                List<ShopItemDB> salelist = ClassSingleton<ItemManager>.Instance.GetShopItemDBList(m_Data.m_GroupShop, m_Data.m_ItemCode);
                for(int i = 0; i < m_SaleItems.Length; i++)
                {
                    if(i < salelist.Count)
                    {
                        m_SaleItems[i].Set(salelist[i], m_Data, OnBuy);
                    }
                }
                break;

            case DetailPopupType.InvenMode:
                m_RemainTime.gameObject.SetActive(true);

                // The first visit to this mode loads the card prefab and builds the list; later
                // visits only refill the list and reset the scroll position.
                if (m_IsInit)
                {
                    this.StartCoroutine(RefreshInvenListUI(false));
                }
                else
                {
                    this.StartCoroutine(CoLoadInven());
                }
                break;

            default:
                m_RemainTime.gameObject.SetActive(false);
                break;
        }

        // Indexes the section array by the enum value, so m_ModeObjs needs one entry per
        // DetailPopupType value, in declaration order.
        m_ModeObjs[(int)m_Type].SetActive(true);
    }

    public void OnClose()
    {
        Hide();
    }

    private void OnRefreshUI(object message)
    {
        // 비활성화 상태에서는 사용하지 않는 일부 함수 최적화
        if (!gameObject.activeSelf)
        {
            return;
        }

        RefreshUI();
    }

    public void OnBuy(ShopItemDB shopDB)
    {
        // Sends the shop entry's item code and period. This method shows the wait indicator but
        // does not hide it.
        WaitProgress.Instance.Show();

        var periodInfo       = new ShareType.S_PERIOD_ITEM_BASE_INFO();
        periodInfo.nItemCode = shopDB.m_ItemCode;
        periodInfo.byPeriod  = shopDB.m_byPeriod;

        NetworkClient.Instance.GetProxy().ExtendActivateItem(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, periodInfo);
    }

    public void OnUse(PeriodItemDB periodItemDB)
    {
        // Has the same request shape as OnBuy, but is built from an owned period copy and sent as
        // ActivatePeriodItem; list cards reach it through ChangeCard.
        WaitProgress.Instance.Show();

        var periodInfo = new ShareType.S_PERIOD_ITEM_BASE_INFO();
        periodInfo.nItemCode = periodItemDB.m_ItemCode;
        periodInfo.byPeriod  = periodItemDB.m_byPeriod;

        NetworkClient.Instance.GetProxy().ActivatePeriodItem(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, periodInfo);
    }

    public void OnDeleteItem()
    {
        // The confirmation text is formatted with the displayed item name, and only the confirm
        // answer runs CallbackDeleteItem.
        string strMsg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_POPUP_INVEN_DELETE_ITEM), m_ItemName.text);
        Messagebox.Instance.Show(strMsg, CallbackDeleteItem, (System.Action)null);
    }

    private void CallbackDeleteItem()
    {
        WaitProgress.Instance.Show();

        NetworkClient.Instance.GetProxy().DeleteActivateItem(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, m_Data.m_ItemCode);

        // Closes right after sending, without waiting for the server reply.
        Hide();
    }

    private IEnumerator CoLoadInven()
    {
        WaitProgress.Instance.Show();
        // The card prefab must be loaded before MakeListPrefabs fetches it from ResourceLoader.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Goods_Inven"));

        yield return StartCoroutine(RefreshInvenList());

        WaitProgress.Instance.Hide();
        // Set only after the list is built, so later InvenMode refreshes take the
        // RefreshInvenListUI path.
        m_IsInit = true;
    }

    private IEnumerator RefreshInvenList()
    {
        if (null == m_WrapContent)
        {
            yield break;
        }

        // If the item has no period dictionary, the list stays empty and the coroutine ends before
        // any cards are built.
        m_InvenList.Clear();

        Dictionary<byte, PeriodItemDB> dict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_Data.m_ItemCode);
        if (dict == null)
        {
            yield break;
        }

        WaitProgress.Instance.Show();
        // Yielding a non-null value waits one frame, which gives the wait indicator a chance to
        // appear before the rebuild.
        yield return true;

        m_InvenList.Clear();
        foreach (PeriodItemDB periodDB in dict.Values)
        {
            m_InvenList.Add(periodDB);
        }

        m_InvenList.Sort(new PeriodItemSort());

        m_WrapContent.minIndex = 0;
        // With 3 copies, maxIndex becomes 5, so indices 3 to 5 reach ChangeCard out of range and
        // get empty cards; with 9 copies, maxIndex is 8.
        if (m_MinItemCount > m_InvenList.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_InvenList.Count - 1;
        }

        yield return StartCoroutine(MakeListPrefabs());

        // The callback is attached after the cards exist; SortAlphabetically then orders them by
        // name, which is why each card name ends in its index.
        m_WrapContent.onInitializeItem = ChangeCard;
        m_WrapContent.SortAlphabetically();

        m_ScrollView.ResetPosition();
        // With fewer than four copies, the scroll view stops dragging when the content fits.
        if (m_InvenList.Count < m_MinMoveCount)
        {
            m_ScrollView.disableDragIfFits = true;
        }
        else
        {
            m_ScrollView.disableDragIfFits = false;
        }

        WaitProgress.Instance.Hide();
    }

    private IEnumerator MakeListPrefabs()
    {
        GameObject prefabObj = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Goods_Inven");
        if (null != prefabObj)
        {
            Transform parent = m_WrapContent.transform;
            GameObject newObj = null;

            // Always builds six cards, however many copies exist; the wrap content reuses them as
            // the view scrolls.
            for (int i = 0; i < m_MinItemCount; ++i)
            {
                newObj = Instantiate(prefabObj, Vector3.zero, Quaternion.identity);
                if (null != newObj)
                {
                    // The index suffix gives each card a distinct name, so the alphabetical sort
                    // keeps them in build order.
                    newObj.name = string.Format("{0}_{1}", newObj.name, i);
                    newObj.transform.parent = parent;
                    newObj.transform.localPosition = Vector3.zero;
                    newObj.transform.localRotation = Quaternion.identity;
                    newObj.transform.localScale = Vector3.one;

                    StartCoroutine(Util.CoApplyAtlas(newObj, this));
                }
            }
        }

        yield break;
    }

    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
        {
            return;
        }

        ListItem_Goods_Inven item = InItemObj.GetComponent<ListItem_Goods_Inven>();
        if (null == item)
        {
            return;
        }

        int iRealIndex = InRealIndex;
        // A real index outside the list clears the card, which is how the padding slots past the
        // owned copies show empty.
        if (null == m_InvenList || 0 > iRealIndex || m_InvenList.Count <= iRealIndex) {
            item.Set(null, null, null);
        } else {
            item.Set(m_InvenList[iRealIndex], m_Data, OnUse);
        }
    }

    /// <summary>
    /// Refills the list like RefreshInvenList but builds no cards. InMoveless true keeps the
    /// current card positions; false re-sorts them and scrolls back to the start.
    /// </summary>
    private IEnumerator RefreshInvenListUI(bool InMoveless)
    {
        if (null == m_WrapContent)
        {
            yield break;
        }

        m_InvenList.Clear();
        
        Dictionary<byte, PeriodItemDB> dict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_Data.m_ItemCode);
        if (dict == null)
        {
            yield break;
        }

        WaitProgress.Instance.Show();
        yield return true;

        m_InvenList.Clear();
        foreach (PeriodItemDB periodDB in dict.Values)
        {
            m_InvenList.Add(periodDB);
        }

        m_InvenList.Sort(new PeriodItemSort());

        m_WrapContent.minIndex = 0;
        if (m_MinItemCount > m_InvenList.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_InvenList.Count - 1;
        }

        if (InMoveless)
        {
            m_WrapContent.SortBasedMoveless();
        }
        else
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }

        // Waits one more frame before hiding the wait indicator.
        yield return true;
        WaitProgress.Instance.Hide();
    }
}

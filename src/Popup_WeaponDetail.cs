/*
 * Shows a detail popup for a weapon item: its name, description, stat labels and bars, a
 * remaining-time label, and a bottom panel that depends on the mode. Set fills the texts and stats
 * from ItemManager and WeaponPVManager and chooses the mode; Open then draws the time and the
 * bottom panel. Buy, use and delete send requests through the network proxy while WaitProgress
 * shows. Item refresh events re-read the inventory record and recompute the mode. In inventory
 * mode, a wrap-content list of period items is built once from an asset bundle prefab and is
 * re-sorted on later refreshes.
 */
#pragma warning disable 414, 219
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class Popup_WeaponDetail : PopupBase
{
    [SerializeField] private UITexture      m_WeaponTexture;
    [SerializeField] private UILabel        m_WeaponName;
    [SerializeField] private UILabel        m_ExplainMain;
    /// <summary>
    /// Labels are indexed by WeaponStatusUI value; the progress bars share that index and may be
    /// fewer.
    /// </summary>
    [SerializeField] private UILabel[]      m_WeaponStatus;
    [SerializeField] private UIProgressBar[]      m_WeaponStatusProgress;
    [SerializeField] private TweenPosition  m_StatusTween;
    [SerializeField] private TweenPosition  m_ExplainTween;

    [SerializeField] private UILabel        m_RemainTime;

    /// <summary>
    /// Indexed by the byte value of DetailPopupType; RefreshBottomUI activates only the entry for
    /// the current mode, so the array must cover every mode in use.
    /// </summary>
    [SerializeField] private GameObject[]   m_ModeObjs;
    [SerializeField] private GameObject     m_DeleteBtnObj;

    /// <summary>
    /// Buy slots are filled in order from the shop list, and slots beyond it are hidden.
    /// </summary>
    [SerializeField] private ListItem_Goods_Buy[]  m_BuyItems;
    [SerializeField] private ListItem_Goods_Buy[]  m_SaleItems;

    [SerializeField] private UIScrollView   m_ScrollView;
    [SerializeField] private UIWrapContent m_WrapContent;

    /// <summary>
    /// The item table row, the player's inventory record for it (null if the item is not held), and
    /// the bottom-panel mode.
    /// </summary>
    ItemTableData m_Data;
    InvenDB m_InvenDB;
    DetailPopupType         m_Type;

    /// <summary>
    /// Sorted period items that back the wrap-content rows in inventory mode.
    /// </summary>
    List<PeriodItemDB> m_InvenList = new List<PeriodItemDB>();
    /// <summary>
    /// Set once the first CoLoadInven finishes; later inventory refreshes only re-sort the existing
    /// rows.
    /// </summary>
    bool    m_IsInit;
    /// <summary>
    /// Sets both the number of row prefabs and the minimum index span; for example, 3 items still
    /// give indices 0 to 5, and ChangeCard blanks the extra rows.
    /// </summary>
    const int m_MinItemCount = 6;
    /// <summary>
    /// Below this many items, dragging is disabled whenever the list fits the view.
    /// </summary>
    const int m_MinMoveCount = 4;
    /// <summary>
    /// True while the status and explain panels sit at their tween start; OnDisplayInfo flips it.
    /// </summary>
    bool IsDisplayStatus = true;
    #region MonoBehaviour functions
    void Awake()
    {
        // All three events lead to the same refresh; the listeners are removed in OnDestroy.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshUI);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_PERIOD_ITEM, OnRefreshUI);
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_PERIOD_ITEM, OnRefreshUI);
    }

    protected override void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, OnRefreshUI);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_PERIOD_ITEM, OnRefreshUI);
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_PERIOD_ITEM, OnRefreshUI);

        m_WeaponTexture     = null;
        m_WeaponName        = null;
        m_ExplainMain       = null;
        Util.DestroyArray<UILabel>(ref m_WeaponStatus);
        Util.DestroyArray<UIProgressBar>(ref m_WeaponStatusProgress);
        m_StatusTween       = null;
        m_ExplainTween      = null;
        m_RemainTime        = null;

        Util.DestroyArray<GameObject>(ref m_ModeObjs);
        m_DeleteBtnObj      = null;

        Util.DestroyArray<ListItem_Goods_Buy>(ref m_BuyItems);
        Util.DestroyArray<ListItem_Goods_Buy>(ref m_SaleItems);

        m_ScrollView        = null;
        m_WrapContent       = null;

        m_Data              = null;
        m_InvenDB           = null;

        Util.DestroyList<PeriodItemDB>(ref m_InvenList);

        base.OnDestroy();
    }

    /// <summary>
    /// Recomputes the remaining time on each physics step while the popup is active, so the
    /// countdown stays current.
    /// </summary>
    void FixedUpdate()
    {
        if (gameObject.activeSelf == false)
            return;
        RefreshRemainTime();
    }
    #endregion MonoBehaviour functions

    public void Show(DetailPopupType type, WeaponUi InData)
    {
        // Set runs before Regist so the fields are filled before Open draws the bottom panel.
        Set(type, InData);
        Regist();
    }

    public void Show(DetailPopupType type, ListItem_Weapon weapondata)
    {
        Set(type, weapondata);
        Regist();
    }

    protected override void Open()
    {
        base.Open();

        RefreshRemainTime();
        RefreshBottomUI();
    }

    public void Hide()
    {
        // The tweens are pushed forward, reset to their beginning and disabled, so the next open
        // starts with the panels back in place; IsDisplayStatus is reset to match.
        if(m_StatusTween != null)
            m_StatusTween.PlayForward();

        if (m_ExplainTween != null)
            m_ExplainTween.PlayForward();

        //닫기전에 리셋..
        if (m_StatusTween != null)
            m_StatusTween.ResetToBeginning();

        if (m_ExplainTween != null)
            m_ExplainTween.ResetToBeginning();

        if (m_StatusTween != null)
            m_StatusTween.enabled = false;

        if (m_ExplainTween != null)
            m_ExplainTween.enabled = false;
        IsDisplayStatus = true;

        Close();
    }

    //InData는 삭제하지말 것..
    void Set(DetailPopupType type, WeaponUi InData)
    {
        // All mode objects are hidden first, so on any early return below, no bottom panel stays
        // visible.
        for (int i = 0; i < m_ModeObjs.Length; i++)
        {
            m_ModeObjs[i].SetActive(false);
        }

        // Only weapons backed by an inventory record are shown; otherwise the texts keep their
        // earlier values.
        if (null == InData || false == InData.IsInvenDB())
        {
            return;
        }

        int ItemCode        = InData.GetItemCode();
        m_Data              = ClassSingleton<ItemManager>.Instance.GetItemData(ItemCode);

        if (m_Data == null)
            return;

        m_InvenDB           = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

        //regular item
        if (true == m_Data.m_IsInfinity)
        {
            //무한 구매
            if (m_Data.m_Group1 == 9)
            {
                m_Type      = DetailPopupType.BuyMode;
            }
            //부정기 무한 기간제
            else
            {
                m_Type      = DetailPopupType.InfiItemMode;
            }
        }
        //consumption item
        else
        {
            // Only non-infinite items keep the caller's type; infinite ones were forced above to
            // BuyMode for group 9, or otherwise to InfiItemMode.
            m_Type = type;
        }

        m_WeaponTexture.mainTexture = InData.GetTexture();
        m_WeaponName.text   = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
        m_ExplainMain.text  = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

        //무기성능 
        WeaponPVData PvData = WeaponPVManager.Instance.GetWeaponPVData(m_Data.m_ItemCode);

        for (int i = 0; i < m_WeaponStatus.Length; i++)
        {
            // Each row shows the stat whose WeaponStatusUI value equals its index; for example,
            // row 2 shows the stat with value 2.
            m_WeaponStatus[i].text = Util.GetWeaponStatus(PvData, (WeaponStatusUI)(byte)i);

            // Labels past the end of the progress bar array get text but no bar.
            if (i < m_WeaponStatusProgress.Length)
            {
                m_WeaponStatusProgress[i].value = Util.GetWeaponStatusProgress(PvData, (WeaponStatusUI)(byte)i);
            }
        }
    }

    void Set(DetailPopupType type, ListItem_Weapon weaponData)
    {
        for (int i = 0; i < m_ModeObjs.Length; i++)
        {
            m_ModeObjs[i].SetActive(false);
        }

        if (null == weaponData)
        {
            return;
        }

        // Here the item code comes from the list item's unique index, and no inventory check is
        // made before the lookup.
        int ItemCode        = weaponData.GetUniqueIndex();
        m_Data              = ClassSingleton<ItemManager>.Instance.GetItemData(ItemCode);

        if (m_Data == null)
            return;

        m_InvenDB           = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

        //regular item
        if (true == m_Data.m_IsInfinity)
        {
            //무한
            if (m_Data.m_Group1 == 9)
            {
                // Unlike the WeaponUi overload, group 9 infinite items map to InfiCountMode here,
                // which shows the owned count.
                m_Type      = DetailPopupType.InfiCountMode;
            }
            //부정기 무한 기간제
            else
            {
                m_Type      = DetailPopupType.InfiItemMode;
            }
        }
        //consumption item
        else
        {
            m_Type = type;
        }

        m_WeaponTexture.mainTexture = weaponData.m_TextureMain.mainTexture;
        m_WeaponName.text   = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
        m_ExplainMain.text  = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

        //무기성능 
        WeaponPVData PvData = WeaponPVManager.Instance.GetWeaponPVData(m_Data.m_ItemCode);

        for (int i = 0; i < m_WeaponStatus.Length; i++)
        {
            m_WeaponStatus[i].text = Util.GetWeaponStatus(PvData, (WeaponStatusUI)(byte)i);

            if (i < m_WeaponStatusProgress.Length)
            {
                m_WeaponStatusProgress[i].value = Util.GetWeaponStatusProgress(PvData, (WeaponStatusUI)(byte)i);
            }
        }
    }

    void RefreshUI()
    {
        for (int i = 0; i < m_ModeObjs.Length; i++)
        {
            m_ModeObjs[i].SetActive(false);
        }

        // Re-reads the inventory record; if the item is no longer held, the popup closes instead
        // of redrawing.
        m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

        if (m_InvenDB == null)
        {
            Hide();
            return;
        }

        // Chooses the mode from the period count. With a count of 0, an extendable item goes to
        // BuyMode and any other goes to NotExtendMode; with a nonzero count, for example 3
        // periods, it goes to InvenMode.
        int PeriodCount = m_InvenDB.m_PeriodCount;

        if (PeriodCount == 0)
        {
            if (m_InvenDB.m_bExtend)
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

        // The infinite override is applied last, as in the WeaponUi overload, so group 9 goes to
        // BuyMode here even if the popup was opened from a ListItem_Weapon.
        if (true == m_Data.m_IsInfinity)
        {
            if (m_Data.m_Group1 == 9)
            {
                m_Type = DetailPopupType.BuyMode;
            }
            else
            {
                m_Type = DetailPopupType.InfiItemMode;
            }
        }

        RefreshBottomUI();
    }

    /// <summary>
    /// Re-fetches the localized name and description and redraws the bottom panel; this does
    /// nothing until Set has loaded an item.
    /// </summary>
    public override void RefreshLabel()
    {
        if (m_Data == null)
           return;

        m_WeaponName.text   = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
        m_ExplainMain.text  = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);
        RefreshBottomUI();
    }

    void RefreshRemainTime()
    {
        if (m_InvenDB == null)
            return;

        // Skipped when the current mode has hidden the label.
        if (m_RemainTime.gameObject.activeSelf == false)
            return;

        // For unused items, a single period shows its total days and several periods show the
        // count. Infinite items show nothing, and all others show GetRemainTime formatted.
        if (m_InvenDB.m_bNoneUse)
        {
            if (m_InvenDB.m_PeriodCount == 1)
            {
                m_RemainTime.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_UNUSE_ONE), m_InvenDB.m_PeriodTotalDay);
            }
            else
            {
                m_RemainTime.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_UNUSE_MANY), m_InvenDB.m_PeriodCount);
            }
        }
        else if (m_InvenDB.m_bInfinity)
        {
            m_RemainTime.text = string.Empty;
        }
        else
        {
            int nTime = m_InvenDB.GetRemainTime();

            m_RemainTime.text = Util.GetStringItemRemainTime(nTime, false);
        }
    }

    void RefreshBottomUI()
    {
        // The delete button shows when there is no record, or when the record is extendable and
        // has no time left. For example, a remaining time of 0 shows it and 120 hides it.
        bool bDelete = (m_InvenDB == null) || (m_InvenDB.m_bExtend && !(0 < m_InvenDB.GetRemainTime()));
        m_DeleteBtnObj.SetActive(bDelete);

        switch (m_Type)
        {
            case DetailPopupType.BuyMode:
                m_RemainTime.gameObject.SetActive(true);
                List<ShopItemDB> buyList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList(m_Data.m_GroupShop, m_Data.m_ItemCode);
                // If the shop has no entries, every slot is hidden. Otherwise, with 2 entries and
                // 4 slots, slots 0 and 1 are filled and slots 2 and 3 are hidden. Null slots are
                // skipped.
                if (buyList == null || 0 >= buyList.Count)
                {
                    for (int n = 0; n < m_BuyItems.Length; n++)
                    {
                        if (null == m_BuyItems[n])
                            continue;

                        m_BuyItems[n].gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int n = 0; n < m_BuyItems.Length; n++)
                    {
                        if (null == m_BuyItems[n])
                            continue;

                        if (n < buyList.Count)
                        {
                            m_BuyItems[n].gameObject.SetActive(true);
                            m_BuyItems[n].Set(buyList[n], m_Data, OnBuy);
                        }
                        else
                        {
                            m_BuyItems[n].gameObject.SetActive(false);
                        }
                    }
                }
                break;

            case DetailPopupType.SaleMode:
                    m_RemainTime.gameObject.SetActive(true);
                    List<ShopItemDB> saleList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList(m_Data.m_GroupShop, m_Data.m_ItemCode);
                    // Sale slots are filled only where a shop entry exists; slots beyond it keep
                    // their earlier state and are not hidden.
                    for (int n = 0; n < m_SaleItems.Length; n++)
                    {
                        if(saleList != null && n < saleList.Count)
                        {
                            m_SaleItems[n].Set(saleList[n], m_Data, OnBuy);
                        }
                    }
                break;

            case DetailPopupType.InvenMode:
                    m_RemainTime.gameObject.SetActive(true);

                    // The first entry loads the prefab and builds the rows; later entries reuse
                    // those rows.
                    if(m_IsInit)
                        StartCoroutine(RefreshInvenListUI());
                    else
                        StartCoroutine(CoLoadInven());
                break;

            case DetailPopupType.NotExtendMode:
                    m_RemainTime.gameObject.SetActive(true);
                break;

            case DetailPopupType.InfiCountMode:
                    // Writes the owned count into the first label under this mode's object.
                    if(m_ModeObjs[(byte)m_Type] != null && m_InvenDB != null)
                    {
                        UILabel CountLabel = m_ModeObjs[(byte)m_Type].GetComponentInChildren<UILabel>();

                        if (null != CountLabel)
                        {
                            CountLabel.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ITEM_OWNED_COUNT), m_InvenDB.m_PeriodCount);
                        }
                    }
                break;

            // Other modes, such as InfiItemMode, hide the remaining-time label.
            default:
                    m_RemainTime.gameObject.SetActive(false);
                break;
        }

        // The mode object is switched on after the switch, so m_Type's value must be within the
        // range of m_ModeObjs.
        m_ModeObjs[(byte)m_Type].SetActive(true);
    }

    /// <summary>
    /// The first call plays the tweens forward and clears the flag; the next call plays them in
    /// reverse and sets it again.
    /// </summary>
    public void OnDisplayInfo()
    {
        if(IsDisplayStatus)
        {
            if (m_StatusTween != null)
                m_StatusTween.PlayForward();

            if (m_ExplainTween != null)
                m_ExplainTween.PlayForward();

            IsDisplayStatus = false;
        }

        else
        {
            if (m_StatusTween != null)
                m_StatusTween.PlayReverse();

            if (m_ExplainTween != null)
                m_ExplainTween.PlayReverse();

            IsDisplayStatus = true;
        }
    }

    public void OnClose()
    {
        Hide();
    }

    void OnRefreshUI(object message)
    {
        // Events that arrive while the popup is inactive are ignored; Open redraws the panel when
        // it is next shown.
        if (gameObject.activeSelf == false)
            return;
        RefreshUI();
    }

    #region ShopMode
    /// <summary>
    /// Throw-category entries are bought by shop number. Other categories send an extend request
    /// with the item code and period.
    /// </summary>
    public void OnBuy(ShopItemDB shopDB)
    {
        if ( null == shopDB )
        {
            return;
        }

        if ( shopDB.m_Category == ShopDBCategory.Throw )
        {
            WaitProgress.Instance.Show();
            if(NetworkClient.Instance.GetProxy() != null)
                NetworkClient.Instance.GetProxy().BuyItem(HostID.HostID_Server, RmiContext.SecureReliableSend, shopDB.m_ShopNo);
        }
        else
        {
            WaitProgress.Instance.Show();
            ShareType.S_PERIOD_ITEM_BASE_INFO info = new ShareType.S_PERIOD_ITEM_BASE_INFO();
            info.nItemCode  = shopDB.m_ItemCode;
            info.byPeriod   = shopDB.m_byPeriod;
            if(NetworkClient.Instance.GetProxy() != null)
                NetworkClient.Instance.GetProxy().ExtendActivateItem(HostID.HostID_Server, RmiContext.SecureReliableSend, info);
        }
    }

    /// <summary>
    /// Sends an activate request for one period item; ChangeCard passes this method to each
    /// inventory row.
    /// </summary>
    public void OnUse(PeriodItemDB periodItemDB)
    {
        WaitProgress.Instance.Show();
        ShareType.S_PERIOD_ITEM_BASE_INFO info = new ShareType.S_PERIOD_ITEM_BASE_INFO();
        info.nItemCode  = periodItemDB.m_ItemCode;
        info.byPeriod   = periodItemDB.m_byPeriod;

        NetworkClient.Instance.GetProxy().ActivatePeriodItem(HostID.HostID_Server, RmiContext.SecureReliableSend, info); 
    }
    #endregion ShopMode

    #region InvenMode

    /// <summary>
    /// Asks for confirmation, naming the item; only the confirm path calls CallbackDeleteItem.
    /// </summary>
    public void OnDeleteItem()
    {
        string message = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_POPUP_INVEN_DELETE_ITEM), m_WeaponName.text);
        Messagebox.Instance.Show(message, CallbackDeleteItem, (System.Action)null);
    }

    void CallbackDeleteItem()
    {
        WaitProgress.Instance.Show();
        // The popup closes right after the request is sent, without waiting for a reply.
        NetworkClient.Instance.GetProxy().DeleteActivateItem(HostID.HostID_Server, RmiContext.SecureReliableSend, m_Data.m_ItemCode); //부정기 미사용 아이템.. 방어구 소모품
        Hide();
    }

    /// <summary>
    /// WaitProgress covers the bundle load and the first list build, and m_IsInit is set only after
    /// both finish.
    /// </summary>
    IEnumerator CoLoadInven()
    {
        WaitProgress.Instance.Show();
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Goods_Inven"));
        yield return StartCoroutine(RefreshInvenList());
        WaitProgress.Instance.Hide();
        m_IsInit = true;
    }

    /// <summary>
    /// Copies the period dictionary into m_InvenList and sorts it, sets the index range, creates
    /// the rows and hooks up ChangeCard, then lays out the rows and resets the scroll view.
    /// </summary>
    IEnumerator RefreshInvenList()
    {
        if (null == m_WrapContent)
            yield break;

        m_InvenList.Clear();
        Dictionary<byte, PeriodItemDB>  dict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_Data.m_ItemCode);

        if (dict == null)
            yield break;

        WaitProgress.Instance.Show();
        // Waits one frame after WaitProgress is shown before rebuilding.
        yield return true;

        m_InvenList.Clear();
        //InvenList
        foreach (PeriodItemDB inven in dict.Values)
        {
            m_InvenList.Add(inven);
        }

        m_InvenList.Sort(new PeriodItemSort());

        m_WrapContent.minIndex = 0;
        // maxIndex is at least m_MinItemCount - 1; for example, 3 items give 5 and 10 items give
        // 9.
        if (m_MinItemCount > m_InvenList.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex = m_InvenList.Count - 1;
        }

        yield return StartCoroutine(MakeListPrefabs());

        // The callback is set before SortAlphabetically so that the re-layout fills each row
        // through ChangeCard.
        m_WrapContent.onInitializeItem = this.ChangeCard;
        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();

        // With fewer than 4 items, dragging is disabled when the content fits.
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

    IEnumerator MakeListPrefabs()
    {
        // The prefab comes from the bundle loaded in CoLoadInven; if it is not found, no rows are
        // created.
        GameObject obj = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Goods_Inven");

        if (null != obj)
        {
            Transform Parent = m_WrapContent.transform;
            // Exactly m_MinItemCount rows are created whatever the item count; the wrap content
            // reuses them for longer lists.
            for (int i = 0; i < m_MinItemCount; i++)
            {
                GameObject AssetObject = Instantiate<GameObject>(obj, Vector3.zero, Quaternion.identity);

                if (null != AssetObject)
                {
                    // The index suffix keeps the row names unique so that SortAlphabetically
                    // orders them predictably.
                    AssetObject.name                = string.Format("{0}_{1}", AssetObject.name, i);
                    AssetObject.transform.parent    = Parent;
                    AssetObject.transform.localPosition = Vector3.zero;
                    AssetObject.transform.localRotation = Quaternion.identity;
                    AssetObject.transform.localScale    = Vector3.one;
                    // The atlas is applied to each row in its own coroutine.
                    StartCoroutine(Util.CoApplyAtlas(AssetObject.gameObject, this));
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Maps the real index to a list entry; padding rows past the list's end are cleared with
    /// nulls.
    /// </summary>
    void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
        {
            return;
        }

        ListItem_Goods_Inven ListItem = InItemObj.GetComponent<ListItem_Goods_Inven>();
        if (null == ListItem)
        {
            return;
        }

        int Index = InRealIndex;

        if (null == m_InvenList || 0 > Index || m_InvenList.Count <= Index)
        {
            ListItem.Set(null, null, null);
            return;
        }

        ListItem.Set(m_InvenList[Index], m_Data, OnUse);
    }

    /// <summary>
    /// Rebuilds the data behind the existing rows. With InMoveless, the scroll position is kept
    /// through SortBasedMoveless; the default, used by RefreshBottomUI, resets the position.
    /// </summary>
    IEnumerator RefreshInvenListUI(bool InMoveless = false)
    {
        if(null == m_WrapContent)
            yield break;

        Dictionary<byte, PeriodItemDB> dict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_Data.m_ItemCode);
        if (dict == null)
            yield break;

        WaitProgress.Instance.Show();
        yield return true;

        //일단 지우고 다시 그림..
        m_InvenList.Clear();

        foreach (PeriodItemDB inven in dict.Values)
        {
            m_InvenList.Add(inven);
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

        if (true == InMoveless)
        {
            m_WrapContent.SortBasedMoveless();
        }
        else
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }
        yield return true;
        WaitProgress.Instance.Hide();
    }
    #endregion InvenMode
}

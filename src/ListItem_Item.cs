/*
 * Shows one inventory entry with its thumbnail, name, new or plus mark, remaining time or count,
 * and the one action button that fits its state. Set takes the inventory record, looks up its
 * period-item records and table data, fills in the display and then calls RefreshRemainTime and
 * RefreshBtnObj. FixedUpdate keeps the time label current while the content is visible.
 * RefreshBtnObj is subscribed to the REFRESH_ACTIVE_ITEM event in Awake and unsubscribed in
 * Release. The button handlers open the detail popup or the nickname popup, or, after
 * confirmation, show the wait indicator and send an equip or activate request to the server.
 */
using UnityEngine;
using Nettention.Proud;

public class ListItem_Item : ListItemBase
{
    //----------------------------------------------------------------------------------------------
    // Inspector
    //----------------------------------------------------------------------------------------------
    [SerializeField]
    private UILabel m_ItemName;
    [SerializeField]
    private UILabel m_RemainTime;
    [SerializeField]
    private GameObject m_UnlimitedObj;
    [SerializeField]
    private GameObject m_PlusObj;
    [SerializeField]
    private GameObject m_NewObj;
    [SerializeField]
    private GameObject m_EquipNoti;
    [SerializeField]
    private GameObject m_DetailBtnObj;
    [SerializeField]
    private GameObject m_EquipBtnObj;
    [SerializeField]
    private GameObject m_ExtendBtnObj;
    [SerializeField]
    private GameObject m_UseBtnObj;

    private ShareType.E_EQUIP_TYPE m_SlotType;
    private InvenDB m_InvenDB;
    /// <summary>
    /// Null when the lookup by item code returned nothing; otherwise its count picks the extend,
    /// use or detail button and decides how using works.
    /// </summary>
    private System.Collections.Generic.Dictionary<byte, PeriodItemDB> m_PeriodDBDict;

    void Awake()
    {
        // Because the subscription is made in Awake, the handler can fire before Set;
        // RefreshBtnObj returns early while the content is inactive.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, RefreshBtnObj);

    }

    void OnDestroy()
    {
        // Release removes the event listener, so a destroyed item no longer receives refresh
        // events.
        Release();
    }

    override protected void Release()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, RefreshBtnObj);

        m_ItemName = null;
        m_RemainTime = null;
        m_UnlimitedObj = null;
        m_EquipNoti = null;
        m_DetailBtnObj = null;
        m_EquipBtnObj = null;
        m_ExtendBtnObj = null;
        m_UseBtnObj = null;

        m_InvenDB = null;
        m_PeriodDBDict = null;

        base.Release();
    }

    void FixedUpdate()
    {
        // Runs every physics step and re-reads the remaining time only while the content object is
        // shown.
        if (!m_Content.activeSelf)
        {
            return;
        }

        RefreshRemainTime();
    }
        
    public void Set(InvenDB InItem)
    {
        // A null record hides the content without clearing m_InvenDB, so the earlier record stays
        // stored.
        if (null == InItem)
        {
            m_Content.SetActive(false);
            return;
        }

        // inventory에서 넘겨줄 때 item 정보에 동일한 code 가 있을 경우 제거해서 넘겨주도록 되어있음
        m_InvenDB = InItem;
        m_PeriodDBDict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_InvenDB.m_ItemCode);

        // m_UniqueIndex holds the item code, and CallbackEquipBtn sends it as the item code to
        // equip.
        m_UniqueIndex = m_InvenDB.m_ItemCode;

        ItemTableData ItemData = ClassSingleton<ItemManager>.Instance.GetItemData(m_InvenDB.m_ItemCode);
        // An unknown item code hides the content, but the record and period lookup above are
        // already stored.
        if (null == ItemData)
        {
            m_Content.SetActive(false);
            return;
        }

        m_Content.SetActive(true);
        m_SlotType = ItemData.m_EquipType;

        ////////////////////////////////////////////////
        // 아이템 썸네일 셋팅

        if (ItemData.m_GroupShop == ShopDBCategory.Weapon ||
            ItemData.m_GroupShop == ShopDBCategory.Throw)
        { // 무기인 경우
            // 혹시 몰라서...
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(m_InvenDB.m_ItemCode);
        }
        else
        {
            m_ThumbnailFolder = GlobalValue.GetThumbnailByShopDBCategory(ItemData.m_GroupShop);          
        }
        m_ThumbnailName = ItemData.m_ImgName;

        ////////////////////////////////////////////////
        // 아이템 이름 셋팅
        
        m_ItemName.text = ClassSingleton<LanguageManager>.Instance.Get(ItemData.m_Name1Line);

        ////////////////////////////////////////////////
        // New Mark, Plus Mark 셋팅
        // NEW 와 PLUS 는 같이 나올 수 없음
        if (m_InvenDB.m_bNew)
        { // new
            m_NewObj.SetActive(true);
            m_PlusObj.SetActive(false);
        }
        else
        { // plus
            m_NewObj.SetActive(false);
            // Plus shows only when the record is not new and has a positive period count, so the
            // two marks never show together.
            m_PlusObj.SetActive((0 < m_InvenDB.m_PeriodCount));
        }
        
        ////////////////////////////////////////////////       
        // 남은 시간 셋팅

        RefreshRemainTime();

        ////////////////////////////////////////////////
        // 버튼 셋팅

        RefreshBtnObj(null);
    }

    // 만료시간 표시 갱신
    private void RefreshRemainTime()
    {
        if (null == m_InvenDB)
        {
            return;
        }

        if (m_InvenDB.m_bPeriod)
        {
            int TheTime = m_InvenDB.GetRemainTime();
            // An int.MaxValue from GetRemainTime is treated as no expiry: the time text is cleared
            // and the unlimited mark is shown.
            if (int.MaxValue == TheTime)
            {
                m_RemainTime.text = string.Empty;
                m_UnlimitedObj.SetActive(true);
            }
            else
            {
                m_RemainTime.text = Util.GetStringItemRemainTime(TheTime, false);
                m_UnlimitedObj.SetActive(false);
            }
        }
        else
        {
            // Items without a period show the owned count in place of a time, and the unlimited
            // mark is hidden.
            m_RemainTime.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ITEM_OWNED_COUNT), m_InvenDB.m_Count);
            m_UnlimitedObj.SetActive(false);
        }
    }

    // 버튼 상태 갱신
    private void RefreshBtnObj(object InMessage)
    {
        if (!m_Content.activeSelf)
        {
            // 비활성 리스트는 리턴
            return;
        }

        if (null == m_InvenDB)
        {
            m_Content.SetActive(false);
            return;
        }

        // All five indicators are hidden first, and each branch below turns on exactly one of
        // them.
        m_EquipNoti.SetActive(false);
        m_DetailBtnObj.SetActive(false);
        m_EquipBtnObj.SetActive(false);
        m_ExtendBtnObj.SetActive(false);
        m_UseBtnObj.SetActive(false);

        // Being equipped outranks being active; an active item offers equip if it has a period and
        // use if not.
        if (m_InvenDB.m_bEquip)
        {
            m_EquipNoti.SetActive(true);
        }
        else if (m_InvenDB.m_bActive)
        {
            if (m_InvenDB.m_bPeriod)
            {
                m_EquipBtnObj.SetActive(true);
            }
            else
            {
                m_UseBtnObj.SetActive(true);
            }
        }
        else
        {
            // An inactive item with no period records, or an empty set, offers extend. Exactly one
            // record offers use, and two or more show the detail button, which opens the popup in
            // update mode.
            if (null == m_PeriodDBDict)
            {
                m_ExtendBtnObj.SetActive(true);
                return;
            }

            int nPeriodCnt = m_PeriodDBDict.Count;
            if (1 > nPeriodCnt)
            {
                m_ExtendBtnObj.SetActive(true);
            }
            else if (nPeriodCnt == 1)
            {
                m_UseBtnObj.SetActive(true);
            }
            else
            {
                m_DetailBtnObj.SetActive(true);
            }
        }
    }

    public void OnEquipBtn()
    {
        CallbackEquipBtn();
    }

    public void OnDetailBtn()
    {
        if (null != UIManager.Instance.GetPopup_ItemDetail())
        {
            UIManager.Instance.GetPopup_ItemDetail().Show(DetailPopupType.UPDATE, this);
        }
    }

    public void OnUpdateBtn()
    {
        if (null != UIManager.Instance.GetPopup_ItemDetail())
        {
            UIManager.Instance.GetPopup_ItemDetail().Show(DetailPopupType.NONE, this);
        }
    }

    public void OnUseBtn()
    {
        // Without period records, using the item goes to the nickname popup when the owned count
        // is positive. The item code is passed in before Regist is called.
        if (null == m_PeriodDBDict)
        {
            if (0 < m_InvenDB.m_Count)
            {
                if (null != UIManager.Instance.GetPopUp_Nickname())
                {
                    UIManager.Instance.GetPopUp_Nickname().SetUsedItemCode(m_InvenDB.m_ItemCode);
                    UIManager.Instance.GetPopUp_Nickname().Regist();
                }
            }
        }
        else
        {
            // Use goes ahead only with a single period record, so the loop runs once and shows one
            // confirmation that names the item and its period.
            if (m_PeriodDBDict.Count != 1)
            {
                return;
            }

            foreach (PeriodItemDB TheDB in m_PeriodDBDict.Values)
            {
                string strResult = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_POPUP_INVEN_USE_PERIOD),
                    m_ItemName.text, TheDB.m_byPeriod);

                Messagebox.Instance.Show(strResult, CallbackUseBtn);
            }
        }
    }

    public void OnMainImgBtn()
    {
        // Items not flagged for extension open the detail popup in use mode; extendable items open
        // it in update mode only when they have at least one period record.
        if (!m_InvenDB.m_bExtend)
        {
            UIManager.Instance.GetPopup_ItemDetail().Show(DetailPopupType.USE, this);
        }
        else
        {
            if (null == m_PeriodDBDict)
            {
                UIManager.Instance.GetPopup_ItemDetail().Show(DetailPopupType.NONE, this);
                return;
            }

            int nPeriodCnt = m_PeriodDBDict.Count;
            if (0 < nPeriodCnt)
            {
                UIManager.Instance.GetPopup_ItemDetail().Show(DetailPopupType.UPDATE, this);
            }
            else
            {
                UIManager.Instance.GetPopup_ItemDetail().Show(DetailPopupType.NONE, this);
            }
        }
    }

    private void CallbackEquipBtn()
    {
        // The wait indicator is shown before the request is sent.
        WaitProgress.Instance.Show();

        // The request carries one entry, which pairs this item's equip slot with its item code.
        FastArray<ShareType.S_EQUIPMENT_INFO> InfoArr = new FastArray<ShareType.S_EQUIPMENT_INFO>();
        if (null != InfoArr)
        {
            ShareType.S_EQUIPMENT_INFO TheEquipInfo;
            TheEquipInfo = new ShareType.S_EQUIPMENT_INFO();
            TheEquipInfo.eSlot = m_SlotType;
            TheEquipInfo.nItemCode = m_UniqueIndex;
            InfoArr.Add(TheEquipInfo);
        }

        // RMI 전송
        NetworkClient.Instance.GetProxy().ChangeEquipment(HostID.HostID_Server, RmiContext.SecureReliableSend, InfoArr);
    }

    private void CallbackUseBtn()
    {
        // The count is checked again when the confirmation arrives; with any other count, no wait
        // indicator is shown and no request is sent.
        if (m_PeriodDBDict.Count != 1)
        {
            return;
        }

        WaitProgress.Instance.Show();

        foreach (PeriodItemDB TheDB in m_PeriodDBDict.Values)
        {
            ShareType.S_PERIOD_ITEM_BASE_INFO TheBaseInfo;
            TheBaseInfo = new ShareType.S_PERIOD_ITEM_BASE_INFO();
            TheBaseInfo.nItemCode = TheDB.m_ItemCode;
            TheBaseInfo.byPeriod = TheDB.m_byPeriod;
            // Each record sends an activation request with its item code and period; with the
            // check above, this is one request.
            NetworkClient.Instance.GetProxy().ActivatePeriodItem(HostID.HostID_Server, RmiContext.SecureReliableSend, TheBaseInfo);
        }
    }
}

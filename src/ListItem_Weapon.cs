using UnityEngine;
using Nettention.Proud;

/// <summary>
/// Inventory row for one weapon: shows name, remaining period and exactly one of the equip, use,
/// extend or detail buttons.
/// </summary>
public class ListItem_Weapon : ListItemBase
{
    [SerializeField]
    public UILabel      m_WeaponName;   /// <summary> 무기 이름. </summary>
    [SerializeField]
    private UILabel     m_RemainTime;   /// <summary> 남은 사용 가능 기간 or 남은 시간. </summary>

    [SerializeField]
    private GameObject  m_UnlimitedObj; /// <summary> "무기 무제한" 소유 여부 보여줄 오브젝트. </summary>
    [SerializeField]
    private GameObject  m_PlusObj;      /// <summary> "남은 사용 시간" << 뒤에 + 붙은 상단에 표시될 오브젝트. </summary>
    [SerializeField]
    private GameObject  m_NewObj;       /// <summary> 새로 획득한 아이템 *New* 표시 오브젝트. </summary>

    [SerializeField]
    private GameObject  m_EquipNoti;    /// <summary> "장착중인 무기" 장착 여부 표시. </summary>

    [SerializeField]
    private GameObject  m_DetailBtnObj; /// <summary> 상세 정보창 여는 ? 버튼. </summary>
    [SerializeField]
    private GameObject  m_EquipBtnObj;  /// <summary> "장착" 버튼 오브젝트. </summary>
    [SerializeField]
    private GameObject  m_ExtendBtnObj; /// <summary> "연장" 버튼 오브젝트. </summary>
    [SerializeField]
    private GameObject  m_UseBtnObj;    /// <summary> "사용" 버튼 오브젝트. </summary>

    private ShareType.E_EQUIP_TYPE          m_SlotType;
    private InvenDB                         m_InvenDB       = null;
    private System.Collections.Generic.Dictionary<byte, PeriodItemDB> m_PeriodDBDict = null;
    
    ////////////////////////////////////////////////////////////////////////////

    void Awake()
    {
        // Registered here and removed in Release, so a destroyed row is never called back by
        // REFRESH_ACTIVE_ITEM.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, RefreshBtnObj);
    }

    void OnDestroy()
    {
        Release();
    }

    protected override void Release()
    {
        // Must run before the fields are nulled, since RefreshBtnObj reads them.
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, RefreshBtnObj);

        m_WeaponName    = null;
        m_RemainTime    = null;

        m_UnlimitedObj  = null;
        m_PlusObj       = null;
        m_NewObj        = null;

        m_EquipNoti     = null;

        m_DetailBtnObj  = null;
        m_EquipBtnObj   = null;
        m_ExtendBtnObj  = null;
        m_UseBtnObj     = null;

        m_InvenDB       = null;
        m_PeriodDBDict  = null;

        base.Release();
    }

    void FixedUpdate()
    {
        // Hidden rows (null item or missing table data) skip the per-tick text refresh.
        if (false == m_Content.activeSelf)
            return;

        RefreshRemainTime();
    }

    public void Set(InvenDB InItem)
    {
        if (InItem == null)
        {
            // A null item hides the row and leaves the previous m_InvenDB in place.
            m_Content.SetActive(false);
            return;
        }

        m_InvenDB       = InItem;
        m_PeriodDBDict  = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_InvenDB.m_ItemCode);
        // The item code doubles as the unique index sent in the equip request.
        m_UniqueIndex = m_InvenDB.m_ItemCode;

        ItemTableData itemTableData = ClassSingleton<ItemManager>.Instance.GetItemData(m_InvenDB.m_ItemCode);
        if (null == itemTableData)
        {
            m_Content.SetActive(false);
            return;
        }

        m_Content.SetActive(true);
        
        m_SlotType              = itemTableData.m_EquipType;
        m_ThumbnailName         = itemTableData.m_ImgName; // 이미지 이름. (프리팹 에셋 번들 이름)
        m_ThumbnailFolder       = WeaponPVManager.Instance.GetThumbnailFolder(m_InvenDB.m_ItemCode); // 이미지 폴더.
        // 무기 이름.
        m_WeaponName.text       = ClassSingleton<LanguageManager>.Instance.Get(itemTableData.m_Name1Line);

        if (true == m_InvenDB.m_bNew)
        {
            m_NewObj.SetActive(true);
            m_PlusObj.SetActive(false);
        }
        else
        {
            m_NewObj.SetActive(false);
            // The + marker shows only when unused periods remain, and is suppressed while the New
            // marker is up.
            m_PlusObj.SetActive(0 < m_InvenDB.m_PeriodCount);
        }

        RefreshRemainTime();
        // Called directly with a null message so the buttons match the new item without waiting
        // for an event.
        RefreshBtnObj(null); 
    }

    /// <summary> 남은 사용 가능 기간 or 남은 시간 표시해주기. </summary>
    private void RefreshRemainTime()
    {
        if (null == m_InvenDB)
            return;
        
        m_UnlimitedObj.SetActive(false);

        // 미사용 아이템일 때.
        if (m_InvenDB.m_bNoneUse)
        {
            // With one period the label shows its total days; with several it shows the period
            // count.
            if (m_InvenDB.m_PeriodCount == 1)
                m_RemainTime.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_UNUSE_ONE), m_InvenDB.m_PeriodTotalDay);
            else
                m_RemainTime.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_UNUSE_MANY), m_InvenDB.m_PeriodCount);
        }
        // 영구적으로 소유한 아이템일 때.
        else if (true == m_InvenDB.m_bInfinity)
        {
            // Permanent items show no remaining time.
            m_RemainTime.text = string.Empty;
        }
        else
        {
            int remainTime = m_InvenDB.GetRemainTime();

            // 스트링으로 변환값 가져오기.
            m_RemainTime.text = Util.GetStringItemRemainTime(remainTime, false);
        }
    }

    private void RefreshBtnObj(object message)
    {
        if (false == m_Content.activeSelf)
            return;

        if (null == m_InvenDB)
        {
            m_Content.SetActive(false);
            return;
        }

        // Everything is hidden first so that at most one button or the equipped marker ends up
        // visible.
        m_EquipNoti.SetActive(false);

        m_DetailBtnObj.SetActive(false);
        m_EquipBtnObj.SetActive(false);
        m_ExtendBtnObj.SetActive(false);
        m_UseBtnObj.SetActive(false);

        ////////////////////////////////////
        // 기간제 아이템

        // 장착중인 아이템.
        if (true == m_InvenDB.m_bEquip)
        {
            m_EquipNoti.SetActive(true);
        }
        // 장착중이진 않지만 활성화가 된 기간제 아이템.
        else if (true == m_InvenDB.m_bActive)
        {
            // Active outranks unused: an active item can still have a nonzero period count, and
            // equipping must win.
            m_EquipBtnObj.SetActive(true);
        }
        // 미사용 아이템
        else if (m_InvenDB.m_bNoneUse)
        {
            // 활성화돼서 장착가능한 아이템은 m_InvenDB.m_PeriodCount == zero 아닐 수 있어서 위에서 활성화 여부 우선순위로 체크해줌.
            int useablePeriodCount = m_InvenDB.m_PeriodCount;

            // 사용 가능한 기간이 하나 이하일 때는 "사용" 버튼.
            if (2 > useablePeriodCount)
                m_UseBtnObj.SetActive(true);
            // 사용 가능한 기간이 여러 개일 때는 "자세히" 버튼.
            else
                m_DetailBtnObj.SetActive(true);
        }
        // 사용중인 아이템.
        else
        {
            int remainPeriod = m_InvenDB.m_PeriodCount;
            // Zero periods left means extend, exactly one means use directly, two or more need the
            // detail popup to choose.
            if (1 > remainPeriod)
                m_ExtendBtnObj.SetActive(true);
            else if (1 == remainPeriod)
                m_UseBtnObj.SetActive(true);
            else
                m_DetailBtnObj.SetActive(true);
        }
    }

    public void OnEquipBtn()
    {
        CallbackEquipBtn();
    }
    
    public void OnDetailBtn()
    {
        if (null != UIManager.Instance.GetPopup_WeaponDetail())
        UIManager.Instance.GetPopup_WeaponDetail().Show(DetailPopupType.ButtonP3, this);
    }

    public void OnUpdateBtn()
    {
        if (null != UIManager.Instance.GetPopup_WeaponDetail())
            UIManager.Instance.GetPopup_WeaponDetail().Show(DetailPopupType.ButtonP0, this);
    }

    public void OnUseBtn()
    {
        // Direct use is only offered for a single stored period; otherwise the detail popup
        // handles the choice. Throws if the dictionary is null.
        if (1 != m_PeriodDBDict.Count)
            return;

        // 기간이 하나일 때는 바로  "현재 사용중" 상태로 적용 시도.
        foreach (PeriodItemDB periodDB in m_PeriodDBDict.Values)
        {
            string szMsg = 
                string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_POPUP_INVEN_USE_PERIOD), m_WeaponName.text, periodDB.m_byPeriod);

            // Loops once at most, given the count check above, so only one confirmation box is
            // shown.
            Messagebox.Instance.Show(szMsg, CallbackUseBtn, (System.Action)null);
        }
    }

    /// <summary> 이미지 버튼 터치할 때 남은 기간 수와 연장 가능 여부에 따라 상세 팝업을 보여줌. </summary>
    public void OnMainImgBtn()
    {
        int remainCnt = m_InvenDB.m_PeriodCount;
        // With no periods left the popup variant depends on whether extension is allowed.
        if (0 == remainCnt)
        {
            if (true == m_InvenDB.m_bExtend)
                UIManager.Instance.GetPopup_WeaponDetail().Show(DetailPopupType.ButtonP0, this);
            else
                UIManager.Instance.GetPopup_WeaponDetail().Show(DetailPopupType.ButtonP2, this);
        }
        else
        {
            UIManager.Instance.GetPopup_WeaponDetail().Show(DetailPopupType.ButtonP3, this);
        }
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////

    private void CallbackEquipBtn()
    {
        // The wait overlay stays up until the server reply handles it; this method never hides it.
        WaitProgress.Instance.Show();

        FastArray<ShareType.S_EQUIPMENT_INFO> equips = new FastArray<ShareType.S_EQUIPMENT_INFO>();
        if (null != equips)
        {
            ShareType.S_EQUIPMENT_INFO equipInfo = new ShareType.S_EQUIPMENT_INFO();
            equipInfo.eSlot         = m_SlotType;
            // The slot comes from the item table and the code from m_UniqueIndex, both set in Set.
            equipInfo.nItemCode     = m_UniqueIndex;

            equips.Add(equipInfo);
        }

        NetworkClient.Instance.GetProxy().ChangeEquipment(HostID.HostID_Server, RmiContext.SecureReliableSend, equips);
    }

    private void CallbackUseBtn()
    {
        // Checked again because the dictionary may have changed while the confirmation box was
        // open.
        if (1 != m_PeriodDBDict.Count)
            return;
        WaitProgress.Instance.Show();

        // 기간이 하나일 때는 바로  "현재 사용중" 상태로 적용 시도.
        foreach (PeriodItemDB periodDB in m_PeriodDBDict.Values)
        {
            var sPeriodItem = new ShareType.S_PERIOD_ITEM_BASE_INFO();
            sPeriodItem.nItemCode = periodDB.m_ItemCode;
            sPeriodItem.byPeriod = periodDB.m_byPeriod;

            // One activation request per stored period; the count check limits this to one.
            NetworkClient.Instance.GetProxy().ActivatePeriodItem(HostID.HostID_Server, RmiContext.SecureReliableSend, sPeriodItem);
        }
    }
}

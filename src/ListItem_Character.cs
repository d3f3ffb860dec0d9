/*
 * Displays one owned character item in an inventory list and sends equip or period-activation
 * requests for it. Set caches the inventory record and its period-purchase dictionary, builds the
 * thumbnail sprite name, fills labels and badges, then refreshes the timer and buttons;
 * LoadThumbnail applies that sprite name later. The REFRESH_ACTIVE_ITEM event, added in Awake and
 * removed in Release, re-runs the button logic, and FixedUpdate refreshes the remaining-time label
 * on every physics step while the content is shown. Button handlers either open the character
 * detail popup in a mode chosen from the record's flags and period count, or send requests through
 * the network proxy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

public class ListItem_Character : ListItemBase
{
    /// <summary>
    /// Indexed by casting the red or blue slot enum to int, so the order of this array must match
    /// those enum values.
    /// </summary>
    private static readonly string[] s_EquipImageNameArray = { "red", "blue" };

    #region cache component
    [SerializeField] private UILabel			m_CharacterName;
    [SerializeField] private UILabel			m_RemainTime;

    [SerializeField] private GameObject			m_UnlimitedObj;
    [SerializeField] private GameObject			m_PlusObj;
    [SerializeField] private GameObject			m_NewObj;
    [SerializeField] private GameObject			m_EquipNoti;

    [SerializeField] private GameObject			m_DetailBtnObj;
    [SerializeField] private GameObject			m_EquipBtnObj;
    [SerializeField] private GameObject			m_ExtendBtnObj;
    [SerializeField] private GameObject			m_UseBtnObj;
    #endregion cache component

    /// <summary>
    /// Slot taken from the item table; it picks the thumbnail color and is the slot sent in the
    /// equip request.
    /// </summary>
    private ShareType.E_EQUIP_TYPE				m_SlotType;

    private InvenDB								m_InvenDB;
    /// <summary>
    /// Purchased period entries for this item; it may be null, which both RefreshBtnObj and
    /// OnMainImgBtn treat as "nothing bought".
    /// </summary>
    private Dictionary<byte, PeriodItemDB>		m_PeriodDBDict;

    #region UNITY_FUNCTION
    void Awake()
    {
        // Release removes this same listener, so every Awake registration is balanced when the
        // object is destroyed.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, RefreshBtnObj);
    }

    void OnDestroy()
    {
        Release();
    }

    protected override void Release()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, RefreshBtnObj);

        m_CharacterName = null;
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
        // Hidden rows skip the per-step timer refresh.
        if(false == m_Content.activeSelf)
            return;

        // set timer
        RefreshRemainTime();
    }
    #endregion UNITY_FUNCTION

    #region LIST_ITEM_FUNCTION
    public void Set(InvenDB InItem)
    {
        if(null == InItem)
        {
            m_Content.SetActive(false);
            return;
        }

        // The record is cached before the item-table lookup, so it stays set even when the row is
        // hidden below.
        m_InvenDB = InItem;
        m_PeriodDBDict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_InvenDB.m_ItemCode);

        // common.
        m_UniqueIndex = m_InvenDB.m_ItemCode;
        
        // get item info
        ItemTableData _ItemData = ClassSingleton<ItemManager>.Instance.GetItemData(m_InvenDB.m_ItemCode);
        if(null == _ItemData)
        {
            m_Content.SetActive(false);
            return;
        }
        m_Content.SetActive(true);

        m_SlotType = _ItemData.m_EquipType;

        // set thumbnail
        string _EquipColor = s_EquipImageNameArray[(int)ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED];
        if(m_SlotType == ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE)
            _EquipColor = s_EquipImageNameArray[(int)ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE];
        // Only the name is stored here; the sprite itself is applied when LoadThumbnail runs
        // CoLoadSprite.
        m_ThumbnailName = string.Format("character_thumb_{0}_{1}", _EquipColor, ModelManager.Instance.GetImageIndex(m_InvenDB.m_ItemCode));

        // set character name
        int _CharacterNameIndex = ModelManager.Instance.GetNameIndex(m_InvenDB.m_ItemCode);
        m_CharacterName.text = ClassSingleton<LanguageManager>.Instance.Get(_CharacterNameIndex);

        // NEW, Plus Btn
        if(m_InvenDB.m_bNew == true)
        {
            m_NewObj.SetActive(true);
            m_PlusObj.SetActive(false);
        }
        else
        {
            m_NewObj.SetActive(false);
            if(0 < m_InvenDB.m_PeriodCount)
                m_PlusObj.SetActive(true);
            else
                m_PlusObj.SetActive(false);
        }

        RefreshRemainTime();
        // The handler ignores its message argument, so null is passed for a direct refresh.
        RefreshBtnObj(null);
    }

    /// <summary>
    /// A remaining time of int.MaxValue means unlimited: the time text is blanked and the unlimited
    /// marker shown instead.
    /// </summary>
    private void RefreshRemainTime()
    {
        if(null == m_InvenDB)
            return;

        int _RemainTime = m_InvenDB.GetRemainTime();

        // unlimited time
        if(_RemainTime == int.MaxValue)
        {
            m_RemainTime.text = string.Empty;
            m_UnlimitedObj.SetActive(true);
        }
        else
        {
            m_RemainTime.text = Util.GetStringItemRemainTime(_RemainTime);
            m_UnlimitedObj.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all five controls, then shows exactly one: equipped gives the notice, active gives
    /// Equip, otherwise the period count decides, with null or zero giving Extend, one giving Use
    /// and two or more giving Detail.
    /// </summary>
    private void RefreshBtnObj(object message)
    {
        // Hidden rows ignore the event, so they only pick up button changes on the next Set.
        if(false == m_Content.activeSelf)
            return;

        if(null == m_InvenDB)
        {
            m_Content.SetActive(false);
            return;
        }

        m_EquipNoti.SetActive(false);
        m_DetailBtnObj.SetActive(false);
        m_EquipBtnObj.SetActive(false);
        m_ExtendBtnObj.SetActive(false);
        m_UseBtnObj.SetActive(false);

        // current equip item
        if(true == m_InvenDB.m_bEquip)
            m_EquipNoti.SetActive(true);
        // have inven db
        else if(true == m_InvenDB.m_bActive)
            m_EquipBtnObj.SetActive(true);
        else
        {
            if(null == m_PeriodDBDict)
            {
                m_ExtendBtnObj.SetActive(true);
                return;
            }

            int _PeriodCount = m_PeriodDBDict.Count;
            // not buy item
            if(1 > _PeriodCount)
                m_ExtendBtnObj.SetActive(true);
            // buy item
            else if(1 == _PeriodCount)
                m_UseBtnObj.SetActive(true);
            // duplicate period buy item
            else
                m_DetailBtnObj.SetActive(true);
        }
    }
    #endregion LIST_ITEM_FUNCTION

    #region LOAD_THUMBNAIL
    public override void LoadThumbnail()
    {
        StartCoroutine(CoLoadSprite());
    }

    /// <summary>
    /// Waits for the atlas to be applied before setting the sprite, and also sets the button's
    /// normal sprite so the button shows the thumbnail in its normal state.
    /// </summary>
    IEnumerator CoLoadSprite()
    {
        if(false == string.IsNullOrEmpty(m_ThumbnailName))
        {
            yield return StartCoroutine(Util.CoApplyAtlas(gameObject, this));
            SetSpriteMain(m_ThumbnailName);
            m_SpriteMain.GetComponent<UIButton>().normalSprite = m_ThumbnailName;
        }
    }
    #endregion LOAD_THUMBNAIL

    #region UI_EVENT_HANDLER
    public void OnEquipBtn()
    {
        CallbackEquipBtn();
    }

    /// <summary>
    /// Shows the wait indicator, then sends one equip request holding this item in its slot and, if
    /// the item table gives a nonzero pair code, the pair item in the opposite slot; e.g. a red
    /// item with pair code P sends [red: this code, blue: P].
    /// </summary>
    private void CallbackEquipBtn()
    {
        WaitProgress.Instance.Show();

        FastArray<ShareType.S_EQUIPMENT_INFO> _EquipArray = new FastArray<ShareType.S_EQUIPMENT_INFO>();
        if(null != _EquipArray)
        {
            ShareType.S_EQUIPMENT_INFO _EquipInfo = new ShareType.S_EQUIPMENT_INFO();
            _EquipInfo.eSlot = m_SlotType;
            _EquipInfo.nItemCode = m_UniqueIndex;
            _EquipArray.Add(_EquipInfo);

            // set pair item
            ItemTableData _EquipItemData = ClassSingleton<ItemManager>.Instance.GetItemData(_EquipInfo.nItemCode);
            if(null != _EquipItemData && 0 != _EquipItemData.m_PairItemCode)
            {
                ShareType.S_EQUIPMENT_INFO _PairEquipInfo = new ShareType.S_EQUIPMENT_INFO();

                ShareType.E_EQUIP_TYPE _PairSlotType;
                if(m_SlotType == ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED)
                    _PairSlotType = ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE;
                else
                    _PairSlotType = ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED;

                _PairEquipInfo.eSlot = _PairSlotType;
                _PairEquipInfo.nItemCode = _EquipItemData.m_PairItemCode;
                _EquipArray.Add(_PairEquipInfo);
            }
        }

        if(null != NetworkClient.Instance.GetProxy())
            NetworkClient.Instance.GetProxy().ChangeEquipment(HostID.HostID_Server, RmiContext.SecureReliableSend, _EquipArray);
    }

    /// <summary>
    /// Detail opens the popup in inventory mode, while OnUpdateBtn below opens it in buy mode.
    /// </summary>
    public void OnDetailBtn()
    {
        if(UIManager.Instance.GetPopup_CharacterDetail())
            UIManager.Instance.GetPopup_CharacterDetail().Show(DetailPopupType.InvenMode, this);
    }

    public void OnUpdateBtn()
    {
        if(UIManager.Instance.GetPopup_CharacterDetail())
            UIManager.Instance.GetPopup_CharacterDetail().Show(DetailPopupType.BuyMode, this);
    }

    /// <summary>
    /// Acts only with exactly one period entry; the loop therefore shows a single confirmation
    /// naming the character and the period, and confirming calls CallbackUseBtn.
    /// </summary>
    public void OnUseBtn()
    {
        if(1 != m_PeriodDBDict.Count)
            return;

        foreach(PeriodItemDB _PeriodItemDB in m_PeriodDBDict.Values)
        {
            string _Str = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_POPUP_INVEN_USE_PERIOD),
                                                                m_CharacterName.text,
                                                                _PeriodItemDB.m_byPeriod);

            Messagebox.Instance.Show(_Str, CallbackUseBtn);
        }
    }

    /// <summary>
    /// Items that cannot be extended open NotExtendMode; extendable items open InvenMode when at
    /// least one period entry exists and BuyMode when the dictionary is null or empty.
    /// </summary>
    public void OnMainImgBtn()
    {
        if(false == m_InvenDB.m_bExtend)
            UIManager.Instance.GetPopup_CharacterDetail().Show(DetailPopupType.NotExtendMode, this);
        else
        {
            if(null == m_PeriodDBDict)
            {
                UIManager.Instance.GetPopup_CharacterDetail().Show(DetailPopupType.BuyMode, this);
                return;
            }

            int _PeriodCount = m_PeriodDBDict.Count;
            if(0 < _PeriodCount)
                UIManager.Instance.GetPopup_CharacterDetail().Show(DetailPopupType.InvenMode, this);
            else
                UIManager.Instance.GetPopup_CharacterDetail().Show(DetailPopupType.BuyMode, this);
        }
    }
    #endregion UI_EVENT_HANDLER

    #region CALLBACK_FUNCTION
    private void CallbackUseBtn()
    {
        // The count is checked again at confirmation, since Set can replace the dictionary while
        // the message box is open.
        if(1 != m_PeriodDBDict.Count)
            return;

        WaitProgress.Instance.Show();

        foreach(PeriodItemDB _PeriodItemDB in m_PeriodDBDict.Values)
        {
            ShareType.S_PERIOD_ITEM_BASE_INFO _PeriodInfo = new ShareType.S_PERIOD_ITEM_BASE_INFO();
            _PeriodInfo.nItemCode = _PeriodItemDB.m_ItemCode;
            _PeriodInfo.byPeriod = _PeriodItemDB.m_byPeriod;

            // One activation request per entry, which the guard above limits to exactly one,
            // carrying that entry's item code and period.
            NetworkClient.Instance.GetProxy().ActivatePeriodItem(HostID.HostID_Server, RmiContext.SecureReliableSend, _PeriodInfo);
        }
    }
    #endregion CALLBACK_FUNCTION
}

//-------------------------------------------------------
// 상점 리스트의 좌측 상단의 캐릭터 탭 개별 아이템들
//-------------------------------------------------------
using System;
using UnityEngine;

//! 상점 리스트의 좌측 상단의 캐릭터 탭 개별 아이템들
public class ShopListItem_Character : ListItemBase
{
    //-------------------------------------------------------
    // Private Variables
    //-------------------------------------------------------
    [SerializeField]
    private UISprite    m_CostTypeImg;  //!< 코스트의 종류
    [SerializeField]
    private UILabel     m_Cost;         //!< 비용값
    [SerializeField]
    private UILabel     m_MinAddDay;    //!< 일자 표시
    [SerializeField]
    private GameObject  m_Equipped;     //!< 장착표시
    [SerializeField]
    private GameObject  m_Event;        //!< 이벤트표시
    [SerializeField]
    private GameObject  m_Special;      //!< 단독표시

    /// <summary>
    /// Receives this entry's shop data and its main sprite's atlas when OnDetail fires. It is
    /// assigned only by a Set call that finds both the shop entry and its item table row.
    /// </summary>
    private System.Action<ShopItemDB, UIAtlas> m_CallbackFunc;
    private ShopItemDB  m_ShopDB;       //!< 상점 DB


    //-------------------------------------------------------
    //  MonoBehaviour
    //-------------------------------------------------------
    //! 초기화. 초기에 활성화된 상태에서 호출됨.
    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so each entry whose Awake ran hears every
        // equip broadcast and updates its own marker, not only the entry that was tapped.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.SHOP_CHARACTER_EQUIPPED, OnShopCharacterEquipped);
    }

    //! 해제
    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.SHOP_CHARACTER_EQUIPPED, OnShopCharacterEquipped);
        m_CostTypeImg           = null;
        m_Cost                  = null;
        m_MinAddDay             = null;
        m_Equipped              = null;
        m_Event                 = null;
        m_Special               = null;
        m_CallbackFunc          = null;
        m_ShopDB                = null;
        Release();
    }

    //! 데이터 셋
    public void Set(ShopItemDB shopDB, System.Action<ShopItemDB, UIAtlas> callbackFunc)
    {
        // Stored before the null checks, so a null shopDB also clears the entry and makes later
        // equip events return early. An entry whose code has no table row keeps the stored data
        // but stays hidden and keeps its previous callback.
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

        m_Content.SetActive(true);
        m_CallbackFunc          = callbackFunc;

        // 각 항목들 셋팅
        m_SpriteMain.spriteName = string.Format("{0}_large", itemData.m_ImgName);
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));

        m_CostTypeImg.spriteName    = Util.GetImgNameByCostType(shopDB.m_CostType);
        m_Cost.text             = Util.GetCostNoti(shopDB.m_CostType, shopDB.m_fCost);
        // The localized day format receives the rental period as its argument; for example, a
        // period of 7 fills the format's placeholder with 7.
        m_MinAddDay.text        = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_DAY_NOTI), shopDB.m_byPeriod);

        // The equipped marker mirrors the inventory. It shows only when the item is owned and
        // flagged as equipped; an item that is not owned, or owned but unequipped, hides it.
        InvenDB invenDB       = ClassSingleton<ItemManager>.Instance.GetInvenDB(shopDB.m_ItemCode);
        if (null != invenDB)
        {
            if (invenDB.m_bEquip)
            {
                m_Equipped.SetActive(true);
            }
            else
            {
                m_Equipped.SetActive(false);
            }
        }
        else
        {
            m_Equipped.SetActive(false);
        }

        // The event marker is hidden on every Set; nothing in this class shows it.
        m_Event.SetActive(false);

        // m_Special is optional in the prefab. When it is assigned, any nonzero flag from the
        // model manager shows the solo marker and zero hides it.
        if (null != m_Special)
        {
            int flag = ModelManager.Instance.GetSpecialFlag(shopDB.m_ItemCode);

            if (flag == 0)
            {
                m_Special.SetActive(false);
            }
            else
            {
                m_Special.SetActive(true);
            }
        }
    }

    // 상세보기 처리
    public void OnDetail()
    {
        if (null == m_SpriteMain)
            return;

        // The callback is invoked without a null check, so OnDetail relies on Set having taken the
        // visible path at least once.
        m_CallbackFunc(m_ShopDB, m_SpriteMain.atlas);
    }

    //! 장착표시를 위한 이벤트
    void OnShopCharacterEquipped(object InData)
    {
        // Returns early for an event with no payload and for entries that were never filled or
        // were cleared by Set(null).
        if (null == InData || null == m_ShopDB)
            return;

        // The payload must be a boxed int item code; the unboxing cast throws for any other type.
        int itemCode            = (int)InData;
        // The direct match runs first: the matching entry turns on and all others turn off. The
        // pair check below may then turn a second entry back on.
        if (itemCode == m_ShopDB.m_ItemCode)
        {
            m_Equipped.SetActive(true);
        }
        else
        {
            m_Equipped.SetActive(false);
        }

        // 짝을 이루는 아이템의 장착처리
        ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(itemCode);
        if (null == itemData)
            return;

        // When a Group1 4 item is equipped, the entry whose code matches its pair code also shows
        // the marker.
        if (0 != itemData.m_PairItemCode && (byte)ItemGroupOne.Character == itemData.m_Group1 && m_ShopDB.m_ItemCode == itemData.m_PairItemCode)
        {
            // For example, equipping code 205, whose table row pairs it with 101, first hides
            // entry 101 because the codes differ, then shows it here, so both halves display as
            // equipped.
            m_Equipped.SetActive(true);
        }
    }
}

/*
 * In-game weapon list row: Set fills the row from an inventory entry and its item table data, and
 * OnEquipBtn asks the server to equip that weapon. The equip request sends the item code kept in
 * m_UniqueIndex and the equip slot from the item table, so Set must run before the button is used.
 * A null entry, or an item code with no table data, hides the row's content.
 */
using UnityEngine;
using Nettention.Proud;

public class ListItem_Weapon_InGame : ListItemBase
{
    [SerializeField]
    public UILabel      m_WeaponName;   /// <summary> 무기 이름. </summary>
    [SerializeField]
    private GameObject  m_EquipNoti;    /// <summary> "장착중인 무기" 장착 여부 표시. </summary>
    [SerializeField]
    private GameObject  m_EquipBtnObj;  /// <summary> "장착" 버튼 오브젝트. </summary>

    private ShareType.E_EQUIP_TYPE              m_SlotType;
    private InvenDB                             m_InvenDB = null;
    private System.Collections.Generic.Dictionary<byte, PeriodItemDB> m_PeriodDBDict = null;


    void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Called from OnDestroy; drops this row's references and then lets the base clear its widgets.
    /// </summary>
    protected override void Release()
    {
        m_WeaponName    = null;

        m_EquipNoti     = null;

        m_EquipBtnObj   = null;

        m_InvenDB       = null;
        m_PeriodDBDict  = null;

        base.Release();
    }

    public void Set(InvenDB InItem)
    {
        if (InItem == null)
        {
            m_Content.SetActive(false);
            return;
        }

        m_InvenDB       = InItem;
        m_PeriodDBDict  = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_InvenDB.m_ItemCode);
        // The item code is kept as the row identifier, and OnEquipBtn sends it as nItemCode.
        m_UniqueIndex   = InItem.m_ItemCode;
  
        ItemTableData itemTableData = ClassSingleton<ItemManager>.Instance.GetItemData(InItem.m_ItemCode);
        if (null == itemTableData)
        {
            // An item code missing from the item table hides the row, but m_InvenDB and
            // m_UniqueIndex have already been replaced by this point.
            m_Content.SetActive(false);
            return;
        }

        m_Content.SetActive(true);

        m_SlotType                  = itemTableData.m_EquipType;
        m_ThumbnailName             = itemTableData.m_ImgName; // 이미지 이름. (프리팹 에셋 번들 이름)
        m_ThumbnailFolder           = WeaponPVManager.Instance.GetThumbnailFolder(m_InvenDB.m_ItemCode); // 이미지 폴더.
        m_WeaponName.text           = ClassSingleton<LanguageManager>.Instance.Get(itemTableData.m_Name1Line); // 무기 이름.

        // The equipped marker and the equip button are never shown together: an equipped weapon
        // shows only the marker, any other only the button.
        if (true == m_InvenDB.m_bEquip)
        {
            m_EquipNoti.SetActive(true);
            m_EquipBtnObj.SetActive(false);
        }
        else
        {
            m_EquipNoti.SetActive(false);
            m_EquipBtnObj.SetActive(true);
        }
    }
    /////////////////////////////////////////////////////////////////////////////////////////////////////

    public void OnEquipBtn()
    {
        // The wait indicator is shown before sending, and this class never hides it.
        WaitProgress.Instance.Show();

        // The request carries a one-element list holding this weapon's slot and item code.
        FastArray<ShareType.S_EQUIPMENT_INFO> equips = new FastArray<ShareType.S_EQUIPMENT_INFO>();
        if (null != equips)
        {
            ShareType.S_EQUIPMENT_INFO equipInfo = new ShareType.S_EQUIPMENT_INFO();
            equipInfo.eSlot = m_SlotType;
            equipInfo.nItemCode = m_UniqueIndex;

            equips.Add(equipInfo);
        }

        NetworkClient.Instance.GetProxy().ChangeEquipment(HostID.HostID_Server, RmiContext.SecureReliableSend, equips);
    }
}

/*
 * Shows one inventory item as a list row and lets the player ask the server to equip it. Set looks
 * the item code up in ItemManager, fills the name label, stores the slot type and item code, and
 * shows either the equipped marker or the equip button, depending on the inventory flag. Pressing
 * the button shows a wait indicator and sends one equipment entry to the server. That entry is
 * built from the slot type and item code saved by Set, so Set must run before the button is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_Item_InGame : ListItemBase
{
    [SerializeField]
    UILabel m_ItemName = null;
    [SerializeField]
    GameObject m_EquipNoti = null;
    [SerializeField]
    GameObject m_EquipBtnObj = null;   //장착하기 버튼

    // Equip
    ShareType.E_EQUIP_TYPE m_SlotType;
    /// <summary>
    /// The inventory record passed to Set; cleared in Release.
    /// </summary>
    InvenDB m_InvenDB;
    /// <summary>
    /// Period records for this item code, keyed by byte, fetched from ItemManager in Set.
    /// </summary>
    Dictionary<byte, PeriodItemDB> m_PeriodDBDict;

    #region END PROCESS
    private void OnDestroy()
    {
        Release();
    }

    protected override void Release()
    {
        m_ItemName = null;
        m_EquipNoti = null;
        m_EquipBtnObj = null;
        m_InvenDB = null;
        m_PeriodDBDict = null;
        base.Release();
    }
    #endregion

    #region INTERFACE
    public void Set(InvenDB InItem)
    {
        // A null record, or an item code with no table data, hides the row content instead of
        // filling it.
        if (InItem == null)
        {
            m_Content.SetActive(false);
            return;
        }

        m_InvenDB = InItem;
        m_PeriodDBDict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_InvenDB.m_ItemCode);

        // m_UniqueIndex holds the item code, which CallbackEquipBtn sends as nItemCode.
        m_UniqueIndex = InItem.m_ItemCode;
        ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(InItem.m_ItemCode);
        if (data == null)
        {
            m_Content.SetActive(false);
            return;
        }

        m_Content.SetActive(true);
        m_SlotType = data.m_EquipType;
        m_ThumbnailName = data.m_ImgName;
        m_ItemName.text = ClassSingleton<LanguageManager>.Instance.Get(data.m_Name1Line);
        // Only one of the equipped marker and the equip button is visible at a time.
        if (m_InvenDB.m_bEquip)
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
    #endregion

    public void OnEquipBtn()
    {
        CallbackEquipBtn();
    }


    void CallbackEquipBtn()
    {
        // The wait indicator appears before the request is built; the list carries a single entry
        // made of this row's slot and item code.
        WaitProgress.Instance.Show();

        Nettention.Proud.FastArray<ShareType.S_EQUIPMENT_INFO> slotList = new Nettention.Proud.FastArray<ShareType.S_EQUIPMENT_INFO>();
        if (slotList != null)
        {
            ShareType.S_EQUIPMENT_INFO info = new ShareType.S_EQUIPMENT_INFO();
            info.eSlot = m_SlotType;
            info.nItemCode = m_UniqueIndex;
            slotList.Add(info);
        }
        // Sent to the server host with secure reliable delivery.
        NetworkClient.Instance.GetProxy().ChangeEquipment(Nettention.Proud.HostID.HostID_Server,
               Nettention.Proud.RmiContext.SecureReliableSend, slotList);
    }
}

/*
 * Inventory weapon entry that adds an equip status to InvenDB. Its static comparison suits
 * List.Sort: equipped weapons come first, then unequipped, then the rest, with ties broken by
 * equipment type and then item code.
 */
using UnityEngine;
using System.Xml.Serialization;

public class WeaponDB : InvenDB
{
    public enum Status
    {
        Inactive = 0,
        Unequip = 1, // 비장착
        Equip = 2, // 장착
    }
    public Status m_Status;

    public WeaponDB()
    {

    }

    public static int Compare(WeaponDB InLeft, WeaponDB InRight)
    {
        // A null on either side counts as equal.
        if (InLeft == null || InRight == null)
        {
            return 0;
        }

        if (InLeft.m_Status != Status.Equip && InRight.m_Status == Status.Equip)
        {
            return 1;
        }
        else if (InLeft.m_Status == Status.Equip && InRight.m_Status != Status.Equip)
        {
            return -1;
        }

        // Neither side is equipped at this point, so Unequip sorts ahead of Inactive or any other
        // status.
        if (InLeft.m_Status != Status.Unequip && InRight.m_Status == Status.Unequip)
        {
            return 1;
        }
        else if (InLeft.m_Status == Status.Unequip && InRight.m_Status != Status.Unequip)
        {
            return -1;
        }

        WeaponType leftWeaponType = WeaponPVManager.Instance.GetWeaponType(InLeft.m_ItemCode);
        WeaponType rightWeaponType = WeaponPVManager.Instance.GetWeaponType(InRight.m_ItemCode);

        EquipmentType eLeftType = GlobalValue.GetEquipmentTypeByWeaponType(leftWeaponType);
        EquipmentType eRightType = GlobalValue.GetEquipmentTypeByWeaponType(rightWeaponType);

        if(eLeftType != eRightType)
        {
            // For the same status, the lower equipment type value comes first, then the lower item
            // code. Equal codes compare as 0.
            return (int)eLeftType - (int)eRightType;
        }


        return InLeft.m_ItemCode - InRight.m_ItemCode;
    }
}

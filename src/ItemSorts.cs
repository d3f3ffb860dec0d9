using System.Collections.Generic;

/// <summary>
/// Shared first keys of the inventory list orders: equipped first, then active, then inactive.
/// A null on either side compares equal.
/// </summary>
internal static class InvenSortKey
{
	public static int ByState(InvenDB InLeft, InvenDB InRight)
	{
		if (InLeft.m_bEquip != InRight.m_bEquip)
			return InLeft.m_bEquip ? -1 : 1;
		if (InLeft.m_bActive != InRight.m_bActive)
			return InLeft.m_bActive ? -1 : 1;
		return 0;
	}
}

/// <summary>
/// Weapon lists: equipped, then active, then inactive; then by slot (main, sub, melee, throw) and
/// item code, like WeaponDB.Compare.
/// </summary>
public class ItemWeaponSort : IComparer<InvenDB>
{
	public int Compare(InvenDB InLeft, InvenDB InRight)
	{
		if (null == InLeft || null == InRight)
			return 0;

		int result = InvenSortKey.ByState(InLeft, InRight);
		if (0 != result)
			return result;

		EquipmentType eLeft = GlobalValue.GetEquipmentTypeByWeaponType(WeaponPVManager.Instance.GetWeaponType(InLeft.m_ItemCode));
		EquipmentType eRight = GlobalValue.GetEquipmentTypeByWeaponType(WeaponPVManager.Instance.GetWeaponType(InRight.m_ItemCode));
		if (eLeft != eRight)
			return (int)eLeft - (int)eRight;

		return InLeft.m_ItemCode.CompareTo(InRight.m_ItemCode);
	}
}

/// <summary>
/// Character list: equipped, then active, then inactive; then by item code.
/// </summary>
public class ItemCharacterSort : IComparer<InvenDB>
{
	public int Compare(InvenDB InLeft, InvenDB InRight)
	{
		if (null == InLeft || null == InRight)
			return 0;

		int result = InvenSortKey.ByState(InLeft, InRight);
		return (0 != result) ? result : InLeft.m_ItemCode.CompareTo(InRight.m_ItemCode);
	}
}

/// <summary>
/// Count items: the larger stock first, then by item code.
/// </summary>
public class CountItemSort : IComparer<InvenDB>
{
	public int Compare(InvenDB InLeft, InvenDB InRight)
	{
		if (null == InLeft || null == InRight)
			return 0;

		if (InLeft.m_Count != InRight.m_Count)
			return InRight.m_Count.CompareTo(InLeft.m_Count);
		return InLeft.m_ItemCode.CompareTo(InRight.m_ItemCode);
	}
}

/// <summary>
/// Owned periods of one item: the shorter period first, then by item code.
/// </summary>
public class PeriodItemSort : IComparer<PeriodItemDB>
{
	public int Compare(PeriodItemDB InLeft, PeriodItemDB InRight)
	{
		if (null == InLeft || null == InRight)
			return 0;

		if (InLeft.m_byPeriod != InRight.m_byPeriod)
			return InLeft.m_byPeriod.CompareTo(InRight.m_byPeriod);
		return InLeft.m_ItemCode.CompareTo(InRight.m_ItemCode);
	}
}

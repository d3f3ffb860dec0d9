/*
 * Plain data holder for one advertisement entry and its item fields.
 */
using UnityEngine;

public class AdvertiseDB
{
	public string m_ADName;

	public byte   m_ADType;
	public bool   m_isActivate;

	public byte m_ItemType;
    public int m_ItemCode;

    public byte m_ItemPeriod;
    public int m_ItemCount;
}

/*
 * A plain record for one item-table row; AdvertiseInfo reads m_Group1 to detect characters,
 * m_Name1Line as a text code and m_ImgName as the thumbnail name.
 */
using UnityEngine;

public class ItemTableData
{
	public int m_ItemCode;
	public byte m_Group1;
	public byte m_Group2;
	public byte m_Group3;
	public int m_Name1Line;
	public int m_Name2Line;
	public int m_Desc;
	public string m_ImgName;
	public int m_Sort;
	public ShopDBCategory m_GroupShop;
	public float m_DiaPrice;
	public float m_CoinPrice3;
	public float m_CoinPrice7;
	public float m_CoinPrice30;
	public ShareType.E_EQUIP_TYPE m_EquipType;
	public bool m_IsInfinity;
	public bool m_IsExtend;
	public int m_PairItemCode;
	public int m_Season;
}

using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Serializable so that shop tables can be loaded from data; field names are part of that format.
/// </summary>
[System.Serializable]
public class ShopItemDB
{
    public int              m_ShopNo = 0;                                           // 상점 고유번호
    public ShopDBCategory   m_Category;                                             // 상점아이템 대분류
    public int              m_ItemCode = 0;
    public byte             m_byPeriod = 0;                                              
    public int              m_Count = 0;                                            // 아이템 갯수
    public ShopCostType     m_CostType;                                             // 지불방식
    /// <summary>
    /// Stored as float while the extend cost is an int, so the two prices may need different
    /// formatting.
    /// </summary>
    public float            m_fCost = 0;                                            // 가격
    public ShopCostType     m_ExtendCostType;                                       // 기간 연장 지불방식
    public int              m_ExtendCost = 0;                                       // 기간 연장 가격
    public byte             m_byDiscountRate = 0;                                   // 할인율
    public int              m_BonusDia = 0;
    public string           m_BillingCode;
    public string           m_GooglePrice;
    /// <summary>
    /// Values outside 1 to 5 show no mark.
    /// </summary>
    public byte             m_Marked = 0;                                           // 마크 사용 유무 (1: new, 2: sale, 3: venue (play, stage co/lab..) 4: pvp 5: hot
    public byte             m_ItemType = 0;
}

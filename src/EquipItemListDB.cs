/*
 * Plain data holder carrying one public integer index and no logic.
 */
using UnityEngine;

public class EquipItemListDB
{
    public int m_Index;
}

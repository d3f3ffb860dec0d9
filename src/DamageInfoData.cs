/*
 * Describes one damage region: parent name, style, damage rate defaulting to 1, center, size and
 * radius.
 */
using UnityEngine;

public class DamageInfoData
{
    public int m_Index = 0;
    public string m_Parent = string.Empty;
    public string m_Style = string.Empty;
    public float m_DamageRate = 1.0f;
    public Vector3 m_Center = Vector3.zero;
    public Vector3 m_Size = Vector3.one;
    public float m_Radius = 1;
    
    public DamageInfoData() { }
}

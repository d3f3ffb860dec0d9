/*
 * Plain holder for one map's settings: prefab name, text and thumbnail indices, game type and
 * minimap placement, each with a default until values are assigned.
 */
using UnityEngine;

public class MapInfoData
{
    public byte     m_Index = 0;

    public string   m_PrefabName            = string.Empty;
    public int      m_MapNameIndex          = 0;
    public int      m_RenderSettingIndex    = 0;
    public int      m_ThumbnailIndex        = 0;
    public int      m_ModeNameIndex         = 0;
    public int      m_ModeGoalIndex         = 0;
    public GameType m_GameType              = GameType.LAST;

    public Vector3  m_MinimapCenter         = Vector3.zero;
    public float    m_MinimapRate           = 5.75438f;
    public Vector3  m_MinimapTXScale        = Vector3.one * 3f;
}

/*
 * Map choice row in a toggle group: Set stores the map index, game type and name text code, then
 * shows the name and a thumbnail sprite. When its toggle turns on, ApplyMapData writes the index
 * and game type into GameDocument as the local selection. RefreshLabel runs on each enable and
 * re-reads the name, so the label follows a language change.
 */
using UnityEngine;

public class ListItem_MapList : ListItemBase
{
    #region DATA
    int m_MapNameIndex;
    GameType m_SelectedGameType = GameType.DeathMatch;
    #endregion

    #region START PROCESS
    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        RefreshLabel();
    }
    #endregion

    #region INTERFACE
    public void Set(MapInfoData InMapInfoData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);
        m_IntData = InMapInfoData.m_Index;
        m_SelectedGameType = InMapInfoData.m_GameType;
        m_MapNameIndex = InMapInfoData.m_MapNameIndex;
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(InMapInfoData.m_MapNameIndex));
        // The thumbnail index is zero-padded to two digits, so 3 gives "map_03".
        SetSpriteMain(string.Format("map_{0:D2}", InMapInfoData.m_ThumbnailIndex));
    }
    #endregion

    public override void RefreshLabel()
    {
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(m_MapNameIndex));
    }

    public void OnValueChange()
    {
        // Radio Button 일때 Toggle에서 OnValueChange가 Active된 것만 실행시켜주는 것이 time Issue에서 발생하지 않음.
        if (!UIToggle.current)
            return;

        // Only the toggle being switched on applies its map, so the one switched off in the same
        // group does not overwrite the choice.
        if (UIToggle.current.value)
        {
            ApplyMapData();
        }
    }

    public void ApplyMapData()
    {
        ClassSingleton<GameDocument>.Instance.SetLocalMapIndex(m_IntData);
        ClassSingleton<GameDocument>.Instance.SetLocalGameType(m_SelectedGameType);
    }
}

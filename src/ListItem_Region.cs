/*
 * Region row: Set shows the region name and keeps it in m_StringData; null data stores an empty
 * string and displays a dash instead.
 */
using UnityEngine;

public class ListItem_Region : ListItemBase
{
    #region START PROCESS
    void Awake()
    {
        Init();
    }
    #endregion

    #region INTERFACE
    public void Set(RegionData InData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);

        if (InData == null)
        {
            m_StringData = string.Empty;
            SetLabelMainText("-");
        }
        else
        {
            m_StringData = InData.m_Name;
            SetLabelMainText(InData.m_Name);
        }
    }
    #endregion
}

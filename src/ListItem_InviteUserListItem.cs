/*
 * Shows a given count as the main label of a list item inside a scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_InviteUserListItem : ListItemBase
{
    private List<UILabel> m_ListItemLabel = new List<UILabel>();

    public void Set(int cnt, UIScrollView InScrollView)
    {
        // 스크롤뷰 저장
        SetUIScrollView(InScrollView);

        SetLabelMainText(cnt.ToString());
    }
}

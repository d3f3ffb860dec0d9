/// <summary>
/// Language choice row: Set casts the row index to a LanguageType and shows its enum name, and
/// OnLanguageChange applies that type through LanguageManager.
/// </summary>
public class ListItem_Language : ListItemBase
{
    #region DATA
    LanguageType m_LanguageType;
    #endregion

    #region INTERFACE
    public void Set(int InIndex, UIScrollView InScrollView)
    {
        m_LanguageType = (LanguageType)InIndex;
        SetUIScrollView(InScrollView);
        SetLabelMainText(m_LanguageType.ToString());
    }
    #endregion

    public void OnLanguageChange()
    {
        ClassSingleton<LanguageManager>.Instance.SetLanguageType(m_LanguageType);
    }
}

/*
 * Server row: shows a numbered server name, stores the server ID in m_StringData, and tints a
 * state sprite by load. Null data clears the text and hides the sprite.
 */
using UnityEngine;

public class ListItem_Server : ListItemBase
{
    #region UI
    [SerializeField]
    UISprite m_SpriteState = null;
    #endregion

    #region START PROCESS
    void Awake()
    {
        Init();
    }
    #endregion

    #region END PROCESS
    void OnDestroy()
    {
        m_SpriteState = null;
    }
    #endregion

    #region INTERFACE
    public void Set(ServerListData InData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);

        if (InData == null)
        {
            m_StringData = string.Empty;
            SetLabelMainText(string.Empty);
            if (null != m_SpriteState)
            {
                m_SpriteState.enabled = false;
            }
        }
        else
        {
            m_StringData = InData.strID;
            SetLabelMainText(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ROOMLIST_SERVER), InData.nIndex));
            if (null != m_SpriteState)
            {
                m_SpriteState.enabled = true;

                //서버 정원대비 퍼센테이지
                float fPercentage = (float)InData.nCurSessionCount / (float)InData.nMaxSessionCount;

                //0.5 이상이라면 RED
                float colR = (0.5f <= fPercentage) ? 1.0f : fPercentage * 2.0f;
                // The color runs from green through yellow to red: 0.3 gives (0.6, 1, 0), 0.5
                // gives (1, 1, 0) and 0.75 gives (1, 0.5, 0).
                float colG = (0.5f <= fPercentage) ? (1.0f - fPercentage) * 2.0f : 1.0f;

                m_SpriteState.color = new Color(colR, colG, 0.0f);
            }
        }
    }
    #endregion
}

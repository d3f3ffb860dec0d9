/*
 * Holds a serialized array of CharacterInfoData looked up by slot index, and destroys it through
 * Util.DestroyArray on destroy. Get returns null for a slot outside the array; for example, slot 3
 * of three entries gives null.
 */
using UnityEngine;

public class HUDCharacterInfo : UIBase
{
    #region Variables
    [SerializeField] CharacterInfoData[]    m_Datas = null;
    #endregion Variables

    #region UnityMessage
    void OnDestroy ()
    {
        if ( null != m_Datas )
        {
            Util.DestroyArray<CharacterInfoData> ( ref m_Datas );
        }
    }
    #endregion UnityMessage

    public CharacterInfoData Get ( int InSlot )
    {
        if ( 0 > InSlot || m_Datas.Length <= InSlot )
        {
            return null;
        }
        return m_Datas[InSlot];
    }
}

/*
 * Map list fixed to death match and sized from that mode's map count.
 */
using UnityEngine;

public class DeathMatchMapList : MapListBase {

    void Awake()
    {
        m_GameType = GameType.DeathMatch;
        m_Itemcount = MapInfoManager.Instance.GetMapCountByGameType(m_GameType);
    }
}

/*
 * Sets this map list to the RoundMatch game type and takes its item count from MapInfoManager.
 */
using UnityEngine;

public class RoundMatchMapList : MapListBase {
	void Awake() {
		m_GameType = GameType.RoundMatch;
		m_Itemcount = MapInfoManager.Instance.GetMapCountByGameType(m_GameType);
	}
};

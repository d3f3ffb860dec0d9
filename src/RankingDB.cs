/*
 * Holds a single public integer index and no other data or behaviour.
 */
using UnityEngine;

public class RankingDB {
	public int						m_Index;
}

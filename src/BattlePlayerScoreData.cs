/*
 * Per-player scoreboard record. SetData copies user number, nickname, slot, team and class from a
 * roster entry, and takes kill and death counts as separate arguments.
 */
using UnityEngine;

public class BattlePlayerScoreData
{
    public int nUserNo;
    public byte bySlot;
    public byte byTeam;
    public byte byClass;
    public int nKill;
    public int nDeath;
    /// <summary>
    /// Starts as an empty string, not null, until SetData replaces it.
    /// </summary>
    public string strNickName = string.Empty;

    public BattlePlayerScoreData()
    {

    }

    public void SetData(ShareType.S_BATTLE_PLAYER InData, int InKill, int InDeath)
    {
        nUserNo = InData.nUserNo;
        strNickName = InData.strNickName;
        bySlot = InData.bySlot;
        byTeam = InData.byTeam;
        byClass = InData.byClass;
        nKill = InKill;
        nDeath = InDeath;
    }
}

/*
 * Keeps the client's roster of battle players as a lazily created singleton, together with a
 * per-user ready map, and sends the local player's position and status to peers through the Proud
 * P2P proxy. The roster changes only through AddPlayerList, DelPlayerList, the update methods and
 * AllClear. Lookups scan the list in order and take the first match, reporting a miss through
 * m_Default, -1, an empty string or TeamType.LAST. Send methods take their recipients from the
 * roster, leaving out the entry whose host ID equals the local one.
 */
using Nettention.Proud;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattlePlayer
{
    /// <summary>
    /// Created and cleared on first access, after which every access returns the same instance.
    /// </summary>
    public static BattlePlayer Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = new BattlePlayer();
                if (null == m_Instance)
                {
                    Logger.onError("failed to new BattlePlayer");
                }
                else
                {
                    m_Instance.Init();
                }
            }

            return m_Instance;
        }
    }

    private void Init()
    {
        AllClear();
    }

    /// <summary>
    /// Empties the roster and the ready map but keeps the singleton instance itself.
    /// </summary>
    public void AllClear()
    {
        m_PlayerList.Clear();
        m_States.Clear();
    }

    /// <summary>
    /// Appends every entry in order and sets its ready flag to false, overwriting an earlier true.
    /// The roster is not checked for the same user, so adding a user twice gives two roster entries
    /// but one ready flag. A null array does nothing.
    /// </summary>
    public void AddPlayerList(Nettention.Proud.FastArray<ShareType.S_BATTLE_PLAYER> InPlayerList)
    {
        if (null == InPlayerList)
        {
            return;
        }

        int nFastArrayCount = InPlayerList.Count;
        for (int i = 0; i < nFastArrayCount; ++i)
        {
            m_PlayerList.Add(InPlayerList[i]);
            if (true == m_States.ContainsKey(InPlayerList[i].nUserNo))
            {
                m_States[InPlayerList[i].nUserNo] = false;
            }
            else
            {
                m_States.Add(InPlayerList[i].nUserNo, false);
            }
        }
    }

    /// <summary>
    /// For each user number this removes only the first matching roster entry and its ready flag.
    /// Unknown numbers are ignored, and the outer loop ends early once the roster is empty.
    /// </summary>
    public void DelPlayerList(Nettention.Proud.FastArray<int> InPlayerList)
    {
        if (null == InPlayerList || null == m_PlayerList)
        {
            return;
        }

        int nFastArrayCount = InPlayerList.Count;
        for (int i = 0; i < nFastArrayCount && 0 < m_PlayerList.Count; ++i)
        {
            int nCount = m_PlayerList.Count;
            for (int j = 0; j < nCount; ++j)
            {
                if (InPlayerList[i] == m_PlayerList[j].nUserNo)
                {
                    if (true == m_States.ContainsKey(m_PlayerList[j].nUserNo))
                    {
                        m_States.Remove(m_PlayerList[j].nUserNo);
                    }
                    m_PlayerList.RemoveAt(j);
                    // Leaving the inner loop here matters, because nCount was read before RemoveAt
                    // and would otherwise index past the shortened list.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Marks the user ready, adding a map entry even for a user number with no roster entry.
    /// </summary>
    public void DoRespawnPlayerList(int InUserNo)
    {
        if (true == m_States.ContainsKey(InUserNo))
        {
            m_States[InUserNo] = true;
        }
        else
        {
            m_States.Add(InUserNo, true);
        }
    }

    /// <summary>
    /// Counts ready-map users that are not ready and whose roster team matches, doing one roster
    /// scan per key. A key with no roster entry resolves to TeamType.LAST. Example: flags {7:false,
    /// 8:true, 9:false}, with 7 and 8 on team A and 9 on team B, give 1 for A and 1 for B.
    /// </summary>
    public int GetNotReadyCount(TeamType InTeamType)
    {
        if (null == m_States)
        {
            return 0;
        }

        int nCount = 0;
        foreach (int i in m_States.Keys)
        {
            TeamType eTeamType;
            eTeamType = GetTeamByUserNo(i);
            if (InTeamType == eTeamType && false == m_States[i])
            {
                ++nCount;
            }
        }

        return nCount;
    }

    /// <summary>
    /// Users missing from the map read as not ready.
    /// </summary>
    public bool GetReadyByUserNo(int InUserNo)
    {
        if (null == m_States)
        {
            return false;
        }

        if (true == m_States.ContainsKey(InUserNo))
        {
            return m_States[InUserNo];
        }

        return false;
    }

    /// <summary>
    /// Changes only bMaster and eState of the first entry with the same user number; with no match
    /// the roster is left unchanged.
    /// </summary>
    public void UpdatePlayer(ShareType.S_BATTLE_PLAYER_UPDATE InPlayer)
    {
        int nCount = m_PlayerList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            if (InPlayer.nUserNo == m_PlayerList[i].nUserNo)
            {
                // The entry is copied, edited and written back to its slot, which is how an edit
                // reaches the list when the element type is a struct.
                ShareType.S_BATTLE_PLAYER sData = m_PlayerList[i];
                sData.bMaster = InPlayer.bMaster;
                sData.eState = InPlayer.eState;
                m_PlayerList[i] = sData;
                break;
            }
        }
    }

    /// <summary>
    /// Same copy-and-write-back update as UpdatePlayer, but it changes only eState.
    /// </summary>
    public void UpdatePlayerState(int InUserNo, ShareType.E_ROOM_PLAYER_STATE InState)
    {
        int nCount = m_PlayerList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            if (InUserNo == m_PlayerList[i].nUserNo)
            {
                ShareType.S_BATTLE_PLAYER sData = m_PlayerList[i];
                sData.eState = InState;
                m_PlayerList[i] = sData;
                break;
            }
        }
    }

    public int GetCount()
    {
        if (null == m_PlayerList)
        {
            return 0;
        }

        return m_PlayerList.Count;
    }

    /// <summary>
    /// Compares the team's byte value with each entry's byTeam; entries of other teams are ignored.
    /// </summary>
    public int GetTeamCount(TeamType InTeamType)
    {
        if (null == m_PlayerList)
        {
            return 0;
        }

        int nCount = 0;
        int nPlayerListCount = m_PlayerList.Count;
        for (int i = 0; i < nPlayerListCount; ++i)
        {
            if ((byte)InTeamType == m_PlayerList[i].byTeam)
            {
                ++nCount;
            }
        }

        return nCount;
    }

    /// <summary>
    /// A negative or too-large index gives false and the out value m_Default.
    /// </summary>
    public bool GetPlayerDataByOrder(int InOrder, out ShareType.S_BATTLE_PLAYER OutPlayer)
    {
        if (null == m_PlayerList || 0 > InOrder || m_PlayerList.Count <= InOrder)
        {
            OutPlayer = m_Default;
            return false;
        }

        OutPlayer = m_PlayerList[InOrder];

        return true;
    }

    /// <summary>
    /// Returns the first entry whose host ID matches; with no match the out value is m_Default.
    /// </summary>
    public bool GetPlayerDataByHostID(int InHostID, out ShareType.S_BATTLE_PLAYER OutPlayer)
    {
        if (null != m_PlayerList)
        {
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (InHostID == (int)m_PlayerList[i].nHostID)
                {
                    OutPlayer = m_PlayerList[i];
                    return true;
                }
            }
        }

        OutPlayer = m_Default;
        return false;
    }

    public bool GetPlayerDataByUserNo(int InUserNo, out ShareType.S_BATTLE_PLAYER OutPlayer)
    {
        if (null != m_PlayerList)
        {
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (InUserNo == m_PlayerList[i].nUserNo)
                {
                    OutPlayer = m_PlayerList[i];
                    return true;
                }
            }
        }

        OutPlayer = m_Default;
        return false;
    }

    /// <summary>
    /// InOrder is a zero-based position among that team's entries in roster order. Example: with
    /// teams [A, B, A], InOrder 1 for A returns the third entry and InOrder 2 finds nothing.
    /// </summary>
    public bool GetPlayerDataByTeam(TeamType InTeam, int InOrder, out ShareType.S_BATTLE_PLAYER OutPlayer)
    {
        if (null != m_PlayerList)
        {
            int nOrder = 0;
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if ((byte)InTeam == m_PlayerList[i].byTeam)
                {
                    if (nOrder == InOrder)
                    {
                        OutPlayer = m_PlayerList[i];
                        return true;
                    }
                    ++nOrder;
                }
            }
        }

        OutPlayer = m_Default;
        return false;
    }

    /// <summary>
    /// -1 means no roster entry has that host ID.
    /// </summary>
    public int GetUserNoByHostID(int InHostID)
    {
        if (null != m_PlayerList)
        {
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (InHostID == (int)m_PlayerList[i].nHostID)
                {
                    return m_PlayerList[i].nUserNo;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// An unknown user gives an empty string.
    /// </summary>
    public string GetNicknameByUserNo(int InUserNo)
    {
        if (null != m_PlayerList)
        {
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (InUserNo == m_PlayerList[i].nUserNo)
                {
                    return m_PlayerList[i].strNickName;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// TeamType.LAST comes back when the user is absent, so GetNotReadyCount counts such users only
    /// under LAST.
    /// </summary>
    public TeamType GetTeamByUserNo(int InUserNo)
    {
        if (null != m_PlayerList)
        {
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (InUserNo == m_PlayerList[i].nUserNo)
                {
                    return (TeamType)m_PlayerList[i].byTeam;
                }
            }
        }

        return TeamType.LAST;
    }

    /// <summary>
    /// -1 when the user is absent; otherwise the slot byte widened to int.
    /// </summary>
    public int GetSlotByUserNo(int InUserNo)
    {
        if (null != m_PlayerList)
        {
            int nCount = m_PlayerList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (InUserNo == m_PlayerList[i].nUserNo)
                {
                    return (int)m_PlayerList[i].bySlot;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Counts entries whose state is E_LOADING; entries in any other state are not counted.
    /// </summary>
    public int GetCountLoadedPlayerInBattle()
    {
        int nCount = 0;

        if (null != m_PlayerList)
        {
            for (int i = 0; i < m_PlayerList.Count; ++i)
            {
                if (ShareType.E_ROOM_PLAYER_STATE.E_LOADING == m_PlayerList[i].eState)
                {
                    ++nCount;
                }
            }
        }

        return nCount;
    }

    /// <summary>
    /// Builds the recipient array for P2P sends: every roster host except the local one, optionally
    /// preceded by the server. The sizes assume exactly one roster entry carries the local host ID.
    /// Example: four entries including the local player give [Server, h1, h2, h3] with the server,
    /// or [h1, h2, h3] without. An empty roster returns null.
    /// </summary>
    public HostID[] GetOtherHostID(bool bWithServer)
    {
        if (null == m_PlayerList || 0 >= m_PlayerList.Count)
        {
            return null;
        }

        int nArrayIndex = 0;
        HostID[] arHostID = null;

        if (true == bWithServer)
        {
            arHostID = new HostID[m_PlayerList.Count];
            arHostID[nArrayIndex++] = HostID.HostID_Server;
        }
        else
        {
            // With only the local player in the roster this is an empty array.
            arHostID = new HostID[m_PlayerList.Count - 1];
        }

        int nListCount = m_PlayerList.Count;
        for (int i = 0; i < nListCount; ++i)
        {
            if (ClassSingleton<GameDocument>.Instance.GetHostID() != (int)m_PlayerList[i].nHostID)
            {
                arHostID[nArrayIndex++] = m_PlayerList[i].nHostID;
            }
        }

        return arHostID;
    }

    /// <summary>
    /// Appends one score record per roster entry without clearing the target list; kills and deaths
    /// are fetched from MultiManager by user number.
    /// </summary>
    public void CopyToList(ref List<BattlePlayerScoreData> OutPlayerList)
    {
        if (null == OutPlayerList || null == m_PlayerList)
        {
            return;
        }

        int nCount = GetCount();
        for (int i = 0; i < nCount; ++i)
        {
            BattlePlayerScoreData sItem = new BattlePlayerScoreData();
            sItem.SetData(m_PlayerList[i], MultiManager.Instance.GetPlayerScoreKill(m_PlayerList[i].nUserNo), MultiManager.Instance.GetPlayerScoreDeath(m_PlayerList[i].nUserNo));
            OutPlayerList.Add(sItem);
        }
    }

    /// <summary>
    /// Sends the local player's position and camera world rotation, as Euler angles, to the server
    /// and every other roster host. Nothing is sent in a single-player game or a practice room,
    /// without a local player, in observer mode, or when the camera manager or P2P proxy is
    /// missing.
    /// </summary>
    public void SendPlayerPosRot()
    {
        if (true == ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.Single))
        {
            return;
        }

        if (RoomType.Practice == ClassSingleton<GameDocument>.Instance.GetLocalRoomType())
        {
            return;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null == player || true == player.IsObserverMode())
        {
            return;
        }

        if (null != player.GetCameraManager() && null != NetworkClient.Instance.GetP2PProxy())
        {
            HostID[] arHostID = GetOtherHostID(true);
            // A null or empty recipient list, as with an empty roster, skips the send.
            if (null != arHostID && 0 < arHostID.Length)
            {
                ShareType.S_LOCATION_INFO sLocationInfo;
                sLocationInfo.vecPos = UtilFunc.UniVecToNetVec(player.transform.position);
                sLocationInfo.vecRot = UtilFunc.UniVecToNetVec(player.GetCameraManager().GetWorldRotation().eulerAngles);

                // Uses the reliable, fast-encrypted send context.
                NetworkClient.Instance.GetP2PProxy().PlayerLocation(arHostID,
                                                                        RmiContext.FastEncryptedReliableSend,
                                                                        sLocationInfo);
            }
        }
    }

    /// <summary>
    /// Sends a status message code, narrowed to a byte, with a string to the other roster hosts
    /// only, not the server. It is skipped in single-player games or without a P2P proxy. An empty
    /// recipient array is still passed on.
    /// </summary>
    public void SendPlayerStatus(P2PMessage InMessage, string InValue)
    {
        if (true == ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.Single))
        {
            return;
        }

        if (null != NetworkClient.Instance.GetP2PProxy())
        {
            HostID[] arHostID = GetOtherHostID(false);
            if (null != arHostID)
            {
                NetworkClient.Instance.GetP2PProxy().PlayerStatus(arHostID,
                                                                    RmiContext.FastEncryptedReliableSend,
                                                                    (byte)InMessage,
                                                                    InValue);
            }
        }
    }

    private static BattlePlayer m_Instance = null;
    private float m_SentPlayerLocationRotY;
    private UnityEngine.Vector3 m_SentPlayerLocationPos = UnityEngine.Vector3.zero;
    private List<ShareType.S_BATTLE_PLAYER> m_PlayerList = new List<ShareType.S_BATTLE_PLAYER>();

    /// <summary>
    /// Maps user number to ready flag. It can hold users absent from the roster, since
    /// DoRespawnPlayerList adds keys for any number.
    /// </summary>
    private Dictionary<int, bool> m_States = new Dictionary<int, bool>();

    /// <summary>
    /// Handed out through the out parameter on every failed lookup.
    /// </summary>
    private ShareType.S_BATTLE_PLAYER m_Default = new ShareType.S_BATTLE_PLAYER();
}

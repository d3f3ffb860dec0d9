/*
 * Keeps the roster of remote players' Character objects, keyed by network host ID, together with
 * per-team scores and per-user kill and death tallies, and applies peer-to-peer status messages to
 * them. RecvPlayerStatus takes a message kind and a '|'-separated string; each handler splits and
 * parses that string, then drives the matching Character. Several handlers also copy that state
 * onto the local Player when the sender is the host the local player is observing. Query methods
 * scan the roster to build host ID arrays, count team members or the dead, and step the spectated
 * target through living teammates. The singleton is created and cleared on first access to
 * Instance, and a user's score entry is dropped along with the roster entry when that player
 * leaves.
 */
using UnityEngine;
using System.Collections.Generic;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;


public class MultiManager
{
    /// <summary>
    /// Creates the single instance lazily on first read and runs Init, so the roster starts empty;
    /// later reads return the same object.
    /// </summary>
    public static MultiManager	Instance
	{
		get
		{
			if( null == m_Instance )
			{
				m_Instance = new MultiManager();
				if( null == m_Instance )
				{
					Logger.onError("failed to new MultiManager");
					return null;
				}
				m_Instance.Init();
			}
			return m_Instance;
		}
	}

    /// <summary>
    /// Keyed by host ID, so lookups by user number below have to scan every entry, one pass over
    /// the roster each time.
    /// </summary>
    private Dictionary<int, Character> m_Characters = new Dictionary<int, Character>(); // HostID, Character
    
    void Init()
    {
        AllClear();
    }

    void OnDestroy()
    {
        AllClear();
    }

    public void AllClear()
    {
        m_Characters.Clear();
    }

    /// <summary>
    /// Inserts or overwrites, so a second Add for the same host ID replaces the earlier Character
    /// reference.
    /// </summary>
    public void Add(int InHostID, Character InCharacter)
    {
        if(false == m_Characters.ContainsKey(InHostID))
        {
            m_Characters.Add(InHostID, InCharacter);
        }
        else
        {
            m_Characters[InHostID] = InCharacter;
        }
    }

    /// <summary>
    /// For each user number in the list, finds the first roster entry with that UserNo, removes its
    /// score, calls ReadyDestroy on the Character, destroys its GameObject and drops it from the
    /// roster. User numbers with no match are skipped.
    /// </summary>
    public void DelPlayerList(FastArray<int> InPlayerList)
    {
        if(null == InPlayerList)
            return;
        int nCount = InPlayerList.Count;
        for(int i = 0; i < nCount; ++i)
        {
            foreach(int hostID in m_Characters.Keys)
            {
                if(InPlayerList[i] == m_Characters[hostID].UserNo)
                {
                    DelPlayerScore(m_Characters[hostID].UserNo);
                    m_Characters[hostID].ReadyDestroy();
                    GameObject.Destroy(m_Characters[hostID].gameObject);
                    m_Characters.Remove(hostID);
                    // The break right after Remove leaves the key enumeration before it can
                    // advance over the changed dictionary, which would throw.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns null rather than an empty array when the roster is empty. With bWithServer the
    /// server ID takes slot 0 and the players follow, so three players give a length of four.
    /// </summary>
    public HostID[] GetOtherHostID(bool bWithServer = false)
    {
        if(null == m_Characters || 0 >= m_Characters.Count)
            return null;
        int nIndex = 0;
        HostID[] hostIDs = null;
        if (bWithServer)
        {
            hostIDs = new HostID[m_Characters.Count + 1];
            hostIDs[nIndex++] = HostID.HostID_Server;
        }
        else
        {
            hostIDs = new HostID[m_Characters.Count];
        }
        foreach (int hostID in m_Characters.Keys)
        {
            hostIDs[nIndex++] = (HostID)hostID;
        }
        return hostIDs;
    }

    /// <summary>
    /// The array is sized by a first pass through GetTeamCount and filled in a second pass, so both
    /// passes must agree on team membership. A team with no members yields an empty array, while an
    /// empty roster yields null.
    /// </summary>
    public HostID[] GetHostIDByTeam(TeamType InTeamType)
    {
        if (null == m_Characters || 0 >= m_Characters.Count)
            return null;
        int nCount = GetTeamCount(InTeamType);
        int nIndex = 0;
        HostID[] hostIDs = new HostID[nCount];
        foreach (int hostID in m_Characters.Keys)
        {
            if(InTeamType == m_Characters[hostID].TeamType)
            {
                hostIDs[nIndex] = (HostID)hostID;
                nIndex += 1;
            }
        }
        return hostIDs;
    }

    /// <summary>
    /// One user number per roster entry, in key enumeration order; null when the roster is empty.
    /// </summary>
    public int[] GetUserNoAll()
    {
        if (null == m_Characters || 0 >= m_Characters.Count)
            return null;
        int nIndex = 0;
        int[] userNoArray = new int[m_Characters.Count];
        foreach (int hostID in m_Characters.Keys)
        {
            userNoArray[nIndex] = m_Characters[hostID].UserNo;
            nIndex += 1;
        }
        return userNoArray;
    }
    /// <summary>
    /// Counts members of the given team whose Character reports IsInDead; an empty roster gives 0.
    /// </summary>
    public int GetDeadCount(TeamType InTeamType)
    {
        if(null == m_Characters)
            return 0;
        int nDeadCount = 0;
        foreach (int hostID in m_Characters.Keys)
        {
            if(InTeamType == m_Characters[hostID].TeamType && m_Characters[hostID].IsInDead())
            {
                nDeadCount += 1;
            }
        }
        return nDeadCount;
    }

    public int GetTeamCount(TeamType InTeamType)
    {
        if (null == m_Characters)
            return 0;
        int nTeamCount = 0;
        foreach (int hostID in m_Characters.Keys)
        {
            if (InTeamType == m_Characters[hostID].TeamType)
            {
                nTeamCount += 1;
            }
        }
        return nTeamCount;
    }

    /// <summary>
    /// Returns null both for an empty roster and for an unknown host ID.
    /// </summary>
    public Character GetCharacterByHostID(int InHostID)
    {
        if(null == m_Characters || 0 >= m_Characters.Count)
            return null;
        if (m_Characters.ContainsKey(InHostID))
        {
             return m_Characters[InHostID];
        }
        return null;
    }

    /// <summary>
    /// Linear scan; if two entries share a UserNo, the first one enumerated wins.
    /// </summary>
    public Character GetCharacterByUserNo(int InUserNo)
    {
        if (null == m_Characters || 0 >= m_Characters.Count)
            return null;
        foreach (int hostID in m_Characters.Keys)
        {
            if(InUserNo == m_Characters[hostID].UserNo)
            {
                return m_Characters[hostID];
            }
        }
        return null;
    }

    /// <summary>
    /// True only when the host ID is in the roster and its Character carries that exact user
    /// number.
    /// </summary>
    public bool IsSame(int InHostID, int InUserNo)
    {
        if (null == m_Characters || 0 >= m_Characters.Count )
            return false;
        if (false == m_Characters.ContainsKey(InHostID))
            return false;
        if (InUserNo == m_Characters[InHostID].UserNo)
            return true;
        return false;
    }

    public void SetWeapon(int InUserNo, ShareType.E_EQUIP_TYPE InSlot)
    {
        if (null == m_Characters)
            return;
        foreach (int hostID in m_Characters.Keys)
        {
            if (InUserNo == m_Characters[hostID].UserNo)
            {
                // 캐릭터에 무기 장착
                m_Characters[hostID].OnSetWeapon((int)GlobalValue.GetEquipmentTypeByShareType(InSlot));

                // 플레이어에 무기 장착 (3D뷰 뿐만 아니라. 3D뷰는 본캐릭터 플레이어 체크 루프에서 걸리지 않는 조건임. 그래서, 본캐릭터 플레이어에 무기 장착도 해줘야 함.)
                Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
                // The local Player mirrors the weapon only when it has BT data and is observing
                // this host; it receives the Character's current weapon index and model index.
                if (null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(hostID))
                {
                    pPlayer.ChangeOTWeapon(m_Characters[hostID].GetCurrentWeaponIndex(), m_Characters[hostID].ModelIndex);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Position and rotation go to SetNextTransform; updates for host IDs not in the roster are
    /// dropped.
    /// </summary>
    public void RecvPlayerPosRot(int InHostID, Vector3 InPos, Vector3 InRot)
    {
        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].SetNextTransform(InPos, InRot);
        }
    }
    /// <summary>
    /// Dispatches on the message kind, and kinds not listed here are ignored. Each handler defines
    /// the field layout of InValue, a '|'-separated string.
    /// </summary>
    public void RecvPlayerStatus(int InHostID, P2PMessage InMessage, string InValue)
    {
        switch(InMessage)
        {
            case P2PMessage.LowerAnim:
                RecvPlayerStatus_LowerAnim(InHostID, InValue);
                break;
            case P2PMessage.Jump:
                RecvPlayerStatus_Jump(InHostID, InValue);
                break;
            case P2PMessage.Hit:
                RecvPlayerStatus_Hit(InHostID, InValue);
                break;
            case P2PMessage.Health:
                RecvPlayerStatus_Health(InHostID, InValue);
                break;
            case P2PMessage.PreFire:
                RecvPlayerStatus_PreFire(InHostID, InValue);
                break;
            case P2PMessage.Fire:
                RecvPlayerStatus_Fire(InHostID, InValue);
                break;
            case P2PMessage.Cut:
                RecvPlayerStatus_Cut(InHostID, InValue);
                break;
            case P2PMessage.Throw:
                RecvPlayerStatus_Throw(InHostID, InValue);
                break;
            case P2PMessage.Reload:
                RecvPlayerStatus_Reload(InHostID, InValue);
                break;
            case P2PMessage.DoneReload:
                RecvPlayerStatus_DoneReload(InHostID, InValue);
                break;
            case P2PMessage.Focus:
                RecvPlayerStatus_Focus(InHostID, InValue);
                break;
            case P2PMessage.ZoomIn:
                RecvPlayerStatus_ZoomIn(InHostID, InValue);
                break;
        }
    }

    /// <summary>
    /// Expects at least three integer fields: animation, forward and left. For example, "2|1|0"
    /// gives SetLowerAnim(2, 1, 0). Fewer fields or an unknown host return without effect, and
    /// non-numeric fields make int.Parse throw.
    /// </summary>
    void RecvPlayerStatus_LowerAnim(int InHostID, string InValue)
    {
        string[] strParse = InValue.Split('|');
        if (null == strParse || 3 > strParse.Length)
        {
            return;
        }

        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            int nAnim = int.Parse(strParse[0]);
            int nForward = int.Parse(strParse[1]);
            int nLeft = int.Parse(strParse[2]);
            m_Characters[InHostID].SetLowerAnim(nAnim, nForward, nLeft);
        }
    }

    void RecvPlayerStatus_Jump(int InHostID, string InValue)
    {
        
        string[] strParse = InValue.Split('|');
        if (null==strParse || 1>strParse.Length)
        {
            return;
        }

        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            // bool.Parse accepts "True" or "False" in any letter case and throws on anything else,
            // such as "1".
            bool bJump = bool.Parse(strParse[0]);
            m_Characters[InHostID].SetJump(bJump);
        }

    }

    /// <summary>
    /// Expects ten fields: target host ID, damage, head-shot flag, weapon index, hit direction
    /// x/y/z and hit point x/y/z. InHostID is the shooter.
    /// </summary>
    void RecvPlayerStatus_Hit(int InHostID, string InValue)
    {
        string[] strParse = InValue.Split('|');
        if (null == strParse || 10 > strParse.Length)
        {
            return;
        }

        if (null == m_Characters)
            return;
        // All fields are parsed before any roster check, so a malformed field throws even when
        // neither host is known.
        int nHostID = int.Parse(strParse[0]);
        int nDamage = int.Parse(strParse[1]);
        bool bHead = bool.Parse(strParse[2]);
        int nWeaponIndex = int.Parse(strParse[3]);
        Vector3 pHitDir = new Vector3();
        pHitDir.x = float.Parse(strParse[4]);
        pHitDir.y = float.Parse(strParse[5]);
        pHitDir.z = float.Parse(strParse[6]);
        Vector3 pHitPoint = new Vector3();
        pHitPoint.x = float.Parse(strParse[7]);
        pHitPoint.y = float.Parse(strParse[8]);
        pHitPoint.z = float.Parse(strParse[9]);

        // When the target is the local host, the local Player takes the damage, using the
        // shooter's current position and the weapon converted to its share type. This requires the
        // shooter to be in the roster.
        if (ClassSingleton<GameDocument>.Instance.GetHostID() == nHostID)
        {
            Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
            if (null != pPlayer && m_Characters.ContainsKey(InHostID) && null != m_Characters[InHostID])
            {
                pPlayer.DoDamage(InHostID, nDamage, bHead, m_Characters[InHostID].transform.position, GlobalValue.GetShareTypeEquipType(nWeaponIndex));
            }
        }
        else
        {
            // Otherwise the target is another remote player, and only its Character plays the hit
            // reaction, given the shooter's host ID, the head flag, the direction and the point.
            if (m_Characters.ContainsKey(nHostID) && null != m_Characters[nHostID])
            {
                m_Characters[nHostID].DoHit(InHostID, bHead, pHitDir, pHitPoint);
            }
        }
    }

    /// <summary>
    /// Reads one integer field, the new health value, and applies it to the sender's Character.
    /// </summary>
    void RecvPlayerStatus_Health(int InHostID, string InValue)
    {
        string[] strParse = InValue.Split('|');
        if (null == strParse || 1 > strParse.Length)
        {
            return;
        }

        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            int nHealth = int.Parse(strParse[0]);
            m_Characters[InHostID].SetHealth(nHealth);
        }
    }

    /// <summary>
    /// The sender's Character starts its pre-fire step. If the local Player is observing the
    /// sender, any fire animation it is playing is stopped and its BT data enters the pre-fire
    /// state.
    /// </summary>
    void RecvPlayerStatus_PreFire(int InHostID, string InValue)
    {
        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].OnPreFire();
        }

        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if(null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(InHostID))
        {
            if (pPlayer.IsPlayingFireAny()) pPlayer.StopFireAll();
            pPlayer.GetBTData().m_StatePreFire = true;
        }
    }

    /// <summary>
    /// Fire moves the observer's BT data from pre-fire to fire, except that a throw-type weapon
    /// goes straight to post-fire and skips fire.
    /// </summary>
    void RecvPlayerStatus_Fire(int InHostID, string InValue)
    {
        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].OnFire();
        }

        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if(null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(InHostID))
        {
            if(pPlayer.IsPlayingFireAny()) pPlayer.StopFireAll();
            if (pPlayer.GetOTWeaponEquipmentType() == EquipmentType.Throw)
            {
                pPlayer.GetBTData().m_StatePreFire = false;
                pPlayer.GetBTData().m_StateFire = false;
                pPlayer.GetBTData().m_StatePostFire = true;
            }
            else
            {
                pPlayer.GetBTData().m_StatePreFire = false;
                pPlayer.GetBTData().m_StateFire = true;
                pPlayer.GetBTData().m_StatePostFire = false;
            }
        }
    }

    /// <summary>
    /// A cut sets the same flag pattern as a non-throw Fire: pre-fire off, fire on, post-fire off.
    /// </summary>
    void RecvPlayerStatus_Cut(int InHostID, string InValue)
    {
        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].OnCut();
        }

        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(InHostID))
        {
            if (pPlayer.IsPlayingFireAny()) pPlayer.StopFireAll();
            pPlayer.GetBTData().m_StatePreFire = false;
            pPlayer.GetBTData().m_StateFire = true;
            pPlayer.GetBTData().m_StatePostFire = false;
        }
    }

    /// <summary>
    /// Expects nine fields, read in order through nIndex: grenade type, position x/y/z, direction
    /// x/y/z, force, and team as an integer cast to TeamType.
    /// </summary>
    void RecvPlayerStatus_Throw(int InHostID, string InValue)
    {
        string[] strParse = InValue.Split('|');
        if (null == strParse || 9 > strParse.Length)
        {
            return;
        }
        int nIndex = 0;
        int nThrowGrenadeType = int.Parse(strParse[nIndex++]);
        Vector3 pPosition = new Vector3(float.Parse(strParse[nIndex++]), float.Parse(strParse[nIndex++]), float.Parse(strParse[nIndex++]));
        Vector3 pDirection = new Vector3(float.Parse(strParse[nIndex++]), float.Parse(strParse[nIndex++]), float.Parse(strParse[nIndex++]));
        float fForce = float.Parse(strParse[nIndex++]);
        TeamType eTeam = (TeamType)int.Parse(strParse[nIndex++]);

        // The grenade object comes from CachedManager at the given position. If no object or no
        // ProjectileBase comes back, nothing else happens.
        GameObject prefabObject = CachedManager.Instance.Throw("FX", "Grenade", pPosition);
        if (null != prefabObject)
        {
            ProjectileBase pProjectile = prefabObject.GetComponent<ProjectileBase>();
            if (null != pProjectile)
            {
                // Resistance and damage are read from ControlManager by key rather than sent in
                // the message, and the final argument to Set is false.
                float fThrowResist = ControlManager.Instance.Get<float>("ThrowResist", 0);
                float fThrowDamage = ControlManager.Instance.Get<float>("ThrowDamage", 0);
                pProjectile.Set(pDirection, fForce, fThrowResist, fThrowDamage, false);
                pProjectile.SetTeamType(eTeam);

                if (null != m_Characters && m_Characters.ContainsKey(InHostID))
                {
                    // The thrower's voice line plays only when the grenade's team equals the local
                    // player's team.
                    if (eTeam == ClassSingleton<GameDocument>.Instance.GetTeamType())
                    {
                        m_Characters[InHostID].PlayVoice("throwgrenade");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects three fields: vertical and horizontal FOV values and a zoom flag, where exactly "0"
    /// means not zoomed and any other text means zoomed. Applied only when the local Player is
    /// observing the sender; the sender's Character is not touched.
    /// </summary>
    void RecvPlayerStatus_ZoomIn(int InHostID, string InValue)
    {
        string[] strParse = InValue.Split('|');
        if (null == strParse || 3 > strParse.Length)
        {
            return;
        }

        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(InHostID))
        {
            int nIndex = 0;
            float fVertical = float.Parse(strParse[nIndex++]);
            float fHorizontal = float.Parse(strParse[nIndex++]);
            bool bIsZoomed = "0" == strParse[nIndex++] ? false : true;
            pPlayer.SetNextFOV(fVertical, fHorizontal, bIsZoomed);
        }
    }

    /// <summary>
    /// For the observed sender, a shotgun starts at the pre-reload state, and the message is
    /// ignored while a reload animation is already playing. Every other weapon type jumps straight
    /// to the reload state.
    /// </summary>
    void RecvPlayerStatus_Reload(int InHostID, string InValue)
    {
        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].OnReload();
        }
        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(InHostID))
        {
            if (pPlayer.GetOTWeaponWeaponType() == WeaponType.shotgun)
            {
                if (pPlayer.IsPlayingReloadAny())
                    return;
                pPlayer.GetBTData().m_StatePreReload = true;
                pPlayer.GetBTData().m_StateReload = false;
                pPlayer.GetBTData().m_StatePostReload = false;
            }
            else
            {
                pPlayer.GetBTData().m_StatePreReload = false;
                pPlayer.GetBTData().m_StateReload = true;
                pPlayer.GetBTData().m_StatePostReload = false;
            }
        }
    }

    /// <summary>
    /// Ends the reload on both sides: the Character runs DoneReload, and the observer's BT data is
    /// left in post-reload with all reload animations stopped.
    /// </summary>
    void RecvPlayerStatus_DoneReload(int InHostID, string InValue)
    {
        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].DoneReload();
        }

        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != pPlayer && pPlayer.GetBTData() != null && IsFromObserverTargeted(InHostID))
        {
            pPlayer.GetBTData().m_StatePreReload = false;
            pPlayer.GetBTData().m_StateReload = false;
            pPlayer.GetBTData().m_StatePostReload = true;
            pPlayer.StopReloadAll();
        }
    }

    /// <summary>
    /// Expects one integer field: 0 clears focus and any other value sets it. The field is parsed
    /// before the roster check.
    /// </summary>
    void RecvPlayerStatus_Focus(int InHostID, string InValue)
    {
        string[] strParse = InValue.Split('|');
        if (null == strParse || 1 > strParse.Length)
        {
            return;
        }
        bool bFocus = (0 == int.Parse(strParse[0])) ? false : true;

        if (null == m_Characters)
            return;
        if (m_Characters.ContainsKey(InHostID))
        {
            m_Characters[InHostID].Focus = bFocus;
        }
    }

    /// <summary>
    /// Picks the team member with the highest kill count from the score table. The comparison is
    /// strict, so ties go to the first one enumerated. Users without a score count as 0, which
    /// still beats the starting -1. Returns -1 when the team has no members.
    /// </summary>
    public int GetTopScorerHostID(TeamType InTeam)
    {
        // 1. 가장 점수가 높은 사람을 찾아 냄.
        int nHostID = -1;
        if (null == m_Characters)
            return nHostID;
        int nTopScore = -1;
        foreach (int hostID in m_Characters.Keys)
        {
            if (InTeam == m_Characters[hostID].TeamType)
            {
                int nScore = GetPlayerScoreKill(m_Characters[hostID].UserNo);
                if (nScore > nTopScore)
                {
                    nHostID = hostID;
                    nTopScore = nScore;
                }
            }
        }
        return nHostID;
    }

    /// <summary>
    /// Steps the spectated host to the next living teammate in GetOtherHostID order, or to the
    /// previous one when InReversed. With living teammates enumerated as 5, 7, 9: from 7 forward
    /// gives 9, and from 9 forward finds nothing after it and wraps to 5. Reversed walks 9, 7, 5,
    /// so from 7 it gives 5.
    /// </summary>
    public int GetNextHostID(TeamType InTeam, int InCurHostID, bool InReversed)
    {
        int nHostID = InCurHostID;
        if (null == m_Characters)
            return nHostID;
        // A null array means an empty roster, and the current host ID comes back unchanged.
        HostID[] otherHostIDs = GetOtherHostID(false);
        if (null == otherHostIDs)
            return nHostID;
        int nOtherCount = otherHostIDs.Length;
        // 2. 상태를 확인 한 후 다음 사람의 상태를 봄.
        bool bMe = false;
        // nFirst holds the first living teammate met in the walk direction and serves as the
        // wrap-around target.
        int nFirst = -1;
        if (InReversed && 0 < nOtherCount)
        {
            for (int i = nOtherCount - 1; i >= 0; i--)
            {
                if (InTeam == m_Characters[(int)otherHostIDs[i]].TeamType &&
                    false == m_Characters[(int)otherHostIDs[i]].IsInDead())
                {
                    if (-1 == nFirst) nFirst = (int)otherHostIDs[i];

                    // bMe records that the current host has been passed; only a match after that
                    // point is taken.
                    if ((int)otherHostIDs[i] == InCurHostID)
                    {
                        bMe = true;
                    }
                    else
                    {
                        if (false == bMe)
                            continue;
                        nHostID = (int)otherHostIDs[i];
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < nOtherCount; i++)
            {
                if (InTeam == m_Characters[(int)otherHostIDs[i]].TeamType &&
                    false == m_Characters[(int)otherHostIDs[i]].IsInDead())
                {
                    if (-1==nFirst) nFirst = (int)otherHostIDs[i];

                    if ((int)otherHostIDs[i] == InCurHostID)
                    {
                        bMe = true;
                    }
                    else
                    {
                        if(false == bMe)
                            continue;
                        nHostID = (int)otherHostIDs[i];
                        break;
                    }
                }
            }
        }
        // 3. 지금이 지금 사람이라면 맨 첫 사람을 보여줌.
        if(InCurHostID == nHostID && -1 != nFirst)
        {
            nHostID = nFirst;
        }
        return nHostID;
    }

    /// <summary>
    /// True when the local Player exists and its observer target is this host, meaning the local
    /// view is spectating that sender.
    /// </summary>
    private bool IsFromObserverTargeted(int InHostID)
    {
        Player pPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != pPlayer && pPlayer.GetObserverTargetHostID() == InHostID)
        {
            return true;
        }
        return false;
    }

    private static MultiManager m_Instance = null;


    /// <summary>
    /// Indexed by team number, 0 and 1.
    /// </summary>
    private int[] m_TeamScore = new int[2];

    /// <summary>
    /// Writes 0 into every slot through SetTeamScore.
    /// </summary>
    public void ResetTeamScore()
    {
        for (int i = m_TeamScore.Length, j = 0; j < i; ++j)
        {
            SetTeamScore((byte)j, 0);
        }
    }

    /// <summary>
    /// Indices past the array end are ignored; a byte index can't be negative.
    /// </summary>
    public void SetTeamScore(byte InTeam, int InTeamScore)
    {
        if (null == m_TeamScore || (int)InTeam >= m_TeamScore.Length)
            return;

        m_TeamScore[(int)InTeam] = InTeamScore;
    }

    /// <summary>
    /// Out-of-range team numbers read as 0.
    /// </summary>
    public int GetTeamScore(byte InTeam)
    {
        if (null == m_TeamScore || (int)InTeam >= m_TeamScore.Length)
            return 0;

        return m_TeamScore[(int)InTeam];
    }


    /// <summary>
    /// Kill and death tally for one user, changed in place by SetPlayerScore.
    /// </summary>
    class PlayerScore
    {
        public int Kill;
        public int Death;
        public PlayerScore(int InKill, int InDeath)
        {
            Kill = InKill;
            Death = InDeath;
        }
    }

    // <수신> 유저 번호, 점수 묶음
    private Dictionary<int, PlayerScore> m_PlayerScore = new Dictionary<int, PlayerScore>();

    public void ResetPlayerScore()
    {
        m_PlayerScore.Clear();
    }

	public void SetPlayerScoreAll()
	{
	}

	/// <summary>
	/// Creates the entry on the first report and afterwards overwrites both counts in place, so the
	/// values are absolute totals, not increments.
	/// </summary>
	public void SetPlayerScore(int InUserNo, int InKill, int InDeath)
    {
        if (false == m_PlayerScore.ContainsKey(InUserNo))
        {
            m_PlayerScore.Add(InUserNo, new PlayerScore(InKill, InDeath));
        }
        else
        {
            m_PlayerScore[InUserNo].Kill = InKill;
            m_PlayerScore[InUserNo].Death = InDeath;
        }
    }

    /// <summary>
    /// Called from DelPlayerList; an unknown user number changes nothing.
    /// </summary>
    private void DelPlayerScore(int InUserNo)
    {
        if (m_PlayerScore.ContainsKey(InUserNo))
        {
            m_PlayerScore.Remove(InUserNo);
        }
    }

    /// <summary>
    /// Unknown users read as 0 kills, which GetTopScorerHostID relies on to rank players without a
    /// score entry.
    /// </summary>
    public int GetPlayerScoreKill(int InUserNo)
    {
        if (m_PlayerScore.ContainsKey(InUserNo))
        {
            return m_PlayerScore[InUserNo].Kill;
        }
        return 0;
    }

    /// <summary>
    /// Unknown users read as 0 deaths.
    /// </summary>
    public int GetPlayerScoreDeath(int InUserNo)
    {
        if (m_PlayerScore.ContainsKey(InUserNo))
        {
            return m_PlayerScore[InUserNo].Death;
        }
        return 0;
    }
}

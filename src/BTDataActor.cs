/*
 * Per-actor blackboard that behaviour-tree condition nodes read and other code sets. It holds
 * public state booleans, a select flag kept private behind accessors, an event bitmask, type
 * counters, and revival and explosion timers. Reset clears the state booleans in one call, but
 * leaves event flags, type values, revival fields and explosion times as they are.
 */
using UnityEngine;

public class BTDataActor
{
    /// <summary>
    /// Each value is a distinct bit, so several events can be held in m_EventFlag at once.
    /// </summary>
    public enum EventFlag
    {
        None = 0,
        ChangeWeaponPrimary = 1,
        Fire = 2,
        ChangeWeaponPrev = 4
    }

    /// <summary>
    /// Bitmask of EventFlag values; for example, AddFlag(Fire) then AddFlag(ChangeWeaponPrev) gives
    /// 2|4 = 6, and DelFlag(Fire) then leaves 4.
    /// </summary>
    private int m_EventFlag;

    public bool m_StateDeath;
    public bool m_StateBeShot;

    public int m_DeathType = 1;
    public int m_RespawnType = 1;
    public int m_RecoilType = 1;

    public bool m_StatePreFire;
    public bool m_StateFire;
    public bool m_StatePostFire;

    public bool m_StatePreReload;
    public bool m_StateReload;
    public bool m_StatePostReload;

    private bool m_StateSelect;
    public bool m_StateReactionInLobby;

    public bool m_StateRespawn;
    public bool m_StateFury;

    public int m_RevivalCount;
    public float m_MaxRevivalTime;
    public float m_CurRevivalTime;

    public float m_MaxReadyExplosionTime = 3.0f;
    public float m_CurReadyExplosionTime = 3.0f;

    /// <summary>
    /// Virtual so derived data can clear its own extra state as well. It reuses ResetFireAll and
    /// ResetReloadAll so the fire and reload groups are cleared exactly as those methods do.
    /// </summary>
    public virtual void Reset()
    {
        m_StateDeath = false;
        m_StateBeShot = false;

        ResetFireAll();
        ResetReloadAll();

        m_StateSelect = false;
        m_StateReactionInLobby = false;

        m_StateRespawn = false;
        m_StateFury = false;
    }

    public bool IsStateFireAny()
    {
        return (true == m_StatePreFire) ||
                (true == m_StateFire) ||
                (true == m_StatePostFire);
    }

    public void ResetFireAll()
    {
        m_StatePreFire = false;
        m_StateFire = false;
        m_StatePostFire = false;
    }

    public bool IsStateReloadAny()
    {
        return (true == m_StatePreReload) ||
                (true == m_StateReload) ||
                (true == m_StatePostReload);
    }

    public void ResetReloadAll()
    {
        m_StatePreReload = false;
        m_StateReload = false;
        m_StatePostReload = false;
    }

    /// <summary>
    /// Replaces every bit rather than adding one, so SetFlag(None) clears all pending events.
    /// </summary>
    public void SetFlag(EventFlag InFlag)
    {
        m_EventFlag = (int)InFlag;
    }

    public void AddFlag(EventFlag InFlag)
    {
        m_EventFlag |= (int)InFlag;
    }

    public void DelFlag(EventFlag InFlag)
    {
        m_EventFlag &= ~(int)InFlag;
    }

    /// <summary>
    /// True when any bit of the argument is set; since None is zero, IsFlag(None) is always false.
    /// </summary>
    public bool IsFlag(EventFlag InFlag)
    {
        return 0 != (m_EventFlag & (int)InFlag);
    }

    public void SetStateSelect(bool InState)
    {
        m_StateSelect = InState;
    }

    public bool IsStateSelect()
    {
        return m_StateSelect;
    }

    public void SetStateRespawn(bool InState)
    {
        m_StateRespawn = InState;
    }

    public bool IsStateRespawn()
    {
        return m_StateRespawn;
    }

    public void SetStateFury(bool InState)
    {
        m_StateFury = InState;
    }

    public void ShuffleZombieIdleBeShot()
    {
        // The int overload of Random.Range excludes its upper bound, so the result is 1, 2 or 3.
        m_RecoilType = Random.Range(1, 4);
    }

    public void RefreshReadyExplosionTime(float InMax)
    {
        // Sets current and maximum to the same value, so the countdown restarts full.
        m_MaxReadyExplosionTime = m_CurReadyExplosionTime = InMax;
    }
}

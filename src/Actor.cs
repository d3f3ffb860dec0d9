/*
 * Defines the base actor component: identity properties (user number, host id, team, model index)
 * and a BTDataActor state object, plus a long set of virtual Play/Stop/IsPlaying/IsDone hooks for
 * fire, reload, select, be-shot, movement, lobby and zombie actions. In this class nearly every
 * hook is a no-op or returns false, so a plain Actor never reports any phase as playing or done,
 * and subclasses override the hooks they support. The BT data starts null and exists only after
 * InitBTData runs. IsInDead and OnBeShot, the only methods here that touch that state, reach it
 * through the virtual GetBTData, so an override of that accessor is honoured.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
    /// <summary>
    /// Null until InitBTData or a subclass assigns it. IsInDead and OnBeShot both tolerate the null
    /// case.
    /// </summary>
    protected BTDataActor m_BTData = null;

    public int UserNo { get; set; }
    public int HostID { get; set; }
    public TeamType TeamType { get; set; }
    public int ModelIndex { get; set; }
    public bool IsWoman { get; set; }

    public int SpecialSkill { get; set; }

    /// <summary>
    /// Awake sets this to true, so every actor starts focused. Nothing in this class reads it.
    /// </summary>
    public bool Focus { get; set; }

    void Awake()
    {
        Focus = true;
    }

    // BT Data
    // ============================================================================================
    public virtual BTDataActor GetBTData()
    {
        // A subclass may override this to return another object. Every member here reads BT data
        // through this call rather than the field.
        return m_BTData;
    }

    /// <summary>
    /// Not called anywhere in this class, so GetBTData returns null until a subclass calls it.
    /// Calling it again replaces the object and drops any death or be-shot flags set on the
    /// previous one.
    /// </summary>
    protected virtual void InitBTData()
    {
        m_BTData = new BTDataActor();
    }

    public bool IsInDead()
    {
        // An actor with no BT data counts as dead, so callers that skip dead actors also skip
        // actors not yet initialised.
        if (GetBTData() == null)
        {
            return true;
        }

        return GetBTData().m_StateDeath;
    }

    /// <summary>
    /// Only updates the flag; playing a be-shot animation is left to PlayBeShot. Silently does
    /// nothing when BT data is null.
    /// </summary>
    public virtual void OnBeShot(bool InBeShot)
    {
        if (GetBTData() != null)
        {
            GetBTData().m_StateBeShot = InBeShot;
        }
    }

    /// <summary>
    /// Base actors are never in observer mode.
    /// </summary>
    public virtual bool IsObserverMode()
    {
        return false;
    }

    /// <summary>
    /// Empty in the base class; any teardown comes from overriding classes.
    /// </summary>
    public virtual void ReadyDestroy()
    {

    }

    // Idle
    // ============================================================================================
    public virtual void PlayIdle()
    {
    }

    public virtual void StopIdle()
    {
    }

    // Fire
    // ============================================================================================
    public virtual bool IsDonePreFire()
    {
        // Every IsDone and IsPlaying query in the base returns false, so a plain Actor never
        // reports any phase as finished or running.
        return false;
    }

    public virtual bool IsPlayingPreFire()
    {
        return false;
    }

    public virtual void PlayPreFire()
    {
    }

    public virtual void StopPreFire()
    {
    }

    public virtual void PlayFire()
    {
    }

    public virtual void StopFire()
    {
    }

    public virtual bool IsPlayingFire()
    {
        return false;
    }

    public virtual bool IsDoneFire()
    {
        return false;
    }

    public virtual bool IsDonePostFire()
    {
        return false;
    }

    public virtual bool IsPlayingPostFire()
    {
        return false;
    }

    public virtual void PlayPostFire()
    {
    }

    public virtual void StopPostFire()
    {
    }

    public virtual bool IsPlayingFireAny()
    {
        // Combines the three phase checks through virtual calls, so a subclass that overrides
        // IsPlayingPreFire, IsPlayingFire and IsPlayingPostFire gets a correct result here without
        // overriding this method.
        return IsPlayingPreFire() || IsPlayingFire() || IsPlayingPostFire();
    }

    /// <summary>
    /// Does not call StopPreFire, StopFire or StopPostFire, so an override has to stop each phase
    /// itself.
    /// </summary>
    public virtual void StopFireAll()
    {
    }

    // Reload
    // ============================================================================================
    public virtual bool IsDonePreReload()
    {
        return false;
    }

    public virtual bool IsPlayingPreReload()
    {
        return false;
    }

    public virtual void PlayPreReload()
    {
    }

    public virtual void StopPreReload()
    {
    }

    public virtual bool IsDoneReload()
    {
        return false;
    }

    public virtual bool IsPlayingReload()
    {
        return false;
    }

    public virtual void PlayReload()
    {
    }

    public virtual void StopReload()
    {
    }

    public virtual bool IsDonePostReload()
    {
        return false;
    }

    public virtual bool IsPlayingPostReload()
    {
        return false;
    }

    public virtual void PlayPostReload()
    {
    }

    public virtual void StopPostReload()
    {
    }
    
    public virtual bool IsPlayingReloadAny()
    {
        // Same composition as IsPlayingFireAny, over the three reload phases.
        return IsPlayingPreReload() || IsPlayingReload() || IsPlayingPostReload();
    }

    /// <summary>
    /// Like StopFireAll, this does not chain to the per-phase reload stops.
    /// </summary>
    public virtual void StopReloadAll()
    {
    }

    // Select
    // ============================================================================================
    public virtual bool IsDoneSelect()
    {
        return false;
    }

    public virtual bool IsPlayingSelect()
    {
        return false;
    }

    public virtual void PlaySelect()
    {
    }

    public virtual void StopSelect()
    {
    }

    // Be shot
    // ============================================================================================
    public virtual bool IsDoneBeShot()
    {
        return false;
    }

    public virtual bool IsPlayingBeShot()
    {
        return false;
    }

    /// <summary>
    /// The rate overload ignores InRate in the base and returns false like the parameterless
    /// version.
    /// </summary>
    public virtual bool IsPlayingBeShot(float InRate)
    {
        return false;
    }

    public virtual void PlayBeShot()
    {
    }

    public virtual void StopBeShot()
    {
    }

    // Stop Animation All
    // ============================================================================================
    public virtual void StopAnimationAll()
    {
    }

    // LST
    // ============================================================================================
    public virtual void PlayLST()
    {
    }

    public virtual void StopLST()
    {
    }

    // LJJ
    // ============================================================================================
    public virtual bool IsInJumping()
    {
        return false;
    }

    public virtual void PlayLJJ()
    {
    }

    public virtual void StopLJJ()
    {
    }

    // LC
    // ============================================================================================
    public virtual void PlayLC()
    {
    }

    // Move
    // ============================================================================================
    public virtual void PlayMove()
    {
    }

    public virtual bool IsInMoving()
    {
        // All movement direction, crouch and run queries return false in the base, so a plain
        // Actor reads as standing still.
        return false;
    }

    public virtual bool IsLeftForwardInMoving()
    {
        return false;
    }

    public virtual bool IsRightForwardInMoving()
    {
        return false;
    }

    public virtual bool IsLeftBackwardInMoving()
    {
        return false;
    }

    public virtual bool IsRightBackwardInMoving()
    {
        return false;
    }

    public virtual bool IsLeftwardInMoving()
    {
        return false;
    }

    public virtual bool IsRightwardInMoving()
    {
        return false;
    }

    public virtual bool IsForwardInMoving()
    {
        return false;
    }

    public virtual bool IsBackwardInMoving()
    {
        return false;
    }

    public virtual bool IsInCrouching()
    {
        return false;
    }

    public virtual bool IsInRunning()
    {
        return false;
    }

    // Util
    // ============================================================================================
    public virtual bool IsNearToTarget()
    {
        return false;
    }
    
    // Idle in lobby
    // ============================================================================================
    public virtual void PlayIdleInLobby()
    {

    }

    public virtual void PlayIdleInLobby(float InRate)
    {

    }

    public virtual void StopIdleInLobby()
    {

    }

    // Reaction In lobby
    // ============================================================================================
    public virtual bool IsDoneReactionInLobby()
    {
        return false;
    }

    public virtual void PlayReactionInLobby()
    {

    }

    public virtual void StopReactionInLobby()
    {

    }

    /// <summary>
    /// The three ammo queries default to true, so on a plain Actor the clip reports as both full
    /// and empty at once. A subclass with real ammo needs to override all three together.
    /// </summary>
    public virtual bool IsFullAmmoByCurWeaponOrder() { return true; }
    public virtual bool IsNoAmmoByCurWeaponOrder() { return true; }
    public virtual bool IsNoMaxAmmoByCurWeaponOrder() { return true; }
    /// <summary>
    /// Both recharge overloads are no-ops here.
    /// </summary>
    public virtual void RechargeClipAmmo() { }
    public virtual void RechargeClipAmmo(int InAmmo) { }
    /// <summary>
    /// DoPreFire, DoFire and DoPostFire are separate from the Play*Fire animation hooks, and the
    /// base does nothing for either set.
    /// </summary>
    public virtual void DoPreFire() { }
    public virtual void DoFire() { }
    public virtual void DoPostFire() { }
    public virtual void DoneReload() { }
    /// <summary>
    /// The zombie hooks follow the same Play/Stop/IsPlaying/IsDone pattern as the sections above
    /// and all do nothing in the base.
    /// </summary>
    public virtual bool IsDoneZombieDeath() { return false; }
    public virtual void PlayZombieDeath() { }
    public virtual bool IsDoneZombieRespawn() { return false; }
    public virtual void PlayZombieRespawn() { }
    public virtual void StopZombieRespawn() { }
    public virtual void PlayZombieRun() { }
    public virtual void StopZombieRun() { }
    public virtual bool IsPlayingZombieRun() { return false; }
    public virtual bool IsDoneZombieRunBeShot() { return false; }
    public virtual void PlayZombieRunBeShot() { }
    public virtual void StopZombieRunBeShot() { }
    public virtual void PlayZombieWalk() { }
    public virtual void StopZombieWalk() { }
    public virtual bool IsPlayingZombieWalk() { return false; }
    public virtual bool IsDoneZombieWalkBeShot() { return false; }
    public virtual void PlayZombieWalkBeShot() { }
    public virtual void StopZombieWalkBeShot() { }
    public virtual void PlayZombieIdle() { }
    public virtual void StopZombieIdle() { }
    public virtual bool IsDoneZombieIdleBeShot() { return false; }
    public virtual void PlayZombieIdleBeShot() { }
    public virtual void StopZombieIdleBeShot() { }
    public virtual bool IsDoneZombieAttack() { return false; }
    public virtual bool IsPlayingZombieAttack() { return false; }
    public virtual void PlayZombieAttack() { }
    public virtual void StopZombieAttack() { }
    public virtual void StopZombieAllBeShot() { }
    public virtual void MoveZombieWalk() { }
    public virtual void MoveZombieRun() { }
    /// <summary>
    /// Returns false, so a base actor never has a further path to follow.
    /// </summary>
    public virtual bool HasNextPath() { return false; }
    public virtual bool IsOffensive() { return false; }
    /// <summary>
    /// Ignores the damage and the head-hit flag unless a subclass overrides it. OnBeShot is the
    /// only hit-related method in this class that changes state.
    /// </summary>
    public virtual void ApplyDamage(int InDamage, bool InHead) { }
    public virtual void RotateZombieToPlayer() { }
    public virtual void RevivalZombie() { }
    public virtual void ReadyExplosion() { }
    public virtual void DoExplosion() { }

    /// <summary>
    /// AnimationKey calls this for footstep sounds with speaker -1, zero added time and distances
    /// read from ControlManager. The base ignores every argument.
    /// </summary>
    public virtual void PlaySound(string InTag, int InSpeaker, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D) { }
    public virtual void ResetSprinter() { }
}

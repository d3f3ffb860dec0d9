/*
 * Runs one zombie in a Unity scene. CoLoadModel looks up the zombie's records, loads its material,
 * model and animation clips, and sets m_ZombieInfo and the "M"/"W" clip prefix m_AnimHead.
 * InitAnimation then builds a behavior tree from those records, and InitZombie attaches a waypoint
 * path and starts the drop-in coroutine; both return early until the model and records are loaded.
 * Once the scene reaches kick-off, Update ticks the tree each frame. The tree's tasks call back
 * into the Play/Stop/IsDone animation methods and the Move methods here, and UpdateMove applies
 * the resulting velocity through the CharacterController. Damage, range checks and shots write
 * state flags (death, respawn, fury, fire) into the shared BT data that the tree reads on its next
 * tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class Zombie : Actor {

    /// <summary>
    /// Root of the behavior tree, built by InitBTExplosion or InitBTNormal. It stays null until
    /// InitAnimation runs with a loaded model, and UpdateAnimation skips ticking while it is null.
    /// </summary>
    private BTTask m_BTAnimRoot;

    private string m_LowerAnimation = string.Empty;
    /// <summary>
    /// Defaults to 3, which selects the "W_Zombie" clip folder. CoLoadAnimation overwrites it with
    /// the model's set index before choosing clips, and InitAnimation passes it to Sampling.
    /// </summary>
    private int m_AnimSetIndex = 3;

    private int m_ModelInfo;
    private GameObject m_ModelObj;
    private AnimationSetBase m_AnimationSet;
    /// <summary>
    /// SoundSet found on the same GameObject by Init. InitZombieSounds copies its clips into
    /// m_DicSoundDatas and then releases it.
    /// </summary>
    private SoundSet m_FootSoundSet;

    private CharacterController m_CC;
    /// <summary>
    /// Bone colliders filled by DamageInfoManager.Apply in InitZombie. OnOffCollider switches them
    /// on and off together with m_CC.
    /// </summary>
    private List<Collider> m_ColliderBone = new List<Collider>();

    private ZombieWay m_ZombieWay;
    /// <summary>
    /// Index of the waypoint being walked toward. A value equal to the waypoint count means the
    /// path is finished, and HasNextPath then returns false.
    /// </summary>
    private int m_NextPath;

    private ZombieInfoData m_ZombieInfo;

    /// <summary>
    /// Set to a horizontal velocity by MoveZombieWalk/MoveZombieRun. UpdateMove then turns it in
    /// place into a per-frame displacement. A frame in which no move task runs starts from the
    /// previous frame's already scaled value.
    /// </summary>
    private Vector3 m_Velocity = Vector3.zero;
    /// <summary>
    /// Copied from the zombie record in CoLoadModel. RevivalZombie multiplies it on every revival,
    /// so the changes compound: 3 with a rate of 1.2 becomes 3.6 and then 4.32.
    /// </summary>
    private float m_RunSpeed = 3f;

    private int m_Health;

    /// <summary>
    /// Prefix for every animation clip name and attack sound key: "M" or "W", chosen from the model
    /// type in CoLoadModel.
    /// </summary>
    private string m_AnimHead = string.Empty;
    public string m_PrefabName { get; set; }

    /// <summary>
    /// Found among this object's children after the model is attached. Its isOnExplosion flag marks
    /// an armed explosion, which freezes horizontal movement in UpdateMove.
    /// </summary>
    private BoneZombieHeadTransform m_BoneZombieHeadTransform;

    /// <summary>
    /// Number of pooled AudioSource children that InitZombieSounds creates.
    /// </summary>
    private const int MAX_SPEAKER = 5;
    /// <summary>
    /// Maps lower-cased clip names to clips. PlaySound looks tags up exactly, so callers must pass
    /// lower case; DoFire lower-cases its key for this reason.
    /// </summary>
    private Dictionary<string, AudioClip> m_DicSoundDatas;
    /// <summary>
    /// Pooled speakers, each with an m_LifeTime countdown. UpdateSounds stops a speaker when its
    /// countdown ends, and GetSpeaker reuses expired speakers first.
    /// </summary>
    private List<Speaker> m_ListSpeaker;

    public bool isReadyDestroy { get; set; }

    #region Animation
    /// <summary>
    /// Makes sure the model has an Animation component, records the set index, waits for the clip
    /// bundle to load, then adds each clip listed for the set that the component does not already
    /// have. It ends silently if there is no model or no component can be added.
    /// </summary>
    IEnumerator CoLoadAnimation(int InAnimSetIndex) {
        if (null == m_ModelObj) {
            yield break;
        }

        Animation anim = m_ModelObj.GetComponent<Animation>();
        if (null == anim) {
            anim = m_ModelObj.AddComponent<Animation>();

            if (null == anim) {
                yield break;
            }
        }

        m_AnimSetIndex = InAnimSetIndex;

        // When the set has no data list, the error is only logged and no clips are added, so later
        // Play calls find no clips.
        List<ModelAnimationSetData> datas = ModelAnimationSetManager.Instance.GetDataList(m_AnimSetIndex);
        if (null == datas) {
            Logger.on("[Zombie.Animation] CoLoadAnimation.datas.null");
        } else {
            string path = "M_Zombie";
            if (m_AnimSetIndex == 3) {
                path = "W_Zombie";
            }

            // The bundle must finish loading before GetPackage below can return its clips, which
            // is why the coroutine waits here.
            yield return StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Animation/", path));

            int animClipFileCount = datas.Count;
            int i;
            for (i = 0; i < animClipFileCount; i++) {
                // Skipping clip names already present lets this run again on a pooled model
                // without adding duplicates.
                if (null == anim.GetClip(datas[i].m_AnimClipName)) {
                    anim.AddClip(ResourceLoader.Instance.GetPackage<AnimationClip>("Patch", "/Animation/" + path, datas[i].m_AnimClipName), datas[i].m_AnimClipName);
                }
            }
        }
    }

    /// <summary>
    /// Needs CoLoadModel to have produced a model and an animation set. Steps in order: sample the
    /// clips, reset BT data (which picks a random death type), build the tree from the zombie
    /// record, set the respawn flag so the first ticks take the get-up branch, then apply base clip
    /// speeds.
    /// </summary>
    public void InitAnimation() {
        if (null == m_AnimationSet || null == m_ModelObj) {
            return;
        }

        m_AnimationSet.Sampling(m_AnimSetIndex);

        InitBTData();
        InitBTRoot();
        GetBTData().SetStateRespawn(true);

        ApplySpeed(1f);
    }

    private void ApplySpeed(float InRate) {
        if (null == m_AnimationSet) {
            return;
        }

        // Clip speed is the record's rate times InRate. For example, a walk rate of 0.8 with
        // InRate 1.5 gives 1.2. The multiplier is always applied to the base record rates, so
        // repeated calls do not compound.
        m_AnimationSet.SetSpeed2(m_AnimHead + "_Zombie_Walk", m_ZombieInfo.m_WalkAnimRate * InRate);
        m_AnimationSet.SetSpeed2(m_AnimHead + "_Zombie_Run", m_ZombieInfo.m_RunAnimRate * InRate);
    }

    protected override void InitBTData() {
        base.InitBTData();

        if (null != GetBTData()) {
            // The integer Random.Range excludes its upper bound, so the death type is 1 or 2,
            // which selects "_Zombie_Die1" or "_Zombie_Die2".
            GetBTData().m_DeathType = UnityEngine.Random.Range(1, 3);
            GetBTData().ShuffleZombieIdleBeShot();
        }
    }

    void InitBTRootLobby() {
    }

    protected virtual void InitBTRoot() {
        // No tree is built without a zombie record, so UpdateAnimation does nothing for such a
        // zombie.
        if (null == m_ZombieInfo) {
            return;
        }

        if (m_ZombieInfo.m_Explosion) {
            InitBTExplosion();
        }
        else {
            InitBTNormal();
        }
    }

    /// <summary>
    /// Builds the tree for exploding zombies. Top-level branches are added in priority order:
    /// death, respawn, fire, fury run, walk, and a final idle branch. Each branch hangs under its
    /// check task. Death here plays no death clip and allows no revival; the zombie explodes and is
    /// readied for destruction.
    /// </summary>
    void InitBTExplosion() {
        BTTask a = null;
        BTTask b = null;
        BTTask c = null;
        BTTask d = null;
        BTTask e = null;
        BTTask f = null;

        m_BTAnimRoot = new BTSelector();

        a = m_BTAnimRoot.Add(new BTCheckStateDeath(this)).AddSelector();
        {
            e = a.AddSequence();
            {
                e.Add(new BTZombieExplosion(this));
                e.Add(new BTReadyDestroy(this));
            }
        }

        // Zombie Respawn
        a = m_BTAnimRoot.Add(new BTCheckStateRespawn(this)).AddSelector();
        {
            e = a.Add(new BTCheckDoneZombieRespawn(this)).AddSequence();
            {
                e.Add(new BTStopZombieRespawn(this));
                e.Add(new BTResetZombieState(this));
                e.Add(new BTRestartZombieIdle(this));
            }
            a.Add(new BTPlayZombieRespawn(this));
        }

        // Zombie Fire
        a = m_BTAnimRoot.Add(new BTCheckStateFire(this)).AddSelector();
        {
            // Fire branch: once the ready-explosion countdown reaches zero, the zombie state is
            // reset and death is applied.
            b = a.Add(new BTCheckReadyExplosionTimeZero(this)).AddSelector();
            {
                e = b.AddSequence();
                {
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTApplyDeath(this));
                }
            }
            // Until then, all animations are stopped, the explosion is readied and the countdown
            // is reduced.
            e = a.AddSequence();
            {
                e.Add(new BTStopZombieAll(this));
                e.Add(new BTReadyExplosion(this));
                e.Add(new BTDiscountReadyExplosionTime(this));
            }
        }

        // Move Fury
        a = m_BTAnimRoot.Add(new BTCheckStateFury(this)).AddSelector();
        {
            // While shot during fury, the run-damage clip plays as the zombie keeps running. When
            // that clip is done it is stopped, the state is reset, fury is set again and the run
            // restarts.
            b = a.Add(new BTCheckStateBeShot(this)).AddSelector();
            {
                e = b.Add(new BTCheckDoneZombieRunBeShot(this)).AddSequence();
                {
                    e.Add(new BTStopZombieRunBeShot(this));
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTChangeStateFury(this));
                    e.Add(new BTRestartZombieRun(this));
                }
                e = b.AddSequence();
                {
                    e.Add(new BTPlayZombieRunBeShot(this));
                    e.Add(new BTMoveZombieRun(this));
                }
            }
            // Fury without a hit: play the run clip and move toward the player.
            e = a.AddSequence();
            {
                e.Add(new BTPlayZombieRun(this));
                e.Add(new BTMoveZombieRun(this));
            }

        }

        // Move
        a = m_BTAnimRoot.Add(new BTCheckMove(this)).AddSelector();
        {
            b = a.Add(new BTCheckStateBeShot(this)).AddSelector();
            {
                e = b.Add(new BTCheckDoneZombieWalkBeShot(this)).AddSequence();
                {
                    e.Add(new BTStopZombieWalkBeShot(this));
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTRestartZombieWalk(this));
                }
                e = b.AddSequence();
                {
                    e.Add(new BTPlayZombieWalkBeShot(this));
                    e.Add(new BTMoveZombieWalk(this));
                }
            }
            e = a.AddSequence();
            {
                e.Add(new BTPlayZombieWalk(this));
                e.Add(new BTMoveZombieWalk(this));
            }
        }

        // Fallback with no guard. An offensive zombie switches to fury. A hit plays a recoil clip,
        // and once it finishes a new recoil type is shuffled. Otherwise idle plays.
        a = m_BTAnimRoot.AddSelector();
        {
            // The fury change is added as a child of the offensive check, not as a sibling.
            b = a.Add(new BTCheckOffensive(this));
            b.Add(new BTChangeStateFury(this));

            b = a.Add(new BTCheckStateBeShot(this)).AddSelector();
            {
                e = b.Add(new BTCheckDoneZombieIdleBeShot(this)).AddSequence();
                {
                    e.Add(new BTStopZombieIdleBeShot(this));
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTShuffleZombieIdleBeShot(this));
                }
                b.Add(new BTPlayZombieIdleBeShot(this));
            }
            a.Add(new BTPlayZombieIdle(this));
        }
    }

    /// <summary>
    /// Builds the tree for ordinary zombies. It has the same branch order and the same respawn,
    /// fury, walk and idle branches as InitBTExplosion; only death and fire differ.
    /// </summary>
    void InitBTNormal() {
        BTTask a = null;
        BTTask b = null;
        BTTask c = null;
        BTTask d = null;
        BTTask e = null;
        BTTask f = null;

        m_BTAnimRoot = new BTSelector();

        // Zombie Death
        a = m_BTAnimRoot.Add(new BTCheckStateDeath(this)).AddSelector();
        {
            b = a.Add(new BTCheckDoneZombieDeath(this)).AddSelector();
            {
                c = b.Add(new BTCheckRevivalTimeZero(this)).AddSelector();
                {
                    d = c.Add(new BTCheckRevivalCountZero(this)).AddSelector();
                    {
                        e = d.AddSequence();
                        {
                            e.Add(new BTReadyDestroy(this));
                            e.Add(new BTResetState(this));
                        }
                    }
                    c.Add(new BTReadyRevival(this));
                }
                b.Add(new BTDiscountRevivalTime(this));
            }
            a.Add(new BTPlayZombieDeath(this));
        }

        // Zombie Respawn
        a = m_BTAnimRoot.Add(new BTCheckStateRespawn(this)).AddSelector();
        {
            e = a.Add(new BTCheckDoneZombieRespawn(this)).AddSequence();
            {
                e.Add(new BTStopZombieRespawn(this));
                e.Add(new BTResetZombieState(this));
                e.Add(new BTRestartZombieIdle(this));
            }
            a.Add(new BTPlayZombieRespawn(this));
        }

        // Zombie Fire
        a = m_BTAnimRoot.Add(new BTCheckStateFire(this)).AddSelector();
        {
            // Fire: once the attack clip is done, it is stopped, the state is reset and fury is
            // set so the zombie chases again. Until then, the zombie turns toward the player and
            // plays the attack.
            e = a.Add(new BTCheckDoneZombieAttack(this)).AddSequence();
            {
                e.Add(new BTStopZombieAttack(this));
                e.Add(new BTResetZombieState(this));
                e.Add(new BTChangeStateFury(this));
            }
            e = a.AddSequence();
            {
                e.Add(new BTRotateZombieToPlayer(this));
                e.Add(new BTPlayZombieAttack(this));
            }
        }

        // Move Fury
        a = m_BTAnimRoot.Add(new BTCheckStateFury(this)).AddSelector();
        {
            b = a.Add(new BTCheckStateBeShot(this)).AddSelector();
            {
                e = b.Add(new BTCheckDoneZombieRunBeShot(this)).AddSequence();
                {
                    e.Add(new BTStopZombieRunBeShot(this));
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTChangeStateFury(this));
                    e.Add(new BTRestartZombieRun(this));
                }
                e = b.AddSequence();
                {
                    e.Add(new BTPlayZombieRunBeShot(this));
                    e.Add(new BTMoveZombieRun(this));
                }
            }

            e = a.AddSequence();
            {
                e.Add(new BTPlayZombieRun(this));
                e.Add(new BTMoveZombieRun(this));
            }
        }

        // Move
        a = m_BTAnimRoot.Add(new BTCheckMove(this)).AddSelector();
        {
            b = a.Add(new BTCheckStateBeShot(this)).AddSelector();
            {
                e = b.Add(new BTCheckDoneZombieWalkBeShot(this)).AddSequence();
                {
                    e.Add(new BTStopZombieWalkBeShot(this));
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTRestartZombieWalk(this));
                }
                e = b.AddSequence();
                {
                    e.Add(new BTPlayZombieWalkBeShot(this));
                    e.Add(new BTMoveZombieWalk(this));
                }
            }
            e = a.AddSequence();
            {
                e.Add(new BTPlayZombieWalk(this));
                e.Add(new BTMoveZombieWalk(this));
            }
        }

        a = m_BTAnimRoot.AddSelector();
        {
            b = a.Add(new BTCheckOffensive(this));
            b.Add(new BTChangeStateFury(this));

            b = a.Add(new BTCheckStateBeShot(this)).AddSelector();
            {
                e = b.Add(new BTCheckDoneZombieIdleBeShot(this)).AddSequence();
                {
                    e.Add(new BTStopZombieIdleBeShot(this));
                    e.Add(new BTResetZombieState(this));
                    e.Add(new BTShuffleZombieIdleBeShot(this));
                }
                b.Add(new BTPlayZombieIdleBeShot(this));
            }
            a.Add(new BTPlayZombieIdle(this));
        }
    }

    BTTask GetBTRoot() {
        return m_BTAnimRoot;
    }

    /// <summary>
    /// Builds the clip name from the prefix and the stored death type, for example "M_Zombie_Die2".
    /// Returns false if the animation set or BT data is missing.
    /// </summary>
    public override bool IsDoneZombieDeath() {
        if (null != m_AnimationSet && null != GetBTData()) {
            return m_AnimationSet.IsDone(m_AnimHead + "_Zombie_Die" + GetBTData().m_DeathType.ToString());
        }
        return false;
    }

    public override void PlayZombieDeath() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Die" + GetBTData().m_DeathType.ToString());
        }
    }

    /// <summary>
    /// The respawn type (1 to 3) is chosen in CoDrop, so the get-up clip is, for example,
    /// "W_Zombie_get_up3".
    /// </summary>
    public override bool IsDoneZombieRespawn() {
        if (null != m_AnimationSet && null != GetBTData()) {
            return m_AnimationSet.IsDone(m_AnimHead + "_Zombie_get_up" + GetBTData().m_RespawnType.ToString());
        }
        return false;
    }

    public override void PlayZombieRespawn() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_get_up" + GetBTData().m_RespawnType.ToString());
        }
    }

    public override void StopZombieRespawn() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_get_up" + GetBTData().m_RespawnType.ToString());
        }
    }

    public override void PlayZombieRun() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Run");
        }
    }

    public override void StopZombieRun() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Run");
        }
    }

    /// <summary>
    /// The run-damage clip also counts as running, so a hit reaction keeps this true.
    /// </summary>
    public override bool IsPlayingZombieRun() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsPlaying(m_AnimHead + "_Zombie_Run") || m_AnimationSet.IsPlaying(m_AnimHead + "_Zombie_Run_Damage");
        }
        return false;
    }

    public override bool IsDoneZombieRunBeShot() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsDone(m_AnimHead + "_Zombie_Run_Damage");
        }
        return false;
    }

    public override void PlayZombieRunBeShot() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Run_Damage");
        }
    }

    public override void StopZombieRunBeShot() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Run_Damage");
        }
    }

    public override void PlayZombieWalk() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Walk");
        }
    }

    public override void StopZombieWalk() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Walk");
        }
    }

    /// <summary>
    /// The walk-damage clip also counts as walking.
    /// </summary>
    public override bool IsPlayingZombieWalk() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsPlaying(m_AnimHead + "_Zombie_Walk") || m_AnimationSet.IsPlaying(m_AnimHead + "_Zombie_Walk_Damage");
        }
        return false;
    }

    public override bool IsDoneZombieWalkBeShot() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsDone(m_AnimHead + "_Zombie_Walk_Damage");
        }
        return false;
    }

    public override void PlayZombieWalkBeShot() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Walk_Damage");
        }
    }

    public override void StopZombieWalkBeShot() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Walk_Damage");
        }
    }

    public override void PlayZombieIdle() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Idle");
        }
    }

    public override void StopZombieIdle() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Idle");
        }
    }

    /// <summary>
    /// The recoil type comes from BT data and is reshuffled on every shot in OnBeShot, so each hit
    /// can pick a different "_Zombie_DamageN" clip.
    /// </summary>
    public override bool IsDoneZombieIdleBeShot() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsDone(m_AnimHead + "_Zombie_Damage" + GetBTData().m_RecoilType.ToString());
        }
        return false;
    }

    public override void PlayZombieIdleBeShot() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Damage" + GetBTData().m_RecoilType.ToString());
        }
    }

    public override void StopZombieIdleBeShot() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Damage" + GetBTData().m_RecoilType.ToString());
        }
    }

    public override bool IsDoneZombieAttack() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsDone(m_AnimHead + "_Zombie_Attack");
        }
        return false;
    }

    public override bool IsPlayingZombieAttack() {
        if (null != m_AnimationSet) {
            return m_AnimationSet.IsPlaying(m_AnimHead + "_Zombie_Attack");
        }
        return false;
    }

    public override void PlayZombieAttack() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Play(m_AnimHead + "_Zombie_Attack");
        }
    }

    public override void StopZombieAttack() {
        if (null != m_AnimationSet) {
            m_AnimationSet.Stop(m_AnimHead + "_Zombie_Attack");
        }
    }

    // 기타 애니(모두 중지)
    public override void StopZombieAllBeShot() {
        // Covers the hit-reaction clips of all three movement modes, whichever one is active.
        StopZombieRunBeShot();
        StopZombieWalkBeShot();
        StopZombieIdleBeShot();
    }

    // 애니 모두 중지
    public override void StopAnimationAll() {
        if (null != m_AnimationSet) {
            m_AnimationSet.StopAll();
        }
    }

    public string GetAnimHead() {
        return m_AnimHead;
    }

    #endregion

    void Start() {
        Init();
    }

    /// <summary>
    /// Caches components that live on this GameObject and sets health to the global maximum.
    /// InitZombie later replaces that with the record's base health.
    /// </summary>
    void Init() {
        m_CC = GetComponent<CharacterController>();
        m_FootSoundSet = GetComponent<SoundSet>();

        SetHealth(GlobalValue.GetMaxHealth());
    }

    /// <summary>
    /// Switches the controller and every bone collider to the same state. It stops the child
    /// particle system whatever the flag is. ApplyDamage calls it with false at death, and
    /// UpdateMove calls it with true for a living zombie whose controller is disabled.
    /// </summary>
    public void OnOffCollider(bool InCollider) {
        if (null != m_CC) {
            m_CC.enabled = InCollider;
        }

        if (null != m_ColliderBone) {
            int count = m_ColliderBone.Count;
            int i;
            for (i = 0; i < count; i++) {
                m_ColliderBone[i].enabled = InCollider;
            }
        }

        ParticleSystem particle = GetComponentInChildren<ParticleSystem>();

        if (null != particle) {
            particle.Stop(true);
        }
    }

    void OnDestroy() {
        m_FootSoundSet = null;

        Util.DestroyList(ref m_ColliderBone);
        m_BoneZombieHeadTransform = null;
    }

    /// <summary>
    /// Negative values clamp to 0, and there is no upper limit. For example, SetHealth(-15) stores
    /// 0.
    /// </summary>
    public void SetHealth(int InHP) {
        m_Health = InHP;

        if (0 > m_Health) {
            m_Health = 0;
        }
    }

    public int GetHealth() {
        return m_Health;
    }

    /// <summary>
    /// Looks up the zombie record, then the model record it points to. It stops silently if either
    /// record is missing or a prefab or material name is empty, leaving m_ZombieInfo null so later
    /// setup does nothing. Otherwise it loads the material bundle, shows a pooled model at 1.2
    /// scale under InParent, sizes the controller, loads clips, adds the animation set and applies
    /// the material.
    /// </summary>
    public IEnumerator CoLoadModel(int InModelInfo, Transform InParent) {
        m_ModelInfo = InModelInfo;

        ZombieInfoData zid = ClassSingleton<ZombieInfoManager>.Instance.GetData(InModelInfo);
        if (null == zid) {
            yield break;
        }

        ZombieModelData zmd = ClassSingleton<ZombieModelManager>.Instance.GetData(zid.m_ModelIndex);
        if (null == zmd) {
            yield break;
        }

        if (string.IsNullOrEmpty(zmd.m_PrefabName) || string.IsNullOrEmpty(zmd.m_MaterialName)) {
            yield break;
        }

        m_ZombieInfo = zid;
        m_RunSpeed = m_ZombieInfo.m_RunSpeed;
        // Model type 0 gives "M"; every other type gives "W".
        m_AnimHead = (zmd.m_Type == 0) ? "M" : "W";
        ModelIndex = zid.m_ModelIndex;
        m_PrefabName = zmd.m_PrefabName;

        // Loads the material.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Zombie/" + zmd.m_PrefabName + "/Material/", zmd.m_MaterialName));

        bool isLoaded = true;
        Quaternion qModelRot;
        Vector3 localPosition;

        // Loads the zombie model.
        m_ModelObj = CachedZombieManager.Instance.Show("Zombie", zmd.m_PrefabName, Vector3.zero, Vector3.up, Vector3.one * 1.2f);
        if (null == m_ModelObj) {
            isLoaded = false;
        } else {

            // Applies the transform.
            qModelRot = Quaternion.identity;
            // The model is turned half a turn about Y relative to its parent.
            qModelRot.eulerAngles = new Vector3(0f, 180f, 0f);
            localPosition = Vector3.zero;
            m_ModelObj.transform.parent = InParent;
            m_ModelObj.transform.localPosition = localPosition;
            m_ModelObj.transform.localRotation = qModelRot;

            // Applies the Character Controller size.
            if (null != m_CC) {
                // Only sets 2 and 3 get fixed capsule sizes; other sets keep the controller's
                // current center and height.
                if (zmd.m_AnimSetIndex == 2) {
                    m_CC.center = new Vector3(0f, 0.98f, 0.1f);
                    m_CC.height = 2f;
                }
                else if (zmd.m_AnimSetIndex == 3) {
                    m_CC.center = new Vector3(0f, 0.85f, 0f);
                    m_CC.height = 1.8f;
                }
            }
            
            // Loads the animation.
            yield return StartCoroutine(CoLoadAnimation(zmd.m_AnimSetIndex));

            // Creates the animation set component.
            m_AnimationSet = m_ModelObj.AddComponent<AnimationSetZombie>();
            // The animation set is added only after the clips are in place, since InitAnimation's
            // sampling reads them.
            if (null == m_AnimationSet) {
                isLoaded = false;
            } else {
                // Applies the material.
                Material material = ResourceLoader.Instance.Get<Material>("Patch", "/Zombie/" + zmd.m_PrefabName + "/Material/" + zmd.m_MaterialName);
                UtilFunc.ApplyCommonMaterial(m_ModelObj, material);
                UtilFunc.RefreshShader(m_ModelObj);
            }

            m_BoneZombieHeadTransform = GetComponentInChildren<BoneZombieHeadTransform>();
        }
    }

    /// <summary>
    /// True only when the animation set has finished sampling and the current scene is at the
    /// KickOff step. This gates Update's sound, tree and movement work as well as CoDrop.
    /// </summary>
    bool IsKickOff() {
        if (null != m_AnimationSet && 
            m_AnimationSet.IsDoneSampling() && 
            null != ClassSingleton<GameDocument>.Instance.GetScene() && 
            ClassSingleton<GameDocument>.Instance.GetScene().GetSceneStep() == SceneBase.SceneSteps.KickOff) {
            return true;
        }

        return false;
    }

    public GameObject GetModelObj() {
        return m_ModelObj;
    }

    /// <summary>
    /// Waits one frame at a time until kick-off. It then picks get-up variant 1–3 (the integer
    /// upper bound is excluded), plays it and places the zombie at waypoint 0's position and
    /// rotation.
    /// </summary>
    IEnumerator CoDrop() {
        while (false == IsKickOff()) {
            yield return null;
        }

        GetBTData().m_RespawnType = UnityEngine.Random.Range(1, 4);
        PlayZombieRespawn();

        SetWorldPosition(m_ZombieWay.m_WayPoints[0].transform.position);
        SetWorldRotation(m_ZombieWay.m_WayPoints[0].transform.rotation);
    }

    /// <summary>
    /// Needs a path, a model record and a loaded zombie record, and returns early otherwise. It
    /// builds the damage colliders, starts CoDrop, chooses the first target waypoint, resets
    /// health, and copies the revival count, revival time and explosion countdown into BT data.
    /// </summary>
    public void InitZombie(ZombieWay InZombiePath) {
        if (null == InZombiePath) {
            return;
        }

        ZombieModelData zmd = ClassSingleton<ZombieModelManager>.Instance.GetData(ModelIndex);
        if (null == zmd) {
            return;
        }

        if (null == m_ZombieInfo) {
            return;
        }

        DamageInfoManager.Instance.Apply(this, m_ModelObj, zmd.m_DamageInfo, ref m_ColliderBone);

        m_ZombieWay = InZombiePath;
        StartCoroutine(CoDrop());

        // Starts at 1 because CoDrop places the zombie on waypoint 0. With a single waypoint it
        // falls back to 0: the zombie is already within 0.1 of it, so the first walk advances to 1
        // and the path ends.
        m_NextPath = 1;
        if (m_ZombieWay.m_WayPoints.Length <= m_NextPath) {
            m_NextPath = 0;
        }

        SetHealth(m_ZombieInfo.m_BaseHealth);

        GetBTData().m_RevivalCount = m_ZombieInfo.m_RevivalCount;
        GetBTData().m_MaxRevivalTime = GetBTData().m_CurRevivalTime = m_ZombieInfo.GetRevivalTime();
        GetBTData().RefreshReadyExplosionTime(m_ZombieInfo.m_ReadyExplosionTime);
    }

    void SetWorldPosition(Vector3 InPos) {
        transform.position = InPos;
    }

    void SetWorldRotation(Quaternion InRot) {
        transform.rotation = InRot;
    }

    public Vector3 GetWorldPosition() {
        return transform.position;
    }

    Quaternion GetWorldRotation() {
        return transform.rotation;
    }

    #region Update
    /// <summary>
    /// The fall check in UpdateSafe runs every frame, even before kick-off.
    /// </summary>
    void Update() {
        if (IsKickOff()) {
            UpdateSounds();
            UpdateAnimation();
            UpdateMove();
        }

        UpdateSafe();
    }

    void UpdateSafe() {
        if (false == IsInDead()) {
            // A living zombie below y = -100 takes 50 damage every frame. For example, 120 health
            // becomes 70, then 20, then 0, so it dies on the third frame; a respawn shield lowers
            // each hit.
            if (-100.0f > GetWorldPosition().y) {
                ApplyDamage(50, false);
            }
        }
    }

    void UpdateAnimation() {
        if (null == GetBTRoot()) {
            return;
        }

        GetBTRoot().Perform();
    }

    /// <summary>
    /// Only sets m_Velocity and turns the zombie; UpdateMove does the actual moving. Once past the
    /// last waypoint the velocity is left as it was, and an offensive zombie switches to fury.
    /// </summary>
    public override void MoveZombieWalk() {
        if (null == GetBTData() || null == m_ZombieWay || null == m_CC || null == m_ZombieInfo) {
            return;
        }

        if (m_ZombieWay.m_WayPoints.Length <= m_NextPath) {
            // 마지막 경로인 경우는 그대로 정지
            if (m_ZombieInfo.m_Offensive) {
                // 공격적인 경우
                GetBTData().SetStateFury(true);
            }
        } else {
            float distance = UtilFunc.DistanceTo(m_ZombieWay.m_WayPoints[m_NextPath].transform.position, GetWorldPosition(), true);
            // Within 0.1 units the target advances to the next waypoint. No new velocity is set on
            // that frame.
            if (0.1f > distance) {
                m_NextPath++;
            } else {
                Vector3 v = GetWorldPosition();
                Vector3 p = m_ZombieWay.m_WayPoints[m_NextPath].transform.position;
                // The target height is flattened to the zombie's own, so the direction and the
                // rotation stay horizontal.
                p.y = v.y;

                Vector3 dir = (p - v).normalized;
                m_Velocity = dir * m_ZombieInfo.m_WalkSpeed;

                DoRotation(dir);
            }
        }
    }

    /// <summary>
    /// Heads straight at the player's flattened position at m_RunSpeed, without following
    /// waypoints.
    /// </summary>
    public override void MoveZombieRun() {
        if (null == GetBTData()) {
            return;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null == player) {
            return;
        }

        Vector3 p = GetWorldPosition();
        Vector3 pTarget = player.GetWorldPosition();
        pTarget.y = p.y;

        Vector3 dir = (pTarget - p).normalized;
        m_Velocity = dir * m_RunSpeed;

        DoRotation(dir);
    }

    void UpdateMove() {
        if (null == GetBTData() || null == m_CC) {
            return;
        }

        // 좀비 상하 이동 처리
        m_Velocity.y -= 25f; // 중력
        // Gravity is subtracted before this scaling, so the pair gives a per-frame displacement
        // for m_CC.Move, not a velocity. With a frame time of 0.02 and a walk speed of 1.5, the
        // horizontal step is 0.03 units and the gravity share is 0.5 units downward.
        m_Velocity *= Time.deltaTime;

        // A dead zombie gets zero displacement, gravity included. A living one whose controller
        // was disabled at death, for example after revival, gets its colliders switched back on.
        if (IsInDead()) {
            m_Velocity = Vector3.zero;
        } else {
            if (false == m_CC.enabled) {
                OnOffCollider(true);
            }
        }

        if (IsReadyExplosion()) {
            // 제자리에 멈추기
            m_Velocity.x = m_Velocity.z = 0f;
        }

        // Movement runs before the range checks below, so those checks use this frame's new
        // position.
        m_CC.Move(m_Velocity);

        // 돌진 범위에 있는 경우 상태 변경 처리
        if (false == GetBTData().m_StateFury && IsNearToTarget()) {
            GetBTData().SetStateFury(true);
        }

        // 공격 범위에 있는 경우 상태 변경 처리
        if (false == GetBTData().m_StateFire && IsEnableAttack()) {
            GetBTData().m_StateFire = true;
        }

        // 전기 충격기 범위에 있는 경우 해당 처리
        if (IsEnableShock()) {
            Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
            if (null != player) {
                player.DoShockZombie();
            }
        }
    }

    public override void RotateZombieToPlayer() {
        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null == player) {
            return;
        }

        Vector3 p = GetWorldPosition();
        Vector3 pTarget = player.GetWorldPosition();
        pTarget.y = p.y;

        Vector3 dir = (pTarget - p).normalized;
        DoRotation(dir);
    }

    /// <summary>
    /// Blends toward the look rotation by Time.deltaTime × 5 of the remaining difference. At 0.02 s
    /// per frame that is 10% per frame, so the turn eases in over several frames rather than
    /// snapping.
    /// </summary>
    void DoRotation(Vector3 InDir) {
        if (null == GetBTData() || null == m_CC) {
            return;
        }

        Vector3 dir = InDir;

        // 이동 방향으로 회전을 동적으로 하기
        Quaternion wr = Quaternion.identity;
        wr.SetLookRotation(dir);
        SetWorldRotation(Quaternion.Lerp(GetWorldRotation(), wr, Time.deltaTime * 5f));
    }
    #endregion

    public override bool HasNextPath() {
        if (null == GetBTData() || null == m_ZombieWay) {
            return false;
        }

        if (m_NextPath < m_ZombieWay.m_WayPoints.Length) {
            return true;
        }

        return false;
    }

    public override bool IsOffensive() {
        if (null == m_ZombieInfo) {
            return false;
        }

        return m_ZombieInfo.m_Offensive;
    }

    // 데미지 적용
    public override void ApplyDamage(int InDamage, bool InHead) {
        // The respawn shield multiplies damage while respawning, and the result is truncated. For
        // example, 30 × 0.5 gives 15, while 1 × 0.5 gives 0 and the hit is ignored.
        if (null == GetBTData() || null == m_CC || null == m_ZombieInfo) {
            return;
        }

        // 리스폰 중에는 보호율만큼 데미지를 줄임
        int calcDamage = InDamage;
        if (GetBTData().m_StateRespawn) {
            calcDamage = (int)(calcDamage * m_ZombieInfo.m_RespawnShield);
        }

        if (1 > calcDamage) {
            return;
        }

        SetHealth(GetHealth() - calcDamage);

        // At zero health the zombie enters the death state and its colliders go off. The server is
        // told of the kill only when no revivals remain, so revivable deaths are not reported.
        if (0 >= GetHealth()) {
            GetBTData().m_StateDeath = true;
            OnOffCollider(false);

            if (InHead) {
                // 헤드샷
                if (null != UIManager.Instance.GetHUDKillNotification()) {
                    UIManager.Instance.GetHUDKillNotification().ShowHeadshotNoti();
                }
            }

            if (0 >= GetBTData().m_RevivalCount) {
                if (null != NetworkClient.Instance.GetProxy()) {
                    NetworkClient.Instance.GetProxy().KillZombie(Nettention.Proud.HostID.HostID_Server, RmiContext.SecureReliableSend, m_ZombieInfo.m_Grade, InHead);
                }
            }
        }
    }

    /// <summary>
    /// The recoil animation runs only for zombies whose record enables it. Any shot makes the
    /// zombie furious and picks a new recoil type.
    /// </summary>
    public override void OnBeShot(bool InBeShot) {
        if (null == GetBTData()) {
            return;
        }

        // 좀비가 Recoil 기능이 있을 경우만 처리
        if (m_ZombieInfo.m_ShowRecoil) {
            base.OnBeShot(InBeShot);
            StopZombieAllBeShot();
        }

        // 총격에 좀비가 분노
        GetBTData().SetStateFury(true);

        GetBTData().ShuffleZombieIdleBeShot();
    }

    public override void ReadyDestroy() {
        ClassSingleton<ZombieManager>.Instance.DoReadyDestroy(this);
    }

    /// <summary>
    /// The check is strictly less than the search range, so a player exactly at that distance does
    /// not count.
    /// </summary>
    public override bool IsNearToTarget() {
        if (null == m_ZombieInfo) {
            return false;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player) {
            float distance = UtilFunc.DistanceTo(player.GetWorldPosition(), GetWorldPosition(), true);
            if (m_ZombieInfo.m_SearchRange > distance) {
                return true;
            }
        }

        return false;
    }

    bool IsEnableAttack() {
        if (null == m_ZombieInfo) {
            return false;
        }

        if (IsInDead()) {
            return false;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player) {
            float distance = UtilFunc.DistanceTo(player.GetWorldPosition(), GetWorldPosition(), true);
            if (m_ZombieInfo.m_AttackRange > distance) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the boom range, not the attack range. DoMeleeAttack relies on it, so a melee hit lands
    /// only if the player is inside the boom range at that moment.
    /// </summary>
    bool IsEnableDamage() {
        if (null == m_ZombieInfo) {
            return false;
        }

        if (IsInDead()) {
            return false;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player) {
            float distance = UtilFunc.DistanceTo(player.GetWorldPosition(), GetWorldPosition(), true);
            if (m_ZombieInfo.m_BoomRange > distance) {
                return true;
            }
        }

        return false;
    }

    bool IsEnableShock() {
        if (null == m_ZombieInfo) {
            return false;
        }

        if (IsInDead()) {
            return false;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player) {
            float distance = UtilFunc.DistanceTo(player.GetWorldPosition(), GetWorldPosition(), true);
            if (ControlManager.Instance.Get<float>("ShockZombie", 2) > distance) {
                return true;
            }
        }

        return false;
    }

    public void DoMeleeAttack() {
        if (IsEnableDamage()) {
            Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
            if (null != player) {
                // The record damage is scaled by 0.9–1.1 and truncated. For example, 20 gives 18
                // up to 22.
                int damage = (int)(m_ZombieInfo.m_Damage * UnityEngine.Random.Range(0.9f, 1.1f));
                player.DoDamage(ClassSingleton<GameDocument>.Instance.GetHostID(), damage, false, GetWorldPosition(), ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE);

                if (null != UIManager.Instance.GetHUDZombieDamageEffect()) {
                    UIManager.Instance.GetHUDZombieDamageEffect().OnBeShot();
                }
            }
        }
    }

    /// <summary>
    /// Restores base health, compounds m_RunSpeed by the respawn rate, and sets clip speeds to the
    /// base rates times that rate. Clip speeds therefore do not compound the way run speed does.
    /// </summary>
    public override void RevivalZombie() {
        if (null == m_ZombieInfo) {
            return;
        }

        SetHealth(m_ZombieInfo.m_BaseHealth);
        m_RunSpeed *= m_ZombieInfo.m_RespawnSpeedRate;
        ApplySpeed(m_ZombieInfo.m_RespawnSpeedRate);
    }

    public bool IsExplosive() {
        if (null != m_ZombieInfo) {
            return m_ZombieInfo.m_Explosion;
        }

        return false;
    }

    public override void ReadyExplosion() {
        if (null != m_BoneZombieHeadTransform) {
            m_BoneZombieHeadTransform.isOnExplosion = true;
        }
    }

    bool IsReadyExplosion() {
        if (null != m_BoneZombieHeadTransform) {
            return m_BoneZombieHeadTransform.isOnExplosion;
        }

        return false;
    }

    public override void DoExplosion() {
        StartCoroutine(CoExplosion());
    }

    /// <summary>
    /// Needs a model record. It shows the explosion effects one unit above the zombie and plays the
    /// sound only when the sound-effect option is on. It then hands the blast to
    /// Player.DoExplosionToPlayer with the boom range and damage, and shows the HUD effect when
    /// that call returns true.
    /// </summary>
    IEnumerator CoExplosion() {
        ZombieModelData zmd = ClassSingleton<ZombieModelManager>.Instance.GetData(ModelIndex);
        if (null == zmd) {
            yield break;
        }

        Vector3 pos = GetWorldPosition();
        pos.y += 1f;

        GameObject fx = CachedManager.Instance.Show("FX", "Zombie_explosion1", pos, Vector3.forward, Vector3.one);
        CachedManager.Instance.Show("FX", "Explosion", pos, Vector3.up, Vector3.one);
        if (OptionData.Instance.GetPlayFXSound()) {
            CachedManager.Instance.Show("WAV", "ExplosionSound", pos, Vector3.up, Vector3.one * 2f);
        }

        // Bit mask that combines the "Player" and "Structure" layers for the blast query.
        int layerMask = (1 << LayerMask.NameToLayer("Player") | (1 << LayerMask.NameToLayer("Structure")));

        if (Player.DoExplosionToPlayer(pos, m_ZombieInfo.m_BoomRange, layerMask, m_ZombieInfo.m_Damage)) {
            if (null != UIManager.Instance.GetHUDZombieDamageEffect()) {
                UIManager.Instance.GetHUDZombieDamageEffect().OnExplosion();
            }
        }
    }

    public string GetZombieName() {
        ZombieModelData zmd = ClassSingleton<ZombieModelManager>.Instance.GetData(ModelIndex);
        if (null != zmd) {
            return ClassSingleton<LanguageManager>.Instance.Get(zmd.m_NameIndex);
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns 1 when there is no record or base health is 0, which avoids dividing by zero. For
    /// example, 45 out of 60 gives 0.75.
    /// </summary>
    public float GetHealthRate() {
        if (null == m_ZombieInfo || 0 == m_ZombieInfo.m_BaseHealth) {
            return 1f;
        }

        return (float)(GetHealth()) / (float)(m_ZombieInfo.m_BaseHealth);
    }

    /// <summary>
    /// The key is built as, for example, "M_attack-2" and lower-cased to "m_attack-2"; the variant
    /// is 1–3. It plays on any free speaker as a 3D sound between 3 and 6 units, and is skipped if
    /// the same clip is already playing.
    /// </summary>
    public override void DoFire() {
        string soundKey = GetAnimHead() + "_attack-";
        soundKey += UnityEngine.Random.Range(1, 4).ToString();

        PlaySound(soundKey.ToLower(), -1, 0, 3f, 6f, false, true, false);
    }

    #region Engine
    /// <summary>
    /// Rebuilds the tag table from the cached SoundSet, keeping the first clip for any repeated
    /// name, and releases the set. It therefore relies on Init having cached that set first. The
    /// speaker pool is created only once: an "AudioSource" child holding five AudioSource objects.
    /// </summary>
    public void InitZombieSounds() {
        if (null == m_DicSoundDatas) {
            m_DicSoundDatas = new Dictionary<string, AudioClip>();
        }

        m_DicSoundDatas.Clear();


        if (null != m_FootSoundSet) {
            int soundCount = m_FootSoundSet.GetLength();
            int i;
            for (i = 0; i < soundCount; i++) {
                SoundData sd = m_FootSoundSet.Get(i);
                if (null != sd) {
                    string sdName = sd.name.ToLower();
                    if (false == m_DicSoundDatas.ContainsKey(sdName)) {
                        m_DicSoundDatas.Add(sdName, sd.clip);
                    }
                }
            }

            m_FootSoundSet.Release();
        }

        if (null == m_ListSpeaker) {
            GameObject goAudioSource = new GameObject("AudioSource");
            if (null != goAudioSource) {
                goAudioSource.transform.parent = this.transform;
                goAudioSource.transform.localPosition = Vector2.zero;
                goAudioSource.transform.localRotation = Quaternion.identity;

                m_ListSpeaker = new List<Speaker>();

                int i;
                for (i = 0; i < MAX_SPEAKER; i++) {
                    GameObject go = new GameObject("Speaker");
                    if (null != go) {
                        go.transform.parent = goAudioSource.transform;
                        go.transform.localPosition = Vector2.zero;
                        go.transform.localRotation = Quaternion.identity;

                        AudioSource audioSource = go.AddComponent<AudioSource>();
                        if (null != audioSource) {
                            Speaker s = new Speaker();
                            s.m_AudioSource = audioSource;
                            m_ListSpeaker.Add(s);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties the tag table and detaches the clips from the speakers, then drops the pool. The
    /// speaker GameObjects themselves are left in the hierarchy.
    /// </summary>
    void OnDestroyWeaponSounds() {
        if (null != m_DicSoundDatas) {
            m_DicSoundDatas.Clear();
        }
        m_DicSoundDatas = null;

        if (null != m_ListSpeaker) {
            int count = m_ListSpeaker.Count;
            int i;
            for (i = 0; i < count; i++) {
                if (null != m_ListSpeaker[i]) {
                    if (null != m_ListSpeaker[i].m_AudioSource) {
                        m_ListSpeaker[i].m_AudioSource.clip = null;
                        m_ListSpeaker[i].m_AudioSource = null;
                        m_ListSpeaker[i] = null;
                    }
                }
            }
        }
        m_ListSpeaker = null;
    }

    /// <summary>
    /// Counts every speaker's lifetime down and stops the source at zero. Because the lifetime is
    /// the clip length plus the added time, looping sounds also stop when it runs out.
    /// </summary>
    void UpdateSounds() {
        if (null == m_ListSpeaker) {
            return;
        }

        int count = m_ListSpeaker.Count;
        int i;
        for (i = 0; i < count; i++) {
            if (null != m_ListSpeaker[i].m_AudioSource) {
                m_ListSpeaker[i].m_LifeTime -= Time.deltaTime;

                if (0f >= m_ListSpeaker[i].m_LifeTime) {
                    m_ListSpeaker[i].m_AudioSource.Stop();
                    m_ListSpeaker[i].m_LifeTime = 0f;
                }
            }
        }
    }

    /// <summary>
    /// A non-negative index is returned directly. With -1, it returns the first expired speaker, or
    /// else the one with the least time left, cutting off the sound nearest its end. For example,
    /// with lifetimes 0.8, 0.3 and 1.5 it returns the 0.3 speaker. It returns null only when no
    /// speaker has a source.
    /// </summary>
    Speaker GetSpeaker(int InSpeaker) {
        if (0 <= InSpeaker) {
            return m_ListSpeaker[InSpeaker];
        }

        int foundSpeakerIndex = -1;

        float minLifeTime = float.MaxValue;
        int count = m_ListSpeaker.Count;
        int i;
        for (i = 0; i < count; i++) {
            if (null == m_ListSpeaker[i].m_AudioSource) {
                continue;
            }

            if (0f >= m_ListSpeaker[i].m_LifeTime) {
                return m_ListSpeaker[i];
            }
            else {
                if (minLifeTime > m_ListSpeaker[i].m_LifeTime) {
                    minLifeTime = m_ListSpeaker[i].m_LifeTime;
                    foundSpeakerIndex = i;
                }
            }
        }

        if (0 <= foundSpeakerIndex) {
            return m_ListSpeaker[foundSpeakerIndex];
        }

        return null;
    }

    /// <summary>
    /// A clip counts as playing only while its speaker still has lifetime left.
    /// </summary>
    bool IsAnyPlaying(AudioClip InClip) {
        int count = m_ListSpeaker.Count;
        int i;
        for (i = 0; i < count; i++) {
            if (InClip == m_ListSpeaker[i].m_AudioSource.clip && 0f < m_ListSpeaker[i].m_LifeTime) {
                return true;
            }
        }
        return false;
    }

    public void PlayWeaponSound(string InTag, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D) {
    }

    /// <summary>
    /// The tag must be a key in the lower-case table, and the sound-effect option must be on. 2D
    /// sounds use spatial blend 0; 3D sounds use linear rolloff between the given distances. Pitch
    /// is drawn from 0.95–1, and volume from 0.9–1 times the option volume.
    /// </summary>
    public override void PlaySound(string InTag, int InSpeaker, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D) {
        if (string.IsNullOrEmpty(InTag) || null == m_DicSoundDatas || false == m_DicSoundDatas.ContainsKey(InTag) || null == m_DicSoundDatas[InTag]) {
            return;
        }
        if (false == OptionData.Instance.GetPlayFXSound()) {
            return;
        }

        Speaker speaker = GetSpeaker(InSpeaker);

        if (null != speaker && null != speaker.m_AudioSource) {
            if (InAlone) {
                if (IsAnyPlaying(m_DicSoundDatas[InTag])) {
                    return;
                }
            }

            if (In2D) {
                speaker.m_AudioSource.spatialBlend = 0f;
                speaker.m_AudioSource.rolloffMode = AudioRolloffMode.Logarithmic;
            } else {
                speaker.m_AudioSource.spatialBlend = 1f;
                speaker.m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
            }

            speaker.m_AudioSource.clip = m_DicSoundDatas[InTag];
            speaker.m_AudioSource.pitch = UnityEngine.Random.Range(0.95f, 1f);
            speaker.m_AudioSource.volume = UnityEngine.Random.Range(0.9f, 1f) * OptionData.Instance.GetFXSoundVolume();
            speaker.m_AudioSource.minDistance = InMinDist;
            speaker.m_AudioSource.maxDistance = InMaxDist;
            speaker.m_AudioSource.loop = InLoop;

            speaker.m_AudioSource.Play();
            // For example, a 1.2 s clip with 0.5 s added gets a 1.7 s lifetime before UpdateSounds
            // stops it.
            speaker.m_LifeTime = m_DicSoundDatas[InTag].length + InAddedTime;
        }
    }

    /// <summary>
    /// Works like PlaySound but takes a clip directly and uses fixed 5–50 distances. It leaves
    /// rolloffMode as the speaker's previous use set it.
    /// </summary>
    void PlayAudioClip(AudioClip InAC, int InSpeaker, float InAddedTime, bool InLoop, bool InAlone, bool In2D) {
        if (null == InAC) {
            return;
        }

        Speaker speaker = GetSpeaker(InSpeaker);

        if (null != speaker && null != speaker.m_AudioSource) {
            if (InAlone) {
                if (IsAnyPlaying(InAC)) {
                    return;
                }
            }

            if (In2D) {
                speaker.m_AudioSource.spatialBlend = 0f;
            }
            else {
                speaker.m_AudioSource.spatialBlend = 1f;
            }

            speaker.m_AudioSource.clip = InAC;
            speaker.m_AudioSource.pitch = UnityEngine.Random.Range(0.95f, 1f);
            speaker.m_AudioSource.volume = UnityEngine.Random.Range(0.9f, 1f) * OptionData.Instance.GetFXSoundVolume();
            speaker.m_AudioSource.minDistance = 5f;
            speaker.m_AudioSource.maxDistance = 50f;
            speaker.m_AudioSource.loop = InLoop;

            speaker.m_AudioSource.Play();
            speaker.m_LifeTime = InAC.length + InAddedTime;
        }
    }

    public void StopWeaponSound(string InTag) {
    }

    /// <summary>
    /// Stops only the first speaker found holding the tag's clip; other copies keep playing.
    /// </summary>
    void StopSound(string InTag) {
        if (null == m_DicSoundDatas || false == m_DicSoundDatas.ContainsKey(InTag)) {
            return;
        }

        int count = m_ListSpeaker.Count;
        int i;
        for (i = 0; i < count; i++) {
            if (null != m_ListSpeaker[i].m_AudioSource && m_DicSoundDatas[InTag] == m_ListSpeaker[i].m_AudioSource.clip) {
                m_ListSpeaker[i].m_AudioSource.Stop();
                m_ListSpeaker[i].m_LifeTime = 0f;
                return;
            }
        }
    }

    /// <summary>
    /// When IsWoman is true, the tag gets the "w_" prefix and the clip comes from the woman folder;
    /// otherwise it comes from the man folder. The voice plays on any speaker as a non-looping 3D
    /// sound.
    /// </summary>
    public void PlayVoice(string InTag) {
        if (false == OptionData.Instance.GetPlayFXSound()) {
            return;
        }

        string voice = ((IsWoman) ? "w_" : string.Empty) + InTag;
        AudioClip voiceAC = ResourceLoader.Instance.GetPackage<AudioClip>("Patch", "/Voice/" + ((IsWoman) ? "woman" : "man"), voice);

        if (null != voiceAC) {
            PlayAudioClip(voiceAC, -1, 0, false, false, false);
        }
    }
    #endregion
}

/*
 * A first-person player component that owns up to four weapon views, one per equipment slot, and
 * drives them from player input. CoLoadWeaponPV fills the slot arrays. InitAnimation must create
 * the BT data before InitWeapons and OnSetWeapon can act, because both return early without it.
 * Input handlers such as OnFire, OnJump, OnCrouch and OnSetWeapon set flags or call the weapon.
 * Each Update turns those flags into movement, automatic fire, automatic reload and zoom, then
 * performs a behaviour tree that calls back into the Play, Stop and IsDone overrides, DoFire and
 * RechargeClipAmmo. Shots, hits, throws, health, zoom and lower-body state reach the peers as
 * BattlePlayer status messages, while weapon changes and death go to the server. In observer mode
 * GetCurWeapon returns the watched player's weapon, so the same tree, animations and sounds act on
 * that weapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The locally controlled first-person player. It holds the four weapon views (primary,
/// secondary, melee, throw), moves with the MoveManager and CameraManager under it, fires, reloads
/// and swaps through the current weapon's behaviour tree, keeps its own health and reports damage
/// and death to the peers and the server. In observer mode it follows another player and shows
/// that player's weapon (the OT weapon) instead of its own.
/// </summary>
public class Player : Actor
{
	/// <summary>
	/// Slot count, 4; a slot's array index equals its EquipmentType value (0 primary, 1 secondary,
	/// 2 melee, 3 throw).
	/// </summary>
	private const int c_SLOTS = (int)EquipmentType.COUNT;
	/// <summary>
	/// Ground speeds in units per second. UpdateMove picks crouch over sprint over walk, then
	/// scales the choice by the weapon's weight rate.
	/// </summary>
	private const float c_STANDSPEED = 3f;
	private const float c_SPRINTSPEED = 5f;
	private const float c_CROUCHSPEED = 1.5f;
	/// <summary>
	/// Subtracted from the camera pivot's y while crouching.
	/// </summary>
	private const float c_CROUCHHEIGHT = 0.5f;
	/// <summary>
	/// Upward speed at take-off. A jump ends when the vertical speed falls to minus this value,
	/// which with gravity 15 takes 10 / 15, about 0.67 s.
	/// </summary>
	private const float c_JUMPSPEED = 5f;
	/// <summary>
	/// Jump deceleration; a tenth of it (1.5 units/s) is the constant downward push that keeps a
	/// grounded controller on the floor.
	/// </summary>
	private const float c_GRAVITY = 15f;
	/// <summary>
	/// Launch force passed to the grenade projectile and repeated in the Throw message.
	/// </summary>
	private const float c_THROWFORCE = 15f;
	/// <summary>
	/// Number of pooled audio sources InitSounds creates once.
	/// </summary>
	private const int MAX_SPEAKER = 10;

	private CameraManager m_CameraManager;
	private MoveManager m_MoveManager;
	private CharacterController m_Controller;
	private GameObject m_CameraMovePivot;
	private GameObject m_WeaponPivot;
	/// <summary>
	/// The standing camera position; the crouch offset is applied on top of it, so it can be
	/// reapplied whenever crouch changes.
	/// </summary>
	private Vector3 m_CameraLocalPos = Vector3.zero;

	/// <summary>
	/// Four parallel arrays indexed by slot and filled together by CoLoadWeaponPV.
	/// </summary>
	private GameObject[] m_WeaponPVObj = new GameObject[c_SLOTS];
	private WeaponPVBase[] m_WeaponPV = new WeaponPVBase[c_SLOTS];
	private AnimationSetWeaponPV[] m_WeaponAnim = new AnimationSetWeaponPV[c_SLOTS];
	private SoundSet[] m_WeaponSoundSet = new SoundSet[c_SLOTS];
	private int m_CurWeaponOrder = 0;
	/// <summary>
	/// Updated only when the slot really changes, so a forced re-select keeps the slot to return
	/// to.
	/// </summary>
	private int m_PrevWeaponOrder = 0;
	/// <summary>
	/// Hand-off from CoLoadWeaponPVObj to its callers, since a coroutine cannot return a value;
	/// each caller takes the object and sets this back to null.
	/// </summary>
	private GameObject m_LoadedObj;
	/// <summary>
	/// Tree used when the current weapon has none of its own.
	/// </summary>
	private BTTask m_BTRoot;

	// Observer target (OT) weapons, cached by weapon index.
	private Dictionary<int, WeaponPVBase> m_OTWeapons = new Dictionary<int, WeaponPVBase>();
	/// <summary>
	/// The watched player's weapon on show; OffOTWeapons resets it to null.
	/// </summary>
	private WeaponPVBase m_OTWeapon;
	private bool m_ObserverMode;
	/// <summary>
	/// -1 while nobody is watched.
	/// </summary>
	private int m_ObserverTargetHostID = -1;

	/// <summary>
	/// Kept at 0 or above by SetHealth.
	/// </summary>
	private int m_Health;
	/// <summary>
	/// Gates input: movement, jumps, crouch, fire presses and reloads are ignored without it.
	/// </summary>
	private bool m_Control;
	/// <summary>
	/// Held state of the fire button; lets automatic weapons keep firing in UpdateWeapon.
	/// </summary>
	private bool m_FirePressed;
	private bool m_IsCrouching;
	private bool m_IsRunning;
	private bool m_IsMoving;
	private bool m_IsJump;
	/// <summary>
	/// Vertical speed, used only while m_IsJump is set.
	/// </summary>
	private float m_VelocityY;
	/// <summary>
	/// Height a jump started from, used to land when there is no CharacterController.
	/// </summary>
	private float m_JumpBaseY;
	/// <summary>
	/// Tracked so SetZoom runs only when the wanted zoom changes.
	/// </summary>
	private bool m_Zoomed;
	private bool m_AimingRight = true;
	private bool m_GunCarry;
	/// <summary>
	/// Set while the respawn shield shows; DoDamage ignores all damage then.
	/// </summary>
	private bool m_Invincible;
	/// <summary>
	/// Counts down every Update and may go negative; shock may fire only once it is 0 or below.
	/// </summary>
	private float m_ShockCoolTime;
	private GameObject m_RespawnShield;

	/// <summary>
	/// Clip table keyed by lowercase tag; see InitSounds for the key form.
	/// </summary>
	private Dictionary<string, AudioClip> m_DicSoundDatas = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Null until the first InitSounds creates the pool.
	/// </summary>
	private List<Speaker> m_ListSpeaker;

	void Awake()
	{
		Focus = true;
		// Registers this object as the document's player as soon as it wakes, before any Init
		// call.
		ClassSingleton<GameDocument>.Instance.SetPlayer(this);
	}

	void OnDestroy()
	{
		// Clears the registration only if it still points here, so a newer player registered
		// meanwhile is kept.
		if (ClassSingleton<GameDocument>.Instance.GetPlayer() == this)
			ClassSingleton<GameDocument>.Instance.SetPlayer(null);
	}

	// ----------
	// Components
	// ----------
	public CameraManager GetCameraManager()
	{
		// Looked up lazily; a destroyed component compares equal to null, so it is searched for
		// again.
		if (null == m_CameraManager)
			m_CameraManager = GetComponentInChildren<CameraManager>();
		return m_CameraManager;
	}

	public MoveManager GetMoveManager()
	{
		if (null == m_MoveManager)
			m_MoveManager = GetComponentInChildren<MoveManager>();
		return m_MoveManager;
	}

	/// <summary>
	/// The child "CameraMovePivot", or null when the prefab has none.
	/// </summary>
	public GameObject GetCameraMovePivot()
	{
		if (null == m_CameraMovePivot)
			m_CameraMovePivot = FindChild("CameraMovePivot");
		return m_CameraMovePivot;
	}

	/// <summary>
	/// The child "WeaponPivot" the weapon views hang on, or null (callers then use the camera).
	/// </summary>
	public GameObject GetWeaponPivot()
	{
		if (null == m_WeaponPivot)
			m_WeaponPivot = FindChild("WeaponPivot");
		return m_WeaponPivot;
	}

	private GameObject FindChild(string InName)
	{
		// Walks the hierarchy depth-first, starting with this object, and returns the first name
		// match. GetComponentsInChildren without the includeInactive flag skips inactive children,
		// so a hidden pivot is not found.
		foreach (Transform t in GetComponentsInChildren<Transform>())
		{
			if (null != t && InName == t.name)
				return t.gameObject;
		}
		return null;
	}

	public void SetCameraLocalPosition(Vector3 InLocalPos)
	{
		// Stored unmodified so OnCrouch and DoRevive can recompute. For example, (0, 1.6, 0) while
		// crouched puts the pivot at (0, 1.1, 0).
		m_CameraLocalPos = InLocalPos;
		if (null != GetCameraMovePivot())
		{
			Vector3 pos = InLocalPos;
			if (m_IsCrouching)
				pos.y -= c_CROUCHHEIGHT;
			GetCameraMovePivot().transform.localPosition = pos;
		}
	}

	public Vector3 GetWorldPosition()
	{
		return transform.position;
	}

	public Vector3 GetCameraForward()
	{
		// The three camera queries fall back to the player's own transform when there is no
		// CameraManager.
		return (null != GetCameraManager()) ? GetCameraManager().GetForward() : transform.forward;
	}

	private Vector3 GetCameraRight()
	{
		return (null != GetCameraManager()) ? GetCameraManager().GetRight() : transform.right;
	}

	private Vector3 GetEyePosition()
	{
		return (null != GetCameraManager()) ? GetCameraManager().GetWorldPosition() : transform.position;
	}

	// ------------
	// Initialising
	// ------------
	/// <summary>
	/// Loads the view of weapon InWeaponIndex into slot InOrder under InPivot and attaches the
	/// weapon script for its type. A missing prefab gives an empty object, so the weapon still
	/// works without its model.
	/// </summary>
	public IEnumerator CoLoadWeaponPV(int InWeaponIndex, int InModelIndex, int InOrder, Transform InPivot)
	{
		// A slot outside 0..3 loads nothing.
		if (0 > InOrder || c_SLOTS <= InOrder)
			yield break;

		// Waits for the whole load; the result arrives in m_LoadedObj, not as a return value.
		yield return StartCoroutine(CoLoadWeaponPVObj(InWeaponIndex, InModelIndex, InPivot));
		if (null == m_LoadedObj)
			yield break;

		// Replacing a slot destroys its previous view.
		if (null != m_WeaponPVObj[InOrder])
			Destroy(m_WeaponPVObj[InOrder]);

		m_WeaponPVObj[InOrder] = m_LoadedObj;
		m_WeaponPV[InOrder] = m_LoadedObj.GetComponent<WeaponPVBase>();
		m_WeaponAnim[InOrder] = m_LoadedObj.GetComponent<AnimationSetWeaponPV>();
		m_WeaponSoundSet[InOrder] = m_LoadedObj.GetComponent<SoundSet>();
		m_LoadedObj = null;
	}

	private IEnumerator CoLoadWeaponPVObj(int InWeaponIndex, int InModelIndex, Transform InPivot)
	{
		// Cleared first, so a load that stops early leaves null for the caller to test.
		m_LoadedObj = null;
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		// First-person prefab name chosen by the model's sex: prefab "AK" for a woman model loads
		// "AK1PW", for a man "AK1PM".
		string name = prefabName + (ModelManager.Instance.IsWoman(InModelIndex) ? "1PW" : "1PM");

		// The bundle is loaded before the lookup, and both use the same folder path built from the
		// prefab name.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/WeaponPV/" + prefabName + "/", name));
		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/WeaponPV/" + prefabName + "/" + name);

		GameObject inst = (null != go) ? Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject : new GameObject(name);
		if (null == inst)
			yield break;

		// Hung under the given pivot, or under the player when none is given, with its local
		// offset and rotation reset.
		inst.transform.parent = (null != InPivot) ? InPivot : transform;
		inst.transform.localPosition = Vector3.zero;
		inst.transform.localRotation = Quaternion.identity;

		string skinName = WeaponPVManager.Instance.GetSkinName(InWeaponIndex);
		MaterialSet ms = inst.GetComponent<MaterialSet>();
		// Material name = table name + "1P" + "_skin" when a skin exists. For example, "M4" with
		// skin "Gold" gives "M41P_Gold". MaterialSet.Set changes nothing for an unknown name.
		if (null != ms)
			ms.Set(WeaponPVManager.Instance.GetMaterialName(InWeaponIndex) + "1P" + (string.IsNullOrEmpty(skinName) ? string.Empty : "_" + skinName));

		WeaponType type = WeaponPVManager.Instance.GetWeaponType(InWeaponIndex);
		WeaponPVBase weapon = inst.GetComponent<WeaponPVBase>();
		// Script chosen in order: the prefab's own WeaponPVBase, then the type-specific one
		// GlobalValue adds, then the plain base class.
		if (null == weapon)
			weapon = GlobalValue.AddWeaponPVScript(inst, type);
		if (null == weapon)
			weapon = inst.AddComponent<WeaponPVBase>();

		// Type, index, ammo, damage, effects, tree and thumbnail all come from the same table
		// index.
		weapon.SetWeaponType(type);
		weapon.SetWeaponIndex(InWeaponIndex);
		weapon.InitAmmo(InWeaponIndex);
		weapon.SetDamage(InWeaponIndex);
		weapon.DoLinkFX();
		weapon.InitBT(this);
		weapon.SetThumbnail(ResourceLoader.Instance.GetPackage<Texture>("Patch", "/Thumbnail/" + WeaponPVManager.Instance.GetThumbnailFolder(InWeaponIndex), Util.GetThumbnailName(InWeaponIndex)));

		// Ensures an animation set exists, so InitAnimation and GetCurAnim always find one on a
		// loaded view.
		if (null == inst.GetComponent<AnimationSetWeaponPV>())
			inst.AddComponent<AnimationSetWeaponPV>();

		// Loaded hidden; OnSetWeapon or CoChangeOTWeapon shows it.
		inst.SetActive(false);
		m_LoadedObj = inst;
	}

	public IEnumerator CoSetWeaponPVObjLocalPosition(int InOrder, Vector3 InLocalPos)
	{
		// Sets the position at once; the coroutine never waits.
		if (0 <= InOrder && c_SLOTS > InOrder && null != m_WeaponPVObj[InOrder])
			m_WeaponPVObj[InOrder].transform.localPosition = InLocalPos;
		yield break;
	}

	/// <summary>
	/// Creates the state flags and the shared weapon tree, and gives each weapon's clips the
	/// speeds of its table.
	/// </summary>
	public void InitAnimation()
	{
		// BT data is created before the fallback tree, which is always the non-shell variant.
		InitBTData();
		m_BTRoot = MakeWeaponBT(false);

		// Slots lacking a view or an animation set are skipped. The tags set here ("Am" idle, "Fi"
		// fire, "Se" select, "Re" reload) are the ones the Play and Stop overrides below use.
		for (int a = 0; a < c_SLOTS; a++)
		{
			if (null == m_WeaponAnim[a] || null == m_WeaponPV[a])
				continue;

			int index = m_WeaponPV[a].GetWeaponIndex();
			m_WeaponAnim[a].Sampling(index);
			m_WeaponAnim[a].SetSpeed2("Am", WeaponPVManager.Instance.GetIdleRate(index));
			m_WeaponAnim[a].SetSpeed2("Fi", WeaponPVManager.Instance.GetFireRate(index));
			m_WeaponAnim[a].SetSpeed2("Se", WeaponPVManager.Instance.GetSelectRate(index));
			m_WeaponAnim[a].SetSpeed2("Re", WeaponPVManager.Instance.GetReloadRate(index));
		}
	}

	/// <summary>
	/// Hides every weapon, gathers their sounds and those of the player, and selects the primary.
	/// </summary>
	public void InitWeapons()
	{
		// All views start hidden; OnSetWeapon then shows only the chosen one.
		for (int a = 0; a < c_SLOTS; a++)
		{
			if (null != m_WeaponPVObj[a])
				m_WeaponPVObj[a].SetActive(false);
		}

		// Must follow the weapon loads, because it copies the clips of m_WeaponSoundSet.
		InitSounds();
		// Forced because m_CurWeaponOrder already starts at the primary slot, and an unforced call
		// for the current slot returns early.
		OnSetWeapon((int)EquipmentType.Primary, true);
	}

	/// <summary>
	/// Full health, control off until the scene gives it, and the option settings applied.
	/// </summary>
	public void InitPlayer()
	{
		ClassSingleton<GameDocument>.Instance.SetPlayer(this);
		// Repeats the tree setup so that InitPlayer alone leaves a usable player.
		if (null == GetBTData())
			InitBTData();
		if (null == m_BTRoot)
			m_BTRoot = MakeWeaponBT(false);

		m_Controller = GetComponent<CharacterController>();
		SetHealth(GlobalValue.GetMaxHealth());
		OnOffControl(false);
		// Pad play keeps its own aiming-side option.
		SetAimingScreen(OptionData.Instance.IsUsePadControl() ? OptionData.Instance.GetAimingScreenPad() : OptionData.Instance.GetAimingScreen());
		SetGunCarry(OptionData.Instance.GetGunCarry());
		RefreshAmmoUIAll();
	}

	/// <summary>
	/// The tree a weapon view runs: death, select, reload and fire, then idle. InShellReload
	/// reloads one round per cycle between a pre- and a post-reload (shotguns).
	/// </summary>
	public BTTask MakeWeaponBT(bool InShellReload)
	{
		// Root branches are added in priority order: death, select, the reload states, fire, then
		// idle last. Each state branch pairs a state check with a selector that either finishes
		// the action or keeps playing it. While dead, the death branch's true leaf is what the
		// pass reaches.
		BTTask root = new BTSelector();
		root.Add(new BTCheckStateDeath(this)).Add(new BTTrue());

		BTTask select = root.Add(new BTCheckStateSelect(this)).AddSelector();
		AddDoneSequence(select.Add(new BTCheckDoneSelect(this)).AddSequence(), new BTStopSelect(this));
		select.Add(new BTPlaySelect(this));

		if (InShellReload)
		{
			// Shell reload: when pre-reload finishes, its clip stops and the state becomes reload.
			BTTask pre = root.Add(new BTCheckStatePreReload(this)).AddSelector();
			BTTask preDone = pre.Add(new BTCheckDonePreReload(this)).AddSequence();
			preDone.Add(new BTStopPreReload(this));
			preDone.Add(new BTChangeStateReload(this));
			pre.Add(new BTPlayPreReload(this));

			// Each finished reload cycle adds one round. A full clip moves on to post-reload;
			// otherwise the true leaf lets the next cycle play.
			BTTask reload = root.Add(new BTCheckStateReload(this)).AddSelector();
			BTTask reloadDone = reload.Add(new BTCheckDoneReload(this)).AddSequence();
			reloadDone.Add(new BTStopReload(this));
			reloadDone.Add(new BTRechargeClipAmmoOne(this));
			BTTask full = reloadDone.AddSelector();
			full.Add(new BTCheckFullAmmo(this)).Add(new BTChangeStatePostReload(this));
			full.AddTrue();
			reload.Add(new BTPlayReload(this));

			// Post-reload ends like other actions: stop, reset the state, restart idle.
			BTTask post = root.Add(new BTCheckStatePostReload(this)).AddSelector();
			AddDoneSequence(post.Add(new BTCheckDonePostReload(this)).AddSequence(), new BTStopPostReload(this));
			post.Add(new BTPlayPostReload(this));
		}
		else
		{
			BTTask reload = root.Add(new BTCheckStateReload(this)).AddSelector();
			BTTask reloadDone = reload.Add(new BTCheckDoneReload(this)).AddSequence();
			reloadDone.Add(new BTStopReload(this));
			reloadDone.Add(new BTRechargeClipAmmo(this));
			// No stop task is passed because the reload was already stopped above; only the state
			// reset and the idle restart are added.
			AddDoneSequence(reloadDone, null);
			reload.Add(new BTPlayReload(this));
		}

		BTTask fire = root.Add(new BTCheckStateFire(this)).AddSelector();
		// A finished fire stops the pre-fire, fire and post-fire clips together.
		AddDoneSequence(fire.Add(new BTCheckDoneFire(this)).AddSequence(), new BTStopFireAll(this));
		fire.Add(new BTPlayFire(this));

		root.Add(new BTPlayIdle(this));
		return root;
	}

	private void AddDoneSequence(BTTask InSequence, BTTask InStop)
	{
		// Every finished action ends with the state reset and the idle restart; the stop task is
		// optional.
		if (null != InStop)
			InSequence.Add(InStop);
		InSequence.Add(new BTResetState(this));
		InSequence.Add(new BTRestartIdle(this));
	}

	// ------
	// Update
	// ------
	void Update()
	{
		// Without BT data nothing runs, not even the sound timers.
		if (null == GetBTData())
			return;

		float dt = Time.deltaTime;
		// Not clamped; DoShockZombie only compares it with 0.
		m_ShockCoolTime -= dt;

		// A dead player skips movement and weapon input, but the tree below still runs.
		if (m_ObserverMode)
		{
			UpdateObserver();
		}
		else if (false == IsInDead())
		{
			UpdateMove(dt);
			UpdateWeapon(dt);
		}

		WeaponPVBase weapon = GetCurWeapon();
		// The current weapon's own tree wins (the watched weapon's in observer mode); m_BTRoot is
		// the fallback.
		BTTask root = (null != weapon && null != weapon.GetBTRoot()) ? weapon.GetBTRoot() : m_BTRoot;
		if (null != root)
			root.Perform();

		UpdateSounds(dt);
	}

	private void UpdateMove(float InDelta)
	{
		// Without control the direction is zero, but jumping and the downward push still apply.
		Vector3 dir = (m_Control && null != GetMoveManager()) ? GetMoveManager().GetDir() : Vector3.zero;
		Vector3 forward = GetCameraForward();
		forward.y = 0f;
		// Camera axes are flattened and normalised, so looking up or down does not slow walking;
		// dir.z is forward and dir.x is strafe.
		Vector3 right = GetCameraRight();
		right.y = 0f;

		Vector3 move = forward.normalized * dir.z + right.normalized * dir.x;
		bool moving = 0.01f < move.magnitude;
		// The LowerAnim message goes out only when moving changes, not every frame.
		if (moving != m_IsMoving)
		{
			m_IsMoving = moving;
			SendPlayerLowerAnim();
		}

		// For example, sprinting with a weight rate of 0.9 gives 5 × 0.9 = 4.5 units/s.
		float speed = m_IsCrouching ? c_CROUCHSPEED : (m_IsRunning ? c_SPRINTSPEED : c_STANDSPEED);
		WeaponPVBase weapon = GetCurWeapon();
		if (null != weapon)
			speed *= WeaponPVManager.Instance.GetWeightRate(weapon.GetWeaponIndex());

		// A jump rises and falls back to where it started; otherwise a light constant gravity
		// keeps the controller on the ground.
		Vector3 motion = move * speed * InDelta;
		// Captured before the landing test, so the frame that ends the jump still moves and can
		// snap to the start height.
		bool jumped = m_IsJump;
		if (m_IsJump)
		{
			motion.y = m_VelocityY * InDelta;
			m_VelocityY -= c_GRAVITY * InDelta;
			// Landing comes at minus the take-off speed, so rise and fall are symmetric.
			if (-c_JUMPSPEED >= m_VelocityY)
				m_IsJump = false;
		}
		else
		{
			motion.y = -c_GRAVITY * 0.1f * InDelta;
		}

		if (null != m_Controller && m_Controller.enabled)
		{
			// The controller resolves collisions and ground contact.
			m_Controller.Move(motion);
		}
		else if (moving || jumped)
		{
			// Without a controller there is no ground: a jump lands back at its start height.
			Vector3 pos = transform.position + new Vector3(motion.x, m_IsJump ? motion.y : 0f, motion.z);
			// The landing frame snaps back to the start height, since nothing else stops the fall.
			if (jumped && false == m_IsJump)
				pos.y = m_JumpBaseY;
			transform.position = pos;
		}
	}

	private void UpdateWeapon(float InDelta)
	{
		WeaponPVBase weapon = GetCurWeapon();
		if (null == weapon)
			return;

		// Automatic weapons keep firing while held; one-shot weapons need a new press.
		bool autoFire = null != UIManager.Instance.GetHUDAutoAimLeft() && UIManager.Instance.GetHUDAutoAimLeft().IsAutoFire() && weapon.IsEnableAutoFire() && IsAimingAtEnemy();
		// Repeats the fire press while held, but only for non-one-shot weapons and only when not
		// already firing, reloading or selecting. One-shot weapons get their press from OnFire
		// alone.
		if (m_Control && (autoFire || (m_FirePressed && false == weapon.IsOneShot())) && false == GetBTData().m_StateFire && false == GetBTData().IsStateReloadAny() && false == GetBTData().IsStateSelect())
			weapon.DoFireDown();

		// Empty clip with reserve left: reload by itself.
		if (weapon.HasReload() && IsNoClipAmmo(m_CurWeaponOrder) && false == IsNoMaxAmmo(m_CurWeaponOrder) && false == GetBTData().IsStateFireAny() && false == GetBTData().IsStateReloadAny() && false == GetBTData().IsStateSelect())
			DoReload(weapon);

		// Melee released or the last grenade thrown: back to the weapon before.
		if (GetBTData().IsFlag(BTDataActor.EventFlag.ChangeWeaponPrev) && false == GetBTData().IsStateFireAny() && false == IsPlayingFireAny())
		{
			GetBTData().DelFlag(BTDataActor.EventFlag.ChangeWeaponPrev);
			if ((int)EquipmentType.Melee == m_CurWeaponOrder)
				OnSetWeapon(m_PrevWeaponOrder);
		}
		if (GetBTData().IsFlag(BTDataActor.EventFlag.ChangeWeaponPrimary))
		{
			GetBTData().DelFlag(BTDataActor.EventFlag.ChangeWeaponPrimary);
			OnSetWeapon((int)EquipmentType.Primary);
		}

		// Zoom follows the zoom button while the weapon allows it.
		HUDControlsTL tl = UIManager.Instance.GetHUDControlsTL();
		// Zoom is re-derived every frame from the button and is blocked while sprinting, reloading
		// or selecting.
		bool zoom = null != tl && tl.IsZooming() && weapon.IsEnableZooming() && false == m_IsRunning && false == IsPlayingReloadAny() && false == IsPlayingSelect();
		if (zoom != m_Zoomed)
			SetZoom(zoom);

		HUDCrosshair crosshair = UIManager.Instance.GetHUDCrosshair();
		if (null != crosshair)
		{
			// Spread grows while the weapon says it should and otherwise shrinks, with moving,
			// crouching and jumping passed in.
			if (weapon.CheckIncreasePerturb())
				crosshair.IncreasePerturb(InDelta);
			else
				crosshair.DecreasePerturb(InDelta, m_IsMoving, m_IsCrouching, m_IsJump);
		}

		// Weapon carried low while sprinting when the option is on.
		GameObject obj = m_WeaponPVObj[m_CurWeaponOrder];
		if (null != obj)
		{
			// The 10 × dt lerp closes about a sixth of the remaining gap per frame at 60 frames a
			// second.
			bool carry = m_GunCarry && m_IsRunning && m_IsMoving;
			int index = weapon.GetWeaponIndex();
			obj.transform.localPosition = Vector3.Lerp(obj.transform.localPosition, carry ? WeaponPVManager.Instance.GetSprinterPos(index, m_AimingRight) : Vector3.zero, 10f * InDelta);
			obj.transform.localRotation = Quaternion.Lerp(obj.transform.localRotation, carry ? WeaponPVManager.Instance.GetSprinterRot(index, m_AimingRight) : Quaternion.identity, 10f * InDelta);
		}
	}

	private void UpdateObserver()
	{
		// Copies the target's position and camera rotation each frame; an unknown target leaves
		// the view where it is.
		Character c = MultiManager.Instance.GetCharacterByHostID(m_ObserverTargetHostID);
		if (null == c)
			return;

		transform.position = c.GetWorldPosition();
		if (null != GetCameraManager())
			GetCameraManager().SetWorldRotation(c.GetNextWorldRotationOriginal());
	}

	private bool IsAimingAtEnemy()
	{
		WeaponPVBase weapon = GetCurWeapon();
		RaycastHit hit;
		// Casts from the eye along the camera, up to the weapon's range.
		if (null == weapon || false == Physics.Raycast(GetEyePosition(), GetCameraForward(), out hit, weapon.GetRange()))
			return false;

		DamageInfo info = hit.collider.GetComponent<DamageInfo>();
		return null != info && IsEnemy(info.m_Actor);
	}

	private bool IsEnemy(Actor InActor)
	{
		// Null, self and dead actors are never enemies. Zombies always are, and in DeathMatch so
		// is everyone else; otherwise only other teams are.
		if (null == InActor || InActor == this || InActor.IsInDead())
			return false;
		if (InActor is Zombie || ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
			return true;
		return InActor.TeamType != TeamType;
	}

	// -------
	// Weapons
	// -------
	private WeaponPVBase GetWeapon(int InOrder)
	{
		return (0 <= InOrder && c_SLOTS > InOrder) ? m_WeaponPV[InOrder] : null;
	}

	private WeaponPVBase GetCurWeapon()
	{
		// This redirect makes the tree, animations and sound act on the watched weapon in observer
		// mode.
		return m_ObserverMode ? m_OTWeapon : GetWeapon(m_CurWeaponOrder);
	}

	private AnimationSetWeaponPV GetCurAnim()
	{
		WeaponPVBase weapon = GetCurWeapon();
		// Found on the weapon's own object, so it works for own and watched weapons alike.
		return (null != weapon) ? weapon.GetComponent<AnimationSetWeaponPV>() : null;
	}

	public int GetCurWeaponOrder()
	{
		return m_CurWeaponOrder;
	}

	/// <summary>
	/// Item code of the weapon in slot InType, or -1 when the slot is empty.
	/// </summary>
	public int GetWeaponIndex(EquipmentType InType)
	{
		WeaponPVBase weapon = GetWeapon((int)InType);
		return (null != weapon) ? weapon.GetWeaponIndex() : -1;
	}

	public WeaponType GetWeaponType()
	{
		WeaponPVBase weapon = GetCurWeapon();
		return (null != weapon) ? weapon.GetWeaponType() : WeaponType.LAST;
	}

	public void OnSetWeapon(int InOrder)
	{
		OnSetWeapon(InOrder, false);
	}

	/// <summary>
	/// Switches to slot InOrder (InForce re-selects the current one). Fire, reload and zoom are
	/// dropped, the HUD follows, and the server is told the new slot.
	/// </summary>
	public void OnSetWeapon(int InOrder, bool InForce)
	{
		WeaponPVBase weapon = GetWeapon(InOrder);
		// Refused in observer mode, for an empty slot and before BT data exists.
		if (null == weapon || null == GetBTData() || m_ObserverMode)
			return;
		// Unforced, the current slot and any switch while dead are ignored.
		if (false == InForce && (InOrder == m_CurWeaponOrder || IsInDead()))
			return;
		// An empty throw slot cannot be taken up.
		if ((int)EquipmentType.Throw == InOrder && IsNoClipAmmo(InOrder))
			return;

		// Runs while m_CurWeaponOrder still names the old slot, so zoom and clips stop on the
		// weapon being left.
		ReleaseScope();
		StopAnimationAll();
		GetBTData().ResetFireAll();
		GetBTData().ResetReloadAll();

		if (null != m_WeaponPVObj[m_CurWeaponOrder])
			m_WeaponPVObj[m_CurWeaponOrder].SetActive(false);
		// For example, primary to melee records 0, so OnSwapWeapon or ChangeWeaponPrev can return
		// to the primary.
		if (InOrder != m_CurWeaponOrder)
			m_PrevWeaponOrder = m_CurWeaponOrder;
		m_CurWeaponOrder = InOrder;
		if (null != m_WeaponPVObj[InOrder])
			m_WeaponPVObj[InOrder].SetActive(true);

		weapon.DoSelect();

		int index = weapon.GetWeaponIndex();
		EquipmentType et = (EquipmentType)InOrder;
		UIManager ui = UIManager.Instance;
		if (null != ui.GetHUDChangeWeapon())
			ui.GetHUDChangeWeapon().DoSelect(et);
		if (null != ui.GetHUDChangeWeaponUiBR())
			ui.GetHUDChangeWeaponUiBR().DoSelectUI(et);
		if (null != ui.GetHUDFireBR())
			ui.GetHUDFireBR().SetSpriteFire(et);
		// The infinity mark shows for a weapon that consumes no ammo per shot.
		if (null != ui.GetHUDControlsR())
			ui.GetHUDControlsR().SetInfinity(0 == weapon.GetConsumedAmmo());
		if (null != ui.GetHUDControlsTL())
			ui.GetHUDControlsTL().OnOffZooming(weapon.IsEnableZooming());
		if (null != ui.GetHUDCrosshair())
		{
			ui.GetHUDCrosshair().SetVisible(weapon.IsCrosshairVisible());
			// Crosshair spread limits and rates come from the weapon table row of this index.
			ui.GetHUDCrosshair().Set(WeaponPVManager.Instance.GetMinPerturb(index), WeaponPVManager.Instance.GetMaxPerturb(index), WeaponPVManager.Instance.GetIncrPerturb(index), WeaponPVManager.Instance.GetDecrPerturb(index),
				WeaponPVManager.Instance.GetMovePerturb(index), WeaponPVManager.Instance.GetCrouchPerturb(index), WeaponPVManager.Instance.GetJumpPerturb(index));
		}
		if (null != ui.GetHUDDot())
			ui.GetHUDDot().SetVisible(weapon.IsCrossDotVisible());

		if (null != GetCameraManager())
		{
			// Recoil shake and bounce come from the same row; bouncing is reset so no kick carries
			// over from the last weapon.
			GetCameraManager().SetFireShakingValue(WeaponPVManager.Instance.GetFireReturnRate(index), WeaponPVManager.Instance.GetMaxFireShaking(index), WeaponPVManager.Instance.GetMinFireShaking(index), WeaponPVManager.Instance.GetFireShakingBackSpeed(index));
			GetCameraManager().SetFirebouncingValue(WeaponPVManager.Instance.GetFireBouncingUpSpeed(index), WeaponPVManager.Instance.GetFireBouncingSideSpeed(index), WeaponPVManager.Instance.GetFireBouncingBackSpeedMin(index),
				WeaponPVManager.Instance.GetFireBouncingBackSpeedMax(index), WeaponPVManager.Instance.GetFireBouncingBackSpeedMulti(index), WeaponPVManager.Instance.GetFireBouncingUpLimit(index), WeaponPVManager.Instance.GetFireBouncingSideLimit(index));
			GetCameraManager().DoInitBouncing();
		}

		RefreshAmmoUI(InOrder);

		// The server hears about it only outside single play and only with a live proxy.
		if (false == ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.Single) && null != NetworkClient.Instance.GetProxy())
			NetworkClient.Instance.GetProxy().ChangeWeapon(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, GlobalValue.GetShareTypeEquipType(InOrder));
	}

	/// <summary>
	/// A press swaps primary and secondary; from melee or throw it goes back to the slot before.
	/// </summary>
	public void OnSwapWeapon(bool InPress)
	{
		if (false == InPress || false == m_Control)
			return;

		// Primary and secondary swap with each other. From melee or throw the call returns to the
		// recorded slot, for example melee entered from the secondary goes back to the secondary.
		if ((int)EquipmentType.Primary == m_CurWeaponOrder)
			OnSetWeapon((int)EquipmentType.Secondary);
		else if ((int)EquipmentType.Secondary == m_CurWeaponOrder)
			OnSetWeapon((int)EquipmentType.Primary);
		else
			OnSetWeapon(m_PrevWeaponOrder);
	}

	public void ShowWeaponPVObj(int InOrder, bool InShow)
	{
		if (0 <= InOrder && c_SLOTS > InOrder && null != m_WeaponPVObj[InOrder])
			m_WeaponPVObj[InOrder].SetActive(InShow);
	}

	// ----
	// Fire
	// ----
	/// <summary>
	/// Press and release of the fire button, passed to the current weapon.
	/// </summary>
	public void OnFire(bool InPress)
	{
		// Stored before the checks, so a release always clears the held state. A press without
		// control is ignored, but its release still reaches the weapon.
		m_FirePressed = InPress;
		WeaponPVBase weapon = GetCurWeapon();
		if (null == weapon || m_ObserverMode || IsInDead() || (InPress && false == m_Control))
			return;

		if (InPress)
			weapon.DoFireDown();
		else
			weapon.DoFireUp();
	}

	public override void DoPreFire()
	{
		if (false == m_ObserverMode)
			BattlePlayer.Instance.SendPlayerStatus(P2PMessage.PreFire, string.Empty);
	}

	/// <summary>
	/// One shot of the current weapon: effects and sound, then (not when observing) ammo, hits or
	/// the throw, recoil and the message to the peers.
	/// </summary>
	public override void DoFire()
	{
		WeaponPVBase weapon = GetCurWeapon();
		if (null == weapon)
			return;

		// Effect and sound also play for the watched weapon; ammo, hits and messages happen only
		// for the own weapon.
		weapon.DoFX();
		PlayWeaponSound("fire", 0f, false, false, true);
		if (m_ObserverMode)
			return;

		WeaponType type = weapon.GetWeaponType();
		// The clip drops by the weapon's cost per shot; a weapon costing 0 keeps its clip.
		weapon.SetCurClipAmmo(weapon.GetCurClipAmmo() - weapon.GetConsumedAmmo());

		if (WeaponType.grenade == type)
		{
			DoThrow(weapon);
		}
		else
		{
			// At least one ray per shot, one per pellet.
			int pellet = Mathf.Max(1, WeaponPVManager.Instance.GetPellet(weapon.GetWeaponIndex()));
			// Spread taken from the crosshair gap: a gap of 20 adds up to ±0.02 on the right and
			// up axes before normalising.
			float gap = (null != UIManager.Instance.GetHUDCrosshair()) ? UIManager.Instance.GetHUDCrosshair().GetGap() * 0.001f : 0f;
			for (int a = 0; a < pellet; a++)
			{
				Vector3 dir = GetCameraForward() + GetCameraRight() * Random.Range(-gap, gap) + Vector3.up * Random.Range(-gap, gap);
				DoHitScan(weapon, GetEyePosition(), dir.normalized);
			}

			// Melee reports Cut; every other non-grenade weapon reports Fire.
			BattlePlayer.Instance.SendPlayerStatus(WeaponType.melee == type ? P2PMessage.Cut : P2PMessage.Fire, string.Empty);
		}

		if (weapon.CheckFiredShaking() && null != GetCameraManager())
			GetCameraManager().DoFireBouncing();
		// Some weapons drop the scope after each shot.
		if (m_Zoomed && weapon.IsReleasedScopeInFiring())
			ReleaseScope();

		RefreshAmmoUI(m_CurWeaponOrder);
	}

	/// <summary>
	/// Zombies take the damage at once; other players get a Hit message and bleed here. Walls get
	/// a gun hole and a spark.
	/// </summary>
	private void DoHitScan(WeaponPVBase InWeapon, Vector3 InOrigin, Vector3 InDir)
	{
		RaycastHit hit;
		if (false == Physics.Raycast(InOrigin, InDir, out hit, InWeapon.GetRange()))
			return;

		DamageInfo info = hit.collider.GetComponent<DamageInfo>();
		if (null == info || null == info.m_Actor)
		{
			// A non-actor surface gets a hole decal chosen by the weapon's material tag, oriented
			// back along the shot.
			CachedManager.Instance.Show("FX", InWeapon.GetMaterialTag("GunHole"), hit.point, -InDir, InWeapon.GetGunHoleScale());
			if (InWeapon.IsShowSpark())
				CachedManager.Instance.Show("FX", "Spark", hit.point, -InDir, Vector3.one);
			return;
		}

		// Friendly hits do nothing, not even a decal.
		if (false == IsEnemy(info.m_Actor))
			return;

		float distance = (hit.point - InOrigin).magnitude;
		// Range-based damage times the collider's rate, truncated. For example, 40 at this
		// distance on a collider with rate 2 gives 80.
		int damage = (int)(WeaponPVManager.Instance.GetDamageRanged(InWeapon.GetWeaponIndex(), distance) * info.m_DamageRate);

		Character c = info.m_Actor as Character;
		if (null != c)
		{
			c.DoHit(HostID, info.m_IsHead, hit.point, -InDir);
			SendHit(c.HostID, damage, info.m_IsHead, m_CurWeaponOrder, InDir, hit.point);
		}
		else
		{
			info.m_Actor.ApplyDamage(damage, info.m_IsHead);
		}
	}

	/// <summary>
	/// Format read by MultiManager: host|damage|head|weapon order|direction xyz|point xyz.
	/// </summary>
	public void SendHit(int InTargetHostID, int InDamage, bool InHead, int InWeaponOrder, Vector3 InDir, Vector3 InPoint)
	{
		// Values use the current culture's ToString, and bools are written as "True" or "False".
		// An example message: "7|80|True|0|0|0|1|1.5|0.2|3".
		BattlePlayer.Instance.SendPlayerStatus(P2PMessage.Hit, string.Join("|", new string[] {
			InTargetHostID.ToString(), InDamage.ToString(), InHead.ToString(), InWeaponOrder.ToString(),
			InDir.x.ToString(), InDir.y.ToString(), InDir.z.ToString(), InPoint.x.ToString(), InPoint.y.ToString(), InPoint.z.ToString() }));
	}

	/// <summary>
	/// Throws a grenade from the eye along the camera and tells the peers with the Throw message
	/// (type|position|direction|force|team).
	/// </summary>
	private void DoThrow(WeaponPVBase InWeapon)
	{
		// Spawned half a unit ahead of the eye. Adding 0.2 up before normalising tilts a level
		// throw about 11 degrees upward.
		Vector3 pos = GetEyePosition() + GetCameraForward() * 0.5f;
		Vector3 dir = (GetCameraForward() + Vector3.up * 0.2f).normalized;

		GameObject obj = CachedManager.Instance.Throw("FX", "Grenade", pos);
		if (null != obj)
		{
			ProjectileBase projectile = obj.GetComponent<ProjectileBase>();
			if (null != projectile)
			{
				// Resistance and damage come from the first value of their ControlManager entries.
				projectile.Set(dir, c_THROWFORCE, ControlManager.Instance.Get<float>("ThrowResist", 0), ControlManager.Instance.Get<float>("ThrowDamage", 0), true);
				projectile.SetTeamType(TeamType);
			}
		}

		PlayVoice("throwgrenade");
		// Fire goes out before Throw, and the same position, direction, force and team are sent as
		// used locally.
		BattlePlayer.Instance.SendPlayerStatus(P2PMessage.Fire, string.Empty);
		BattlePlayer.Instance.SendPlayerStatus(P2PMessage.Throw, string.Join("|", new string[] {
			"0", pos.x.ToString(), pos.y.ToString(), pos.z.ToString(), dir.x.ToString(), dir.y.ToString(), dir.z.ToString(),
			c_THROWFORCE.ToString(), ((int)TeamType).ToString() }));
	}

	/// <summary>
	/// Drops any pending fire so the next press starts clean.
	/// </summary>
	public void SetFireStateReady()
	{
		m_FirePressed = false;
		// Clears the fire states and clips as well as the held button.
		if (null != GetBTData())
			GetBTData().ResetFireAll();
		StopFireAll();
	}

	/// <summary>
	/// Cancels a grenade being held and returns to the weapon before.
	/// </summary>
	public void ReleaseThrow()
	{
		// Does nothing unless the throw slot is current.
		if ((int)EquipmentType.Throw != m_CurWeaponOrder || null == GetBTData())
			return;

		m_FirePressed = false;
		GetBTData().ResetFireAll();
		StopFireAll();
		OnSetWeapon(m_PrevWeaponOrder);
	}

	// ------
	// Reload
	// ------
	public void OnReloadAmmo()
	{
		// Manual reload needs control, a living player and no observing.
		if (m_Control && false == m_ObserverMode && false == IsInDead())
			DoReload(GetCurWeapon());
	}

	private void DoReload(WeaponPVBase InWeapon)
	{
		if (null == InWeapon || false == InWeapon.HasReload())
			return;

		ReleaseScope();
		InWeapon.DoReload();
		// Peers hear Reload only if the weapon's DoReload put the BT data into a reload state.
		if (GetBTData().IsStateReloadAny())
			BattlePlayer.Instance.SendPlayerStatus(P2PMessage.Reload, string.Empty);
	}

	/// <summary>
	/// Fills the clip from the reserve.
	/// </summary>
	public override void RechargeClipAmmo()
	{
		// int.MaxValue means "as much as fits"; the real limit is the clip's room and the reserve.
		RechargeClipAmmo(int.MaxValue);
	}

	/// <summary>
	/// Moves up to InAmmo rounds from the reserve into the clip; peers hear DoneReload once the
	/// clip is full or the reserve is empty.
	/// </summary>
	public override void RechargeClipAmmo(int InAmmo)
	{
		WeaponPVBase weapon = GetCurWeapon();
		if (null == weapon || m_ObserverMode)
			return;

		// take = min(asked, room in clip, reserve). For example, a 30-round clip holding 12 with
		// 10 in reserve takes min(MaxValue, 18, 10) = 10, giving 22 and 0. A shell reload asks for
		// 1 per cycle.
		int take = Mathf.Min(Mathf.Min(InAmmo, weapon.GetMaxClipAmmo() - weapon.GetCurClipAmmo()), weapon.GetMaxAmmo());
		if (0 < take)
		{
			weapon.SetCurClipAmmo(weapon.GetCurClipAmmo() + take);
			weapon.SetMaxAmmo(weapon.GetMaxAmmo() - take);
		}

		// DoneReload goes out once the clip is full or the reserve is spent.
		if (weapon.HasReload() && (IsFullAmmoByCurWeaponOrder() || IsNoMaxAmmoByCurWeaponOrder()))
			BattlePlayer.Instance.SendPlayerStatus(P2PMessage.DoneReload, string.Empty);
		RefreshAmmoUI(m_CurWeaponOrder);
	}

	// ----
	// Ammo
	// ----
	// A weapon that consumes nothing (melee) never runs dry and is always full.
	public bool IsNoClipAmmo(int InOrder)
	{
		WeaponPVBase weapon = GetWeapon(InOrder);
		// An empty slot counts as empty. A clip below one shot's cost also counts: with a cost of
		// 2 and 1 round left, the weapon is empty.
		return null == weapon || (0 < weapon.GetConsumedAmmo() && weapon.GetCurClipAmmo() < weapon.GetConsumedAmmo());
	}

	public bool IsNoMaxAmmo(int InOrder)
	{
		WeaponPVBase weapon = GetWeapon(InOrder);
		// The reserve counts as empty only for a weapon that consumes ammo.
		return null == weapon || (0 < weapon.GetConsumedAmmo() && 0 >= weapon.GetMaxAmmo());
	}

	public bool IsNoClipAmmoByCurWeaponOrder()
	{
		return IsNoClipAmmo(m_CurWeaponOrder);
	}

	public override bool IsNoMaxAmmoByCurWeaponOrder()
	{
		return IsNoMaxAmmo(m_CurWeaponOrder);
	}

	public override bool IsNoAmmoByCurWeaponOrder()
	{
		return IsNoClipAmmo(m_CurWeaponOrder) && IsNoMaxAmmo(m_CurWeaponOrder);
	}

	public override bool IsFullAmmoByCurWeaponOrder()
	{
		WeaponPVBase weapon = GetWeapon(m_CurWeaponOrder);
		// A missing weapon or one that consumes nothing counts as full, so the shell reload loop
		// ends at once for it.
		return null == weapon || 0 == weapon.GetConsumedAmmo() || weapon.GetCurClipAmmo() >= weapon.GetMaxClipAmmo();
	}

	/// <summary>
	/// Refills the throw slot to its table amount (each new zombie wave).
	/// </summary>
	public void ArrangeGrenade()
	{
		WeaponPVBase weapon = GetWeapon((int)EquipmentType.Throw);
		// Ammo is reset from the table by weapon index; the HUD refresh does nothing if the slot
		// is empty.
		if (null != weapon)
			weapon.InitAmmo(weapon.GetWeaponIndex());
		RefreshAmmoUI((int)EquipmentType.Throw);
	}

	public void RefreshAmmoUIAll()
	{
		for (int a = 0; a < c_SLOTS; a++)
			RefreshAmmoUI(a);
	}

	private void RefreshAmmoUI(int InOrder)
	{
		WeaponPVBase weapon = GetWeapon(InOrder);
		if (null == weapon)
			return;

		// The slot bar updates for any slot, the large counter only for the current one.
		if (null != UIManager.Instance.GetHUDChangeWeapon())
			UIManager.Instance.GetHUDChangeWeapon().SetAmmo((EquipmentType)InOrder, weapon.GetCurClipAmmo(), weapon.GetMaxAmmo());
		if (InOrder == m_CurWeaponOrder && null != UIManager.Instance.GetHUDControlsR())
			UIManager.Instance.GetHUDControlsR().SetAmmo(weapon.GetCurClipAmmo(), weapon.GetMaxAmmo());
	}

	// ----
	// Zoom
	// ----
	private void SetZoom(bool InZoom)
	{
		// Stored before the weapon check, so the flag follows the request even without a weapon.
		m_Zoomed = InZoom;
		WeaponPVBase weapon = GetCurWeapon();
		if (null == weapon)
			return;

		int index = weapon.GetWeaponIndex();
		// Scope means the weapon view and crosshair hide and the scope overlay shows; zoom without
		// scope only narrows the FOV.
		bool scope = InZoom && weapon.IsEnableScope();
		if (null != GetCameraManager())
		{
			GetCameraManager().SetZoomIn(InZoom);
			GetCameraManager().SetWorldFOV(InZoom ? WeaponPVManager.Instance.GetMinFOV(index) : WeaponPVManager.Instance.GetMaxFOV(index));
		}
		if (null != UIManager.Instance.GetHUDScope())
			UIManager.Instance.GetHUDScope().SetVisible(scope);
		if (null != UIManager.Instance.GetHUDCrosshair())
			UIManager.Instance.GetHUDCrosshair().SetVisible(false == scope && weapon.IsCrosshairVisible());
		ShowWeaponPVObj(m_CurWeaponOrder, false == scope);

		// Sends the camera FOV, world FOV and zoom flag, the same three values SetNextFOV applies
		// on watching clients.
		if (null != GetCameraManager())
			BattlePlayer.Instance.SendPlayerStatus(P2PMessage.ZoomIn, GetCameraManager().GetFOV().ToString() + "|" + GetCameraManager().GetWorldFOV().ToString() + "|" + (InZoom ? "1" : "0"));
	}

	public void ReleaseScope()
	{
		// The zoom button is switched off too, because UpdateWeapon re-derives zoom from it every
		// frame.
		if (null != UIManager.Instance.GetHUDControlsTL())
			UIManager.Instance.GetHUDControlsTL().SetZooming(false);
		if (m_Zoomed)
			SetZoom(false);
	}

	public void ReleaseAiming()
	{
		ReleaseScope();
	}

	/// <summary>
	/// The observed player's zoom: InVertical and InHorizontal are its camera and world FOV.
	/// </summary>
	public void SetNextFOV(float InVertical, float InHorizontal, bool InZoomed)
	{
		if (null != GetCameraManager())
		{
			GetCameraManager().SetFOV(InVertical);
			GetCameraManager().SetWorldFOV(InHorizontal);
			GetCameraManager().SetZoomIn(InZoomed);
		}
		if (null != UIManager.Instance.GetHUDScope())
			UIManager.Instance.GetHUDScope().SetVisible(InZoomed && null != m_OTWeapon && m_OTWeapon.IsEnableScope());
	}

	// --------
	// Movement
	// --------
	public void OnOffControl(bool InOn)
	{
		m_Control = InOn;
		if (null != GetMoveManager())
		{
			// Movement and camera input stop together; the move direction is zeroed so the player
			// does not keep drifting.
			GetMoveManager().IsPlay = InOn;
			if (false == InOn)
				GetMoveManager().SetDir(Vector3.zero);
		}
		if (null != GetCameraManager())
			GetCameraManager().IsPlay = InOn;
		if (false == InOn)
			m_FirePressed = false;
	}

	public void OnJump()
	{
		if (false == m_Control || m_IsJump || IsInDead() || m_ObserverMode)
			return;

		// The start height is kept for landing without a controller.
		m_IsJump = true;
		m_VelocityY = c_JUMPSPEED;
		m_JumpBaseY = transform.position.y;
	}

	public void OnCrouch()
	{
		if (false == m_Control || IsInDead() || m_ObserverMode)
			return;

		// Toggles, then recomputes the camera from the stored standing position.
		m_IsCrouching = !m_IsCrouching;
		SetCameraLocalPosition(m_CameraLocalPos);
		SendPlayerLowerAnim();
	}

	/// <summary>
	/// Turns the view around.
	/// </summary>
	public void OnTurn()
	{
		// A 180-degree turn about world up, applied on top of the current rotation.
		if (null != GetCameraManager() && false == m_ObserverMode)
			GetCameraManager().SetWorldRotation(Quaternion.Euler(0f, 180f, 0f) * GetCameraManager().GetWorldRotation());
	}

	public void DoSprinter(bool InSprinter)
	{
		// Sprint breaks any zoom and is announced to peers.
		m_IsRunning = InSprinter;
		if (InSprinter)
			ReleaseScope();
		SendPlayerLowerAnim();
	}

	/// <summary>
	/// Sprints while the sprint toggle or the pad sprint is on.
	/// </summary>
	public override void ResetSprinter()
	{
		HUDMoveToggle toggle = UIManager.Instance.GetHUDMoveToggle();
		// Either the HUD sprint toggle or pad sprint being on keeps the player running.
		m_IsRunning = (null != toggle && toggle.IsSprinterChecked()) || ClassSingleton<GameDocument>.Instance.IsPadSprinter();
		if (m_IsRunning)
			ReleaseScope();
	}

	public override bool IsInJumping() { return m_IsJump; }
	public override bool IsInCrouching() { return m_IsCrouching; }
	public override bool IsInRunning() { return m_IsRunning; }
	public override bool IsInMoving() { return m_IsMoving; }

	/// <summary>
	/// Crouch|sprint|moving as 0 or 1, the form Character.SetLowerAnim reads.
	/// </summary>
	public void SendPlayerLowerAnim()
	{
		// For example, crouched and standing still sends "1|0|0".
		BattlePlayer.Instance.SendPlayerStatus(P2PMessage.LowerAnim, (m_IsCrouching ? "1" : "0") + "|" + (m_IsRunning ? "1" : "0") + "|" + (m_IsMoving ? "1" : "0"));
	}

	/// <summary>
	/// No free-flight camera exists in this build, so the player never flies.
	/// </summary>
	public bool IsFlyMode()
	{
		return false;
	}

	/// <summary>
	/// InRight puts the look area on the right half and movement on the left.
	/// </summary>
	public void SetAimingScreen(bool InRight)
	{
		// Look and move regions always take opposite halves of the screen.
		m_AimingRight = InRight;
		if (null != GetCameraManager())
			GetCameraManager().SetCameraRegion(InRight);
		if (null != GetMoveManager())
			GetMoveManager().SetMoveRegion(!InRight);
	}

	public void SetGunCarry(bool InCarry)
	{
		m_GunCarry = InCarry;
	}

	// ------
	// Health
	// ------
	private void SetHealth(int InHealth)
	{
		// Clamped at 0; every change reaches the HUD and the peers as a Health message.
		m_Health = Mathf.Max(0, InHealth);
		if (null != UIManager.Instance.GetHUDPlayerHealth())
			UIManager.Instance.GetHUDPlayerHealth().SetLabelHP(m_Health);
		BattlePlayer.Instance.SendPlayerStatus(P2PMessage.Health, m_Health.ToString());
	}

	public void RecoverHealth()
	{
		SetHealth(GlobalValue.GetMaxHealth());
	}

	/// <summary>
	/// Lowers health by InDamage and shows where it came from. At zero the player dies and, outside
	/// single play, tells the server with Die (killer's user number, weapon slot, head shot).
	/// </summary>
	public void DoDamage(int InAttackerHostID, int InDamage, bool InHead, Vector3 InAttackerPos, ShareType.E_EQUIP_TYPE InWeapon)
	{
		// Zero or negative damage, a dead or watching player, and an invincible player all take
		// nothing.
		if (null == GetBTData() || IsInDead() || m_ObserverMode || m_Invincible || 0 >= InDamage)
			return;

		SetHealth(m_Health - InDamage);

		if (null != UIManager.Instance.GetHUDDamageEffect())
		{
			Vector3 to = InAttackerPos - transform.position;
			Vector3 forward = GetCameraForward();
			// Bearing of the attacker from the camera's forward and right axes: an attacker
			// straight to the right gives 90, shown as -90; one behind gives 180.
			float angle = Mathf.Atan2(Vector3.Dot(to, GetCameraRight()), Vector3.Dot(to, forward)) * Mathf.Rad2Deg;
			UIManager.Instance.GetHUDDamageEffect().Show(-angle);
		}

		if (0 < m_Health)
			return;

		// Death.
		OnFire(false);
		ReleaseScope();
		StopAnimationAll();
		// The BT data is reset before the death state is set, so the reset cannot clear it.
		GetBTData().Reset();
		GetBTData().m_StateDeath = true;
		ShowWeaponPVObj(m_CurWeaponOrder, false);
		PlayVoice("death");

		if (false == ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.Single) && null != NetworkClient.Instance.GetProxy())
		{
			// If the recorded attacker is this client's own host, as with DoExplosionToPlayer, the
			// killer is the player's own user number; otherwise it is looked up by host.
			int killer = (ClassSingleton<GameDocument>.Instance.GetHostID() == InAttackerHostID) ? ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() : BattlePlayer.Instance.GetUserNoByHostID(InAttackerHostID);
			NetworkClient.Instance.GetProxy().Die(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, killer, InWeapon, InHead);
		}
	}

	/// <summary>
	/// Damages the local player if it stands within InRange of InPos and nothing on InLayerMask
	/// other than the player is in between. True when the player was hit.
	/// </summary>
	public static bool DoExplosionToPlayer(Vector3 InPos, float InRange, int InLayerMask, int InDamage)
	{
		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if (null == player || player.IsInDead())
			return false;

		Vector3 to = player.GetWorldPosition() - InPos;
		float distance = to.magnitude;
		// For example, a range of 5 and a distance of 6 do no damage.
		if (InRange < distance)
			return false;

		RaycastHit hit;
		// Anything on the mask other than the player between the blast and the player blocks it.
		// Distances of 0.01 or less skip the ray, and every hit is credited to this client's host
		// as a throw.
		if (0.01f < distance && Physics.Raycast(InPos, to.normalized, out hit, distance, InLayerMask) && hit.collider.gameObject != player.gameObject)
			return false;

		player.DoDamage(ClassSingleton<GameDocument>.Instance.GetHostID(), InDamage, false, InPos, ShareType.E_EQUIP_TYPE.E_SLOT_THROW);
		return true;
	}

	/// <summary>
	/// A character with the shock skill stuns every zombie in the ShockZombie range (damage,
	/// cool time, range in that order of ControlManager's values).
	/// </summary>
	public void DoShockZombie()
	{
		// A SpecialSkill of 0 means no shock skill.
		if (0 == SpecialSkill || IsInDead() || 0f < m_ShockCoolTime)
			return;

		m_ShockCoolTime = ControlManager.Instance.Get<float>("ShockZombie", 1);
		int damage = (int)ControlManager.Instance.Get<float>("ShockZombie", 0);
		float range = ControlManager.Instance.Get<float>("ShockZombie", 2);

		List<Zombie> zombies = ClassSingleton<ZombieManager>.Instance.GetListZombies();
		if (null != zombies)
		{
			foreach (Zombie z in zombies)
			{
				if (null != z && false == z.IsInDead() && range > UtilFunc.DistanceTo(z.GetWorldPosition(), GetWorldPosition(), true))
					z.ApplyDamage(damage, false);
			}
		}

		CachedManager.Instance.Show("FX", "ShockZombie", GetWorldPosition(), Vector3.up, Vector3.one);
		PlaySound("shock", -1);
	}

	/// <summary>
	/// Back to life at InPos facing InRot with full health and ammo. Outside the pre-game
	/// placement (InGame false) the primary is taken up and control given back.
	/// </summary>
	public void DoRevive(bool InGame, Vector3 InPos, Vector3 InRot)
	{
		if (null == GetBTData())
			InitBTData();
		GetBTData().Reset();

		// The controller is disabled during the teleport, since an enabled CharacterController can
		// override a position set directly on the transform.
		bool controller = null != m_Controller && m_Controller.enabled;
		if (controller)
			m_Controller.enabled = false;
		transform.position = InPos;
		if (controller)
			m_Controller.enabled = true;
		if (null != GetCameraManager())
			GetCameraManager().SetWorldRotation(Quaternion.Euler(InRot.x, InRot.y, InRot.z));

		// Jump and crouch end, and the camera returns to standing height.
		m_IsJump = false;
		m_IsCrouching = false;
		SetCameraLocalPosition(m_CameraLocalPos);

		// Every slot is refilled from its table, then health is restored.
		for (int a = 0; a < c_SLOTS; a++)
		{
			if (null != m_WeaponPV[a])
				m_WeaponPV[a].InitAmmo(m_WeaponPV[a].GetWeaponIndex());
		}
		RecoverHealth();

		// With InGame true only the current view is shown again, and control stays as it was.
		// Otherwise the primary is forced and control is given back.
		if (InGame)
		{
			ShowWeaponPVObj(m_CurWeaponOrder, true);
		}
		else
		{
			OnSetWeapon((int)EquipmentType.Primary, true);
			OnOffControl(true);
		}
	}

	public void ShowRespawnShield(bool InShow)
	{
		// Invincibility follows the shield, and at most one shield object is kept.
		m_Invincible = InShow;
		if (InShow)
		{
			if (null != m_RespawnShield)
				return;
			m_RespawnShield = CachedManager.Instance.Show("FX", "RespawnShield", GetWorldPosition(), Vector3.forward, Vector3.one);
			if (null != m_RespawnShield)
				m_RespawnShield.transform.parent = transform;
		}
		else if (null != m_RespawnShield)
		{
			CachedManager.Instance.Stop("FX", "RespawnShield", m_RespawnShield);
			m_RespawnShield = null;
		}
	}

	// --------
	// Observer
	// --------
	public override bool IsObserverMode()
	{
		return m_ObserverMode;
	}

	/// <summary>
	/// Watching hides the own weapons and drops input; leaving it hides the watched weapon.
	/// </summary>
	public void SetObserverMode(bool InObserver)
	{
		if (InObserver)
		{
			// Input is dropped while m_ObserverMode is still false, because OnFire ignores calls
			// in observer mode.
			OnFire(false);
			ReleaseScope();
			OnOffControl(false);
			for (int a = 0; a < c_SLOTS; a++)
				ShowWeaponPVObj(a, false);
		}
		m_ObserverMode = InObserver;
		if (false == InObserver)
		{
			// Leaving hides the watched weapons and shows the player's own current slot again.
			OffOTWeapons();
			ShowWeaponPVObj(m_CurWeaponOrder, true);
		}

		if (null != UIManager.Instance.GetHUDObserver())
			UIManager.Instance.GetHUDObserver().SetVisible(InObserver);
	}

	public int GetObserverTargetHostID()
	{
		return m_ObserverTargetHostID;
	}

	/// <summary>
	/// Follows the player with InHostID (-1: nobody), showing its weapon and nickname.
	/// </summary>
	public void SetObserverTargetHostID(int InHostID)
	{
		// Stored even when not observing or when the target is unknown, so a later call can use
		// it.
		m_ObserverTargetHostID = InHostID;
		if (false == m_ObserverMode)
			return;

		Character c = MultiManager.Instance.GetCharacterByHostID(InHostID);
		if (null == c)
			return;

		ChangeOTWeapon(c.GetCurrentWeaponIndex(), c.ModelIndex);
		if (null != UIManager.Instance.GetHUDObserver())
			UIManager.Instance.GetHUDObserver().SetTargetName(BattlePlayer.Instance.GetNicknameByUserNo(c.UserNo));
	}

	/// <summary>
	/// Shows the watched player's weapon InWeaponIndex, loading its view the first time.
	/// </summary>
	public void ChangeOTWeapon(int InWeaponIndex, int InModelIndex)
	{
		StartCoroutine(CoChangeOTWeapon(InWeaponIndex, InModelIndex));
	}

	private IEnumerator CoChangeOTWeapon(int InWeaponIndex, int InModelIndex)
	{
		// Each watched weapon index is loaded once and cached, under the weapon pivot, else the
		// camera, else the player.
		if (false == m_OTWeapons.ContainsKey(InWeaponIndex))
		{
			Transform pivot = (null != GetWeaponPivot()) ? GetWeaponPivot().transform : (null != GetCameraManager() ? GetCameraManager().transform : transform);
			yield return StartCoroutine(CoLoadWeaponPVObj(InWeaponIndex, InModelIndex, pivot));
			if (null == m_LoadedObj)
				yield break;

			AnimationSetWeaponPV anim = m_LoadedObj.GetComponent<AnimationSetWeaponPV>();
			if (null != anim)
				anim.Sampling(InWeaponIndex);
			m_OTWeapons[InWeaponIndex] = m_LoadedObj.GetComponent<WeaponPVBase>();
			m_LoadedObj = null;
		}

		// If observing ended during the load, the weapon stays hidden.
		OffOTWeapons();
		if (false == m_ObserverMode)
			yield break;

		m_OTWeapon = m_OTWeapons[InWeaponIndex];
		if (null != m_OTWeapon)
			m_OTWeapon.gameObject.SetActive(true);
		// Entering the select state makes the tree play the watched weapon's select clip.
		if (null != GetBTData())
			GetBTData().SetStateSelect(true);
	}

	public void OffOTWeapons()
	{
		foreach (WeaponPVBase weapon in m_OTWeapons.Values)
		{
			if (null != weapon)
				weapon.gameObject.SetActive(false);
		}
		m_OTWeapon = null;
	}

	public WeaponType GetOTWeaponWeaponType()
	{
		return (null != m_OTWeapon) ? m_OTWeapon.GetWeaponType() : WeaponType.LAST;
	}

	public EquipmentType GetOTWeaponEquipmentType()
	{
		// Anything but melee, grenade, pistol or none maps to the primary slot; for example, a
		// sniper gives Primary. PlayWeaponSound uses this for its slot prefix.
		switch (GetOTWeaponWeaponType())
		{
		case WeaponType.LAST: return EquipmentType.LAST;
		case WeaponType.melee: return EquipmentType.Melee;
		case WeaponType.grenade: return EquipmentType.Throw;
		case WeaponType.pistol: return EquipmentType.Secondary;
		default: return EquipmentType.Primary;
		}
	}

	// ---
	// HUD
	// ---
	/// <summary>
	/// InShow shows the information pieces, InControl the buttons and pads; the observer bar shows
	/// while watching.
	/// </summary>
	public void ShowHUDUI(bool InShow, bool InControl)
	{
		UIManager ui = UIManager.Instance;
		// Info pieces follow InShow alone; the controls need InShow and InControl. For example,
		// (true, false) shows the crosshair but hides the buttons.
		UIBase[] infos = { ui.GetHUDCrosshair(), ui.GetHUDPlayerHealth(), ui.GetHUDChangeWeapon() };
		UIBase[] controls = { ui.GetHUDControlsBL(), ui.GetHUDControlsBR(), ui.GetHUDControlsTL(), ui.GetHUDControlsTR(), ui.GetHUDControlsL(), ui.GetHUDControlsR(),
			ui.GetHUDFireBR(), ui.GetHUDFireBL(), ui.GetHUDCutBR(), ui.GetHUDChangeWeaponBR(), ui.GetHUDChangeWeaponUiBR(), ui.GetHUDMoveToggle() };

		foreach (UIBase u in infos)
		{
			if (null != u)
				u.SetVisible(InShow);
		}
		foreach (UIBase u in controls)
		{
			if (null != u)
				u.SetVisible(InShow && InControl);
		}
		if (null != ui.GetHUDObserver())
			ui.GetHUDObserver().SetVisible(InShow && m_ObserverMode);
	}

	// ---------
	// Animation
	// ---------
	// The current weapon's clips. A clip the weapon lacks counts as done once it was played, so
	// its step still runs once.
	private HashSet<string> m_PlayedMissing = new HashSet<string>();

	/// <summary>
	/// Example: a weapon without "FiPr" gets the tag added by Play, so the next IsDone returns true
	/// and its step runs once. Stop removes the tag so the step can run again.
	/// </summary>
	private bool IsDone(string InTag)
	{
		AnimationSetWeaponPV anim = GetCurAnim();
		if (null == anim || false == anim.Has(InTag))
			return m_PlayedMissing.Contains(InTag);
		return anim.IsDone(InTag);
	}

	private bool IsPlaying(string InTag)
	{
		AnimationSetWeaponPV anim = GetCurAnim();
		// A missing clip never counts as playing.
		return null != anim && anim.IsPlaying(InTag);
	}

	private void Play(string InTag)
	{
		AnimationSetWeaponPV anim = GetCurAnim();
		if (null == anim || false == anim.Has(InTag))
			m_PlayedMissing.Add(InTag);
		else
			anim.Play(InTag);
	}

	private void Stop(string InTag)
	{
		m_PlayedMissing.Remove(InTag);
		AnimationSetWeaponPV anim = GetCurAnim();
		if (null != anim)
			anim.Stop(InTag);
	}

	/// <summary>
	/// The overrides map the tree's steps to clip tags: Am idle, FiPr/Fi/FiPo fire, RePr/Re/RePo
	/// reload, Se select.
	/// </summary>
	public override void PlayIdle() { Play("Am"); }
	public override void StopIdle() { Stop("Am"); }
	public override bool IsDonePreFire() { return IsDone("FiPr"); }
	public override bool IsPlayingPreFire() { return IsPlaying("FiPr"); }
	public override void PlayPreFire() { Play("FiPr"); }
	public override void StopPreFire() { Stop("FiPr"); }
	public override bool IsDoneFire() { return IsDone("Fi"); }
	public override bool IsPlayingFire() { return IsPlaying("Fi"); }
	public override void PlayFire() { Play("Fi"); }
	public override void StopFire() { Stop("Fi"); }
	public override bool IsDonePostFire() { return IsDone("FiPo"); }
	public override bool IsPlayingPostFire() { return IsPlaying("FiPo"); }
	public override void PlayPostFire() { Play("FiPo"); }
	public override void StopPostFire() { Stop("FiPo"); }
	public override void StopFireAll() { StopPreFire(); StopFire(); StopPostFire(); }
	public override bool IsDonePreReload() { return IsDone("RePr"); }
	public override bool IsPlayingPreReload() { return IsPlaying("RePr"); }
	public override void PlayPreReload() { Play("RePr"); }
	public override void StopPreReload() { Stop("RePr"); }
	public override bool IsDoneReload() { return IsDone("Re"); }
	public override bool IsPlayingReload() { return IsPlaying("Re"); }
	public override void PlayReload() { Play("Re"); }
	public override void StopReload() { Stop("Re"); }
	public override bool IsDonePostReload() { return IsDone("RePo"); }
	public override bool IsPlayingPostReload() { return IsPlaying("RePo"); }
	public override void PlayPostReload() { Play("RePo"); }
	public override void StopPostReload() { Stop("RePo"); }
	public override void StopReloadAll() { StopPreReload(); StopReload(); StopPostReload(); }
	public override bool IsDoneSelect() { return IsDone("Se"); }
	public override bool IsPlayingSelect() { return IsPlaying("Se"); }
	public override void PlaySelect() { Play("Se"); }
	public override void StopSelect() { Stop("Se"); }

	public override void StopAnimationAll()
	{
		// Also forgets the clips played only as missing.
		m_PlayedMissing.Clear();
		AnimationSetWeaponPV anim = GetCurAnim();
		if (null != anim)
			anim.StopAll();
	}

	// -----
	// Sound
	// -----
	/// <summary>
	/// Weapon clips are keyed by slot + name (lowercase), the player's own clips by name only.
	/// </summary>
	private void InitSounds()
	{
		// Keys are built as slot + name, lowercased: slot 0 "Fire" becomes "0fire", a player clip
		// "Death" becomes "death". The first clip wins a duplicate key, so weapon slots beat the
		// player's own sets.
		m_DicSoundDatas.Clear();
		for (int a = 0; a < c_SLOTS; a++)
			AddSounds(m_WeaponSoundSet[a], a.ToString());
		foreach (SoundSet set in GetComponents<SoundSet>())
			AddSounds(set, string.Empty);

		// Speakers are made once and reused on later calls.
		if (null != m_ListSpeaker)
			return;

		m_ListSpeaker = new List<Speaker>();
		for (int a = 0; a < MAX_SPEAKER; a++)
		{
			GameObject obj = new GameObject("Speaker");
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;

			Speaker speaker = new Speaker();
			speaker.m_AudioSource = obj.AddComponent<AudioSource>();
			m_ListSpeaker.Add(speaker);
		}
	}

	private void AddSounds(SoundSet InSet, string InPrefix)
	{
		if (null == InSet)
			return;

		for (int b = 0; b < InSet.GetLength(); b++)
		{
			SoundData data = InSet.Get(b);
			if (null == data)
				continue;

			// Lowercased so lookups from PlaySound, which also lowercases, match.
			string tag = (InPrefix + data.name).ToLower();
			if (false == m_DicSoundDatas.ContainsKey(tag))
				m_DicSoundDatas.Add(tag, data.clip);
		}
	}

	private void UpdateSounds(float InDelta)
	{
		if (null == m_ListSpeaker)
			return;

		foreach (Speaker speaker in m_ListSpeaker)
		{
			// Free speakers are skipped. A speaker whose time runs out is stopped, which also ends
			// looping clips after their timed length.
			if (0f >= speaker.m_LifeTime)
				continue;

			speaker.m_LifeTime -= InDelta;
			if (0f >= speaker.m_LifeTime && null != speaker.m_AudioSource)
				speaker.m_AudioSource.Stop();
		}
	}

	/// <summary>
	/// The named clip of the current slot; InAlone skips it while it still plays.
	/// </summary>
	public void PlayWeaponSound(string InTag, float InAddedTime, bool InLoop, bool InAlone, bool In2D)
	{
		// While watching, the prefix is the watched weapon's slot: a pistol plays "1fire".
		int order = m_ObserverMode ? (int)GetOTWeaponEquipmentType() : m_CurWeaponOrder;
		PlaySound((order.ToString() + InTag).ToLower(), -1, InAddedTime, 1f, 30f, InLoop, InAlone, In2D);
	}

	public void PlaySound(string InTag, int InSpeaker)
	{
		// Lowercases the tag; the eight-argument overload expects a lowercase tag.
		PlaySound(InTag.ToLower(), InSpeaker, 0f, 1f, 30f, false, false, false);
	}

	public override void PlaySound(string InTag, int InSpeaker, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D)
	{
		AudioClip clip;
		if (string.IsNullOrEmpty(InTag) || false == m_DicSoundDatas.TryGetValue(InTag, out clip))
			return;

		PlayClip(clip, InSpeaker, InAddedTime, InMinDist, InMaxDist, InLoop, InAlone, In2D);
	}

	/// <summary>
	/// A voice line of the player's sex ("w_" prefix for women) from the voice packages.
	/// </summary>
	public void PlayVoiceSound(string InTag, int InSpeaker, float InAddedTime, bool InLoop, bool InAlone, bool In2D)
	{
		// For example, a woman's "death" is looked up in "/Voice/woman" as "w_death".
		AudioClip clip = ResourceLoader.Instance.GetPackage<AudioClip>("Patch", "/Voice/" + (IsWoman ? "woman" : "man"), (IsWoman ? "w_" : string.Empty) + InTag);
		PlayClip(clip, InSpeaker, InAddedTime, 1f, 30f, InLoop, InAlone, In2D);
	}

	private void PlayVoice(string InTag)
	{
		PlayVoiceSound(InTag, -1, 0f, false, true, true);
	}

	private void PlayClip(AudioClip InClip, int InSpeaker, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D)
	{
		// Nothing plays when the effect-sound option is off or before the speakers exist.
		if (null == InClip || null == m_ListSpeaker || false == OptionData.Instance.GetPlayFXSound())
			return;

		// A valid speaker index picks that speaker; otherwise one is chosen below.
		Speaker speaker = (0 <= InSpeaker && m_ListSpeaker.Count > InSpeaker) ? m_ListSpeaker[InSpeaker] : null;
		foreach (Speaker s in m_ListSpeaker)
		{
			// With InAlone, the same clip still alive on any speaker cancels this play.
			if (InAlone && s.m_AudioSource.clip == InClip && 0f < s.m_LifeTime)
				return;
		}

		// Without a given speaker, the one with the least time left is taken.
		if (null == speaker)
		{
			// Free speakers have 0 or less left, so they are taken first; if every speaker is
			// busy, the one nearest its end is cut off.
			foreach (Speaker s in m_ListSpeaker)
			{
				if (null == speaker || speaker.m_LifeTime > s.m_LifeTime)
					speaker = s;
			}
		}

		speaker.m_AudioSource.spatialBlend = In2D ? 0f : 1f;
		speaker.m_AudioSource.clip = InClip;
		speaker.m_AudioSource.volume = OptionData.Instance.GetFXSoundVolume();
		speaker.m_AudioSource.minDistance = InMinDist;
		speaker.m_AudioSource.maxDistance = InMaxDist;
		speaker.m_AudioSource.loop = InLoop;
		speaker.m_AudioSource.Play();
		// Life = clip length + added time; for example, a 1.2 s clip with 0.3 added holds its
		// speaker for 1.5 s.
		speaker.m_LifeTime = InClip.length + InAddedTime;
	}
}

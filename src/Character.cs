/*
 * Drives one remotely controlled soldier in a Unity battle scene: it loads the model, animation
 * clips and third-person weapon objects, then eases the body toward the position and rotation last
 * given through SetNextTransform. Each frame Update runs the sound timers and a behavior tree
 * built once by InitAnimation. That tree picks the upper-body clip from state flags in the BT data
 * and the lower-body clip from the crouch, run, move and jump flags set by SetLowerAnim and
 * SetJump. Movement, rotation and the name tag start only once IsKickOff is true. Weapon slots are
 * indexed by EquipmentType, and that one slot index keys the weapon objects, the sound sets and
 * the sound tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Actor subclass that owns a model instance, its AnimationSetBase, per-slot third-person weapon
/// objects, a pool of audio speakers and the HUD name tag. The expected order is CoLoadModel,
/// InitCharacter, SetEquipment, InitWeapons, then InitAnimation; network events then call the On*
/// and Do* methods.
/// </summary>
public class Character : Actor {
	
	/// <summary>
	/// Name of the last lower-body clip started through PlayLowerAnimation; it is written only when
	/// an animation set exists.
	/// </summary>
	private string m_LowerAnimation = string.Empty;
	
	/// <summary>
	/// Root of the animation behavior tree; it stays null until InitAnimation passes its checks,
	/// and UpdateAnimation does nothing while it is null.
	/// </summary>
	private BTTask m_BTAnimRoot;
	
	/// <summary>
	/// Local offset given to the model under its parent in CoLoadModel; ShowRespawnShield uses the
	/// same 0.9 drop to place the shield at the feet.
	/// </summary>
	private readonly Vector3 c_STANDHEIGHT = new Vector3 (0f, -0.9f, 0f);
	private readonly Vector3 c_CROUCHHEIGHT = new Vector3 (0f, -0.4f, 0f);
	/// <summary>
	/// Downward velocity stored by FixedUpdateMove while the character waits at its target or after
	/// it snaps there.
	/// </summary>
	private const float c_GRAVITY = -0.25f;
	private const float c_STOPVELOCITY = 0.005f;
	
	private GameObject m_ModelObj;
	private AnimationSetBase m_AnimationSet;
	
	/// <summary>
	/// Replaced in Init by whatever BoxColliders are on the object; index 0 is the lower box and
	/// index 1 the upper box.
	/// </summary>
	private BoxCollider[] m_Box = new BoxCollider[2];
	/// <summary>
	/// Indexed by equipment slot; each entry is filled from the weapon object's SoundSet in
	/// CoLoadWeaponTV and read once by InitWeaponSounds.
	/// </summary>
	private SoundSet[] m_WeaponSoundSet = new SoundSet[(int)EquipmentType.COUNT];
	/// <summary>
	/// Bone colliders filled by DamageInfoManager.Apply in InitCharacter and switched together with
	/// the boxes in OnOffCollider.
	/// </summary>
	private List<Collider> m_ColliderBone = new List<Collider>();
	
	private SoundSet m_FootSoundSet;	
	
	/// <summary>
	/// Bone transform that parents every third-person weapon object; when it is null,
	/// CoChangeWeapon and CoLoadWeaponTV do nothing.
	/// </summary>
	private BoneWeaponTVTransform m_WeaponTVPivot;
	/// <summary>
	/// Both arrays are indexed by equipment slot: the first holds the instantiated weapon objects
	/// and the second their WeaponTV components, which carry the weapon index and upper-body tag.
	/// </summary>
	private GameObject[] m_WeaponTVObj = new GameObject[(int)EquipmentType.COUNT];
	private WeaponTV[] m_WeaponTV = new WeaponTV[(int)EquipmentType.COUNT];
	
	/// <summary>
	/// Target position from the network; FixedUpdateMove and FixedUpdate pull the real position
	/// toward it.
	/// </summary>
	private Vector3 m_NextWorldPosition = Vector3.zero;
	/// <summary>
	/// Yaw-only body rotation built by SetNextTransform; UpdateRotation eases toward it.
	/// </summary>
	private Quaternion m_NextWorldRotation = Quaternion.identity;
	/// <summary>
	/// Full euler rotation as received, pitch included, kept for GetNextWorldRotationOriginal.
	/// </summary>
	private Vector3 m_vNextWorldRotationOriginal = Vector3.zero;
	private Quaternion m_qNextWorldRotationOriginal = Quaternion.identity;
	/// <summary>
	/// Raw aim pitch from the last transform update, with its eased value beside it; UpdateRotation
	/// moves the second toward the first and LateUpdate bends the spine with the second.
	/// </summary>
	private float m_NextWorldRotationUpDown = 0f;
	private float m_CurWorldRotationUpDown = 0f;
	
	private Vector3 m_Velocity = Vector3.zero;
	/// <summary>
	/// Velocity used while no movement is wanted, pulling down by c_GRAVITY only.
	/// </summary>
	private Vector3 m_WaitVelocity = new Vector3(0f, c_GRAVITY, 0f);
	
	/// <summary>
	/// Defaults only; Init overwrites all four speeds from ControlManager values.
	/// </summary>
	private float m_FastStandSpeed = 5f;
	private float m_StandSpeed = 3f;
	private float m_FastCrouchSpeed = 2f;
	private float m_CrouchSpeed = 1.5f;

	private GameObject m_RespawnShield;

	private bool m_IsCrouching;
	private bool m_IsRunning;
	private bool m_IsMoving;
	private bool m_IsJump;

	private Camera m_UICamera;
	private CharacterInfoData m_CharacterInfoData;
	private BoneAutoTargetTransform m_AutoTargetPivot;
	private BoneCharacterInfoTransform m_CharacterInfoPivot;

	private int m_Health;

	/// <summary>
	/// Loads the battle animation bundle and adds every clip from the battle animation data that
	/// the model's Animation component lacks. It adds an Animation component if none exists, and it
	/// stops early when the model or the data list is missing.
	/// </summary>
	private IEnumerator CoLoadAnimation(bool InWoman)
	{
		if( null == m_ModelObj ) {
			yield break;
		}
		
		Animation anim = m_ModelObj.GetComponent<Animation>();
		if( null == anim ) {
			anim= m_ModelObj.AddComponent<Animation>();
			
			if( null == anim) {
				yield break;
			}
		}
		
		List<ModelAnimationSetData> datas = ModelAnimationSetManager.Instance.GetDataList( (int)ModelAnimationSetManager.KindOf.Battle );
		if( null == datas ) {
			Logger.on("[Character.Animation] CoLoadAnimation.datas.null" );
			yield break;
		}

		// Women use the bundle name prefixed with W_, so the clips come from "W_Battle" instead of
		// "Battle".
		string path = "Battle";
		if( InWoman ) {
			path = "W_" + path;
		}
		
		// The clips are read from the package only after this bundle load finishes, which is why
		// the loop comes after the yield.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Animation/", path));
		
		int count = datas.Count;
		for( int a=0; a<count; a++ ) {
			// Clips already present under the same name are left alone, so calling this twice adds
			// nothing new.
			if( null == anim.GetClip(datas[a].m_AnimClipName) ) {				
				anim.AddClip(ResourceLoader.Instance.GetPackage<AnimationClip>("Patch", "/Animation/" + path, datas[a].m_AnimClipName), datas[a].m_AnimClipName);
			}
		}
	}
	
	/// <summary>
	/// Prepares the animation tree once the model is loaded. Sampling(-1) runs first because
	/// IsKickOff waits for IsDoneSampling. The BT data is created before the root that reads it,
	/// and the select state is raised so the first tree pass plays the weapon select clip.
	/// </summary>
	public void InitAnimation()
	{
		if( !ModelManager.Instance.IsValidKey(ModelIndex) || null == m_AnimationSet || null == m_ModelObj) {
			return;
		}
		
		m_AnimationSet.Sampling(-1);

		InitBTData();
		InitBTRoot();
		GetBTData().SetStateSelect(true);
	}
	
	private void InitBTRootLobby()
	{
	}
	
	/// <summary>
	/// Builds the animation tree once. The root selector gets a death branch first, then a sequence
	/// made of an upper-body selector and a lower-body selector, so the upper and lower bodies are
	/// each picked on every pass.
	/// </summary>
	private void InitBTRoot()
	{
		#region Battle
		{
			// The death check is added ahead of everything else, so once m_StateDeath is set in
			// DoDie the tree is led through that branch first.
			m_BTAnimRoot = new BTSelector();
			
			// Death
			m_BTAnimRoot.Add( new BTCheckStateDeath(this) ).Add( new BTTrue() );
			
			// Streight
			BTTask bwStraight = m_BTAnimRoot.AddSequence();
			{
				// Upper-body branches are added in priority order: be-shot, select, post-fire,
				// pre-fire, fire and reload, with idle last. Each branch pairs a state check with
				// a selector that first tests whether the clip is done, stops it, clears the state
				// and restarts idle, and otherwise plays the clip.
				BTTask bsAnims = bwStraight.AddSelector();
				
				// Beshot
				BTTask bsBeshot = bsAnims.Add( new BTCheckStateBeShot(this) ).AddSelector();
				{
					BTTask bsODB = bsBeshot.Add( new BTCheckDoneBeShot(this) ).AddSequence();
					bsODB.Add( new BTStopBeShot(this) );
					bsODB.Add( new BTResetState(this) );
					bsODB.Add( new BTRestartIdle(this) );
					bsBeshot.Add( new BTPlayBeShot(this) );
				}
				
				// Select
				BTTask bsSelect = bsAnims.Add( new BTCheckStateSelect(this) ).AddSelector();
				{
					BTTask bsODS = bsSelect.Add( new BTCheckDoneSelect(this) ).AddSequence();
					bsODS.Add( new BTStopSelect(this) );
					bsODS.Add( new BTResetState(this) );
					bsODS.Add( new BTRestartIdle(this) );
					bsSelect.Add( new BTPlaySelect(this) );
				}
				
				// PostFire
				BTTask bsPostFire = bsAnims.Add( new BTCheckStatePostFire(this) ).AddSelector();
				{
					BTTask bsODPF = bsPostFire.Add( new BTCheckDonePostFire(this) ).AddSequence();
					bsODPF.Add( new BTStopFireAll(this) );
					bsODPF.Add( new BTResetState(this) );
					bsODPF.Add( new BTRestartIdle(this) );
					bsPostFire.Add( new BTPlayPostFire(this) );
				}
				
				// PreFire
				BTTask bsPreFire = bsAnims.Add( new BTCheckStatePreFire(this) ).AddSelector();
				{
					BTTask bsODPF = bsPreFire.Add( new BTCheckDonePreFire(this) ).AddSequence();
					bsODPF.Add( new BTStopFireAll(this) );
					bsODPF.Add( new BTResetState(this) );
					bsODPF.Add( new BTRestartIdle(this) );
					bsPreFire.Add( new BTPlayPreFire(this) );
				}
				
				// Fire
				BTTask bsFire = bsAnims.Add( new BTCheckStateFire(this) ).AddSelector();
				{
					BTTask bsODF = bsFire.Add( new BTCheckDoneFire(this) ).AddSequence();
					bsODF.Add( new BTStopFireAll(this) );
					bsODF.Add( new BTResetState(this) );
					bsODF.Add( new BTRestartIdle(this) );
					bsFire.Add( new BTPlayFire(this) );
				}
				
				// Reload
				BTTask bsReload = bsAnims.Add( new BTCheckStateReload(this) ).AddSelector();
				{
					BTTask bsODR = bsReload.Add( new BTCheckDoneReload(this) ).AddSequence();
					bsODR.Add( new BTStopReload(this) );
					// Reload alone refills the clip ammo, and it does so between stopping the clip
					// and clearing the state.
					bsODR.Add( new BTRechargeClipAmmo(this) );
					bsODR.Add( new BTResetState(this) );
					bsODR.Add( new BTRestartIdle(this) );
					bsReload.Add( new BTPlayReload(this) );
				}
				
				// Play Idle ( Upper )
				bsAnims.Add( new BTPlayIdle(this) );
			}

			// None Streight
			BTTask bsLower = bwStraight.AddSelector();
			
			// Lower Jump
			bsLower.Add( new BTCheckLowerJump(this)).Add( new BTPlayLJJ(this) );
			
			// Move
			bsLower.Add( new BTCheckLowerMove(this) ).Add( new BTPlayMove(this) );
			
			// Crouch
			bsLower.Add( new BTCheckLowerCrouch(this) ).Add( new BTPlayLC(this) );
			
			// Idle
			bsLower.Add( new BTPlayLST(this) );
		}
		#endregion
	}
	
	private BTTask GetBTRoot()
	{
		return m_BTAnimRoot;
	}
	
	/// <summary>
	/// Upper-body clip names are "U", then the current weapon's upper tag, then a suffix; with no
	/// weapon the tag falls back to "R", so idle becomes "URAm".
	/// </summary>
	public override void PlayIdle()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "Am" );
		}
	}
	public override void StopIdle()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "Am" );
		}
	}

	// FiPr : 무기를 전환했을 때 잠시 쉬는 시간이다.
	public override bool IsDonePreFire()
	{
		// Returns false when there is no animation set, so a tree check on "done" never passes
		// before the model loads.
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "FiPr" );
		}
		
		return false;
	}
	public override bool IsPlayingPreFire()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "FiPr" );
		}
		
		return false;
	}
	public override void PlayPreFire()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "FiPr" );
		}
	}
	public override void StopPreFire()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "FiPr" );
		}
	}
	
	// Fi : 총알을 발사하는 애니메이션이다.
	public override bool IsDoneFire()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "Fi" );
		}
		
		return false;
	}
	public override bool IsPlayingFire()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "Fi" );
		}
		
		return false;
	}
	public override void PlayFire()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "Fi" );
		}
	}
	public override void StopFire()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "Fi" );
		}
	}

	// FiPo : 무기를 집어 넣는 애니메이션이다.
	public override bool IsDonePostFire()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "FiPo" );
		}
		
		return false;
	}
	public override bool IsPlayingPostFire()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "FiPo" );
		}
		
		return false;
	}
	public override void PlayPostFire()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "FiPo" );
		}
	}
	public override void StopPostFire()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "FiPo" );
		}
	}
	
	/// <summary>
	/// True while any of the three fire phases, pre, main or post, is playing for the current
	/// weapon tag.
	/// </summary>
	public override bool IsPlayingFireAny()
	{
		return (IsPlayingPreFire() || IsPlayingFire() || IsPlayingPostFire());
	}
	
	/// <summary>
	/// Stops all three fire phases by the current tag; a clip started under a different weapon tag
	/// is not matched by these names.
	/// </summary>
	public override void StopFireAll()
	{
		if( null != m_AnimationSet ) {
			StopPreFire();
			StopFire();
			StopPostFire();
		}
	}

	// RePr : 장전하기 전에 잠시 쉬는 시간이다.
	public override bool IsDonePreReload()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "RePr" );
		}
		
		return false;
	}
	public override bool IsPlayingPreReload()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "RePr" );
		}
		
		return false;
	}
	public override void PlayPreReload()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "RePr" );
		}
	}
	public override void StopPreReload()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "RePr" );
		}
	}
	
	// Re : 장전을 하는 애니메이션이다.
	public override bool IsDoneReload()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "Re" );
		}
		
		return false;
	}
	public override bool IsPlayingReload()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "Re" );
		}
		
		return false;
	}
	public override void PlayReload()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "Re" );
		}
	}
	public override void StopReload()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "Re" );
		}
	}
	
	// RePo : 장전을 끝낸 후 무기를 집어넣는 애니메이션이다.
	public override bool IsDonePostReload()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "RePo" );
		}
		
		return false;
	}
	public override bool IsPlayingPostReload()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "RePo" );
		}
		
		return false;
	}
	public override void PlayPostReload()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "RePo" );
		}
	}
	public override void StopPostReload()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "RePo" );
		}
	}
	
	/// <summary>
	/// True while any of the three reload phases is playing for the current weapon tag.
	/// </summary>
	public override bool IsPlayingReloadAny()
	{
		return (IsPlayingPreReload() || IsPlayingReload() || IsPlayingPostReload());
	}
	
	public override void StopReloadAll()
	{
		if( null != m_AnimationSet ) {			
			StopPreReload();
			StopReload();
			StopPostReload();
		}
	}
	
	// Se : 무기 타입을 선택하는 애니메이션.
	public override bool IsDoneSelect()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "U" + GetUpperTagByCurWeapon() + "Se" );
		}
		
		return false;
	}
	public override bool IsPlayingSelect()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "U" + GetUpperTagByCurWeapon() + "Se" );
		}
		
		return false;
	}
	public override void PlaySelect()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "U" + GetUpperTagByCurWeapon() + "Se" );
		}
	}
	public override void StopSelect()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "U" + GetUpperTagByCurWeapon() + "Se" );
		}
	}
	
	// Rcl : 맞을 때 애니메이션.
	public override bool IsDoneBeShot()
	{
		// Recoil clips put the weapon tag after the prefix, for example "RclR" for the default
		// tag, unlike the "U" upper-body clips.
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsDone( "Rcl" + GetUpperTagByCurWeapon() );
		}
		
		return false;
	}
	public override bool IsPlayingBeShot()
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "Rcl" + GetUpperTagByCurWeapon() );
		}
		
		return false;
	}
	/// <summary>
	/// Same check with a rate argument passed to the animation set; OnBeShot uses 0.5.
	/// </summary>
	public override bool IsPlayingBeShot(float InRate)
	{
		if( null != m_AnimationSet ) {
			return m_AnimationSet.IsPlaying( "Rcl" + GetUpperTagByCurWeapon(), InRate );
		}
		
		return false;
	}
	public override void PlayBeShot()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( "Rcl" + GetUpperTagByCurWeapon() );
		}
	}
	public override void StopBeShot()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "Rcl" + GetUpperTagByCurWeapon() );
		}
	}

	// LST
	public override void PlayLST()
	{
		// Goes through PlayLowerAnimation so m_LowerAnimation records the clip.
		PlayLowerAnimation("LST");
	}
	public override void StopLST()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "LST" );
		}
	}

	// LJJ : 점프 중
	public override bool IsInJumping()
	{
		// Reads only the flag set by SetJump; no animation state is checked.
		return m_IsJump;
	}
	public override void PlayLJJ()
	{
		PlayLowerAnimation("LJJ");
	}
	public override void StopLJJ()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( "LJJ" );
		}
	}
	
	// LC : 앉음
	public override void PlayLC()
	{
		PlayLowerAnimation("LC");
	}
	public override bool IsInCrouching()
	{
		return m_IsCrouching;
	}
	
	public override bool IsInRunning()
	{
		return m_IsRunning;
	}
	
	// 움직일 때 하체 판단.
	private float GetMoveForwardDot()
	{
		// The direction to the target is normalized before its height is zeroed, so a vertical
		// offset shrinks the result: a target one unit ahead and one unit below gives about 0.707
		// instead of 1.
		Vector3 vForward = transform.forward;
		Vector3 vDir = (m_NextWorldPosition - transform.position).normalized;
		vDir.y = 0.0f;

		return Vector3.Dot(vDir, vForward);
	}
	/// <summary>
	/// Same construction against the right axis; negative means the target lies to the left.
	/// </summary>
	private float GetMoveRightDot()
	{
		Vector3 vRight = transform.right;
		Vector3 vDir = (m_NextWorldPosition - transform.position).normalized;
		vDir.y = 0.0f;
		
		return Vector3.Dot(vDir, vRight);
	}

	public override bool IsInMoving()
	{
		return m_IsMoving;
	}
	/// <summary>
	/// Diagonal bands test the forward dot against 0.3907 and 0.9205, with the side picked by the
	/// sign of the right dot. For example, a forward dot of 0.7 and a right dot of -0.5 counts as
	/// left-forward.
	/// </summary>
	public override bool IsLeftForwardInMoving()
	{
		return 0.9205f > GetMoveForwardDot() && 
				0.3907f <= GetMoveForwardDot() &&
				IsForwardInMoving() && 
				0f > GetMoveRightDot();
	}
	public override bool IsRightForwardInMoving()
	{
		return 0.9205f > GetMoveForwardDot() && 
				0.3907f <= GetMoveForwardDot() &&
				IsForwardInMoving() && 
				0f <= GetMoveRightDot();
	}
	public override bool IsLeftBackwardInMoving()
	{
		return (-0.9205f) < GetMoveForwardDot() && 
				(-0.3907f) >= GetMoveForwardDot() && 
				IsBackwardInMoving() && 
				0f > GetMoveRightDot();
	}
	public override bool IsRightBackwardInMoving()
	{
		return (-0.9205f) < GetMoveForwardDot() && 
				(-0.3907f) >= GetMoveForwardDot() && 
				IsBackwardInMoving() && 
				0f <= GetMoveRightDot();
	}
	/// <summary>
	/// Sideways band: a forward dot strictly between -0.3907 and 0.3907. A right dot of exactly 0
	/// counts as rightward.
	/// </summary>
	public override bool IsLeftwardInMoving()
	{
		return 0.3907f > GetMoveForwardDot() && 
				(-0.3907f) < GetMoveForwardDot() &&
				0f > GetMoveRightDot();
	}
	public override bool IsRightwardInMoving()
	{
		return 0.3907f > GetMoveForwardDot() && 
				(-0.3907f) < GetMoveForwardDot() &&
				0f <= GetMoveRightDot();
	}
	/// <summary>
	/// Forward and backward split on the sign of the forward dot, so every direction falls into
	/// exactly one of the two.
	/// </summary>
	public override bool IsForwardInMoving()
	{
		return 0f <= GetMoveForwardDot();
	}
	public override bool IsBackwardInMoving()
	{
		return 0f > GetMoveForwardDot();
	}
	
	public override bool IsNearToTarget()
	{
		// Near means under 0.01 as measured by UtilFunc.DistanceTo with its flag set to true.
		float dist = UtilFunc.DistanceTo(m_NextWorldPosition, transform.position, true);
		if( 0.01f > dist ) {
			return true;
		}
		
		return false;
	}
	
	// Move
	public override void PlayMove()
	{
		// Builds the lower-body clip name as "L", then the stance, then the direction. For
		// example, walking with a forward dot of 0.95 gives "LWF", and running left-forward gives
		// "LRLF".
		string anim = "L";
		if( IsInCrouching() ) {
			anim += "C";
		}
		else if( IsInRunning() ) {
			anim += "R";
		}
		else {
			anim += "W";
		}
		
		// Left or right is the most distinct dir.
		if( IsLeftwardInMoving() ) {
			// Pure sideways is tested before the diagonals, so a forward dot of 0.2 yields "L" or
			// "R" even when the target is slightly ahead.
			anim += "L";
		}
		else if( IsRightwardInMoving() ) {
			anim += "R";
		}
		else if( IsLeftForwardInMoving() ) {
			// Crouch clips have no diagonal variants, so a crouched diagonal uses the side clip;
			// crouched left-forward becomes "LCL".
			if( IsInCrouching() ) {
				anim += "L";
			}
			else {
				anim += "LF";
			}
		}
		else if( IsRightForwardInMoving() ) {
			if( IsInCrouching() ) {
				anim += "R";
			}
			else {
				anim += "RF";
			}			
		}
		else if( IsLeftBackwardInMoving() ) {
			if( IsInCrouching() ) {
				anim += "L";
			}
			else {
				anim += "LB";
			}			
		}
		else if( IsRightBackwardInMoving() ) {
			if( IsInCrouching() ) {
				anim += "R";
			}
			else {
				anim += "RB";
			}			
		}
		else if( IsForwardInMoving() ) {
			anim += "F";
		}
		else if( IsBackwardInMoving() ) {
			anim += "B";
		}

		PlayLowerAnimation(anim);
	}

	/// <summary>
	/// The lower-body name is stored only when the animation set exists and the clip was actually
	/// asked to play.
	/// </summary>
	public void PlayLowerAnimation( string InAnim )
	{
		if( null != m_AnimationSet ) {
			PlayAnimation(InAnim);
			m_LowerAnimation = InAnim;
		}
	}
	
	public void PlayAnimation( string InAnim )
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Play( InAnim );
		}
	}
	
	private void StopAnimation( string InAnim )
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.Stop( InAnim );
		}
	}
	
	public override void StopAnimationAll()
	{
		if( null != m_AnimationSet ) {
			m_AnimationSet.StopAll();
		}
	}
		
	private void Start()
	{
		Init();
	}
	
	/// <summary>
	/// Sets up the colliders, the footstep sound set, the movement speeds and full health.
	/// </summary>
	private void Init()
	{
		// Collider Update.
		m_Box = GetComponents<BoxCollider>();
		// The lower box spans local y -0.9 to -0.1 and the upper box spans -0.1 to 0.9, so
		// together they cover the standing body. Both are adjusted only when at least two boxes
		// exist.
		if( null != m_Box && 2 <= m_Box.Length ) {
			if( null != m_Box[0] ) {
				m_Box[0].center = new Vector3(0f, -0.5f, 0f);
				m_Box[0].size = new Vector3(0.7f, 0.8f, 0.7f);
			}
			
			if( null != m_Box[1] ) {
				m_Box[1].center = new Vector3(0f, 0.4f, 0f);
				m_Box[1].size = new Vector3(0.7f, 1.0f, 0.7f);
			}
		}
		
		m_FootSoundSet = GetComponent<SoundSet>();
		
		// Speed
		m_FastStandSpeed = ControlManager.Instance.Get<float>("PlayerRunSpeed", 0) * 1.2f;
		m_StandSpeed = ControlManager.Instance.Get<float>("PlayerWalkSpeed", 0) * 1.2f;
		m_FastCrouchSpeed = ControlManager.Instance.Get<float>("PlayerFastCrouchSpeed", 0) * 1.2f;
		m_CrouchSpeed = ControlManager.Instance.Get<float>("PlayerCrouchSpeed", 0) * 1.2f;
		
		// HP
		SetHealth( GlobalValue.GetMaxHealth() );
	}

	/// <summary>
	/// Clears the nickname on this character's HUD slot so the slot shows no stale name once the
	/// character is gone.
	/// </summary>
	public override void ReadyDestroy()
	{
		// 닉네임 지우기.
		if( null != m_CharacterInfoData ) {
			m_CharacterInfoData.SetNickname(string.Empty);
		}
	}
	
	/// <summary>
	/// Call after the model has loaded. A dummy gets its colliders switched off, and the drop
	/// position becomes both the starting target and the basis for the first movement.
	/// </summary>
	public void InitCharacter(bool InDummy, Vector3 InDropPos)
	{
		// Collider
		OnOffCollider( !InDummy );
		
		// Transform
		SetNextTransform( InDropPos, Vector3.zero );
		// The current velocity is cleared so nothing from the previous life carries over.
		SetVelocity( Vector3.zero );
		
		// Damage Info
		DamageInfoManager.Instance.Apply(this, m_ModelObj ,ModelManager.Instance.GetDamageInfo(ModelIndex), ref m_ColliderBone);
		
		// UI
		m_UICamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI"));

		// In single-player, HUD slot 0 is used with the label "Character". Otherwise only
		// characters on the local player's team get a slot, looked up from their user number,
		// along with their real nickname.
		if( ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.Single) ) {
			if( null != UIManager.Instance.GetHUDCharacterInfo() ) {
				m_CharacterInfoData = UIManager.Instance.GetHUDCharacterInfo().Get(0);
				if( null != m_CharacterInfoData ) {
					m_CharacterInfoData.SetNickname("Character");
				}
			}
		} else {
			if( null != UIManager.Instance.GetHUDCharacterInfo() && TeamType == ClassSingleton<GameDocument>.Instance.GetTeamType() ) {
				m_CharacterInfoData = UIManager.Instance.GetHUDCharacterInfo().Get(BattlePlayer.Instance.GetSlotByUserNo(UserNo));
				if( null != m_CharacterInfoData ) {
					m_CharacterInfoData.SetNickname( BattlePlayer.Instance.GetNicknameByUserNo(UserNo) );
				}
			}
		}
		
		// The name tag starts hidden; UpdateCharacterInfo shows it after kickoff when the
		// character is in front of the camera.
		if( null != m_CharacterInfoData ) {
			m_CharacterInfoData.gameObject.SetActive(false);
		}
		
		// Pivot
		m_AutoTargetPivot = GetComponentInChildren<BoneAutoTargetTransform>();
		m_CharacterInfoPivot = GetComponentInChildren<BoneCharacterInfoTransform>();
	}
	
	/// <summary>
	/// Switches the body boxes and every damage bone collider together. DoDie turns them off,
	/// DoRespawn turns them on, and a dummy starts with them off.
	/// </summary>
	public void OnOffCollider(bool InCollider)
	{
		if( null != m_Box ) {		
			int length = m_Box.Length;
			for( int a=0; a<length; a++ ) {
				if( null != m_Box[a] ) {
					m_Box[a].enabled = InCollider;
				}
			}
		}
		
		if( null != m_ColliderBone ) {
			int count = m_ColliderBone.Count;
			for( int a=0; a<count; a++ ) {
				m_ColliderBone[a].enabled = InCollider;
			}
		}
	}
	
	/// <summary>
	/// Drops the references held for the model, the animation set, the sounds and the weapons, and
	/// hands the bone collider list to Util.DestroyList.
	/// </summary>
	private void OnDestroy()
	{
		m_Box = null;
		m_ModelObj = null;
		m_AnimationSet = null;
		m_WeaponSoundSet = null;
		m_FootSoundSet = null;
		
		// Weapon Sounds
		OnDestroyWeaponSounds();
		
		// Weapon
		m_WeaponTVPivot = null;
		
		
		for (int a = 0; a < (int)EquipmentType.COUNT; a++) {
			// Obj
			if (null != m_WeaponTVObj [a]) {
				m_WeaponTVObj [a] = null;
			}
			
			// Thrid Point View
			if (null != m_WeaponTV [a]) {
				m_WeaponTV [a] = null;
			}
		}
		
		// Array
		m_WeaponTVObj = null;
		// Array
		m_WeaponTV = null;
		
		// UI Data
		m_CharacterInfoData = null;
		
		// List.
		Util.DestroyList<Collider>(ref m_ColliderBone);
	}
	
	/// <summary>
	/// Sets the transform directly; FixedUpdateMove uses this to snap when the target is too far
	/// away.
	/// </summary>
	private void SetWorldPosition(Vector3 InPosition)
	{
		// 이동을 시키지만 실제로는 컨트롤러에 의해 위치가 변할 것이다.
		transform.position = InPosition;
	}
	
	public Vector3 GetWorldPosition()
	{
		return transform.position;
	}
	
	/// <summary>
	/// True only when the animation set has finished sampling and the current scene step is
	/// KickOff; movement, rotation and the name tag wait for this.
	/// </summary>
	private bool IsKickOff()
	{
		if(	null != m_AnimationSet && 
			m_AnimationSet.IsDoneSampling() &&
			null != ClassSingleton<GameDocument>.Instance.GetScene() && 
			SceneBase.SceneSteps.KickOff == ClassSingleton<GameDocument>.Instance.GetScene().GetSceneStep() ) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sound timers and the animation tree run every frame; only rotation and the name tag are held
	/// back until kickoff.
	/// </summary>
	private void Update()
	{
		UpdateSounds();
		
		UpdateAnimation();
		
		if( IsKickOff() ) {			
			UpdateRotation();

			UpdateCharacterInfo();
		}
	}
	
	/// <summary>
	/// Picks the velocity for this step from the distance to the target: below the stop radius the
	/// character waits, beyond 5 units or when the target is 10 or more below it snaps, and
	/// otherwise it moves at the speed for its stance.
	/// </summary>
	private void FixedUpdateMove()
	{
		// Distance Check
		Vector3 vDist = m_NextWorldPosition - GetWorldPosition();
		float fDist = vDist.magnitude;

		// Dir.
		vDist = vDist.normalized;

		// 목표에 세세한 수치까지 맞춰서 이동하려면 지터가 발생한다.
		float nearRatio = 0.1125f;
		// The stop radius is 0.1125 standing and 0.05 crouched; for example, a standing gap of
		// 0.08 just stores the wait velocity.
		if( IsInCrouching() ) {
			nearRatio = 0.05f;
		}
		
		if( nearRatio > fDist ) {
			// Ground Check
			SetVelocity( m_WaitVelocity );
		}
		else if( 5f < fDist || -10f >= (m_NextWorldPosition.y - GetWorldPosition().y) ) {
			SetWorldPosition( m_NextWorldPosition );
			SetVelocity( m_WaitVelocity );
		}
		else
		{
			// The 5 is only a start value; all four stance branches overwrite it.
			float speed = 5f;
			if( IsInCrouching() ) {
				if( IsInRunning() ) {
					speed = m_FastCrouchSpeed;
				}
				else {
					speed = m_CrouchSpeed;	
				}
			}
			else
			{
				if( IsInRunning() ) {
					speed = m_FastStandSpeed;
				}
				else {
					speed = m_StandSpeed;	
				}
			}
			
			// 적당히 보정한다.
			Vector3 velocity = vDist * speed;
			
			SetVelocity(velocity);
		}
	}
	
	/// <summary>
	/// Eases the yaw toward the target by 17 percent of the remaining gap each frame. The pitch is
	/// handled the same way after it is moved into a signed range.
	/// </summary>
	private void UpdateRotation()
	{
		// Rotation
		transform.rotation = Quaternion.Lerp(transform.rotation, m_NextWorldRotation, 0.17f);
		
		float rot = m_NextWorldRotationUpDown;
		// Pitch above 225 is wrapped to a negative value, so 350 becomes -10 and looking slightly
		// down does not lerp the long way around, while 30 stays 30.
		if( 225f < rot ) {
			rot -= 360f;
		}
		m_CurWorldRotationUpDown = Mathf.Lerp(m_CurWorldRotationUpDown, rot, 0.17f);
	}
	
	private void UpdateAnimation()
	{
		if( null == GetBTRoot() ) {
			return;
		}
		
		GetBTRoot().Perform();
	}
	
	/// <summary>
	/// Shows the HUD name tag above the character only when the local player's camera faces it, and
	/// places the tag by projecting a world point through the world camera into the UI camera.
	/// </summary>
	private void UpdateCharacterInfo()
	{
		if( null == m_CharacterInfoData || null == m_UICamera ) {
			return;
		}
		
		if( false == IsKickOff() ) {
			return;
		}
		
		// Dead
		if( IsInDead() ) {
			m_CharacterInfoData.gameObject.SetActive(false);
			return;
		}

		// Get Dist
		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if( null == player || null == player.GetCameraManager() || null == player.GetCameraManager().GetWorldCamera() ) {
			return;
		}
		
		// Normal Check
		Vector3 vTo = (GetWorldPosition() - player.GetWorldPosition()).normalized;
		// vTo points from the local player to this character, so a dot product with the camera's
		// forward below 0.2588 means the character is too far off to the side or behind, and the
		// tag is hidden.
		float fDot = Vector3.Dot( vTo, player.GetCameraForward() );
		if( 0.2588f > fDot ) {
			// Off
			m_CharacterInfoData.gameObject.SetActive(false);
			return;
		}
		
		// On
		if( false == m_CharacterInfoData.gameObject.activeSelf) {
			m_CharacterInfoData.gameObject.SetActive(true);
		}
		
		// Scale Calc.
		float fDist = (GetWorldPosition() - player.GetWorldPosition()).magnitude;
		// The height offset shrinks as the character gets closer: at 10 units it is 1 - 10 * 0.034
		// = 0.66, at 0 units it is 0.32, and from 20 units on it stays 1.
		float fYExcess = 1.0f;
		if( 20f > fDist ) {
			fYExcess -= (20f - fDist) * 0.034f;
		}
		Vector3 vWorld = GetWorldPosition();
		// The character-info bone, when found in InitCharacter, is the anchor in place of the root
		// position.
		if( null != GetCharacterInfo() ) {
			vWorld = GetCharacterInfo().gameObject.transform.position;
		}
		vWorld.y += fYExcess;
		
		// World camera to viewport, then viewport to UI world space; z is zeroed so the tag lies
		// on the UI plane.
		Vector3 vScreen = player.GetCameraManager().GetWorldCamera().WorldToViewportPoint( vWorld );
		vScreen = m_UICamera.ViewportToWorldPoint( vScreen );
		vScreen.z = 0f;
		
		m_CharacterInfoData.transform.position = vScreen;
	}
	
	/// <summary>
	/// After kickoff, each physics step first stores a velocity through FixedUpdateMove and then
	/// lerps the transform toward the target directly.
	/// </summary>
	private void FixedUpdate()
	{
		// Velocity
		{
			if( IsKickOff() ) {
				// Move Calc.
				FixedUpdateMove();
				
				// Time Smooth Max Speed.
				float timeScale = 0.08f;
				// The lerp factor is 0.08 per step, or 0.2 when the target is below, so descents
				// close the gap faster; for example, a 1-unit drop closes 0.2 in one step.
				if( 0f > (m_NextWorldPosition.y - transform.position.y) ) {
					timeScale = 0.2f;
				}
				
				transform.position = Vector3.Lerp(transform.position, m_NextWorldPosition, timeScale);
			}
		}
	}
	
	/// <summary>
	/// Runs after animation each frame to bend the mixing-point bone, so the upper body follows the
	/// aim pitch. The offsets go on top of whatever rotation the clip left on that bone this frame.
	/// </summary>
	private void LateUpdate()
	{
		// UpperBody Rotate.
		if( null != m_AnimationSet ) {
			Transform pivot = m_AnimationSet.GetTransMixingPoint();
			if( null != pivot ) {
				Quaternion qr = pivot.rotation;
				Vector3 ver = qr.eulerAngles;
				
				float minUpDown = -35f;
				float maxUpDown = 45f;
				float upDown = m_CurWorldRotationUpDown;
				float bend = upDown;
				float twist = upDown;
				string upperTag = GetUpperTagByCurWeapon();
				// The tags "R" and "P" share one pose for women; "R2" has its own pose for men.
				bool isRorP = ("R" == upperTag || "P" == upperTag);
				
				// Looking down (for example -20 on a man with the default tag): the pitch is
				// clamped to -35..0, twist = 4 and bend = -20, so the bone gets z +20, y -4 and x
				// -20. A woman with "R" or "P" gets twist -17 + 6.8 = -10.2.
				if( 0f > upDown && -135f < upDown ) {
					// Looking down.
					if( IsWoman ) {
						if( isRorP ) {
							upDown = Mathf.Clamp(upDown, minUpDown, 0f);
							twist = -17f - upDown * 0.34f;
							bend = upDown;
						} else {
							upDown = Mathf.Clamp(upDown, minUpDown, 0f);
							twist = -upDown * 0.34f;
							bend = upDown;
						}
					} else if( "R2" == upperTag ) {
						upDown = Mathf.Clamp(upDown, minUpDown, 0f);
						twist = Mathf.Max(10f, -upDown * 0.6f);
						bend = upDown;
					} else {
						upDown = Mathf.Clamp(upDown, minUpDown, 0f);
						twist = -upDown * 0.2f;
						bend = upDown;
					}
				} else if( 0f < upDown && 135f > upDown ) {
					// Looking up.
					if( IsWoman ) {
						if( isRorP ) {
							upDown = Mathf.Clamp(upDown, 0f, maxUpDown);
							twist = -17f + upDown * 0.5f;
							bend = upDown;
						} else {
							upDown = Mathf.Clamp(upDown, 0f, 25f);
							twist = Mathf.Min(9f, upDown * 0.34f);
							bend = upDown;
						}
					} else if( "R2" == upperTag ) {
						upDown = Mathf.Clamp(upDown, 0f, maxUpDown);
						// Uses the unclamped pitch held in twist, with a floor of 10.
						twist = Mathf.Max(10f, twist * 0.8f);
						bend = upDown;
					} else {
						upDown = Mathf.Clamp(upDown, 0f, maxUpDown);
						twist *= 0.5f;
						bend = upDown;
					}
				} else if( IsWoman ) {
					if( isRorP ) {
						twist = -17f;
					} else {
						twist = 0f;
					}
				}
				
				ver.z -= bend;
				ver.y -= twist;
				ver.x += upDown;
				
				qr.eulerAngles = ver;
				
				pivot.rotation = qr;
			}
		}
	}

	public BoneAutoTargetTransform GetAutoTarget()
	{
		return m_AutoTargetPivot;
	}

	public BoneCharacterInfoTransform GetCharacterInfo()
	{
		return m_CharacterInfoPivot;
	}
	
	/// <summary>
	/// Only stores the vector; in the code shown, movement is applied by lerping the transform in
	/// FixedUpdate.
	/// </summary>
	public void SetVelocity(Vector3 InVelocity)
	{
		m_Velocity = InVelocity;
	}
	
	private Vector3 GetVelocity()
	{
		return m_Velocity;
	}
	
	/// <summary>
	/// Loads the prefab and its team material bundle, instantiates the model under the given parent
	/// facing backward at stand height, loads the animation clips, then adds the animation set and
	/// applies the material. Each later step runs only if the earlier objects exist.
	/// </summary>
	public IEnumerator CoLoadModel(int InModelIndex, Transform InParent)
	{
		ModelIndex = InModelIndex;
		
		// Model
		string prefabName = ModelManager.Instance.GetPrefabName( InModelIndex );
		if( string.IsNullOrEmpty(prefabName) ) {
			yield break;
		}

		// Woman
		IsWoman = ModelManager.Instance.IsWoman( InModelIndex );

		// Team
		TeamType teamType = ModelManager.Instance.GetTeamType( InModelIndex );
		// The material defaults to the red variant; only the blue team gets the "_Blue" suffix.
		string materialName = prefabName + "_Red";
		if( global::TeamType.blue == teamType ) {
			materialName = prefabName + "_Blue";
		}

		// The prefab bundle and the material bundle are loaded one after the other, before either
		// asset is read from ResourceLoader.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Character/" + prefabName + "/", prefabName));
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Character/" + prefabName + "/Material/", materialName));

		bool isLoaded = true;
		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch","/Character/" + prefabName + "/" + prefabName);
		if( null == go ) {
			isLoaded = false;
		} else {
			m_ModelObj = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
			if( null == m_ModelObj ) {
				isLoaded = false;
			} else {
				Quaternion qModelRot = Quaternion.identity;
				// A 180 degree yaw turns the model around inside the character's frame.
				qModelRot.eulerAngles = new Vector3(0f, 180f, 0f);
				
				m_ModelObj.transform.parent = InParent;
				m_ModelObj.transform.localPosition = c_STANDHEIGHT;
				m_ModelObj.transform.localRotation = qModelRot;
				
				// The clips must be in the Animation component before the animation set component
				// is added on the next line.
				yield return StartCoroutine( CoLoadAnimation(IsWoman) );

				m_AnimationSet = m_ModelObj.AddComponent<AnimationSetCharacter>();
				if( null == m_AnimationSet ) {
					isLoaded = false;
				} else {
					// Material
					Material mat = ResourceLoader.Instance.Get<Material>("Patch", "/Character/" + prefabName + "/Material/" + materialName );
					UtilFunc.ApplyCommonMaterial(m_ModelObj, mat);
					
					UtilFunc.RefreshShader(m_ModelObj);
				}
				
				// The weapon pivot is found on the model, so weapons can be attached only after
				// this coroutine has run.
				m_WeaponTVPivot = m_ModelObj.GetComponentInChildren<BoneWeaponTVTransform>();
			}
		}
	}	

	/// <summary>
	/// Loads the four weapons one after another, then hides every slot except slot 0. Each load
	/// waits for the previous one, so slots that share a bundle are not loaded twice at once.
	/// </summary>
	private IEnumerator CoSetEquipmentAll(int InPrimary, int Secondary, int InMelee, int InThrow)
	{
		// WeaponTV
		yield return StartCoroutine(CoChangeWeapon(InPrimary, Vector3.zero));		
		yield return StartCoroutine(CoChangeWeapon(Secondary, Vector3.zero));
		yield return StartCoroutine(CoChangeWeapon(InMelee, Vector3.zero));
		yield return StartCoroutine(CoChangeWeapon(InThrow, Vector3.zero));

		// Init All Weapons.
		for( int a=0; a<(int)EquipmentType.COUNT; a++ ) {
			// Slot 0 and empty slots are skipped; only the other loaded weapons are deactivated.
			if( 0 == a || null == m_WeaponTV[a] ) {
				continue;
			}
			
			m_WeaponTV[a].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Maps a weapon index to its equipment slot and replaces the weapon in that slot. It returns
	/// at once if that exact index is already there, and destroys the old object before loading the
	/// new one.
	/// </summary>
	private IEnumerator CoChangeWeapon(int InWeaponIndex, Vector3 InBeginPos)
	{
		if( null == m_WeaponTVPivot || null == m_WeaponTV ) {
			yield break;
		}
		
		WeaponType wt = WeaponPVManager.Instance.GetWeaponType(InWeaponIndex);
		EquipmentType et = GlobalValue.GetEquipmentTypeByWeaponType(wt);
		
		// Same Weapon.
		if( null != m_WeaponTV[(int)et] && InWeaponIndex == m_WeaponTV[(int)et].m_WeaponIndex ) {
			yield break;
		}
		
		if( null != m_WeaponTVObj[(int)et] ) {
			Destroy(m_WeaponTVObj[(int)et].gameObject);
		}

		bool isWoman = ModelManager.Instance.IsWoman(ModelIndex);
		
		yield return StartCoroutine(CoLoadWeaponTV(InWeaponIndex, (int)et, isWoman, InBeginPos));
		
		// The tag and index are written again after the load; CoLoadWeaponTV sets the same two
		// values.
		if( null != m_WeaponTV[(int)et] ) {
			m_WeaponTV[(int)et].m_UpperTag = WeaponPVManager.Instance.GetUpperTag(InWeaponIndex);
			m_WeaponTV[(int)et].m_WeaponIndex = InWeaponIndex;
		}
	}

	/// <summary>
	/// Starts a coroutine and returns at once; the new weapon appears after its assets finish
	/// loading.
	/// </summary>
	public void ChangeWeapon(int InWeaponIndex)
	{
		this.StartCoroutine(CoSetEquipment(InWeaponIndex));
	}
	
	/// <summary>
	/// Loads the weapon 1000 units above the pivot so it is out of view during the swap. Afterwards
	/// a primary weapon is moved to its configured hand position, and any other slot is hidden
	/// until OnSetWeapon shows it.
	/// </summary>
	private IEnumerator CoSetEquipment(int InWeaponIndex)
	{
		// Hide
		Vector3 beginPos = Vector3.zero;
		beginPos.y = 1000f;
		yield return StartCoroutine(CoChangeWeapon(InWeaponIndex, beginPos));
		
		WeaponType wt = WeaponPVManager.Instance.GetWeaponType(InWeaponIndex);
		EquipmentType et = GlobalValue.GetEquipmentTypeByWeaponType(wt);
		
		// Init All Weapons.
		if( EquipmentType.PRIMARY == et ) {
			m_WeaponTVObj[(int)et].transform.localPosition = WeaponPVManager.Instance.GetLocalPosition(InWeaponIndex, false, IsWoman);

			// A dead character keeps the new primary hidden even after it is positioned.
			if( IsInDead() ) {
				m_WeaponTV[(int)et].gameObject.SetActive(false);
			}
		} else {
			m_WeaponTV[(int)et].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Splits the received euler angles: x becomes the aim pitch used by the spine bend, and only y
	/// builds the body rotation. The full vector is kept for GetNextWorldRotationOriginal.
	/// </summary>
	public void SetNextTransform(Vector3 InPos, Vector3 InRot)	// Rotate all by euler angle.
	{
		m_NextWorldPosition = InPos;
		m_vNextWorldRotationOriginal = InRot;
		
		SetNextWorldRotationUpDown(InRot.x);

		// Except Up&Down.
		InRot.x = InRot.z = 0f;
		
		Quaternion qr = Quaternion.identity;
		qr.eulerAngles = InRot;
		m_NextWorldRotation = qr;
	}
	
	/// <summary>
	/// Rebuilds the quaternion from the stored euler angles on each call, pitch and roll included.
	/// </summary>
	public Quaternion GetNextWorldRotationOriginal()
	{
		m_qNextWorldRotationOriginal.eulerAngles = m_vNextWorldRotationOriginal;
		
		return m_qNextWorldRotationOriginal;
	}
	
	public void SetNextWorldRotationUpDown(float InUpDown)
	{
		m_NextWorldRotationUpDown = InUpDown;
	}
	
	public void SetEquipment( int InPrimary, int Secondary, int InMelee, int InThrow )
	{
		this.StartCoroutine( CoSetEquipmentAll(InPrimary, Secondary, InMelee, InThrow) );
	}
	
	/// <summary>
	/// Each nonzero argument counts as true. Crouching disables the upper box so the shorter pose
	/// no longer has a hit volume above the waist.
	/// </summary>
	public void SetLowerAnim(int InCrouch, int InSprinter, int InMoving)
	{
		m_IsCrouching = (0 == InCrouch) ? false : true;
		m_IsRunning = (0 == InSprinter) ? false : true;
		m_IsMoving = (0 == InMoving) ? false : true;
		
		// 앉았다 일어나면 허리쪽이 머리 위로 찍히는 버그가 있다.
		if( m_IsCrouching ) {
			// Both branches check for a second box first, since Init may have found fewer than
			// two.
			if( null != m_Box && 2 <= m_Box.Length && null != m_Box[1] ) {
				m_Box[1].enabled = false;
			}
		} else {
			if( null != m_Box && 2 <= m_Box.Length && null != m_Box[1] ) {
				m_Box[1].enabled = true;
			}
		}
	}
	
	public void SetJump(bool InJump)
	{
		m_IsJump = InJump;
	}

	public void SetHealth(int InHP)
	{
		m_Health = InHP;
	}
	
	public int GetHealth()
	{
		return m_Health;
	}
	
	// Hit
	public void DoHit(int InAttacker, bool InHead, Vector3 InBloodPos, Vector3 InBloodNormal)
	{
		// Blood
		if( OptionData.Instance.IsEnabledBlood() ) {
			// The blood effect is drawn only when the blood option is on; the attacker and
			// headshot arguments are not read here.
			CachedManager.Instance.Show("FX", GlobalValue.GetBloodString(), InBloodPos, InBloodNormal, Vector3.one);
		}
	}
	
	/// <summary>
	/// Resets the BT data and raises the death state. It stops every clip, so the lower body is
	/// cleared too, before playing the given death clip. Colliders go off and health goes to zero.
	/// Without BT data it does nothing.
	/// </summary>
	public void DoDie(string InAnimClip)
	{
		if( null == GetBTData() ) {
			return;
		}

		GetBTData().Reset();
		GetBTData().m_StateDeath = true;

		// 하체 !!
		StopAnimationAll();
		
		PlayAnimation(InAnimClip);
		
		OnOffCollider(false);
		
		SetHealth(0);
	}
	
	public void DoRevive(Vector3 InPos, Vector3 InRot)
	{
		Quaternion qr = Quaternion.identity;
		qr.eulerAngles = InRot;
		
		DoRevive(InPos, qr);
	}
	
	/// <summary>
	/// The target and the actual transform are both set to the revive pose, so FixedUpdate does not
	/// lerp from the death spot.
	/// </summary>
	public void DoRevive(Vector3 InPos, Quaternion InRot)
	{
		m_NextWorldPosition = InPos;
		m_NextWorldRotation = InRot;
		
		// Location & Rotation
		SetWorldPosition(InPos);
		transform.rotation = InRot;
		
		// Function Reset.
		DoRespawn();
	}
	
	/// <summary>
	/// Clears the animation state and every clip, turns the colliders back on and restores full
	/// health; the tree then starts from a clean state.
	/// </summary>
	public void DoRespawn()
	{
		GetBTData().Reset();
		
		// Animation All Stop!
		StopAnimationAll();
		
		OnOffCollider(true);
		
		SetHealth( GlobalValue.GetMaxHealth() );
	}
	
	public void ShowRespawnShield(bool InShow)
	{
		// The shield spawns 0.9 below the character's origin, at the feet, and is parented to the
		// character so it follows movement.
		if( InShow ) {
			Vector3 pos = GetWorldPosition();
			pos.y -= 0.9f;

			m_RespawnShield = CachedManager.Instance.Show("FX", "RespawnShield", pos, Vector3.forward, Vector3.one);
			if( null != m_RespawnShield ) {
				m_RespawnShield.transform.parent = transform;
			}
		} else {
			// Hiding passes the stored instance back to the cache manager and then forgets it.
			CachedManager.Instance.Stop("FX", "RespawnShield", m_RespawnShield);
			m_RespawnShield = null;
		}
	}
	
	/// <summary>
	/// Written as a coroutine but sets the position at once and yields nothing.
	/// </summary>
	public IEnumerator SetModelObjLocalPosition(Vector3 InLocalPos)
	{
		if( null != m_ModelObj ) {
			m_ModelObj.transform.localPosition = InLocalPos;
		}
		
		yield break;
	}
	
	/// <summary>
	/// Instantiates one third-person weapon into the given slot under the weapon pivot. It sets its
	/// material, its tag and index, and an optional muzzle effect, and records the weapon's
	/// SoundSet. It stops early if the pivot is missing, if the slot is out of range, or if the
	/// prefab does not load.
	/// </summary>
	public IEnumerator CoLoadWeaponTV(int InWeaponIndex, int InOrder, bool InWoman, Vector3 InBeginPos)
	{
		if( null == m_WeaponTVPivot || null == m_WeaponTVObj || m_WeaponTVObj.Length <= InOrder || null == m_WeaponTV || m_WeaponTV.Length <= InOrder ) {
			yield break;
		}

		// Part
		string mTail = "3PM";
		// The prefab name gets the suffix "3PM" or "3PW" by gender.
		if( InWoman ) {
			mTail = "3PW";
		}
		
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		string skinName = WeaponPVManager.Instance.GetSkinName(InWeaponIndex);
		if( !string.IsNullOrEmpty(skinName) ) {
			skinName = "_" + skinName;
		}
		// For example, a material name "M" with skin "S" gives "M3P_S"; with no skin it is just
		// "M3P".
		string materialName = WeaponPVManager.Instance.GetMaterialName(InWeaponIndex) + "3P" + skinName;
		
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/WeaponTV/" + prefabName + "/", prefabName + mTail));

		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch","/WeaponTV/" + prefabName + "/" + prefabName + mTail);
		if( null == go ) {
			yield break;
		} 

		m_WeaponTVObj[InOrder] = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
		if( null == m_WeaponTVObj[InOrder] ) {
			yield break;
		}
		
		// Transform					
		m_WeaponTVObj[InOrder].transform.parent = m_WeaponTVPivot.transform;
		// The weapon starts at the given local position: zero when equipping all, or 1000 up when
		// swapping through CoSetEquipment.
		m_WeaponTVObj[InOrder].transform.localPosition = InBeginPos;
		m_WeaponTVObj[InOrder].transform.localRotation = WeaponPVManager.Instance.GetLocalRotation(InWeaponIndex, false, InWoman);
		
		m_WeaponTV[InOrder] = m_WeaponTVObj[InOrder].GetComponent<WeaponTV>();
		if( null == m_WeaponTV[InOrder] ) {
			m_WeaponTV[InOrder] = m_WeaponTVObj[InOrder].AddComponent<WeaponTV>();
		}
		

		if( null != m_WeaponTV[InOrder] ) {
			MaterialSet ms = m_WeaponTVObj[InOrder].GetComponent<MaterialSet>();
			if( null != ms ) {
				ms.Set(materialName);
			}

			m_WeaponTV[InOrder].m_UpperTag = WeaponPVManager.Instance.GetUpperTag(InWeaponIndex);
			m_WeaponTV[InOrder].m_WeaponIndex = InWeaponIndex;
			
			// Muzzle Effect
			Transform transMuzzle = m_WeaponTVObj [InOrder].transform.Find ("Muzzle");
			// The muzzle effect is loaded only if the weapon has a child named "Muzzle". It is
			// attached at that child with zero offset and switched off until DoFire shows it.
			if (null != transMuzzle) {					
				string muzzleName = WeaponPVManager.Instance.GetMuzzleTV(InWeaponIndex);

				yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/FX/", muzzleName));

				GameObject goMuzzle = ResourceLoader.Instance.Get<GameObject>("Patch","/FX/" + muzzleName);
				if( null != goMuzzle ) {
					GameObject obj = Instantiate(goMuzzle, Vector3.zero, Quaternion.identity) as GameObject;
					if (null != obj) {	
						obj.transform.parent = transMuzzle;
						obj.transform.localPosition = Vector3.zero;
						obj.transform.localRotation = Quaternion.identity;

						m_WeaponTV [InOrder].SetMuzzleFX (obj);
						m_WeaponTV [InOrder].OnOffMuzzleFX (false, 0f);
					}
				}
			}
		}
		
		// SoundSet
		m_WeaponSoundSet [InOrder] = m_WeaponTVObj [InOrder].GetComponent<SoundSet> ();
		// The SoundSet is only recorded here; its clips are copied into the sound table later by
		// InitWeaponSounds.
		yield break;
	}
	
	public void OnOffModelObj(bool InOn)
	{
		if( null != m_ModelObj ) {
			m_ModelObj.SetActive(InOn);
		}
	}
	
	// -----
	// Sound
	// -----
	private const int MAX_SPEAKER = 20;
	/// <summary>
	/// The sound table maps lowercase tags to clips, and the speaker list is a fixed pool of
	/// MAX_SPEAKER audio sources created once under this character.
	/// </summary>
	private Dictionary<string, AudioClip> m_DicSoundDatas;
	private List<Speaker> m_ListSpeaker;

	/// <summary>
	/// Copies every clip from the weapon and footstep SoundSets into the tag table and releases
	/// those SoundSets. It then creates the speaker pool if it does not exist yet. Call after the
	/// weapons load, since the weapon SoundSets are filled in CoLoadWeaponTV.
	/// </summary>
	public void InitWeaponSounds()
	{
		if( null == m_WeaponSoundSet ) {
			return;
		}
		
		// List
		if( null == m_DicSoundDatas ) {
			m_DicSoundDatas = new Dictionary<string, AudioClip>();
		}
		// The table is cleared first, so calling again rebuilds it from whatever SoundSets remain.
		m_DicSoundDatas.Clear();
		
		// Weapon
		for( int a=0; a<(int)EquipmentType.COUNT; a++ ) {
			if( null != m_WeaponSoundSet[a] ) {
				int count = m_WeaponSoundSet[a].GetLength();
				for( int b=0; b<count; b++ ) {
					SoundData data = m_WeaponSoundSet[a].Get(b);
					if( null != data ) {
						// Weapon tags are the slot number plus the lowercase clip name, for
						// example "1fire" for a clip named "Fire" in slot 1. When a tag appears
						// twice, the first clip wins.
						string tag = (a.ToString() + data.name).ToLower();
						
						if( m_DicSoundDatas.ContainsKey(tag) ) {
							continue;
						}
						
						m_DicSoundDatas.Add(tag, data.clip);
					}
				}
				
				// Destroy Prefab
				m_WeaponSoundSet[a].Release();
			}
		}
		
		// Foot
		if( null != m_FootSoundSet ) {
			int count = m_FootSoundSet.GetLength();
			for( int b=0; b<count; b++ ) {
				SoundData data = m_FootSoundSet.Get(b);
				if( null != data ) {
					// Footstep tags have no slot prefix, only the lowercase name.
					string tag = data.name.ToLower();
					
					if( m_DicSoundDatas.ContainsKey(tag) ) {
						continue;
					}
					
					m_DicSoundDatas.Add(tag, data.clip);
				}
			}
			
			// Destroy Prefab
			m_FootSoundSet.Release();
		}
		
		// Speakers
		if( null == m_ListSpeaker ) {
			// The pool is built only once; later calls reuse it and only refill the table.
			GameObject root = new GameObject("AudioSource");
			if( null != root ) {
				root.transform.parent = transform;
				root.transform.localPosition = Vector2.zero;
				root.transform.localRotation = Quaternion.identity;
				
				m_ListSpeaker = new List<Speaker>();
				for( int a=0; a<MAX_SPEAKER; a++ ) {
					GameObject speakerObj = new GameObject("Speaker");
					if( null != speakerObj ) {
						speakerObj.transform.parent = root.transform;
						speakerObj.transform.localPosition = Vector2.zero;
						speakerObj.transform.localRotation = Quaternion.identity;
						
						AudioSource source = speakerObj.AddComponent<AudioSource>();
						if( null != source ) {
							Speaker spker = new Speaker();
							spker.m_AudioSource = source;
							
							m_ListSpeaker.Add(spker);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Empties the sound table and drops each speaker's clip and source reference.
	/// </summary>
	private void OnDestroyWeaponSounds()
	{
		// List
		if( null != m_DicSoundDatas ) {
			m_DicSoundDatas.Clear();
		}
		m_DicSoundDatas = null;
		
		// Speaker
		if( null != m_ListSpeaker ) {
			int count = m_ListSpeaker.Count;
			for( int a=0; a<count; a++ ) {
				if( null != m_ListSpeaker[a] ) {
					if( null != m_ListSpeaker[a].m_AudioSource ) {
						m_ListSpeaker[a].m_AudioSource.clip = null;
						m_ListSpeaker[a].m_AudioSource = null;
						m_ListSpeaker[a] = null;
					}
				}
			}
		}
		m_ListSpeaker = null;
	}
	
	/// <summary>
	/// Counts down every speaker's lifetime and stops its source when it reaches zero. A looping
	/// clip therefore plays only for the lifetime set by PlaySound.
	/// </summary>
	private void UpdateSounds()
	{
		if( null == m_ListSpeaker ) {
			return;
		}
		
		int count = m_ListSpeaker.Count;
		for( int a=0; a<count; a++ ) {
			if( null != m_ListSpeaker[a].m_AudioSource ) {
				m_ListSpeaker[a].m_LifeTime -= Time.deltaTime;
				
				if( 0f >= m_ListSpeaker[a].m_LifeTime ) {
					m_ListSpeaker[a].m_AudioSource.Stop();
					m_ListSpeaker[a].m_LifeTime = 0f;
				}
			}
		}
	}
		
	/// <summary>
	/// A non-negative argument returns that speaker directly. A negative one returns the first
	/// speaker whose lifetime has run out, or else the one closest to finishing, whose sound is
	/// then cut off. For example, lifetimes 0.4, 1.2 and 0.1 pick the third.
	/// </summary>
	private Speaker GetSpeaker(int InSpeaker)
	{
		if( 0 <= InSpeaker ) {
			return m_ListSpeaker[InSpeaker];
		}
		
		int targetIndex = -1;
		float remain = float.MaxValue;
		
		int count = m_ListSpeaker.Count;
		for( int a=0; a<count; a++ ) {
			if( null == m_ListSpeaker[a].m_AudioSource ) {
				continue;
			}
			
			// 발견하면 return;
			if( 0f >= m_ListSpeaker[a].m_LifeTime ) {
				return m_ListSpeaker[a];
			}
			
			// 수명이 가장 작은 것을 찾자.
			if( remain > m_ListSpeaker[a].m_LifeTime ) {
				remain = m_ListSpeaker[a].m_LifeTime;
				targetIndex = a;
			}
		}
		
		// 발견못해도 return.
		if( 0 <= targetIndex ) {
			return m_ListSpeaker[targetIndex];
		}
		
		return null;
	}
	
	/// <summary>
	/// A clip counts as playing only while a speaker holding it still has lifetime left.
	/// </summary>
	private bool IsAnyPlaying(AudioClip InClip)
	{
		int count = m_ListSpeaker.Count;
		for( int a=0; a<count; a++ ) {
			if( InClip == m_ListSpeaker[a].m_AudioSource.clip && 0f < m_ListSpeaker[a].m_LifeTime ) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Prefixes the current weapon slot so the tag matches the keys built in InitWeaponSounds;
	/// "Fire" in slot 2 looks up "2fire".
	/// </summary>
	public void PlayWeaponSound( string InTag, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D )
	{
		string tag = (GetCurWeaponOrder().ToString() + InTag).ToLower();
		PlaySound(tag, -1, InAddedTime, InMinDist, InMaxDist, InLoop, InAlone, In2D);
	}
	
	/// <summary>
	/// Plays a clip from the table on a pooled speaker, with slight random pitch and volume. It is
	/// skipped for unknown tags, when FX sound is disabled, or, when InAlone is set, while the same
	/// clip is still playing.
	/// </summary>
	public override void PlaySound(string InTag, int InSpeaker, float InAddedTime, float InMinDist, float InMaxDist, bool InLoop, bool InAlone, bool In2D)
	{
		// Validation check.
		if( string.IsNullOrEmpty(InTag) || null == m_DicSoundDatas || false == m_DicSoundDatas.ContainsKey(InTag)  || null == m_DicSoundDatas[InTag] ) {
			return;
		}
		
		if( false == OptionData.Instance.GetPlayFXSound() ) {
			return;
		}
		
		// Speaker
		Speaker speaker = GetSpeaker(InSpeaker);
		if( null == speaker || null == speaker.m_AudioSource ) {
			return;
		}
		
		// Condition
		if( InAlone ) {
			if( IsAnyPlaying(m_DicSoundDatas[InTag]) ) {				
				return;
			}
		}
		
		// Play
		if( In2D ) {
			speaker.m_AudioSource.spatialBlend = 0f;
			speaker.m_AudioSource.rolloffMode = AudioRolloffMode.Logarithmic;
		} else {
			speaker.m_AudioSource.spatialBlend = 1f;
			speaker.m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
		}
		
		speaker.m_AudioSource.clip = m_DicSoundDatas[InTag];
		speaker.m_AudioSource.pitch = UnityEngine.Random.Range(0.95f, 1.0f);
		speaker.m_AudioSource.volume = UnityEngine.Random.Range(0.9f, 1f) * OptionData.Instance.GetFXSoundVolume();
		speaker.m_AudioSource.minDistance = InMinDist;
		speaker.m_AudioSource.maxDistance = InMaxDist;
		speaker.m_AudioSource.loop = InLoop;
		speaker.m_AudioSource.Play();

		// The speaker is freed once the clip's length plus the extra time has passed; for example,
		// a 0.5 s clip with 0.2 added is freed after 0.7 s.
		speaker.m_LifeTime = m_DicSoundDatas[InTag].length + InAddedTime;
	}
	
	/// <summary>
	/// Same playback as PlaySound for a clip passed in directly, with fixed 5 to 50 distances and
	/// no rolloff change.
	/// </summary>
	private void PlayAudioClip(AudioClip InAC, int InSpeaker, float InAddedTime, bool InLoop, bool InAlone, bool In2D)
	{
		if( null ==InAC ) {
			return;
		}
		
		// Speaker
		Speaker speaker = GetSpeaker(InSpeaker);
		if( null == speaker || null == speaker.m_AudioSource ) {
			return;
		}
		
		// Condition
		if( InAlone ) {
			if( IsAnyPlaying(InAC) ) {				
				return;
			}
		}
		
		// Play
		if( In2D ) {
			speaker.m_AudioSource.spatialBlend = 0f;
		} else {
			speaker.m_AudioSource.spatialBlend = 1f;
		}
		
		speaker.m_AudioSource.clip = InAC;
		speaker.m_AudioSource.pitch = UnityEngine.Random.Range(0.95f, 1.0f);
		speaker.m_AudioSource.volume = UnityEngine.Random.Range(0.9f, 1f) * OptionData.Instance.GetFXSoundVolume();
		speaker.m_AudioSource.minDistance = 5f;
		speaker.m_AudioSource.maxDistance = 50f;
		speaker.m_AudioSource.loop = InLoop;
		speaker.m_AudioSource.Play();
		
		speaker.m_LifeTime = InAC.length + InAddedTime;
	}
	
	public void StopWeaponSound( string InTag )
	{
		string tag = (GetCurWeaponOrder().ToString() + InTag).ToLower();
		StopSound(tag);
	}
	
	/// <summary>
	/// Stops only the first speaker found holding that tag's clip; other speakers playing the same
	/// clip keep going.
	/// </summary>
	private void StopSound( string InTag )
	{
		if( null == m_DicSoundDatas || false == m_DicSoundDatas.ContainsKey(InTag) ) {
			return;
		}
		
		int count = m_ListSpeaker.Count;
		for( int a=0; a<count; a++ ) {
			if( null != m_ListSpeaker[a].m_AudioSource && m_ListSpeaker[a].m_AudioSource.clip == m_DicSoundDatas[ InTag ] ) {
				m_ListSpeaker[a].m_AudioSource.Stop();
				m_ListSpeaker[a].m_LifeTime = 0f;
				break;
			}
		}
	}

	// Voice
	public void PlayVoice( string InTag )
	{
		// Voices share the FX sound switch. The clip is looked up in the man or woman voice
		// package, with "w_" added before the tag for women.
		if( false == OptionData.Instance.GetPlayFXSound() ) {
			return;
		}

		string path = (IsWoman ? "w_" : string.Empty ) + InTag;
		AudioClip acVoice = ResourceLoader.Instance.GetPackage<AudioClip>("Patch", "/Voice/" + (IsWoman ? "woman" : "man"), path);
		if( null != acVoice ) {
			PlayAudioClip(acVoice, -1, 0f, false, false, false);
		}
	}
	
	/// <summary>
	/// Hides every weapon object except slot 0, then builds the sound table, so it must follow the
	/// weapon loads. It returns early if the array is longer than EquipmentType.COUNT.
	/// </summary>
	public void InitWeapons()
	{
		if( null == m_WeaponTVObj || (int)EquipmentType.COUNT < m_WeaponTVObj.Length ) {
			return;
		}
		
		for( int a=0; a<(int)EquipmentType.COUNT; a++ ) {
			// Default
			if( 0 == a ) {
				continue;
			}
			
			if (null != m_WeaponTVObj[a]) {
				m_WeaponTVObj[a].SetActive(false);
			}
		}
		
		InitWeaponSounds();
	}
	
	// ----
	// Data
	// ----
	private int m_CurWeaponOrder = 0;
	
	/// <summary>
	/// The current slot starts at 0, matching the slot that CoSetEquipmentAll and InitWeapons leave
	/// visible.
	/// </summary>
	public int GetCurWeaponOrder()
	{
		return m_CurWeaponOrder;
	}
	
	/// <summary>
	/// Out-of-range slots are ignored and keep the previous value.
	/// </summary>
	private void SetCurWeaponOrder(int InOrder)
	{
		if( 0 <= InOrder && (int)EquipmentType.COUNT > InOrder ) {
			m_CurWeaponOrder = InOrder;
		}
	}
	
	/// <summary>
	/// With no weapon in the current slot, the first default weapon index is returned.
	/// </summary>
	public int GetCurrentWeaponIndex()
	{
		if( null == m_WeaponTV || m_WeaponTV.Length <= GetCurWeaponOrder() || null == m_WeaponTV[GetCurWeaponOrder()] ) {
			return GlobalValue.Instance.GetDefaultWeaponIndex()[0];
		}

		return m_WeaponTV[GetCurWeaponOrder()].m_WeaponIndex;
	}
	
	/// <summary>
	/// The LAST equipment type means the currently held weapon; other types read their own slot,
	/// with the same default fallback.
	/// </summary>
	public int GetWeaponIndex( ShareType.E_EQUIP_TYPE InType )
	{
		EquipmentType et = GlobalValue.GetEquipmentTypeByShareType(InType);
		if( EquipmentType.LAST == et ) {
			return GetCurrentWeaponIndex();
		}

		if( null == m_WeaponTV || m_WeaponTV.Length <= (int)et || null == m_WeaponTV[(int)et] ) {
			return GlobalValue.Instance.GetDefaultWeaponIndex()[0];
		}

		return m_WeaponTV[(int)et].m_WeaponIndex;
	}	
	
	/// <summary>
	/// Falls back to "R" when no weapon is loaded, so every clip name stays well formed.
	/// </summary>
	private string GetUpperTagByCurWeapon()
	{
		if( null == m_WeaponTV || m_WeaponTV.Length <= GetCurWeaponOrder() || null == m_WeaponTV[GetCurWeaponOrder()] ) {
			return "R";
		}
		
		return m_WeaponTV[GetCurWeaponOrder()].m_UpperTag;
	}
	
	// ---
	// FSM
	// ---
    public override void DoFire()
	{
		// Melee and grenade weapons play only a fire sound, at the bolt-up distances. Guns also
		// flash the muzzle for 0.125 and play the fire sound at the fire distances; ControlManager
		// index 0 is the minimum distance and index 1 the maximum.
		if( null != m_WeaponTV && m_WeaponTV.Length > GetCurWeaponOrder() && null != m_WeaponTV[GetCurWeaponOrder()] ) {
			WeaponType weaponType = WeaponPVManager.Instance.GetWeaponType(m_WeaponTV[GetCurWeaponOrder()].m_WeaponIndex);
			if( WeaponType.melee == weaponType ||
				WeaponType.grenade == weaponType ) {
				// 총기류가 아닌것은 별도의 사운드가 있다.
				PlayWeaponSound( "fire", 0f, ControlManager.Instance.Get<float>("TPSBoltupSoundDistance",0), ControlManager.Instance.Get<float>("TPSBoltupSoundDistance",1), false, false, false );
			} else {
				// Muzzle 이펙트 보여주기.
				m_WeaponTV[GetCurWeaponOrder()].OnOffMuzzleFX(true, 0.125f);

				// Tracer
				Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
				if( null != player ) {
					// No tracer is drawn when the local player is in observer mode and watching
					// this very character.
					if( false == (player.IsObserverMode() && player.GetObserverTargetHostID() == HostID) ) {
						m_WeaponTV[GetCurWeaponOrder()].DoTracer();
					}
				}
				
				// 발사음
				PlayWeaponSound( "fire", 0f, ControlManager.Instance.Get<float>("TPSFireSoundDistance",0), ControlManager.Instance.Get<float>("TPSFireSoundDistance",1),false, false, false );
			}
		}
	}
	
	public override void OnBeShot(bool InBeShot)
	{
		// Animation Sync
		if( IsPlayingBeShot(0.5f) ) {
			// A recoil clip that is still playing is stopped before the base class handles the
			// hit.
			StopBeShot();
		}
		
		base.OnBeShot(InBeShot);
	}

	/// <summary>
	/// Switches the visible weapon to the given slot. It cancels recoil, fire and reload clips
	/// under the old weapon tag, then sets the state the tree needs next. Asking for the slot
	/// already held only makes that weapon visible again.
	/// </summary>
	public void OnSetWeapon(int InOrder)
	{
		if( null == GetBTData() || null == m_WeaponTVObj || m_WeaponTVObj.Length <= InOrder || null == m_WeaponTVObj[InOrder] ) {
			return;
		}

		// Maybe Switch Weapon.
		if( GetCurWeaponOrder() == InOrder ) {
			// Do Recover
			m_WeaponTVObj[InOrder].SetActive(true);
			return;
		}
		
		// Animation.
		if( IsPlayingBeShot() ) {
			// Clips are stopped before the slot changes, since their names depend on the current
			// weapon tag.
			StopAnimation("Rcl" + GetUpperTagByCurWeapon());
		}
		GetBTData().m_StateBeShot = false;

		// Animation.
		if( IsPlayingFireAny() ) {
			StopFireAll();
		}
		
		if( IsPlayingReloadAny() ) {
			StopReloadAll();
		}
		
		// Do Change.
		if( null != m_WeaponTVObj[GetCurWeaponOrder()] ) {
			m_WeaponTVObj[GetCurWeaponOrder()].SetActive(false);
		}
		
		m_WeaponTVObj[InOrder].SetActive(true);
		// Moves the weapon from its hidden loading position to its hand position.
		m_WeaponTVObj[InOrder].transform.localPosition = WeaponPVManager.Instance.GetLocalPosition( m_WeaponTV[InOrder].m_WeaponIndex,  false, IsWoman );
		
		SetCurWeaponOrder(InOrder);
        
		// Set to State
		// Notify : Automatic Go to Idle State.
		if( (int)EquipmentType.MELEE == GetCurWeaponOrder() ) {
			// Melee goes straight into the fire state with no select clip; every other slot plays
			// its select clip first.
			GetBTData().m_StateFire = true;
		}
        else {
			GetBTData().SetStateSelect(true);
		}

		// Lower Animation
		float rate = WeaponPVManager.Instance.GetWeightRateLowerAnim( m_WeaponTV[InOrder].m_WeaponIndex );
		// The lower-body play speed is scaled by the new weapon's weight rate.
		m_AnimationSet.SetSpeedAllLower(rate);
	}
	
	/// <summary>
	/// Any fire clip already running is stopped before the pre-fire state is raised, so the tree
	/// can start the pre-fire clip again.
	/// </summary>
	public void OnPreFire()
	{
		if( null == GetBTData() ) {
			return;
		}

		// 대장경 방탄에서 공격을 시작하면 StopFireAll이 없으면 한번 이동 후 재시작하지 않는다.
		if( IsPlayingFireAny() ) {
			StopFireAll();
		}
		
		GetBTData().m_StatePreFire = true;
	}
	
	public void OnFire()
	{
		if( null == GetBTData() ) {
			return;
		}
		
		if( IsPlayingFireAny() ) {
			StopFireAll();
		}
		
		// Throw
		if( (int)EquipmentType.THROW == GetCurWeaponOrder() ) {
			// A throw weapon skips straight to the post-fire phase; every other weapon enters the
			// main fire phase.
			GetBTData().m_StatePreFire = false;
			GetBTData().m_StateFire = false;
			GetBTData().m_StatePostFire = true;
		} else {
			GetBTData().m_StatePreFire = false;
			GetBTData().m_StateFire = true;
			GetBTData().m_StatePostFire = false;
		}
	}

	/// <summary>
	/// A melee swing starts only when the melee slot is held and no fire clip is running, so
	/// repeated swing events do not restart a swing.
	/// </summary>
	public void OnCut()
	{
		if( null == GetBTData() || (int)EquipmentType.MELEE != GetCurWeaponOrder() ) {
			return;
		}
		
		if( IsPlayingFireAny() ) {
			return;
		}
		
		GetBTData().m_StatePreFire = false;
		GetBTData().m_StateFire = true;
		GetBTData().m_StatePostFire = false;
	}
	
	public void OnReload()
	{
		if( null == GetBTData() ) {
			return;
		}

		// Reloading cancels firing in both the state flags and the playing clips, so the reload
		// branch is not left behind fire branches that come earlier in the tree.
		if( IsPlayingFireAny() || GetBTData().IsStateFireAny() ) {
			GetBTData().ResetFireAll();

			StopFireAll();
		}
		
		GetBTData().m_StateReload = true;		
	}
	
	/// <summary>
	/// Clears all three reload states and stops every reload clip under the current weapon tag.
	/// </summary>
	public override void DoneReload()
	{
		if( null == GetBTData() ) {
			return;
		}

		GetBTData().m_StatePreReload = false;
		GetBTData().m_StateReload = false;
		GetBTData().m_StatePostReload = false;
		
		StopReloadAll();
	}
}

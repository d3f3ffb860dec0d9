/*
 * Holds one weapon's settings, including asset names, lobby, battle and sprint transforms,
 * animation rates, damage, ammo, field-of-view, spread ("perturb"), recoil shaking and bouncing
 * values. It has no methods, so every field keeps the initializer default shown here until other
 * code assigns it. The transform fields are two-element arrays, so any code that reads them by
 * index expects exactly two slots.
 */
using UnityEngine;

public class WeaponPVData
{
	public int m_Index;

	public int m_AnimationSet;

	public int m_NameIndex;

	public string m_PrefabName = string.Empty;

	public string m_MaterialName = string.Empty;

	public string m_SkinName = string.Empty;

	public string m_SilhouetteName = string.Empty;

	public string m_ThumbnailFolder = string.Empty;

	/// <summary>
	/// The default is the LAST member of WeaponType until a real type is assigned.
	/// </summary>
	public WeaponType m_WeaponType = WeaponType.LAST;

	public string m_UpperTag = string.Empty;

	public string m_MuzzleTV = string.Empty;

	/// <summary>
	/// Each transform array starts with two zero vectors or two identity rotations, so reading
	/// index 0 or 1 is in range even before any data is loaded.
	/// </summary>
	public Vector3[] m_LobbyPosition = new Vector3[]
	{
		Vector3.zero,
		Vector3.zero
	};

	public Vector3[] m_LobbyRotation = new Vector3[]
	{
		Vector3.zero,
		Vector3.zero
	};

	public Quaternion[] m_qLobbyRotation = new Quaternion[]
	{
		Quaternion.identity,
		Quaternion.identity
	};

	public Vector3[] m_BattlePosition = new Vector3[]
	{
		Vector3.zero,
		Vector3.zero
	};

	public Vector3[] m_BattleRotation = new Vector3[]
	{
		Vector3.zero,
		Vector3.zero
	};

	public Quaternion[] m_qBattleRotation = new Quaternion[]
	{
		Quaternion.identity,
		Quaternion.identity
	};

	/// <summary>
	/// The rate fields all default to 1, so they have no scaling effect until they are set.
	/// </summary>
	public float m_WeightRate = 1f;

	public float m_WeightRateLowerAnim = 1f;

	public float m_FireReturnRate = 1f;

	public float m_FireRate = 1f;

	public float m_SelectRate = 1f;

	public float m_ReloadRate = 1f;

	public float m_IdleRate = 1f;

	public int m_Damage = 1;

	/// <summary>
	/// The three components hold separate damage values, which default to 5, 10 and 20.
	/// </summary>
	public Vector3 m_RangedDamage = new Vector3(5f, 10f, 20f);

	public int m_MaxAmmo = 10;

	public int m_MaxClipAmmo = 3;

	public int m_Pellet = 1;

	/// <summary>
	/// Min and max FOV both default to 40, which makes the range a single value until they are set.
	/// </summary>
	public float m_MinFOV = 40f;

	public float m_MaxFOV = 40f;

	public float m_MaxPerturb = 32f;

	public float m_IncrPerturb = 1f;

	public float m_DecrPerturb = 1f;

	public float m_MovePerturb = 5f;

	public float m_CrouchPerturb = 5f;

	public float m_JumpPerturb = 10f;

	/// <summary>
	/// Perturb defaults run from 0 (min) up to 32 (max), with step values of 1 for increase and
	/// decrease.
	/// </summary>
	public float m_MinPerturb = 0f;

	public Vector3 m_MaxFireShaking = Vector3.one;

	public Vector3 m_MinFireShaking = Vector3.one;

	public float m_FireShakingBackSpeed = 10f;

	public float m_UIAccuracy;

	public float m_UIRecoil;

	public float m_UIFireSpeed;

	public float m_UIWeight;

	public float m_CrosshairGapRate = 0.1f;

	public Vector3[] m_SprinterPos = new Vector3[]
	{
		Vector3.zero,
		Vector3.zero
	};

	public Quaternion[] m_SprinterRot = new Quaternion[]
	{
		Quaternion.identity,
		Quaternion.identity
	};

	public float m_FireBouncingUpSpeed = 150f;

	public float m_FireBouncingSideSpeed = 150f;

	public float m_FireBouncingUpLimit = 7f;

	public float m_FireBouncingSideLimit = 7f;

	public float m_FireBouncingBackSpeedMin = 100f;

	/// <summary>
	/// The bounce-back speed defaults run from 100 up to 900, with a multiplier of 34.
	/// </summary>
	public float m_FireBouncingBackSpeedMax = 900f;

	public float m_FireBouncingBackSpeedMulti = 34f;
}

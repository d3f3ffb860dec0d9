/*
 * Holds one zombie type's tuning values. The field initializers serve as defaults until
 * `ZombieInfoManager.LoadScript` overwrites them from a script row. `GetRevivalTime` draws a
 * random delay from the y and z parts of `m_RevivalTime`.
 */
using UnityEngine;

public class ZombieInfoData
{
	public int		m_Index							= 0;
	public int		m_ModelIndex					= 0;
	
	public int		m_Grade							= 1;
	public int		m_BaseHealth					= int.MaxValue;
	public float	m_WalkSpeed						= 3.0f;
	public float	m_WalkAnimRate					= 1.0f;
	public float	m_RunSpeed						= 6.0f;
	public float	m_RunAnimRate					= 1.0f;
	public float	m_RespawnSpeedRate				= 1.3f;
	public bool		m_Offensive						= false;
	public bool		m_Explosion						= false;
	public bool		m_ShowRecoil					= true;
	public float	m_SearchRange					= 3.0f;
	public float	m_AttackRange					= 2.0f;
	public float	m_BoomRange						= 2.0f;
	public int		m_Damage						= 100;
	public float	m_RespawnShield					= 0.25f;
	public int		m_RevivalCount					= 0;
	public Vector3	m_RevivalTime					= Vector3.zero;
	
	public float	m_ReadyExplosionTime			= 3.0f;

	public float GetRevivalTime()
	{
		// Uses z as the lower bound and y as the upper bound, and ignores x. For example, (0, 10,
		// 5) gives a float from 5 to 10. With the default of zero, it always gives 0.
		return Random.Range( m_RevivalTime.z, m_RevivalTime.y );
	}	
}

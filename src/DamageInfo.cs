/*
 * Plain data component: an Actor reference, a head flag and a rate that defaults to 1.
 */
using UnityEngine;

public class DamageInfo : MonoBehaviour
{
	public Actor	m_Actor		= null;
	public bool		m_IsHead	= false;
	public float	m_DamageRate = 1.0f;
}

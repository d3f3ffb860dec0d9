/*
 * Drives a weapon's muzzle flash and tracer effect. SetMuzzleFX caches the flash component and its
 * child particle system; OnOffMuzzleFX shows it for a lifetime that Update counts down before
 * switching it off; DoTracer spawns a pooled tracer toward the first raycast hit and may play a
 * passing sound for the player.
 */
using UnityEngine;

public class WeaponTV : MonoBehaviour 
{
	[HideInInspector] public int			m_WeaponIndex	= 0;

	private MuzzleFX						m_MuzzleFX		= null;
	private ParticleSystem					m_ParticleSystem= null;
	private float							m_LifeTime		= 0f;

	[HideInInspector] public string			m_UpperTag		= "R";

	void OnDestroy()
	{
		m_MuzzleFX		= null;
		m_ParticleSystem= null;
	}
	
	public void SetMuzzleFX(GameObject InMuzzleFX)
	{
		if(null != InMuzzleFX)
		{
			m_MuzzleFX		= InMuzzleFX.GetComponent<MuzzleFX>();
			m_ParticleSystem= m_MuzzleFX.GetComponentInChildren<ParticleSystem>();
		}
	}

	public void OnOffMuzzleFX(bool InOn, float InLifeTime)
	{
		if(null != m_MuzzleFX)
		{
			m_MuzzleFX.gameObject.SetActive(InOn);

			m_LifeTime		= InLifeTime;

			if(null != m_ParticleSystem)
			{
				// Simulate restarts the particles and advances them by the lifetime in seconds.
				if(true == InOn)
					m_ParticleSystem.Simulate(m_LifeTime, true, true);
				else
					m_ParticleSystem.Stop();
			}
		}
	}
	
	public void DoTracer()
	{
		if(null == m_MuzzleFX)
			return;

		// The tracer starts a random 0 to 2 units ahead of the muzzle and aims 1000 units ahead
		// unless the ray hits something first.
		Vector3 SpawnPosition	= m_MuzzleFX.transform.position + m_MuzzleFX.transform.forward * Random.value * 2f;
		Vector3 SpawnDirection	= m_MuzzleFX.transform.forward;
		Vector3 RayTargetPosition	= m_MuzzleFX.transform.position + m_MuzzleFX.transform.forward * 1000f;
		RaycastHit InRaycast;
		if(true == Physics.Raycast(SpawnPosition, SpawnDirection, out InRaycast))
			RayTargetPosition		= InRaycast.point;

		GameObject pTracerObj	= CachedManager.Instance.Show("FX", "Tracer", SpawnPosition, SpawnDirection, new Vector3(1f, 1f, 0.5f));
		if(null != pTracerObj)
		{
			TracerFX InTracerFX	= pTracerObj.GetComponent<TracerFX>();
			if(null != InTracerFX)
				InTracerFX.Set(SpawnPosition, RayTargetPosition);
		}

		Player InPlayer	= ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != InPlayer)
		{
			Vector3 vecDir	= (InPlayer.transform.position - m_MuzzleFX.transform.position).normalized;
			// 0.7071 is the cosine of 45 degrees, so the sound plays only when the player lies
			// within 45 degrees of the muzzle direction; Random.Range with ints picks one of
			// "trajectory0" to "trajectory7".
			if(0.7071f < Vector3.Dot(m_MuzzleFX.transform.forward, vecDir))
				InPlayer.PlaySound("trajectory" + Random.Range(0, 8).ToString(), -1);
		}
	}

	void Update()
	{
		if(null != m_MuzzleFX && 0f < m_LifeTime)
		{
			m_LifeTime			-= Time.deltaTime;

			// Switching off also resets the lifetime to 0, so the countdown stops after one
			// shutdown.
			if(0f >= m_LifeTime)
				OnOffMuzzleFX(false, 0f);
		}
	}
}

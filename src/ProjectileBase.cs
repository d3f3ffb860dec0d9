using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thrown grenade. It flies under gravity and air resistance until it touches something, and
/// explodes when CachedManager ends its life. Only the thrower's copy deals damage: zombies at
/// once, other players through a Hit message, less the farther they are.
/// </summary>
public class ProjectileBase : MonoBehaviour
{
	private const float c_GRAVITY = 9.8f;
	private const float c_RANGE = 5f;

	private Vector3 m_Velocity = Vector3.zero;
	private float m_Resist = 0f;
	private float m_Damage = 0f;
	private bool m_Owner = false;
	private bool m_Flying = false;
	private TeamType m_Team = TeamType.LAST;

	public void Set(Vector3 InDir, float InForce, float InResist, float InDamage, bool InOwner)
	{
		m_Velocity = InDir.normalized * InForce;
		m_Resist = InResist;
		m_Damage = InDamage;
		m_Owner = InOwner;
		m_Flying = true;
	}

	public void SetTeamType(TeamType InTeam)
	{
		m_Team = InTeam;
	}

	void Update()
	{
		if (false == m_Flying)
			return;

		float dt = Time.deltaTime;
		m_Velocity.y -= c_GRAVITY * dt;
		m_Velocity *= Mathf.Max(0f, 1f - m_Resist * dt);

		Vector3 step = m_Velocity * dt;
		RaycastHit hit;
		if (0f < step.magnitude && Physics.Raycast(transform.position, step.normalized, out hit, step.magnitude))
		{
			// Comes to rest where it lands.
			transform.position = hit.point;
			m_Flying = false;
			return;
		}

		transform.position += step;
	}

	public void OnInactive()
	{
		m_Flying = false;
		Vector3 pos = transform.position;
		CachedManager.Instance.Show("FX", "Explosion", pos, Vector3.up, Vector3.one);
		if (OptionData.Instance.GetPlayFXSound())
			CachedManager.Instance.Show("WAV", "ExplosionSound", pos, Vector3.up, Vector3.one * 2f);

		if (false == m_Owner)
			return;

		List<Zombie> zombies = ClassSingleton<ZombieManager>.Instance.GetListZombies();
		if (null != zombies)
		{
			foreach (Zombie z in zombies)
			{
				if (null == z || z.IsInDead())
					continue;
				int damage = GetDamage(pos, z.GetWorldPosition());
				if (0 < damage)
					z.ApplyDamage(damage, false);
			}
		}

		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		Nettention.Proud.HostID[] hosts = MultiManager.Instance.GetOtherHostID(false);
		if (null == player || null == hosts)
			return;

		bool all = ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch);
		foreach (Nettention.Proud.HostID host in hosts)
		{
			Character c = MultiManager.Instance.GetCharacterByHostID((int)host);
			if (null == c || c.IsInDead() || (false == all && c.TeamType == m_Team))
				continue;

			Vector3 target = c.GetWorldPosition();
			int damage = GetDamage(pos, target);
			if (0 < damage)
			{
				c.DoHit(player.HostID, false, target, Vector3.up);
				player.SendHit(c.HostID, damage, false, (int)EquipmentType.Throw, (target - pos).normalized, target);
			}
		}
	}

	/// <summary>
	/// Full damage at the centre falling to half at the edge of the range, 0 outside it.
	/// </summary>
	private int GetDamage(Vector3 InCenter, Vector3 InTarget)
	{
		float distance = (InTarget - InCenter).magnitude;
		if (c_RANGE < distance)
			return 0;
		return (int)(m_Damage * (1f - 0.5f * distance / c_RANGE));
	}
}

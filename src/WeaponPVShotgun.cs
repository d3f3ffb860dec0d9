using UnityEngine;

/// <summary>
/// Pump shotgun view: one shot per press, reloads shell by shell (pre-reload, one shell per reload
/// clip until full, post-reload), pellets leave small gun holes.
/// </summary>
public class WeaponPVShotgun : WeaponPVBase
{
	protected override void InitBTRoot( Player InPlayer )
	{
		m_Player = InPlayer;
		m_BTAnimRoot = InPlayer.MakeWeaponBT( true );
	}

	/// <summary>
	/// Same checks as the base, but the reload starts at its pre-reload step.
	/// </summary>
	public override void DoReload()
	{
		if ( null == m_Player || null == m_Player.GetBTData() || m_Player.GetBTData().IsStateReloadAny() )
		{
			return;
		}

		if ( m_Player.IsNoAmmoByCurWeaponOrder() || m_Player.IsFullAmmoByCurWeaponOrder() || m_Player.IsNoMaxAmmoByCurWeaponOrder() )
		{
			return;
		}

		m_Player.GetBTData().m_StatePreReload = true;
		m_Player.StopFireAll();
	}

	public override bool IsOneShot()
	{
		return true;
	}

	public override Vector3 GetGunHoleScale()
	{
		return Vector3.one * 0.5f;
	}
}

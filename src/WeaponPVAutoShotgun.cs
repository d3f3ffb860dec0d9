using UnityEngine;

/// <summary>
/// Automatic shotgun view: magazine reload, pellets leave small gun holes.
/// </summary>
public class WeaponPVAutoShotgun : WeaponPVBase
{
	protected override void InitBTRoot( Player InPlayer )
	{
		m_Player = InPlayer;
		m_BTAnimRoot = InPlayer.MakeWeaponBT( false );
	}

	public override Vector3 GetGunHoleScale()
	{
		return Vector3.one * 0.5f;
	}

	protected override void PostFireKey()
	{
		m_KeyPostFire = true;
	}
}

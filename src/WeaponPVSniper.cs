/// <summary>
/// Bolt-action sniper view: one shot per press through a scope that drops after each shot, no
/// crosshair, no auto-fire.
/// </summary>
public class WeaponPVSniper : WeaponPVBase
{
	protected override void InitBTRoot( Player InPlayer )
	{
		m_Player = InPlayer;
		m_BTAnimRoot = InPlayer.MakeWeaponBT( false );
	}

	public override bool IsCrosshairVisible()
	{
		return false;
	}

	public override bool IsOneShot()
	{
		return true;
	}

	public override bool IsEnableZooming()
	{
		return true;
	}

	public override bool IsEnableScope()
	{
		return true;
	}

	public override bool IsEnableAutoFire()
	{
		return false;
	}
}

/// <summary>
/// Semi-automatic sniper view: scoped zoom that stays on while firing, no crosshair.
/// </summary>
public class WeaponPVAutoSniper : WeaponPVBase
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

	public override bool IsEnableZooming()
	{
		return true;
	}

	public override bool IsEnableScope()
	{
		return true;
	}

	public override bool IsReleasedScopeInFiring()
	{
		return false;
	}

	protected override void PostFireKey()
	{
		m_KeyPostFire = true;
	}
}

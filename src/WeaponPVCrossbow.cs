/// <summary>
/// Crossbow view: one bolt per press through a scope that drops after the shot; bolts raise no
/// sparks and the auto-fire option does not apply.
/// </summary>
public class WeaponPVCrossbow : WeaponPVBase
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

	public override bool IsShowSpark()
	{
		return false;
	}
}

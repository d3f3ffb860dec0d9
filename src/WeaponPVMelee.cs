/// <summary>
/// Knife view: needs no ammo and no reload, reaches two metres, shows a dot instead of the
/// crosshair, and neither sparks nor shakes the camera.
/// </summary>
public class WeaponPVMelee : WeaponPVBase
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

	public override bool IsCrossDotVisible()
	{
		return true;
	}

	public override bool CheckFiredShaking()
	{
		return false;
	}

	public override int GetConsumedAmmo()
	{
		return 0;
	}

	public override bool HasReload()
	{
		return false;
	}

	public override float GetRange()
	{
		return 2.0f;
	}

	public override bool IsShowSpark()
	{
		return false;
	}
}

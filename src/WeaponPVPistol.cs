/// <summary>
/// Pistol view: one shot per press.
/// </summary>
public class WeaponPVPistol : WeaponPVBase
{
	protected override void InitBTRoot( Player InPlayer )
	{
		m_Player = InPlayer;
		m_BTAnimRoot = InPlayer.MakeWeaponBT( false );
	}

	public override bool IsOneShot()
	{
		return true;
	}
}

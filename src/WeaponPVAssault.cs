/// <summary>
/// Assault rifle view: automatic magazine weapon with zoom; a post-fire key lets the next shot cut
/// the fire clip short.
/// </summary>
public class WeaponPVAssault : WeaponPVBase
{
	protected override void InitBTRoot( Player InPlayer )
	{
		m_Player = InPlayer;
		m_BTAnimRoot = InPlayer.MakeWeaponBT( false );
	}

	public override bool IsEnableZooming()
	{
		return true;
	}

	protected override void PostFireKey()
	{
		m_KeyPostFire = true;
	}
}

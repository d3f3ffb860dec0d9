/// <summary>
/// Crossbow view: shoots like the bolt-action sniper, one bolt per press through a scope that
/// drops after the shot, but bolts raise no sparks.
/// </summary>
public class WeaponPVCrossbow : WeaponPVSniper
{
	public override bool IsShowSpark()
	{
		return false;
	}
}

/// <summary>
/// Grenade view: pressing pulls the pin and holds, releasing throws. After the throw the next
/// grenade comes from the reserve at once; with none left the primary is taken up again.
/// </summary>
public class WeaponPVGrenade : WeaponPVBase
{
	protected override void InitBTRoot( Player InPlayer )
	{
		m_Player = InPlayer;

		// Branches are tried from top to bottom. Each one starts with a state check, so the branch
		// of the current state runs and BTPlayIdle at the end is the fallback.
		BTTask root = new BTSelector();
		// While the player is dead, this branch ends the tick before any weapon animation plays.
		root.Add( new BTCheckStateDeath( InPlayer ) ).Add( new BTTrue() );

		BTTask select = root.Add( new BTCheckStateSelect( InPlayer ) ).AddSelector();
		BTTask selectDone = select.Add( new BTCheckDoneSelect( InPlayer ) ).AddSequence();
		selectDone.Add( new BTStopSelect( InPlayer ) );
		selectDone.Add( new BTResetState( InPlayer ) );
		selectDone.Add( new BTRestartIdle( InPlayer ) );
		select.Add( new BTPlaySelect( InPlayer ) );

		// Pin pulled: the pose holds until the button is released.
		BTTask preFire = root.Add( new BTCheckStatePreFire( InPlayer ) ).AddSelector();
		preFire.Add( new BTCheckDonePreFire( InPlayer ) ).AddTrue();
		preFire.Add( new BTPlayPreFire( InPlayer ) );

		BTTask fire = root.Add( new BTCheckStateFire( InPlayer ) ).AddSelector();
		// When the throw clip finishes, the fire flag gives way to post-fire.
		BTTask fireDone = fire.Add( new BTCheckDoneFire( InPlayer ) ).AddSequence();
		fireDone.Add( new BTStopFire( InPlayer ) );
		fireDone.Add( new BTChangeStatePostFire( InPlayer ) );
		fire.Add( new BTPlayFire( InPlayer ) );

		BTTask postFire = root.Add( new BTCheckStatePostFire( InPlayer ) ).AddSelector();
		BTTask postDone = postFire.Add( new BTCheckDonePostFire( InPlayer ) ).AddSequence();
		postDone.Add( new BTStopPostFire( InPlayer ) );
		postDone.Add( new BTResetState( InPlayer ) );
		// Refilling comes before the ammo check below, which then picks between going back to the
		// primary and restarting idle.
		postDone.Add( new BTRechargeClipAmmo( InPlayer ) );
		BTTask next = postDone.AddSelector();
		next.Add( new BTCheckNoAmmo( InPlayer ) ).Add( new BTEventChangeWeaponPrimary( InPlayer ) );
		next.Add( new BTRestartIdle( InPlayer ) );
		postFire.Add( new BTPlayPostFire( InPlayer ) );

		root.Add( new BTPlayIdle( InPlayer ) );
		m_BTAnimRoot = root;
	}

	public override void DoFireDown()
	{
		// A press is ignored while any fire state runs or the clip is empty, so pressing during a
		// throw cannot start another.
		if ( null == m_Player || null == m_Player.GetBTData() || m_Player.GetBTData().IsStateFireAny() || m_Player.IsNoClipAmmoByCurWeaponOrder() )
		{
			return;
		}

		m_Player.GetBTData().m_StatePreFire = true;
	}

	public override void DoFireUp()
	{
		// Only a release that follows an accepted press throws.
		if ( null == m_Player || null == m_Player.GetBTData() || false == m_Player.GetBTData().m_StatePreFire )
		{
			return;
		}

		// Clearing pre-fire and setting fire moves the tree from the held pose to the throw
		// branch.
		m_Player.GetBTData().m_StatePreFire = false;
		m_Player.GetBTData().m_StateFire = true;
	}

	/// <summary>
	/// There is no reload step; the next grenade comes through BTRechargeClipAmmo after the throw.
	/// </summary>
	public override bool HasReload()
	{
		return false;
	}

	public override bool IsOneShot()
	{
		return true;
	}

	public override bool IsEnableAutoFire()
	{
		return false;
	}

	public override bool CheckFiredShaking()
	{
		return false;
	}

	protected override void SelectPinOutSoundKey()
	{
		if ( null != m_Player )
		{
			m_Player.PlayWeaponSound( "pinout", 0.0f, false, true, true );
		}
	}
}

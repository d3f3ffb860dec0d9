/*
 * Behaviour-tree leaf tasks that drive an actor through its fire, reload and weapon-change steps,
 * each task wrapping one or a few calls on the actor returned by GetActor. They fall into three
 * kinds: action tasks that call an actor method and return true, state tasks that rewrite phase
 * flags in the actor's BT data, and check tasks that test a condition and pick between Perform(0)
 * and base.Perform(). Every Perform returns false at once when there is no actor, and many also do
 * so when the actor has no BT data. The state tasks set the flags that the check tasks read later,
 * so a tree can tell which pre, main or post phase an actor is in.
 */
using UnityEngine;


public class BTPlayPostReload : BTTaskActor
{
    /// <summary>
    /// The argument goes unchanged to BTTaskActor, and each constructor below does the same.
    /// </summary>
    public BTPlayPostReload(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }
        // Calls PlayPostReload each time, with no check of whether it is already playing.
        GetActor().PlayPostReload();
        return true;
    }
}

public class BTStopPostReload : BTTaskActor
{
    public BTStopPostReload(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        // Both calls run on every Perform, and DoneReload always comes before StopPostReload.
        GetActor().DoneReload();
        GetActor().StopPostReload();

        return true;
    }
}

public class BTChangeStatePreReload : BTTaskActor
{
    public BTChangeStatePreReload(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }
        // Sets exactly one of the three reload phase flags to true and clears the other two. The
        // sibling tasks write the other two combinations, so after any of them runs only one
        // reload phase is marked.
        GetActor().GetBTData().m_StatePreReload   = true;
        GetActor().GetBTData().m_StateReload      = false;
        GetActor().GetBTData().m_StatePostReload  = false;

        return true;
    }
}

public class BTChangeStateReload : BTTaskActor
{
    public BTChangeStateReload(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }
        // Marks the main reload phase, for example moving from pre-reload (true, false, false) to
        // (false, true, false).
        GetActor().GetBTData().m_StatePreReload = false;
        GetActor().GetBTData().m_StateReload = true;
        GetActor().GetBTData().m_StatePostReload = false;

        return true;
    }
}

public class BTChangeStatePostReload : BTTaskActor
{
    public BTChangeStatePostReload(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Marks the post-reload phase and clears the pre and main flags.
        GetActor().GetBTData().m_StatePreReload     = false;
        GetActor().GetBTData().m_StateReload        = false;
        GetActor().GetBTData().m_StatePostReload    = true;

        return true;
    }
}

public class BTRechargeClipAmmo : BTTaskActor
{
    public BTRechargeClipAmmo(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }
        // Uses the parameterless overload, and the actor decides how much to refill.
        GetActor().RechargeClipAmmo();
        return true;
    }
}

public class BTRechargeClipAmmoOne : BTTaskActor
{
    public BTRechargeClipAmmoOne(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }
        // Passes 1 explicitly, unlike the parameterless call in BTRechargeClipAmmo.
        GetActor().RechargeClipAmmo(1);
        return true;
    }
}

public class BTCheckStateFire : BTTaskActor
{
    public BTCheckStateFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // The check pattern goes to Perform(0) when the flag is set and otherwise falls through to
        // the base class. What each path returns comes from BTTaskActor.
        if (GetActor().GetBTData().m_StateFire)
        {
            return Perform(0);
        }
        return base.Perform();
    }
}
public class BTCheckDoneFire : BTTaskActor
{
    public BTCheckDoneFire(object InObj) : base(InObj)
    {
    }


    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        // Unlike the flag checks, this asks the actor directly, so it does not need BT data.
        if (GetActor().IsDoneFire())
        {
            return Perform(0);
        }
        return base.Perform();
    }
}

public class BTPlayFire : BTTaskActor
{
    public BTPlayFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        // DoFire runs only when fire is not already playing, so repeated ticks during the fire
        // animation trigger it once. PlayFire is still called on every tick.
        if ( !GetActor().IsPlayingFire() )
        {
            GetActor().DoFire();
        }

        GetActor().PlayFire();

        return true;
    }
}

public class BTStopFire : BTTaskActor
{
    public BTStopFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // The BT data guard above applies even though only the actor is used here.
        GetActor().StopFire();
        return true;
    }
}

public class BTCheckStatePreFire : BTTaskActor
{
	public BTCheckStatePreFire(object InObj) : base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor() || GetActor().GetBTData() == null)
		{
			return false;
		}

		// Tests the pre-fire flag that BTChangeStateFire and BTChangeStatePostFire clear.
		if (GetActor().GetBTData().m_StatePreFire)
		{
			return Perform(0);
		}
		return base.Perform();
	}
}
public class BTCheckDonePreFire : BTTaskActor
{
    public BTCheckDonePreFire(object InObj) : base(InObj)
    {
    }


    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        // Asks the actor whether pre-fire has finished, for trees that wait on it.
        if (GetActor().IsDonePreFire())
        {
            return Perform(0);
        }
        return base.Perform();
    }
}

public class BTPlayPreFire : BTTaskActor
{
    public BTPlayPreFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Same guard as BTPlayFire: DoPreFire runs only when pre-fire is not already playing, and
        // PlayPreFire runs on every tick.
        if (!GetActor().IsPlayingPreFire())
        {
			GetActor().DoPreFire();
        }

        GetActor().PlayPreFire();

        return true;
    }
}

public class BTStopPreFire : BTTaskActor
{
    public BTStopPreFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }


        GetActor().StopPreFire();

        return true;
    }
}

public class BTChangeStateFire : BTTaskActor
{
    public BTChangeStateFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Moves the fire phase flags to main fire, leaving only m_StateFire true.
        GetActor().GetBTData().m_StatePreFire  = false;
		GetActor().GetBTData().m_StateFire      = true;
		GetActor().GetBTData().m_StatePostFire = false;

        return true;
    }
}

public class BTChangeStatePostFire : BTTaskActor
{
    public BTChangeStatePostFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {

        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }
        // Moves to the post-fire phase and clears the pre and main fire flags.
        GetActor().GetBTData().m_StatePreFire   = false;
		GetActor().GetBTData().m_StateFire       = false;
        GetActor().GetBTData().m_StatePostFire   = true;

        return true;
    }
}


public class BTCheckStatePostFire : BTTaskActor
{
	public BTCheckStatePostFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Reads the flag that BTChangeStatePostFire sets.
        if (GetActor().GetBTData().m_StatePostFire)
        {
            return Perform(0);
        }
        return base.Perform();
    }
}

public class BTCheckDonePostFire : BTTaskActor
{
    public BTCheckDonePostFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        // Goes to Perform(0) once the actor reports that post-fire is done.
        if (GetActor().IsDonePostFire())
        {
            return Perform(0);
        }

        return base.Perform();
    }
}

public class BTPlayPostFire : BTTaskActor
{
    public BTPlayPostFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        // Unlike BTPlayFire and BTPlayPreFire, there is no playing check and no Do call before
        // Play here.
        GetActor().PlayPostFire();

        return true;
    }
}

public class BTStopPostFire : BTTaskActor
{
    public BTStopPostFire(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

		GetActor().StopPostFire();

        return true;
    }
}




public class BTStopFireAll : BTTaskActor
{
	public BTStopFireAll(object InObj) : base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor() || GetActor().GetBTData() == null)
		{
			return false;
		}

		// Stops all three fire phases in order, whichever one is active, so one task can end the
		// fire sequence from any phase.
		GetActor().StopPreFire();
		GetActor().StopFire();
		GetActor().StopPostFire();

		return true;
	}
}

public class BTPlayFireGrenade : BTTaskActor
{
    public BTPlayFireGrenade(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

		// Calls PlayFire alone, skipping both the IsPlayingFire check and the DoFire call that
		// BTPlayFire makes.
		GetActor().PlayFire();

        return true;
    }
}

public class BTCheckFullAmmo : BTTaskActor
{
	public BTCheckFullAmmo(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
		if (null == GetActor())
		{
			return false;
		}

		// In observer mode the task returns false before either ammo test, so neither Perform(0)
		// nor base.Perform() runs.
		if (GetActor().IsObserverMode())
		{
			return false;
		}

		// A weapon counts as full either when it is full or when it has no maximum. So a weapon
		// with no maximum always takes the Perform(0) branch, as a full one would.
		if (GetActor().IsFullAmmoByCurWeaponOrder() || GetActor().IsNoMaxAmmoByCurWeaponOrder())
        {
            return Perform(0);
        }
        return base.Perform();
    }
}

public class BTCheckNoAmmo : BTTaskActor
{
    public BTCheckNoAmmo(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
		if (null == GetActor())
		{
			return false;
		}

		// This has no observer-mode check, unlike BTCheckFullAmmo.
		if (GetActor().IsNoAmmoByCurWeaponOrder())
        {
            return Perform(0);
        }
        return base.Perform();
    }
}

public class BTChangeStateSelect : BTTaskActor
{
    public BTChangeStateSelect(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Goes through SetStateSelect rather than writing fields directly, so any side effects are
        // left to BTDataActor.
        GetActor().GetBTData().SetStateSelect(true);
        return true;
    }
}

public class BTEventChangeWeaponPrimary : BTTaskActor
{
    public BTEventChangeWeaponPrimary(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Records the event as a flag on the BT data and does not change weapons here. Whatever
        // reads the flag acts on it later.
        GetActor().GetBTData().AddFlag(BTDataActor.EventFlag.ChangeWeaponPrimary);
        return true;
    }
}

public class BTEventChangeWeaponPrev : BTTaskActor
{
    public BTEventChangeWeaponPrev(object InObj) : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == GetActor() || GetActor().GetBTData() == null)
        {
            return false;
        }

        // Same as BTEventChangeWeaponPrimary but adds ChangeWeaponPrev.
        GetActor().GetBTData().AddFlag(BTDataActor.EventFlag.ChangeWeaponPrev);

        return true;
    }
}

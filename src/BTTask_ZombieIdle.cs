/*
 * Behavior-tree nodes for a zombie's idle state and its reaction to being shot while idle. The
 * check calls Perform(0) once the idle hit reaction is done and base Perform otherwise. Action
 * nodes return true after their single actor or BT-data call, and false when the needed object is
 * missing.
 */
using BT;
using UnityEngine;

public class BTCheckDoneZombieIdleBeShot : BTTaskActor
{
	public BTCheckDoneZombieIdleBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// Only the actor is null-checked, because the question is answered by the actor and not by
		// its BT data.
		if (GetActor().IsDoneZombieIdleBeShot())
		{
			return Perform(0);
		}
		return base.Perform();
	}
}

public class BTPlayZombieIdleBeShot : BTTaskActor
{
	public BTPlayZombieIdleBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().PlayZombieIdleBeShot();
		return true;
	}
}

public class BTStopZombieIdleBeShot : BTTaskActor
{
	public BTStopZombieIdleBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().StopZombieIdleBeShot();
		return true;
	}
}

public class BTRestartZombieIdleBeShot : BTTaskActor
{
	public BTRestartZombieIdleBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// Stopping first means each restart begins the hit reaction from a stopped state instead
		// of calling play on one that may still be running.
		GetActor().StopZombieIdleBeShot();
		GetActor().PlayZombieIdleBeShot();
		return true;
	}
}

public class BTShuffleZombieIdleBeShot : BTTaskActor
{
	public BTShuffleZombieIdleBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		// Shuffling goes through the BT data, so both the actor and its BT data must exist for the
		// node to succeed.
		if (null == GetActor() || null == GetActor().GetBTData())
		{
			return false;
		}
		GetActor().GetBTData().ShuffleZombieIdleBeShot();
		return true;
	}
}

public class BTPlayZombieIdle : BTTaskActor
{
	public BTPlayZombieIdle(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().PlayZombieIdle();
		return true;
	}
}

public class BTRestartZombieIdle : BTTaskActor
{
	public BTRestartZombieIdle(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// The same stop-then-play order as the hit-reaction restart, applied to the plain idle
		// animation.
		GetActor().StopZombieIdle();
		GetActor().PlayZombieIdle();
		return true;
	}
}

public class BTStopZombieAll : BTTaskActor
{
	public BTStopZombieAll(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// StopAnimationAll is not tied to idle, so this node also halts walk, run or hit-reaction
		// animations on the actor.
		GetActor().StopAnimationAll();
		return true;
	}
}

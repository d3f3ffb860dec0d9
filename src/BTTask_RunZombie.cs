/*
 * Behavior-tree nodes for a zombie's run state. Check nodes call Perform(0) when their condition
 * holds and base Perform otherwise. Action nodes return true once their actor call is made, and
 * false when there is no actor. BTChangeStateFury calls SetStateFury(true) on the same BT data
 * whose m_StateFury field BTCheckStateFury reads.
 */
using BT;
using UnityEngine;

public class BTCheckStateFury : BTTaskActor
{
	public BTCheckStateFury(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		// The flag lives on the BT data, so a missing actor or BT data fails the node instead of
		// reaching base Perform.
		if (null == GetActor() || null == GetActor().GetBTData())
		{
			return false;
		}
		if (GetActor().GetBTData().m_StateFury)
		{
			return Perform(0);
		}
		return base.Perform();
	}
}

public class BTPlayZombieRun : BTTaskActor
{
	public BTPlayZombieRun(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().PlayZombieRun();
		return true;
	}
}

public class BTMoveZombieRun : BTTaskActor
{
	public BTMoveZombieRun(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().MoveZombieRun();
		return true;
	}
}

public class BTCheckDoneZombieRunBeShot : BTTaskActor
{
	public BTCheckDoneZombieRunBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		// Only the actor is checked here, because the query goes to the actor and not to its BT
		// data.
		if (null == GetActor())
		{
			return false;
		}
		if (GetActor().IsDoneZombieRunBeShot())
		{
			return Perform(0);
		}
		return base.Perform();
	}
}

public class BTPlayZombieRunBeShot : BTTaskActor
{
	public BTPlayZombieRunBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().PlayZombieRunBeShot();
		return true;
	}
}

public class BTStopZombieRunBeShot : BTTaskActor
{
	public BTStopZombieRunBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().StopZombieRunBeShot();
		return true;
	}
}

public class BTRestartZombieRun : BTTaskActor
{
	public BTRestartZombieRun(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// Stop comes before play, so the run is issued again from a stopped state rather than
		// layered on the current one.
		GetActor().StopZombieRun();
		GetActor().PlayZombieRun();
		return true;
	}
}

public class BTChangeStateFury : BTTaskActor
{
	public BTChangeStateFury(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		// Unlike the animation actions, this node needs BT data and fails when the actor has none.
		if (null == GetActor() || null == GetActor().GetBTData())
		{
			return false;
		}
		GetActor().GetBTData().SetStateFury(true);
		return true;
	}
}

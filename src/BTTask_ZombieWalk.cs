/*
 * Behavior-tree nodes for a zombie's walk state and its reaction to being shot while walking. The
 * check calls Perform(0) once the walk hit reaction is done and base Perform otherwise. Actions
 * return true after their actor call, and false when there is no actor.
 */
using BT;
using UnityEngine;

public class BTPlayZombieWalk : BTTaskActor
{
	public BTPlayZombieWalk(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().PlayZombieWalk();
		return true;
	}
}

public class BTMoveZombieWalk : BTTaskActor
{
	public BTMoveZombieWalk(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().MoveZombieWalk();
		return true;
	}
}

public class BTCheckDoneZombieWalkBeShot : BTTaskActor
{
	public BTCheckDoneZombieWalkBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// This reads only actor state, so a missing BT data does not fail this check.
		if (GetActor().IsDoneZombieWalkBeShot())
		{
			return Perform(0);
		}
		return base.Perform();
	}
}

public class BTPlayZombieWalkBeShot : BTTaskActor
{
	public BTPlayZombieWalkBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		GetActor().PlayZombieWalkBeShot();
		return true;
	}
}

public class BTStopZombieWalkBeShot : BTTaskActor
{
	public BTStopZombieWalkBeShot(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// This stops only the walk hit reaction; it does not resume walking.
		GetActor().StopZombieWalkBeShot();
		return true;
	}
}

public class BTRestartZombieWalk : BTTaskActor
{
	public BTRestartZombieWalk(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor())
		{
			return false;
		}
		// Stop precedes play so the walk is started again from a stopped state rather than played
		// on top of itself.
		GetActor().StopZombieWalk();
		GetActor().PlayZombieWalk();
		return true;
	}
}

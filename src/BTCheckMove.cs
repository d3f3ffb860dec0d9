/*
 * Fails without an actor or its BT data; calls Perform(0) when a next path exists, otherwise base
 * Perform.
 */
using BT;
using UnityEngine;

public class BTCheckMove : BTTaskActor
{
	public BTCheckMove(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor() || null == GetActor().GetBTData())
		{
			return false;
		}
		if (GetActor().HasNextPath())
		{
			return Perform(0);
		}
		return base.Perform();
	}
}

/*
 * Fails without an actor or its BT data; calls Perform(0) while the actor is offensive, otherwise
 * base Perform.
 */
using BT;
using UnityEngine;

public class BTCheckOffensive : BTTaskActor
{
	public BTCheckOffensive(object InObj)
		: base(InObj)
	{
	}

	public override bool Perform()
	{
		if (null == GetActor() || null == GetActor().GetBTData())
		{
			return false;
		}
		if (GetActor().IsOffensive())
		{
			return Perform(0);
		}
		return base.Perform();
	}
}

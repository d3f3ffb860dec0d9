/*
 * Passes on to Perform(0) when IsDoneZombieRespawn is true and to the base Perform otherwise; with
 * no actor it returns false.
 */
using UnityEngine;

public class BTCheckDoneZombieRespawn : BTTaskActor
{
    public BTCheckDoneZombieRespawn(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        if (this.GetActor().IsDoneZombieRespawn())
            return this.Perform(0);

        return base.Perform();
    }
}

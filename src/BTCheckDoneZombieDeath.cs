/*
 * Passes on to Perform(0) when IsDoneZombieDeath is true and to the base Perform otherwise; with
 * no actor it returns false.
 */
using UnityEngine;

public class BTCheckDoneZombieDeath : BTTaskActor
{
    public BTCheckDoneZombieDeath(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        if (this.GetActor().IsDoneZombieDeath())
            return this.Perform(0);

        return base.Perform();
    }
}

/*
 * Passes on to Perform(0) once the actor reports its zombie attack done, otherwise to the base
 * Perform; fails without an actor.
 */
using UnityEngine;

public class BTCheckDoneZombieAttack : BTTaskActor
{
    public BTCheckDoneZombieAttack(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        if (this.GetActor().IsDoneZombieAttack())
            return this.Perform(0);

        return base.Perform();
    }
}

/*
 * Calls the actor's StopZombieAttack and succeeds; fails when there is no actor.
 */
using UnityEngine;

public class BTStopZombieAttack : BTTaskActor
{
    public BTStopZombieAttack(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().StopZombieAttack();
        return true;
    }
}

/*
 * Calls the actor's StopZombieRespawn and succeeds; fails when there is no actor.
 */
using UnityEngine;

public class BTStopZombieRespawn : BTTaskActor
{
    public BTStopZombieRespawn(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().StopZombieRespawn();
        return true;
    }
}

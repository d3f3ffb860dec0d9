/*
 * Calls the actor's RotateZombieToPlayer and succeeds; fails when there is no actor.
 */
using UnityEngine;

public class BTRotateZombieToPlayer : BTTaskActor
{
    public BTRotateZombieToPlayer(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().RotateZombieToPlayer();
        return true;
    }
}

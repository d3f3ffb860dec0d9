/*
 * Starts the actor's zombie respawn playback through PlayZombieRespawn and succeeds; fails when
 * there is no actor.
 */
using UnityEngine;

public class BTPlayZombieRespawn : BTTaskActor
{
    public BTPlayZombieRespawn(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().PlayZombieRespawn();
        return true;
    }
}

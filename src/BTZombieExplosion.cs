/*
 * Calls the actor's DoExplosion and succeeds; returns false when there is no actor.
 */
using UnityEngine;

public class BTZombieExplosion : BTTaskActor
{
    public BTZombieExplosion(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().DoExplosion();
        return true;
    }
}

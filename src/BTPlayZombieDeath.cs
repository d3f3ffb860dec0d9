/*
 * Starts the actor's zombie death playback through PlayZombieDeath and succeeds; fails when there
 * is no actor.
 */
using UnityEngine;

public class BTPlayZombieDeath : BTTaskActor
{
    public BTPlayZombieDeath(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().PlayZombieDeath();
        return true;
    }
}

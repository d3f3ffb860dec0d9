/*
 * Calls the actor's ReadyDestroy and succeeds; returns false when there is no actor.
 */
using UnityEngine;

public class BTReadyDestroy : BTTaskActor
{
    public BTReadyDestroy(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        this.GetActor().ReadyDestroy();
        return true;
    }
}

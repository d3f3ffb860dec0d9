/*
 * Calls ReadyExplosion on the actor and succeeds; fails when the actor or its BT data is missing.
 */
using UnityEngine;

public class BTReadyExplosion : BTTaskActor
{
    public BTReadyExplosion(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        this.GetActor().ReadyExplosion();
        return true;
    }
}

/*
 * Applies 100000 damage to the actor through ApplyDamage and succeeds; fails when the actor or its
 * BT data is missing.
 */
using UnityEngine;

public class BTApplyDeath : BTTaskActor
{
    public BTApplyDeath(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        this.GetActor().ApplyDamage(100000, false);
        return true;
    }
}

/*
 * Passes on to Perform(0) while the BT data's m_StateRespawn flag is set, else to the base
 * Perform; fails when the actor or its BT data is missing.
 */
using UnityEngine;

public class BTCheckStateRespawn : BTTaskActor
{
    public BTCheckStateRespawn(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        if (this.GetActor().GetBTData().m_StateRespawn)
            return this.Perform(0);

        return base.Perform();
    }
}

/*
 * Passes on to Perform(0) when the BT data's m_RevivalCount is zero or negative, else to the base
 * Perform; fails without actor or BT data.
 */
using UnityEngine;

public class BTCheckRevivalCountZero : BTTaskActor
{
    public BTCheckRevivalCountZero(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        if(0 >= this.GetActor().GetBTData().m_RevivalCount)
            return this.Perform(0);

        return base.Perform();
    }
}

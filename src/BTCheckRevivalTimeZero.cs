/*
 * Passes on to Perform(0) once m_CurRevivalTime, counted down by BTDiscountRevivalTime, is zero or
 * below, else to the base Perform; fails without actor or BT data.
 */
using UnityEngine;

public class BTCheckRevivalTimeZero : BTTaskActor
{
    public BTCheckRevivalTimeZero(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        if (0.0f >= this.GetActor().GetBTData().m_CurRevivalTime)
            return this.Perform(0);

        return base.Perform();
    }
}

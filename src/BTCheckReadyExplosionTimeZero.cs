/*
 * Passes on to Perform(0) once m_CurReadyExplosionTime, counted down by
 * BTDiscountReadyExplosionTime, is zero or below, otherwise to the base Perform; fails without
 * actor or BT data.
 */
using UnityEngine;

public class BTCheckReadyExplosionTimeZero : BTTaskActor
{
    public BTCheckReadyExplosionTimeZero(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        if (0.0f >= this.GetActor().GetBTData().m_CurReadyExplosionTime)
            return this.Perform(0);

        return base.Perform();
    }
}

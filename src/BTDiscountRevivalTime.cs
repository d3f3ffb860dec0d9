/*
 * Subtracts this frame's Time.deltaTime from m_CurRevivalTime on each call, with no floor at zero,
 * and succeeds; fails without actor or BT data.
 */
using UnityEngine;

public class BTDiscountRevivalTime : BTTaskActor
{
    public BTDiscountRevivalTime(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        this.GetActor().GetBTData().m_CurRevivalTime -= Time.deltaTime;
        return true;
    }
}

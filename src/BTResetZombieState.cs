/*
 * Resets the actor's BT data but carries the fury flag across: m_StateFury is read before Reset
 * and restored after it. Fails without actor or BT data.
 */
using UnityEngine;

public class BTResetZombieState : BTTaskActor
{
    public BTResetZombieState(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        bool IsFury = this.GetActor().GetBTData().m_StateFury;

        this.GetActor().GetBTData().Reset();

        this.GetActor().GetBTData().SetStateFury(IsFury);
        return true;
    }
}

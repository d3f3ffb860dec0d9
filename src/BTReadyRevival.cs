/*
 * Uses up one revival by decrementing m_RevivalCount. It then sets m_CurRevivalTime to 0 when no
 * revivals remain, or to m_MaxRevivalTime otherwise; a count of 2 becomes 1 with a full timer. The
 * BT data is reset before the respawn and fury flags are set, so Reset cannot undo them, and
 * RevivalZombie is called last.
 */
using UnityEngine;

public class BTReadyRevival : BTTaskActor
{
    public BTReadyRevival(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor() || null == this.GetActor().GetBTData())
            return false;

        this.GetActor().GetBTData().m_RevivalCount--;
        if (0 >= this.GetActor().GetBTData().m_RevivalCount)
            this.GetActor().GetBTData().m_CurRevivalTime = 0.0f;
        else
            this.GetActor().GetBTData().m_CurRevivalTime = this.GetActor().GetBTData().m_MaxRevivalTime;

        this.GetActor().GetBTData().Reset();
        this.GetActor().GetBTData().SetStateRespawn(true);
        this.GetActor().GetBTData().SetStateFury(true);

        this.GetActor().RevivalZombie();
        return true;
    }
}

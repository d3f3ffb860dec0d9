/// <summary>
/// Condition node that needs an actor and its BTData. It runs its first child only while the actor
/// is moving and not near its target, and otherwise returns false.
/// </summary>
public class BTCheckLowerMove : BTTaskActor
{
    public BTCheckLowerMove(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        if (true == GetActor().IsInMoving() && false == GetActor().IsNearToTarget())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

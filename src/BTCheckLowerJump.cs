/// <summary>
/// Condition node that needs an actor and its BTData. While IsInJumping holds it returns its first
/// child's result, and otherwise false.
/// </summary>
public class BTCheckLowerJump : BTTaskActor
{
    public BTCheckLowerJump(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        if (true == GetActor().IsInJumping())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

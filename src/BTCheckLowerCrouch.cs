/// <summary>
/// Condition node that needs an actor and its BTData. While IsInCrouching holds it returns its
/// first child's result, and otherwise false.
/// </summary>
public class BTCheckLowerCrouch : BTTaskActor
{
    public BTCheckLowerCrouch(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        if (true == GetActor().IsInCrouching())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

/// <summary>
/// Condition node that reads IsStateSelect from the actor's BTData. When true, returns its first
/// child's result; otherwise, or without actor or data, returns false.
/// </summary>
public class BTCheckStateSelect : BTTaskActor
{
    public BTCheckStateSelect(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        if (true == GetActor().GetBTData().IsStateSelect())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

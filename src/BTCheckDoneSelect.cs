/// <summary>
/// Condition node: when the actor's IsDoneSelect holds, returns its first child's result.
/// Otherwise, or with no actor, returns false.
/// </summary>
public class BTCheckDoneSelect : BTTaskActor
{
    public BTCheckDoneSelect(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        if (true == GetActor().IsDoneSelect())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

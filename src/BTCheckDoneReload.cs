/// <summary>
/// Condition node: when the actor's IsDoneReload holds, returns its first child's result.
/// Otherwise, or with no actor, returns false.
/// </summary>
public class BTCheckDoneReload : BTTaskActor
{
    public BTCheckDoneReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        if (true == GetActor().IsDoneReload())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

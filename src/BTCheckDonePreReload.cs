/// <summary>
/// Condition node: when the actor's IsDonePreReload holds, returns its first child's result.
/// Otherwise, or with no actor, returns false.
/// </summary>
public class BTCheckDonePreReload : BTTaskActor
{
    public BTCheckDonePreReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        if (true == GetActor().IsDonePreReload())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

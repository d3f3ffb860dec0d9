/// <summary>
/// Condition node: when the actor's IsDonePostReload holds, returns its first child's result.
/// Otherwise, or with no actor, returns false.
/// </summary>
public class BTCheckDonePostReload : BTTaskActor
{
    public BTCheckDonePostReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        if (true == GetActor().IsDonePostReload())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

/// <summary>
/// Condition node: when the actor's IsDoneBeShot holds, returns its first child's result.
/// Otherwise, or with no actor, returns false.
/// </summary>
public class BTCheckDoneBeShot : BTTaskActor
{
    public BTCheckDoneBeShot(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        if (true == GetActor().IsDoneBeShot())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

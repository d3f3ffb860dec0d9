/// <summary>
/// Condition node: when the actor's IsDoneReactionInLobby holds, returns its first child's result.
/// Otherwise, or with no actor, returns false.
/// </summary>
public class BTCheckDoneReactionInLobby : BTTaskActor
{
    public BTCheckDoneReactionInLobby(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        if (true == GetActor().IsDoneReactionInLobby())
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

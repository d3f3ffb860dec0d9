/// <summary>
/// Leaf that stops the lobby reaction and always succeeds; fails only without an actor.
/// </summary>
public class BTStopReactionInLobby : BTTaskActor
{
    public BTStopReactionInLobby(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().StopReactionInLobby();
        return true;
    }
}

/// <summary>
/// Leaf that starts the lobby reaction and always succeeds; fails only without an actor.
/// </summary>
public class BTPlayReactionInLobby : BTTaskActor
{
    public BTPlayReactionInLobby(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayReactionInLobby();
        return true;
    }
}

/// <summary>
/// Leaf that starts the lobby idle animation and always succeeds.
/// </summary>
public class BTPlayIdleInLobby : BTTaskActor
{
    public BTPlayIdleInLobby(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayIdleInLobby();
        return true;
    }
}

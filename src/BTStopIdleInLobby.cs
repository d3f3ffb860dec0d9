/// <summary>
/// Leaf that stops the lobby idle animation and always succeeds.
/// </summary>
public class BTStopIdleInLobby : BTTaskActor
{
    public BTStopIdleInLobby(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().StopIdleInLobby();
        return true;
    }
}

/// <summary>
/// Clears the actor's state flags through Reset, then succeeds.
/// </summary>
public class BTResetState : BTTaskActor
{
    public BTResetState(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        GetActor().GetBTData().Reset();
        return true;
    }
}

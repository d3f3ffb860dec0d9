/// <summary>
/// Stops the idle animation before playing it again so that it restarts.
/// </summary>
public class BTRestartIdle : BTTaskActor
{
    public BTRestartIdle(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().StopIdle();
        GetActor().PlayIdle();
        return true;
    }
}

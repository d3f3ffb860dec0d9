/// <summary>
/// Leaf that stops the idle animation and always succeeds.
/// </summary>
public class BTStopIdle : BTTaskActor
{
    public BTStopIdle(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().StopIdle();
        return true;
    }
}

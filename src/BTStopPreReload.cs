/// <summary>
/// Leaf that stops the pre-reload animation and always succeeds.
/// </summary>
public class BTStopPreReload : BTTaskActor
{
    public BTStopPreReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().StopPreReload();
        return true;
    }
}

/// <summary>
/// Also fails when the actor has no state data, even though it is not read here.
/// </summary>
public class BTStopSelect : BTTaskActor
{
    public BTStopSelect(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        GetActor().StopSelect();
        return true;
    }
}

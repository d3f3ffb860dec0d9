/// <summary>
/// Leaf that starts the idle animation and always succeeds.
/// </summary>
public class BTPlayIdle : BTTaskActor
{
    public BTPlayIdle(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayIdle();
        return true;
    }
}

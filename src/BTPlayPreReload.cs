/// <summary>
/// Leaf that plays the pre-reload animation and always succeeds.
/// </summary>
public class BTPlayPreReload : BTTaskActor
{
    public BTPlayPreReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayPreReload();
        return true;
    }
}

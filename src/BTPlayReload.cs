/// <summary>
/// Leaf that plays the reload animation and always succeeds.
/// </summary>
public class BTPlayReload : BTTaskActor
{
    public BTPlayReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayReload();
        return true;
    }
}

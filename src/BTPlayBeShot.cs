/// <summary>
/// Leaf that plays the hit animation and always succeeds.
/// </summary>
public class BTPlayBeShot : BTTaskActor
{
    public BTPlayBeShot(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayBeShot();
        return true;
    }
}

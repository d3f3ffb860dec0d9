/// <summary>
/// Leaf that plays PlayLJJ on the actor and always succeeds.
/// </summary>
public class BTPlayLJJ : BTTaskActor
{
    public BTPlayLJJ(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayLJJ();
        return true;
    }
}

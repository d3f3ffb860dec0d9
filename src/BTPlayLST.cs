/// <summary>
/// Leaf that plays PlayLST on the actor and then always succeeds.
/// </summary>
public class BTPlayLST : BTTaskActor
{
    public BTPlayLST(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayLST();
        return true;
    }
}

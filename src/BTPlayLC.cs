/// <summary>
/// Leaf that plays PlayLC on the actor and always succeeds.
/// </summary>
public class BTPlayLC : BTTaskActor
{
    public BTPlayLC(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayLC();
        return true;
    }
}

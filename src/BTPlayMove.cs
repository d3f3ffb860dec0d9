/// <summary>
/// Leaf that starts the move animation and always succeeds.
/// </summary>
public class BTPlayMove : BTTaskActor
{
    public BTPlayMove(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlayMove();
        return true;
    }
}

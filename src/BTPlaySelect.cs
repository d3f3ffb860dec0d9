/// <summary>
/// Leaf that plays the selection animation and always succeeds.
/// </summary>
public class BTPlaySelect : BTTaskActor
{
    public BTPlaySelect(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().PlaySelect();
        return true;
    }
}

/// <summary>
/// Leaf that resets the sprinter on the actor and always succeeds.
/// </summary>
public class BTResetSprinter : BTTaskActor
{
    public BTResetSprinter(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor())
        {
            return false;
        }

        GetActor().ResetSprinter();
        return true;
    }
}

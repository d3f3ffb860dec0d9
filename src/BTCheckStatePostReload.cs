/// <summary>
/// Condition node that reads m_StatePostReload from the actor's BTData. When set, returns its first
/// child's result; otherwise, or without actor or data, returns false.
/// </summary>
public class BTCheckStatePostReload : BTTaskActor
{
    public BTCheckStatePostReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        if (true == GetActor().GetBTData().m_StatePostReload)
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

/// <summary>
/// Condition node that reads m_StateReload from the actor's BTData. When set, returns its first
/// child's result; otherwise, or without actor or data, returns false.
/// </summary>
public class BTCheckStateReload : BTTaskActor
{
    public BTCheckStateReload(object InObj) : base(InObj) { }

    public override bool Perform()
    {
        if (null == GetActor() || null == GetActor().GetBTData())
        {
            return false;
        }

        if (true == GetActor().GetBTData().m_StateReload)
        {
            return Perform(0);
        }
        else
        {
            return base.Perform();
        }
    }
}

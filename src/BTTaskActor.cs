/// <summary>
/// Holds the constructor argument, cast to Actor, for derived tasks.
/// </summary>
public class BTTaskActor : BTTask
{
    private Actor m_Actor;

    public BTTaskActor(object InObj)
    {
        m_Actor = (Actor)InObj;
    }

    protected Actor GetActor()
    {
        return m_Actor;
    }
}

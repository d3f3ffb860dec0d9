/*
 * Calls DoFire only when the zombie attack is not already playing, then calls PlayZombieAttack on
 * every run and succeeds; fails without an actor.
 */
using UnityEngine;

public class BTPlayZombieAttack : BTTaskActor
{
    public BTPlayZombieAttack(object InObj)
        : base(InObj)
    {
    }

    public override bool Perform()
    {
        if (null == this.GetActor())
            return false;

        if(!this.GetActor().IsPlayingZombieAttack())
            this.GetActor().DoFire();
        
        this.GetActor().PlayZombieAttack();        
        return true;
    }
}

/*
 * Handlers that forward to a component on the parent transform: a bolt-up weapon sound on
 * Character, left and right footstep sounds on Actor, and a melee attack on Zombie. Each handler
 * does nothing if there is no parent or the parent lacks the component.
 */
using UnityEngine;

public class AnimationKey : MonoBehaviour 
{
    public void ReloadBoltupSoundKey()
    {
        if (null != transform.parent)
        {
            Character character = transform.parent.GetComponent<Character>();
            if (null != character)
            {
                // Both distances come from the TPSBoltupSoundDistance entry, at indexes 0 and 1.
                character.PlayWeaponSound("boltup", 0.0f, ControlManager.Instance.Get<float>("TPSBoltupSoundDistance", 0), ControlManager.Instance.Get<float>("TPSBoltupSoundDistance", 1), false, false, false);
            }
        }
    }
	
	public void OnFootStepRight()
	{
		if (null != transform.parent)
		{
			Actor actor = transform.parent.GetComponent<Actor>();
			if(null != actor) 
			{
				// The tag becomes "foot_stone_r". Index 0 of TPSFootSoundDistance is passed as the
				// minimum distance and index 1 as the maximum.
				string footTag = "foot_stone_";
				footTag += "r";
				actor.PlaySound(footTag, -1, 0.0f, ControlManager.Instance.Get<float>("TPSFootSoundDistance", 0), ControlManager.Instance.Get<float>("TPSFootSoundDistance", 1), false, true, false); 
			}
		}
	}

	public void OnFootStepLeft()
	{
		if (null != transform.parent)
		{
			Actor actor = transform.parent.GetComponent<Actor>();
			if(null != actor) 
			{
				string footTag = "foot_stone_";
				footTag += "l";
				actor.PlaySound(footTag, -1, 0.0f, ControlManager.Instance.Get<float>("TPSFootSoundDistance", 0), ControlManager.Instance.Get<float>("TPSFootSoundDistance", 1), false, true, false); 
			}
		}
    }

    public void OnMeleeAttack()
    {
        if (null != transform.parent)
        {
            Zombie zombie = transform.parent.GetComponent<Zombie>();
            // Explosive zombies skip the melee hit here.
            if( null != zombie
            &&  false == zombie.IsExplosive() )
            {
                zombie.DoMeleeAttack();
            }
        }
    }
}

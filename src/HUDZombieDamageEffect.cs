/*
 * Drives three hit effects on the HUD: a border flash, an explosion overlay and a shaking damage
 * animation. OnExplosion and OnBeShot only switch effects on at full strength. Update then fades
 * or finishes each one frame by frame and switches it off again, so each sprite's enabled flag
 * doubles as that effect's running state. The animation is paused on wake and is restarted only
 * from OnBeShot.
 */
using UnityEngine;

public class HUDZombieDamageEffect : UIBase
{
    [SerializeField]
    private UISprite        m_SpriteBorder          = null;
    [SerializeField]
    private UISprite        m_SpriteDamagerExplosion= null;
    [SerializeField]
    private UISprite        m_SpriteDamage          = null;
    [SerializeField]
    private UISpriteAnimation m_SpriteAnimation     = null;

	// Use this for initialization
	void Awake ()
    {
        Util.ArrangeBackground(m_SpriteBorder);
        Util.ArrangeBackground(m_SpriteDamagerExplosion);
        if(null != m_SpriteAnimation)
        {
            m_SpriteAnimation.Pause();
        }
	}

    void OnDestroy()
    {
        m_SpriteBorder          = null;
        m_SpriteDamagerExplosion= null;
        m_SpriteDamage          = null;
        m_SpriteAnimation       = null;
    }
	
	// Update is called once per frame
	void Update () 
    {
		if( null != m_SpriteBorder && m_SpriteBorder.enabled )
        {
            float _af   = m_SpriteBorder.alpha;
            // Fades by one alpha unit per second, so a flash that starts at 1.0 is gone after
            // about one second.
            _af -= Time.deltaTime;
            if(0.0f >= _af)
            {
                m_SpriteBorder.enabled  = false;
                _af                     = 0.0f;
            }

            m_SpriteBorder.alpha    = _af;
        }

        if (null != m_SpriteAnimation && m_SpriteAnimation.enabled)
        {
            if(m_SpriteAnimation.isPlaying)
            {
                // A fresh offset of up to ±5 is added each frame on top of the last one, so the
                // sprite wanders in a jittery way while the animation plays.
                DoShake(5.0f);
            }
            else
            {
                // Once the animation ends, the damage sprite and the animation are switched off,
                // so this block is skipped until the next shot.
                m_SpriteAnimation.Pause();
                m_SpriteDamage.enabled      = false;
                m_SpriteAnimation.enabled   = false;
            }
        }

        if (null != m_SpriteDamagerExplosion && m_SpriteDamagerExplosion.enabled)
        {
            float _af = m_SpriteDamagerExplosion.alpha;

            // At 0.67 per second, an explosion that starts at full alpha takes about 1.5 seconds
            // to fade out.
            _af -= Time.deltaTime*0.67f;
            if (0.0f >= _af)
            {
                m_SpriteDamagerExplosion.enabled    = false;
                _af                                 = 0.0f;
            }

            m_SpriteDamagerExplosion.alpha  = _af;
        }
	}

    public void OnExplosion()
    {
        if( null != m_SpriteBorder )
        {
            m_SpriteBorder.enabled  = true;
            m_SpriteBorder.alpha    = 1.0f;
        }

        if (null != m_SpriteDamagerExplosion)
        {
            m_SpriteDamagerExplosion.enabled    = true;
            m_SpriteDamagerExplosion.alpha      = 1.0f;
        }
    }

    public void OnBeShot()
    {
        if(null != m_SpriteBorder)
        {
            m_SpriteBorder.enabled  = true;
            m_SpriteBorder.alpha    = 1.0f;
        }

        // A shot that lands while the animation is still playing only refreshes the border; the
        // animation is not restarted.
        if(null != m_SpriteAnimation && false == m_SpriteAnimation.isPlaying)
        {
            m_SpriteDamage.enabled      = true;
            m_SpriteAnimation.enabled   = true;
            m_SpriteAnimation.ResetToBeginning();
            // Position is zeroed before the ±50 jolt so the drift left by earlier shakes does not
            // build up across shots.
            m_SpriteAnimation.transform.localPosition   = Vector3.zero;

            DoShake(50.0f);
        }
    }

    private void DoShake(float InDelta)
    {
        Vector3 _pos        = m_SpriteAnimation.transform.localPosition;

        _pos.x  += Random.Range(-InDelta, InDelta);
        _pos.y  += Random.Range(-InDelta, InDelta);

        m_SpriteAnimation.transform.localPosition   = _pos;
    }
}

/*
 * Base weapon component for a player. It holds the weapon's type, table index, damage and ammo
 * counts, links its muzzle and bullet particle effects, and turns fire, select and reload input
 * into state flags on the player's BT data. InitBT forwards the player to the virtual InitBTRoot,
 * where derived weapons can build m_BTAnimRoot. The input handlers return early while no player or
 * BT data is present. Ammo and damage come from WeaponPVManager by index, and virtual queries let
 * derived weapons change crosshair, range, scope and reload behaviour.
 */
using UnityEngine;

public class WeaponPVBase : MonoBehaviour
{
	protected Player	 		m_Player		= null;

	/// <summary>
	/// Stays LAST until SetWeaponType is called; DoSelect plays its sound only for melee and
	/// grenade.
	/// </summary>
	protected WeaponType		m_WeaponType	= WeaponType.LAST;
	protected int				m_WeaponIndex	= 0;


	public virtual void InitBT( Player InPlayer )
	{
		InitBTRoot( InPlayer );
	}

    protected BTTask            m_BTAnimRoot = null;

    protected virtual void InitBTRoot( Player InPlayer )
    { }

    /// <summary>
    /// After InitAmmo this counts the reserve outside the clip; the three defaults apply until
    /// then.
    /// </summary>
    protected int				m_MaxAmmo		= 10;	// 남은 최대 탄약.
	protected int				m_MaxClipAmmo	= 3;	// 최대 장전 탄약.
	protected int				m_CurClipAmmo	= 3;	// 현재 장전 탄약.

    protected int               m_Damage        = 1;

	/// <summary>
	/// Cleared on each accepted fire press in DoFireDown; while it is set and the player is firing,
	/// the next press stops the current fire first.
	/// </summary>
	protected bool              m_KeyPostFire   = false;

    private GameObject                  m_MuzzleObj     = null;
    private EllipsoidParticleEmitter    m_MuzzleFX      = null;
    private EllipsoidParticleEmitter    m_BulletFX      = null;

    /// <summary>
    /// Drops references so the destroyed component holds no links to the player, the effects or the
    /// thumbnail.
    /// </summary>
    void OnDestroy( )
    {
        m_BTAnimRoot = null;
        m_Player = null;

        m_MuzzleObj = null;
        m_MuzzleFX = null;
        m_BulletFX = null;
        m_Thumbnail = null;
    }

	/// <summary>
	/// Looks up the direct children "MuzzleFlash" and "BulletEmitter" and turns off their
	/// continuous emission, so particles appear only from the Emit bursts in DoFX.
	/// </summary>
	public void DoLinkFX( )
	{
		Transform muzzleFlash = gameObject.transform.Find( "MuzzleFlash" );
		if( null != muzzleFlash )
		{
            m_MuzzleObj = muzzleFlash.gameObject;
			m_MuzzleFX = muzzleFlash.GetComponent<EllipsoidParticleEmitter>(  );
            if ( null != m_MuzzleFX )
            {
                m_MuzzleFX.emit = false;
            }
		}

		Transform bulletEmitter = gameObject.transform.Find( "BulletEmitter" );
		if( null != bulletEmitter )
		{
			m_BulletFX = bulletEmitter.GetComponent<EllipsoidParticleEmitter>( );
            if ( null != m_BulletFX )
            {
                m_BulletFX.emit = false;
            }
		}
	}

    /// <summary>
    /// Falls back to the world origin when no MuzzleFlash child was linked.
    /// </summary>
    public Vector3 GetMuzzleWorldPosition( )
    {
        if ( null != m_MuzzleObj )
        {
            return m_MuzzleObj.transform.position;
        }

        return Vector3.zero;
    }

    private Texture m_Thumbnail = null;

    public void SetThumbnail( Texture InTexture )
    {
        m_Thumbnail = InTexture;
    }

    public Texture GetThumbnail( )
    {
        return m_Thumbnail;
    }

    /// <summary>
    /// Maps m_WeaponIndex to a text index through WeaponPVManager, then localizes it.
    /// </summary>
    public string GetWeaponName( )
    {
        return ClassSingleton<LanguageManager>.Instance.Get( WeaponPVManager.Instance.GetNameIndex( m_WeaponIndex ) );
    }

	/// <summary>
	/// While reloading or out of ammo or clip ammo, the press stops any running fire and clears the
	/// fire state, and a dry-fire sound plays only in the no-ammo case; otherwise the fire state is
	/// set.
	/// </summary>
	public virtual void DoFireDown( )
	{
        if ( null == m_Player || null == m_Player.GetBTData() )
        {
            return;
        }

        if ( ( m_Player.IsPlayingReload( ) || m_Player.IsNoAmmoByCurWeaponOrder( ) ) || m_Player.IsNoClipAmmoByCurWeaponOrder( ) )
        {
            if ( m_Player.IsPlayingFire( ) )
            {
                m_Player.StopFire( );
                m_Player.GetBTData().m_StateFire = false;
            }

            if ( m_Player.IsNoAmmoByCurWeaponOrder( ) )
            {
                m_Player.PlayWeaponSound( "dryfire", 0.0f, false, true, true );
            }
        }
        else
        {
            if ( m_Player.IsPlayingFire( ) && m_KeyPostFire )
            {
                m_Player.StopFire( );
            }

			m_KeyPostFire = false;
            m_Player.GetBTData().m_StateFire = true;
        }
	}
	
	public virtual void DoFireUp( )
	{
	}

	public virtual void DoSelect( )
	{
        if ( null == m_Player || null == m_Player.GetBTData() )
        {
            return;
        }

        m_Player.GetBTData().SetStateSelect( true );
        if ( WeaponType.melee == m_WeaponType || WeaponType.grenade == m_WeaponType )
        {
            m_Player.PlayWeaponSound( "select", 0.0f, false, true, true );
        }
    }

	public virtual void DoReload( )
	{
        if ( null == m_Player || null == m_Player.GetBTData() )
        {
            return;
        }

        // Nothing happens with no ammo, a full clip or no reserve; otherwise the reload state is
        // set and StopFireAll is called so firing does not continue.
        if ( m_Player.IsNoAmmoByCurWeaponOrder() || m_Player.IsFullAmmoByCurWeaponOrder( ) || m_Player.IsNoMaxAmmoByCurWeaponOrder( ) )
        {
            return;
        }

        m_Player.GetBTData().m_StateReload = true;
        m_Player.StopFireAll( );
	}

	/// <summary>
	/// Emits one burst from each linked emitter and skips any that were not found.
	/// </summary>
	public virtual void DoFX( )
	{
		if( null != m_MuzzleFX )
		{
			m_MuzzleFX.Emit();
		}

		if( null != m_BulletFX )
		{
            m_BulletFX.Emit( );
		}
	}

	public virtual bool IsCrosshairVisible()
	{
		return true;
	}

	public virtual bool IsCrossDotVisible()
	{
		return false;
	}

    /// <summary>
    /// True only while the player is playing some fire, and false with no player.
    /// </summary>
    public virtual bool CheckIncreasePerturb()
    {
        if ( null == m_Player )
        {
            return false;
        }

        if ( m_Player.IsPlayingFireAny( ) )
        {
            return true;
        }

        return false;
    }

    public virtual bool CheckFiredShaking( )
    {
        return true;
    }

	public WeaponType GetWeaponType( )
	{
		return m_WeaponType;
	}

    public void SetWeaponType( WeaponType InWeaponType )
    {
        m_WeaponType = InWeaponType;
    }

    public BTTask GetBTRoot( )
    {
        return m_BTAnimRoot;
    }

    public bool GetKeyPostFire( )
    {
        return m_KeyPostFire;
    }

    public int GetWeaponIndex( )
    {
        return m_WeaponIndex;
    }

    public void SetWeaponIndex( int InWeaponIndex )
    {
        m_WeaponIndex = InWeaponIndex;
    }

    /// <summary>
    /// The reserve is the table maximum minus one clip, floored at 0. Example: max 90 and clip 30
    /// give reserve 60 and clip 30; max 20 and clip 30 give reserve 0.
    /// </summary>
    public void InitAmmo( int InWeaponIndex )
    {
        m_MaxAmmo = WeaponPVManager.Instance.GetMaxAmmo( InWeaponIndex );
        m_MaxClipAmmo = WeaponPVManager.Instance.GetMaxClipAmmo( InWeaponIndex );

        m_MaxAmmo -= m_MaxClipAmmo;
        if ( 0 > m_MaxAmmo )
        {
            m_MaxAmmo = 0;
        }

        // 장전 된 것으로 초기화.
        m_CurClipAmmo = m_MaxClipAmmo;
    }

    public int GetMaxAmmo()
    {
        return m_MaxAmmo;
    }

	public void SetMaxAmmo( int InMaxAmmo )
	{
		m_MaxAmmo = InMaxAmmo;
	}

    public int GetMaxClipAmmo()
    {
		return m_MaxClipAmmo;
	}

    public int GetCurClipAmmo()
    {
        return m_CurClipAmmo;
    }

	/// <summary>
	/// Negative values clamp to 0, so -2 becomes 0.
	/// </summary>
	public void SetCurClipAmmo( int InCurClipAmmo )
	{
		m_CurClipAmmo = InCurClipAmmo;

        if ( 0 > m_CurClipAmmo )
        {
            m_CurClipAmmo = 0;
        }
	}

	/// <summary>
	/// Rounds used per shot by the base weapon.
	/// </summary>
	public virtual int GetConsumedAmmo( )
	{
		return 1;
	}

	public virtual bool HasReload( )
	{
		return true;
	}

    public virtual bool IsOneShot( )
    {
        return false;
    }

    public virtual float GetRange( )
	{
		return 1024.0f;
	}

    public virtual Vector3 GetGunHoleScale( )
    {
        return Vector3.one;
    }

    public virtual string GetMaterialTag( string InTag )
    {
        return InTag;
    }

    /// <summary>
    /// Looks up by the given index, which need not match m_WeaponIndex.
    /// </summary>
    public void SetDamage( int InWeaponIndex )
    {
        m_Damage = WeaponPVManager.Instance.GetDamage( InWeaponIndex );
    }

    public int GetDamage()
    {
        return m_Damage;
    }

    public virtual bool IsEnableZooming()
    {
        return false;
    }

    public virtual bool IsEnableScope()
    {
        return false;
    }

    public virtual bool IsReleasedScopeInFiring()
    {
        return true;
    }

    public virtual bool IsEnableAutoFire()
    {
        return true;
    }

    public virtual bool IsShowSpark()
    {
        return true;
    }

    protected virtual void PostFireKey()
    {
    }

    protected virtual void ScenarioFireKey()
    {
    }

    /// <summary>
    /// Each of the three reload sound hooks plays one named weapon sound and does nothing without a
    /// player.
    /// </summary>
    protected virtual void ReloadClipOutSoundKey()
    {
        if ( null == m_Player )
        {
            return;
        }

        m_Player.PlayWeaponSound( "clipout", 0.0f, false, false, true );
    }

    protected virtual void ReloadClipInSoundKey()
    {
        if ( null == m_Player )
        {
            return;
        }

        m_Player.PlayWeaponSound( "clipin", 0.0f, false, false, true );
    }

    protected virtual void ReloadBoltupSoundKey()
    {
        if ( null == m_Player )
        {
            return;
        }

        m_Player.PlayWeaponSound( "boltup", 0.0f, false, false, true );
    }

    protected virtual void SelectPinOutSoundKey()
    {
    }

    protected virtual void CheckReloadDirectly()
    {
    }

    protected virtual void OnThrow()
    { 

    }

}

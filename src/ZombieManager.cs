/*
 * Runs the zombie waves of one map. Init loads the model, info and wave tables, collects the
 * level's ZombieWay paths and takes the first delay from wave 0, case 0. OnUpdate is called each
 * frame with a host MonoBehaviour that runs the coroutines; it counts that delay down and starts
 * the next case's zombie through CoLoadZombie. DoReadyDestroy queues a dead zombie, and
 * CoDestroyZombie frees one queued zombie per call. m_ZombieCount covers zombies still loading as
 * well as live ones, and a wave ends only when its cases are used up and that count is zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientDefine;
using ShareType;

public class ZombieManager : ClassSingleton<ZombieManager>
{
	private int						m_MapIndex = 0;
	private int						m_Wave = 0;
	/// <summary>
	/// Case index within m_Wave; it is 0 after Init and 1 at the start of each later wave.
	/// </summary>
	private int						m_Case = 0;
	/// <summary>
	/// Seconds left before the next case is tried; while a finished wave waits for its zombies to
	/// die it stays at or below zero, so the check reruns every frame.
	/// </summary>
	private float					m_CaseDelay = 0.0f;
	private int						m_ZombieCount = 0;
	private List< Zombie >			m_ListZombies = new List< Zombie >();
	/// <summary>
	/// Zombies waiting to be released to the cache and destroyed, oldest first.
	/// </summary>
	private List< Zombie >			m_Destroy = new List< Zombie >();
	/// <summary>
	/// Level paths keyed by ZombieWay.m_Index; only positive indices are kept, and the first way
	/// with a given index wins.
	/// </summary>
	private Dictionary< int, ZombieWay >	m_DicPaths = new Dictionary< int, ZombieWay >();

	/// <summary>
	/// Set when no further wave exists, so the Die message goes out once per Init.
	/// </summary>
	bool							m_GameOver = false;

	protected override void Awake()
	{
	}

	protected override void OnDestroy()
	{
	}

	public void Init( int InMapIndex, GameObject InLevel )
	{
		if( null == InLevel ) return;

		ZombieWay[] ways = InLevel.GetComponentsInChildren< ZombieWay >();
		if( null == ways ) return;

		ClassSingleton< ZombieModelManager >.Instance.LoadScript();
		ClassSingleton< ZombieInfoManager >.Instance.LoadScript();
		ClassSingleton< ZombieWaveManager >.Instance.LoadScript( InMapIndex );

		m_ListZombies.Clear();
		m_Destroy.Clear();

		m_GameOver = false;
		m_MapIndex = InMapIndex;
		m_Wave = 0;
		m_Case = 0;
		// Case 0 only supplies the first delay: OnUpdate raises m_Case to 1 before its first
		// lookup, so case 0 itself is never spawned.
		ZombieWaveData data = ClassSingleton< ZombieWaveManager >.Instance.GetData( m_MapIndex, m_Wave, m_Case );
		if( null == data )
		{
			// With no first case, m_MapIndex becomes 0 and OnUpdate does nothing.
			DoOver();
			return;
		}
		m_CaseDelay = data.m_CaseDelay;
		m_ZombieCount = 0;

		m_DicPaths.Clear();
		int nCounts = ways.Length;
		for( int i = 0; i < nCounts; ++i )
		{
			int index = ways[ i ].m_Index;
			// Indices of zero or less are skipped, matching GetRandomWay, which never returns a
			// non-positive way.
			if( 0 >= index ) continue;
			if( m_DicPaths.ContainsKey( ways[ i ].m_Index ) ) continue;

			m_DicPaths.Add( ways[ i ].m_Index, ways[ i ] );
		} 
	}

	public void DoOver()
	{
		m_MapIndex = 0;
	}

	public void OnUpdate( float InTimeDelta, MonoBehaviour InMono )
	{
		if( null == InMono || false == InMono.isActiveAndEnabled ) return;
		// A map index of 0 means the manager is stopped, either by DoOver or because Init never
		// ran.
		if( 0 == m_MapIndex ) return;

		if( 0 < m_Destroy.Count ) InMono.StartCoroutine( CoDestroyZombie() );

		m_CaseDelay -= InTimeDelta;
		if( 0.0f >= m_CaseDelay )
		{
			// Example: in wave 2 with cases 1 to 3, the step from 3 to 4 finds no case, which
			// starts the end-of-wave check below.
			m_Case++;

			bool bInCase = ClassSingleton< ZombieWaveManager >.Instance.IsInCase( m_MapIndex, m_Wave, m_Case );
			if( false == bInCase )
			{
				if( 0 >= m_ZombieCount )
				{
					if( null != NetworkClient.Instance.GetProxy() )
						NetworkClient.Instance.GetProxy().CompleteWave( Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, m_Wave );

					// Example: m_Wave 2 asks whether wave 3 is in the table; if so, play moves on,
					// otherwise the game ends.
					bool bValidWave = ClassSingleton< ZombieWaveManager >.Instance.IsValidWave( m_MapIndex, m_Wave + 1 );
					if( true == bValidWave )
					{
						m_Wave++;
						// After this branch the code falls through to the lookup below, so case 1
						// of the new wave spawns in this same frame.
						m_Case = 1;
						ClassSingleton< ZombieWaveManager >.Instance.ResetUsed( m_MapIndex, m_Wave );

						if( null != UIManager.Instance.GetHUDZombieMenuTop() )
						{
							UIManager.Instance.GetHUDZombieMenuTop().SetWave( m_Wave, ClassSingleton< ZombieWaveManager >.Instance.GetLastWave( m_MapIndex ) );
						}

						Player player = ClassSingleton< GameDocument >.Instance.GetPlayer();
						if( null != player )
						{
							player.RecoverHealth();
							player.ArrangeGrenade();
						}

						if( null != UIManager.Instance.GetHUDZombieWave() )
						{	
							UIManager.Instance.GetHUDZombieWave().SetVisible( true );
							UIManager.Instance.GetHUDZombieWave().SetWave( m_Wave, ClassSingleton< ZombieWaveManager >.Instance.GetLastWave( m_MapIndex ) );
						}
					}
					else if( false == m_GameOver )
					{
						// There is no next wave, so the server is told once and the manager stops.
						if( null != NetworkClient.Instance.GetProxy() )
							NetworkClient.Instance.GetProxy().Die( Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo(), E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, false );
						m_GameOver = true;
						DoOver();
						return;
					}
				}
				else
				{
					// Undo the step so that the last case is looked up again; its data is already
					// marked used, so nothing spawns until m_ZombieCount reaches zero.
					m_Case--;
				}
			}

			ZombieWaveData data = ClassSingleton< ZombieWaveManager >.Instance.GetData( m_MapIndex, m_Wave, m_Case );
			if( null == data ) return;
			// Skipping used cases keeps a case from spawning twice while the manager waits at the
			// end of a wave.
			if( true == data.m_Used ) return;

			m_CaseDelay = data.m_CaseDelay;

			ClassSingleton< ZombieWaveManager >.Instance.SetUsed( m_MapIndex, m_Wave, m_Case );

			// Counted here rather than when loading completes; a load that fails and exits early
			// lowers the count again.
			m_ZombieCount++;
			InMono.StartCoroutine( CoLoadZombie( data, InMono ) );
		}
	}

	IEnumerator CoDestroyZombie()
	{
		// Only the head of the queue is handled, and only when its model object exists and is
		// active; each successful call lowers m_ZombieCount by one.
		if( 0 < m_Destroy.Count &&
			null != m_Destroy[ 0 ] &&
			null != m_Destroy[ 0 ].GetModelObj() &&
			true == m_Destroy[ 0 ].GetModelObj().activeSelf )
		{
			CachedZombieManager.Instance.Release( m_Destroy[ 0 ].m_PrefabName, m_Destroy[ 0 ].GetModelObj() );
			GameObject.Destroy( m_Destroy[ 0 ].gameObject );
			m_Destroy.RemoveAt( 0 );
			m_ZombieCount--;
		}
		yield break;
	}

	IEnumerator CoLoadZombie( ZombieWaveData InData, MonoBehaviour InMono )
	{
		if( null == InData )
		{
			Logger.onError( "[ZombieManager] CoLoadZombie.ZombieWaveData is null." );
			m_ZombieCount--;
			yield break;
		}

		ZombieInfoData zid = ClassSingleton< ZombieInfoManager >.Instance.GetData( InData.m_ZombieInfo );
		if( null == zid )
		{
			Logger.onError( "[ZombieManager] .ZombieInfoData is null." );
			m_ZombieCount--;
			yield break;
		}

		// The shared zombie prefab is loaded from its bundle; every failure after this point
		// lowers the count raised in OnUpdate.
		yield return InMono.StartCoroutine( AssetBundleManager.Instance.CoLoad( "Patch", "/Game/", "Zombie" ) );
		GameObject goTmp = ResourceLoader.Instance.Get< GameObject >( "Patch", "/Game/Zombie" );
		if( null == goTmp )
		{
			Logger.onError( "[ZombieManager] CoLoadZombie.go is null." );
			m_ZombieCount--;
			yield break;
		}

		Vector3 vDropPos = Vector3.up * 100.0f;
		// The new zombie is created 100 units above the origin.
		GameObject inst = GameObject.Instantiate( goTmp, vDropPos, Quaternion.identity ) as GameObject;
		if( null == inst )
		{
			Logger.onError( "[ZombieManager] CoLoadZombie.inst is null." );
			m_ZombieCount--;
			yield break;
		}
		inst.transform.localScale = Vector3.one;

		yield return null;

		Zombie z = inst.GetComponent< Zombie >();
		if( null == z )
		{
			Logger.onError( "[ZombieManager] Zombie is null." );
			m_ZombieCount--;
			yield break;
		}

		yield return InMono.StartCoroutine( z.CoLoadModel( InData.m_ZombieInfo, inst.transform ) );
		int pathIndex = InData.GetRandomWay();
		if( false == m_DicPaths.ContainsKey( pathIndex ) )
		{
			Logger.onError( "[ZombieManager] CoLoadZombie.ZombieWay is missing." );
			// The model goes back to the cache before the object is destroyed, as in
			// CoDestroyZombie.
			if( null != z.GetModelObj() ) CachedZombieManager.Instance.Release( z.m_PrefabName, z.GetModelObj() );
			GameObject.Destroy( inst );
			m_ZombieCount--;
			yield break;
		}
		z.InitAnimation();
		z.InitZombieSounds();
		// Zombies always join the team opposite the local player's.
		z.TeamType = ( TeamType.ET_RED == ClassSingleton< GameDocument >.Instance.GetTeamType() ) ? TeamType.ET_BLUE : TeamType.ET_RED;
		// The chosen way has a matching ZombieWay in the level at this point.
		z.InitZombie( m_DicPaths[ pathIndex ] );
		m_ListZombies.Add( z );
	}

	/// <summary>
	/// Moves a zombie from the live list into the destroy queue, ignoring duplicates; m_ZombieCount
	/// drops only when CoDestroyZombie frees it.
	/// </summary>
	public void DoReadyDestroy( Zombie InZombie )
	{
		if( true == m_Destroy.Contains( InZombie ) ) return;
		if( true == m_ListZombies.Contains( InZombie ) ) m_ListZombies.Remove( InZombie );
		m_Destroy.Add( InZombie );
	}

	public int GetWave()
	{
		return m_Wave;
	}

	public List< Zombie > GetListZombies()
	{
		// The live list itself is returned, so callers see later changes to it.
		return m_ListZombies;
	}
}

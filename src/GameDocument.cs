/*
 * Keeps game state for the whole session in one singleton so that it survives scene changes:
 * identity, whisper targets, last-used room options, respawn pivots, battle start pose, round and
 * win results, server info and pad sprint state. Almost every member is a plain setter and getter
 * pair with no checks, so a value stays until it is overwritten. The PlayerDB is built in Awake
 * and dropped in OnDestroy, and GetMoney reads through it. SetPadSprinter is the only method with
 * behaviour of its own; it consults OptionData, the cached Player and the UIManager HUD.
 */
using UnityEngine;
using System.Xml.Serialization;


public class GameDocument : ClassSingleton<GameDocument>
{
	// Version Information.
	public string	Version { get; set; }
	public string	VersionCode	{ get; set; }

	// User Information.
	private string	m_PreviousSceneName				= string.Empty;
	public	string	UniqueID						{ get; set; }
	public string	Nickname						{ get; set; }
	
	private string	m_PlatformID					= string.Empty;	
	
	private string	m_WhisperRoomTargetNickname		= string.Empty;
	private int		m_WhisperTargetUserNo			= 0;
	
	// Scene 캐슁. (외부에서만 사용된다.)
	private	SceneBase m_Scene						= null;

	// Player 캐슁. (외부에서만 사용된다.)
	private	Player	m_Player						= null;
			
	private int m_Money								= 0;
	private	TeamType m_TeamType						= TeamType.RED;
	private int m_EnterRoomNumber					= 0;
	private bool m_EnterRoomPlaying					= false;
	private ShopItemDB m_SaveCashDB					= null;
	private PlayerDB m_PlayerDB						= null;


	// 씬 이동시 보관해야 될 데이터.
	private ShareType.S_GAME_SERVER_BASE	m_ServerInfo;
	
	// Respawn Point.
	private	RespawnPointPivot[]	m_RespawnPointPivot	= new RespawnPointPivot[2];

	// Room Option. 방 설정. 마지막사용한 옵션 설정.
	private int			m_LocalMapIndex			= 1;
	/// <summary>
	/// Starts at LAST, so until SetLocalGameType runs, IsLocalGameType matches only GameType.LAST.
	/// </summary>
	private GameType	m_LocalGameType			= GameType.LAST;
	private byte		m_LocalGoalRound		= 1;
	private int			m_LocalGoalLimit		= 100;
	private bool		m_bIntrusion			= true;
	private bool		m_bTeamBalance			= true;
	
	// Private Room.
	private RoomType	m_RoomType				= RoomType.Public;
	private string		m_Password				= string.Empty;
	
	// Battle Begin.
	private Vector3		m_BattleBeginPosition	= Vector3.zero;
	private Quaternion	m_BattleBeginRotation	= Quaternion.identity;
	
	
	/// <summary>
	/// Stays -1 until SetHostID is called.
	/// </summary>
	private int		m_HostID				= -1;

	// 승패 여부.
	private byte		m_LocalRound			= 0;
	/// <summary>
	/// Both result fields hold 2 until the round and battle setters overwrite them.
	/// </summary>
	private byte		m_LocalBattleWinTeam	= 2;
	private byte		m_LocalRoundWinTeam		= 2;
	
	// Battle Result
	private ShareType.S_BATTLE_RESULT	m_BattleResult;

	private bool		m_PadSprinter			= false;
	

	/// <summary>
	/// The PlayerDB exists only between Awake and OnDestroy; outside that span GetMoney
	/// dereferences null and throws.
	/// </summary>
	protected override void Awake()
	{
		m_PlayerDB = new PlayerDB();
	}

	protected override void OnDestroy()
	{
		m_PlayerDB	 = null;
	}
	
	public void SetPlatformID(string InID)
	{
		m_PlatformID = InID;
	}
	public string GetPlatformID()
	{
		return m_PlatformID;
	}
	
	public void SetSaveCashDB(ShopItemDB shopDB)
	{
		m_SaveCashDB = shopDB;
	}
	public ShopItemDB GetSaveCashDB()
	{
		return m_SaveCashDB;
	}
	
	public void SetWhisperRoomTargetNickname(string targetnickname)
	{
		m_WhisperRoomTargetNickname = targetnickname;
	}
	public string GetWhisperRoomTargetNickname()
	{
		return m_WhisperRoomTargetNickname;
	}
	public void SetWhisperTargetUserNo(int InUserNo)
	{
		m_WhisperTargetUserNo = InUserNo;
	}
	public int GetWhisperTargetUserNo()
	{
		return m_WhisperTargetUserNo;
	}
	
	public void SetPreviousSceneName(string InPreviousSceneName)
	{
		m_PreviousSceneName = InPreviousSceneName;
	}
	/// <summary>
	/// Records whichever scene is active at call time, so it must run before the next scene loads
	/// to capture the scene being left.
	/// </summary>
	public void SetPreviousSceneNameByCurrent()
	{
		SetPreviousSceneName(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
	public string GetPreviousSceneName()
	{
		return m_PreviousSceneName;
	}
	
	public void SetScene(SceneBase InSceneBase)
	{
		m_Scene = InSceneBase;
	}
	public SceneBase GetScene()
	{
		return m_Scene;
	}
	
	// Scene & UI Check
	public bool IsReadyUI<T>()
	{
		// Short-circuit order matters here: a null scene returns false before isLoadedUI is read.
		// The result is true only when a scene is cached, its UI is loaded and it is a T.
		if (null != GetScene() && GetScene().isLoadedUI && GetScene() is T)
		{
			return true;
		}
    
		return false;
	}
	
	
	// Respawn Point.
	public void SetRespawnPointPivot(RespawnPointPivot InRespawnPointPivot)
	{
		// A null pivot is ignored, and a later pivot for the same team replaces the earlier one.
		if (null != InRespawnPointPivot)
		{
			TeamType		eTeam	= InRespawnPointPivot.m_Team;
			// The team's integer value is the slot index, and the array has two entries, so only
			// team values 0 and 1 can be stored.
			m_RespawnPointPivot[(int)eTeam]	= InRespawnPointPivot;
		}
	}
	/// <summary>
	/// Returns null until a pivot for that team has been registered; otherwise the pivot picks the
	/// point.
	/// </summary>
	public GameObject GetRespawnPoint(TeamType InTeam)
	{
		if (null != m_RespawnPointPivot[(int)InTeam])
		{
			return m_RespawnPointPivot[(int)InTeam].GetPoint();
		}
		
		return null;
	}
	/// <summary>
	/// Same null rule as above, with the slot passed through to the pivot.
	/// </summary>
	public GameObject GetRespawnPoint(TeamType InTeam, int InSlot)
	{
		if (null != m_RespawnPointPivot[(int)InTeam])
		{
			return m_RespawnPointPivot[(int)InTeam].GetPoint(InSlot);
		}
		
		return null;
	}
	/// <summary>
	/// Same null rule; the pivot chooses the point through GetPointAlone.
	/// </summary>
	public GameObject GetRespawnPointAlone(TeamType InTeam)
	{
		if (null != m_RespawnPointPivot[(int)InTeam])
		{
			return m_RespawnPointPivot[(int)InTeam].GetPointAlone();
		}
		
		return null;
	}
	
	
	// Battle Begin.
	public void SetBattleBeginLocation(Vector3 InPos, Quaternion InRot)
	{
		m_BattleBeginPosition	= InPos;
		m_BattleBeginRotation	= InRot;
	}
	public Vector3 GetBattleBeginPosition()
	{
		return m_BattleBeginPosition;
	}
	public Quaternion GetBattleBeginRotation()
	{
		return m_BattleBeginRotation;
	}
	
	
	/// <summary>
	/// Cached reference only; SetPadSprinter does nothing while this is null.
	/// </summary>
	public void SetPlayer(Player InPlayer)
	{
		m_Player = InPlayer;
	}
	public Player GetPlayer()
	{
		return m_Player;
	}
	
	
	public int GetLocalMapIndex()
	{
		return m_LocalMapIndex;
	}
	public void SetLocalMapIndex(int InIndex)
	{
		m_LocalMapIndex = InIndex;
	}

	// Game Type.
	public GameType GetLocalGameType()
	{
		return m_LocalGameType;
	}
	public void SetLocalGameType(GameType InGameType)
	{
		m_LocalGameType = InGameType;
	}
	
	public bool IsLocalGameType(GameType InGameType) 
	{ 
		// This is a plain equality test; the ternary adds nothing to it.
		return ((InGameType == m_LocalGameType) ? true : false);
	}

	// Goal Round.
	public void SetLocalGoalRound(byte InGoal)
	{
		m_LocalGoalRound = InGoal;
	}
	/// <summary>
	/// The goal is stored as a byte, so values lie in 0 to 255 even though the getter returns an
	/// int.
	/// </summary>
	public int GetLocalGoalRound()
	{
		return m_LocalGoalRound;
	}

	// Goal Limit.
	public void SetLocalGoalLimit(int InGoal)
	{
		m_LocalGoalLimit = InGoal;
	}
	public int GetLocalGoalLimit()
	{
		return m_LocalGoalLimit;
	}

	// Team Type.
	public void SetTeamType(TeamType InTeamType)
	{
		m_TeamType = InTeamType;
	}
	public TeamType GetTeamType()
	{
		return m_TeamType;
	}

	// Intrusion
	public void	SetLocalIntrusion(bool bIntrusion)
	{
		m_bIntrusion = bIntrusion;
	}
	public bool GetLocalIntrusion()
	{
		return m_bIntrusion;
	}

	// TeamBalance
	public void SetLocalTeamBalance(bool bTeamBalance)
	{
		m_bTeamBalance = bTeamBalance;
	}
	public bool GetLocalTeamBalance()
	{
		return m_bTeamBalance;
	}

	// Room Type.
	public void SetLocalRoomType(RoomType InRoomType)
	{
		m_RoomType = InRoomType;
	}
	public RoomType GetLocalRoomType()
	{
		return m_RoomType;
	}
	
	// Local Password.
	public void SetLocalPassword(string Password)
	{
		m_Password = Password;	
	}
	public string GetLocalPassword()
	{
		return m_Password;
	}
	
	// Room Number.
	public void SetEnterRoomNumber(int roomnumber)
	{
		m_EnterRoomNumber = roomnumber;	
	}
	public int GetEnterRoomNumber()
	{
		return m_EnterRoomNumber;
	}
	
	// Is Enter Room Playing Game ?
	public void SetEnterRoomPlaying(bool InPlaying)
	{
		m_EnterRoomPlaying = InPlaying;
	}
	public bool IsEnterRoomPlaying()
	{
		return m_EnterRoomPlaying;
	}
	
	// HostID
	public void SetHostID(int InHostID)
	{
		m_HostID = InHostID;
	}
	public int GetHostID()
	{
		return m_HostID;
	}

	// 돈.
	public int GetMoney(ShopCostType costType)
	{
		// Only Dia reads the dia balance; every other cost type returns the coin count.
		if(costType == ShopCostType.Dia)
		{
			return GetPlayerDB().GetDia();
		}
		
		return GetPlayerDB().GetCoin();
	}

	// Local Round.
	public void SetLocalRound(byte InRound)
	{
		m_LocalRound = InRound;
	}
	public byte GetLocalRound()
	{
		return m_LocalRound;
	}

	// Battle Win Team.
	public void SetBattleWinTeam(byte InWinTeam)
	{
		m_LocalBattleWinTeam = InWinTeam;
	}
	public byte	GetBattleWinTeam()
	{
		return m_LocalBattleWinTeam;
	}

	// Round Win Team.
	public void SetRoundWinTeam(byte InWinTeam)
	{
		m_LocalRoundWinTeam = InWinTeam;
	}
	public byte GetRoundWinTeam()
	{
		return m_LocalRoundWinTeam;
	}
	
	// Battle Result
	public ShareType.S_BATTLE_RESULT GetBattleResult()
	{
		return m_BattleResult;
	}
	public void SetBattleResult(ShareType.S_BATTLE_RESULT InBattleResult)
	{
		m_BattleResult	= InBattleResult;
	}

	/// <summary>
	/// Updates the pad sprint flag and, only when the value actually changes, resets the player's
	/// sprint and sends its lower-body animation. For example, false to true turns HUD zooming off,
	/// resets and sends, while true to true does nothing. With no cached player the call returns
	/// early and the flag keeps its old value.
	/// </summary>
	public void SetPadSprinter(bool InSprinter)
	{
		Player player = GetPlayer();
		if (null == player)
		{
			return;
		}

		if (OptionData.Instance.IsUsePadControl())
		{
			// Keeping the old value lets repeated calls with the same value skip the player
			// updates.
			bool bPrevSprinter = m_PadSprinter;
			m_PadSprinter = InSprinter;
			
			if (m_PadSprinter)
			{
				// Sprinter Enable.
				if (bPrevSprinter != m_PadSprinter)
				{
					// Sprinter를 바로 사용할 경우 Zooming을 감지 못해서.. UI가 꺼져버리는 문제가 있다. 그래서 강제로 꺼버려준다.
					if (UIManager.Instance.GetHUDControlsTL())
					{
						UIManager.Instance.GetHUDControlsTL().SetZooming(false);
					}
					
					player.ResetSprinter();
					player.SendPlayerLowerAnim();
				}
			}	
			else
			{
				// Sprinter Disable.
				if (bPrevSprinter != m_PadSprinter)
				{
					player.ResetSprinter();
					player.SendPlayerLowerAnim();
				}
			}
		}
		else
		{
			// Without pad control, sprinting is always reported as off and the player is not
			// notified.
			m_PadSprinter = false;	
		}
	}
	public bool IsPadSprinter()
	{
		return m_PadSprinter;	
	}
	
	public PlayerDB GetPlayerDB()
	{
		return m_PlayerDB;
	}

	// Server Info
	public void								SetServerInfo(ShareType.S_GAME_SERVER_BASE InBase){ m_ServerInfo = InBase; }
	public ShareType.S_GAME_SERVER_BASE		GetServerInfo()										{ return m_ServerInfo; }

	// BT Task
	public string m_BTTaskLog = string.Empty;
}

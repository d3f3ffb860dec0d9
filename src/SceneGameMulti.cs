/*
 * Runs one multiplayer battle scene: it loads the map, the local player, pooled objects and the
 * other players, then plays the rounds the server drives. Update moves a step machine from Start
 * through ReadyLoadLevel, LoadedLevel, DoLoadPlayer, LoadedPlayer and WaitCount. The loading
 * coroutines set the LoadedLevel and LoadedPlayer steps themselves. At WaitCount the client
 * reports LoadingComplete, and server handlers bound in InitStub then move the scene to KickOff,
 * EndRound and GameOver. During KickOff each frame sends the local player's position and
 * lower-body animation to peers at fixed intervals. Shared state lives in the GameDocument,
 * BattlePlayer, MultiManager, RoomManager and UIManager singletons, which the handlers update and
 * the HUD reads back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 멀티플레이 게임 씬.
/// 1. 맵/플레이어 로드.
/// 2. 생성 완료 후 카운트 다운.
/// </summary>
public class SceneGameMulti : SceneBase
{
	/// <summary>
	/// Root instance of the map prefab, created in CoLoadLevel. It is handed to ZombieManager.Init
	/// at kickoff and cleared in OnDestroy; it stays null if map loading stopped early.
	/// </summary>
	private GameObject	m_Level;
	
	/// <summary>
	/// Destination marker component found by CoLoadMisc. That coroutine runs alongside player
	/// loading, so this can still be null when play begins; UpdateDestination checks it every
	/// frame.
	/// </summary>
	private MovePoint	m_MovePoint;

	/// <summary>
	/// Seconds gathered since the last position/rotation send. Once it passes 0.13 it is set back
	/// to 0, not reduced by 0.13, so any extra frame time is dropped.
	/// </summary>
	private float		m_SendPlayerPosRot;		// 현재 포지션(회전) 주기적으로 보내기.

	/// <summary>
	/// Seconds gathered since the last lower-body animation send; the limit is 0.45 s and it is set
	/// back to 0 the same way.
	/// </summary>
	private float		m_SendPlayerLowerAnim;	// 현재 하체 모션 주기적으로 보내기.

	/// <summary>
	/// 생성자.
	/// </summary>
	public SceneGameMulti()
	{
	}
	
	/// <summary>
	/// Runs before any Update. After base initialisation it sets the frame-rate cap and enters the
	/// Start step, which resets the scores.
	/// </summary>
	private void Awake()
	{
		Initialize();

		// vSync is turned off because Unity ignores Application.targetFrameRate while vSyncCount
		// is above zero. The option value then picks the cap: 2 gives 60 fps, 1 gives 55, and
		// anything else gives 45.
		QualitySettings.vSyncCount = 0;

		// 60 : 중상
		// 55 : 중하
		// 45 : 하
		if( 2 == OptionData.Instance.GetFrameRateHigh())
			Application.targetFrameRate = 60;
		else if(1 == OptionData.Instance.GetFrameRateHigh())
			Application.targetFrameRate = 55;
		else
			Application.targetFrameRate = 45;

		// Update moves on from Start only after isLoadedUI becomes true, so loading waits for the
		// UI.
		ChangeSceneStep(SceneSteps.Start);
	}

	private void Start()
	{}

	private void OnDestroy()
	{
		// Clears GameDocument's player reference, so nothing after this scene reaches the
		// destroyed Player through the singleton.
		ClassSingleton<GameDocument>.Instance.SetPlayer(null);
		m_Level	= null;

		m_MovePoint	= null;

		Destroy();
	}

	/// <summary>
	/// Points the shared server-to-client stub at this scene's handlers, so server messages are
	/// handled here while the scene is alive. The peer-to-peer stub is bound at the end for
	/// position and status traffic.
	/// </summary>
	protected override void InitStub()
	{
		StoC.Stub stub = NetworkClient.Instance.GetStub();

		stub.	Round						=	Round					;
		stub.	ReadyRound					=	ReadyRound				;
		stub.	StartRound					=	StartRound				;
		stub.	EndRound					=	EndRound				;

		stub.	AllClearBattlePlayer		=	AllClearBattlePlayer	;
		stub.	AddBattlePlayer				=	AddBattlePlayer			;
		stub.	UpdateBattlePlayer			=	UpdateBattlePlayer		;
		stub.	UpdateBattlePlayerState		=	UpdateBattlePlayerState	;
		stub.	RemoveBattlePlayer			=	RemoveBattlePlayer		;

		stub.	FinishBattle				=	FinishBattle			;
		stub.	BattleResult				=	BattleResult			;

		stub.	RoomOption					=	RoomOption				;
		stub.	RoomState					=	RoomState				;

		stub.	AllClearRoomSlot			=	AllClearRoomSlot		;
		stub.	AllClearRoomPlayer			=	AllClearRoomPlayer		;
		stub.	AddRoomSlot					=	AddRoomSlot				;
		stub.	AddRoomPlayer				=	AddRoomPlayer			;
		stub.	EnterRoom					=	EnterRoom				;

		stub.	Die							=	Die						;
		stub.	NoticeKill					=	NoticeKill				;
		stub.	ReadyRespawn				=	ReadyRespawn			;
		stub.	Respawn						=	Respawn					;
		stub.	Invincible					= 	Invincible				; // 무적.

		stub.	Observer					=	Observer				;
		stub.	QuickRespawnFail			=	QuickRespawnFail		;
		// This binds the PlayerStatus overload that takes a list of S_PLAYER_STATUS_INFO, because
		// that signature matches the server stub's delegate.
		stub.	PlayerStatus				=	PlayerStatus			;

		stub.	TeamKillStatus				=	TeamKillStatus			;
		stub.	TeamRoundStatus				=	TeamRoundStatus			;

		stub.	FirstKill					=	FirstKill				;
		stub.	ContinueKill				=	ContinueKill			;

		stub.	ChangeEquipment				=	ChangeEquipment			;
		stub.	SetWeapon					=	SetWeapon				;

		stub.	ChangeWeapon				=	ChangeWeapon			;
		stub.	UpdateBattlePlayerEquipment	=	UpdateBattlePlayerEquipment;

		stub.	ServerChat					=	ServerChat				;
		stub.	ServerChatFail				=	ServerChatFail			;
		stub.	BattleChat					=	BattleChat				;
		stub.	BattleChatFail				=	BattleChatFail			;
		stub.	Whisper						=	Whisper					;
		stub.	WhisperFail					=	WhisperFail				;

		stub.	AddMail						=	AddMail					;
		stub.	RemoveMail					=	RemoveMail				;
		stub.	AttendEvent					=	AttendEvent				;

		stub.	ActivatePeriodItem			=	ActivatePeriodItem		;

		stub.	UpdateRoomPlayerState		=	UpdateRoomPlayerState	;

		stub.	WatchResultAD				=	WatchResultAD			;

		stub.	KillZombie					= 	KillZombie				;

		// P2P.
		CtoC.Stub p2p = NetworkClient.Instance.GetP2PStub();

		p2p.	PlayerPos					= PlayerPos					;
		p2p.	PlayerRot					= PlayerRot					;
		p2p.	PlayerLocation				= PlayerLocation			;
		// Here the other PlayerStatus overload is bound, the one taking a message byte and a
		// string, because the peer stub's delegate has that signature.
		p2p.	PlayerStatus				= PlayerStatus 				;
	}
	
	/// <summary>
	/// Sets the message names listed below back to the handlers held by the initial stubs. Only the
	/// names assigned here are restored.
	/// </summary>
	protected override void DestroyStub()
	{
		StoC.Stub stub = NetworkClient.Instance.GetStub();
		StoC.Stub init = NetworkClient.Instance.GetInitStub();

		stub.Round						= init.Round					;
		stub.ReadyRound					= init.ReadyRound				;
		stub.StartRound					= init.StartRound				;

		stub.FinishBattle				= init.FinishBattle				;
		stub.BattleResult				= init.BattleResult				;

		stub.RoomOption					= init.RoomOption				;
		stub.RoomState					= init.RoomState				;

		stub.AllClearRoomSlot			= init.AllClearRoomSlot			;
		stub.AllClearRoomPlayer			= init.AllClearRoomPlayer		;
		stub.AddRoomSlot				= init.AddRoomSlot				;
		stub.AddRoomPlayer				= init.AddRoomPlayer			;
		stub.EnterRoom					= init.EnterRoom				;

		stub.Die						= init.Die						;
		stub.NoticeKill					= init.NoticeKill				;
		stub.ReadyRespawn				= init.ReadyRespawn				;
		stub.Respawn					= init.Respawn					;
		stub.QuickRespawnFail			= init.QuickRespawnFail			;

		stub.UpdateRoomPlayerState		= init.UpdateRoomPlayerState	;

		stub.RoomChat					= init.RoomChat					;

		stub.FirstKill					= init.FirstKill				;
		stub.ContinueKill				= init.ContinueKill				;

		stub.ChangeEquipment			= init.ChangeEquipment			;
		stub.SetWeapon					= init.SetWeapon				;
		stub.ChangeWeapon				= init.ChangeWeapon				;

		stub.RoomChatFail				= init.RoomChatFail				;
		stub.BattleChat					= init.BattleChat				;
		stub.BattleChatFail				= init.BattleChatFail			;
		stub.Notice						= init.Notice					;

		stub.AddMail					= init.AddMail					;
		stub.RemoveMail					= init.RemoveMail				;
		stub.AttendEvent				= init.AttendEvent				;

		// P2P.
		CtoC.Stub p2p = NetworkClient.Instance.GetP2PStub();
		CtoC.Stub p2p_init = NetworkClient.Instance.GetInitP2PStub();

		p2p.	PlayerPos				= p2p_init.PlayerPos					;
		p2p.	PlayerRot				= p2p_init.PlayerRot					;
		p2p.	PlayerLocation			= p2p_init.PlayerLocation				;
		p2p.	PlayerStatus			= p2p_init.PlayerStatus					;
	}

	/// <summary>
	/// Once the base UI load is done, this hides the wait spinner and shows the waiting HUD, whose
	/// player count UpdateWaiting refreshes each frame. Then it starts the music.
	/// </summary>
	public override void LoadCompletedUI()
	{
		base.LoadCompletedUI();

		WaitProgress.Instance.Hide();
		
		if(null != UIManager.Instance.GetHUDWaiting())
			UIManager.Instance.GetHUDWaiting().SetVisible(true);
		
		PlayBGM();
	}

	/// <summary>
	/// Picks the track by game type: "Zombie" for ZombieAttack and "Game" for every other mode.
	/// CoPlayBGM is run as a coroutine.
	/// </summary>
	public override void PlayBGM()
	{
		if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			StartCoroutine(CoPlayBGM("Zombie"));
		}
		else
		{
			StartCoroutine(CoPlayBGM("Game"));
		}
	}

	/// <summary>
	/// Does nothing until the UI has loaded. Each branch runs only on its matching step, and the
	/// step it moves to is different, so each move happens once. The loaders and the server
	/// handlers set the steps that come between.
	/// </summary>
	protected override void Update()
	{
		if(false == isLoadedUI)
			return;

		if(SceneSteps.Start == m_CurSceneStep)
		{
			ChangeSceneStep(SceneSteps.ReadyLoadLevel);
		}
		else if(SceneSteps.LoadedLevel == m_CurSceneStep)
		{
			// The spinner stays up while the player and the other characters load; CoLoadPlayer
			// hides it when it finishes.
			WaitProgress.Instance.Show();
			
			ChangeSceneStep(SceneSteps.DoLoadPlayer);
		}
		else if(SceneSteps.LoadedPlayer == m_CurSceneStep)
		{
			ChangeSceneStep(SceneSteps.WaitCount);
		}
		else if(SceneSteps.KickOff == m_CurSceneStep)
		{
			UpdateDestination();

			if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
			{
				UpdateZombie();
			}
		}

		// These three calls run every frame once the UI is loaded, whatever the step.
		// UpdatePlayerPosRot checks the KickOff step itself.
		UpdateWaiting();

		CachedManager.Instance.OnUpdate(UnityEngine.Time.deltaTime);		// 캐쉬된 오브젝트 관리.

		UpdatePlayerPosRot();
	}

	/// <summary>
	/// Sends the local player's state to peers, but only when the player is alive, not flying, not
	/// observing, and the step is KickOff. Time is counted only under those conditions, so the
	/// timers pause while the player is dead. At 60 fps (about 0.0167 s a frame) the 0.13 limit is
	/// passed on the 8th frame (0.133 s). That gives roughly 7.5 sends a second.
	/// </summary>
	private void UpdatePlayerPosRot()
	{
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		
		if(null == InPlayer)
			return;

		if(false == InPlayer.IsInDead() && false == InPlayer.IsFlyMode() && false == InPlayer.IsObserverMode())
		{
			if(GetSceneStep() == SceneSteps.KickOff)
			{
				m_SendPlayerPosRot += UnityEngine.Time.deltaTime;
				
				if( 0.13f < m_SendPlayerPosRot)
				{
					// The jump flag goes out in the same tick as the position. bool.ToString
					// produces "True" or "False", and the peer receives this in
					// MultiManager.RecvPlayerStatus.
					BattlePlayer.Instance.SendPlayerPosRot();

					m_SendPlayerPosRot = 0.0f;

					string jumpvalue = ClassSingleton<GameDocument>.Instance.GetPlayer().IsInJumping().ToString();
					BattlePlayer.Instance.SendPlayerStatus(P2PMessage.Jump, jumpvalue);
				}

				m_SendPlayerLowerAnim += UnityEngine.Time.deltaTime;

				// At 45 fps (about 0.0222 s a frame) 20 frames reach only 0.444 s, so the
				// animation goes out on the 21st frame (0.467 s).
				if( 0.45f < m_SendPlayerLowerAnim)
				{
					m_SendPlayerLowerAnim = 0.0f;

					InPlayer.SendPlayerLowerAnim();
				}
			}
		}
	}
		
	/// <summary>
	/// The &lt;= test depends on the order in which SceneSteps is declared: every step up to and
	/// including KickOff keeps the waiting HUD's count of loaded players up to date.
	/// </summary>
	private void UpdateWaiting()
	{
		if (isLoadedUI == true && m_CurSceneStep <= SceneSteps.KickOff)
		{
			if (null != UIManager.Instance.GetHUDWaiting())
			{
				UIManager.Instance.GetHUDWaiting().SetNumber(BattlePlayer.Instance.GetCountLoadedPlayerInBattle());
			}
		}
	}

	/// <summary>
	/// 씬 단계 변경.
	/// </summary>
	/// <param name="InSceneStep">SceneStep.</param>
	private void ChangeSceneStep(SceneSteps InSceneStep)
	{
		// Asking for the current step again does nothing, so a coroutine or handler can never
		// restart the work of a step that is already active.
		if(m_CurSceneStep == InSceneStep)
		{
			return;
		}

		m_PrevSceneStep		= m_CurSceneStep;
		m_CurSceneStep		= InSceneStep;

		// Read once for all cases. It can be null, for example before the player prefab has
		// loaded, so each case checks it.
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();

		switch(InSceneStep)
		{
		case SceneSteps.Start:
			DoStart();
			break;
		// Loads the map. CoLoadLevel ends by moving to LoadedLevel, and Update then moves on to
		// DoLoadPlayer.
		case SceneSteps.ReadyLoadLevel:
			// 맵 및 캐릭터 로드.
			StartCoroutine(CoLoadLevel());
			break;
		case SceneSteps.LoadedLevel:
			//--------------------------------------------------------------------------------
			// 맵 로드 완료.
			//--------------------------------------------------------------------------------
			break;
		case SceneSteps.DoLoadPlayer:
			// Both loaders start in this step. Only CoLoadPlayer moves the step to LoadedPlayer,
			// so that step can arrive before CoLoadMisc has set m_MovePoint.
			Set2DUI(false, CameraClearFlags.Nothing);

			// 난입, 무기 프리뷰 로드.
			StartCoroutine(CoLoadMisc());

			StartCoroutine(CoLoadPlayer());
			break;
		case SceneSteps.LoadedPlayer:
			Set2DUI(true, CameraClearFlags.Depth);
			
			// Cursor.
			if(null != UICamera.current)
			{
				// The cursor is hidden and locked only when an NGUI camera is current.
				UICamera.current.autoHideCursor = true;
				Cursor.lockState = CursorLockMode.Locked;
			}
			break;
		case SceneSteps.WaitCount:
			if(null != InPlayer)
			{
				// Before reporting to the server, the HUD is shown with both flags false.
				InPlayer.ShowHUDUI(false, false);
			}
			
			// Reports that loading is done. After this the scene waits in WaitCount until the
			// server's StartRound message, which is the only place here that moves to KickOff.
			NetworkClient.Instance.GetProxy().LoadingComplete(HostID.HostID_Server, RmiContext.SecureReliableSend);
			break;
		case SceneSteps.KickOff:
			OnKickOff();
			break;
		case SceneSteps.EndRound:
			if(null != InPlayer)
			{
				// At the end of a round the local player stops firing, leaves the scope, has its
				// fire state reset, loses control and has its HUD hidden. In RoundMatch the left
				// menu is shown again.
				InPlayer.OnFire(false);
				InPlayer.ReleaseScope();
				InPlayer.SetFireStateReady();
				InPlayer.OnOffControl(false);
				InPlayer.ShowHUDUI(false, false);
				
				if (ClassSingleton<GameDocument>.Instance.GetLocalGameType() == GameType.RoundMatch)
				{
					if (null != UIManager.Instance.GetHUDMenuLeft())
						UIManager.Instance.GetHUDMenuLeft().SetVisible(true);
				}
			}
			break;
		case SceneSteps.GameOver:
			if(null != InPlayer)
			{
				InPlayer.ShowHUDUI(false, false);
			}

			// DoGameOver calls ShowInventory(false, false), which turns control back on for
			// non-observers. That is why control is turned off again after it.
			DoGameOver();

			if(null != InPlayer)
			{
				InPlayer.SetFireStateReady();
				
				if(null != InPlayer.GetBTData())
					InPlayer.GetBTData().Reset();

				InPlayer.OnOffControl(false);
			}
			
			// In practice rooms the left menu is hidden at game over; OnKickOff shows it in
			// practice rooms.
			if (ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Practice)
			{
				if (null != UIManager.Instance.GetHUDMenuLeft())
					UIManager.Instance.GetHUDMenuLeft().SetVisible(false);
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs once when a round starts. Non-observers get the full HUD and control, the primary
	/// weapon is selected, and the practice and menu widgets are set by room type. A zombie round
	/// also starts the ZombieManager.
	/// </summary>
	private void OnKickOff()
	{
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != InPlayer)
		{
			InPlayer.ShowHUDUI(true, !InPlayer.IsObserverMode());
		
			if(null != UIManager.Instance.GetHUDMenuTop())
			{
				if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
				{
					UIManager.Instance.GetHUDMenuTop().OnOffLabelPracticeDesc(false);
				}
				else
				{
					// The practice description label shows only for Practice rooms that are not in
					// zombie mode.
					UIManager.Instance.GetHUDMenuTop().OnOffLabelPracticeDesc(RoomType.Practice == ClassSingleton<GameDocument>.Instance.GetLocalRoomType() ? true : false);
				}
			}
			
			// Observers get no control. ShowInventory and OnClosePopupMenu use the same rule when
			// they give control back.
			InPlayer.OnOffControl(!InPlayer.IsObserverMode());
			
			// 기본 무기 설정.
			InPlayer.OnSetWeapon((int)EquipmentType.Primary, true);
			
			if (null != UIManager.Instance.GetHUDMenuTopLeft())
			{
				PlayerDB InPlayerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
				if (InPlayerDB != null)
				{
				}
			}
			
			if (ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Practice)
			{
				if (null != UIManager.Instance.GetHUDPractice())
				{
					UIManager.Instance.GetHUDPractice().SetVisible(true);
					if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
					{
						UIManager.Instance.GetHUDPractice().SetText(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_MODE_DESC_ZOMBIE_ATTACK));
					}
					else
					{
						UIManager.Instance.GetHUDPractice().SetText(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_MODE_DESC_PRACTICE));
					}
				}
				
				if (null != UIManager.Instance.GetHUDMenuLeft())
					UIManager.Instance.GetHUDMenuLeft().SetVisible(true);

				// The pad guide is run only while IsPadGuide still reports false.
				if (false == ClassSingleton<PracticeManager>.Instance.IsPadGuide())
					ClassSingleton<PracticeManager>.Instance.DoPadGuide();
			}
			else
			{
				// Outside practice rooms the left menu is hidden, unless the inventory is open at
				// that moment.
				if (false == UIManager.Instance.IsVisibleInventory())
				{
					if (null != UIManager.Instance.GetHUDMenuLeft())
						UIManager.Instance.GetHUDMenuLeft().SetVisible(false);
				}
			}
			
			ClassSingleton<PracticeManager>.Instance.DoOldbie();
		}
		
		if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			// Uses the map index from RoomOption and the level built by CoLoadLevel. If that
			// instantiation failed, m_Level is passed as null.
			ClassSingleton<ZombieManager>.Instance.Init(ClassSingleton<GameDocument>.Instance.GetLocalMapIndex(), m_Level);
		}
	}
	
	/// <summary>
	/// Drops the destination marker from Point to Bottom, then lets it spring. SetTime grows by
	/// deltaTime / Dist * 4, so the drop takes Dist / 4 seconds: with Dist 2 it takes 0.5 s. Once
	/// SetTime reaches 1, only the spring flag is set.
	/// </summary>
	private void UpdateDestination()
	{
		// The marker, the toggle HUD and its destination must all exist. "false ==" on the HUD
		// relies on UnityEngine.Object's bool conversion, which is false for a null or destroyed
		// object.
		if (null == m_MovePoint || null == m_MovePoint.gameObject || false == UIManager.Instance.GetHUDMoveToggle() ||
		    UIManager.Instance.GetHUDMoveToggle().GetDestination() == null)
		{
			return;
		}

		if (UIManager.Instance.GetHUDMoveToggle().GetDestination().isSet == true)
		{
			if (UIManager.Instance.GetHUDMoveToggle().GetDestination().SetTime < 1.0f)
			{
				// The position comes from SetTime before this frame's increase, so the marker is
				// one frame behind the counter. With Dist 0 the float division gives infinity, and
				// the next frame goes straight to the spring branch.
				Vector3 v = Vector3.Lerp(UIManager.Instance.GetHUDMoveToggle().GetDestination().Point, UIManager.Instance.GetHUDMoveToggle().GetDestination().Bottom, UIManager.Instance.GetHUDMoveToggle().GetDestination().SetTime);
				UIManager.Instance.GetHUDMoveToggle().GetDestination().SetTime += Time.deltaTime / UIManager.Instance.GetHUDMoveToggle().GetDestination().Dist * 4;
				
				m_MovePoint.transform.localPosition = v;
				m_MovePoint.isSpring = false;
				m_MovePoint.Refresh();
			}
			else
			{
				m_MovePoint.isSpring = true;
			}
		}
		else
		{
			// With no destination set, the marker is parked 1000 units below the origin, the same
			// spot CoLoadMisc first puts it in.
			m_MovePoint.transform.localPosition = new Vector3(0, -1000, 0);
		}
	}

	private void UpdateZombie()
	{
		// Runs only during KickOff in ZombieAttack. The scene passes itself along with the frame
		// time.
		ClassSingleton<ZombieManager>.Instance.OnUpdate(UnityEngine.Time.deltaTime, this);
	}
	
	/// <summary>
	/// Called when the scene enters Start, so team and player scores begin at zero for this battle.
	/// </summary>
	private void DoStart()
	{
		MultiManager.Instance.ResetTeamScore();
		MultiManager.Instance.ResetPlayerScore();
	}
	
	/// <summary>
	/// Closes the revive and scoreboard panels, then closes both inventory panels through
	/// ShowInventory.
	/// </summary>
	private void DoGameOver()
	{
		if (null != UIManager.Instance.GetHUDJewelRevive())
			UIManager.Instance.GetHUDJewelRevive().SetVisible(false);
		
		if (null != UIManager.Instance.GetHUDScoreBoard())
			UIManager.Instance.GetHUDScoreBoard().SetVisible(false);
		
		ShowInventory(false, false);
	}
	
	private void ShowLoadingBar(bool InShow)
	{
		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetVisible(InShow);
	}
	
	/// <summary>
	/// Loads the map bundle and instantiates it, then registers respawn points, applies the skybox,
	/// ambient light and lightmaps, and starts the minimap load. The loading bar goes from 0 to 0.1
	/// to 0.2. If the map data or prefab is missing it exits before LoadedLevel, and Update does
	/// not move past ReadyLoadLevel.
	/// </summary>
	private IEnumerator CoLoadLevel()
	{
		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0);
		
		int curMapIndex = ClassSingleton<GameDocument>.Instance.GetLocalMapIndex();

		MapInfoData mid = MapInfoManager.Instance.GetData(curMapIndex);
		if(null == mid)
			yield break;
		
		string tMapName = mid.m_PrefabName;
		
		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.1f);
		
		// 해당 맵의 에셋 번들을 로딩.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Map/", tMapName));

		// The bundle must be loaded first. Get then looks up the asset by the same "Patch" group
		// and the "/Map/" path plus the prefab name.
		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Map/" + tMapName);
		if(null == go)
		{
			Logger.onError("[SceneGameMulti] CoLoadLevel.Get.(" + tMapName + ") is null.");
			yield break;
		}

		m_Level = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
		if(null != m_Level)
		{
			m_Level.transform.localPosition = Vector3.zero;
			m_Level.transform.localRotation = Quaternion.identity;
			
			// Waits one frame, so Start has run on the new level's active components before the
			// shader refresh and the child lookups below.
			yield return null;

			//뿌연 수정
			UtilFunc.RefreshShader(m_Level);
			
			{
				// Every RespawnPointPivot under the level is passed to GameDocument one at a time.
				// Unity returns an empty array, not null, when there are none.
				RespawnPointPivot[] rps = m_Level.GetComponentsInChildren<RespawnPointPivot>();
				if(null != rps)
				{
				    int loop = rps.Length;
				    for(int i = 0; i < loop; i++)
				    {
				        ClassSingleton<GameDocument>.Instance.SetRespawnPointPivot(rps[i]);
				    }
				}
			}
			
			// skybox.
			string skyMaterialName = ClassSingleton<RenderSettingManager>.Instance.GetSkyMaterialName(mid.m_RenderSettingIndex);
			// Both names come from the map's render-setting index. The skybox changes only if both
			// are non-empty and the material loads; the shader is then set again by name through
			// Shader.Find.
			string skyShaderName = ClassSingleton<RenderSettingManager>.Instance.GetSkyShaderName(mid.m_RenderSettingIndex);
			if(false == string.IsNullOrEmpty(skyMaterialName) && false == string.IsNullOrEmpty(skyShaderName))
			{
				yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Skybox/", skyMaterialName));
				Material skyMaterial = ResourceLoader.Instance.Get<Material>("Patch", "/Skybox/" + skyMaterialName);
				if (null != skyMaterial)
				{
					RenderSettings.skybox = skyMaterial;
					RenderSettings.skybox.shader = Shader.Find(skyShaderName);
				}
				else
					Logger.onError("[SceneGameMulti] CoLoadLevel.Get.(" + skyMaterialName + ") is null.");
			}

			// 맵 셋팅 정보로 라이트맵 입력.
			MapSettings ms = m_Level.GetComponent<MapSettings>();
			// A map with no MapSettings, or one with no lightmaps, gets flat white ambient light.
			// The reflection and lightmap settings left over from before stay in place.
			if(null == ms || ms.m_Lightmaps == null  || 0 >= ms.m_Lightmaps.Length)
			{
				UtilFunc.SetAmbient(UnityEngine.Rendering.AmbientMode.Flat, Color.white, Color.white, Color.white);
			}
			else
			{
				UtilFunc.SetAmbient(ms.m_AmbientMode, ms.m_AmbientSkyColor, ms.m_AmbientEquatorColor, ms.m_AmbientGroundColor);
				RenderSettings.reflectionIntensity = ms.m_ReflectIntensityMultiplier;
				RenderSettings.reflectionBounces = ms.m_ReflectBounce;

				// Each lightmap texture becomes the colour map of one LightmapData, in order:
				// three textures give a three-entry array. Lightmaps are used non-directional.
				int count = ms.m_Lightmaps.Length;
				LightmapData[] datas = new LightmapData[count];
				for(int i = 0; i < count; i++)
				{
					datas[i] = new LightmapData();
					datas[i].lightmapColor = ms.m_Lightmaps[i];
				}
				LightmapSettings.lightmaps = datas;
				LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
			}

			// The minimap load is not waited for, so LoadedLevel can come before the navigation
			// HUD has its texture.
			StartCoroutine(CoLoadNavigation(curMapIndex));
		}

		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.2f);
		
		// This is reached after a successful instantiate and moves Update on to DoLoadPlayer.
		ChangeSceneStep(SceneSteps.LoadedLevel);
	}

	private IEnumerator CoLoadMisc()
	{
		// Loads the destination-marker prefab. Any failure logs and leaves m_MovePoint null, which
		// UpdateDestination allows.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/FX/", "MovePoint"));

		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/FX/MovePoint");
		if(null == go)
		{
			Logger.onError("[SceneGameMulti] CoLoadMisc.go is null.");
			yield break;
		}

		GameObject inst = (GameObject)Instantiate(go, ClassSingleton<GameDocument>.Instance.GetBattleBeginPosition(), ClassSingleton<GameDocument>.Instance.GetBattleBeginRotation());
		if(null == inst)
		{
			Logger.onError("[SceneGameMulti] CoLoadMisc.inst is null.");
			yield break;
		}
		
		yield return null;
		
		// Hidden 1000 units down after one frame; UpdateDestination moves it when a destination is
		// set.
		inst.transform.localPosition	= Vector3.down * 1000.0f;
		
		m_MovePoint = inst.GetComponent<MovePoint>();
	}
	
	// 캐릭터 로드.
	private IEnumerator CoLoadPlayer()
	{
		// 내 걸 찾아야 함..
		int slot = BattlePlayer.Instance.GetSlotByUserNo(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo());

		// Builds the local Player: camera height, team, model, voice and thumbnail bundles, and up
		// to four weapons. Then it fills the object pools and spawns every other battle player. If
		// the player prefab or component fails to load, it logs and carries on, so the pools, the
		// other players and the LoadedPlayer step still happen.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Game/", "Player"));

		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Game/Player");
		if(null == go)
		{
			Logger.onError("[SceneGameMulti] CoLoadPlayer.go is null.");
		}
		else
		{
			GameObject inst = (GameObject)Instantiate(go, ClassSingleton<GameDocument>.Instance.GetBattleBeginPosition(), ClassSingleton<GameDocument>.Instance.GetBattleBeginRotation());
			if(null == inst)
			{
				Logger.onError("[SceneGameMulti] CoLoadPlayer.inst is null.");
			}
			else
			{
				inst.transform.localScale = Vector3.one;

				yield return null;

				Player p = inst.GetComponent<Player>();
				if(null == p)
				{
					Logger.onError("[SceneGameMulti] CoLoadPlayer.Player is null.");
				}
				else
				{
					if(null != p.GetCameraMovePivot())
					{
						// A camera pivot gets a local offset of (0, CameraHeight, 0), taken from
						// ControlManager.
						float h = ControlManager.Instance.Get<float>("CameraHeight");
						Vector3 v = new Vector3(0,h,0);
						p.SetCameraLocalPosition(v);
					}

					p.TeamType	= ClassSingleton<GameDocument>.Instance.GetTeamType();

					// The model is the red character slot's item unless the team is blue. The
					// woman flag and special skill are then looked up from that model code.
					int itemCode = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED);
					if (ClassSingleton<GameDocument>.Instance.GetTeamType() == TeamType.blue)
					{
						itemCode = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE);
					}
					p.ModelIndex = itemCode;
					p.IsWoman = ModelManager.Instance.IsWoman(p.ModelIndex);
					p.SpecialSkill = ModelManager.Instance.GetSpecialFlag(p.ModelIndex);

					// These bundles are loaded one after another before any weapon preview; the ""
					// group differs from the "Patch" group used for the game prefabs.
					yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon1"));
					yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon2"));
					yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon3"));
					yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon4"));

					yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Voice/", "man"));
					yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Voice/", "woman"));

					// Weapons attach to the weapon pivot when the player has one. Otherwise they
					// attach to the camera manager's transform.
					Transform weaponPivot = p.GetCameraManager().transform;
					if(p.GetWeaponPivot())
						weaponPivot = p.GetWeaponPivot().transform;

					// 일차...
					int weaponPVIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON);
					// Primary, secondary and melee weapons are loaded from the equipped slots in
					// order, and the change-weapon HUD marks the first two.
					yield return StartCoroutine(p.CoLoadWeaponPV(weaponPVIndex, itemCode, (int)EquipmentType.Primary, weaponPivot));
					if (null != UIManager.Instance.GetHUDChangeWeapon())
						UIManager.Instance.GetHUDChangeWeapon().SetWhiteWeapon(EquipmentType.Primary, weaponPVIndex);
					
					// 차차...
					weaponPVIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON);
					yield return StartCoroutine(p.CoLoadWeaponPV(weaponPVIndex, itemCode, (int)EquipmentType.Secondary, weaponPivot));
					if (null != UIManager.Instance.GetHUDChangeWeapon())
						UIManager.Instance.GetHUDChangeWeapon().SetWhiteWeapon(EquipmentType.Secondary, weaponPVIndex);

					// 차차차...
					weaponPVIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE);
					yield return StartCoroutine(p.CoLoadWeaponPV(weaponPVIndex, itemCode, (int)EquipmentType.Melee, weaponPivot));

					// 차차차차...
					weaponPVIndex = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_THROW);
					InvenDB idb = ClassSingleton<ItemManager>.Instance.GetInvenDB(weaponPVIndex);
					// The throwable loads only when its inventory record exists and has a positive
					// m_PeriodCount. Otherwise the HUD's throw button is turned off.
					if (null != idb && 0 < idb.m_PeriodCount)
					{
						yield return StartCoroutine(p.CoLoadWeaponPV(weaponPVIndex, itemCode, (int)EquipmentType.Throw, weaponPivot));
						if (null != UIManager.Instance.GetHUDChangeWeapon())
						{
							UIManager.Instance.GetHUDChangeWeapon().DoEnableThrow(true);
							UIManager.Instance.GetHUDChangeWeapon().SetWhiteWeapon(EquipmentType.Throw, weaponPVIndex);
						}
					}
					else
					{
						if (null != UIManager.Instance.GetHUDChangeWeapon())
							UIManager.Instance.GetHUDChangeWeapon().DoEnableThrow(false);
					}

					// The ammo UI is refreshed, and the animation, weapons and player are set up,
					// after all weapons exist. The user number and host ID come from GameDocument;
					// AddBattlePlayer records the host ID.
					p.RefreshAmmoUIAll();

					p.InitAnimation();
					p.InitWeapons();
					p.InitPlayer();

					p.UserNo		= ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo();
					p.HostID		= ClassSingleton<GameDocument>.Instance.GetHostID();

					// Resets the preview position of every equipment slot, one coroutine at a
					// time.
					for(int i = 0; i < (int)EquipmentType.COUNT; i++)
						yield return StartCoroutine(p.CoSetWeaponPVObjLocalPosition(i, Vector3.zero));
				}
			}
		}
	
		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.3f);

		// The shared pools load for every mode. Zombie pools load only in ZombieAttack, after the
		// shared ones.
		yield return StartCoroutine(CoLoadCached());

		if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			yield return StartCoroutine(CoLoadCachedZombie());
		}

		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.4f);


		// The local player's own entry is skipped, but it still counts toward progress. With 4
		// entries the bar reads 0.475, 0.55, 0.625 and 0.7. With 0 entries the loop does not run,
		// so there is no division by zero.
		int count = BattlePlayer.Instance.GetCount();
		
		for(int i = 0; i < count; i++)
		{
			ShareType.S_BATTLE_PLAYER InData;
			if(BattlePlayer.Instance.GetPlayerDataByOrder(i, out InData))
			{
				if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() != InData.nUserNo)
					yield return StartCoroutine(CoLoadAnother(InData));
			}

			if (null != UIManager.Instance.GetHUDLoadingBar())
				UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.4f + (0.3f * ((float)(i+1) / count)));
		}
		
		ShowLoadingBar(false);
		
		// Moving to LoadedPlayer makes Update move to WaitCount, which reports LoadingComplete to
		// the server.
		ChangeSceneStep(SceneSteps.LoadedPlayer);
		
		WaitProgress.Instance.Hide();
	}
		
	private IEnumerator CoLoadCached()
	{
		// Pool layout is category → prefab name → list of entries. Each entry gets its own
		// inactive instance parented under CachedPivot/category. For example, a category "A" with
		// prefab "B" and 3 entries gives 3 inactive copies of "/A/B".
		Dictionary<string, Dictionary<string, List<CachedData>>> dicDatas = CachedManager.Instance.GetDatas();
		if(null == dicDatas)
		    yield break;
		
		// A single "CachedPivot" root is shared. It is found by name first, so a second call such
		// as the zombie loader reuses it.
		GameObject cachedPivot = GameObject.Find("CachedPivot");
		if(null == cachedPivot)
		    cachedPivot = new GameObject("CachedPivot");
		
		if(null == cachedPivot)
		    yield break;
		
		foreach(string category in dicDatas.Keys)
		{
		    // The category node is reused if it already exists under the root, and created
		    // otherwise.
		    Transform categoryPivotTrans = cachedPivot.transform.Find(category);
		    if(null == categoryPivotTrans)
		    {
		        GameObject categoryPivotObj = new GameObject(category);
		        if(null == categoryPivotObj)
		            break;
		        
		        categoryPivotTrans				= categoryPivotObj.transform;
		        categoryPivotTrans.parent		= cachedPivot.transform;
		    }
		    
		    foreach(string prefabName in dicDatas[category].Keys)
		    {
		        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/" + category + "/", prefabName));
		        
		        int count = dicDatas[category][prefabName].Count;
		        for(int i = 0; i < count; i++)
		        {
		            // When the prefab cannot be found, that entry is skipped and its m_Pivot and
		            // m_Object stay unset.
		            GameObject prefab = ResourceLoader.Instance.Get<GameObject>("Patch", "/" + category + "/" + prefabName);
		            if(null == prefab)
		                continue;
		            
		            GameObject inst = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
		            if(null == inst)
		                continue;
		            
		            inst.transform.parent		        = categoryPivotTrans;
		            inst.transform.localPosition        = Vector3.zero;
		            inst.transform.localRotation        = Quaternion.identity;
		            // Instances start inactive at the category pivot. The entry keeps both the
		            // pivot and the object so CachedManager can hand them out later.
		            inst.SetActive(false);
		            dicDatas[category][prefabName][i].m_Pivot	= categoryPivotTrans;
		            dicDatas[category][prefabName][i].m_Object	= inst;
		        }
		    }
		}
	}

	private IEnumerator CoLoadCachedZombie()
	{
		// Works like CoLoadCached, but for zombie pools. Assets sit one folder deeper: category
		// "A" with prefab "B" loads "/A/B/B".
		Dictionary<string, Dictionary<string, List<CachedZombieData>>> dicDatas = CachedZombieManager.Instance.GetDatas();
		if(null == dicDatas)
		    yield break;
		
		GameObject cachedPivot = GameObject.Find("CachedPivot");
		if (null == cachedPivot)
		    cachedPivot = new GameObject("CachedPivot");
		
		if(null == cachedPivot)
		    yield break;
		
		foreach(string category in dicDatas.Keys)
		{
		    Transform categoryPivotTrans = cachedPivot.transform.Find(category);
		    if (null == categoryPivotTrans)
		    {
		        GameObject categoryPivotObj = new GameObject(category);
		        if(null == categoryPivotObj)
		            break;
		        
		        categoryPivotTrans				= categoryPivotObj.transform;
		        categoryPivotTrans.parent		= cachedPivot.transform;
		    }
		    
		    foreach(string prefabName in dicDatas[category].Keys)
		    {
		        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/" + category + "/" + prefabName + "/", prefabName));
		        
		        int count = dicDatas[category][prefabName].Count;
		        for(int i = 0; i < count; i++)
		        {
		            GameObject prefab = ResourceLoader.Instance.Get<GameObject>("Patch", "/" + category + "/" + prefabName + "/" + prefabName);
		            if(null == prefab)
		                continue;
		            
		            GameObject inst = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
		            if(null == inst)
		                continue;
		            
		            inst.transform.parent		        = categoryPivotTrans;
		            inst.transform.localPosition        = Vector3.zero;
		            inst.transform.localRotation        = Quaternion.identity;
		            inst.SetActive(false);
		            dicDatas[category][prefabName][i].m_Pivot = categoryPivotTrans;
		            dicDatas[category][prefabName][i].m_Object = inst;
		        }
		    }
		}
	}

	// 난입자 추가.
	private IEnumerator CoLoadAnother(ShareType.S_BATTLE_PLAYER InPlayerData)
	{
		// Spawns a character for another player. The model comes from EquipmentList[0] for red
		// (any non-blue team) or [1] for blue. Weapons come from entries 2, 3 and 4 for slots 0–2,
		// and from entry 5 for slot 3 only when the list has more than 5 entries. The character is
		// then registered in MultiManager under its host ID.
		TeamType ttype = (TeamType)InPlayerData.byTeam;
		
		Logger.on("[SceneGameMulti] CoLoadAnother."+ InPlayerData.nUserNo.ToString()+ "."+ InPlayerData.nHostID.ToString()+ "."+ InPlayerData.byTeam.ToString()+ "."+ InPlayerData.bySlot.ToString()+ "."+ InPlayerData.EquipmentList[2].ToString());
		
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Game/", "Character"));
		
		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Game/Character");
		if(null == go)
		{
			Logger.onError("[SceneGameMulti] CoLoadAnother.go is null.");
			yield break;
		}
		
		// The character is created 100 units above the origin. InitCharacter receives the same
		// point.
		Vector3 vDropPos = Vector3.up * 100.0f;
		GameObject inst = (GameObject)Instantiate(go, vDropPos, Quaternion.identity);
		if(null == inst)
		{
			Logger.onError("[SceneGameMulti] CoLoadAnother.inst is null.");
			yield break;
		}
		
		inst.transform.localScale = Vector3.one;
		
		yield return null;
		
		Character c = inst.GetComponent<Character>();
		if(null == c)
		{
			Logger.onError("[SceneGameMulti] Character is null.");
			yield break;
		}

		// An empty or null equipment list stops the spawn here, after instantiation, and the
		// character is not registered.
		if(null == InPlayerData.EquipmentList || 0 >= InPlayerData.EquipmentList.Count)
			yield break;
		
		int characterOrder = 0;
		if(ttype == TeamType.blue)
			characterOrder = 1;
		
		int modelIndex = InPlayerData.EquipmentList[characterOrder].nItemCode;
		
		bool isWoman = ModelManager.Instance.IsWoman(modelIndex);
		
		yield return StartCoroutine(c.CoLoadModel(modelIndex, inst.transform));

		int weaponTVIndex = InPlayerData.EquipmentList[2].nItemCode;
		yield return StartCoroutine(c.CoLoadWeaponTV(weaponTVIndex, 0, isWoman, Vector3.zero));

		weaponTVIndex = InPlayerData.EquipmentList[3].nItemCode;
		yield return StartCoroutine(c.CoLoadWeaponTV(weaponTVIndex, 1, isWoman, Vector3.zero));

		weaponTVIndex = InPlayerData.EquipmentList[4].nItemCode;
		yield return StartCoroutine(c.CoLoadWeaponTV(weaponTVIndex, 2, isWoman, Vector3.zero));
		
		if(5 < InPlayerData.EquipmentList.Count)
		{
			weaponTVIndex = InPlayerData.EquipmentList[5].nItemCode;
			yield return StartCoroutine(c.CoLoadWeaponTV(weaponTVIndex, 3, isWoman, Vector3.zero));
		}
		
		c.InitAnimation();
		c.InitWeapons();
		
		c.UserNo = InPlayerData.nUserNo;
		c.HostID = (int)InPlayerData.nHostID;
		c.TeamType = ttype;
		
		c.InitCharacter(false, vDropPos);

		// Registered by host ID. CoIntrusion checks this entry to avoid a second spawn, and the
		// peer handlers pass the sender's host ID to MultiManager.
		MultiManager.Instance.Add(c.HostID, c);
	}

	/// <summary>
	/// Score-board button: pressing shows the board and releasing hides it, and it is refreshed on
	/// both.
	/// </summary>
	public override void OnPress(GameObject Sender, bool isPressed) 
	{
		if(null == Sender)
		{
			Logger.on ("[SceneGameMulti] OnPress.null");
			return;
		}
		
		Logger.on ("[SceneGameMulti] OnPress."+ Sender.name);

		switch(Sender.name)
		{
		  case "BtnOpenScoreBoard":
			if(null != UIManager.Instance.GetHUDScoreBoard())
			{
				UIManager.Instance.GetHUDScoreBoard().SetVisible(isPressed);
				UIManager.Instance.GetHUDScoreBoard().RefreshScoreBoard(false, false);
			}
			break;
		}
	}
	
	/// <summary>
	/// Sends buttons by GameObject name. It needs a current UIButton and a local player; if either
	/// is missing, nothing happens.
	/// </summary>
	protected override void OnClick()
	{
		if(null == UIButton.current)
		{
			Logger.on ("UIButton.current.null <- "+ this.name);
			return;
		}

		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null == InPlayer)
		{
			Logger.on ("[SceneGameMulti] Player.null");
			return;
		}

		Logger.on ("[SceneGameMulti] OnClick."+ UIButton.current.name);
		
		switch(UIButton.current.name)
		{
		case "BtnMenu":
			if (null != UIManager.Instance.GetPopupMenu())
			{
				// Opening the menu stops fire and control and closes the inventory.
				// OnClosePopupMenu gives control back when the popup closes.
				UIManager.Instance.GetPopupMenu().Show(OnClosePopupMenu);
				InPlayer.OnFire(false);
				InPlayer.OnOffControl(false);
				ShowInventory(false, false);
			}
			break;
		case "BtnTurn":
			InPlayer.OnTurn();
			break;
		case "BtnGrenade":
			OnBtnGrenade();
			break;
		case "Weapon":
			ShowInventory(true, false);
			break;
		case "Item":
			ShowInventory(false, true);
			break;
		case "BtnRevive":
			if (null != UIManager.Instance.GetHUDJewelRevive())
			{
				if (UIManager.Instance.GetHUDJewelRevive().IsEnableQuick() == true)
				{
					// Quick respawn is asked for only when the revive HUD allows it. A rejection
					// comes back through QuickRespawnFail.
					if (null != NetworkClient.Instance.GetProxy())
						NetworkClient.Instance.GetProxy().QuickRespawn(HostID.HostID_Server, RmiContext.SecureReliableSend);
				}
			}
			break;
		}
	}
	
	private void OnBtnGrenade()
	{
		// Item code 0 means no throwable is equipped, so the weapon stays as it is.
		int itemCode = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_THROW);
		if(0 == itemCode)
			return;

		Player p = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != p)
			p.OnSetWeapon((int)EquipmentType.Throw, false);
	}

	/// <summary>
	/// Opening either panel takes control away. Closing both gives control back unless the player
	/// is observing, and hides the left menu outside practice rooms. ShowInventory(true, false)
	/// shows the two weapon panels and hides the two item panels.
	/// </summary>
	public override void ShowInventory(bool InWeapon, bool InItem)
	{
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null == InPlayer)
			return;
		
		if(InWeapon || InItem)
		{
			InPlayer.OnOffControl(false);
		}
		else
		{
			InPlayer.OnOffControl(!InPlayer.IsObserverMode());

			if(ClassSingleton<GameDocument>.Instance.GetLocalRoomType() != RoomType.Practice)
			{
				if (null != UIManager.Instance.GetHUDMenuLeft())
					UIManager.Instance.GetHUDMenuLeft().SetVisible(false);
			}
		}
		
		if (null != UIManager.Instance.GetWeaponTopRight())
			UIManager.Instance.GetWeaponTopRight().SetVisible(InWeapon);
		
		if (null != UIManager.Instance.GetWeaponRight())
			UIManager.Instance.GetWeaponRight().SetVisible(InWeapon);
		
		if (null != UIManager.Instance.GetItemTopRight())
			UIManager.Instance.GetItemTopRight().SetVisible(InItem);
		
		if (null != UIManager.Instance.GetItemRight())
			UIManager.Instance.GetItemRight().SetVisible(InItem);
	}

	/// <summary>
	/// Given to the popup as its close callback; it uses the same observer rule as OnKickOff.
	/// </summary>
	public void OnClosePopupMenu()
	{
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != InPlayer)
		{
			InPlayer.OnOffControl(!InPlayer.IsObserverMode());
		}
	}

	private IEnumerator CoLoadNavigation(int InMapIndex)
	{
		MapInfoData mid = MapInfoManager.Instance.GetData(InMapIndex);
		if(null != mid)
		{
			// The minimap texture is named "minmap_" plus the map prefab name. The HUD is given
			// the centre, rate and scale only when the texture loads.
			yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/MiniMap/", "minmap_" + mid.m_PrefabName));
			Texture minimap = ResourceLoader.Instance.Get<Texture>("Patch", "/MiniMap/minmap_" + mid.m_PrefabName);
			
			if(null != minimap)
			{
				if (null != UIManager.Instance.GetHUDNavigation())
				{
					UIManager.Instance.GetHUDNavigation().SetNavigationData(mid.m_MinimapCenter, mid.m_MinimapRate, mid.m_MinimapTXScale);
					UIManager.Instance.GetHUDNavigation().SetNavigationTexture(minimap);
				}
			}
		}
		
		yield break;
	}
	
	/// <summary>
	/// Works out each team's dead marker: MultiManager's dead count plus BattlePlayer's not-ready
	/// count, plus one for the local player when dead with BT data, plus the deltas. Red with 2
	/// dead and 1 not ready, and a dead local red player, shows 4. Every caller here passes 0, 0.
	/// </summary>
	private void CheckDeadCount(int InDeltaRed, int InDeltaBlue)
	{
		// One entry per TeamType value below LAST; the red and blue casts index into this array.
		int[] deads = new int[(int)TeamType.LAST];
		
		for(int i = 0; i < (int)TeamType.LAST; i++)
		{
			deads[i] = MultiManager.Instance.GetDeadCount((TeamType)i);
			deads[i] += BattlePlayer.Instance.GetNotReadyCount((TeamType)i);
		}
		
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != InPlayer)
		{
			if(null != InPlayer.GetBTData() && true == InPlayer.IsInDead())
				deads[(int)InPlayer.TeamType]++;
		}
		
		deads[(int)TeamType.red]	+= InDeltaRed;
		deads[(int)TeamType.blue]	+= InDeltaBlue;
		
		if (null != UIManager.Instance.GetHUDMenuTop())
			UIManager.Instance.GetHUDMenuTop().SetTeamMarkDead(deads[(int)TeamType.red], deads[(int)TeamType.blue]);
	}

	/// <summary>
	/// Frees the pooled objects before leaving. It stores this scene's name as the previous scene,
	/// pauses the network client, then loads "SceneLobby".
	/// </summary>
	private void OnReturnRoom()
	{
		CachedManager.Instance.ReleaseAll();	// 이전에 캐쉬된 것들 해제.

		if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			CachedZombieManager.Instance.ReleaseAll();	// 이전에 캐쉬된 것들 해제.
		}

		ClassSingleton<GameDocument>.Instance.SetPreviousSceneName(this.name);

		NetworkClient.Instance.Pause();
		UtilFunc.LoadScene("SceneLobby");
	}

	#region StoC.Stub
	/// <summary>
	/// Empties both the battle roster and the character registry. AddBattlePlayer fills them again.
	/// </summary>
	private bool AllClearBattlePlayer(HostID remote, RmiContext rmiContext)
	{
		BattlePlayer.Instance.AllClear();
		MultiManager.Instance.AllClear();

		return true;
	}
	
	private bool AddBattlePlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER> PlayerList)
	{
		if(null == PlayerList)
			return false;
		
		BattlePlayer.Instance.AddPlayerList(PlayerList);

		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			// The list entry with the local user number supplies the host ID, which CoLoadPlayer
			// gives to the player.
			if (ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == PlayerList[i].nUserNo)
			{
				ClassSingleton<GameDocument>.Instance.SetHostID((int)PlayerList[i].nHostID);
			}
		}

		if (null != UIManager.Instance.GetHUDMenuTop())
			UIManager.Instance.GetHUDMenuTop().SetTeamMarkTotal(BattlePlayer.Instance.GetTeamCount(TeamType.red), BattlePlayer.Instance.GetTeamCount(TeamType.blue));
		
		// Team totals and dead markers are recomputed after every roster change;
		// UpdateBattlePlayer and RemoveBattlePlayer do the same.
		CheckDeadCount(0, 0);
		
		return true;
	}

	private bool UpdateBattlePlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_UPDATE> PlayerList)
	{
		if(null == PlayerList)
			return false;
		
		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			BattlePlayer.Instance.UpdatePlayer(PlayerList[i]);
		}

		if (null != UIManager.Instance.GetHUDMenuTop())
			UIManager.Instance.GetHUDMenuTop().SetTeamMarkTotal(BattlePlayer.Instance.GetTeamCount(TeamType.red), BattlePlayer.Instance.GetTeamCount(TeamType.blue));
		
		CheckDeadCount(0, 0);
		
		return true;
	}
	
	private bool UpdateBattlePlayerState(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_STATE> PlayerList)
	{
		if(null == PlayerList)
			return false;
		
		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			BattlePlayer.Instance.UpdatePlayerState(PlayerList[i].nUserNo, PlayerList[i].eState);
		}
		
		return true;
	}
	
	/// <summary>
	/// Removes the players from the roster, the character registry and the scoreboard, then
	/// refreshes the team totals.
	/// </summary>
	private bool RemoveBattlePlayer(HostID remote, RmiContext rmiContext, FastArray<int> PlayerList)
	{
		BattlePlayer.Instance.DelPlayerList(PlayerList);
		MultiManager.Instance.DelPlayerList(PlayerList);
		
		if (null != UIManager.Instance.GetHUDScoreBoard())
		{
			UIManager.Instance.GetHUDScoreBoard().RemovePlayerScore(PlayerList);
			UIManager.Instance.GetHUDScoreBoard().ResetPlayerScore();
		}

		if (null != UIManager.Instance.GetHUDMenuTop())
			UIManager.Instance.GetHUDMenuTop().SetTeamMarkTotal(BattlePlayer.Instance.GetTeamCount(TeamType.red), BattlePlayer.Instance.GetTeamCount(TeamType.blue));
		
		CheckDeadCount(0, 0);
		
		return true;
	}

	/// <summary>
	/// Stores the round number, which ReadyRound and StartRound read. It also resets the HUD team
	/// score and hides the local player's preview for weapon slot 0.
	/// </summary>
	private bool Round(HostID remote, RmiContext rmiContext, byte byRound)
	{
		ClassSingleton<GameDocument>.Instance.SetLocalRound(byRound);

		if (null != UIManager.Instance.GetHUDMenuTop())
			UIManager.Instance.GetHUDMenuTop().ResetTeamScore();

		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != InPlayer)
		{
			InPlayer.ShowWeaponPVObj(0, false);
		}

		return true;
	}

	private bool ReadyRound(HostID remote, RmiContext rmiContext, ulong llReadyMilliSecond)
	{
		WaitProgress.Instance.Hide();
		
		if(null != UIManager.Instance.GetHUDWaiting())
			UIManager.Instance.GetHUDWaiting().SetVisible(false);
		
		if(null != UIManager.Instance.GetHUDScoreBoard())
			UIManager.Instance.GetHUDScoreBoard().SetVisible(false);

		// The local position is sent once now, because UpdatePlayerPosRot sends only during
		// KickOff.
		BattlePlayer.Instance.SendPlayerPosRot();
		
		if(null != UIManager.Instance.GetHUDRoundCount())
		{
			UIManager.Instance.GetHUDRoundCount().SetVisible(true);
			// The milliseconds are divided as integers before the float cast, so 3500 ms shows as
			// 3.0 s. The countdown is told whether this is a RoundMatch.
			UIManager.Instance.GetHUDRoundCount().Reset (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.RoundMatch), (float)(llReadyMilliSecond / 1000), ClassSingleton<GameDocument>.Instance.GetLocalRound());
		}

		return true;
	}
	
	/// <summary>
	/// The server's signal that a round begins. It clears the waiting UI, plays the start sound,
	/// sets the team scores, goal and time on the top menu, refreshes the scoreboard, and finally
	/// moves to KickOff.
	/// </summary>
	private bool StartRound(HostID remote, RmiContext rmiContext, ulong llBattleMilliSecond)
	{
		// 대기창 제거.
		WaitProgress.Instance.Hide();
		
		if(null != UIManager.Instance.GetHUDWaiting())
			UIManager.Instance.GetHUDWaiting().SetVisible(false);
		
		if(null != UIManager.Instance.GetHUDStart())
			UIManager.Instance.GetHUDStart().PlayeSound();

		if(null != UIManager.Instance.GetHUDRoundCount())
			UIManager.Instance.GetHUDRoundCount().SetVisible(false);
		
		// 팀 스코어.
		if(null != UIManager.Instance.GetHUDMenuTop())
		{
			UIManager.Instance.GetHUDMenuTop().SetTeamScore(0, (byte)MultiManager.Instance.GetTeamScore(0));
			UIManager.Instance.GetHUDMenuTop().SetTeamScore(1, (byte)MultiManager.Instance.GetTeamScore(1));
			
			// DeathMatch shows the goal limit and RoundMatch the goal round; other modes leave the
			// goal unchanged.
			if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
				UIManager.Instance.GetHUDMenuTop().SetGoalLimit(ClassSingleton<GameDocument>.Instance.GetLocalGoalLimit());
			else if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.RoundMatch))
				UIManager.Instance.GetHUDMenuTop().SetGoalLimit(ClassSingleton<GameDocument>.Instance.GetLocalGoalRound());
			
			// Truncated the same way as in ReadyRound: 90500 ms gives a 90 s goal time.
			UIManager.Instance.GetHUDMenuTop().SetGoalTime((float)(llBattleMilliSecond / 1000));

			UIManager.Instance.GetHUDMenuTop().SetMyTeam(ClassSingleton<GameDocument>.Instance.GetTeamType());

			UIManager.Instance.GetHUDMenuTop().SetTeamMarkTotal(BattlePlayer.Instance.GetTeamCount(TeamType.red), BattlePlayer.Instance.GetTeamCount(TeamType.blue));
			
			CheckDeadCount(0, 0);
		}
		
		// 스코어 보드.
		if(null != UIManager.Instance.GetHUDScoreBoard())
		{
			// 헤더 초기화. (시작되면 지워야 한다!)
			if(1 == ClassSingleton<GameDocument>.Instance.GetLocalRound())
			{
				// Player scores on the board are cleared only when round 1 starts.
				UIManager.Instance.GetHUDScoreBoard().ResetPlayerScore();
			}

			if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
			{
			}
			else if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.RoundMatch))
			{
			}
			
			UIManager.Instance.GetHUDScoreBoard().RefreshScoreBoard(false, false);
		}
		
		ChangeSceneStep(SceneSteps.KickOff);

		return true;
	}

	private bool EndRound(HostID remote, RmiContext rmiContext, byte byWinTeam)
	{
		// The step changes first, so the local player's fire and control are stopped before the
		// win team is stored and the UI is closed.
		ChangeSceneStep(SceneSteps.EndRound);
		
		ClassSingleton<GameDocument>.Instance.SetRoundWinTeam(byWinTeam);
		
		if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
		{
		}
		else if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.RoundMatch))
		{
			// In RoundMatch the scoreboard opens after a 1-second delay; in other modes it stays
			// as it is.
			StartCoroutine(ShowScoreBoard(1.0f));
		}
		
		if(null != UIManager.Instance.GetHUDWaiting())
			UIManager.Instance.GetHUDWaiting().SetVisible(false);

		if(null != UIManager.Instance.GetHUDTargetNickname())
			UIManager.Instance.GetHUDTargetNickname().SetTarget(string.Empty);
		
		if(null != UIManager.Instance.GetOptionControlCustom())
			UIManager.Instance.GetOptionControlCustom().SetVisible(false);
		
		if (null != UIManager.Instance.GetPopupMenu())
			UIManager.Instance.GetPopupMenu().SetVisible(false);
		
		if (null != UIManager.Instance.GetOptionPopUpUserSetting())
			UIManager.Instance.GetOptionPopUpUserSetting().Hide();
		
		// Any move-to-destination in progress is stopped and the pad sprint is turned off, so
		// nothing carries into the next round.
		if (null != UIManager.Instance.GetHUDMoveToggle())
			UIManager.Instance.GetHUDMoveToggle().DoStop();

		ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);

		return true;
	}
	
	private IEnumerator ShowScoreBoard(float InTime)
	{
		yield return new WaitForSeconds(InTime);
		
		if(null != UIManager.Instance.GetHUDScoreBoard())
		{
			UIManager.Instance.GetHUDScoreBoard().SetVisible(true);
			UIManager.Instance.GetHUDScoreBoard().RefreshScoreBoard(false, true);
		}
	}
	
	private bool FinishBattle(HostID remote, RmiContext rmiContext, byte byWinTeam)
	{
		// The winner is stored before GameOver. BattleResult reads it back to choose the result
		// screen.
		ClassSingleton<GameDocument>.Instance.SetBattleWinTeam(byWinTeam);
		
		ChangeSceneStep(SceneSteps.GameOver);

		return true;
	}
	
	private bool BattleResult(HostID remote, RmiContext rmiContext, ShareType.S_BATTLE_RESULT stResult)
	{
		if(null != UIManager.Instance.GetHUDGameResult())
		{
			// The result is stored only when the result HUD exists. ZombieAttack opens the zombie
			// win view, and other modes open the normal one.
			ClassSingleton<GameDocument>.Instance.SetBattleResult(stResult);
			UIManager.Instance.GetHUDGameResult().SetVisible(true);

			if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
			{
				UIManager.Instance.GetHUDGameResult().OpenZombieWin((TeamType)ClassSingleton<GameDocument>.Instance.GetBattleWinTeam());
			}
			else
			{
				UIManager.Instance.GetHUDGameResult().OpenWin((TeamType)ClassSingleton<GameDocument>.Instance.GetBattleWinTeam());
			}
		}

		return true;
	}
	
	private bool RoomOption(HostID remote, RmiContext rmiContext, int nRoomNo, ShareType.S_ROOM_OPTION stOption)
	{
		// Copies the room options into GameDocument. Mode, map index and room type chosen here
		// decide which map and music this scene loads.
		ClassSingleton<GameDocument>.Instance.SetLocalGameType(GlobalValue.GetGameTypeByMatchType(stOption.eMatchType));
		ClassSingleton<GameDocument>.Instance.SetLocalMapIndex(stOption.nMapIndex);
		ClassSingleton<GameDocument>.Instance.SetLocalIntrusion(stOption.bIntrusion);
		ClassSingleton<GameDocument>.Instance.SetLocalTeamBalance(stOption.bTeamBalance);
		ClassSingleton<GameDocument>.Instance.SetLocalRoomType((RoomType)stOption.byType);
		ClassSingleton<GameDocument>.Instance.SetLocalPassword(stOption.strPassword);

		return true;
	}
	
	private bool RoomState(HostID remote, RmiContext rmiContext, int nRoomNo, bool bPlaying)
	{
		ClassSingleton<GameDocument>.Instance.SetEnterRoomNumber(nRoomNo);
		ClassSingleton<GameDocument>.Instance.SetEnterRoomPlaying(bPlaying);

		return true;
	}

	private bool AllClearRoomSlot(HostID remote, RmiContext rmiContext)
	{
		RoomManager.Instance.ClearSlot();
		return true;
	}

	private bool	AllClearRoomPlayer(HostID remote, RmiContext rmiContext)
	{
		RoomManager.Instance.ClearPlayer();
		return true;
	}

	private bool AddRoomSlot(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_SLOT> SlotList)
	{
		int count = SlotList.Count;
		for(int i = 0; i < count; i++)
		{
			RoomManager.Instance.AddSlot(SlotList[i]);
		}

		return true;
	}
	
	private bool AddRoomPlayer(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER> PlayerList)
	{
		int indexOfMe = -1;

		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			RoomManager.Instance.AddPlayer(PlayerList[i]);

			if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == PlayerList[i].nUserNo)
			{
				// The local user's entry sets the team. CoLoadPlayer reads that team to pick the
				// red or blue character.
				ClassSingleton<GameDocument>.Instance.SetTeamType((TeamType)PlayerList[i].byTeam);
				indexOfMe = i;
			}
		}
		
		return true;
	}
	
	private bool EnterRoom(HostID remote, RmiContext rmiContext)
	{
		WaitProgress.Instance.Hide();
		// The server sending the client back to the room makes the scene free its pools and load
		// the lobby.
		OnReturnRoom();
		return true;
	}

	/// <summary>
	/// Plays a death animation for another player's character. Random.Range with ints excludes the
	/// maximum, so the default is "Death01" to "Death07". Throw kills use "Bomb_Death", and a
	/// crouching victim uses "Crouch_Death". An observer watching the victim is moved to the next
	/// host on the local team.
	/// </summary>
	private bool Die(HostID remote, RmiContext rmiContext, int nVictimUserNo, int nKillerUserNo, ShareType.E_EQUIP_TYPE eKillerWeapon)
	{
		Character c = MultiManager.Instance.GetCharacterByUserNo(nVictimUserNo);
		if(null != c)
		{
			// 사망 애니메이션 재생.
			string am = "Death0" + UnityEngine.Random.Range(1, 8).ToString() ;
			
			if (eKillerWeapon == ShareType.E_EQUIP_TYPE.E_SLOT_THROW)
			{
				am = "Bomb_Death";
			}
			else
			{
				if (c.IsInCrouching())
				{
					am = "Crouch_Death";
				}
			}
			
			c.DoDie(am);

			Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
			// IsSame is given the observed host ID and the victim's user number.
			if(InPlayer != null && InPlayer.IsObserverMode() && MultiManager.Instance.IsSame(InPlayer.GetObserverTargetHostID(), nVictimUserNo))
			{
				InPlayer.SetObserverTargetHostID(MultiManager.Instance.GetNextHostID(ClassSingleton<GameDocument>.Instance.GetTeamType(), InPlayer.GetObserverTargetHostID(), false));
			}
		}

		// Dead markers are recomputed even when the victim has no character here, for example when
		// it is the local player.
		CheckDeadCount(0, 0);
		
		return true;
	}
	
	/// <summary>
	/// Adds a kill-feed line. The weapon icon index comes from the killer's character, or from the
	/// local Player after mapping the equip type when the local user is the killer. Any other
	/// missing killer leaves -1, and no line is added.
	/// </summary>
	private bool NoticeKill(HostID remote, RmiContext rmiContext, int nVictimUserNo, byte byVictimDeviceType, int nKillerUserNo, byte byKillerDeviceType, ShareType.E_EQUIP_TYPE eKillerWeapon, bool bHeadShot)
	{
		int weaponOrder = -1;
		
		Character c = MultiManager.Instance.GetCharacterByUserNo(nKillerUserNo);
		if(null == c)
		{
			if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == nKillerUserNo)
			{
				Player p = ClassSingleton<GameDocument>.Instance.GetPlayer();
				if(null != p)
				{
					EquipmentType etype = GlobalValue.GetEquipmentTypeByShareType(eKillerWeapon);
					weaponOrder = p.GetWeaponIndex(etype);
				}
			}
		}
		else
		{
			weaponOrder = c.GetWeaponIndex(eKillerWeapon);
		}
		
		if(-1 != weaponOrder)
		{
			if(null != UIManager.Instance.GetHUDKillMessage())
			{
				string killerNick	= BattlePlayer.Instance.GetNicknameByUserNo(nKillerUserNo);
				string victimNick	= BattlePlayer.Instance.GetNicknameByUserNo(nVictimUserNo);

				TeamType killerTeam		= BattlePlayer.Instance.GetTeamByUserNo(nKillerUserNo);
				TeamType victimTeam		= BattlePlayer.Instance.GetTeamByUserNo(nVictimUserNo);
				
				UIManager.Instance.GetHUDKillMessage().Add(killerNick, byKillerDeviceType, killerTeam, victimNick, byVictimDeviceType, victimTeam, weaponOrder, bHeadShot);
			}
		}

		return true;
	}

	private bool FirstKill(HostID remote, RmiContext rmiContext, byte byTeam, string strNickName)
	{
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		// The first-kill banner and sound are skipped while the local player is dead.
		if(null != InPlayer && InPlayer.IsInDead())
			return true;

		if(null != UIManager.Instance.GetHUDKillNotification())
			UIManager.Instance.GetHUDKillNotification().PlayFirstKillSound();
		
		if(null != UIManager.Instance.GetHUDFirstKillText())
			UIManager.Instance.GetHUDFirstKillText().Show((TeamType)byTeam, strNickName);
		
		return true;
	}
	
	private bool ContinueKill(HostID remote, RmiContext rmiContext, int nContinueKill, bool bHeadShot)
	{
		// A streak value of -1 shows no notification.
		if(-1 == nContinueKill)
			return true;

		if(null != UIManager.Instance.GetHUDKillNotification())
			UIManager.Instance.GetHUDKillNotification().ShowKillSeqNoti(nContinueKill, bHeadShot);
		
		return true;
	}
	
	private bool ReadyRespawn(HostID remote, RmiContext rmiContext, bool bEnableQuickRespawn, float fRespawnSecond)
	{
		// The revive panel appears only in DeathMatch and ZombieAttack. Its last argument is 1, or
		// 5 in ZombieAttack.
		if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch) || ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			if (null != UIManager.Instance.GetHUDJewelRevive())
			{
				UIManager.Instance.GetHUDJewelRevive().SetVisible(true);
				int loadTime = 1;
				if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
				{
					loadTime = 5;
				}
				UIManager.Instance.GetHUDJewelRevive().Reset(fRespawnSecond, bEnableQuickRespawn, loadTime);
			}
		}

		return true;
	}

	/// <summary>
	/// Revives every listed player at its server position, raised by 0.5. The local player resets
	/// its BT data, leaves observer mode and revives. Known characters revive and take the given
	/// weapon, and players with no character yet are spawned through CoIntrusion. Each user then
	/// goes back into BattlePlayer's respawn list.
	/// </summary>
	private bool Respawn(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_RESPAWN_INFO> PlayerList)
	{// 부활.
		if(null == ClassSingleton<GameDocument>.Instance.GetScene())
			return true;
		
		Logger.on ("[SceneGameMulti.Network] Respawn."+ ClassSingleton<GameDocument>.Instance.GetScene().GetSceneStep().ToString());
		Vector3 v3Pos = Vector3.zero;
		Vector3 v3Rot = Vector3.zero;
		// Reads the step through GameDocument's scene, and passes true to the local DoRevive only
		// while that scene is in WaitCount.
		bool isGame = (SceneSteps.WaitCount == ClassSingleton<GameDocument>.Instance.GetScene().GetSceneStep()) ? true : false;
		
		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			v3Pos = UtilFunc.NetVecToUniVec(PlayerList[i].stLocation.vecPos);
			v3Pos.y += 0.5f;
			
			v3Rot = UtilFunc.NetVecToUniVec(PlayerList[i].stLocation.vecRot);
			
			if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == PlayerList[i].nUserNo)
			{
				// 나!
				Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
				if(null != InPlayer)
				{
					if(null != InPlayer.GetBTData())
						InPlayer.GetBTData().Reset();
					
					InPlayer.SetObserverMode(false);
					InPlayer.SetObserverTargetHostID(-1);
					InPlayer.OffOTWeapons();
					
					InPlayer.DoRevive(isGame, v3Pos, v3Rot);

					if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
					{
						InPlayer.ShowRespawnShield(PlayerList[i].bInvincible);
					}

					InPlayer.RefreshAmmoUIAll();
				}
			}
			else
			{
				// 다른 사람?
				Character c = MultiManager.Instance.GetCharacterByUserNo(PlayerList[i].nUserNo);
				if(null == c)
				{
					ShareType.S_BATTLE_PLAYER InData;
					// Spawning needs the player's roster data; a user missing from the roster is
					// skipped.
					if(BattlePlayer.Instance.GetPlayerDataByUserNo(PlayerList[i].nUserNo, out InData))
						StartCoroutine(CoIntrusion(InData));
				}
				else
				{
					// 그전에 사망이벤트가 안왔을 수도 있잖냠???
					c.DoRevive(v3Pos, v3Rot);
					// The server's equip type is mapped to the local EquipmentType before the
					// weapon is set. The respawn shield is shown only in DeathMatch.
					c.OnSetWeapon((int)GlobalValue.GetEquipmentTypeByShareType(PlayerList[i].eWeapon));

					if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
					{
						c.ShowRespawnShield(PlayerList[i].bInvincible);
					}
				}
			}

			BattlePlayer.Instance.DoRespawnPlayerList(PlayerList[i].nUserNo);
		}

		CheckDeadCount(0, 0);
		
		if(null != UIManager.Instance.GetHUDScoreBoard())
			UIManager.Instance.GetHUDScoreBoard().ResetPlayerScore();

		return true;
	}
	
	// 난입
	private IEnumerator CoIntrusion(ShareType.S_BATTLE_PLAYER InData)
	{
		// Skips the spawn when a character already exists for that host ID, so repeated respawns
		// of a joining player make only one character.
		if(null != MultiManager.Instance.GetCharacterByHostID((int)InData.nHostID))
			yield break;
		
		yield return StartCoroutine(CoLoadAnother(InData));
	}

	/// <summary>
	/// Turns the respawn shield on or off for each listed player, going to the local Player or the
	/// matching character by user number.
	/// </summary>
	private bool Invincible(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_INVINCIBLE_INFO> PlayerList)
	{
		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == PlayerList[i].nUserNo)
			{
				Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
				if(null != InPlayer)
				{
					InPlayer.ShowRespawnShield(PlayerList[i].bInvincible);
				}
			}
			else
			{
				Character c = MultiManager.Instance.GetCharacterByUserNo(PlayerList[i].nUserNo);
				if(null != c)
				{
					c.ShowRespawnShield(PlayerList[i].bInvincible);
				}
			}
		}
		
		return true;
	}

	private bool Observer(HostID remote, RmiContext rmiContext)
	{
		Player InPlayer = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != InPlayer)
		{
			InPlayer.SetObserverMode(true);
			InPlayer.ShowHUDUI(true, false);
			// Observer mode starts by following the top scorer on the local player's team.
			InPlayer.SetObserverTargetHostID(MultiManager.Instance.GetTopScorerHostID(ClassSingleton<GameDocument>.Instance.GetTeamType()));
		}

		return true;
	}
	
	private bool QuickRespawnFail(HostID remote, RmiContext rmiContext, int nResult)
	{
		Logger.onError ("[SceneGameMulti.Network] QuickRespawnFail."+ nResult.ToString());
		return true;
	}
	
	/// <summary>
	/// Writes each player's kills and deaths into MultiManager and then rebuilds the scoreboard.
	/// Nothing is written unless the scoreboard HUD exists.
	/// </summary>
	private bool PlayerStatus(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_PLAYER_STATUS_INFO> PlayerList)
	{
		Logger.on ("[SceneGameMulti.Network] PlayerStatus");

		if(null == PlayerList || null == UIManager.Instance.GetHUDScoreBoard())
			return false;

		int count = PlayerList.Count;
		for(int i = 0; i < count; i++)
		{
			MultiManager.Instance.SetPlayerScore(PlayerList[i].nUserNo, PlayerList[i].nKillCount, PlayerList[i].nDeathCount);
		}
		
		if (null != UIManager.Instance.GetHUDScoreBoard())
			UIManager.Instance.GetHUDScoreBoard().ResetPlayerScore();

		return true;
	}
	
	private bool TeamKillStatus(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_TEAM_KILL_STATUS_INFO> TeamList)
	{
		if(null == TeamList || null == UIManager.Instance.GetHUDMenuTop())
			return false;

		int count = TeamList.Count;
		for(int i = 0; i < count; i++)
		{
			// Team kill counts become team scores only in DeathMatch. TeamRoundStatus does the
			// same with rounds won, only in RoundMatch.
			if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch))
			{
				MultiManager.Instance.SetTeamScore(TeamList[i].byTeam, TeamList[i].nKillCount);
				UIManager.Instance.GetHUDMenuTop().SetTeamScore(TeamList[i].byTeam, TeamList[i].nKillCount);
			}
		}

		return true;
	}
	
	private bool TeamRoundStatus(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_TEAM_ROUND_STATUS_INFO> TeamList)
	{
		int count = TeamList.Count;
		for(int i = 0; i < count; i++)
		{
			if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.RoundMatch))
			{
				MultiManager.Instance.SetTeamScore(TeamList[i].byTeam, TeamList[i].byRound);
				UIManager.Instance.GetHUDMenuTop().SetTeamScore(TeamList[i].byTeam, TeamList[i].byRound);
			}
		}

		return true;
	}

	/// <summary>
	/// Matches every room player against every state entry, so n room players and m entries give n
	/// × m checks. The record is read into a local, given the new state and written back with
	/// SetPlayer.
	/// </summary>
	private bool UpdateRoomPlayerState(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_ROOM_PLAYER_STATE> PlayerList)
	{
		if (0 >= RoomManager.Instance.GetPlayerListCount() || null == PlayerList)
			return false;

		int indexOfMe = -1;

		int count1 = RoomManager.Instance.GetPlayerListCount();
		int count2 = PlayerList.Count;
		for(int i = 0; i < count1; i++)
		{
			for(int j = 0; j < count2; j++)
			{
				int userNo = RoomManager.Instance.GetPlayerListUserNo(i);
				ShareType.S_ROOM_PLAYER_STATE playerState = PlayerList[j];
				if(userNo == playerState.nUserNo)
				{
					ShareType.S_ROOM_PLAYER playerData;
					if (RoomManager.Instance.GetPlayer(i, out playerData) == true)
					{
						playerData.eState = PlayerList[j].eState;
						RoomManager.Instance.SetPlayer(i, playerData);
					}
				}
			}

			// 내 슬롯값...
			if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(i))
				indexOfMe = i;
		}

		return true;
	}

	/// <summary>
	/// Server-wide chat is stamped with the current hour and minute before it goes into
	/// ChatManager.
	/// </summary>
	private bool ServerChat(HostID remote, RmiContext rmiContext, int nUserNo, string strNickName, string strMessage)
	{
		ClassSingleton<ChatManager>.Instance.AddChatServer(GlobalValue.GetNowHHMM(), nUserNo, strNickName, strMessage);
		
		return true;
	}
	
	private bool ServerChatFail(HostID remote, RmiContext rmiContext, int nResult)
	{
		return true;
	}
	
	/// <summary>
	/// Team chat goes to the in-game chat widget only if that widget exists.
	/// </summary>
	private bool BattleChat(HostID remote, RmiContext rmiContext, byte byTeam, int nUserNo, string strNickName, string strMessage)
	{
		if (null != UIManager.Instance.GetInGameChat())
		{
			UIManager.Instance.GetInGameChat().AddChat(byTeam, nUserNo, strNickName, strMessage);
		}
		
		return true;
	}
	
	private bool BattleChatFail(HostID remote, RmiContext rmiContext, int nResult)
	{
		return true;
	}
	
	private bool Whisper(HostID remote, RmiContext rmiContext, int nUserNo, string strNickName, string strMessage)
	{
		ClassSingleton<ChatManager>.Instance.AddChatWhisper(GlobalValue.GetNowHHMM(), strNickName, nUserNo, strNickName, strMessage);
		
		return true;
	}
	
	private bool WhisperFail(HostID remote, RmiContext rmiContext, int nResult)
	{
		return true;
	}
	
	/// <summary>
	/// Only hides the wait spinner; every result code is handled the same way.
	/// </summary>
	private bool ActivatePeriodItem(HostID remote, RmiContext rmiContext, int nResult)
	{
		WaitProgress.Instance.Hide();
		
		switch((ShareType.E_S2C_RESULT_TYPE)nResult)
		{
		case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
			break;
		case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM:
			break;
		default:
			break;
		}

		return true;
	}
	
	/// <summary>
	/// Position-only and rotation-only peer messages are accepted and ignored; PlayerLocation
	/// carries both.
	/// </summary>
	private bool PlayerPos(HostID remote, RmiContext rmiContext, Nettention.Proud.Vector3 InPos)
	{
		return true;
	}
	private bool PlayerRot(HostID remote, RmiContext rmiContext, Nettention.Proud.Vector3 InRot)
	{
		return true;
	}
	private bool PlayerLocation(HostID remote, RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation)
	{
		// The sender's host ID and the converted position and rotation go to MultiManager, which
		// updates that peer's character.
		MultiManager.Instance.RecvPlayerPosRot((int)remote, UtilFunc.NetVecToUniVec(stLocation.vecPos), UtilFunc.NetVecToUniVec(stLocation.vecRot));
		return true;
	}
	private bool PlayerStatus(HostID remote, RmiContext rmiContext, byte InP2PMessage, string InValue)
	{
		// The byte is cast back to P2PMessage. This receives what SendPlayerStatus sends, such as
		// the Jump flag as "True" or "False".
		MultiManager.Instance.RecvPlayerStatus((int)remote, (P2PMessage)InP2PMessage, InValue);
		return true;
	}

	/// <summary>
	/// Only hides the wait spinner; the result codes lead to no other action.
	/// </summary>
	private bool ChangeEquipment(HostID remote, RmiContext rmiContext, int nResult)
	{
		WaitProgress.Instance.Hide();
		
		switch((ShareType.E_S2C_RESULT_TYPE)nResult)
		{
		case ShareType.E_S2C_RESULT_TYPE.SUCCESS:
			
			break;
		case ShareType.E_S2C_RESULT_TYPE.FAIL_NOT_EXIST_INVEN_ITEM:
			break;
		case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_STATE:
			break;
		case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_TYPE:
			break;
		case ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_SLOT_INDEX:
			break;
		default:
			break;
		}

		return true;
	}
	
	/// <summary>
	/// Switches another player's held weapon slot through MultiManager, by user number.
	/// </summary>
	private bool SetWeapon(HostID remote, RmiContext rmiContext, int nUserNo, ShareType.E_EQUIP_TYPE eSlot)
	{
		MultiManager.Instance.SetWeapon(nUserNo, eSlot);
		return true;
	}

	private bool ChangeWeapon(HostID remote, RmiContext rmiContext, int nResult)
	{
		switch(nResult)
		{
		case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_INVALID_SLOT_INDEX:
		case (int)ShareType.E_S2C_RESULT_TYPE.FAIL_SAME_WEAPON:
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Characters not in MultiManager are skipped. For the rest, ChangeWeapon is called once for
	/// each item code, in list order.
	/// </summary>
	private bool UpdateBattlePlayerEquipment(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_BATTLE_PLAYER_EQUIPMENT> PlayerList)
	{
		int count1 = PlayerList.Count;
		for(int i = 0; i < count1; i++)
		{
			Character c = MultiManager.Instance.GetCharacterByUserNo(PlayerList[i].nUserNo);
			if(null == c)
				continue;
			
			int count2 = PlayerList[i].EquipmentList.Count;
			for(int j = 0; j < count2; j++)
			{
				c.ChangeWeapon(PlayerList[i].EquipmentList[j].nItemCode);
			}
		}
		
		return true;
	}

	private bool AddMail(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MAIL_INFO> MailList)
	{
		if(null != MailList)
		{
			ClassSingleton<MailBoxManager>.Instance.Add(MailList);

			// New mail raises the new-mail alarm event and refreshes the mailbox panel if it
			// exists.
			ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_MAIL, true);

			if (null != UIManager.Instance.GetMailBoxCenter())
				UIManager.Instance.GetMailBoxCenter().RefreshPanelList();
		}

		return true;
	}
	
	private bool RemoveMail(HostID remote, RmiContext rmiContext, FastArray<ShareType.S_MAIL_BASE_INFO> MailList)
	{
		if(null != MailList)
		{
			int count = MailList.Count;
			for(int i = 0; i < count; i++)
			{
				ClassSingleton<MailBoxManager>.Instance.Del(MailList[i]);
			}
		}

		// The mailbox panel is refreshed even when the list is null.
		if (null != UIManager.Instance.GetMailBoxCenter())
			UIManager.Instance.GetMailBoxCenter().RefreshPanelList();
		
		return true;
	}
	
	private bool AttendEvent(HostID remote, RmiContext rmiContext, ShareType.S_ATTEND_EVENT_INFO stEvent)
	{
		ClassSingleton<DailyAttendManager>.Instance.SetAttend(stEvent);
		
		// The attendance popup is redrawn only while it is visible; the data is updated either
		// way.
		if (null != UIManager.Instance.GetPopup_DailyAttendent() && UIManager.Instance.GetPopup_DailyAttendent().IsVisible())
			UIManager.Instance.GetPopup_DailyAttendent().RefreshUI();

		return true;
	}

	private bool WatchResultAD(HostID remote, RmiContext rmiContext, int nResult)
	{
		WaitProgress.Instance.Hide();

		string strValue = string.Empty;

		if (nResult == (int)ShareType.E_S2C_RESULT_TYPE.SUCCESS)
		{
			strValue = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_AD_SUCCESS_MSG);
		}
		else
		{
			// A failure shows the advertise-failed text formatted with the result code; success
			// shows the success text.
			strValue = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ADVERTISE_FAILED), nResult);
		}

		if (false == string.IsNullOrEmpty(strValue))
			Messagebox.Instance.Show(strValue);

		return true;
	}
		
	/// <summary>
	/// The current zombie score from the server goes straight to the zombie top menu, if it exists.
	/// </summary>
	private bool KillZombie(HostID remote, RmiContext rmiContext, int nCurScore )
	{
		if (null != UIManager.Instance.GetHUDZombieMenuTop())
		{
			UIManager.Instance.GetHUDZombieMenuTop().SetScore(nCurScore);
		}

		return true;
	}
	#endregion
}

/*
 * Drives the multiplayer battle scene end to end with scripted traffic. Each test plays the server
 * through Server() and other players' clients through Peer() and Hit(), runs frames, and checks
 * what the game shows and what it sent through Sent(). Match() is the shared start: it loads the
 * lobby, names the local player user 7, and sends the battle option and a three-player roster (7
 * and 9 red on hosts 10 and 12, 8 blue on host 11). It then starts loading and waits until the
 * scene reaches WaitCount. Tests that need a round send Respawn and StartRound themselves, and
 * each ends by requiring that no exception was logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nettention.Proud;
using ShareType;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Vector3 = UnityEngine.Vector3;

public class BattleMultiTests : GameTest
{
	[Fact]
	public void MatchGoesFromLoadingThroughRoundAndKillsToTheResultAndPeersMove()
	{
		SceneGameMulti scene = Match(1);
		Assert.Single(Sent(CtoS.Common.RmiID_LoadingComplete));
		// The newest kill-message row is taken now, including inactive rows, so the later
		// NoticeKill can be checked on it.
		KillMessage row = UIManager.Instance.GetHUDKillMessage().GetComponentsInChildren<KillMessage>(true).Last();

		Server(StoC.Common.ReadyRound, 3000UL);
		// Once the round is readied, locations go to the server and to hosts 11 and 12, the
		// clients of users 8 and 9, but not to host 10, which is the local user 7.
		Assert.Equal(new[] { HostID.HostID_Server, (HostID)11, (HostID)12 }, Client.SentMessages.Last(s => s.rmiID == CtoC.Common.PlayerLocation).remotes);
		// Spawn's x and z become the location and y stays 0: user 7 at (1, 2), 8 at (20, 30), 9 at
		// (5, 5).
		Server(StoC.Common.Respawn, List(Spawn(7, 1, 2), Spawn(8, 20, 30), Spawn(9, 5, 5)));
		Server(StoC.Common.StartRound, 90000UL);
		Assert.Equal(SceneBase.SceneSteps.KickOff, scene.GetSceneStep());
		Character foe = MultiManager.Instance.GetCharacterByUserNo(8), mate = MultiManager.Instance.GetCharacterByUserNo(9);
		// The local player is expected at height 0.5 over its spawn point, within half a unit.
		Assert.True(Vector3.Distance(new Vector3(1f, 0.5f, 2f), ClassSingleton<GameDocument>.Instance.GetPlayer().GetWorldPosition()) < 0.5f);

		// Host 11 is user 8's client, so this location update moves the foe; 120 frames let the
		// movement settle.
		Peer(11, CtoC.Common.PlayerLocation, m => CMarshaler.Write(m, Location(22, 31)));
		Frames(120);
		Assert.True(Vector3.Distance(new Vector3(22f, 0f, 31f), foe.GetWorldPosition()) < 0.01f);
		// Nothing was received for user 9, so the mate stays exactly at its spawn, raised to 0.5.
		Assert.Equal(new Vector3(5f, 0.5f, 5f), mate.GetWorldPosition());

		// User 9 dies to user 8's main weapon, and the kill notice names 8 as killer and 9 as
		// victim.
		Server(StoC.Common.Die, 9, 8, E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON);
		Server(StoC.Common.NoticeKill, 9, (byte)0, 8, (byte)0, E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, true);
		Server(StoC.Common.PlayerStatus, List(new S_PLAYER_STATUS_INFO { nUserNo = 8, nKillCount = 1 }, new S_PLAYER_STATUS_INFO { nUserNo = 9, nDeathCount = 1 }));
		Assert.True(mate.IsInDead());
		Assert.False(foe.IsInDead());
		// The labels carry the nicknames P8 and P9 that Fighter builds, each wrapped in different
		// team colour markup.
		Assert.Equal(("[3567ff]P8[-]", "[df1717]P9[-]"), (row.Killer.text, row.Victim.text));
		List<BattlePlayerScoreData> board = new List<BattlePlayerScoreData>();
		BattlePlayer.Instance.CopyToList(ref board);
		// Rows are keyed by user number; only the counts sent in PlayerStatus change, so user 7
		// stays at 0/0.
		Assert.Equal(new[] { "7:0/0", "8:1/0", "9:0/1" }, board.Select(r => r.nUserNo + ":" + r.nKill + "/" + r.nDeath));

		// The foe takes up a grenade, a slot he had no weapon in, and a kill with it is told.
		Server(StoC.Common.UpdateBattlePlayerEquipment, List(new S_BATTLE_PLAYER_EQUIPMENT { nUserNo = 8, EquipmentList = List(Equip(E_EQUIP_TYPE.E_SLOT_THROW, 900)) }));
		// This notice names the throw slot, which only the equipment update just received fills
		// with item 900.
		Server(StoC.Common.NoticeKill, 9, (byte)0, 8, (byte)0, E_EQUIP_TYPE.E_SLOT_THROW, false);
		Assert.Equal(900, foe.GetWeaponIndex(E_EQUIP_TYPE.E_SLOT_THROW));

		Server(StoC.Common.EndRound, (byte)TeamType.blue);
		Assert.Equal(SceneBase.SceneSteps.EndRound, scene.GetSceneStep());
		Server(StoC.Common.FinishBattle, (byte)TeamType.blue);
		Server(StoC.Common.BattleResult, new S_BATTLE_RESULT { nAddExp = 50, nAddCoin = 20 });
		Assert.Equal(SceneBase.SceneSteps.GameOver, scene.GetSceneStep());
		HUDGameResult result = UIManager.Instance.GetHUDGameResult();
		Assert.True(result.IsVisible());
		// Of the five result markers, only the blue-win one may be active, matching the team sent
		// with EndRound and FinishBattle.
		Assert.Equal(new[] { "m_BlueWin" }, new[] { "m_RedWin", "m_BlueWin", "m_Draw", "m_ZombieWin", "m_ZombieLose" }.Where(n => result.transform.Find(n).gameObject.activeSelf));
		Assert.Equal((50, 20, (byte)TeamType.blue), (ClassSingleton<GameDocument>.Instance.GetBattleResult().nAddExp, ClassSingleton<GameDocument>.Instance.GetBattleResult().nAddCoin, ClassSingleton<GameDocument>.Instance.GetBattleWinTeam()));
		Assert.Empty(Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void TeamKillsScoreTheDeathMatchAndRoundsTheRoundMatch()
	{
		SceneGameMulti scene = Match(1);
		HUDScoreBoard board = UIManager.Instance.GetHUDScoreBoard();
		// Team 0 has 3 kills and team 1 has 5, and the boards show team 0 as red and team 1 as
		// blue; the round count sent next doesn't reach these labels.
		Server(StoC.Common.TeamKillStatus, List(new S_TEAM_KILL_STATUS_INFO { byTeam = 0, nKillCount = 3 }, new S_TEAM_KILL_STATUS_INFO { byTeam = 1, nKillCount = 5 }));
		Server(StoC.Common.TeamRoundStatus, List(new S_TEAM_ROUND_STATUS_INFO { byTeam = 0, byRound = 1 }));
		Press(UIManager.Instance.GetHUDMenuTop(), "BtnOpenScoreBoard", true);
		Assert.True(board.IsVisible());
		Assert.Equal(new[] { "3", "5" }, new[] { Label(board, "m_LabelRedTeamScore"), Label(board, "m_LabelBlueTeamScore") });
		Assert.Equal(new[] { "3", "5" }, new[] { Label(UIManager.Instance.GetHUDMenuTop(), "m_RedTeamScore"), Label(UIManager.Instance.GetHUDMenuTop(), "m_BlueTeamScore") });

		// Switching the room to a round match makes team score follow rounds: the 9 kills sent
		// next are ignored and the scores come out as 2 and 1.
		Server(StoC.Common.RoomOption, 1, new S_ROOM_OPTION { eMatchType = E_MATCH_TYPE.E_ROUND_MATCH, nMapIndex = 2 });
		Server(StoC.Common.TeamKillStatus, List(new S_TEAM_KILL_STATUS_INFO { byTeam = 0, nKillCount = 9 }));
		Server(StoC.Common.TeamRoundStatus, List(new S_TEAM_ROUND_STATUS_INFO { byTeam = 0, byRound = 2 }, new S_TEAM_ROUND_STATUS_INFO { byTeam = 1, byRound = 1 }));
		Assert.Equal(new[] { 2, 1 }, new[] { MultiManager.Instance.GetTeamScore(0), MultiManager.Instance.GetTeamScore(1) });
		Assert.Empty(Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void DeathByAPeersHitIsToldOnceAndRespawnRevivesInPlace()
	{
		SceneGameMulti scene = Match(1);
		HUDJewelRevive revive = UIManager.Instance.GetHUDJewelRevive();
		Server(StoC.Common.Respawn, List(Spawn(7, 1, 2), Spawn(8, 20, 30)));
		Server(StoC.Common.StartRound, 90000UL);
		// Red has users 7 and 9 but only 7 respawned, so one red player is not ready; blue's only
		// member, 8, did respawn.
		Assert.Equal(new[] { 1, 0 }, new[] { BattlePlayer.Instance.GetNotReadyCount(TeamType.red), BattlePlayer.Instance.GetNotReadyCount(TeamType.blue) });
		Player me = ClassSingleton<GameDocument>.Instance.GetPlayer();

		// Host 11 hits host 10, the local player, for 60 without a head hit; this alone neither
		// kills nor sends Die.
		Hit(11, "10|60|False|0");
		Assert.False(me.IsInDead());
		Assert.Empty(Sent(CtoS.Common.RmiID_Die));
		// A second 60 with a head hit kills; the third hit lands after death and must not send a
		// second Die.
		Hit(11, "10|60|True|2");
		Hit(11, "10|60|False|0");
		Assert.True(me.IsInDead());
		Nettention.Proud.Message die = Sent(CtoS.Common.RmiID_Die).Single();
		// Die is read in written order: user 8 (host 11), the knife slot that weapon order 2
		// reports, and true, matching the killing hit's head flag.
		Assert.Equal((8, E_EQUIP_TYPE.E_SLOT_KNIFE, true), (Read<int>(die), Read<E_EQUIP_TYPE>(die), Read<bool>(die)));

		// With a 5 second wait, after 59 frames the revive panel is open and its circle fill is
		// expected at 0.8 to two decimals.
		Server(StoC.Common.ReadyRespawn, true, 5f);
		Frames(59);
		Assert.True(revive.IsVisible());
		Assert.Equal(0.8f, revive.GetComponentsInChildren<UISprite>(true).First(s => s.name == "m_SpriteCircle").fillAmount, 2);
		Click(revive, "BtnRevive");
		Assert.Single(Sent(CtoS.Common.RmiID_QuickRespawn));

		// A Respawn listing only user 7 revives the local player at (4, 6) and marks user 7 ready.
		Server(StoC.Common.Respawn, List(Spawn(7, 4, 6)));
		Assert.False(me.IsInDead());
		Assert.True(Vector3.Distance(new Vector3(4f, 0.5f, 6f), me.GetWorldPosition()) < 0.5f);
		Assert.True(BattlePlayer.Instance.GetReadyByUserNo(7));
		Assert.Empty(Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ARefusedStartSaysWhyAndStaysInTheRoom()
	{
		LoadScene<SceneLobby>();
		ClassSingleton<GameDocument>.Instance.GetPlayerDB().SetPlayer(7, "Me");
		// Before EnterRoom, a player-count failure and code 170 give the not-enough-players and
		// failed-intrusion texts; once in the room, 170 gives the start-failed text formatted with
		// the code.
		Server(StoC.Common.StartFail, (int)E_S2C_RESULT_TYPE.FAIL_PLAYER_COUNT);
		Server(StoC.Common.StartFail, 170);
		Server(StoC.Common.EnterRoom);
		Server(StoC.Common.AddRoomPlayer, List(new S_ROOM_PLAYER { nUserNo = 7, bMaster = true, strNickName = "Me" }));
		Server(StoC.Common.StartFail, 170);
		Assert.Equal(new[] { Text(ETextCode.CN_WAITROOM_NOT_ENOUGH_PLAYER_COUNT), Text(ETextCode.CN_WAITROOM_FAILED_INSTRUSION), string.Format(Text(ETextCode.CF1_WAITROOM_FAILED_START), 170) }, Messages());
		Assert.Equal("SceneLobby", SceneManager.GetActiveScene().name);
		// After the refusals the scene stays in the lobby with the wait indicator hidden.
		Assert.False(WaitProgress.Instance.gameObject.activeSelf);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ZombieAttackTellsTheServerOfEachZombieKilled()
	{
		// Map 3 gives a zombie match.
		Match(3);
		Server(StoC.Common.Respawn, List(Spawn(7, 1, 2), Spawn(8, 20, 30)));
		Server(StoC.Common.StartRound, 90000UL);
		Until(() => 0 < ClassSingleton<ZombieManager>.Instance.GetListZombies().Count);

		Zombie zombie = ClassSingleton<ZombieManager>.Instance.GetListZombies()[0];
		// Damage is applied only once the zombie has finished respawning.
		Until(() => false == zombie.GetBTData().m_StateRespawn);
		zombie.ApplyDamage(60, false);
		Assert.Empty(Sent(CtoS.Common.RmiID_KillZombie));
		zombie.ApplyDamage(60, true);
		Assert.True(zombie.IsInDead());
		Nettention.Proud.Message kill = Sent(CtoS.Common.RmiID_KillZombie).Single();
		// KillZombie carries the int 1 and the head flag true from the killing call.
		Assert.Equal((1, true), (Read<int>(kill), Read<bool>(kill)));
		Assert.Empty(Messages());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void TheMatchWeaponListEquipsAnActiveWeapon()
	{
		// Item 500, the roster's main weapon, is registered as active before the match so the
		// in-game list can offer it.
		ClassSingleton<ItemManager>.Instance.AddActiveItemDB(List(new S_ACTIVATE_ITEM_INFO { nItemCode = 500, bActivate = true, nRemainSecond = 9999 }));
		Match(2);
		Server(StoC.Common.EndRound, (byte)TeamType.blue);	// a round match offers its weapon list between rounds
		Click(UIManager.Instance.GetHUDMenuLeft(), "Weapon");
		Frames(5);
		// Picks the first row whose content is shown, skipping empty rows.
		ListItem_Weapon_InGame row = UIManager.Instance.GetWeaponListPanel_InGame().GetComponentsInChildren<ListItem_Weapon_InGame>().First(r => r.transform.Find("m_Content").gameObject.activeSelf);
		Click(row, "m_EquipBtnObj");
		// ChangeEquipment carries an equipment array; its first entry must put item 500 in the
		// main weapon slot.
		S_EQUIPMENT_INFO sent = Read<FastArray<S_EQUIPMENT_INFO>>(Sent(CtoS.Common.RmiID_ChangeEquipment).Single())[0];
		Assert.Equal((E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, 500), (sent.eSlot, sent.nItemCode));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void TheNewbiesPracticeRoomLoadsItsMap()
	{
		LoadScene<SceneLobby>();
		ClassSingleton<GameDocument>.Instance.GetPlayerDB().SetPlayer(7, "Me");
		// Entering select room 1 makes the client create the room itself; its option is read back
		// and its map index echoed in BattleOption, so the map loaded is the one the client chose.
		Server(StoC.Common.EnterSelectRoom, 1);
		S_ROOM_OPTION room = Read<S_ROOM_OPTION>(Sent(CtoS.Common.RmiID_CreateRoom).Single());
		Server(StoC.Common.BattleOption, new S_BATTLE_OPTION { nMapIndex = room.nMapIndex });
		Server(StoC.Common.AddBattlePlayer, List(Fighter(7, 10, TeamType.red)));
		Server(StoC.Common.StartLoading);
		Until(() => GameObject.Find("Map03(Clone)") != null);
		Assert.Equal(E_MATCH_TYPE.E_ZOMBIE_ATTACK, room.eMatchType);
		SceneGameMulti scene = UnityEngine.Object.FindObjectOfType<SceneGameMulti>();
		Until(() => SceneBase.SceneSteps.WaitCount == scene.GetSceneStep());
		Server(StoC.Common.Respawn, List(Spawn(7, 0, 0)));
		Server(StoC.Common.StartRound, 90000UL);
		Until(() => 0 < ClassSingleton<ZombieManager>.Instance.GetListZombies().Count);
		// The practice match has a single wave.
		Assert.Equal("WAVE 1/1", Label(UIManager.Instance.GetHUDZombieMenuTop(), "m_LabelWave"));
		Zombie zombie = ClassSingleton<ZombieManager>.Instance.GetListZombies()[0];
		Until(() => false == zombie.GetBTData().m_StateRespawn);	// up at the start of a way of Map03 (z 20)
		Until(() => zombie.GetWorldPosition().z < 19);			// and walking in along it

		// Both walkers killed, the last wave is told once, and the match's end too.
		Until(() => 2 == ClassSingleton<ZombieManager>.Instance.GetListZombies().Count);
		// Iterates a copy, since killed zombies may leave the list during the loop.
		foreach (Zombie z in ClassSingleton<ZombieManager>.Instance.GetListZombies().ToList())
		{
			Until(() => false == z.GetBTData().m_StateRespawn);
			z.ApplyDamage(1000, false);
		}
		// Waits for the first Die, then 60 more frames, before reading CompleteWave: 0 at the
		// start and 1 after the last wave.
		Until(() => 0 < Sent(CtoS.Common.RmiID_Die).Count);
		Frames(60);
		Assert.Equal(new[] { 0, 1 }, Sent(CtoS.Common.RmiID_CompleteWave).Select(m => Read<int>(m)));
		Assert.Empty(Exceptions);
	}

	/// <summary>
	/// Runs the lobby's part (battle option, roster of me 7 red, 8 blue, 9 red, StartLoading) and
	/// the multiplayer scene until it has loaded and told the server so.
	/// </summary>
	internal static SceneGameMulti Match(int InMap)
	{
		LoadScene<SceneLobby>();
		ClassSingleton<GameDocument>.Instance.GetPlayerDB().SetPlayer(7, "Me");
		// Goal of 3 rounds and a limit of 30.
		Server(StoC.Common.BattleOption, new S_BATTLE_OPTION { nMapIndex = InMap, byGoalRound = 3, nGoalLimit = 30 });
		Server(StoC.Common.AddBattlePlayer, List(Fighter(7, 10, TeamType.red), Fighter(8, 11, TeamType.blue), Fighter(9, 12, TeamType.red)));
		Server(StoC.Common.StartLoading);
		// StartLoading switches scenes within the frame that Server runs.
		Assert.Equal("SceneGameMulti", SceneManager.GetActiveScene().name);
		// One more frame so that the scene's component can be found.
		Frames();
		SceneGameMulti scene = UnityEngine.Object.FindObjectOfType<SceneGameMulti>();
		Until(() => SceneBase.SceneSteps.WaitCount == scene.GetSceneStep());
		return scene;
	}

	/// <summary>A peer's hit (target host|damage|head|weapon order), as its Player.SendHit sends it.</summary>
	static void Hit(int InHost, string InHit)
	{
		// The hit string goes inside a Hit P2P message in a PlayerStatus call, followed by fixed
		// trailing fields.
		Peer(InHost, CtoC.Common.PlayerStatus, m => { m.Write((byte)P2PMessage.Hit); m.Write(InHit + "|0|0|1|0|1|0"); });
	}

	/// <summary>Hands the client a message (CtoC) from the peer at host InHost.</summary>
	static void Peer(int InHost, RmiID InID, Action<Nettention.Proud.Message> InArgs)
	{
		Nettention.Proud.Message m = new Nettention.Proud.Message();
		// The RMI ID is written first, as Server also does.
		m.Write(InID);
		InArgs(m);
		// Delivered as if from that host; the frame that follows processes it.
		Client.ReceiveFrom((HostID)InHost, m);
		Frames();
	}

	static S_LOCATION_INFO Location(float InX, float InZ)
	{
		return new S_LOCATION_INFO { vecPos = new Nettention.Proud.Vector3(InX, 0, InZ) };
	}

	static S_RESPAWN_INFO Spawn(int InUser, float InX, float InZ)
	{
		// Every spawn starts with the main weapon in hand.
		return new S_RESPAWN_INFO { nUserNo = InUser, stLocation = Location(InX, InZ), eWeapon = E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON };
	}

	static S_BATTLE_PLAYER Fighter(int InUser, int InHost, TeamType InTeam)
	{
		// The slot equals the user number and the nickname is P plus the user number, as the kill
		// labels show; every fighter starts loading and carries the same five items.
		return new S_BATTLE_PLAYER { nUserNo = InUser, nHostID = (HostID)InHost, byTeam = (byte)InTeam, bySlot = (byte)InUser, strNickName = "P" + InUser, eState = E_ROOM_PLAYER_STATE.E_LOADING,
			EquipmentList = List(Equip(E_EQUIP_TYPE.E_SLOT_CHARACTER_RED, 100), Equip(E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE, 101), Equip(E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, 500), Equip(E_EQUIP_TYPE.E_SLOT_SUB_WEAPON, 600), Equip(E_EQUIP_TYPE.E_SLOT_KNIFE, 700)) };
	}
}

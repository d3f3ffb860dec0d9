/*
 * Runs the battle scenes without live opponents: a single-player map, and a zombie practice match
 * whose round the test starts by sending StartRound. ZombieMatch() sets the local game type, room
 * and map, gives the player fixed equipment, kicks the round off and turns auto-fire off.
 * FirstZombieStanding() moves the player out of reach and waits for a zombie to stop. Hold(),
 * Shoot() and TakeUp() drive the touch buttons. The tests then check health, ammo labels, weapon
 * order and the KillZombie and CompleteWave messages sent.
 */
using System.Collections.Generic;
using System.Linq;
using ShareType;
using UnityEngine;
using Xunit;

public class BattleSingleTests : GameTest
{
	/// <summary>
	/// A zombie practice match on map 3 kicked off by the server: the player at the origin looking
	/// along z with the equipment the lobby left, auto-fire turned off; the zombies come along the map's ways.
	/// </summary>
	static Player ZombieMatch()
	{
		GameDocument doc = ClassSingleton<GameDocument>.Instance;
		doc.SetLocalGameType(GameType.ZombieAttack);
		doc.SetLocalRoomType(RoomType.Practice);
		doc.SetLocalMapIndex(3);
		ClassSingleton<ItemManager>.Instance.AddPeriodItemDB(List(new S_PERIOD_ITEM_INFO { nItemCode = 900, nCount = 1 }));
		// Primary 19, secondary 27, knife 17 and throw 900; the damage and ammo checks below look
		// up these codes.
		ClassSingleton<ItemManager>.Instance.ChangeEquipItem(List(Equip(E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, 19), Equip(E_EQUIP_TYPE.E_SLOT_SUB_WEAPON, 27),
			Equip(E_EQUIP_TYPE.E_SLOT_KNIFE, 17), Equip(E_EQUIP_TYPE.E_SLOT_THROW, 900)));

		SceneGameMulti scene = LoadScene<SceneGameMulti>();
		Until(() => scene.GetSceneStep() == SceneBase.SceneSteps.WaitCount);
		// The round only starts when the server's StartRound arrives, here with a 600000 duration.
		Server(StoC.Common.StartRound, (ulong)600000);
		Assert.Equal(SceneBase.SceneSteps.KickOff, scene.GetSceneStep());
		// Toggles auto-fire off, so that only Shoot() fires.
		Click(UIManager.Instance.GetHUDAutoAimLeft(), "BtnAutoFire");
		return ClassSingleton<GameDocument>.Instance.GetPlayer();
	}

	/// <summary>The player steps back out of the zombies' search range and the first zombie walks to the end of its way, 15 ahead.</summary>
	static Zombie FirstZombieStanding(Player InPlayer)
	{
		// At z -10 the player stands behind the origin, out of the zombies' search range.
		InPlayer.transform.position = new Vector3(0f, 0f, -10f);
		Zombie zombie = FirstZombieUp();
		// Waits for the end of the zombie's path, then 5 frames so it stands still.
		Until(() => false == zombie.HasNextPath());
		Frames(5);
		return zombie;
	}

	static List<Zombie> Zombies { get { return ClassSingleton<ZombieManager>.Instance.GetListZombies(); } }

	static Zombie FirstZombieUp()
	{
		Until(() => 0 < Zombies.Count && false == Zombies[0].GetBTData().m_StateRespawn);
		return Zombies[0];
	}

	static WeaponPVBase Weapon(Player InPlayer, EquipmentType InSlot)
	{
		// Weapon views sit under the camera, inactive ones included, and are matched by the index
		// that the slot holds.
		return InPlayer.GetCameraManager().GetComponentsInChildren<WeaponPVBase>(true).First(w => InPlayer.GetWeaponIndex(InSlot) == w.GetWeaponIndex());
	}

	/// <summary>A touch held for some frames on a button that reports its presses (the fire and knife buttons).</summary>
	static void Hold(Component InScreen, string InButton, int InFrames = 2)
	{
		Press(InScreen, InButton, true);
		// The press is held for InFrames frames, then released, with 2 frames to finish.
		Frames(InFrames);
		Press(InScreen, InButton, false);
		Frames(2);
	}

	static void Shoot()
	{
		Hold(UIManager.Instance.GetHUDFireBR(), "BtnFire");
	}

	static void TakeUp(string InButton)
	{
		Click(UIManager.Instance.GetHUDChangeWeapon(), InButton);
		Frames(3);
	}

	[Fact]
	public void SingleMatchLoadsTheMapSpawnsThePlayerWithTheDefaultWeaponsAndKicksOff()
	{
		ClassSingleton<GameDocument>.Instance.SetLocalMapIndex(4);
		SceneGameSingle scene = LoadScene<SceneGameSingle>();
		Until(() => scene.GetSceneStep() == SceneBase.SceneSteps.KickOff);

		Assert.Equal(SceneBase.SceneSteps.KickOff, scene.GetSceneStep());
		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		// Skip(1) drops the pivot's own Transform, which GetComponentsInChildren returns first, so
		// the player must stand on one of the child points.
		Assert.Contains(player.GetWorldPosition(), Object.FindObjectOfType<RespawnPointPivot>().GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position));
		// No equipment was set here, so these are the defaults, including throw item 4, a grenade.
		Assert.Equal(new[] { 19, 27, 17, 4 }, new[] { EquipmentType.Primary, EquipmentType.Secondary, EquipmentType.Melee, EquipmentType.Throw }.Select(e => player.GetWeaponIndex(e)));
		Assert.Equal(WeaponType.grenade, Weapon(player, EquipmentType.Throw).GetWeaponType());
		Assert.Equal(5, player.ModelIndex);
		Assert.Equal((int)EquipmentType.Primary, player.GetCurWeaponOrder());
		Assert.True(player.GetCameraManager().IsPlay);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ZombieWaveSpawnsZombiesThatRunAtThePlayerAndAttackAndKillingThemAdvancesTheWave()
	{
		Player player = ZombieMatch();
		Until(() => 0 < Zombies.Count);
		// The first CompleteWave, sent as the round starts, carries 0 while the wave counter reads
		// 1.
		Assert.Equal(0, Read<int>(Sent(CtoS.Common.RmiID_CompleteWave).Single()));
		Assert.Equal(1, ClassSingleton<ZombieManager>.Instance.GetWave());

		Zombie first = Zombies[0];
		Until(() => first.GetBTData().m_StateFire);
		Frames();
		Assert.True(first.GetBTData().m_StateFury);
		Assert.True(first.IsPlayingZombieAttack());
		Assert.InRange((first.GetWorldPosition() - player.GetWorldPosition()).magnitude, 0f, 1.5f);

		// Each frame damages every live zombie through a copy of the list until the wave counter
		// reaches 2.
		Until(() =>
		{
			foreach (Zombie z in Zombies.Where(z => false == z.IsInDead()).ToList())
				z.ApplyDamage(1000, false);
			return 2 == ClassSingleton<ZombieManager>.Instance.GetWave();
		});
		Assert.Equal(1, Read<int>(Sent(CtoS.Common.RmiID_CompleteWave).Last()));
		Assert.Equal(new[] { 1, 1, 2 }, Sent(CtoS.Common.RmiID_KillZombie).Select(m => Read<int>(m)));
		Assert.Equal("WAVE 2/2", Label(UIManager.Instance.GetHUDZombieMenuTop(), "m_LabelWave"));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void FiringSpendsARoundForTheTableDamageReloadRefillsFromTheReserveAndTheKnifeHitsOnlyNear()
	{
		Player player = ZombieMatch();
		HUDControlsR ammo = UIManager.Instance.GetHUDControlsR();
		Zombie zombie = FirstZombieStanding(player);

		Shoot();
		// Body-hit damage is weapon 19's table damage times the rate from GetData(2, 1),
		// truncated; for instance 30 × 0.9 gives 27 and leaves 73.
		int body = (int)(WeaponPVManager.Instance.GetDamage(19) * DamageInfoManager.Instance.GetData(2, 1).m_DamageRate);
		Assert.Equal(100 - body, zombie.GetHealth());
		// One shot takes the clip from 30 to 29 with 150 in reserve; reloading then moves one
		// round from the reserve.
		Assert.Equal("29/150", Label(ammo, "m_LabelAmmo"));
		Click(ammo, "BtnReload");
		Frames(4);
		Assert.Equal("30/149", Label(ammo, "m_LabelAmmo"));

		// The first knife swing, from behind the origin, misses; moved to z 3.5, the player is
		// near enough for weapon 17's damage.
		Hold(UIManager.Instance.GetHUDCutBR(), "BtnCut", 3);
		Assert.Equal(100 - body, zombie.GetHealth());
		player.transform.position = new Vector3(0f, 0f, 3.5f);
		Hold(UIManager.Instance.GetHUDCutBR(), "BtnCut", 3);
		Assert.Equal(100 - body - WeaponPVManager.Instance.GetDamage(17), zombie.GetHealth());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AThrownGrenadeGoesOffAfterItsLifeAndDamagesByDistance()
	{
		Player player = ZombieMatch();
		Zombie zombie = FirstZombieStanding(player);
		TakeUp("BtnThrowWeapon");
		Shoot();
		// The only active grenade object in the FX cache is the one just thrown.
		GameObject grenade = CachedManager.Instance.GetDatas()["FX"]["Grenade"].Select(d => d.m_Object).Single(o => o.activeSelf);
		Frames(60);
		Assert.Equal(100, zombie.GetHealth());

		Until(() => false == grenade.activeSelf);
		float distance = (zombie.GetWorldPosition() - grenade.transform.position).magnitude;
		Assert.InRange(distance, 1f, 5f);
		// The damage factor falls from 1 at distance 0 to 0.5 at 5; at distance 2 it is 1 − 0.5 ×
		// 2 / 5 = 0.8, and the product is truncated.
		Assert.Equal(100 - (int)(ControlManager.Instance.Get<float>("ThrowDamage", 0) * (1f - 0.5f * distance / 5f)), zombie.GetHealth());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void EmptyClipAndReserveStopFireAndReloadAndTheLastGrenadeGoesBackToThePrimary()
	{
		Player player = ZombieMatch();
		TakeUp("BtnSubWeapon");
		WeaponPVBase pistol = Weapon(player, EquipmentType.Secondary);
		int shots = 0;
		// Fires at most 100 times, while the clip plus the weapon's GetMaxAmmo is above 0.
		for (; shots < 100 && 0 < pistol.GetCurClipAmmo() + pistol.GetMaxAmmo(); ++shots)
			Shoot();
		Assert.Equal(WeaponPVManager.Instance.GetMaxAmmo(27), shots);
		Press(UIManager.Instance.GetHUDFireBR(), "BtnFire", true);
		Click(UIManager.Instance.GetHUDControlsR(), "BtnReload");
		// With nothing left, holding fire and pressing reload start neither a fire nor a reload
		// state.
		Assert.False(player.GetBTData().IsStateFireAny() || player.GetBTData().IsStateReloadAny());
		Press(UIManager.Instance.GetHUDFireBR(), "BtnFire", false);

		TakeUp("BtnThrowWeapon");
		Shoot();
		Frames(3);
		Assert.Equal((int)EquipmentType.Throw, player.GetCurWeaponOrder());
		// The first throw keeps the throw slot in hand; the second switches back to the primary,
		// and the throw button then does nothing.
		Shoot();
		Frames(3);
		Assert.Equal((int)EquipmentType.Primary, player.GetCurWeaponOrder());
		TakeUp("BtnThrowWeapon");
		Assert.Equal((int)EquipmentType.Primary, player.GetCurWeaponOrder());
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void AZombieWithARevivalLeftGetsUpWhenItsRevivalTimeRunsOutAndOnlyItsLastDeathIsReported()
	{
		ZombieMatch();
		// Waits for a zombie at 150 health that has finished respawning; 150 damage then kills it
		// for the first time.
		Until(() => Zombies.Any(z => 150 == z.GetHealth() && false == z.GetBTData().m_StateRespawn));
		Zombie zombie = Zombies.First(z => 150 == z.GetHealth() && false == z.GetBTData().m_StateRespawn);
		zombie.ApplyDamage(150, false);
		Frames(2);
		float revival = zombie.GetBTData().m_CurRevivalTime;
		Frames(30);
		// Revival time falls by each frame's deltaTime, so 30 frames take 30 × deltaTime off,
		// checked to 3 decimals.
		Assert.Equal(revival - 30 * Time.deltaTime, zombie.GetBTData().m_CurRevivalTime, 3);
		// No KillZombie is sent while the zombie can still get up.
		Assert.Empty(Sent(CtoS.Common.RmiID_KillZombie));

		Until(() => false == zombie.IsInDead());
		Assert.Equal(150, zombie.GetHealth());
		Frames(3);
		zombie.ApplyDamage(150, false);
		// Only the second death is reported, with 2.
		Assert.Equal(2, Read<int>(Sent(CtoS.Common.RmiID_KillZombie).Single()));
		// Unity's == reports a destroyed object as null, so this waits until the zombie is
		// destroyed.
		Until(() => null == zombie);
		Assert.DoesNotContain(zombie, Zombies);
		Assert.Empty(Exceptions);
	}
}

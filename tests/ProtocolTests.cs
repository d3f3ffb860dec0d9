/*
 * These tests check the client's network stubs directly. One feeds an AddBattlePlayer list and
 * compares each field stored by BattlePlayer. The other shows that an RMI id neither stub handles
 * is refused and left unread.
 */
using Nettention.Proud;
using ShareType;
using Xunit;

public class ProtocolTests : GameTest
{
	[Fact]
	public void APlayerWithItsEquipmentListReachesTheLobbyFieldForField()
	{
		LoadScene<SceneLobby>();
		// The local user number 8 marks the "me" entry, whose HostID 12 becomes the document's
		// host id.
		GameDocument.Instance.GetPlayerDB().SetPlayer(8, "Me");
		S_BATTLE_PLAYER other = new S_BATTLE_PLAYER { nHostID = (HostID)11, nUserNo = 7, byClass = 2, byTeam = 1, bySlot = 3, bMaster = true,
			strNickName = "Ann", eState = E_ROOM_PLAYER_STATE.E_READY, sMaxHP = 150, sMaxSP = 60,
			EquipmentList = List(new S_EQUIPMENT_INFO { eSlot = E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON, nItemCode = 1001 }, new S_EQUIPMENT_INFO { eSlot = E_EQUIP_TYPE.E_SLOT_KNIFE, nItemCode = 3001 }) };
		S_BATTLE_PLAYER me = new S_BATTLE_PLAYER { nHostID = (HostID)12, nUserNo = 8, byTeam = 0, strNickName = "Me", EquipmentList = List<S_EQUIPMENT_INFO>() };
		Server(StoC.Common.AddBattlePlayer, List(other, me));

		Assert.True(BattlePlayer.Instance.GetPlayerDataByUserNo(7, out S_BATTLE_PLAYER got));
		Assert.Equal((HostID)11, got.nHostID);
		Assert.Equal(new object[] { (byte)2, (byte)1, (byte)3, true, "Ann", E_ROOM_PLAYER_STATE.E_READY, (ushort)150, (ushort)60 },
			new object[] { got.byClass, got.byTeam, got.bySlot, got.bMaster, got.strNickName, got.eState, got.sMaxHP, got.sMaxSP });
		// The equipment list must arrive whole, in order, for both slots.
		Assert.Equal(other.EquipmentList, got.EquipmentList);
		Assert.Equal(2, BattlePlayer.Instance.GetCount());
		Assert.Equal(12, GameDocument.Instance.GetHostID());
	}

	[Fact]
	public void AnUnknownRmiIDIsLeftUnreadByBothStubs()
	{
		Message m = new Message();
		// An id that neither stub handles; the int after it would be its payload.
		m.Write((RmiID)35999);
		m.Write(42);
		ReceivedMessage pa = new ReceivedMessage { RemoteHostID = HostID.HostID_Server, ReadOnlyMessage = m };

		Assert.False(NetworkClient.Instance.GetStub().ProcessReceivedMessage(pa, null));
		// A refused message keeps ReadOffset at 0, so the P2P stub after it can still read it from
		// the start.
		Assert.Equal(0, m.ReadOffset);
		Assert.False(NetworkClient.Instance.GetP2PStub().ProcessReceivedMessage(pa, null));
		Assert.Equal(0, m.ReadOffset);
	}
}

/*
 * Builds remote calls and sends them through the Nettention ProudNet RMI layer. Each public method
 * packs one call into a new Nettention.Proud.Message and passes it to the inherited RmiSend. Every
 * call has two overloads: one takes a single HostID and wraps it in a one-element array, the other
 * takes a HostID array and passes it through unchanged. A message starts with the call's RmiID
 * from Common, followed by the arguments in parameter order. Nettention.Proud.Marshaler writes the
 * built-in types; ShareType.CMarshaler writes ShareType values and FastArray lists. The class
 * keeps no per-call state of its own: each call reads the send mode from the inherited core.
 */
namespace CtoS
{
	#region class Proxy
	// 이 Proxy는 proudrmi.exe에 의해 작성되었습니다. 수작업으로 수정하지 마십시오.
	public class Proxy : Nettention.Proud.RmiProxy
	{
		/// <summary>
		/// Each RmiName_ constant goes to RmiSend as the name argument, next to the matching
		/// Common.RmiID_ value. No method here writes the name into the message body; only the ID
		/// is written there.
		/// </summary>
		private const string RmiName_Login = "";
		private const string RmiName_ReturnLogin = "";
		private const string RmiName_CreateNickName = "";
		private const string RmiName_ChangeNickName = "";
		private const string RmiName_RestoreItem = "";
		private const string RmiName_RestoreItemComplete = "";
		private const string RmiName_EnterMain = "";
		private const string RmiName_EnterGameServer = "";
		private const string RmiName_EnterSelectRoom = "";
		private const string RmiName_EnterShop = "";
		private const string RmiName_CreateRoom = "";
		private const string RmiName_JoinRoom = "";
		private const string RmiName_ReturnRoom = "";
		private const string RmiName_ChangeRoomOption = "";
		private const string RmiName_ChangeRoomMaster = "";
		private const string RmiName_ChangeRoomPosition = "";
		private const string RmiName_ChangeRoomSlot = "";
		private const string RmiName_KickRoomPlayer = "";
		private const string RmiName_InviteRoom = "";
		private const string RmiName_AcceptInviteRoom = "";
		private const string RmiName_QuickJoinRoom = "";
		private const string RmiName_Start = "";
		private const string RmiName_Ready = "";
		private const string RmiName_UnReady = "";
		private const string RmiName_LoadingComplete = "";
		private const string RmiName_Die = "";
		private const string RmiName_KillOut = "";
		private const string RmiName_KillZombie = "";
		private const string RmiName_CompleteWave = "";
		private const string RmiName_QuickRespawn = "";
		private const string RmiName_ChangeEquipment = "";
		private const string RmiName_ChangeWeapon = "";
		private const string RmiName_UserDetail = "";
		private const string RmiName_FinishDirection = "";
		private const string RmiName_ServerChat = "";
		private const string RmiName_RoomChat = "";
		private const string RmiName_BattleChat = "";
		private const string RmiName_CreateWhisper = "";
		private const string RmiName_Whisper = "";
		private const string RmiName_Pause = "";
		private const string RmiName_Resume = "";
		private const string RmiName_AccountLink = "";
		private const string RmiName_BlockUser = "";
		private const string RmiName_UnBlockUser = "";
		private const string RmiName_DeleteActivateItem = "";
		private const string RmiName_ExtendActivateItem = "";
		private const string RmiName_ActivatePeriodItem = "";
		private const string RmiName_BuyItem = "";
		private const string RmiName_CreateItemTID = "";
		private const string RmiName_BuyCashItem = "";
		private const string RmiName_CancelCashItem = "";
		private const string RmiName_BuyCoin = "";
		private const string RmiName_ChangePeriodItem = "";
		private const string RmiName_RecvMail = "";
		private const string RmiName_RecvAllMail = "";
		private const string RmiName_RecvAttendReward = "";
		private const string RmiName_InquiryUserRank = "";
		private const string RmiName_WatchAD = "";
		private const string RmiName_WatchShopAD = "";
		private const string RmiName_WatchResultAD = "";

		private const string RmiName_First = "";
		#region constructor
		/// <summary>
		/// Only calls the RmiProxy base constructor. core is not assigned here, so it must be
		/// available through the base class before any send method runs, because every method calls
		/// core.IsSimplePacketMode() and would throw on a null core.
		/// </summary>
		public Proxy() : base() {}
		#endregion
		#region methods
		/// <summary>
		/// Sends Login to one host. The steps run in a fixed order: set the mode, write the RmiID,
		/// then serialize stLogin with CMarshaler. Any reader of the message must consume the
		/// fields in that same order.
		/// </summary>
		public bool Login(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_LOGIN stLogin)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			// The mode is read from core on every call and not cached, so a change in the core's
			// mode applies to the next message built. It is set before the first Write, so no
			// field is written before the mode is in place.
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			// The ID is written ahead of all arguments. The same constant appears again as the
			// last argument of RmiSend below, so renaming or replacing the ID means changing both
			// places in the method.
			Nettention.Proud.RmiID rmiID = Common.RmiID_Login;
			rmiMessage.Write(rmiID);
			// stLogin is a ShareType type, so it goes through ShareType.CMarshaler; how its fields
			// are laid out is decided there, not in this method.
			ShareType.CMarshaler.Write(rmiMessage,stLogin);

			// The single-host overload builds a new one-element array so it can use the same
			// array-based RmiSend as the other overload. For a call with host h, RmiSend receives
			// remotes = { h }.
			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			// Returns RmiSend's bool unchanged. This class adds no retry or logging, so a caller
			// that needs to react to a failed send must check the result itself.
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Login, Common.RmiID_Login);
		}
		/// <summary>
		/// The array overload of Login builds the same message but passes remotes to RmiSend
		/// exactly as given. Nothing here checks the array for null, emptiness or repeated hosts,
		/// so those cases are left to RmiSend.
		/// </summary>
		public bool Login(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_LOGIN stLogin)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Login;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stLogin);
			// Unlike the single-host form, no array is allocated; the caller's own array is what
			// RmiSend receives.
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Login, Common.RmiID_Login);
		}
		/// <summary>
		/// Has the same shape as Login, but its single payload field is a ShareType.S_RETURN_LOGIN
		/// written by CMarshaler. The parameter reuses the name stLogin, so tell the two calls
		/// apart by their types, not by parameter names.
		/// </summary>
		public bool ReturnLogin(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_RETURN_LOGIN stLogin)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ReturnLogin;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stLogin);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ReturnLogin, Common.RmiID_ReturnLogin);
		}
		/// <summary>
		/// The array form writes the same ID and S_RETURN_LOGIN payload, then sends to every host
		/// in remotes.
		/// </summary>
		public bool ReturnLogin(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_RETURN_LOGIN stLogin)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ReturnLogin;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stLogin);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ReturnLogin, Common.RmiID_ReturnLogin);
		}
		/// <summary>
		/// The string argument goes through Nettention.Proud.Marshaler, the library's own writer.
		/// In this class only ShareType values and FastArray lists use CMarshaler. The result is
		/// RmiID_CreateNickName followed by strNickName.
		/// </summary>
		public bool CreateNickName(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strNickName)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateNickName;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strNickName);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateNickName, Common.RmiID_CreateNickName);
		}
		/// <summary>
		/// Same payload as the single-host CreateNickName; only the recipient list differs.
		/// </summary>
		public bool CreateNickName(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strNickName)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateNickName;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strNickName);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateNickName, Common.RmiID_CreateNickName);
		}
		/// <summary>
		/// Writes two arguments in declaration order, int nItemCode then string strNickName. For
		/// example, ChangeNickName(h, ctx, 7, "abc") yields RmiID_ChangeNickName, 7, "abc".
		/// Swapping the two Write lines would still compile but would change the layout the
		/// receiver reads.
		/// </summary>
		public bool ChangeNickName(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nItemCode, string strNickName)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeNickName;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nItemCode);
			Nettention.Proud.Marshaler.Write(rmiMessage,strNickName);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeNickName, Common.RmiID_ChangeNickName);
		}
		/// <summary>
		/// Must write nItemCode and strNickName in the same order as the single-host overload, so
		/// both forms produce identical bytes for identical arguments.
		/// </summary>
		public bool ChangeNickName(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nItemCode, string strNickName)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeNickName;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nItemCode);
			Nettention.Proud.Marshaler.Write(rmiMessage,strNickName);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeNickName, Common.RmiID_ChangeNickName);
		}
		/// <summary>
		/// The whole FastArray of S_BILL_INFO is handed to CMarshaler as one value. How the element
		/// count and each element are encoded is decided there, and an empty list is passed on in
		/// the same way as a full one.
		/// </summary>
		public bool RestoreItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_BILL_INFO> BillList)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RestoreItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,BillList);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RestoreItem, Common.RmiID_RestoreItem);
		}
		/// <summary>
		/// The array form serializes BillList once and sends that one message to every listed host.
		/// </summary>
		public bool RestoreItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_BILL_INFO> BillList)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RestoreItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,BillList);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RestoreItem, Common.RmiID_RestoreItem);
		}
		/// <summary>
		/// A call with no arguments: the message holds only the RmiID, and that ID alone marks
		/// which call it is. The same shape repeats in EnterMain, EnterSelectRoom, ReturnRoom,
		/// Start, Ready, UnReady, LoadingComplete and the other parameterless calls below.
		/// </summary>
		public bool RestoreItemComplete(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RestoreItemComplete;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RestoreItemComplete, Common.RmiID_RestoreItemComplete);
		}
		/// <summary>
		/// With no arguments, the array form differs from the single-host form only in the
		/// recipient list passed to RmiSend.
		/// </summary>
		public bool RestoreItemComplete(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RestoreItemComplete;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RestoreItemComplete, Common.RmiID_RestoreItemComplete);
		}
		/// <summary>
		/// Carries only RmiID_EnterMain. Adding a parameter later would need the matching Write in
		/// both overloads, placed after the ID.
		/// </summary>
		public bool EnterMain(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterMain;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterMain, Common.RmiID_EnterMain);
		}
		public bool EnterMain(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterMain;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterMain, Common.RmiID_EnterMain);
		}
		/// <summary>
		/// Sends strID as the only argument, through Nettention.Proud.Marshaler, giving the layout
		/// RmiID_EnterGameServer then strID.
		/// </summary>
		public bool EnterGameServer(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strID)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterGameServer;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterGameServer, Common.RmiID_EnterGameServer);
		}
		/// <summary>
		/// Array form of EnterGameServer with the same ID-then-strID layout.
		/// </summary>
		public bool EnterGameServer(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strID)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterGameServer;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterGameServer, Common.RmiID_EnterGameServer);
		}
		/// <summary>
		/// Empty payload; the message is RmiID_EnterSelectRoom alone.
		/// </summary>
		public bool EnterSelectRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterSelectRoom;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterSelectRoom, Common.RmiID_EnterSelectRoom);
		}
		public bool EnterSelectRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterSelectRoom;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterSelectRoom, Common.RmiID_EnterSelectRoom);
		}
		/// <summary>
		/// byShopCategory is a byte, so callers can only send values 0 to 255; a wider value has to
		/// be narrowed before the call. The layout is RmiID_EnterShop then one byte.
		/// </summary>
		public bool EnterShop(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byShopCategory)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterShop;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byShopCategory);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterShop, Common.RmiID_EnterShop);
		}
		/// <summary>
		/// Writes the same single byte after the ID as the single-host overload.
		/// </summary>
		public bool EnterShop(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, byte byShopCategory)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_EnterShop;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byShopCategory);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_EnterShop, Common.RmiID_EnterShop);
		}
		/// <summary>
		/// The S_ROOM_OPTION argument goes to CMarshaler. ChangeRoomOption below sends the same
		/// type through the same writer, so a change to how S_ROOM_OPTION is marshaled affects both
		/// calls.
		/// </summary>
		public bool CreateRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_ROOM_OPTION stOption)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateRoom;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stOption);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateRoom, Common.RmiID_CreateRoom);
		}
		/// <summary>
		/// Array form of CreateRoom; stOption is serialized once and shared by all recipients.
		/// </summary>
		public bool CreateRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_ROOM_OPTION stOption)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateRoom;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stOption);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateRoom, Common.RmiID_CreateRoom);
		}
		/// <summary>
		/// Writes nRoomNo and then strPassword. For example, JoinRoom(h, ctx, 12, "pw") yields
		/// RmiID_JoinRoom, 12, "pw". Both go through Nettention.Proud.Marshaler, and the receiver
		/// must read the int before the string.
		/// </summary>
		public bool JoinRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nRoomNo, string strPassword)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_JoinRoom;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nRoomNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,strPassword);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_JoinRoom, Common.RmiID_JoinRoom);
		}
		/// <summary>
		/// The order int then string matches the single-host JoinRoom and must stay the same in
		/// both.
		/// </summary>
		public bool JoinRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nRoomNo, string strPassword)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_JoinRoom;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nRoomNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,strPassword);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_JoinRoom, Common.RmiID_JoinRoom);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_ReturnRoom alone.
		/// </summary>
		public bool ReturnRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ReturnRoom;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ReturnRoom, Common.RmiID_ReturnRoom);
		}
		public bool ReturnRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ReturnRoom;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ReturnRoom, Common.RmiID_ReturnRoom);
		}
		/// <summary>
		/// Shares S_ROOM_OPTION with CreateRoom but carries a different RmiID, so the receiver
		/// tells the two apart only by the leading ID.
		/// </summary>
		public bool ChangeRoomOption(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_ROOM_OPTION stOption)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomOption;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stOption);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomOption, Common.RmiID_ChangeRoomOption);
		}
		/// <summary>
		/// Array form of ChangeRoomOption with the same ID-then-option layout.
		/// </summary>
		public bool ChangeRoomOption(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_ROOM_OPTION stOption)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomOption;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stOption);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomOption, Common.RmiID_ChangeRoomOption);
		}
		/// <summary>
		/// Sends one int, nTargetUserNo, after the ID. KickRoomPlayer, InviteRoom, UserDetail,
		/// BlockUser and UnBlockUser send exactly this payload shape and differ only in the RmiID
		/// written first.
		/// </summary>
		public bool ChangeRoomMaster(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomMaster;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomMaster, Common.RmiID_ChangeRoomMaster);
		}
		/// <summary>
		/// The same single-int payload, sent to every host in remotes.
		/// </summary>
		public bool ChangeRoomMaster(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomMaster;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomMaster, Common.RmiID_ChangeRoomMaster);
		}
		/// <summary>
		/// Writes two bytes in order, byTeam then bySlot. For example, ChangeRoomPosition(h, ctx,
		/// 1, 3) yields RmiID_ChangeRoomPosition, 1, 3, and each value is limited to 0..255 by its
		/// type.
		/// </summary>
		public bool ChangeRoomPosition(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byTeam, byte bySlot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomPosition;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byTeam);
			Nettention.Proud.Marshaler.Write(rmiMessage,bySlot);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomPosition, Common.RmiID_ChangeRoomPosition);
		}
		/// <summary>
		/// The array form writes byTeam before bySlot, the same as the single-host form.
		/// </summary>
		public bool ChangeRoomPosition(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, byte byTeam, byte bySlot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomPosition;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byTeam);
			Nettention.Proud.Marshaler.Write(rmiMessage,bySlot);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomPosition, Common.RmiID_ChangeRoomPosition);
		}
		/// <summary>
		/// Writes three fields: byTeam, bySlot, then bLock. For example, (h, ctx, 0, 2, true)
		/// yields RmiID_ChangeRoomSlot, 0, 2, true. The first two values have the same layout as
		/// ChangeRoomPosition, with the extra bool after them.
		/// </summary>
		public bool ChangeRoomSlot(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byTeam, byte bySlot, bool bLock)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomSlot;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byTeam);
			Nettention.Proud.Marshaler.Write(rmiMessage,bySlot);
			Nettention.Proud.Marshaler.Write(rmiMessage,bLock);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomSlot, Common.RmiID_ChangeRoomSlot);
		}
		/// <summary>
		/// The array form must keep the byte, byte, bool order of the single-host overload.
		/// </summary>
		public bool ChangeRoomSlot(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, byte byTeam, byte bySlot, bool bLock)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeRoomSlot;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byTeam);
			Nettention.Proud.Marshaler.Write(rmiMessage,bySlot);
			Nettention.Proud.Marshaler.Write(rmiMessage,bLock);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeRoomSlot, Common.RmiID_ChangeRoomSlot);
		}
		/// <summary>
		/// Layout: RmiID_KickRoomPlayer, then the int nTargetUserNo.
		/// </summary>
		public bool KickRoomPlayer(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_KickRoomPlayer;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_KickRoomPlayer, Common.RmiID_KickRoomPlayer);
		}
		/// <summary>
		/// Array form of KickRoomPlayer with the same single-int payload.
		/// </summary>
		public bool KickRoomPlayer(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_KickRoomPlayer;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_KickRoomPlayer, Common.RmiID_KickRoomPlayer);
		}
		/// <summary>
		/// Layout: RmiID_InviteRoom, then the int nTargetUserNo.
		/// </summary>
		public bool InviteRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_InviteRoom;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_InviteRoom, Common.RmiID_InviteRoom);
		}
		/// <summary>
		/// Array form of InviteRoom, sending the same bytes to each listed host.
		/// </summary>
		public bool InviteRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_InviteRoom;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_InviteRoom, Common.RmiID_InviteRoom);
		}
		/// <summary>
		/// Writes three fields in order: string strServerID, int nRoomNo, string strPassword. The
		/// last two match JoinRoom's payload, but here a leading server string comes before them.
		/// For example, ("s1", 12, "pw") yields RmiID_AcceptInviteRoom, "s1", 12, "pw".
		/// </summary>
		public bool AcceptInviteRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strServerID, int nRoomNo, string strPassword)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_AcceptInviteRoom;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strServerID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nRoomNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,strPassword);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_AcceptInviteRoom, Common.RmiID_AcceptInviteRoom);
		}
		/// <summary>
		/// Must keep the string, int, string order of the single-host AcceptInviteRoom.
		/// </summary>
		public bool AcceptInviteRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strServerID, int nRoomNo, string strPassword)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_AcceptInviteRoom;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strServerID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nRoomNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,strPassword);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_AcceptInviteRoom, Common.RmiID_AcceptInviteRoom);
		}
		/// <summary>
		/// The E_MATCH_TYPE enum goes through ShareType.CMarshaler, not the library Marshaler, so
		/// its encoding is set by the ShareType writer.
		/// </summary>
		public bool QuickJoinRoom(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.E_MATCH_TYPE eMatchType)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_QuickJoinRoom;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,eMatchType);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_QuickJoinRoom, Common.RmiID_QuickJoinRoom);
		}
		/// <summary>
		/// Array form of QuickJoinRoom with the same enum-only payload.
		/// </summary>
		public bool QuickJoinRoom(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.E_MATCH_TYPE eMatchType)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_QuickJoinRoom;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,eMatchType);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_QuickJoinRoom, Common.RmiID_QuickJoinRoom);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_Start alone.
		/// </summary>
		public bool Start(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Start;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Start, Common.RmiID_Start);
		}
		public bool Start(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Start;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Start, Common.RmiID_Start);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_Ready alone. UnReady below has the same shape
		/// with its own ID.
		/// </summary>
		public bool Ready(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Ready;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Ready, Common.RmiID_Ready);
		}
		public bool Ready(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Ready;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Ready, Common.RmiID_Ready);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_UnReady alone.
		/// </summary>
		public bool UnReady(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_UnReady;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_UnReady, Common.RmiID_UnReady);
		}
		public bool UnReady(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_UnReady;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_UnReady, Common.RmiID_UnReady);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_LoadingComplete alone.
		/// </summary>
		public bool LoadingComplete(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_LoadingComplete;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_LoadingComplete, Common.RmiID_LoadingComplete);
		}
		public bool LoadingComplete(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_LoadingComplete;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_LoadingComplete, Common.RmiID_LoadingComplete);
		}
		/// <summary>
		/// Mixes both writers in one message: nKillerUserNo through Marshaler, eKillerWeapon
		/// through CMarshaler, then bHeadShot through Marshaler. All three append to the same
		/// rmiMessage in sequence, so the receiver reads int, E_EQUIP_TYPE, bool in that order.
		/// </summary>
		public bool Die(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nKillerUserNo, ShareType.E_EQUIP_TYPE eKillerWeapon, bool bHeadShot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Die;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nKillerUserNo);
			ShareType.CMarshaler.Write(rmiMessage,eKillerWeapon);
			Nettention.Proud.Marshaler.Write(rmiMessage,bHeadShot);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Die, Common.RmiID_Die);
		}
		/// <summary>
		/// The array form must keep the int, enum, bool order, including the switch to CMarshaler
		/// for the middle field.
		/// </summary>
		public bool Die(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nKillerUserNo, ShareType.E_EQUIP_TYPE eKillerWeapon, bool bHeadShot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Die;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nKillerUserNo);
			ShareType.CMarshaler.Write(rmiMessage,eKillerWeapon);
			Nettention.Proud.Marshaler.Write(rmiMessage,bHeadShot);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Die, Common.RmiID_Die);
		}
		/// <summary>
		/// Writes four fields: killer int, victim int, E_EQUIP_TYPE, then bool. For example, (h,
		/// ctx, 10, 20, w, false) yields RmiID_KillOut, 10, 20, w, false. Swapping the two ints
		/// would not change the layout, so the receiver could not detect it.
		/// </summary>
		public bool KillOut(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nKillerUserNo, int nVictimUserNo, ShareType.E_EQUIP_TYPE eKillerWeapon, bool bHeadShot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_KillOut;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nKillerUserNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,nVictimUserNo);
			ShareType.CMarshaler.Write(rmiMessage,eKillerWeapon);
			Nettention.Proud.Marshaler.Write(rmiMessage,bHeadShot);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_KillOut, Common.RmiID_KillOut);
		}
		/// <summary>
		/// Same four-field order as the single-host KillOut.
		/// </summary>
		public bool KillOut(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nKillerUserNo, int nVictimUserNo, ShareType.E_EQUIP_TYPE eKillerWeapon, bool bHeadShot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_KillOut;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nKillerUserNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,nVictimUserNo);
			ShareType.CMarshaler.Write(rmiMessage,eKillerWeapon);
			Nettention.Proud.Marshaler.Write(rmiMessage,bHeadShot);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_KillOut, Common.RmiID_KillOut);
		}
		/// <summary>
		/// Writes nZombieGrade as an int, then bHeadShot as a bool. The bool's position matches the
		/// trailing bool in Die and KillOut.
		/// </summary>
		public bool KillZombie(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nZombieGrade, bool bHeadShot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_KillZombie;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nZombieGrade);
			Nettention.Proud.Marshaler.Write(rmiMessage,bHeadShot);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_KillZombie, Common.RmiID_KillZombie);
		}
		/// <summary>
		/// Array form of KillZombie with the same int-then-bool payload.
		/// </summary>
		public bool KillZombie(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nZombieGrade, bool bHeadShot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_KillZombie;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nZombieGrade);
			Nettention.Proud.Marshaler.Write(rmiMessage,bHeadShot);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_KillZombie, Common.RmiID_KillZombie);
		}
		/// <summary>
		/// Sends the single int nWave after RmiID_CompleteWave.
		/// </summary>
		public bool CompleteWave(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nWave)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CompleteWave;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nWave);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CompleteWave, Common.RmiID_CompleteWave);
		}
		/// <summary>
		/// Array form of CompleteWave.
		/// </summary>
		public bool CompleteWave(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nWave)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CompleteWave;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nWave);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CompleteWave, Common.RmiID_CompleteWave);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_QuickRespawn alone.
		/// </summary>
		public bool QuickRespawn(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_QuickRespawn;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_QuickRespawn, Common.RmiID_QuickRespawn);
		}
		public bool QuickRespawn(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_QuickRespawn;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_QuickRespawn, Common.RmiID_QuickRespawn);
		}
		/// <summary>
		/// The FastArray of S_EQUIPMENT_INFO is passed to CMarshaler whole, the same way
		/// RestoreItem sends its S_BILL_INFO list. The element count and contents are laid out by
		/// that writer.
		/// </summary>
		public bool ChangeEquipment(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeEquipment;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,EquipmentList);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeEquipment, Common.RmiID_ChangeEquipment);
		}
		/// <summary>
		/// Array form of ChangeEquipment; the list is serialized once into the one message.
		/// </summary>
		public bool ChangeEquipment(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeEquipment;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,EquipmentList);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeEquipment, Common.RmiID_ChangeEquipment);
		}
		/// <summary>
		/// eSlot has the same E_EQUIP_TYPE as the weapon field in Die and KillOut and goes through
		/// the same CMarshaler overload.
		/// </summary>
		public bool ChangeWeapon(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.E_EQUIP_TYPE eSlot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeWeapon;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,eSlot);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeWeapon, Common.RmiID_ChangeWeapon);
		}
		/// <summary>
		/// Array form of ChangeWeapon with the same enum-only payload.
		/// </summary>
		public bool ChangeWeapon(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.E_EQUIP_TYPE eSlot)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangeWeapon;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,eSlot);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangeWeapon, Common.RmiID_ChangeWeapon);
		}
		/// <summary>
		/// Layout: RmiID_UserDetail, then the int nTargetUserNo.
		/// </summary>
		public bool UserDetail(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_UserDetail;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_UserDetail, Common.RmiID_UserDetail);
		}
		/// <summary>
		/// Array form of UserDetail.
		/// </summary>
		public bool UserDetail(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_UserDetail;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_UserDetail, Common.RmiID_UserDetail);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_FinishDirection alone.
		/// </summary>
		public bool FinishDirection(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_FinishDirection;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_FinishDirection, Common.RmiID_FinishDirection);
		}
		public bool FinishDirection(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_FinishDirection;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_FinishDirection, Common.RmiID_FinishDirection);
		}
		/// <summary>
		/// Sends one string, strMessage. RoomChat and BattleChat below write exactly the same
		/// payload, so the leading RmiID is the only thing that tells the three apart.
		/// </summary>
		public bool ServerChat(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ServerChat;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ServerChat, Common.RmiID_ServerChat);
		}
		/// <summary>
		/// Array form of ServerChat.
		/// </summary>
		public bool ServerChat(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ServerChat;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ServerChat, Common.RmiID_ServerChat);
		}
		/// <summary>
		/// Same string payload as ServerChat under RmiID_RoomChat.
		/// </summary>
		public bool RoomChat(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RoomChat;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RoomChat, Common.RmiID_RoomChat);
		}
		public bool RoomChat(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RoomChat;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RoomChat, Common.RmiID_RoomChat);
		}
		/// <summary>
		/// Same string payload as ServerChat under RmiID_BattleChat.
		/// </summary>
		public bool BattleChat(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BattleChat;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BattleChat, Common.RmiID_BattleChat);
		}
		public bool BattleChat(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BattleChat;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BattleChat, Common.RmiID_BattleChat);
		}
		/// <summary>
		/// Sends the target as a string, strTargetNickName, while Whisper below identifies its
		/// target by an int, so the two calls carry different key types.
		/// </summary>
		public bool CreateWhisper(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string strTargetNickName)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateWhisper;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strTargetNickName);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateWhisper, Common.RmiID_CreateWhisper);
		}
		public bool CreateWhisper(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string strTargetNickName)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateWhisper;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strTargetNickName);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateWhisper, Common.RmiID_CreateWhisper);
		}
		/// <summary>
		/// Writes nTargetUserNo then strMessage. For example, (h, ctx, 42, "hi") yields
		/// RmiID_Whisper, 42, "hi".
		/// </summary>
		public bool Whisper(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Whisper;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Whisper, Common.RmiID_Whisper);
		}
		/// <summary>
		/// Keeps the int-then-string order of the single-host Whisper.
		/// </summary>
		public bool Whisper(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo, string strMessage)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Whisper;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			Nettention.Proud.Marshaler.Write(rmiMessage,strMessage);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Whisper, Common.RmiID_Whisper);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_Pause alone.
		/// </summary>
		public bool Pause(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Pause;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Pause, Common.RmiID_Pause);
		}
		public bool Pause(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Pause;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Pause, Common.RmiID_Pause);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_Resume alone.
		/// </summary>
		public bool Resume(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Resume;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Resume, Common.RmiID_Resume);
		}
		public bool Resume(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_Resume;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_Resume, Common.RmiID_Resume);
		}
		/// <summary>
		/// Writes ePlatformType through CMarshaler, then strID and strAuthData through Marshaler.
		/// The two strings have the same type, so swapping them would not be caught by the compiler
		/// or by the layout.
		/// </summary>
		public bool AccountLink(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.E_PLATFORM_TYPE ePlatformType, string strID, string strAuthData)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_AccountLink;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,ePlatformType);
			Nettention.Proud.Marshaler.Write(rmiMessage,strID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strAuthData);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_AccountLink, Common.RmiID_AccountLink);
		}
		/// <summary>
		/// Must keep the enum, string, string order of the single-host AccountLink.
		/// </summary>
		public bool AccountLink(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.E_PLATFORM_TYPE ePlatformType, string strID, string strAuthData)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_AccountLink;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,ePlatformType);
			Nettention.Proud.Marshaler.Write(rmiMessage,strID);
			Nettention.Proud.Marshaler.Write(rmiMessage,strAuthData);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_AccountLink, Common.RmiID_AccountLink);
		}
		/// <summary>
		/// Layout: RmiID_BlockUser, then the int nTargetUserNo.
		/// </summary>
		public bool BlockUser(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BlockUser;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BlockUser, Common.RmiID_BlockUser);
		}
		public bool BlockUser(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BlockUser;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BlockUser, Common.RmiID_BlockUser);
		}
		/// <summary>
		/// Same int payload as BlockUser, under RmiID_UnBlockUser.
		/// </summary>
		public bool UnBlockUser(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_UnBlockUser;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_UnBlockUser, Common.RmiID_UnBlockUser);
		}
		public bool UnBlockUser(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nTargetUserNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_UnBlockUser;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nTargetUserNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_UnBlockUser, Common.RmiID_UnBlockUser);
		}
		/// <summary>
		/// Sends the single int nItemCode, the same type ChangeNickName writes first.
		/// </summary>
		public bool DeleteActivateItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nItemCode)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_DeleteActivateItem;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nItemCode);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_DeleteActivateItem, Common.RmiID_DeleteActivateItem);
		}
		public bool DeleteActivateItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nItemCode)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_DeleteActivateItem;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nItemCode);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_DeleteActivateItem, Common.RmiID_DeleteActivateItem);
		}
		/// <summary>
		/// Sends one S_PERIOD_ITEM_BASE_INFO through CMarshaler. ActivatePeriodItem and
		/// ChangePeriodItem send the same type and differ from this call only in their RmiID.
		/// </summary>
		public bool ExtendActivateItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_PERIOD_ITEM_BASE_INFO stBaseItem)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ExtendActivateItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBaseItem);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ExtendActivateItem, Common.RmiID_ExtendActivateItem);
		}
		/// <summary>
		/// Array form of ExtendActivateItem.
		/// </summary>
		public bool ExtendActivateItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_PERIOD_ITEM_BASE_INFO stBaseItem)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ExtendActivateItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBaseItem);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ExtendActivateItem, Common.RmiID_ExtendActivateItem);
		}
		/// <summary>
		/// Same S_PERIOD_ITEM_BASE_INFO payload as ExtendActivateItem, under
		/// RmiID_ActivatePeriodItem.
		/// </summary>
		public bool ActivatePeriodItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_PERIOD_ITEM_BASE_INFO stBaseItem)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ActivatePeriodItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBaseItem);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ActivatePeriodItem, Common.RmiID_ActivatePeriodItem);
		}
		/// <summary>
		/// Array form of ActivatePeriodItem.
		/// </summary>
		public bool ActivatePeriodItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_PERIOD_ITEM_BASE_INFO stBaseItem)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ActivatePeriodItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBaseItem);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ActivatePeriodItem, Common.RmiID_ActivatePeriodItem);
		}
		/// <summary>
		/// Sends the int nShopNo. CreateItemTID, BuyCoin and WatchShopAD send the same single int,
		/// so only the leading ID separates them.
		/// </summary>
		public bool BuyItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BuyItem;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BuyItem, Common.RmiID_BuyItem);
		}
		/// <summary>
		/// Array form of BuyItem.
		/// </summary>
		public bool BuyItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BuyItem;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BuyItem, Common.RmiID_BuyItem);
		}
		/// <summary>
		/// Layout: RmiID_CreateItemTID, then the int nShopNo.
		/// </summary>
		public bool CreateItemTID(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateItemTID;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateItemTID, Common.RmiID_CreateItemTID);
		}
		/// <summary>
		/// Array form of CreateItemTID.
		/// </summary>
		public bool CreateItemTID(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CreateItemTID;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CreateItemTID, Common.RmiID_CreateItemTID);
		}
		/// <summary>
		/// Sends a single S_BILL_INFO. RestoreItem sends the same type as a FastArray, so the two
		/// calls use different CMarshaler overloads.
		/// </summary>
		public bool BuyCashItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_BILL_INFO stBill)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BuyCashItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBill);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BuyCashItem, Common.RmiID_BuyCashItem);
		}
		/// <summary>
		/// Array form of BuyCashItem.
		/// </summary>
		public bool BuyCashItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_BILL_INFO stBill)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BuyCashItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBill);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BuyCashItem, Common.RmiID_BuyCashItem);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_CancelCashItem alone.
		/// </summary>
		public bool CancelCashItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CancelCashItem;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CancelCashItem, Common.RmiID_CancelCashItem);
		}
		public bool CancelCashItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_CancelCashItem;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_CancelCashItem, Common.RmiID_CancelCashItem);
		}
		/// <summary>
		/// Layout: RmiID_BuyCoin, then the int nShopNo.
		/// </summary>
		public bool BuyCoin(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BuyCoin;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BuyCoin, Common.RmiID_BuyCoin);
		}
		/// <summary>
		/// Array form of BuyCoin.
		/// </summary>
		public bool BuyCoin(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_BuyCoin;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_BuyCoin, Common.RmiID_BuyCoin);
		}
		/// <summary>
		/// Same S_PERIOD_ITEM_BASE_INFO payload as ExtendActivateItem, under
		/// RmiID_ChangePeriodItem.
		/// </summary>
		public bool ChangePeriodItem(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_PERIOD_ITEM_BASE_INFO stBaseItem)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangePeriodItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBaseItem);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangePeriodItem, Common.RmiID_ChangePeriodItem);
		}
		/// <summary>
		/// Array form of ChangePeriodItem.
		/// </summary>
		public bool ChangePeriodItem(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, ShareType.S_PERIOD_ITEM_BASE_INFO stBaseItem)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_ChangePeriodItem;
			rmiMessage.Write(rmiID);
			ShareType.CMarshaler.Write(rmiMessage,stBaseItem);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_ChangePeriodItem, Common.RmiID_ChangePeriodItem);
		}
		/// <summary>
		/// Writes a byte then a long. The long gives llMailNo a 64-bit range, wider than the int
		/// keys used elsewhere. For example, (h, ctx, 1, 5000000000) yields RmiID_RecvMail, 1,
		/// 5000000000; that number would not fit in an int.
		/// </summary>
		public bool RecvMail(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byMailGroupType, long llMailNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RecvMail;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byMailGroupType);
			Nettention.Proud.Marshaler.Write(rmiMessage,llMailNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RecvMail, Common.RmiID_RecvMail);
		}
		/// <summary>
		/// Keeps the byte-then-long order of the single-host RecvMail.
		/// </summary>
		public bool RecvMail(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, byte byMailGroupType, long llMailNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RecvMail;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byMailGroupType);
			Nettention.Proud.Marshaler.Write(rmiMessage,llMailNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RecvMail, Common.RmiID_RecvMail);
		}
		/// <summary>
		/// Sends only the byte group type that RecvMail writes first, without a mail number.
		/// </summary>
		public bool RecvAllMail(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byMailGroupType)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RecvAllMail;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byMailGroupType);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RecvAllMail, Common.RmiID_RecvAllMail);
		}
		/// <summary>
		/// Array form of RecvAllMail.
		/// </summary>
		public bool RecvAllMail(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, byte byMailGroupType)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RecvAllMail;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byMailGroupType);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RecvAllMail, Common.RmiID_RecvAllMail);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_RecvAttendReward alone.
		/// </summary>
		public bool RecvAttendReward(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RecvAttendReward;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RecvAttendReward, Common.RmiID_RecvAttendReward);
		}
		public bool RecvAttendReward(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_RecvAttendReward;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_RecvAttendReward, Common.RmiID_RecvAttendReward);
		}
		/// <summary>
		/// Parameterless call: the message is RmiID_InquiryUserRank alone.
		/// </summary>
		public bool InquiryUserRank(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_InquiryUserRank;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_InquiryUserRank, Common.RmiID_InquiryUserRank);
		}
		public bool InquiryUserRank(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_InquiryUserRank;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_InquiryUserRank, Common.RmiID_InquiryUserRank);
		}
		/// <summary>
		/// Sends one byte, byType, limited to 0..255 by its type.
		/// </summary>
		public bool WatchAD(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byType)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_WatchAD;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byType);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_WatchAD, Common.RmiID_WatchAD);
		}
		/// <summary>
		/// Array form of WatchAD.
		/// </summary>
		public bool WatchAD(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, byte byType)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_WatchAD;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,byType);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_WatchAD, Common.RmiID_WatchAD);
		}
		/// <summary>
		/// Layout: RmiID_WatchShopAD, then the int nShopNo.
		/// </summary>
		public bool WatchShopAD(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_WatchShopAD;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_WatchShopAD, Common.RmiID_WatchShopAD);
		}
		/// <summary>
		/// Array form of WatchShopAD.
		/// </summary>
		public bool WatchShopAD(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nShopNo)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_WatchShopAD;
			rmiMessage.Write(rmiID);
			Nettention.Proud.Marshaler.Write(rmiMessage,nShopNo);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_WatchShopAD, Common.RmiID_WatchShopAD);
		}
		/// <summary>
		/// Parameterless call, and the last pair in the class: the message is RmiID_WatchResultAD
		/// alone.
		/// </summary>
		public bool WatchResultAD(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_WatchResultAD;
			rmiMessage.Write(rmiID);

			Nettention.Proud.HostID[] remotes = new Nettention.Proud.HostID[1];
			remotes[0] = remote;
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_WatchResultAD, Common.RmiID_WatchResultAD);
		}
		/// <summary>
		/// Array form of WatchResultAD.
		/// </summary>
		public bool WatchResultAD(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message rmiMessage = new Nettention.Proud.Message();
			rmiMessage.SimplePacketMode = core.IsSimplePacketMode();
			Nettention.Proud.RmiID rmiID = Common.RmiID_WatchResultAD;
			rmiMessage.Write(rmiID);
			return RmiSend(remotes, rmiContext, rmiMessage, RmiName_WatchResultAD, Common.RmiID_WatchResultAD);
		}

		/// <summary>
		/// Overrides the RmiProxy member to report Common.RmiIDList instead of building a list
		/// here. A new method pair added to this class would need its ID in Common as an RmiID_
		/// constant, and in Common.RmiIDList for this override to report it.
		/// </summary>
		public override Nettention.Proud.RmiID[] GetRmiIDList() { return Common.RmiIDList; }
		#endregion
	}
	#endregion

}

/*
 * Defines four peer-to-peer message IDs and a proxy that turns each call into a message holding
 * the ID, then the marshaled arguments, and passes it to RmiSend with a list of target hosts. Each
 * message has two overloads: one wraps a single remote in a one-element array, the other sends to
 * an array of remotes as given. The receiving side must read the fields in the same order they are
 * written here. GetRmiIDList reports the four IDs this proxy uses.
 */
using System; 
using Nettention.Proud; 

namespace CtoC 
{ 
	public class Common
	{
		/// <summary>
		/// The four IDs are consecutive, 40001 to 40004, and the receiver uses them to select a
		/// handler, so changing one means changing the matching reader too.
		/// </summary>
		public const RmiID PlayerPos = (RmiID)40001;
		public const RmiID PlayerRot = (RmiID)40002;
		public const RmiID PlayerLocation = (RmiID)40003;
		public const RmiID PlayerStatus = (RmiID)40004;
		/// <summary>
		/// GetRmiIDList returns this array; it is public, static and not readonly, so any change to
		/// it is seen by every proxy instance.
		/// </summary>
		public static Nettention.Proud.RmiID[] RmiIDList = { PlayerPos,	PlayerRot,	PlayerLocation,	PlayerStatus, };
	}
} 

namespace CtoC 
{ 
	using Message = Nettention.Proud.Message;
	public class Proxy: Nettention.Proud.RmiProxy

	{ 
		private const string RmiName_PlayerPos = "";
		private const string RmiName_PlayerRot = "";
		private const string RmiName_PlayerLocation = "";
		private const string RmiName_PlayerStatus = "";
		private const string RmiName_First = "";

		public bool PlayerPos(HostID remote, RmiContext rmiContext, Vector3 vecPos  )
		{ 
			Message __msg = new Message();
			// The packet mode is copied from the core before anything is written, so the message
			// format follows the core's current setting.
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerPos;
			// The ID is written first so the receiver can pick the handler before reading the
			// arguments.
			__msg.Write(__id);
			ShareType.CMarshaler.Write(__msg,vecPos);
			// Wrapping the single target in an array lets both overloads share the same RmiSend
			// path.
			HostID[] __hostIDArray=new HostID[1]; 
			__hostIDArray[0]=remote; 
			// The bool from RmiSend is returned unchanged to the caller.
			return RmiSend(__hostIDArray, rmiContext, __msg, string.Empty , Common.PlayerPos); 
		} 

		public bool PlayerPos(HostID[] remotes, RmiContext rmiContext, Vector3 vecPos  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerPos;
			__msg.Write(__id);
			ShareType.CMarshaler.Write(__msg,vecPos);
			return RmiSend(remotes, rmiContext, __msg, string.Empty , Common.PlayerPos); 

		} 

		public bool PlayerRot(HostID remote, RmiContext rmiContext, Vector3 vecRot  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerRot;
			__msg.Write(__id);
			ShareType.CMarshaler.Write(__msg,vecRot);
			HostID[] __hostIDArray=new HostID[1]; 
			__hostIDArray[0]=remote; 
			return RmiSend(__hostIDArray, rmiContext, __msg, string.Empty , Common.PlayerRot); 
		} 

		public bool PlayerRot(HostID[] remotes, RmiContext rmiContext, Vector3 vecRot  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerRot;
			__msg.Write(__id);
			ShareType.CMarshaler.Write(__msg,vecRot);
			return RmiSend(remotes, rmiContext, __msg, string.Empty , Common.PlayerRot); 

		} 

		public bool PlayerLocation(HostID remote, RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerLocation;
			__msg.Write(__id);
			ShareType.CMarshaler.Write(__msg,stLocation);
			HostID[] __hostIDArray=new HostID[1]; 
			__hostIDArray[0]=remote; 
			return RmiSend(__hostIDArray, rmiContext, __msg, string.Empty , Common.PlayerLocation); 
		} 

		public bool PlayerLocation(HostID[] remotes, RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerLocation;
			__msg.Write(__id);
			ShareType.CMarshaler.Write(__msg,stLocation);
			return RmiSend(remotes, rmiContext, __msg, string.Empty , Common.PlayerLocation); 

		} 

		public bool PlayerStatus(HostID remote, RmiContext rmiContext, byte byType, System.String strValue  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerStatus;
			__msg.Write(__id);
			// The byte is written before the string, so the reader must read the byte first and
			// the string second.
			Marshaler.Write(__msg,byType);
			Marshaler.Write(__msg,strValue);
			HostID[] __hostIDArray=new HostID[1]; 
			__hostIDArray[0]=remote; 
			return RmiSend(__hostIDArray, rmiContext, __msg, string.Empty , Common.PlayerStatus); 
		} 

		public bool PlayerStatus(HostID[] remotes, RmiContext rmiContext, byte byType, System.String strValue  )
		{ 
			Message __msg = new Message();
			__msg.SimplePacketMode = core.IsSimplePacketMode();
			RmiID __id = Common.PlayerStatus;
			__msg.Write(__id);
			Marshaler.Write(__msg,byType);
			Marshaler.Write(__msg,strValue);
			return RmiSend(remotes, rmiContext, __msg, string.Empty , Common.PlayerStatus); 

		} 
	/// <summary>
	/// Returns the shared static array itself rather than a copy.
	/// </summary>
	public override RmiID[] GetRmiIDList() { return Common.RmiIDList; }

	} 
} 

/*
 * Decodes incoming remote-call messages and routes each one to a handler the application assigns.
 * ProcessReceivedMessage reads a call ID from the message and picks one of four cases by that ID.
 * Each case copies the packet's delivery details into an RmiContext, unmarshals the arguments in a
 * fixed order and hands them to the matching delegate field. Optional notification and profiling
 * hooks run around each call, gated by the base class's enableNotifyCallFromStub and
 * enableStubProfiling flags. An unrecognised ID leaves the message's read position unchanged and
 * returns false.
 */
using System;
using System.Net.Sockets;
using Nettention.Proud;

namespace CtoC
{
	/// <summary>
	/// Handlers are attached by replacing the public delegate fields. Each handler is called from
	/// inside ProcessReceivedMessage.
	/// </summary>
	public class Stub : Nettention.Proud.RmiStub
	{
		/// <summary>
		/// These names label each call when it is passed to PostCheckReadMessage,
		/// NotifyCallFromStub, the profiling summaries and ShowNotImplementedRmiWarning.
		/// </summary>
		const string RmiName_PlayerPos = "";
		const string RmiName_PlayerRot = "";
		const string RmiName_PlayerLocation = "";
		const string RmiName_PlayerStatus = "";
		const string RmiName_First = "";

		public delegate bool PlayerPosDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.Vector3 vecPos);
		/// <summary>
		/// The default handler returns false, which makes the dispatcher report the call as not
		/// implemented. An assigned handler should return true once it has handled the position.
		/// </summary>
		public Stub.PlayerPosDelegate PlayerPos = delegate (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.Vector3 vecPos)
		{
		return false;
		};

		public delegate bool PlayerRotDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.Vector3 vecRot);
		public Stub.PlayerRotDelegate PlayerRot = delegate (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, Nettention.Proud.Vector3 vecRot)
		{
		return false;
		};

		public delegate bool PlayerLocationDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation);
		public Stub.PlayerLocationDelegate PlayerLocation = delegate (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ShareType.S_LOCATION_INFO stLocation)
		{
		return false;
		};

		public delegate bool PlayerStatusDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byType, string strValue);
		public Stub.PlayerStatusDelegate PlayerStatus = delegate (Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte byType, string strValue)
		{
		return false;
		};

		/// <summary>
		/// Runs after a handler only when enableStubProfiling is set. It receives the elapsed time
		/// measured around the handler call.
		/// </summary>
		public Nettention.Proud.RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = delegate (Nettention.Proud.AfterRmiSummary summary)
		{
		return;
		};

		/// <summary>
		/// Runs before a handler only when enableStubProfiling is set. Both hooks default to doing
		/// nothing, so enabling profiling without assigning them has no visible effect.
		/// </summary>
		public Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate (Nettention.Proud.BeforeRmiSummary summary)
		{
		return;
		};

		/// <summary>
		/// Returns true for every recognised call ID, even when the handler returned false. It
		/// returns false only when the ID cannot be read or matches no case.
		/// </summary>
		public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa, object hostTag)
		{
			Nettention.Proud.HostID remote = pa.RemoteHostID;
			// A missing host ID only triggers a warning. The message is still decoded and
			// dispatched.
			if(remote==Nettention.Proud.HostID.HostID_None)
			{
				ShowUnknownHostIDWarning(remote);
			}
			Nettention.Proud.Message msg=pa.ReadOnlyMessage;
			// The offset is saved so the two failure paths can rewind the message, leaving it
			// unread for any other processing of the same message.
			int savedReadOffset=msg.ReadOffset;
			RmiID rmiID=0;
			if(msg.Read(out rmiID)==false)
			{
				msg.ReadOffset=savedReadOffset;
				return false;
			}
			// The case labels must match the IDs listed in Common.RmiIDList, which GetRmiIDList
			// reports for this stub.
			switch(rmiID)
			{
			case Common.PlayerPos:
				{
					// A new context is built for each call, so a handler cannot carry context
					// state over from one message to the next.
					Nettention.Proud.RmiContext rmiContext=new Nettention.Proud.RmiContext();
					rmiContext.sentFrom=pa.RemoteHostID;
					rmiContext.relayed=pa.IsRelayed;
					rmiContext.hostTag=hostTag;
					rmiContext.encryptMode=pa.EncryptMode;
					rmiContext.compressMode=pa.CompressMode;
					
					Nettention.Proud.Vector3 vecPos;
					ShareType.CMarshaler.Read (msg, out vecPos);
					// This check runs only after every argument for the call has been read.
					core.PostCheckReadMessage(msg, RmiName_PlayerPos);
					
					if(this.enableNotifyCallFromStub)
					{
						String tempText = "";
						
						
						// Each argument is followed by a comma, so a single vector yields its
						// ToString text plus a trailing comma.
						tempText += vecPos.ToString()+",";
						
						NotifyCallFromStub(Common.PlayerPos, RmiName_PlayerPos, tempText);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.BeforeRmiSummary s=new Nettention.Proud.BeforeRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerPos;
						s.hostID=remote;
						s.hostTag=hostTag;
						BeforeRmiInvocation(s);
					}
					// The timestamp is taken before the handler runs. For example, a reading of
					// 1488 here and 1500 afterwards gives an elapsedTime of 12.
					long __timeBeforeInvocation=PreciseCurrentTime.GetTimeMs();
					
					bool __ret =PlayerPos(remote, rmiContext, vecPos);
					// A false return only logs a warning. The case still breaks and the method
					// returns true.
					if(__ret==false)
					{
						core.ShowNotImplementedRmiWarning(RmiName_PlayerPos);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.AfterRmiSummary s=new Nettention.Proud.AfterRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerPos;
						s.hostID=remote;
						s.hostTag=hostTag;
						s.elapsedTime = PreciseCurrentTime.GetTimeMs() - __timeBeforeInvocation;
						AfterRmiInvocation(s);
					}
					break;
				}
			case Common.PlayerRot:
				{
					Nettention.Proud.RmiContext rmiContext=new Nettention.Proud.RmiContext();
					rmiContext.sentFrom=pa.RemoteHostID;
					rmiContext.relayed=pa.IsRelayed;
					rmiContext.hostTag=hostTag;
					rmiContext.encryptMode=pa.EncryptMode;
					rmiContext.compressMode=pa.CompressMode;
					
					Nettention.Proud.Vector3 vecRot;
					ShareType.CMarshaler.Read (msg, out vecRot);
					core.PostCheckReadMessage(msg, RmiName_PlayerRot);
					
					if(this.enableNotifyCallFromStub)
					{
						String tempText = "";
						
						
						tempText += vecRot.ToString()+",";
						
						NotifyCallFromStub(Common.PlayerRot, RmiName_PlayerRot, tempText);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.BeforeRmiSummary s=new Nettention.Proud.BeforeRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerRot;
						s.hostID=remote;
						s.hostTag=hostTag;
						BeforeRmiInvocation(s);
					}
					long __timeBeforeInvocation=PreciseCurrentTime.GetTimeMs();
					
					bool __ret =PlayerRot(remote, rmiContext, vecRot);
					if(__ret==false)
					{
						core.ShowNotImplementedRmiWarning(RmiName_PlayerRot);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.AfterRmiSummary s=new Nettention.Proud.AfterRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerRot;
						s.hostID=remote;
						s.hostTag=hostTag;
						s.elapsedTime = PreciseCurrentTime.GetTimeMs() - __timeBeforeInvocation;
						AfterRmiInvocation(s);
					}
					break;
				}
			case Common.PlayerLocation:
				{
					Nettention.Proud.RmiContext rmiContext=new Nettention.Proud.RmiContext();
					rmiContext.sentFrom=pa.RemoteHostID;
					rmiContext.relayed=pa.IsRelayed;
					rmiContext.hostTag=hostTag;
					rmiContext.encryptMode=pa.EncryptMode;
					rmiContext.compressMode=pa.CompressMode;
					
					ShareType.S_LOCATION_INFO stLocation;
					ShareType.CMarshaler.Read (msg, out stLocation);
					core.PostCheckReadMessage(msg, RmiName_PlayerLocation);
					
					if(this.enableNotifyCallFromStub)
					{
						String tempText = "";
						
						
						tempText += stLocation.ToString()+",";
						
						NotifyCallFromStub(Common.PlayerLocation, RmiName_PlayerLocation, tempText);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.BeforeRmiSummary s=new Nettention.Proud.BeforeRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerLocation;
						s.hostID=remote;
						s.hostTag=hostTag;
						BeforeRmiInvocation(s);
					}
					long __timeBeforeInvocation=PreciseCurrentTime.GetTimeMs();
					
					bool __ret =PlayerLocation(remote, rmiContext, stLocation);
					if(__ret==false)
					{
						core.ShowNotImplementedRmiWarning(RmiName_PlayerLocation);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.AfterRmiSummary s=new Nettention.Proud.AfterRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerLocation;
						s.hostID=remote;
						s.hostTag=hostTag;
						s.elapsedTime = PreciseCurrentTime.GetTimeMs() - __timeBeforeInvocation;
						AfterRmiInvocation(s);
					}
					break;
				}
			case Common.PlayerStatus:
				{
					Nettention.Proud.RmiContext rmiContext=new Nettention.Proud.RmiContext();
					rmiContext.sentFrom=pa.RemoteHostID;
					rmiContext.relayed=pa.IsRelayed;
					rmiContext.hostTag=hostTag;
					rmiContext.encryptMode=pa.EncryptMode;
					rmiContext.compressMode=pa.CompressMode;
					
					byte byType;
					// The read order must match the order the sender wrote the values: the byte
					// first, then the string.
					Nettention.Proud.Marshaler.Read (msg, out byType);
					String strValue;
					Nettention.Proud.Marshaler.Read (msg, out strValue);
					core.PostCheckReadMessage(msg, RmiName_PlayerStatus);
					
					if(this.enableNotifyCallFromStub)
					{
						String tempText = "";
						
						
						// For example, byType 3 and strValue "ok" produce the text "3,ok,".
						tempText += byType.ToString()+",";
						// Calling ToString here means a null strValue would throw while
						// notification is enabled.
						tempText += strValue.ToString()+",";
						
						NotifyCallFromStub(Common.PlayerStatus, RmiName_PlayerStatus, tempText);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.BeforeRmiSummary s=new Nettention.Proud.BeforeRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerStatus;
						s.hostID=remote;
						s.hostTag=hostTag;
						BeforeRmiInvocation(s);
					}
					long __timeBeforeInvocation=PreciseCurrentTime.GetTimeMs();
					
					bool __ret =PlayerStatus(remote, rmiContext, byType, strValue);
					if(__ret==false)
					{
						core.ShowNotImplementedRmiWarning(RmiName_PlayerStatus);
					}
					if(this.enableStubProfiling)
					{
						Nettention.Proud.AfterRmiSummary s=new Nettention.Proud.AfterRmiSummary();
						s.rmiID=rmiID;
						s.rmiName=RmiName_PlayerStatus;
						s.hostID=remote;
						s.hostTag=hostTag;
						s.elapsedTime = PreciseCurrentTime.GetTimeMs() - __timeBeforeInvocation;
						AfterRmiInvocation(s);
					}
					break;
				}
			default:
				// An unknown ID rewinds the message to the saved offset, as the failed-read branch
				// does.
				msg.ReadOffset=savedReadOffset;
				return false;
			}
			// Reached only after one of the four cases has dispatched its call.
			return true;
		}

		/// <summary>
		/// Reports the call IDs this stub handles, taken from Common.RmiIDList.
		/// </summary>
		public override RmiID[] GetRmiIDList
		{
			get { return Common.RmiIDList; }
		}
	}
}

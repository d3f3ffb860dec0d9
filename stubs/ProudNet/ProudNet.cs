// Stand-in for ProudNet (namespace Nettention.Proud), not the real library: the game server is not rebuilt, and NetClient is a loopback that opens no socket.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Nettention.Proud
{
	public enum HostID : int { HostID_None = 0, HostID_Server = 1 }
	public enum RmiID : ushort { }
	public enum EncryptMode { EM_None, EM_Secure, EM_Fast }
	public enum CompressMode { CM_None }

	public enum ErrorType
	{
		Ok = 0, DisconnectFromLocal, ProtocolVersionMismatch,
		ErrorType_Ok = Ok, ErrorType_DisconnectFromLocal = DisconnectFromLocal, ErrorType_ProtocolVersionMismatch = ProtocolVersionMismatch
	}

	public class ErrorInfo
	{
		public ErrorType errorType;
		public ErrorType detailType;
		public HostID remote;
		public string comment = "";
		public string source = "";
		public ErrorInfo(ErrorType type, string text = "") { errorType = type; comment = text; }
		public string GetString() { return errorType + (string.IsNullOrEmpty(comment) ? "" : ": " + comment); }
	}

	public class FastArray<T> : List<T> { }
	public class ByteArray : List<byte> { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public class Guid
	{
		public string text;
		public Guid(string text) { this.text = text; }
	}

	public class NetConnectionParam
	{
		public string serverIP;
		public ushort serverPort;
		public Guid protocolVersion;
		public bool enableAutoConnectionRecovery;
	}

	public class RmiContext
	{
		public HostID sentFrom;
		public bool relayed;
		public object hostTag;
		public EncryptMode encryptMode;
		public CompressMode compressMode;
		public static readonly RmiContext SecureReliableSend = new RmiContext { encryptMode = EncryptMode.EM_Secure };
		public static readonly RmiContext FastEncryptedReliableSend = new RmiContext { encryptMode = EncryptMode.EM_Fast };
	}

	public class ReceivedMessage
	{
		public HostID RemoteHostID;
		public bool IsRelayed;
		public EncryptMode EncryptMode;
		public CompressMode CompressMode;
		public Message ReadOnlyMessage;
	}

	public class BeforeRmiSummary { public RmiID rmiID; public string rmiName; public HostID hostID; public object hostTag; }
	public class AfterRmiSummary { public RmiID rmiID; public string rmiName; public HostID hostID; public object hostTag; public long elapsedTime; }
	public class RemoteOnlineEventArgs { }
	public class RemoteOfflineEventArgs { }

	public static class PreciseCurrentTime
	{
		static readonly Stopwatch s_Watch = Stopwatch.StartNew();
		public static long GetTimeMs() { return s_Watch.ElapsedMilliseconds; }
	}

	/// <summary>
	/// A growable byte buffer; every value is written little-endian, a string as its UTF-8 byte
	/// count (int) followed by the bytes. Each Read returns false and a default value when too few
	/// bytes remain.
	/// </summary>
	public class Message
	{
		byte[] m_Buf = new byte[64];
		int m_Len;
		public int ReadOffset;
		public bool SimplePacketMode;

		public Message() { }
		public Message(byte[] data) { m_Buf = (byte[])data.Clone(); m_Len = data.Length; }
		public int Length { get { return m_Len; } }
		public byte[] ToArray() { return m_Buf.AsSpan(0, m_Len).ToArray(); }

		Span<byte> Put(int n)
		{
			if (m_Len + n > m_Buf.Length)
				Array.Resize(ref m_Buf, Math.Max(m_Buf.Length * 2, m_Len + n));
			m_Len += n;
			return m_Buf.AsSpan(m_Len - n, n);
		}
		bool Take(int n, out ReadOnlySpan<byte> s)
		{
			if (n < 0 || ReadOffset + n > m_Len) { s = default; return false; }
			s = m_Buf.AsSpan(ReadOffset, n);
			ReadOffset += n;
			return true;
		}

		public void Write(bool v) { Put(1)[0] = (byte)(v ? 1 : 0); }
		public void Write(byte v) { Put(1)[0] = v; }
		public void Write(ushort v) { BinaryPrimitives.WriteUInt16LittleEndian(Put(2), v); }
		public void Write(int v) { BinaryPrimitives.WriteInt32LittleEndian(Put(4), v); }
		public void Write(long v) { BinaryPrimitives.WriteInt64LittleEndian(Put(8), v); }
		public void Write(ulong v) { BinaryPrimitives.WriteUInt64LittleEndian(Put(8), v); }
		public void Write(float v) { BinaryPrimitives.WriteSingleLittleEndian(Put(4), v); }
		public void Write(RmiID v) { Write((ushort)v); }
		public void Write(HostID v) { Write((int)v); }
		public void Write(string v)
		{
			byte[] b = Encoding.UTF8.GetBytes(v ?? "");
			Write(b.Length);
			b.CopyTo(Put(b.Length));
		}

		public bool Read(out bool v) { ReadOnlySpan<byte> s; bool ok = Take(1, out s); v = ok && s[0] != 0; return ok; }
		public bool Read(out byte v) { ReadOnlySpan<byte> s; bool ok = Take(1, out s); v = ok ? s[0] : (byte)0; return ok; }
		public bool Read(out ushort v) { ReadOnlySpan<byte> s; bool ok = Take(2, out s); v = ok ? BinaryPrimitives.ReadUInt16LittleEndian(s) : (ushort)0; return ok; }
		public bool Read(out int v) { ReadOnlySpan<byte> s; bool ok = Take(4, out s); v = ok ? BinaryPrimitives.ReadInt32LittleEndian(s) : 0; return ok; }
		public bool Read(out long v) { ReadOnlySpan<byte> s; bool ok = Take(8, out s); v = ok ? BinaryPrimitives.ReadInt64LittleEndian(s) : 0; return ok; }
		public bool Read(out ulong v) { ReadOnlySpan<byte> s; bool ok = Take(8, out s); v = ok ? BinaryPrimitives.ReadUInt64LittleEndian(s) : 0; return ok; }
		public bool Read(out float v) { ReadOnlySpan<byte> s; bool ok = Take(4, out s); v = ok ? BinaryPrimitives.ReadSingleLittleEndian(s) : 0; return ok; }
		public bool Read(out RmiID v) { ushort u; bool ok = Read(out u); v = (RmiID)u; return ok; }
		public bool Read(out HostID v) { int i; bool ok = Read(out i); v = (HostID)i; return ok; }
		public bool Read(out string v)
		{
			int n, start = ReadOffset;
			ReadOnlySpan<byte> s;
			v = "";
			if (Read(out n) && Take(n, out s)) { v = Encoding.UTF8.GetString(s); return true; }
			ReadOffset = start;
			return false;
		}
	}

	/// <summary>
	/// ProudNet's marshaler for the built-in types; game types go through ShareType.CMarshaler.
	/// </summary>
	public static class Marshaler
	{
		public static void Write(Message m, bool v) { m.Write(v); }
		public static void Write(Message m, byte v) { m.Write(v); }
		public static void Write(Message m, int v) { m.Write(v); }
		public static void Write(Message m, long v) { m.Write(v); }
		public static void Write(Message m, ulong v) { m.Write(v); }
		public static void Write(Message m, float v) { m.Write(v); }
		public static void Write(Message m, string v) { m.Write(v); }
		public static void Write(Message m, HostID v) { m.Write(v); }
		public static bool Read(Message m, out bool v) { return m.Read(out v); }
		public static bool Read(Message m, out byte v) { return m.Read(out v); }
		public static bool Read(Message m, out int v) { return m.Read(out v); }
		public static bool Read(Message m, out long v) { return m.Read(out v); }
		public static bool Read(Message m, out ulong v) { return m.Read(out v); }
		public static bool Read(Message m, out float v) { return m.Read(out v); }
		public static bool Read(Message m, out string v) { return m.Read(out v); }
		public static bool Read(Message m, out HostID v) { return m.Read(out v); }
	}

	public abstract class RmiProxy
	{
		public NetClient core;
		public abstract RmiID[] GetRmiIDList();
		protected bool RmiSend(HostID[] remotes, RmiContext rmiContext, Message msg, string rmiName, RmiID rmiID)
		{
			return core != null && core.Send(remotes, rmiContext, msg, rmiID);
		}
	}

	public abstract class RmiStub
	{
		public delegate void AfterRmiInvocationDelegate(AfterRmiSummary summary);
		public delegate void BeforeRmiInvocationDelegate(BeforeRmiSummary summary);
		public NetClient core;
		public bool enableNotifyCallFromStub;
		public bool enableStubProfiling;
		public abstract RmiID[] GetRmiIDList { get; }
		public abstract bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag);
		public void ShowUnknownHostIDWarning(HostID remote) { core?.Warn("message from unknown host " + remote); }
		public virtual void NotifyCallFromStub(RmiID rmiID, string rmiName, string args) { Console.WriteLine("[ProudNet] " + rmiID + " " + rmiName + "(" + args + ")"); }
	}

	/// <summary>
	/// Loopback client. Connect succeeds and the next FrameMove reports JoinServerComplete with
	/// ErrorType.Ok. Each RmiSend is kept in SentMessages; a host or test hands in server messages
	/// with ReceiveFromServer (or a peer's with ReceiveFrom), and the next FrameMove offers each one
	/// to the attached stubs in attach order until one of them takes it.
	/// </summary>
	public class NetClient
	{
		public class SentRmi
		{
			public HostID[] remotes;
			public RmiContext rmiContext;
			public RmiID rmiID;
			/// <summary>A copy of the sent bytes, its ReadOffset just past the RmiID, ready for reading the arguments.</summary>
			public Message message;
		}

		public delegate void JoinServerCompleteDelegate(ErrorInfo info, ByteArray replyFromServer);
		public delegate void LeaveServerDelegate(ErrorInfo errorInfo);

		public JoinServerCompleteDelegate JoinServerCompleteHandler;
		public LeaveServerDelegate LeaveServerHandler;
		public Action<ErrorInfo> ErrorHandler;
		public Action<ErrorInfo> WarningHandler;
		public Action<ErrorInfo> InformationHandler;
		public Action<HostID, Exception> ExceptionHandler;
		public Action<RemoteOfflineEventArgs> ServerOfflineHandler;
		public Action<RemoteOnlineEventArgs> ServerOnlineHandler;

		public readonly List<SentRmi> SentMessages = new List<SentRmi>();
		/// <summary>The parameters of the last Connect call (address, port, protocol version).</summary>
		public NetConnectionParam ConnectParam;

		readonly List<RmiStub> m_Stubs = new List<RmiStub>();
		readonly Queue<KeyValuePair<HostID, byte[]>> m_Inbox = new Queue<KeyValuePair<HostID, byte[]>>();
		bool m_Connected, m_JoinPending, m_Holster;

		public void AttachProxy(RmiProxy proxy) { proxy.core = this; }
		public void AttachStub(RmiStub stub) { stub.core = this; m_Stubs.Add(stub); }
		public bool IsSimplePacketMode() { return false; }
		public bool HasServerConnection() { return m_Connected; }

		public bool Connect(NetConnectionParam param)
		{
			if (m_Connected || m_JoinPending)
				return false;
			ConnectParam = param;
			m_JoinPending = true;
			return true;
		}

		public void Disconnect()
		{
			bool was = m_Connected || m_JoinPending;
			m_Connected = m_JoinPending = false;
			if (was && LeaveServerHandler != null)
				LeaveServerHandler(new ErrorInfo(ErrorType.DisconnectFromLocal));
		}

		public void HolsterMoreCallbackUntilNextFrameMove() { m_Holster = true; }

		/// <summary>Queues a message as if the server had sent it; the next FrameMove delivers it.</summary>
		public void ReceiveFromServer(Message msg) { ReceiveFrom(HostID.HostID_Server, msg); }
		/// <summary>Queues a message as if the host InFrom (a peer's HostID, or the server) had sent it.</summary>
		public void ReceiveFrom(HostID InFrom, Message msg) { m_Inbox.Enqueue(new KeyValuePair<HostID, byte[]>(InFrom, msg.ToArray())); }

		public void FrameMove()
		{
			m_Holster = false;
			try
			{
				// The join completes on the next FrameMove with an empty reply, and no server
				// takes part in it.
				if (m_JoinPending)
				{
					m_JoinPending = false;
					m_Connected = true;
					if (JoinServerCompleteHandler != null)
						JoinServerCompleteHandler(new ErrorInfo(ErrorType.Ok), new ByteArray());
				}
				while (m_Inbox.Count > 0 && !m_Holster)
				{
					KeyValuePair<HostID, byte[]> data = m_Inbox.Dequeue();
					bool taken = false;
					foreach (RmiStub stub in m_Stubs.ToArray())
					{
						ReceivedMessage pa = new ReceivedMessage { RemoteHostID = data.Key, ReadOnlyMessage = new Message(data.Value) };
						taken = stub.ProcessReceivedMessage(pa, null);
						if (taken)
							break;
					}
					if (!taken)
						Warn("no attached stub takes this message");
				}
			}
			catch (Exception e) when (ExceptionHandler != null)
			{
				ExceptionHandler(HostID.HostID_Server, e);
			}
		}

		/// <summary>
		/// Nothing is transmitted and no connection is needed: the bytes only go into SentMessages,
		/// and the result is always true.
		/// </summary>
		internal bool Send(HostID[] remotes, RmiContext rmiContext, Message msg, RmiID rmiID)
		{
			Message copy = new Message(msg.ToArray());
			RmiID id;
			copy.Read(out id);
			SentMessages.Add(new SentRmi { remotes = remotes, rmiContext = rmiContext, rmiID = rmiID, message = copy });
			return true;
		}

		internal void Warn(string text)
		{
			if (WarningHandler != null)
				WarningHandler(new ErrorInfo(ErrorType.Ok, text));
		}

		public void PostCheckReadMessage(Message msg, string rmiName)
		{
			if (msg.ReadOffset != msg.Length)
				Warn("RMI " + rmiName + ": " + (msg.Length - msg.ReadOffset) + " bytes left unread");
		}

		public void ShowNotImplementedRmiWarning(string rmiName) { Warn("RMI " + rmiName + " has no handler"); }
	}
}

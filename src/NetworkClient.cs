/*
 * Keeps one lazily created ProudNet client together with its proxies and stubs. The first access
 * to Instance builds the object and runs Init, which sets the connection parameters, creates the
 * proxies and stubs, and attaches some of them to the client. Connect is a coroutine that waits
 * one frame and then calls ConnectServer. ConnectServer refuses if a server connection already
 * exists; otherwise it stores the IP and port in the shared parameter object. Pause and Resume
 * toggle a flag that callers can read through IsActivate.
 */
using System.Collections;
using UnityEngine;
using Nettention.Proud;
using System;
using System.Collections.Generic;

public class NetworkClient
{

    NetConnectionParam m_Param;

    NetClient m_Client;
    CtoS.Proxy m_Proxy;
    CtoC.Proxy m_P2PProxy;

    StoC.Stub m_Stub;
    StoC.Stub m_InitStub;
    CtoC.Stub m_P2PStub;
    CtoC.Stub m_InitP2PStub;

    private static NetworkClient m_Instance = null;
    bool m_bActivate = true;

    public static NetworkClient Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new NetworkClient();
                if (m_Instance == null)
                {
                    Logger.onError("failed to new NetworkClient");
                    return m_Instance;
                }

                // Init runs only on the first access, so every field is set before Instance
                // returns the object.
                m_Instance.Init();

            }
            return m_Instance;
        }
    }

    public HostID HostID_Server { get { return HostID.HostID_Server; } }

    public NetClient GetClient()
    {
        return m_Client;
    }
    public CtoS.Proxy GetProxy()
    {
        return m_Proxy;
    }
    public CtoC.Proxy GetP2PProxy()
    {
        return m_P2PProxy;
    }

    public StoC.Stub GetStub()
    {
        return m_Stub;
    }
    public StoC.Stub GetInitStub()
    {
        return m_InitStub;
    }
    public CtoC.Stub GetP2PStub()
    {
        return m_P2PStub;
    }
    public CtoC.Stub GetInitP2PStub()
    {
        return m_InitP2PStub;
    }

    void Init()
    {
        //
        // ProudNet Client 의 초기화 코드 입니다.
        //
        String strProtocolVersion = "{0xa840b34e,0xd9ff,0x4abf,{0x91,0x2,0xbc,0x77,0xa5,0xf,0x9e,0xa7}}";

        m_Client = new NetClient();
        m_Param = new NetConnectionParam();

        // The version string is parsed into a Guid and carried in the connection parameters.
        m_Param.protocolVersion = new Nettention.Proud.Guid(strProtocolVersion);
        // With auto-recovery off, a lost connection has to be re-established by calling Connect
        // again.
        m_Param.enableAutoConnectionRecovery = false;

        m_Proxy = new CtoS.Proxy();
        m_P2PProxy = new CtoC.Proxy();
        m_Stub = new StoC.Stub();
        m_InitStub = new StoC.Stub();
        m_P2PStub = new CtoC.Stub();
        m_InitP2PStub = new CtoC.Stub();

        // Only m_Stub and m_P2PStub are attached, so only those two stubs receive messages from
        // this client.
        m_Client.AttachProxy(m_Proxy);
        m_Client.AttachProxy(m_P2PProxy);

        m_Client.AttachStub(m_Stub);
        m_Client.AttachStub(m_P2PStub);

    }

    public IEnumerator Connect(string strIP, UInt16 nPort)
    {
        // Yielding null delays the connect attempt by one frame. The bool from ConnectServer is
        // discarded, so callers learn the outcome through IsConnectServer.
        yield return null;
        ConnectServer(strIP, nPort);
    }
    bool ConnectServer(string strIP, UInt16 nPort)
    {
        // If a connection already exists, this returns false and leaves the stored IP and port
        // unchanged.
        if (IsConnectServer() == true)
        {
            return false;
        }
        m_Param.serverIP = strIP;
        m_Param.serverPort = nPort;

        return m_Client.Connect(m_Param);

    }
    public void DisconnectServer()
    {
        Instance.m_Client.Disconnect();
    }
    public bool IsConnectServer()
    {
        // The null check lets this be called before Init without throwing.
        if (null == m_Client)
        {
            return false;
        }
        return m_Client.HasServerConnection();
    }

    public void Pause()
    {
        if (null != m_Client)
        {
            // Incoming callbacks are held until the next frame move before the flag is cleared;
            // Resume only sets the flag back.
            m_Client.HolsterMoreCallbackUntilNextFrameMove();
            m_bActivate = false;
        }
    }
    public void Resume()
    {
        m_bActivate = true;
    }

    public bool IsActivate()
    {
        return m_bActivate;
    }

}

using System.Collections.Generic;
using ShareType;

/// <summary>
/// One game server of the server list.
/// </summary>
public class ServerListData
{
	public string	strID				= string.Empty;
	public int		nIndex				= 0;
	public int		nCurSessionCount	= 0;
	public int		nMaxSessionCount	= 0;

	public ServerListData( S_GAME_SERVER_INFO InInfo )
	{
		strID				= InInfo.stBase.strID;
		nIndex				= InInfo.stBase.nIndex;
		nCurSessionCount	= InInfo.nCurSessionCount;
		nMaxSessionCount	= InInfo.nMaxSessionCount;
	}
}

/// <summary>
/// The game servers the lobby can move to, filled by AllClearGameServer, InitGameServer and
/// AddGameServer, kept up to date by UpdateGameServer and RemoveGameServer.
/// </summary>
public class ServerListManager : ClassSingleton<ServerListManager>
{
	private List<ServerListData> m_Datas = new List<ServerListData>();

	protected override void OnDestroy()
	{
		m_Datas.Clear();
		base.OnDestroy();
	}

	public void Reset()
	{
		m_Datas.Clear();
	}

	/// <summary>
	/// A server already listed under the same id is replaced.
	/// </summary>
	public void Add( S_GAME_SERVER_INFO InInfo )
	{
		ServerListData data = new ServerListData( InInfo );
		int index = m_Datas.FindIndex( x => x.strID == data.strID );
		if ( 0 > index )
		{
			m_Datas.Add( data );
		}
		else
		{
			m_Datas[index] = data;
		}
	}

	/// <summary>
	/// Only the session counts change; a server not listed is ignored.
	/// </summary>
	public void Update( S_GAME_SERVER_UPDATE_INFO InInfo )
	{
		ServerListData data = m_Datas.Find( x => x.strID == InInfo.strID );
		if ( null != data )
		{
			data.nCurSessionCount	= InInfo.nCurSessionCount;
			data.nMaxSessionCount	= InInfo.nMaxSessionCount;
		}
	}

	public void Remove( string InID )
	{
		m_Datas.RemoveAll( x => x.strID == InID );
	}

	public List<ServerListData> GetData()
	{
		return m_Datas;
	}
}

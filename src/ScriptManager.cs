using UnityEngine;

/// <summary>
/// Hands out the XML data tables. Each table is a TextAsset under Resources/Scripts, read by name,
/// e.g. GetTextAsset("ItemTable") loads Resources/Scripts/ItemTable.
/// </summary>
public class ScriptManager
{
	private const string c_ScriptFolder = "Scripts/";

	static ScriptManager m_Instance = null;
	public static ScriptManager Instance
	{
		get
		{
			if ( null == m_Instance )
			{
				m_Instance = new ScriptManager();
			}

			return m_Instance;
		}
	}

	/// <summary>
	/// Returns null for a missing table; ParserXML.Load then returns false.
	/// </summary>
	public TextAsset GetTextAsset( string InName )
	{
		TextAsset textAsset = Resources.Load<TextAsset>( c_ScriptFolder + InName );
		if ( null == textAsset )
		{
			Logger.onError( "[ScriptManager] GetTextAsset.null." + InName );
		}

		return textAsset;
	}
}

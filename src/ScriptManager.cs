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
				m_Instance.LoadScripts();
			}

			return m_Instance;
		}
	}

	/// <summary>
	/// Loads once, on first use, the tables that no scene loads itself; the language, controls, bad
	/// words and item tables load with their managers, the zombie tables with each map.
	/// </summary>
	private void LoadScripts()
	{
		WeaponPVManager.Instance.LoadScript();
		WeaponPVAnimationSetManager.Instance.LoadScript();
		ModelManager.Instance.LoadScript();
		ModelAnimationSetManager.Instance.LoadScript();
		MapInfoManager.Instance.LoadScript();
		DamageInfoManager.Instance.LoadScript();
		CachedManager.Instance.LoadScript();
		CachedZombieManager.Instance.LoadScript();
		ClassSingleton<EXPTableManager>.Instance.LoadScript();
		ClassSingleton<RenderSettingManager>.Instance.LoadScript();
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

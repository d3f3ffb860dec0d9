/*
 * Loads sky settings from the "RenderSetting" script asset into a table keyed by each record's
 * Index, and answers material and shader name lookups by that index. Awake must run before
 * LoadScript, because it creates the parser whose absence makes LoadScript return without doing
 * anything.
 */
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////

public class RenderSettingData
{
	public byte m_Index;
	public string m_SkyMaterialName = string.Empty;
	public string m_SkyShaderName = string.Empty;

	public RenderSettingData()
	{
	}
}




////////////////////////////////////////////////////////////////////////////////////////////////////

public class RenderSettingManager : ClassSingleton<RenderSettingManager>
{
	private ParserXML m_ParserXML;
	private Dictionary<int, RenderSettingData> m_RenderSettings = new Dictionary<int, RenderSettingData>();


	public RenderSettingManager()
	{ }

	protected override void Awake()
	{ m_ParserXML = new ParserXML(); }

	protected override void OnDestroy()
	{ m_RenderSettings.Clear(); }	


	public void LoadScript()
	{
		if ( null == m_ParserXML ) { return; }

		if ( m_ParserXML.Load( ScriptManager.Instance.GetTextAsset( "RenderSetting" ) ) ) {
			for ( int i = m_ParserXML.GetCount(), j = 0; j < i; ++j ) {
				// byte.Parse throws when Index is missing, non-numeric or above 255, which stops
				// the load partway.
				byte index = byte.Parse( m_ParserXML.GetData( j, "Index" ) );

				// A later record with the same Index overwrites the earlier names, e.g. two rows
				// with Index 3 leave the second row's values.
				if ( !m_RenderSettings.ContainsKey( index ) ) {
					m_RenderSettings.Add( index, new RenderSettingData() );
				}

				m_RenderSettings[index].m_Index = index;
				m_RenderSettings[index].m_SkyMaterialName = m_ParserXML.GetData( j, "SkyMaterialName" );
				m_RenderSettings[index].m_SkyShaderName = m_ParserXML.GetData( j, "SkyShaderName" );
			}
		}
		// Runs after either Load result, so the next LoadScript starts from an empty record list.
		m_ParserXML.Clear();
	}


	public string GetSkyMaterialName( int InIndex )
	{
		// An unknown index gives an empty string rather than throwing.
		return m_RenderSettings.ContainsKey( InIndex ) ? m_RenderSettings[InIndex].m_SkyMaterialName : string.Empty;
	}

	public string GetSkyShaderName( int InIndex )
	{
		return m_RenderSettings.ContainsKey( InIndex ) ? m_RenderSettings[InIndex].m_SkyShaderName : string.Empty;
	}
}

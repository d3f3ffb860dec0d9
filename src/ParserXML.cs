/*
 * Turns an XML text asset into a list of records, one per child node of the root, each mapping
 * child element names to their inner text. Load appends records, while GetData and the typed
 * getters read them by record index and field name and fall back to empty or zero values when data
 * is missing. Clear empties the list between uses.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////

public class ParserXML
{
	/// <summary>
	/// Records in document order, kept across Load calls until Clear runs.
	/// </summary>
	private List<Dictionary<string, string>> m_Datas = new List<Dictionary<string, string>>();
	private XmlDocument m_Doc = new XmlDocument();

	public ParserXML()
	{
	}


	public bool Load( UnityEngine.TextAsset InTextAsset )
	{
		if ( null == InTextAsset ) { return false; }

		// A null resolver keeps XmlDocument from fetching external resources the text refers to,
		// such as a DTD.
		m_Doc.XmlResolver = null;
		m_Doc.LoadXml( InTextAsset.text );
		XmlElement elem = m_Doc.DocumentElement;
		// Every child node, including a comment, adds one record, so GetCount counts them all.
		XmlNodeList nodeList = elem.ChildNodes;
		for ( int idx = 0, end = nodeList.Count; idx < end; ++idx ) {
			Dictionary<string, string> data = new Dictionary<string, string>();

			XmlNodeList childNodeList = nodeList[idx].ChildNodes;
			for ( int child = 0, childEnd = childNodeList.Count; child < childEnd; ++child ) {
				XmlNode node = childNodeList[child];
				// A repeated field name within one record keeps its first value.
				if ( !data.ContainsKey( node.Name ) ) {
					data.Add( node.Name, node.InnerText );
				}
			}

			// Appends without clearing, so a second Load without Clear places its records after
			// the first ones.
			m_Datas.Add( data );
		}

		return true;
	}


	public void Clear()
	{
		// Removes entries from the front until the list is empty, clearing each dictionary first.
		while ( 0 < m_Datas.Count ) {
			m_Datas[0].Clear();
			m_Datas[0] = null;
			m_Datas.RemoveAt( 0 );
		}
	}


	public int GetCount()
	{ return m_Datas.Count; }


	public string GetData( int InOrder, string InKey )
	{
		// An out-of-range index or a missing field returns an empty string instead of throwing.
		if ( 0 <= InOrder && GetCount() > InOrder && m_Datas[InOrder].ContainsKey( InKey ) ) {
			return m_Datas[InOrder][InKey];
		}

		return string.Empty;
	}

	public byte GetDataByte( int InOrder, string InKey )
	{
		string datas = GetData( InOrder, InKey );
		byte result;

		if ( byte.TryParse( datas, out result ) ) {
			return result;
		} else {
			// Missing or non-numeric text gives 0, and so does text outside the byte range such as
			// "300".
			return 0;
		}
	}

	public int GetDataInt( int InOrder, string InKey )
	{
		string datas = GetData( InOrder, InKey );
		int result;

		if ( int.TryParse( datas, out result ) ) {
			return result;
		} else {
			return 0;
		}
	}

	public float GetDataFloat( int InOrder, string InKey )
	{
		string datas = GetData( InOrder, InKey );
		float result;

		// The parse uses the invariant culture, so "1.5" reads the same on every device.
		if ( float.TryParse( datas, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result ) ) {
			return result;
		} else {
			return 0.0f;
		}
	}

	public UnityEngine.Vector3 GetDataVector( int InOrder, string InKey )
	{
		string vector = GetData( InOrder, InKey );
		if ( !string.IsNullOrEmpty( vector ) ) {
			string[] stringArray = vector.Split( new char[] { ',' } );
			// Expects "x,y,z" such as "1.5,0,-2", with each part parsed in the invariant culture.
			// Parts past the third are ignored, and fewer than three parts or a non-number throws.
			return new UnityEngine.Vector3( float.Parse( stringArray[0], CultureInfo.InvariantCulture ), float.Parse( stringArray[1], CultureInfo.InvariantCulture ), float.Parse( stringArray[2], CultureInfo.InvariantCulture ) );
		}

		return UnityEngine.Vector3.zero;
	}

	public UnityEngine.Quaternion GetDataQuaternion( int InOrder, string InKey )
	{
		string vector = GetData( InOrder, InKey );
		if ( !string.IsNullOrEmpty( vector ) ) {
			string[] stringArray = vector.Split( new char[] { ',' } );
			UnityEngine.Vector3 rotationVector = new UnityEngine.Vector3( float.Parse( stringArray[0], CultureInfo.InvariantCulture ), float.Parse( stringArray[1], CultureInfo.InvariantCulture ), float.Parse( stringArray[2], CultureInfo.InvariantCulture ) );
			UnityEngine.Quaternion qt = UnityEngine.Quaternion.identity;
			// Assigning eulerAngles treats the three values as degrees.
			qt.eulerAngles = rotationVector;
			return qt;
		}

		return UnityEngine.Quaternion.identity;
	}

	public UnityEngine.Color GetDataColor( int InOrder, string InKey )
	{
		string vector = GetData( InOrder, InKey );
		if ( !string.IsNullOrEmpty( vector ) ) {
			string[] stringArray = vector.Split( new char[] { ',' } );
			// The three-argument Color constructor sets alpha to 1; empty text gives black
			// instead.
			return new UnityEngine.Color( float.Parse( stringArray[0], CultureInfo.InvariantCulture ), float.Parse( stringArray[1], CultureInfo.InvariantCulture ), float.Parse( stringArray[2], CultureInfo.InvariantCulture ) );
		}

		return UnityEngine.Color.black;
	}
}

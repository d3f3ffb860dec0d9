using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Typed access to the assets that AssetBundleManager has loaded. Bundles are cached under the
/// path alone, Resources under root plus path ("Static/UI/Messagebox"), and what is not cached is
/// read from Resources at root plus path. Found assets are kept until Clear.
/// </summary>
public class ResourceLoader
{
	private Dictionary<string, Object> m_DicLoaded = new Dictionary<string, Object>();

	static ResourceLoader m_Instance = null;
	public static ResourceLoader Instance
	{
		get
		{
			if ( null == m_Instance )
			{
				m_Instance = new ResourceLoader();
			}

			return m_Instance;
		}
	}

	public void Clear()
	{
		m_DicLoaded.Clear();
	}

	/// <summary>
	/// The first asset of the bundle loaded for InPath, e.g. Get&lt;GameObject&gt;("Patch", "/UI/ListItem_Item").
	/// </summary>
	public T Get<T>( string InRoot, string InPath ) where T : Object
	{
		string key = InRoot + InPath;
		T asset = Find<T>( key );
		if ( null == asset )
		{
			asset = AssetBundleManager.Instance.Get( key ) as T;
		}

		if ( null == asset && "Static" != InRoot )
		{
			asset = AssetBundleManager.Instance.Get( InPath ) as T;
		}

		return KeepOrLoad( key, asset );
	}

	/// <summary>
	/// The asset named InName out of the bundle loaded for InPath, e.g. a thumbnail out of
	/// "/Thumbnail/Weapon".
	/// </summary>
	public T GetPackage<T>( string InRoot, string InPath, string InName ) where T : Object
	{
		string key = InRoot + InPath + "/" + InName;
		T asset = Find<T>( key );
		if ( null == asset && "Static" != InRoot )
		{
			asset = AssetBundleManager.Instance.Get( InPath, InName ) as T;
		}

		if ( null == asset )
		{
			asset = AssetBundleManager.Instance.Get( InRoot + InPath, InName ) as T;
		}

		return KeepOrLoad( key, asset );
	}

	private T Find<T>( string InKey ) where T : Object
	{
		Object obj = null;
		if ( m_DicLoaded.TryGetValue( InKey, out obj ) )
		{
			return obj as T;
		}

		return null;
	}

	/// <summary>
	/// AssetBundleManager reads Resources untyped; the typed read finds what that one missed.
	/// </summary>
	private T KeepOrLoad<T>( string InKey, T InAsset ) where T : Object
	{
		if ( null == InAsset )
		{
			InAsset = Resources.Load<T>( InKey );
		}

		if ( null == InAsset )
		{
			Logger.onWarning( "[ResourceLoader] not found (" + InKey + ")" );
			return null;
		}

		m_DicLoaded[InKey] = InAsset;
		return InAsset;
	}
}

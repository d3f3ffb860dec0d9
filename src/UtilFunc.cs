using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

/// <summary>
/// Small helpers shared by scenes and actors: scene loading, conversion between the network's
/// vectors and Unity's, distances, ambient light and materials.
/// </summary>
public static class UtilFunc
{
	public static void LoadScene( string InSceneName )
	{
		Logger.on( "[UtilFunc] LoadScene." + InSceneName );
		SceneManager.LoadScene( InSceneName );
	}

	public static AsyncOperation LoadSceneAsync( string InSceneName )
	{
		Logger.on( "[UtilFunc] LoadSceneAsync." + InSceneName );
		return SceneManager.LoadSceneAsync( InSceneName );
	}

	public static Vector3 NetVecToUniVec( Nettention.Proud.Vector3 InVec )
	{
		return new Vector3( (float)InVec.x, (float)InVec.y, (float)InVec.z );
	}

	public static Nettention.Proud.Vector3 UniVecToNetVec( Vector3 InVec )
	{
		Nettention.Proud.Vector3 vec = new Nettention.Proud.Vector3();
		vec.x = InVec.x;
		vec.y = InVec.y;
		vec.z = InVec.z;
		return vec;
	}

	/// <summary>
	/// With InGround the heights are left out, so only the distance across the ground counts.
	/// </summary>
	public static float DistanceTo( Vector3 InFrom, Vector3 InTo, bool InGround )
	{
		if ( InGround )
		{
			InFrom.y = 0f;
			InTo.y = 0f;
		}

		return Vector3.Distance( InFrom, InTo );
	}

	public static void SetAmbient( AmbientMode InMode, Color InSky, Color InEquator, Color InGround )
	{
		RenderSettings.ambientMode = InMode;
		RenderSettings.ambientSkyColor = InSky;
		RenderSettings.ambientEquatorColor = InEquator;
		RenderSettings.ambientGroundColor = InGround;
	}

	/// <summary>
	/// Assets from bundles carry their own copy of each shader; finding the shader again by name
	/// swaps in the one the player has, which fixes washed-out drawing.
	/// </summary>
	public static void RefreshShader( GameObject InObj )
	{
		if ( null == InObj )
		{
			return;
		}

		Renderer[] renderers = InObj.GetComponentsInChildren<Renderer>( true );
		for ( int i = 0; i < renderers.Length; ++i )
		{
			Material[] materials = renderers[i].sharedMaterials;
			for ( int j = 0; j < materials.Length; ++j )
			{
				if ( null == materials[j] || null == materials[j].shader )
				{
					continue;
				}

				Shader shader = Shader.Find( materials[j].shader.name );
				if ( null != shader )
				{
					materials[j].shader = shader;
				}
			}
		}
	}

	/// <summary>
	/// Puts one material on every renderer of a loaded model. A null material changes nothing.
	/// </summary>
	public static void ApplyCommonMaterial( GameObject InObj, Material InMaterial )
	{
		if ( null == InObj || null == InMaterial )
		{
			return;
		}

		Renderer[] renderers = InObj.GetComponentsInChildren<Renderer>( true );
		for ( int i = 0; i < renderers.Length; ++i )
		{
			renderers[i].sharedMaterial = InMaterial;
		}
	}
}

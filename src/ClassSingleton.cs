using UnityEngine;

/// <summary>
/// Shared base of the managers that live for the whole run. The first read of Instance makes a
/// GameObject named after the type, adds the component and keeps it across scene loads.
/// </summary>
public class ClassSingleton<T> : MonoBehaviour where T : ClassSingleton<T>
{
	private static T s_Instance = null;

	/// <summary>
	/// A destroyed instance compares equal to null, so the next read makes a new one.
	/// </summary>
	public static T Instance
	{
		get
		{
			if ( null == s_Instance )
			{
				GameObject go = new GameObject( typeof( T ).Name );
				DontDestroyOnLoad( go );
				// The constructor has already set s_Instance when AddComponent runs Awake, so
				// Awake may read Instance.
				go.AddComponent<T>();
			}

			return s_Instance;
		}
	}

	protected ClassSingleton()
	{
		if ( null == s_Instance )
		{
			s_Instance = (T)this;
		}
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
		if ( this == s_Instance )
		{
			s_Instance = null;
		}
	}
}

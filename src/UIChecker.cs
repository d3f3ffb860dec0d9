/*
 * A checkbox-like component whose checked state is simply whether its selection sprite is enabled:
 * Awake hides the sprite, OnCheck shows or hides it, IsChecked reads it back, and GetPower returns
 * a vector set in the inspector.
 */
using UnityEngine;

public class UIChecker : MonoBehaviour
{
	[SerializeField] protected UISprite	m_SpriteSelected	= null;
	[SerializeField] private Vector3	m_Power				= Vector3.zero;
	
	void Awake()
	{
		Init();
		return;
	}

	protected virtual void Init()
	{
		if( null != m_SpriteSelected )
		{
			m_SpriteSelected.enabled = false;
		}
		return;
	}

	void OnDestroy()
	{
		Destroy();
		return;
	}

	protected virtual void Destroy()
	{
		m_SpriteSelected = null;
		return;
	}
	
	public virtual void OnCheck( bool InSelect )
	{
		if( null != m_SpriteSelected )
		{
			m_SpriteSelected.enabled = InSelect;
		}
		return;
	}

	public bool IsChecked()
	{
		if( null != m_SpriteSelected )
		{
			// With no sprite assigned, the checker always reports unchecked.
			return m_SpriteSelected.enabled;
		}

		return false;
	}

	public Vector3 GetPower()
	{
		return m_Power;
	}
}

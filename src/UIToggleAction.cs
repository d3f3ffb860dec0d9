/*
 * Reacts to its UIToggle's change events by restyling a list of components. Sprites and labels in
 * the list get a disabled colour when the toggle cannot be used, fade to their active colour when
 * it turns on, and snap to the inactive colour when it turns off. Every other listed component is
 * enabled or disabled to match the toggle. One coroutine slot per list entry tracks the running
 * fade, so a new change can stop the old fade first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This script, when attached to a toggle, will enable or disable the specified objects
/// when the toggle is activated or deactivated. Example: enable advanced game options
/// when the toggle is clicked, and disable them if the toggle gets unchecked.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIToggle))]
[AddComponentMenu("NGUI/Interaction/Toggled Action")]
public class UIToggleAction : MonoBehaviour
{
	public List< MonoBehaviour > toggleUIs;
	private UIToggle m_Toggle;
	public Color m_ActiveLabelColor = Color.white;
	public Color m_DeActiveLabelColor = Color.white;
	public Color m_DisableLabelColor = Color.white;
	public Color m_ActiveSpriteColor = Color.white;
	public Color m_DeActiveSpriteColor = Color.white;
	public Color m_DisableSpriteColor = Color.white;

	private List<Coroutine> m_SwapCoroutines = new List<Coroutine>();

	public float m_SwapTime = 0.2f;

	void Awake()
	{

		m_Toggle = GetComponent<UIToggle>();
		EventDelegate.Add(m_Toggle.onChange, Toggle);

		// The slot list is built once, so it lines up with toggleUIs only if that list does not
		// grow after Awake.
		for( int i = 0; i < toggleUIs.Count; i++ )
		{
			m_SwapCoroutines.Add( null );
		}
	}

	void OnDestroy()
	{
		Util.DestroyList<MonoBehaviour>( ref toggleUIs );
		m_Toggle = null;
		Util.DestroyList<Coroutine>( ref m_SwapCoroutines );
	}

	public void Toggle()
	{
		if (!enabled) return;

		MonoBehaviour _UIBase;
		UISprite _Script = null;
		UILabel _UILabel = null;

		for( int i = 0; i < toggleUIs.Count; i++ )
		{
			_UIBase = toggleUIs[ i ];

			if( _UIBase is UISprite )
			{
				_Script = (UISprite)_UIBase;

				// A toggle whose collider or component is disabled counts as unusable and takes
				// the disabled colour, which also overrides its on or off state.
				if( false == m_Toggle.isColliderEnabled ||
					false == m_Toggle.enabled )
				{
					_Script.color = m_DisableSpriteColor;
				}
				else if (m_Toggle.value)
				{
					// Stopping the previous fade keeps two coroutines from writing the same
					// widget's colour.
					if( null != m_SwapCoroutines[ i ] )
					{
						StopCoroutine( m_SwapCoroutines[ i ] );
					}

					m_SwapCoroutines[ i ] = StartCoroutine( SwapBtnColor( _Script, m_DeActiveSpriteColor, m_ActiveSpriteColor ) ); 
				}
				else
				{
					// Turning off stops any running fade and snaps to the inactive colour.
					if( null != m_SwapCoroutines[ i ] )
					{
						StopCoroutine( m_SwapCoroutines[ i ] );
					}
					_Script.color = m_DeActiveSpriteColor;
				}
			}
			else if( _UIBase is UILabel )
			{
				_UILabel = (UILabel)_UIBase;

				if( false == m_Toggle.isColliderEnabled ||
					false == m_Toggle.enabled )
				{
					_UILabel.color = m_DisableLabelColor;
				}
				else if (m_Toggle.value)
				{
					if( null != m_SwapCoroutines[ i ] )
					{
						StopCoroutine( m_SwapCoroutines[ i ] );
					}

					m_SwapCoroutines[ i ] = StartCoroutine( SwapBtnColor( _UILabel, m_DeActiveLabelColor, m_ActiveLabelColor ) );
				}
				else
				{
					if( null != m_SwapCoroutines[ i ] )
					{
						StopCoroutine( m_SwapCoroutines[ i ] );
					}
					_UILabel.color = m_DeActiveLabelColor;
				}
			}
			else
			{
				// This reads UIToggle.current rather than m_Toggle, so when Toggle runs outside a
				// change event the value comes from whichever toggle NGUI last recorded.
				_UIBase.enabled = UIToggle.current.value;
			}
		}
	}
	
	IEnumerator SwapBtnColor(UIWidget target, Color before, Color after)
	{
		float	_CurTime = 0.0f;
		// The lerp fraction is elapsed time over m_SwapTime: with 0.2 seconds and 0.1 seconds
		// elapsed, the colour is halfway. If m_SwapTime is zero or less, the loop is skipped.
		while( m_SwapTime > _CurTime )
		{
			_CurTime += Time.deltaTime;

			target.color = Color.Lerp( before, after, _CurTime / m_SwapTime );
			
			yield return true;
		}

		// The final assignment lands exactly on the target colour after the last frame step.
		target.color = after;
	}
}

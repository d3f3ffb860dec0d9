using System;
using UnityEngine;

/// <summary>
/// Base of every screen, popup and list row. SceneBase registers each one with UIManager when the
/// UI prefab loads, and shows or hides it by activating its GameObject.
/// </summary>
public class UIBase : MonoBehaviour
{
	/// <summary>
	/// Set on the prefab: whether the screen stays active right after its UI prefab is loaded.
	/// </summary>
	public bool ActiveBegin = false;

	/// <summary>
	/// Showing runs the screen's OnEnable and hiding its OnDisable.
	/// </summary>
	public void SetVisible( bool InVisible )
	{
		gameObject.SetActive( InVisible );
	}

	public bool IsVisible()
	{
		return gameObject.activeSelf;
	}

	/// <summary>
	/// Called by LanguageManager after a language change so the screen redraws its texts.
	/// </summary>
	public virtual void RefreshLabel()
	{
	}

	/// <summary>
	/// Joins every UIButton under this screen, hidden ones too, to the named method of InTarget.
	/// A method that takes an argument gets this screen, as ListItemBase.OnSelectedItem does.
	/// </summary>
	protected void InitEventDelegate( MonoBehaviour InTarget, string InMethodName )
	{
		if ( null == InTarget || string.IsNullOrEmpty( InMethodName ) )
		{
			return;
		}

		UIButton[] buttons = GetComponentsInChildren<UIButton>( true );
		for ( int i = 0; i < buttons.Length; ++i )
		{
			EventDelegate callback = new EventDelegate( InTarget, InMethodName );
			if ( null != callback.parameters && 0 < callback.parameters.Length )
			{
				callback.parameters[0] = MakeParameter( this, GetType() );
			}

			EventDelegate.Add( buttons[i].onClick, callback );
		}
	}

	protected EventDelegate.Parameter MakeParameter( UnityEngine.Object InObj, Type InType )
	{
		EventDelegate.Parameter param = new EventDelegate.Parameter();
		param.obj = InObj;
		param.expectedType = InType;
		return param;
	}

	// UIAdapter sends these to its receiver with SendMessage.
	protected virtual void OnUIClick( UIMessage InMessage )
	{
	}

	protected virtual void OnUIPress( UIMessage InMessage )
	{
	}

	protected virtual void OnUITouchOver( UIMessage InMessage )
	{
	}
}

/*
 * Base popup that joins the current scene's popup stack and handles its own opening and closing.
 * Regist gets the scene from GameDocument, records the stack depth and pushes itself with
 * AddPopupList. It then opens unless told only to register, or unless it is a sequence popup
 * queued behind another sequence popup. Close hides it, notifies a held parent and callback, then
 * calls the scene's NextSequencePopup so a waiting sequence popup can open. Example: A and B are
 * both sequence popups; B waits in A's queue until A closes.
 */
using System;

using UnityEngine;

public class PopupBase : UIBase
{
	private GameObject m_Parents;
	private Action m_CallbackFunction;

	private string m_CallbackFunc   = string.Empty;

	private bool m_IsSequence       = false;
    private int m_PopupCurDepth     = -1;
    
    private SceneBase m_SceneBase   = null;

    protected virtual void OnDestroy( )
    {
		m_Parents				= null;
        m_CallbackFunction      = null;
        m_SceneBase             = null;
	}

    public void Regist( bool bSequence = false, bool InRegistOnly = false )
    {
        m_IsSequence = bSequence;
        m_SceneBase = ClassSingleton<GameDocument>.Instance.GetScene();

        PopupBase popupBefore = m_SceneBase.PeekPopup();
        m_PopupCurDepth = m_SceneBase.GetPopupDepth();
        
        m_SceneBase.AddPopupList( this );

        // Registered but not opened; SceneBase.PlayPopup can later pop it and open it.
        if ( InRegistOnly )
        {
            return;
        }

        if ( m_IsSequence && null != popupBefore && popupBefore.IsSequencePopup() )
        { 
            return;
        }

        Open( );
    }

    protected virtual void Open( )
    {
        // Open discards any close callback held from before.
        m_CallbackFunction      = null;

        SetVisible( true );
    }

	protected void Close( )
	{
        SetVisible( false );

        if ( null != m_Parents )
        {
            m_Parents.SendMessage( m_CallbackFunc );
        }

        if ( null != m_CallbackFunction ) m_CallbackFunction( );

        if ( null != m_SceneBase )
        {
            m_SceneBase.NextSequencePopup( );
        }
    }

    public virtual void OnAndroidCancel( )
    {
        Close( );
    }

    public void OnPopupOpen( )
    {
        Open( );
    }

    public bool IsSequencePopup( )
    {
        return m_IsSequence;
    }
}

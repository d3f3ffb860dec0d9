/*
 * Abstract base for scenes: it sets up the 2D UI, loads the scene's menu prefab from an asset
 * bundle, keeps the popup stack and background music, and reacts to the back key, focus changes
 * and quitting. Initialize must run first. Init2DUI registers the scene with GameDocument, which
 * PopupBase.Regist reads, and starts CoLoadUI. CoLoadUI waits until CoLoadScene sets isLoadedUI,
 * then shows the UI and calls LoadCompletedUI. Popups sit in m_PopupList as a stack of queues so
 * that sequence popups open one after another. Destroy undoes the registration and empties the
 * stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using Facebook.Unity;

public abstract class SceneBase : UIBase 
{
    /// <summary>
    /// Flow steps read through GetSceneStep; OnApplicationFocus acts on KickOff, EndRound and
    /// GameOver, and LAST follows the last real step.
    /// </summary>
    public enum SceneSteps
    {
        None            = 0,
        Start           = 1,
        ReadyLoadLevel  = 2,
        LoadedLevel     = 3,
        DoLoadPlayer    = 4,
        LoadedPlayer    = 5,
        WaitCount       = 6,
        KickOff         = 7,
        EndRound        = 8,
        GameOver        = 9,

        LAST            = 10
    }

    protected SceneSteps        m_CurSceneStep              = SceneSteps.None;
    protected SceneSteps        m_PrevSceneStep             = SceneSteps.None;

    protected GameObject        m_2DUI                      = null;
	protected GameObject        m_2DCamera                  = null;

    /// <summary>
    /// CoLoadScene sets this on every exit path and CoLoadUI polls it each frame, so a path that
    /// left it false would keep the UI hidden.
    /// </summary>
    private bool            m_IsLoaded                  = false;

    private AudioSource     m_AudioSourceBGM            = null;

    /// <summary>
    /// Stack of popup layers with the last queue on top; a queue holds one ordinary popup or a run
    /// of sequence popups, and empty queues are removed, so the top queue always has a front
    /// element.
    /// </summary>
    protected List<Queue<PopupBase>> m_PopupList = new List<Queue<PopupBase>>();

    protected abstract void InitStub();
    protected abstract void DestroyStub();

    public bool isLoadedUI
    {
        get
        {
            return m_IsLoaded;
        }

        set
        {
            m_IsLoaded = value;
        }
    }

    /// <summary>
    /// Init2DUI runs first so the scene is registered and m_2DUI and m_2DCamera are looked up
    /// before InitStub and InitPlugin run.
    /// </summary>
    protected void Initialize()
    {
        Init2DUI();

        InitStub();

        InitPlugin();
    }

    /// <summary>
    /// The scene is cleared from GameDocument first and m_PopupList is left null, so AddPopupList,
    /// PeekPopup and GetPopupDepth must not be called after this.
    /// </summary>
    protected void Destroy()
    {
        ClassSingleton<GameDocument>.Instance.SetScene( null );

        DestroyStub( );

        DestroyPlugin( );

        m_2DUI = null;
        m_2DCamera = null;

        for ( int i = 0 ; i < m_PopupList.Count ; ++i )
        {
            m_PopupList[i].Clear( );
            m_PopupList[i] = null;
        }

        m_PopupList.Clear( );
        m_PopupList = null;

        m_AudioSourceBGM = null;
    }

	protected void Init2DUI()
	{
		Logger.on( "[SceneBase] Init2DUI." + name );

        if ( null == ScriptManager.Instance )
        {
            Logger.onError( "[SceneBase] ScriptManager.instance is null." );
        }

        ClassSingleton<GameDocument>.Instance.SetScene( this );

		m_2DUI = GameObject.Find( "2D UI" );
		if ( null == m_2DUI )
        {
			Logger.onError( "[SceneBase] '2D UI' is null" );
		}
		else
		{
			m_2DCamera = m_2DUI.transform.Find( "2D Camera" ).gameObject;
			if ( null == m_2DCamera )
			{
				Logger.onError( "[SceneBase] do check : 2D Camera(child of 2D UI)" );
			}
		}

		ResourceLoader.Instance.Clear();
		AssetBundleManager.Instance.Clear();
		Resources.UnloadUnusedAssets();

		StartCoroutine( CoLoadUI() );
	}

    /// <summary>
    /// Permission callbacks are hooked only when the plugin reports NONE; otherwise only an error
    /// is logged and the callbacks stay unset.
    /// </summary>
    protected virtual void InitPlugin()
    {
        if (PermissionPlugin.Instance.Initialize() == EPERMISSIONPLUGIN_ERRORCODE.NONE)
        {
            PermissionPlugin.Instance.callbackEvent.delegateNoticePermission = NoticePermission;
            PermissionPlugin.Instance.callbackEvent.delegatePermissionCheckComplete = PermissionCheckComplete;
            PermissionPlugin.Instance.callbackEvent.delegatePermissionCheckFail = PermissionCheckFail;
        }
        else
        {
            Logger.onError("[" + GetType().Name + "] InitPlugin.Error");
        }
    }

    protected virtual void DestroyPlugin()
    {
        PermissionPlugin.Instance.callbackEvent.delegateNoticePermission = null;
        PermissionPlugin.Instance.callbackEvent.delegatePermissionCheckComplete = null;
        PermissionPlugin.Instance.callbackEvent.delegatePermissionCheckFail = null;
    }

    protected virtual void Update( )
    {
        // Unity reports the Android back button as Escape. The top popup gets the cancel, which
        // closes it by default; with no popup, a confirmation is shown whose confirm action quits
        // the application.
        if ( Input.GetKeyUp( KeyCode.Escape ) )
        {
            PopupBase popup = PeekPopup( );
            if ( null != popup )
            {
                popup.OnAndroidCancel( );
            }
            else
            {
                Messagebox.Instance.Show( ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_GAME_QUIT ),
                    ( ) => Application.Quit( ),
                    (System.Action)null
                );
            }
        }
    }

    /// <summary>
    /// SceneDownload and SceneLogo load their UI from "Static" and any other scene from "Patch";
    /// CoLoadScene hides the loading screen and skips atlases for "Static".
    /// </summary>
    private string GetSceneRoot()
    {
        if ( (object)this is SceneDownload || (object)this is SceneLogo )
        {
            return "Static";
        }

        return "Patch";
    }

	/// <summary>
	/// CoLoadScene runs as its own coroutine while this one polls the flag once per frame. It then
	/// activates the UI with a solid-color clear, and this happens even after a failed load,
	/// because the failure paths set the flag too.
	/// </summary>
	private IEnumerator CoLoadUI()
	{
		StartCoroutine( CoLoadScene() );
        while ( false == isLoadedUI )
        {
            yield return null;
        }

        Set2DUI( true, CameraClearFlags.SolidColor );
		LoadCompletedUI();
	}

	private IEnumerator CoLoadScene()
	{
		if ( null == m_2DUI )
		{
			Logger.onError( string.Format("[SceneBase] 2D UI is null." ) );
            isLoadedUI = true;
			yield break;
		}

		if ( null == m_2DCamera )
		{
			Logger.onError( string.Format("[SceneBase] 2D Camera is null." ) );
            isLoadedUI = true;
			yield break;
		}

		// UIManager is reset to hold only the StaticLoading found under the camera, inactive
		// children included, which is why each later GetStaticLoading call is null-checked.
		UIManager.Instance.RemoveAll();
        if ( null != m_2DCamera )
		    UIManager.Instance.AddUI( m_2DCamera.GetComponentInChildren<StaticLoading>( true ) );

        string sceneRoot = GetSceneRoot( );

        if ( null != UIManager.Instance.GetStaticLoading() )
        {
            // For "Static" scenes the loading screen stays hidden; otherwise it is shown with its
            // UIPanel depth set to 100 so it sits above panels of lower depth.
            if ( "Static" == sceneRoot )
            {
                UIManager.Instance.GetStaticLoading().SetVisible( false );
            }
            else
            {
				UIManager.Instance.GetStaticLoading().SetVisible( true );
				var panel = UIManager.Instance.GetStaticLoading().GetComponent<UIPanel>();
				if ( null != panel )
                {
					panel.depth = 100;
            }
        }
		}

        // The prefab name is the active scene name with its first five characters replaced by
        // "Menu", so "SceneLobby" becomes "MenuLobby"; that name is used for both the bundle load
        // and the lookup under "/UI/".
        string name = SceneManager.GetActiveScene().name;
		name = "Menu" + name.Substring( "Scene".Length );
		float loadStartTime = Time.realtimeSinceStartup;
		// Progress starts at 0 with the screen unlocked; after the bundle load it moves to 0.9 and
		// is locked, then to 1.0 before the screen is hidden.
		if ( null != UIManager.Instance.GetStaticLoading() )
		{
			UIManager.Instance.GetStaticLoading().isLocked = false;
			UIManager.Instance.GetStaticLoading().SetProgressValue( 0.0f );
		}

		// 로딩시간을 체크한다.
		yield return StartCoroutine( AssetBundleManager.Instance.CoLoad( sceneRoot, "/UI/", name ) );
		float loadEndTime = Time.realtimeSinceStartup;

		GameObject ui = ResourceLoader.Instance.Get<GameObject>( sceneRoot, string.Concat( "/UI/", name ) );
		// A missing prefab ends loading with the flag set and the loading screen hidden, and
		// WaitProgress is shown as on the normal path.
		if ( null == ui )
		{
            isLoadedUI = true;
			if ( null != UIManager.Instance.GetStaticLoading() ) UIManager.Instance.GetStaticLoading().SetVisible( false );
            WaitProgress.Instance.Show();
			yield break;
		}

		if ( null != UIManager.Instance.GetStaticLoading() )
		{
			UIManager.Instance.GetStaticLoading().SetProgressValue( 0.9f );
			UIManager.Instance.GetStaticLoading().isLocked = true;
		}

		yield return null;

		GameObject clone = (GameObject)GameObject.Instantiate( ui, Vector3.zero, Quaternion.identity );
		if ( null == clone )
		{
		
			Logger.onError( "[SceneBase] CoLoadScene.Instantiate.null" );
            isLoadedUI = true;
			if ( null != UIManager.Instance.GetStaticLoading() ) UIManager.Instance.GetStaticLoading().SetVisible( false );
            WaitProgress.Instance.Show();
			yield break;
		}

		clone.transform.parent = m_2DCamera.transform;
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localScale = Vector3.one;
		// Without the includeInactive argument, only UIBase components on active objects are
		// found; each one is registered and then set active according to its ActiveBegin flag.
		UIBase[] uis = clone.GetComponentsInChildren<UIBase>();
		if ( null != uis )
		{
			int count = uis.Length;
			for ( int i = 0; i < count; ++i )
			{
				UIManager.Instance.AddUI( uis[i] );
				uis[i].gameObject.SetActive( uis[i].ActiveBegin );
			}
		}

		if ( "Static" != sceneRoot )
		{
			yield return StartCoroutine( Util.CoApplyAtlas( clone, this ) );
        }

        if ( null != UIManager.Instance.GetStaticLoading() ) UIManager.Instance.GetStaticLoading().SetProgressValue( 1.0f );
		yield return null;

		isLoadedUI = true;
		if ( null != UIManager.Instance.GetStaticLoading() ) UIManager.Instance.GetStaticLoading().SetVisible( false );
        WaitProgress.Instance.Show();
	}

	protected void Set2DUI( bool InActive, CameraClearFlags InCameraClearFlag )
	{
		if ( null != m_2DCamera )
		{
			Camera camera = m_2DCamera.GetComponent<Camera>();
			if ( null != camera )
			{
				camera.clearFlags = InCameraClearFlag;
			}
		}

		if ( null != m_2DUI )
		{
			m_2DUI.SetActive( InActive );
		}
	}

	public GameObject Get2DUI()
	{
		return m_2DUI;
	}

    public virtual void PlayBGM( )
    {

    }

    /// <summary>
    /// The AudioSource is added on first use and then reused. With music enabled, the clip is
    /// loaded from the "Patch" "/BGM/" bundle, set to loop and played at the saved volume, but only
    /// when the clip was found; with music disabled, the source is stopped.
    /// </summary>
    protected IEnumerator CoPlayBGM( string InBGMName )
    {
        if ( null == m_AudioSourceBGM )
        {
            m_AudioSourceBGM = gameObject.AddComponent<AudioSource>( );
            if ( null == m_AudioSourceBGM )
            {
                yield break;
            }
        }

        if ( OptionData.Instance.GetPlayBGMSound( ) )
        {
            yield return StartCoroutine( AssetBundleManager.Instance.CoLoad( "Patch", "/BGM/", InBGMName ) );
            m_AudioSourceBGM.loop = true;
            m_AudioSourceBGM.clip = ResourceLoader.Instance.Get<AudioClip>( "Patch", "/BGM/" + InBGMName );

            if ( null != m_AudioSourceBGM.clip )
            {
                SetBGMVolume( OptionData.Instance.GetBGMSoundVolume( ) );
                m_AudioSourceBGM.Play( );
            }
        }
        else
        {
            m_AudioSourceBGM.Stop( );
        }
    }

    public void SetBGMVolume( float InVolume )
    {
        if( null != m_AudioSourceBGM )
        {
            m_AudioSourceBGM.volume = InVolume;
        }
    }

    public SceneSteps GetSceneStep()
    {
        return m_CurSceneStep;
    }

	/// <summary>
	/// Runs once the UI load finishes; the base resumes the network client, so an override must
	/// call it or resume the client itself.
	/// </summary>
	public virtual void LoadCompletedUI()
	{
        NetworkClient.Instance.Resume( );
    }

	protected virtual void OnClick()
	{
	}

    public virtual void OnPress( GameObject Sender, bool isPressed )
    {
    }

    public virtual void ShowInventory( bool InWeapon, bool InItem )
    {

    }

    protected void NoticePermission( string[] permissions )
    {
        string permissionListMessage = string.Empty;
        for (int i = 0; i < permissions.Length; ++i)
        {
            permissionListMessage += permissions[i];
        }

        PermissionPlugin.Instance.OnRequestPermission();
    }

    protected void PermissionCheckComplete()
    {
        WaitProgress.Instance.Hide();
    }

    protected void PermissionCheckFail()
    {
        WaitProgress.Instance.Hide();

        Application.Quit();
    }

    /// <summary>
    /// On focus loss in a public room, a multiplayer game hides the scoreboard and disconnects at
    /// EndRound or GameOver. The lobby backs out of the wait room unless the right chat panel is
    /// visible. On regaining focus, permissions are rechecked and FacebookMgr is notified.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (!isFocus)
        {
            if ((object)this is SceneGameMulti)
            {
                if (ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Public)
                {
                    if (UIManager.Instance.GetHUDScoreBoard())
                    {
                        UIManager.Instance.GetHUDScoreBoard().SetVisible(false);
                    }

                    if ((GetSceneStep() == SceneSteps.EndRound)
                        || (GetSceneStep() == SceneSteps.GameOver))
                    {
                        OnDisconnect();
                    }
                }
            }
            else if ((object)this is SceneLobby)
            {
                if (ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Public)
                {
                    if (UIManager.Instance.GetChattingRight() && UIManager.Instance.GetChattingRight().IsVisible())
                    {

                    }
                    else if (UIManager.Instance.GetMultiPlayWaitRoomCenter() && UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible())
                    {
                        UIManager.Instance.GetMultiPlayWaitRoomCenter().OnBack();
                    }
                }
            }
        }
        else
        {
            PermissionPlugin.Instance.RefreshPermission();
            ClassSingleton<FacebookMgr>.Instance.ApplicationFocus();
        }

        // Regardless of the branch above, a multiplayer game at KickOff sends its focus state with
        // GAME_APPLICATION_FOCUS, "1" when focused and "0" when not.
        if ((object)this is SceneGameMulti)
        {
            if (GetSceneStep() == SceneSteps.KickOff)
            {
                BattlePlayer.Instance.SendPlayerStatus(P2PMessage.GAME_APPLICATION_FOCUS, isFocus ? "1" : "0");
            }
        }
    }

    public void OnApplicationQuit()
    {
        Nettention.Proud.NetClient client = NetworkClient.Instance.GetClient();
        client.LeaveServerHandler = null;

        NetworkClient.Instance.DisconnectServer();
    }

    /// <summary>
    /// The same disconnect as OnApplicationQuit, followed by clearing the saved region and loading
    /// SceneLogo.
    /// </summary>
    public void OnDisconnect()
    {
        Nettention.Proud.NetClient client = NetworkClient.Instance.GetClient();
        client.LeaveServerHandler = null;

        NetworkClient.Instance.DisconnectServer();

        PlayerPrefs.SetString( PlayerPrefsProp.Region, string.Empty );
        UnityEngine.SceneManagement.SceneManager.LoadScene("SceneLogo");
    }

    /// <summary>
    /// Example: with [[A]] where A is ordinary, sequence popup S gets a new queue, [[A],[S]], and
    /// sequence popup T then joins it, [[A],[S,T]]; a non-sequence popup starts its own queue.
    /// </summary>
    public void AddPopupList( PopupBase popup )
    {
        Queue<PopupBase> popups;

        if ( popup.IsSequencePopup( ) && 0 < m_PopupList.Count )
        {
            int lastIndex = m_PopupList.Count - 1;
            popups = m_PopupList[lastIndex];
            PopupBase firstPopup = popups.Peek( );
            if( firstPopup.IsSequencePopup( ) )
            {
                popups.Enqueue( popup );
            }
            else
            {
                popups = new Queue<PopupBase>( );
                popups.Enqueue( popup );
                m_PopupList.Add( popups );
            }
        }
		else
		{
			popups = new Queue<PopupBase>( );
        popups.Enqueue( popup );
        m_PopupList.Add( popups );
    }
    }

    public PopupBase PopPopup( )
    {
        if ( 0 == m_PopupList.Count )
        {
            return null;
        }

        int lastIndex = m_PopupList.Count - 1;
        Queue<PopupBase> popups = m_PopupList[lastIndex];
        PopupBase popup = popups.Dequeue( );
        if ( 0 == popups.Count )
        {
            popups = null;
            m_PopupList.RemoveAt( lastIndex );
        }

        return popup;
    }

    public PopupBase PeekPopup( )
    {
        if ( 0 == m_PopupList.Count )
        {
            return null;
        }

        int lastIndex = m_PopupList.Count - 1;
        Queue<PopupBase> popups = m_PopupList[lastIndex];
        return popups.Peek( );
    }

    /// <summary>
    /// This counts queues, not popups, so [[A],[S,T]] gives 2; PopupBase.Regist stores the count
    /// before adding itself.
    /// </summary>
    public int GetPopupDepth( )
    {
        return m_PopupList.Count;
    }

    /// <summary>
    /// Called from PopupBase.Close. It pops the top popup, and if that was a sequence popup and the
    /// new top is one too, the new top is opened. Example: [[S,T]] becomes [[T]] when S closes, and
    /// T opens.
    /// </summary>
    public void NextSequencePopup( )
    {
        PopupBase curPopup = PopPopup( );
        if ( 0 == m_PopupList.Count || false == curPopup.IsSequencePopup( ) )
        {
            return;
        }

        PopupBase nextPopup = PeekPopup( );
        if ( false == nextPopup.IsSequencePopup( ) )
        {
            return;
        }

        nextPopup.OnPopupOpen( );
    }

    /// <summary>
    /// The popup is removed from the stack before it is opened, so an opened popup is no longer
    /// tracked there.
    /// </summary>
    public void PlayPopup( )
    {
        PopupBase popup = PopPopup( );
        if ( null != popup )
        {
            popup.OnPopupOpen( );
        }
    }
}

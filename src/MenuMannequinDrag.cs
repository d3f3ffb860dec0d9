/*
 * Turns this UI object into an input area for the lobby's current mannequin: each click and drag
 * event is passed on to whatever SceneLobby.GetCurMannequin returns at that moment. The lobby is
 * looked up once in Awake, so outside a lobby scene every handler does nothing. Start shifts the
 * area right by an offset scaled to the screen width, and OnOffCollision switches its collider.
 */
using UnityEngine;

#pragma warning disable 1591

/// <summary>
/// MenuMannequinDrag.
/// </summary>
public class MenuMannequinDrag : UIBase
{
    /// <summary>
    /// 로비 씬.
    /// </summary>
    private SceneLobby m_SceneLobby = null;

    //===============================================================================
    // Unity Override
    //===============================================================================
    private void Awake()
    {
        // m_SceneLobby stays null unless the current scene is a SceneLobby; the null checks in
        // every handler rely on that.
        SceneBase scene = ClassSingleton<GameDocument>.Instance.GetScene();
        if (null != scene &&
            scene is SceneLobby)
        {
            m_SceneLobby = (SceneLobby)scene;
        }
    }
    
    private void Start()
    {
        // The 100-unit offset is scaled against a 1280-pixel width. A 1920-wide screen gives a
        // factor of 1.5 and x = 150; a 640-wide screen gives x = 50.
        float Scale = (float)Screen.width / 1280f;
        
        Vector3 VecPos = new Vector3(100,0,0);
        VecPos.x *= Scale;
        gameObject.transform.localPosition = VecPos;
    }

    //===============================================================================

    /// <summary>
    /// UIEventListener.Get(gameObject).onClick
    /// </summary>
    public void OnClick()
    {
        // The mannequin is fetched again on each event, so a mannequin swap takes effect without
        // rewiring.
        if (null != m_SceneLobby && null != m_SceneLobby.GetCurMannequin())
        {
            m_SceneLobby.GetCurMannequin().OnClick();
        }
    }

    /// <summary>
    /// UIEventListener.Get(gameObject).onDragStart
    /// </summary>
    public void OnDragStart()
    {
        if (null != m_SceneLobby && null != m_SceneLobby.GetCurMannequin())
        {
            m_SceneLobby.GetCurMannequin().OnDragStart();
        }
    }

    /// <summary>
    /// UIEventListener.Get(gameObject).onDragOver
    /// </summary>
    public void OnDragOver()
    {
        if (null != m_SceneLobby && null != m_SceneLobby.GetCurMannequin())
        {
            m_SceneLobby.GetCurMannequin().OnDragOver();
        }
    }

    /// <summary>
    /// UIEventListener.Get(gameObject).onDragOut
    /// </summary>
    public void OnDragOut()
    {
        if (null != m_SceneLobby && null != m_SceneLobby.GetCurMannequin())
        {
            m_SceneLobby.GetCurMannequin().OnDragOut();
        }
    }

    /// <summary>
    /// UIEventListener.Get(gameObject).onDragEnd.
    /// </summary>
    public void OnDragEnd()
    {
        if (null != m_SceneLobby && null != m_SceneLobby.GetCurMannequin())
        {
            m_SceneLobby.GetCurMannequin().OnDragEnd();
        }
    }

    /// <summary>
    /// Sets the on off collision.
    /// </summary>
    /// <param name="InOn">If set to <c>true</c> in on.</param>
    public void OnOffCollision(bool InOn)
    {
        // Only a BoxCollider is toggled; if the object has none, the call has no effect.
        if (gameObject.GetComponent<BoxCollider>())
        {
            gameObject.GetComponent<BoxCollider>().enabled = InOn;
        }
    }
}

//===============================================================================
#pragma warning restore 1591

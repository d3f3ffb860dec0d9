/*
 * Shows and hides one shared wait indicator that lives across scene loads, with an optional
 * real-time timeout callback. Instance builds the indicator from the "Static" prefab on first
 * access and caches it. Later calls go to that cached object. Show and Hide toggle its GameObject.
 * The timed Show also arms a deadline that FixedUpdate polls, so the callback fires at most once
 * for each timed Show. Callers wrap longer work in matched Show and Hide calls.
 */
using UnityEngine;

// app progress
public class WaitProgress : MonoBehaviour
{
    // ********************************************************
    // Unity Function
    // ********************************************************

    void OnDestroy()
    {
        m_TimeOutAction = null;

        m_SpriteBack = null;
    }

    /// <summary>
    /// Time.realtimeSinceStartup is used, so the deadline ignores Time.timeScale and still expires
    /// while the game is paused. The armed flag is cleared right after the callback runs, so later
    /// fixed steps do not call it again.
    /// </summary>
    void FixedUpdate()
    {
        if (false == m_instance.m_bTimeOut)
        {
            return;
        }

        // For example, Show(10, cb) at real time 100 sets the end time to 110, and the first fixed
        // step after 110 runs cb.
        if (Time.realtimeSinceStartup > m_fEndTime && null != m_instance.m_TimeOutAction)
        {
            m_instance.m_TimeOutAction();
            m_instance.m_bTimeOut = false;
        }
    }

    // ********************************************************
    // Function
    // ********************************************************

    public static WaitProgress Instance
    {
        get
        {
            // If the prefab is missing or cannot be instantiated, null is returned and nothing is
            // cached, so the next access tries again.
            if (null == m_instance)
            {
                GameObject waitProgress = ResourceLoader.Instance.Get<GameObject>("Static", "/UI/WaitProgress");
                if (null == waitProgress)
                {
                    return null;
                }
                GameObject waitProgressInstance = Instantiate(waitProgress, Vector3.zero, Quaternion.identity) as GameObject;
                if (null == waitProgressInstance)
                {
                    return null;
                }
                m_instance = waitProgressInstance.GetComponent<WaitProgress>();
                DontDestroyOnLoad(waitProgressInstance);
            }
            return m_instance;
        }
    }

    public void Show()
    {
        m_instance.gameObject.SetActive(true);

        Util.ArrangeBackground(m_SpriteBack);
    }

    /// <summary>
    /// Arms the timeout that FixedUpdate checks. Each call replaces any earlier deadline and
    /// callback.
    /// </summary>
    public void Show(float timeOut, System.Action timeOutAction)
    {
        m_instance.gameObject.SetActive(true);
        m_instance.m_fEndTime = Time.realtimeSinceStartup + timeOut;
        m_instance.m_TimeOutAction = timeOutAction;
        m_instance.m_bTimeOut = true;
    }

    /// <summary>
    /// Clearing the flag here disarms a pending timeout, so a callback does not fire after the
    /// indicator is hidden.
    /// </summary>
    public void Hide()
    {
        if (null == m_instance)
        {
            return;
        }

        m_instance.gameObject.SetActive(false);
        m_instance.m_bTimeOut = false;
    }

    // ********************************************************
    // Variable
    // ********************************************************

    private static WaitProgress m_instance = null;

    private float m_fWaitTime = 120.0f;
    private bool m_bTimeOut = false;
    private float m_fEndTime = 120.0f;
    private System.Action m_TimeOutAction = null;

    [SerializeField]
    private UISprite m_SpriteBack = null;
    
}

/*
 * Animates a right-side weapon panel with the first TweenPosition found among its children: it
 * plays forward on enable and rewinds on disable. On enable it also sizes Mask2's box collider to
 * the screen. MaskVisible shows the info board together with the mask that fits whichever room
 * panel is visible.
 */
using UnityEngine;

public class WeaponRight : UIBase
{
    // ********************************************************
    // Unity Function
    // ********************************************************

    void Awake()
    {
        m_TweenPos = GetComponentInChildren<TweenPosition>();
    }

    void OnEnable()
    {
        if (m_TweenPos != null)
        {
            m_TweenPos.PlayForward();
        }

        if (Mask2 != null)
        {
            BoxCollider box = Mask2.GetComponent<BoxCollider>();
            if (null != box)
            {
                // The collider is set in screen pixels, for example (1920, 1080, 1) on a 1920x1080
                // screen.
                box.size = new Vector3(Screen.width, Screen.height, 1);
            }
        }
    }

    void OnDisable()
    {
        if (m_TweenPos != null)
        {
            // Rewinding here makes the next enable replay the slide from its start.
            m_TweenPos.ResetToBeginning();
        }
    }

    void OnDestroy()
    {
    }

    // ********************************************************
    // Function
    // ********************************************************

    public void MaskVisible()
    {
        // All three are hidden first, then turned back on by panel. If both room panels are
        // visible, both masks end up on.
        InfoBoard2.SetActive(false);
        Mask.SetActive(false);
        Mask2.SetActive(false);

        if (UIManager.Instance.GetMenuRoomListRight().IsVisible())
        {
            InfoBoard2.SetActive(true);
            Mask.SetActive(true);
        }
        if (UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible())
        {
            InfoBoard2.SetActive(true);
            Mask2.SetActive(true);
        }
    }

    // ********************************************************
    // Variable
    // ********************************************************

    private TweenPosition m_TweenPos = null;

    public GameObject Mask = null;
    public GameObject InfoBoard2 = null;
    public GameObject Mask2 = null;
}

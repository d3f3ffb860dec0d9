/*
 * Right-side character panel that slides in by tween when enabled once the scene UI has loaded,
 * and resets the tween when disabled. It stretches Mask2's collider over the screen. MaskVisible
 * shows the info board and one of two masks, depending on whether the room-list panel or the
 * multiplayer wait room is visible.
 */
using UnityEngine;

public class CharacterRight : UIBase
{
    private TweenPosition m_TweenPos;
    public GameObject Mask;
    public GameObject InfoBoard2;
    public GameObject Mask2;

    private void Awake()
    {
        m_TweenPos = GetComponentInChildren<TweenPosition>();
    }
    
    private void OnEnable()
    {
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI == false)
        {
            return;
        }

        if (null != m_TweenPos)
        {
            m_TweenPos.PlayForward();
        }

        if (null != Mask2)
        {
            BoxCollider boxCollider = Mask2.GetComponent<BoxCollider>();
            if (null != boxCollider)
            {
                // The collider is sized in screen pixels so Mask2 covers the whole screen area for
                // input.
                boxCollider.size = new Vector3(Screen.width, Screen.height, 1);
            }
        }
    }

    private void OnDisable()
    {
        if (null != m_TweenPos)
        {
            m_TweenPos.ResetToBeginning();
        }
    }

    public void MaskVisible()
    {
        // Everything is hidden first. If both panels are visible, InfoBoard2 and both masks end up
        // shown.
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
}

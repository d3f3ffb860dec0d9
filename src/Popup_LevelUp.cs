/*
 * Popup with before and after level labels and grade sprites. Nothing shown here fills them, since
 * Show and Awake are empty, and OnClose closes the popup through Hide.
 */
using UnityEngine;

public class Popup_LevelUp : PopupBase
{
    [SerializeField]
    private UILabel                   m_BeforeLevel;
    [SerializeField]
    private UILabel                   m_AfterLevel;
    [SerializeField]
    private UISprite                  m_BeforeGrade;
    [SerializeField]
    private UISprite                  m_AfterGrade;
    // ------------------------------------------------------------
    private void Awake()
    {
    }

    // ------------------------------------------------------------
    protected override void OnDestroy()
    {
        // Drops the serialized widget references before the base teardown.
        m_BeforeLevel                   = null;
        m_AfterLevel                    = null;
        m_BeforeGrade                   = null;
        m_AfterGrade                    = null;

        base.OnDestroy();
    }

    // ------------------------------------------------------------
    // ui
    // ------------------------------------------------------------
    public void Show()
    {
    }

    public void Hide()
    {
        Close();
    }
    public void OnClose()
    {
        Hide();
    }
}

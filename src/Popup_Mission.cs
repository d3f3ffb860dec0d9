/*
 * Mission popup whose only live logic places a progress counter beside the title. Each time it is
 * enabled, it reads the count from MissionManager and shows it as that count over five. The scroll
 * view and wrap content are only held and released here.
 */
using UnityEngine;

public class Popup_Mission : PopupBase
{
    [SerializeField]
    private UIScrollView                  m_ScrollView;
    [SerializeField]
    private UIWrapContent                 m_WrapContent;
    [SerializeField]
    private UISprite                      m_SpriteMask;
    [SerializeField]
    private UILabel                       m_LabelTitle;

    [SerializeField]
    private UILabel                       m_LabelCount;

    // ------------------------------------------------------------
    private void Awake()
    {
        Util.ArrangeBackground(m_SpriteMask);
    }

    // ------------------------------------------------------------
    protected override void OnDestroy()
    {
        m_ScrollView            = null;
        m_WrapContent           = null;
        m_SpriteMask            = null;
        m_LabelTitle            = null;
        m_LabelCount            = null;

        base.OnDestroy();
    }

    private void OnEnable()
    {
        SetCount(ClassSingleton<MissionManager>.Instance.GetCount());
    }

    // ------------------------------------------------------------
    // 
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

    // ------------------------------------------------------------
    // 
    // ------------------------------------------------------------
    public void SetCount(int InCount)
    {
        if (null == m_LabelTitle || null == m_LabelCount)
        {
            return;
        }

        // A title at local x 100 that prints 80 wide puts the counter at x 190, ten units past the
        // title's end; y and z follow the title.
        m_LabelCount.text = string.Format("{0}/5", InCount);
        Vector3 vPos = m_LabelTitle.transform.localPosition;
        vPos.x += (m_LabelTitle.printedSize.x + 10.0f);
        m_LabelCount.transform.localPosition = vPos;
    }
}

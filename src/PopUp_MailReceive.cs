/*
 * Displays mail rewards in pages of up to five thumbnail slots. Callers queue entries with
 * AddData, then Open renders the first page through RefreshUI. Each press of the ObtainBtn button
 * drops the five shown entries and re-renders, or hides the popup once no further page remains.
 * The button label reads next while more than five entries are queued and OK otherwise. Hide
 * closes the popup, empties the queue and sends FinishDirection to the server through the network
 * proxy, so each way out, including an Open with no list, ends in that call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUp_MailReceive : PopupBase
{
    [SerializeField]
    private UISprite                    m_SpriteMask;
    [SerializeField]
    private UILabel                     m_LabelButton;

    [SerializeField]
    private UIGrid                      m_Grid;
    [SerializeField]
    private GameObject[]                m_SlotObj;

    private List<MailBoxData>           m_ListData = new List<MailBoxData>();

    /// <summary>
    /// Page size. RefreshUI walks exactly this many slots, so entries in m_SlotObj past index four
    /// are never touched.
    /// </summary>
    private const int                   m_MaxSlotCount = 5;

	// ------------------------------------------------------------
	private void Awake()
    {
        // The handler is passed by its method name as a string, so renaming OnClick needs this
        // argument changed too.
        InitEventDelegate(this, "OnClick");
	}

	private void Start()
	{
        Util.ArrangeBackground(m_SpriteMask);
    }

    protected override void OnDestroy()
    {
        m_SpriteMask            = null;
        m_LabelButton           = null;
        m_Grid                  = null;
        Util.DestroyList<MailBoxData>(ref m_ListData);

        base.OnDestroy();
    }

    // ------------------------------------------------------------
    // 
    // ------------------------------------------------------------
    public void AddData(MailBoxData InData)
    {
        if (null != m_ListData)
        {
            m_ListData.Add(InData);
        }
    }

    public void ClearData()
    {
        if (null != m_ListData)
        {
            m_ListData.Clear();
        }
    }

	private void SetButtonText(bool InNext)
	{
        if (null != m_LabelButton)
        {
            if (InNext)
            {
                m_LabelButton.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_NEXT);
            }
            else
            {
                m_LabelButton.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_OK);
            }
        }
	}

	// ------------------------------------------------------------
	// 
	// ------------------------------------------------------------
	protected override void Open()
    {
        if (null == m_ListData)
        {
            // The popup is never opened here, but Hide still runs its close, clear and
            // FinishDirection steps.
            Hide();
            return;
        }

        base.Open();
        RefreshUI();
    }

    public void Hide()
    {
        Close();
        ClearData();

        if (null != NetworkClient.Instance.GetProxy())
        {
            NetworkClient.Instance.GetProxy().FinishDirection(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
        }
    }

    public void OnClose()
    {
        Hide();
    }

    public override void RefreshLabel()
    {
        RefreshUI();
    }

    private void RefreshUI()
    {
        if (null == m_ListData || null == m_SlotObj) return;

        int iCount = m_ListData.Count;
        // With 7 queued entries, shownCount is 5 and the label says next; with 3 entries, slots 0
        // to 2 show, slots 3 and 4 stay hidden and the label says OK.
        int shownCount = Mathf.Min(iCount, m_MaxSlotCount);
        for (int i = 0; i < m_MaxSlotCount; i++)
        {
            if (m_SlotObj.Length <= i || null == m_SlotObj[i]) continue;
            // Every slot is hidden first, so a slot ends up visible only when it lies inside the
            // page and carries a ListItem_SquareItemThumbnail.
            m_SlotObj[i].SetActive(false);
            if (shownCount > i)
            {
                m_SlotObj[i].SetActive(true);
                var thumbnail = m_SlotObj[i].GetComponent<ListItem_SquareItemThumbnail>();
                if (null == thumbnail)
                {
                    m_SlotObj[i].SetActive(false);
                }
                else
                {
                    thumbnail.SetData(m_ListData[i]);
                }
            }
            // Runs for each existing slot, hidden ones included.
            StartCoroutine(Util.CoApplyAtlas(m_SlotObj[i], this));
        }

        if (m_MaxSlotCount < iCount)
        {
            SetButtonText(true);
        }
        else
        {
            SetButtonText(false);
        }

        m_Grid.Reposition();

        // The popup's own AudioSource plays on every refresh, so each page turn repeats the sound
        // while FX sound is enabled.
        if (OptionData.Instance.GetPlayFXSound())
        {
            AudioSource source = gameObject.GetComponent<AudioSource>();
            if (null != source)
            {
                source.Play();
            }
        }
    }

    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[PopUp_MailReceive] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "ObtainBtn":
                OnObtainBtn();
                break;
        }
    }

    private void OnObtainBtn()
    {
        int iCount = m_ListData.Count;
        if (m_MaxSlotCount < iCount)
        {
            // With 12 entries, the first page shows 5; the first press leaves 7 and shows 5; the
            // next press leaves 2 and shows them with OK; the press after that hides the popup.
            m_ListData.RemoveRange(0, m_MaxSlotCount);
            RefreshUI();
        }
        else
        {
            Hide();
        }
    }
}

/*
 * Shows a friend invite list in a wrapped scroll view. Start loads the list item prefab from the
 * Patch asset bundle, then RefreshFriend builds a pool of ten item objects under the wrap content
 * and sets up the first eight. UIWrapContent then reuses the pool, calling ChangeCard to fill a
 * slot with friend data as it scrolls into view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-friend data read by ChangeCard; m_index is the value a list item is set to.
/// </summary>
public class FriendDB
{
    public int m_index;
}

public class InviteFriendListPopup : UIBase 
{
    [SerializeField]
    private UIScrollView m_ScrollView = null;
    [SerializeField]
    private UIWrapContent m_WrapContent = null;
    //상수
    private const int m_MinItemCount = 10;                      // 최소아이템개수
    private const int m_MinMoveCount = 8;                       // 최소이동개수  

    /// <summary>
    /// Holds the most recently created item while the pool is being built.
    /// </summary>
    private GameObject inst = null;

    private List<GameObject> m_FriendListObjs = new List<GameObject>();
    private List<FriendDB> m_FriendListData = new List<FriendDB>();

    void Awake()
    {
        InitEventDelegate(this, "OnClick");

    }


    void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[InviteFriendListPopup] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "CloseBtn":
                {
                    UIManager.Instance.GetInviteFriendListPopup().SetVisible(false);
                }
                break;
        }
    }

    public void UpdateMapList()
    {
        m_WrapContent.SortAlphabetically();
        m_WrapContent.WrapContent();
        m_ScrollView.ResetPosition();
    }

    //-------------------------------------------------
    // 리스트 아이템 로드..
    IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_InviteUserListItem"));

        // Runs RefreshFriend to completion as a nested coroutine.
        yield return RefreshFriend();
    }

    //-------------------------------------------------
    IEnumerator RefreshFriend()
    {
        // 예외처리..
        if(null == m_WrapContent)
        {
            yield break;
        }

        m_WrapContent.minIndex = 0;

        // The scroll range always covers at least ten rows: 3 friends give maxIndex 9, while 25
        // friends give 24.
        if (m_MinItemCount > m_FriendListData.Count)
        {
            m_WrapContent.maxIndex = m_MinItemCount - 1;
        }
        else
        {
            m_WrapContent.maxIndex =  m_FriendListData.Count-1;
        }

        m_WrapContent.onInitializeItem = ChangeCard;

        GameObject _resGo = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_InviteUserListItem");
        
        if (null != _resGo)
        {
            Transform _trans = m_WrapContent.transform;

            for (int _i = 0; m_MinItemCount > _i; ++_i)
            {
                // Exactly ten objects are created whatever the friend count; UIWrapContent
                // recycles them over the whole range.
                inst = Instantiate(_resGo, Vector3.zero, Quaternion.identity) as GameObject;

                if (null != inst)
                {
                    inst.SetActive(false);

                    // The suffix is a single digit for all ten objects, so the alphabetical sort
                    // below keeps creation order.
                    inst.name = string.Format("{0}_{1}", inst.name, _i);

                    // Waits one frame per object before parenting it, so building the pool spans
                    // about ten frames.
                    yield return null;

                    inst.transform.parent = _trans;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;

                    m_FriendListObjs.Add(inst);

                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }
        }

        for (int _j = 0; _j < m_MinMoveCount; ++_j)
        {
            // Only the first eight items are set up and shown, each with its slot number; the last
            // two stay inactive.
            m_FriendListObjs[_j].GetComponent<ListItem_InviteUserListItem>().Set(_j, m_ScrollView);
            m_FriendListObjs[_j].SetActive(true);
        }

        m_WrapContent.SortAlphabetically();
        m_WrapContent.WrapContent();
        m_ScrollView.ResetPosition();

        // 기본화면구성 끝 
        yield return true;

        // Applied one frame after the layout above; with fewer than eight friends, the list does
        // not drag when it fits.
        if (m_FriendListData.Count < m_MinMoveCount)
        {
            m_ScrollView.disableDragIfFits = true;
        }
        else
        {
            m_ScrollView.disableDragIfFits = false;
        }


    }

    //-------------------------------------------------------------------
    // 카드 출력 정보를 관리한다.
    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {

        // InRealIndex can run up to maxIndex, which is at least 9, past the friends held: such a
        // slot keeps what it shows.
        if (InRealIndex >= m_FriendListData.Count)
        {
            return;
        }

        // The item is set to the friend's own m_index rather than to the row position.
        InItemObj.GetComponent<ListItem_InviteUserListItem>().Set(m_FriendListData[InRealIndex].m_index, m_ScrollView);

    }
}

/*
 * Runs the movement toggle HUD, where direction checkers, a point-move button and a sprint mode
 * decide how the local player moves. Pressing a checker makes it the only checked one or clears
 * movement. Pressing the point-move button casts a ray ahead along the camera and stores a
 * destination in front of any Structure hit. Double-clicking it turns on sprint. Every frame
 * UpdateMove first sets the move direction to zero, then sets it from sprint or the first checked
 * checker, or clears the destination once the player reaches it. RefreshSprite swaps between the
 * base, move-point and sprint indicator pivots to match this state.
 */
using UnityEngine;

/// <summary>
/// Point-move target; Bottom is the ground under Point found by a downward ray, and Dist is the
/// vertical drop between them.
/// </summary>
public class Destination
{
    public Destination()
    {
        Point = Vector3.zero;
        Bottom = Vector3.zero;
        isSet = false;
        SetTime = 0.0f;
        Dist = 0.0f;
    }

    public Vector3 Point { get; set; }
    public Vector3 Bottom { get; set; }
    public bool isSet { get; set; }
    public float SetTime { get; set; }
    public float Dist { get; set; }
}
public class HUDMoveToggle : UIBase
{
    /// <summary>
    /// Collected from the children in Awake; every loop over it assumes no entry is null.
    /// </summary>
    private UIMoveChecker[] m_Checkers = null;

    private Destination m_Destination = new Destination();

    [SerializeField]
    GameObject m_BtnPointMove = null;

    [SerializeField]
    GameObject m_BaseSpritePivot = null;

    [SerializeField]
    GameObject m_MovePointSpritePivot = null;

    [SerializeField]
    GameObject m_SprinterSpritePivot = null;

    /// <summary>
    /// A layer bit mask, not a layer index, so raycasts only hit the Structure layer.
    /// </summary>
    private int m_DestinationLayer = 0;

    /// <summary>
    /// Sprint state; SetSprinterChecked keeps it matched with the player's own sprint flag.
    /// </summary>
    private bool m_IsSprinterChecked = false;

    void Awake()
    {
        m_Checkers = gameObject.GetComponentsInChildren<UIMoveChecker>();
        if (null != m_Checkers)
        {
            int iNum = m_Checkers.Length;
            for (int i = 0; i < iNum; ++i)
            {
                // Each child checker reports its presses to OnPressChecker.
                UIEventListener.Get(m_Checkers[i].gameObject).onPress = this.OnPressChecker;
            }
        }

        if (null != m_BtnPointMove)
        {
            // The same button starts a point move on press and turns on sprint on double-click.
            UIEventListener.Get(m_BtnPointMove).onPress += this.OnPressPointMove;
            UIEventListener.Get(m_BtnPointMove).onDoubleClick += this.OnDBClickPointMove;
        }

        m_DestinationLayer = 1 << LayerMask.NameToLayer("Structure");
    }

    void Start()
    {
        RefreshSprite(false);
    }

    void OnDestroy()
    {
        Util.DestroyArray(ref m_Checkers);
        if (null != m_Destination)
        {
            m_Destination = null;
        }
        m_MovePointSpritePivot = null;
        m_SprinterSpritePivot = null;
    }

    /// <summary>
    /// Unchecks every checker and clears both the destination and sprint, which leaves
    /// IsAnyInMoving false.
    /// </summary>
    public void ReleaseCheck()
    {
        if (null == m_Checkers)
        {
            return;
        }

        int iNum = m_Checkers.Length;
        for (int i = 0; i < iNum; ++i)
        {
            m_Checkers[i].OnCheck(false);
        }

        SetDestination(Vector3.zero, false);

        SetSprinterChecked(false);
    }

    /// <summary>
    /// Bottom starts equal to Point, so it stays at Point when the downward ray hits nothing within
    /// 1024 units.
    /// </summary>
    private void SetDestination(Vector3 InPoint, bool InSet)
    {
        if (null != m_Destination)
        {
            m_Destination.Point = InPoint;
            m_Destination.Bottom = InPoint;
            m_Destination.isSet = InSet;
            if (m_Destination.isSet)
            {
                RaycastHit hit;
                if (Physics.Raycast(m_Destination.Point, Vector3.down, out hit, 1024.0f, m_DestinationLayer))
                {
                    if (null != hit.collider)
                    {
                        m_Destination.Bottom = hit.point;
                    }
                }
                m_Destination.SetTime = 0.0f;
                // Dist is floored at 0.1: a point 0.05 above the ground stores 0.1, so Dist is
                // never zero.
                m_Destination.Dist = (m_Destination.Bottom - m_Destination.Point).magnitude;
                if (0.1f >= m_Destination.Dist)
                {
                    m_Destination.Dist = 0.1f;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first checker flagged as a stop control, or null if none is flagged.
    /// </summary>
    public GameObject GetStopObj()
    {
        if (null == m_Checkers)
        {
            return null;
        }

        int iNum = m_Checkers.Length;
        for (int i = 0; i < iNum; ++i)
        {
            if ( m_Checkers[i].IsUsedStop())
            {
                return m_Checkers[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Press and release both reach this method, but only a press changes the checkers; both send
    /// the lower-body animation update.
    /// </summary>
    public void OnPressChecker(GameObject InSender, bool InPressed)
    {
        if (null == InSender)
        {
            return;
        }
        UIMoveChecker pChecker = InSender.GetComponent<UIMoveChecker>();
        if (null == pChecker)
        {
            return;
        }
        bool pIsChecked = pChecker.IsChecked();

        if (true == InPressed)
        {
            // Movement state is read before the destination is cleared, because the stop branch
            // below depends on it.
            bool pIsAnyInMoving = IsAnyInMoving();
            SetDestination(Vector3.zero, false);

            // Pressing a checked stop checker unchecks it and ends sprint; pressing a checked
            // non-stop checker only clears the destination.
            if (true == pIsChecked)
            {
                if (true == pChecker.IsUsedStop())
                {
                    pChecker.OnCheck(false);
                    SetSprinterChecked(false);
                }
            }
            else
            {
                // An unchecked stop checker either halts everything while moving or becomes the
                // only checked one while idle.
                if (true == pChecker.IsUsedStop())
                {
                    if (true == pIsAnyInMoving)
                    {
                        ReleaseCheck();
                    }
                    else
                    {
                        DoCheckAlone(pChecker);
                    }
                }
                else
                {
                    DoCheckAlone(pChecker);
                }
            }

            // Read again after the changes so the sprites show the new state.
            pIsAnyInMoving = IsAnyInMoving();
            RefreshSprite(pIsAnyInMoving);
        }

        SendPlayerLowerAnim();
    }

    /// <summary>
    /// Checks the given checker, unchecks the rest and ends sprint, so at most one checker is
    /// checked after this call.
    /// </summary>
    private void DoCheckAlone(UIChecker InCurChecked)
    {
        if (null == m_Checkers)
        {
            return;
        }

        int iNum = m_Checkers.Length;
        for (int i = 0; i < iNum; ++i)
        {
            if (InCurChecked == m_Checkers[i])
            {
                m_Checkers[i].OnCheck(true);
            }
            else
            {
                m_Checkers[i].OnCheck(false);
            }
        }

        SetSprinterChecked(false);
    }

    /// <summary>
    /// True if a destination is set, any checker is checked, or sprint is on.
    /// </summary>
    public bool IsAnyInMoving()
    {
        if (null != m_Destination &&
            true == m_Destination.isSet)
        {
            return true;
        }

        if (null != m_Checkers)
        {
            int iNum = m_Checkers.Length;
            for (int i = 0; i < iNum; ++i)
            {
                if (true == m_Checkers[i].IsChecked())
                {
                    return true;
                }
            }
        }

        if (IsSprinterChecked())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sprint has the highest priority for the pivots; otherwise a set destination shows the
    /// move-point pivot in place of the base one.
    /// </summary>
    public void RefreshSprite(bool InIsAnyInMoving)
    {
        if (null != m_Checkers)
        {
            int iNum = m_Checkers.Length;
            for (int i = 0; i < iNum; ++i)
            {
                m_Checkers[i].RefreshUI(InIsAnyInMoving);
            }
        }

        if ( IsSprinterChecked() )
        {
            if (null != m_BaseSpritePivot)
            {
                m_BaseSpritePivot.SetActive(false);
            }
            if (null != m_MovePointSpritePivot)
            {
                m_MovePointSpritePivot.SetActive(false);
            }
            if (null != m_SprinterSpritePivot)
            {
                m_SprinterSpritePivot.SetActive(true);
            }

        }
        else
        {
            bool isSet = ((null != GetDestination()) && (true == GetDestination().isSet));
            if (null != m_BaseSpritePivot)
            {
                m_BaseSpritePivot.SetActive(!isSet);
            }
            if (null != m_MovePointSpritePivot)
            {
                m_MovePointSpritePivot.SetActive(isSet);
            }
            if (null != m_SprinterSpritePivot)
            {
                m_SprinterSpritePivot.SetActive(false);
            }
        }
    }

    public void DoStop()
    {
        ReleaseCheck();
        RefreshSprite(false);
    }

    public bool IsSprinterChecked()
    {
        return m_IsSprinterChecked;
    }

    /// <summary>
    /// Pushes the flag to the player when one exists, while the HUD flag is set either way.
    /// </summary>
    public void SetSprinterChecked(bool InCheck)
    {
        m_IsSprinterChecked = InCheck;

        Player pPlayer = GameDocument.Instance.GetPlayer();
        if (null != pPlayer)
        {
            pPlayer.DoSprinter(InCheck);
        }
    }

    /// <summary>
    /// Double-click clears checkers and destination first, so sprint becomes the only active mode.
    /// </summary>
    public void OnDBClickPointMove(GameObject InSender)
    {
        if (null == InSender)
        {
            return;
        }

        ReleaseCheck();
        SetSprinterChecked(true);

        RefreshSprite(true);

        SendPlayerLowerAnim();
    }

    /// <summary>
    /// Only the press edge starts a point move; release is ignored.
    /// </summary>
    public void OnPressPointMove(GameObject InSender, bool InPressed)
    {
        if (null == InSender ||
            false == InPressed)
        {
            return;
        }

        ReleaseCheck();

        CheckDestination(Vector3.forward);

        RefreshSprite(true);

        SendPlayerLowerAnim();
    }

    /// <summary>
    /// Leaves the destination untouched when the player, its managers or a ray hit is missing.
    /// </summary>
    private void CheckDestination(Vector3 InDir)
    {
        Player pPlayer = GameDocument.Instance.GetPlayer();
        if (null == pPlayer ||
            null == pPlayer.GetCameraManager() ||
            null == pPlayer.GetMoveManager())
        {
            return;
        }

        Vector3 pos = pPlayer.GetWorldPosition();

        Vector3 v3Raycast = Vector3.zero;
        // InDir is read in camera space: z follows the camera forward and x its right, so
        // Vector3.forward aims straight ahead.
        v3Raycast += (pPlayer.GetCameraManager().GetForward() * InDir.z);
        v3Raycast += (pPlayer.GetCameraManager().GetRight() * InDir.x);

        // The ray starts raised by the configured CameraHeight above the player's position.
        pos.y += ControlManager.Instance.Get<float>("CameraHeight");

        RaycastHit hit;
        if (Physics.Raycast(pos, v3Raycast, out hit, 1024.0f, m_DestinationLayer))
        {
            if (null != hit.collider)
            {
                Vector3 v3Point = hit.point;
                // The stored point sits 0.5 units back along the ray from the hit, in front of the
                // surface.
                v3Point -= (v3Raycast.normalized * 0.5f);
                SetDestination(v3Point, true);
            }
        }
    }

    public Destination GetDestination()
    {
        return m_Destination;
    }

    public void SendPlayerLowerAnim()
    {
        Player pPlayer = GameDocument.Instance.GetPlayer();
        if (null != pPlayer)
        {
            pPlayer.SendPlayerLowerAnim();
        }
    }

    void Update()
    {
        if (null == m_Checkers)
        {
            return;
        }

        UpdateMove();
    }

    /// <summary>
    /// Drives the player's move direction from the HUD state once per frame.
    /// </summary>
    private void UpdateMove()
    {
        if (null == m_Checkers)
        {
            return;
        }

        Player pPlayer = GameDocument.Instance.GetPlayer();
        if (null == pPlayer ||
            null == pPlayer.GetMoveManager())
        {
            return;
        }
        // The direction is cleared first so that nothing from a previous frame stays in force.
        pPlayer.GetMoveManager().SetDir(Vector3.zero);

        // A dead player or a scene outside KickOff clears every mode, and the player cannot move.
        if ( pPlayer.IsInDead()
            || null == GameDocument.Instance.GetScene()
            || GameDocument.Instance.GetScene().GetSceneStep() != SceneBase.SceneSteps.KickOff )
        {
            ReleaseCheck();
            SetDestination(Vector3.zero, false);
            return;
        }

        // While a destination is pending this method leaves the direction at zero and only checks
        // for arrival.
        if ( null != m_Destination &&
             true == m_Destination.isSet )
        {
            Vector3 pos = m_Destination.Point;
            pos.y = pPlayer.GetWorldPosition().y;
            // Arrival uses horizontal distance only: 0.5 away gives 0.25, under 0.4, so the
            // destination clears; 0.7 away gives 0.49 and it stays.
            float sqrMagnitude = (pos - pPlayer.GetWorldPosition()).sqrMagnitude;

            if (0.4f > sqrMagnitude)
            {
                SetDestination(Vector3.zero, false);
                RefreshSprite(false);
                return;
            }
        }
        else
        {
            // Sprint moves straight forward; otherwise the first checked checker supplies the
            // direction vector.
            if (true == IsSprinterChecked())
            {
                pPlayer.GetMoveManager().SetDir(Vector3.forward);
            }
            else
            {
                int iNum = m_Checkers.Length;
                for (int i = 0; i < iNum; ++i)
                {
                    if (true == m_Checkers[i].IsChecked())
                    {
                        pPlayer.GetMoveManager().SetDir(m_Checkers[i].GetPower());
                        break;
                    }
                }
            }
        }
    }
}

/*
 * Lobby panel that shows the player's total kills and deaths and keeps the equipped red and blue
 * team character data. Awake registers for EQUIP_CHANGE and reads both characters, and OnDestroy
 * removes the listener. ChangeCharacter re-reads the character data whenever equipment changes.
 * RefreshRemainedTime runs on Awake, on every FixedUpdate and after each character change.
 */
using UnityEngine;

public class MenuLobbyBottomLeft : UIBase
{
    [SerializeField]
    private UILabel     m_LabelKillScore;
    [SerializeField]
    private UILabel     m_LabelDeathScore;
    [SerializeField]
    private UILabel     m_LabelRemainedTimeRed;
    [SerializeField]
    private UILabel     m_LabelRemainedTimeBlue;

    [SerializeField]
    private GameObject  m_UnlimitedRed;
    [SerializeField]
    private GameObject  m_UnlimitedBlue;

    /// <summary>
    /// The inventory entries for the currently equipped red and blue characters, looked up by
    /// equipped item code.
    /// </summary>
    private InvenDB m_RedCharDB = null;
    private InvenDB m_BlueCharDB = null;

    // Use this for initialization
    void Awake()
    {
        // Passes the current scene and the name "OnClick" to InitEventDelegate.
        InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");

        // This listener must stay paired with the DeleteEventListener call in OnDestroy, which
        // removes it with the same event type and method.
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, ChangeCharacter);

        int CharacterCodeRedTeam    = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED);
        int CharacterCodeBlueTeam   = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE);

        m_RedCharDB     = ClassSingleton<ItemManager>.Instance.GetInvenDB(CharacterCodeRedTeam);
        m_BlueCharDB    = ClassSingleton<ItemManager>.Instance.GetInvenDB(CharacterCodeBlueTeam);

        RefreshRecordUI();
        RefreshRemainedTime();
    }

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, ChangeCharacter);
        m_LabelKillScore        = null;
        m_LabelDeathScore       = null;
        m_LabelRemainedTimeRed  = null;
        m_LabelRemainedTimeBlue = null;
        m_UnlimitedRed          = null;
        m_UnlimitedBlue         = null;

        m_RedCharDB             = null;
        m_BlueCharDB            = null;
    }

    /// <summary>
    /// Runs at the physics timestep rather than once per rendered frame.
    /// </summary>
    void FixedUpdate()
    {
        RefreshRemainedTime();
    }

    public void RefreshRecordUI()
    {
        PlayerDB playerDb = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
        // Without player data both labels keep their current text.
        if (playerDb == null)
        {
            return;
        }

        if (null != m_LabelKillScore)
            m_LabelKillScore.text = playerDb.GetTotalKill().ToString();

        if (null != m_LabelDeathScore)
            m_LabelDeathScore.text = playerDb.GetTotalDeath().ToString();
    }

    public void RefreshRemainedTime()
    {
    }

    /// <summary>
    /// The event payload is ignored; both team slots are read again from ItemManager.
    /// </summary>
    public void ChangeCharacter(object obj)
    {
        int CharacterCodeRedTeam = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED);
        int CharacterCodeBlueTeam = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE);

        m_RedCharDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(CharacterCodeRedTeam);
        m_BlueCharDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(CharacterCodeBlueTeam);

        RefreshRemainedTime();
    }
}

/*
 * Lets the player rearrange the on-screen pad controls, storing each control's local position,
 * panel alpha and uniform scale in PlayerPrefs as one string per key. Each control has two
 * entries: its plain InGameUI.Pad_* key holds the saved layout, and the same key prefixed with
 * "Init" holds the default layout, backed by the hard-coded position and scale maps. OnEnable
 * fills the maps and either loads the saved layout or, on first use, writes the defaults and saves
 * them at once. Drags show a half-transparent clone and mark the layout changed, and the Save,
 * Reset and Cancel buttons persist it, restore defaults, or reload and hide. Saving also sets the
 * aiming-screen option from which side of world x = 0 the move pad sits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class OptionPopUpControlCustomPad : UIBase 
{
	public GameObject	m_Navigation;
	public GameObject	m_BtnCrouch;
	public GameObject	m_BtnJump;
	public GameObject	m_BtnFire;
	public GameObject	m_UIOpacity;
    public GameObject   m_BtnTurn;
    public GameObject   m_MovePad;
    public GameObject   m_PlayerHealth;
    public GameObject   m_BtnZooming;
    public GameObject   m_BtnCut;
    public GameObject   m_BtnMainWeapon;
    public GameObject   m_BtnSubWeapon;
    public GameObject m_BtnThrowWeapon;

    [SerializeField]
    UIToggle[] m_ToggleAimingScreen;

	/// <summary>
	/// Control the last drag began on; it outlives the drag so OnDragEnd can hand it to the
	/// selected-object pad.
	/// </summary>
	GameObject	m_TargetObj;
	/// <summary>
	/// Half-transparent copy shown while dragging; created in OnDrag, then destroyed and nulled in
	/// OnDragEnd.
	/// </summary>
	GameObject	m_CloneObj;

    [SerializeField]
	UISprite	m_SpriteBackground;
    [SerializeField]
	UISprite	m_SpriteMask;
    [SerializeField]
    UILabel m_LabelSave;

    /// <summary>
    /// Unsaved-edit flag; SetChanged keeps it in step with the asterisk on the save label.
    /// </summary>
    bool m_IsChanged = false;


    /// <summary>
    /// Default uniform scale per control key; written into the Init entries and passed along as the
    /// fallback when a control has no stored entry.
    /// </summary>
    Dictionary<string, float> m_ScaleMap;

    /// <summary>
    /// Default local position per control key; read only when a control's Init entry is missing or
    /// being created.
    /// </summary>
    Dictionary<string, Vector3> m_PositionMap;

	void Awake()
	{
		this.InitEventDelegate(this, "OnClick");
	}

	void Start()
	{
		Util.ArrangeBackground(m_SpriteBackground);
		Util.ArrangeBackground(m_SpriteMask);
	}

    /// <summary>
    /// Creates the map on first use and adds only absent keys, so running on every OnEnable never
    /// hits Dictionary.Add's duplicate-key exception. Every control read by InitPositionAll or
    /// ResetPositionAndAlpha needs an entry here, or indexing throws KeyNotFoundException.
    /// </summary>
    void InitPositionMap()
    {
        if (null == m_PositionMap)
        {
            m_PositionMap = new Dictionary<string, Vector3>();
        }

        if(!m_PositionMap.ContainsKey(InGameUI.Pad_Navigation))
            m_PositionMap.Add(InGameUI.Pad_Navigation, new Vector3(92, -92, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnZooming))
            m_PositionMap.Add(InGameUI.Pad_BtnZooming, new Vector3(-100, 70, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnJump))
            m_PositionMap.Add(InGameUI.Pad_BtnJump, new Vector3(60, 50, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnCrouch))
            m_PositionMap.Add(InGameUI.Pad_BtnCrouch, new Vector3(60, -70, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnTurn))
            m_PositionMap.Add(InGameUI.Pad_BtnTurn, new Vector3(-373, 51, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_MovePad))
            m_PositionMap.Add(InGameUI.Pad_MovePad, new Vector3(155, 159, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_PlayerHealth))
            m_PositionMap.Add(InGameUI.Pad_PlayerHealth, new Vector3(83, 48, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnFire))
            m_PositionMap.Add(InGameUI.Pad_BtnFire, new Vector3(228, 335, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnCut))
            m_PositionMap.Add(InGameUI.Pad_BtnCut, new Vector3(387, 411, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnMainWeapon))
            m_PositionMap.Add(InGameUI.Pad_BtnMainWeapon, new Vector3(-245, 50, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnSubWeapon))
            m_PositionMap.Add(InGameUI.Pad_BtnSubWeapon, new Vector3(-135, 50, 0));
        if (!m_PositionMap.ContainsKey(InGameUI.Pad_BtnThrowWeapon))
            m_PositionMap.Add(InGameUI.Pad_BtnThrowWeapon, new Vector3(-45f, 50f, 0f));
    }

    /// <summary>
    /// Same add-if-absent pattern as InitPositionMap; every control indexed by the Init, Reset and
    /// Load loops must have a scale here.
    /// </summary>
    void InitScaleMap()
    {
        if (null == m_ScaleMap)
        {
            m_ScaleMap = new Dictionary<string, float>();
        }

        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_Navigation))
            m_ScaleMap.Add(InGameUI.Pad_Navigation, 1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnCrouch))
            m_ScaleMap.Add(InGameUI.Pad_BtnCrouch, 0.7f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnJump))
            m_ScaleMap.Add(InGameUI.Pad_BtnJump, 1.1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnFire))
            m_ScaleMap.Add(InGameUI.Pad_BtnFire, 1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnTurn))
            m_ScaleMap.Add(InGameUI.Pad_BtnTurn, 1.1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_MovePad))
            m_ScaleMap.Add(InGameUI.Pad_MovePad, 1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_PlayerHealth))
            m_ScaleMap.Add(InGameUI.Pad_PlayerHealth, 1.2f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnZooming))
            m_ScaleMap.Add(InGameUI.Pad_BtnZooming, 1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnCut))
            m_ScaleMap.Add(InGameUI.Pad_BtnCut, 1.1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnMainWeapon))
            m_ScaleMap.Add(InGameUI.Pad_BtnMainWeapon, 1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnSubWeapon))
            m_ScaleMap.Add(InGameUI.Pad_BtnSubWeapon, 1f);
        if (!m_ScaleMap.ContainsKey(InGameUI.Pad_BtnThrowWeapon))
            m_ScaleMap.Add(InGameUI.Pad_BtnThrowWeapon, 1f);
    }

    /// <summary>
    /// Returns 1 for unknown keys, but assumes InitScaleMap has already created the map, as
    /// OnEnable does.
    /// </summary>
    public float GetScale(string InKey)
    {
        if (m_ScaleMap.ContainsKey(InKey))
            return m_ScaleMap[InKey];
        return 1f;
    }

    void OnEnable()
    {
        // The maps must be filled first, since the layout methods index them directly.
        InitAll();

        if (null != m_BtnFire && UIManager.Instance.GetUIPropertyPad())
        {
            UIManager.Instance.GetUIPropertyPad().OnClickProperty(m_BtnFire);
        }

        StartCoroutine(CoSetChange(false));
    }

    /// <summary>
    /// Waits one frame before setting the flag, so a SetChanged(true) issued during the rest of the
    /// enabling frame is overwritten and the popup opens showing no unsaved edits.
    /// </summary>
    IEnumerator CoSetChange(bool InChanged)
    {
        yield return null;

        SetChanged(InChanged);
    }

    /// <summary>
    /// The Pad_InitUIPosition flag is written only by InitPositionAll. Once it exists, the stored
    /// layout is loaded, and a control lacking a saved entry falls back through its Init entry to
    /// the map defaults. Without it, defaults are applied and saved immediately, so every control
    /// that has a panel gets a saved entry on first open.
    /// </summary>
    public void InitAll()
    {
        InitPositionMap();

        InitScaleMap();

        // UI 초기 상태를 저장해야 한다. - InitXXX
        if (PlayerPrefs.HasKey(InGameUI.Pad_InitUIPosition))
        {
            LoadPositionAll();
        }
        else
        {
            InitPositionAll();

            SavePositionAll();
        }
    }

    void OnDestroy()
	{
		m_SpriteBackground	= null;
		m_SpriteMask		= null;
        m_LabelSave = null;
	}

	void Update()
	{

	}

	void OnClick()
	{
		// Both the current button and the property pad must exist; without the property pad no
		// button here does anything, Save included.
		if(null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + this.name);
			return;
		}
		Logger.on("[OptionPopUpControlCustom] OnClick." + UIButton.current.name);

        if (null == UIManager.Instance.GetUIPropertyPad())
        {
            return;
        }

		switch(UIButton.current.name)
		{           
			case "SaveBtn":
				{
					OnSave();
				}
				break;
			case "ResetBtn":
				{
					// Restores defaults and marks the layout changed; the saved keys stay
					// untouched until Save is pressed.
					ResetPositionAll();

                    // Lets the property pad refresh itself from the restored values.
                    if (UIManager.Instance.GetUIPropertyPad())
                        UIManager.Instance.GetUIPropertyPad().ApplyValueToUI();
                }
                break;
			// Discards unsaved drags by reapplying the last saved layout; when the flag is absent,
			// defaults are applied and the Init entries written, but no saved entries.
			case "CancelBtn":
				{
                    // 최초의 상태로 돌린다.
                    if (PlayerPrefs.HasKey(InGameUI.Pad_InitUIPosition))
                    {
                        LoadPositionAll();
                    }
                    else
                    {
                        InitPositionAll();
                    }

					SetVisible(false);  
				}
				break;
		}
	}

	/// <summary>
	/// Called with the control being dragged. The original stays in place as the target, while a
	/// clone parented beside it, with identical local transform and its UIOpacity child hidden, is
	/// drawn at half alpha. Unity appends "(Clone)" to the copy's name, which is why OnDragEnd
	/// matches the move pad with Contains rather than equality.
	/// </summary>
	public void OnDrag(GameObject obj)
	{
		if(null == obj)
		{
			return;
		}

        m_TargetObj = obj;

        if (UIManager.Instance.GetUIPropertyPad())
        {
            UIManager.Instance.GetUIPropertyPad().OnClickProperty(obj);
        }

        m_CloneObj = GameObject.Instantiate(obj) as GameObject;
		if(null != m_CloneObj.transform.Find("UIOpacity"))
		{
			if(m_CloneObj.transform.Find("UIOpacity").gameObject.activeSelf)
			m_CloneObj.transform.Find("UIOpacity").gameObject.SetActive(false);
		}
		m_CloneObj.transform.SetParent( obj.transform.parent );
		m_CloneObj.transform.localPosition	= obj.transform.localPosition;
		m_CloneObj.transform.localRotation	= obj.transform.localRotation;
		m_CloneObj.transform.localScale		= obj.transform.localScale;

        UIPanel panel = Util.GetUIPanel(m_CloneObj);
        panel.alpha = 0.5f;

        Logger.on("-->" + m_CloneObj.name);

        // 조이스틱에 대한 옵션 저장
        if (OptionData.Instance.IsUsePadControl() && m_TargetObj.name == "MovePad")
        {
            // Uses world x, not local: a move pad at or left of world x = 0 turns the
            // aiming-screen option on, anything to the right turns it off. For example x = -0.3
            // gives true and x = 0.2 gives false.
            if (0 >= m_CloneObj.transform.position.x)
            {
                OptionData.Instance.SetAimingScreenPad(true);
            }
            else
            {
                OptionData.Instance.SetAimingScreenPad(false);
            }            
        }

        SetChanged(true);
    }

    /// <summary>
    /// Re-evaluates the aiming side from the clone's world x at drag end, before the clone is
    /// destroyed. The target is kept afterwards so the selected-object pad can mark it.
    /// </summary>
    public void OnDragEnd()
    {
        if (OptionData.Instance.IsUsePadControl() && null != m_CloneObj && m_CloneObj.name.Contains("MovePad"))
        {
            if (0 >= m_CloneObj.transform.position.x)
            {
                OptionData.Instance.SetAimingScreenPad(true);
            }
            else
            {
                OptionData.Instance.SetAimingScreenPad(false);
            }
        }
        Destroy(m_CloneObj);
        m_CloneObj = null;

        if (null != m_TargetObj && UIManager.Instance.GetUISelectedObjPad())
        {
            UIManager.Instance.GetUISelectedObjPad().SetTarget(m_TargetObj);
        }
    }


	/// <summary>
	/// Persists the layout and aiming option, then in a multiplayer scene asks the game menu to
	/// SetPositionAll so it picks up the new values, and finally clears the asterisk.
	/// </summary>
	void OnSave()
	{

		SavePositionAll();


        if (ClassSingleton<GameDocument>.Instance.GetScene() is SceneGameMulti)
        {
            UIManager.Instance.GetMenuGameMulti().SetPositionAll();
        }

        SetChanged(false);

    }

    /// <summary>
    /// Writes the Init entry with a fixed alpha of 0.75 and the given scale, then applies the same
    /// values to the control. Scale lands on the UIPanel's transform, which is where
    /// SavePositionAndAlpha reads it back. A control without a panel is skipped and nothing is
    /// written for it.
    /// </summary>
    void InitPositionAndAlpha(string InInitKeyName, GameObject InBtnObj, Vector3 InLocalPosition, float InScale)
    {
        if (null == InBtnObj || null == Util.GetUIPanel(InBtnObj))
            return;

        // UI 초기 값을 저장한다 - value 는 일단 고정
        PlayerPrefs.SetString(InInitKeyName, Util.GetStringUICustomValue(InLocalPosition, 0.75f, InScale));

        InBtnObj.transform.localPosition = InLocalPosition;
        Util.GetUIPanel(InBtnObj).alpha = 0.75f;

        Util.GetUIPanel(InBtnObj).transform.localScale = (Vector3.one * InScale);
    }

    /// <summary>
    /// Position and scale come straight from the two maps, so a key missing from either throws
    /// before the flag below is set.
    /// </summary>
    void InitPositionAll()
	{
        InitPositionAndAlpha("Init" + InGameUI.Pad_Navigation, m_Navigation, m_PositionMap[InGameUI.Pad_Navigation], m_ScaleMap[InGameUI.Pad_Navigation]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnZooming, m_BtnZooming, m_PositionMap[InGameUI.Pad_BtnZooming], m_ScaleMap[InGameUI.Pad_BtnZooming]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnJump, m_BtnJump, m_PositionMap[InGameUI.Pad_BtnJump], m_ScaleMap[InGameUI.Pad_BtnJump]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnCrouch, m_BtnCrouch, m_PositionMap[InGameUI.Pad_BtnCrouch], m_ScaleMap[InGameUI.Pad_BtnCrouch]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnTurn, m_BtnTurn, m_PositionMap[InGameUI.Pad_BtnTurn], m_ScaleMap[InGameUI.Pad_BtnTurn]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_MovePad, m_MovePad, m_PositionMap[InGameUI.Pad_MovePad], m_ScaleMap[InGameUI.Pad_MovePad]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_PlayerHealth, m_PlayerHealth, m_PositionMap[InGameUI.Pad_PlayerHealth], m_ScaleMap[InGameUI.Pad_PlayerHealth]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnFire, m_BtnFire, m_PositionMap[InGameUI.Pad_BtnFire], m_ScaleMap[InGameUI.Pad_BtnFire]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnCut, m_BtnCut, m_PositionMap[InGameUI.Pad_BtnCut], m_ScaleMap[InGameUI.Pad_BtnCut]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnMainWeapon, m_BtnMainWeapon, m_PositionMap[InGameUI.Pad_BtnMainWeapon], m_ScaleMap[InGameUI.Pad_BtnMainWeapon]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnSubWeapon, m_BtnSubWeapon, m_PositionMap[InGameUI.Pad_BtnSubWeapon], m_ScaleMap[InGameUI.Pad_BtnSubWeapon]);
        InitPositionAndAlpha("Init" + InGameUI.Pad_BtnThrowWeapon, m_BtnThrowWeapon, m_PositionMap[InGameUI.Pad_BtnThrowWeapon], m_ScaleMap[InGameUI.Pad_BtnThrowWeapon]);
            
        // ui 가 초기화 되었음을 저장해 둔다.
        PlayerPrefs.SetInt(InGameUI.Pad_InitUIPosition, 1);
    }

    /// <summary>
    /// Applies a control's Init entry. InInitKeyName must be "Init" plus the plain key: when no
    /// entry exists, Substring(4) strips those four characters to find the default position, e.g.
    /// "Init" + Pad_MovePad gives back Pad_MovePad, and the defaults are then written as a new Init
    /// entry.
    /// </summary>
    void ResetPositionAndAlpha(string InInitKeyName, GameObject InBtnObj, float InScale)
    {
        if (null == InBtnObj || null == Util.GetUIPanel(InBtnObj))
            return;

        if (PlayerPrefs.HasKey(InInitKeyName))
        {
            // Placeholders only; the out parameters always overwrite them.
            float alpha = 0.75f;
            float scale = 1f;

            // 위치, 투명도
            InBtnObj.transform.localPosition = Util.GetUICustomValueFromPlayerProps(InInitKeyName, out alpha, out scale);
            Util.GetUIPanel(InBtnObj).alpha = alpha;
            Vector3 scaleVec = new Vector3(scale, scale, scale);
            Util.GetUIPanel(InBtnObj).transform.localScale = scaleVec;
        }
        else
        {
            string keyName = InInitKeyName.Substring(4);
            
            InitPositionAndAlpha(InInitKeyName, InBtnObj, m_PositionMap[keyName], InScale);
        }
    }


    /// <summary>
    /// Restores every control from its Init entry and forces the aiming-screen option on,
    /// regardless of where the move pad's default lands. The change is marked, not saved.
    /// </summary>
    void ResetPositionAll()
	{
        ResetPositionAndAlpha("Init" + InGameUI.Pad_Navigation, m_Navigation, m_ScaleMap[InGameUI.Pad_Navigation]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnCrouch, m_BtnCrouch, m_ScaleMap[InGameUI.Pad_BtnCrouch]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnJump, m_BtnJump, m_ScaleMap[InGameUI.Pad_BtnJump]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnFire, m_BtnFire, m_ScaleMap[InGameUI.Pad_BtnFire]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnTurn, m_BtnTurn, m_ScaleMap[InGameUI.Pad_BtnTurn]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_MovePad, m_MovePad, m_ScaleMap[InGameUI.Pad_MovePad]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_PlayerHealth, m_PlayerHealth, m_ScaleMap[InGameUI.Pad_PlayerHealth]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnZooming, m_BtnZooming, m_ScaleMap[InGameUI.Pad_BtnZooming]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnCut, m_BtnCut, m_ScaleMap[InGameUI.Pad_BtnCut]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnMainWeapon, m_BtnMainWeapon, m_ScaleMap[InGameUI.Pad_BtnMainWeapon]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnSubWeapon, m_BtnSubWeapon, m_ScaleMap[InGameUI.Pad_BtnSubWeapon]);
        ResetPositionAndAlpha("Init" + InGameUI.Pad_BtnThrowWeapon, m_BtnThrowWeapon, m_ScaleMap[InGameUI.Pad_BtnThrowWeapon]);

        OptionData.Instance.SetAimingScreenPad(true);

        SetChanged(true);
    }

    /// <summary>
    /// Applies a control's saved entry, falling back to its Init entry and from there to map
    /// defaults, so a control with no saved entry still gets placed.
    /// </summary>
    void LoadPositionAndAlpha(string InKeyName, GameObject InBtnObj, float InScale)
    {
        if (null == InBtnObj || null == Util.GetUIPanel(InBtnObj))
            return;

        if (PlayerPrefs.HasKey(InKeyName))
        {
            float alpha = 0.75f;
            float scale = 1f;

            // 위치, 투명도
            InBtnObj.transform.localPosition = Util.GetUICustomValueFromPlayerProps(InKeyName, out alpha, out scale);
            Util.GetUIPanel(InBtnObj).alpha = alpha;
            Vector3 scaleVec = new Vector3(scale, scale, scale);
            Util.GetUIPanel(InBtnObj).transform.localScale = scaleVec;
        }
        else
        {
            ResetPositionAndAlpha("Init" + InKeyName, InBtnObj, InScale);
        }
    }

    void LoadPositionAll()
	{
        LoadPositionAndAlpha(InGameUI.Pad_Navigation, m_Navigation, m_ScaleMap[InGameUI.Pad_Navigation]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnCrouch, m_BtnCrouch, m_ScaleMap[InGameUI.Pad_BtnCrouch]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnJump, m_BtnJump, m_ScaleMap[InGameUI.Pad_BtnJump]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnFire, m_BtnFire, m_ScaleMap[InGameUI.Pad_BtnFire]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnTurn, m_BtnTurn, m_ScaleMap[InGameUI.Pad_BtnTurn]);
        LoadPositionAndAlpha(InGameUI.Pad_MovePad, m_MovePad, m_ScaleMap[InGameUI.Pad_MovePad]);
        LoadPositionAndAlpha(InGameUI.Pad_PlayerHealth, m_PlayerHealth, m_ScaleMap[InGameUI.Pad_PlayerHealth]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnZooming, m_BtnZooming, m_ScaleMap[InGameUI.Pad_BtnZooming]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnCut, m_BtnCut, m_ScaleMap[InGameUI.Pad_BtnCut]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnMainWeapon, m_BtnMainWeapon, m_ScaleMap[InGameUI.Pad_BtnMainWeapon]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnSubWeapon, m_BtnSubWeapon, m_ScaleMap[InGameUI.Pad_BtnSubWeapon]);
        LoadPositionAndAlpha(InGameUI.Pad_BtnThrowWeapon, m_BtnThrowWeapon, m_ScaleMap[InGameUI.Pad_BtnThrowWeapon]);
    }


    /// <summary>
    /// 개별 UI 위치와 투명도를 저장할 때 Scale은 Z 를 활용한다.
    /// </summary>
    void SavePositionAndAlpha(string InKeyName, GameObject InBtnObj)
    {
        if (null == InBtnObj || null == Util.GetUIPanel(InBtnObj))
            return;

        // Reads scale back from the panel transform's z alone, which round-trips only while scale
        // is uniform, as every method here that writes scale keeps it.
        PlayerPrefs.SetString(InKeyName, Util.GetStringUICustomValue(InBtnObj.transform.localPosition, Util.GetUIPanel(InBtnObj).alpha, Util.GetUIPanel(InBtnObj).transform.localScale.z));
    }


    /// <summary>
    /// Saves each control under its plain key, then derives the aiming-screen option from the move
    /// pad's world x (at or left of 0 means on) and persists OptionData.
    /// </summary>
    void SavePositionAll()
	{

        SavePositionAndAlpha(InGameUI.Pad_Navigation, m_Navigation);
        SavePositionAndAlpha(InGameUI.Pad_BtnCrouch, m_BtnCrouch);
        SavePositionAndAlpha(InGameUI.Pad_BtnJump, m_BtnJump);
        SavePositionAndAlpha(InGameUI.Pad_BtnFire, m_BtnFire);
        SavePositionAndAlpha(InGameUI.Pad_BtnTurn, m_BtnTurn);
        SavePositionAndAlpha(InGameUI.Pad_MovePad, m_MovePad);
        SavePositionAndAlpha(InGameUI.Pad_PlayerHealth, m_PlayerHealth);
        SavePositionAndAlpha(InGameUI.Pad_BtnZooming, m_BtnZooming);
        SavePositionAndAlpha(InGameUI.Pad_BtnCut, m_BtnCut);
        SavePositionAndAlpha(InGameUI.Pad_BtnMainWeapon, m_BtnMainWeapon);
        SavePositionAndAlpha(InGameUI.Pad_BtnSubWeapon, m_BtnSubWeapon);
        SavePositionAndAlpha(InGameUI.Pad_BtnThrowWeapon, m_BtnThrowWeapon);

        if (null != m_MovePad)
        {
            if (0 >= m_MovePad.transform.position.x)
            {
                OptionData.Instance.SetAimingScreenPad(true);
            }
            else
            {
                OptionData.Instance.SetAimingScreenPad(false);
            }
        }
        OptionData.Instance.Save();

        // 플레이중에 바꾸면 바로 적용되어야 한다.
        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        // When GetPlayer returns null the option is only stored, not applied.
        if(null != player)
        {
            player.SetAimingScreen(OptionData.Instance.GetAimingScreenPad());
        }
    }

    /// <summary>
    /// Rebuilds the label from the localized save text on every call, so repeated true calls still
    /// show a single asterisk.
    /// </summary>
    public void SetChanged(bool InChanged)
    {
        m_IsChanged = InChanged;

        if(null != m_LabelSave)
        {            
            m_LabelSave.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_CUSTOM_UI_SAVE);

            if(InChanged)
                    m_LabelSave.text += "*";
        }
    }

    bool IsChanged()
    {
        return m_IsChanged;
    }
}

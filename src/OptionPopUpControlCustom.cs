/*
 * Lets the player rearrange the in-game control buttons and the health display, and keeps each
 * element's local position, alpha and uniform scale in PlayerPrefs. Two sets of keys are used:
 * "Init" plus an InGameUI name holds the defaults built from the hard-coded position and scale
 * maps, and the bare name holds the player's saved layout, while InGameUI.InitUIPosition records
 * that the defaults were written. On enable the two maps are filled, InitAll loads the saved
 * layout or writes defaults and saves them, and the unsaved-changes flag is cleared a frame later.
 * Dragging, the toggles and the Save, Reset and Cancel buttons mark or clear that flag, which
 * shows as an asterisk on the save label. The left/right aiming-screen toggle pair is stored in
 * OptionData along with the layout.
 */
using OptionValue;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ピクチャー移動用画面
/// <summary>
public class OptionPopUpControlCustom : UIBase 
{
	/// <summary>
	/// ナビゲーション
	/// <summary>
    public GameObject m_Navigation;

	/// <summary>
	/// ナビゲーションゲームしゃがむボタン
	/// <summary>
	public GameObject m_BtnCrouch;

	/// <summary>
	/// ナビゲーションゲームジャンプボタン
	/// <summary>
	public GameObject m_BtnJump;

	/// <summary>
	/// ナビゲーションゲーム弾補充ボタン
	/// <summary>
	public GameObject m_BtnReload;

	/// <summary>
	/// 発射ボタン ※A
	/// <summary>
	public GameObject m_BtnFire;

	/// <summary>
	/// ナビゲーションゲーム投げるボタン
	/// <summary>
	public GameObject m_BtnGrenade;

	/// <summary>
	/// ナビゲーションゲーム UIOpacity
	/// <summary>
	public GameObject m_UIOpacity;

	/// <summary>
	/// スワップボタン
	/// <summary>
	public GameObject m_BtnSwap;

	/// <summary>
	/// 後進・方向転換ボタン
	/// <summary>
	public GameObject m_BtnTurn;

	/// <summary>
	/// プレイヤーの健康状態
	/// <summary>
	public GameObject m_PlayerHealth;

	/// <summary>
	/// ナビゲーションゲームポインタで動くボタン
	/// <summary>
	public GameObject m_BtnPointMove;

	/// <summary>
	/// ナビゲーションゲーム左ボタン
	/// <summary>
	public GameObject m_BtnLeft;

	/// <summary>
	/// ナビゲーションゲーム右ボタン
	/// <summary>
	public GameObject m_BtnRight;

	/// <summary>
	/// ナビゲーションゲーム後ろボタン
	/// <summary>
	public GameObject m_BtnBack;

	/// <summary>
	/// ズームボタン ※B
	/// <summary>
	public GameObject m_BtnZooming;

	/// <summary>
	/// カットインボタン ※X
	/// <summary>
	public GameObject m_BtnCut;

	/// <summary>
	/// 武器1ボタン ※Y
	/// <summary>
	public GameObject m_BtnMainWeapon;

	/// <summary>
	/// 武器2ボタン
	/// <summary>
	public GameObject m_BtnSubWeapon;

	/// <summary>
	/// 武器3ボタン
	/// <summary>
	public GameObject m_BtnThrowWeapon;

	/// <summary>
	/// 照準画面
	/// <summary>
	[SerializeField]
	private UIToggle[] m_ToggleAimingScreen;

	/// <summary>
	/// オブジェクト
	/// <summary>
	private GameObject m_TargetObj;

	/// <summary>
	/// クローン
	/// <summary>
	private GameObject m_CloneObj;

	/// <summary>
	/// 背景テクスチャー
	/// <summary>
	[SerializeField]
	private UISprite m_SpriteBackground;

    /// <summary>
    /// マスクのテクスチャー
    /// <summary>
	[SerializeField]
	private UISprite m_SpriteMask;

	/// <summary>
	/// セーブ状態
	/// <summary>
	[SerializeField]
    private UILabel m_LabelSave;

	/// <summary>
	/// 未保存の変更があるか
	/// <summary>
	private bool m_IsChanged;

	/// <summary>
	/// スケールの地図
	/// <summary>
	private Dictionary< string, float > m_ScaleMap;

	/// <summary>
	/// 位置の地図
	/// <summary>
	private Dictionary< string, Vector3 > m_PositionMap;


//--------------------------------------------------------------------------------
//	初期化
//--------------------------------------------------------------------------------
	/// <summary>
	/// 起動
	/// <summary>
	private void Awake()
	{
		// Passes the name of OnClick, below, to InitEventDelegate from UIBase; OnClick then reads
		// UIButton.current to tell which button fired.
		InitEventDelegate( this, "OnClick" );
	}

	/// <summary>
	/// スタート
	/// <summary>
	private void Start()
	{
		// Start runs once, after Awake and the first OnEnable, so both sprites are arranged after
		// the first layout load.
		Util.ArrangeBackground( m_SpriteBackground );
		Util.ArrangeBackground( m_SpriteMask );
	}

	/// <summary>
	/// 位置を初期化
	/// <summary>
	private void InitPositionMap()
	{
		// OnEnable calls this every time the object is enabled, so the map is created once and
		// then reused.
		if (( null == m_PositionMap ) )
		{
			m_PositionMap = new Dictionary<string, Vector3>();
		}

		// Each key is added only when absent, because Dictionary.Add throws on a duplicate key and
		// the second enable would otherwise fail. These are local positions in the button's parent
		// space; for example BtnJump starts at (90, 111, 0).
		if (( !m_PositionMap.ContainsKey( InGameUI.Navigation ) ) )
		{
			m_PositionMap.Add( InGameUI.Navigation, new Vector3( 92f, -92f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnZooming ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnZooming, new Vector3( -100f, 70f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnJump ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnJump, new Vector3( 90f, 111f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnCrouch ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnCrouch, new Vector3( 80f, -12f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnTurn ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnTurn, new Vector3( -373f, 51f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.PlayerHealth ) ) )
		{
			m_PositionMap.Add( InGameUI.PlayerHealth, new Vector3( 83f, 48f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnFire ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnFire, new Vector3( 246f, 352f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnPointMove ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnPointMove, new Vector3( 246f, 502f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnLeft ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnLeft, new Vector3( 146f, 234f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnRight ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnRight, new Vector3( 346f, 234f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnBack ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnBack, new Vector3( 246f, 200f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnCut ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnCut, new Vector3( 396f, 433f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnMainWeapon ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnMainWeapon, new Vector3( -245f, 50f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnSubWeapon ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnSubWeapon, new Vector3( -135f, 50f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnThrowWeapon ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnThrowWeapon, new Vector3( -45f, 50f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnReload ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnReload, new Vector3( -70f, 62f, 0f ) );
		}

		if (( !m_PositionMap.ContainsKey( InGameUI.BtnSwap ) ) )
		{
			m_PositionMap.Add( InGameUI.BtnSwap, new Vector3( -260f, 60f, 0f ) );
		}
	}

	/// <summary>
	/// スケールマップを初期化
	/// <summary>
	private void InitScaleMap()
	{
		// Built the same way as the position map: created once, and each key added only if missing
		// so that repeated enables don't throw.
		if (( null == m_ScaleMap ) )
		{
			m_ScaleMap = new Dictionary<string, float>();
		}

		// These become uniform scales; BtnPointMove at 1.5 is applied as localScale (1.5, 1.5,
		// 1.5) on the button's panel transform.
		if (( !m_ScaleMap.ContainsKey( InGameUI.Navigation ) ) )
		{
			m_ScaleMap.Add( InGameUI.Navigation, 1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnCrouch ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnCrouch, 0.7f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnJump ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnJump, 1.1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnReload ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnReload, 1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnFire ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnFire, 1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnSwap ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnSwap, 1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnTurn ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnTurn, 0.8f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.PlayerHealth ) ) )
		{
			m_ScaleMap.Add( InGameUI.PlayerHealth, 1.2f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnPointMove ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnPointMove, 1.5f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnLeft ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnLeft, 1.5f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnRight ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnRight, 1.5f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnBack ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnBack, 1.5f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnZooming ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnZooming, 1.5f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnCut ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnCut, 1.1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnMainWeapon ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnMainWeapon, 1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnSubWeapon ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnSubWeapon, 1f );
		}

		if (( !m_ScaleMap.ContainsKey( InGameUI.BtnThrowWeapon ) ) )
		{
			m_ScaleMap.Add( InGameUI.BtnThrowWeapon, 1f );
		}
	}

	/// <summary>
	/// スケールを取得する
	/// <summary>
	public float GetScale( string InKey )
	{
		// Returns 1 for any key that has no default scale in the map.
		if (( m_ScaleMap.ContainsKey( InKey ) ))
		{
			return m_ScaleMap[ InKey ];
		}

		return 1f;
	}


//--------------------------------------------------------------------------------
//	ゲームメソッド
//--------------------------------------------------------------------------------
	/// <summary>
//	有効に
	/// <summary>
	private void OnEnable()
	{
		// Both maps must be filled before InitAll, because InitPositionAll and LoadPositionAll
		// index them with [] and a missing key would throw KeyNotFoundException.
		InitPositionMap();
		InitScaleMap();

		InitAll();

		// Selects the fire button in the property panel as soon as the screen opens, so the panel
		// has an element to show.
		if (( ( null != m_BtnFire ) && ( null != UIManager.Instance.GetUIProperty() ) ))
		{
			UIManager.Instance.GetUIProperty().OnClickProperty( m_BtnFire );
		}

		// The clear is deferred by one frame so that the screen opens with no unsaved mark, even
		// if setup work in this frame flagged a change.
		StartCoroutine( CoSetChange( false ) );
	}

	/// <summary>
	/// 1フレーム待ってから変更状態を設定する
	/// <summary>
	/// <param name="InChanged">変更状態</param>
	private IEnumerator CoSetChange( bool InChanged )
	{
		// Waits one frame before applying the requested state.
		yield return null;
		SetChanged( InChanged );
	}

	/// <summary>
	/// 保存済みの位置をロード、なければ初期化して保存する
	/// <summary>
	public void InitAll()
	{
		// The flag is set by InitPositionAll, so this branch is taken on every open after the
		// first.
		if (( PlayerPrefs.HasKey( InGameUI.InitUIPosition ) ))
		{
			LoadPositionAll();
		}
		else
		{
			// On the first run the defaults are written under the "Init" keys and applied to the
			// buttons. SavePositionAll then copies those same values under the bare keys and also
			// stores the current aiming toggle state in OptionData.
			InitPositionAll();
			SavePositionAll();
		}
	}
	
	/// <summary>
	/// 破壊した時
	/// <summary>
	private void OnDestroy()
	{
		// After this, SetChanged finds m_LabelSave null and skips the label update.
		m_SpriteBackground = null;
		m_SpriteMask = null;
		m_LabelSave = null;
	}

	/// <summary>
	/// 更新
	/// <summary>
	private void Update()
	{
	}

	/// <summary>
	/// クッリック
	/// <summary>
	private void OnClick()
	{
		// OnClick only handles button clicks, so a call without a current button is logged and
		// ignored.
		if (( null == UIButton.current ))
		{
			Logger.on( "UIButton.current.null <- " + name );
			return;
		}

		Logger.on( "[OptionPopUpControlCustom] OnClick." + UIButton.current.name );

		// カスタム画面の設定対象がない場合
		if ( null == UIManager.Instance.GetUIProperty() )
		{
			return;
		}

		switch (( UIButton.current.name ))
		{
			// 保存
			case "SaveBtn":
				// Writes the layout, pushes it to the multiplayer menu when in that scene, and
				// clears the unsaved mark.
				OnSave();
				break;

			// 全てリセット
			case "ResetBtn":
				// Restores each element from its "Init" default and then refreshes the property
				// panel so it shows the restored values instead of the old ones.
				ResetPositionAll();

				if (( null != UIManager.Instance.GetUIProperty() ))
				{
					UIManager.Instance.GetUIProperty().ApplyValueToUI();
				}
				break;

			// 取り消し
			case "CancelBtn":
				// Discards unsaved drags by reloading the bare keys, or the defaults if none were
				// ever written. The changed flag is left as it is here and is cleared by the next
				// OnEnable.
				if (( PlayerPrefs.HasKey( InGameUI.InitUIPosition ) ))
				{
					LoadPositionAll();
				}
				else
				{
					InitPositionAll();
				}
				SetVisible( false );
				break;
		}
	}

	/// <summary>
	/// ドラッグする
	/// <summary>
	/// <param name="obj">ドラッグされたオブジェクト</param>
	public void OnDrag( GameObject obj )
	{
		// A null object is ignored, leaving the earlier target and clone as they were.
		if (( null == obj ))
		{
			return;
		}

		// Kept after the drag ends so that OnDragEnd can retarget the selection.
		m_TargetObj = obj;

		if (( null != UIManager.Instance.GetUIProperty() ))
		{
			UIManager.Instance.GetUIProperty().OnClickProperty( obj );
		}

		// ボタン複製
		m_CloneObj = Instantiate( obj );

		// The clone's UIOpacity child is hidden so the preview copy shows the button without it.
		if (( null != m_CloneObj.transform.Find( "UIOpacity" ) ) && ( m_CloneObj.transform.Find( "UIOpacity" ).gameObject.activeSelf ))
		{
			m_CloneObj.transform.Find( "UIOpacity" ).gameObject.SetActive( false );
		}

		// SetParent keeps the world pose, so the local position, rotation and scale are copied
		// next to make the clone sit exactly on the original inside the same parent.
		m_CloneObj.transform.SetParent( obj.transform.parent );
		m_CloneObj.transform.localPosition = obj.transform.localPosition;
		m_CloneObj.transform.localRotation = obj.transform.localRotation;
		m_CloneObj.transform.localScale = obj.transform.localScale;

		// A half-transparent copy stands out from the original, whose alpha is 0.75 by default.
		Util.GetUIPanel( m_CloneObj ).alpha = 0.5f;

		// Any drag counts as a change, even if the object ends up where it started.
		SetChanged( true );
	}

	/// <summary>
	/// ドラッグエンド
	/// <summary>
	public void OnDragEnd()
	{
		// Removes the ghost copy made in OnDrag and clears the reference so it is not reused.
		GameObject.Destroy( m_CloneObj );
		m_CloneObj = null;

		// UISelectedObjの照準は再計算を強制する
		if (( null != m_TargetObj ) && ( null != UIManager.Instance.GetUISelectedObj() ))
		{
			UIManager.Instance.GetUISelectedObj().SetTarget( m_TargetObj );
		}
	}

	/// <summary>
	/// セーブ
	/// <summary>
	private void OnSave()
	{
		// The layout is persisted before the multiplayer menu is told to reposition, so that step
		// works from the new values.
		SavePositionAll();

		// InGameUIのみ
		if (( GameDocument.Instance.GetScene() is SceneGameMulti ))
		{
			// Only when the current scene is SceneGameMulti, the multiplayer menu object from
			// UIManager gets SetPositionAll.
			UIManager.Instance.GetMenuGameMulti().SetPositionAll();
		}

		// Clearing the flag removes the asterisk from the save label.
		SetChanged( false );
	}

	/// <summary>
	/// 位置とアルファを初期化
	/// <summary>
	/// <param name="InInitKeyName">初期値キー名</param>
	/// <param name="InBtnObj">ボタンオブジェクト</param>
	/// <param name="InLocalPosition">ローカル位置</param>
	/// <param name="InScale">スケール</param>
	private void InitPositionAndAlpha( string InInitKeyName, GameObject InBtnObj, Vector3 InLocalPosition, float InScale  )
	{
		// A missing button or panel is skipped, so no "Init" key is written for it and later loads
		// fall back to defaults again.
		if (( null == InBtnObj ) || ( null == Util.GetUIPanel( InBtnObj ) ))
		{
			// もとの状態では生成されないことが稀にある
			return;
		}

		// The default string always records an alpha of 0.75, whatever the panel currently shows.
		PlayerPrefs.SetString( InInitKeyName, Util.GetStringUICustomValue( InLocalPosition, 0.75f, InScale ) );

		InBtnObj.transform.localPosition = InLocalPosition;

		Util.GetUIPanel( InBtnObj ).alpha = 0.75f;
		// Scale is applied to the transform of the panel from Util.GetUIPanel and set equal on all
		// three axes; SavePositionAndAlpha depends on that when it reads only z.
		Util.GetUIPanel( InBtnObj ).transform.localScale = Vector3.one * InScale;
	}

	/// <summary>
	/// 全ての位置を初期化
	/// <summary>
	private void InitPositionAll()
	{
		// Every element gets the key "Init" plus its InGameUI name, so InGameUI.BtnJump is stored
		// under "Init" + InGameUI.BtnJump. Each call both writes the default to PlayerPrefs and
		// moves the button.
		InitPositionAndAlpha( "Init" + InGameUI.Navigation, m_Navigation, m_PositionMap[ InGameUI.Navigation ], m_ScaleMap[ InGameUI.Navigation ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnZooming, m_BtnZooming, m_PositionMap[ InGameUI.BtnZooming ], m_ScaleMap[ InGameUI.BtnZooming ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnJump, m_BtnJump, m_PositionMap[ InGameUI.BtnJump ], m_ScaleMap[ InGameUI.BtnJump ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnCrouch, m_BtnCrouch, m_PositionMap[ InGameUI.BtnCrouch ], m_ScaleMap[ InGameUI.BtnCrouch ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnTurn, m_BtnTurn, m_PositionMap[ InGameUI.BtnTurn ], m_ScaleMap[ InGameUI.BtnTurn ] );
		InitPositionAndAlpha( "Init" + InGameUI.PlayerHealth, m_PlayerHealth, m_PositionMap[ InGameUI.PlayerHealth ], m_ScaleMap[ InGameUI.PlayerHealth ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnFire, m_BtnFire, m_PositionMap[ InGameUI.BtnFire ], m_ScaleMap[ InGameUI.BtnFire ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnPointMove, m_BtnPointMove, m_PositionMap[ InGameUI.BtnPointMove ], m_ScaleMap[ InGameUI.BtnPointMove ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnLeft, m_BtnLeft, m_PositionMap[ InGameUI.BtnLeft ], m_ScaleMap[ InGameUI.BtnLeft ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnRight, m_BtnRight, m_PositionMap[ InGameUI.BtnRight ], m_ScaleMap[ InGameUI.BtnRight ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnBack, m_BtnBack, m_PositionMap[ InGameUI.BtnBack ], m_ScaleMap[ InGameUI.BtnBack ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnCut, m_BtnCut, m_PositionMap[ InGameUI.BtnCut ], m_ScaleMap[ InGameUI.BtnCut ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnMainWeapon, m_BtnMainWeapon, m_PositionMap[ InGameUI.BtnMainWeapon ], m_ScaleMap[ InGameUI.BtnMainWeapon ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnSubWeapon, m_BtnSubWeapon, m_PositionMap[ InGameUI.BtnSubWeapon ], m_ScaleMap[ InGameUI.BtnSubWeapon ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnThrowWeapon, m_BtnThrowWeapon, m_PositionMap[ InGameUI.BtnThrowWeapon ], m_ScaleMap[ InGameUI.BtnThrowWeapon ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnReload, m_BtnReload, m_PositionMap[ InGameUI.BtnReload ], m_ScaleMap[ InGameUI.BtnReload ] );
		InitPositionAndAlpha( "Init" + InGameUI.BtnSwap, m_BtnSwap, m_PositionMap[ InGameUI.BtnSwap ], m_ScaleMap[ InGameUI.BtnSwap ] );
		
		// Set only after every default is written; InitAll and Cancel then load the saved layout
		// instead of rebuilding defaults.
		PlayerPrefs.SetInt( InGameUI.InitUIPosition, 1 );
	}

	/// <summary>
	/// 位置とアルファをリセット
	/// <summary>
	/// <param name="InInitKeyName">初期値キー名</param>
	/// <param name="InBtnObj">ボタンオブジェクト</param>
	/// <param name="InScale">スケール</param>
	private void ResetPositionAndAlpha( string InInitKeyName, GameObject InBtnObj, float InScale )
	{
		// Skips elements whose button or panel is missing, the same rule used by the other
		// per-element methods.
		if (( null == InBtnObj ) || ( null == Util.GetUIPanel( InBtnObj ) ))
		{
			// もとの状態では生成されないことが稀にある
			return;
		}

		if (( PlayerPrefs.HasKey( InInitKeyName ) ))
		{
			float fAlpha = 0.75f;
			float fScale = 1f;

			// C# requires the callee to assign out parameters, so alpha and scale come from the
			// stored string and the 0.75 and 1 initial values never reach the panel.
			InBtnObj.transform.localPosition = Util.GetUICustomValueFromPlayerProps( InInitKeyName, out fAlpha, out fScale );
			Util.GetUIPanel( InBtnObj ).alpha = fAlpha;

			Vector3 scale = new Vector3( fScale, fScale, fScale );
			Util.GetUIPanel( InBtnObj ).transform.localScale = scale;
		}
		else
		{
			// デフォルトのスケールを使う
			// 文字数的に切り捨て
			string keyName = InInitKeyName.Substring( 4 );
			// Drops the leading "Init" to get the map key; "Init" + InGameUI.BtnCut gives back
			// InGameUI.BtnCut, which must exist in m_PositionMap. This branch writes the default
			// key, so the next reset takes the first branch.
			InitPositionAndAlpha( InInitKeyName, InBtnObj, m_PositionMap[ keyName ], InScale );
		}
	}

	/// <summary>
	/// 全ての位置をリセット
	/// <summary>
	private void ResetPositionAll()
	{
		ResetPositionAndAlpha( "Init" + InGameUI.Navigation, m_Navigation, m_ScaleMap[ InGameUI.Navigation ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnCrouch, m_BtnCrouch, m_ScaleMap[ InGameUI.BtnCrouch ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnJump, m_BtnJump, m_ScaleMap[ InGameUI.BtnJump ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnReload, m_BtnReload, m_ScaleMap[ InGameUI.BtnReload ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnFire, m_BtnFire, m_ScaleMap[ InGameUI.BtnFire ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnSwap, m_BtnSwap, m_ScaleMap[ InGameUI.BtnSwap ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnTurn, m_BtnTurn, m_ScaleMap[ InGameUI.BtnTurn ] );
		ResetPositionAndAlpha( "Init" + InGameUI.PlayerHealth, m_PlayerHealth, m_ScaleMap[ InGameUI.PlayerHealth ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnPointMove, m_BtnPointMove, m_ScaleMap[ InGameUI.BtnPointMove ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnLeft, m_BtnLeft, m_ScaleMap[ InGameUI.BtnLeft ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnRight, m_BtnRight, m_ScaleMap[ InGameUI.BtnRight ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnBack, m_BtnBack, m_ScaleMap[ InGameUI.BtnBack ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnZooming, m_BtnZooming, m_ScaleMap[ InGameUI.BtnZooming ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnCut, m_BtnCut, m_ScaleMap[ InGameUI.BtnCut ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnMainWeapon, m_BtnMainWeapon, m_ScaleMap[ InGameUI.BtnMainWeapon ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnSubWeapon, m_BtnSubWeapon, m_ScaleMap[ InGameUI.BtnSubWeapon ] );
		ResetPositionAndAlpha( "Init" + InGameUI.BtnThrowWeapon, m_BtnThrowWeapon, m_ScaleMap[ InGameUI.BtnThrowWeapon ] );

		// Reset always puts the aiming screen back on the left toggle.
		m_ToggleAimingScreen[ (int)EAimingScreen.left ].Set( true, true );
		
		// Reset changes only the screen and not the saved bare keys, so it is marked unsaved until
		// Save is pressed.
		SetChanged( true );
	}

	/// <summary>
	/// 位置とアルファをロード
	/// <summary>
	/// <param name="InKeyName">キー名</param>
	/// <param name="InBtnObj">ボタンオブジェクト</param>
	/// <param name="InScale">スケール</param>
	private void LoadPositionAndAlpha( string InKeyName, GameObject InBtnObj, float InScale )
	{
		if (( null == InBtnObj ) || ( null == Util.GetUIPanel( InBtnObj ) ))
		{
			// もとの状態では生成されないことが稀にある
			return;
		}

		// Reads the player's saved value under the bare key.
		if (( PlayerPrefs.HasKey( InKeyName ) ))
		{
			float fAlpha = 0.75f;
			float fScale = 1f;

			// Alpha and scale come from the stored string through the out parameters.
			InBtnObj.transform.localPosition = Util.GetUICustomValueFromPlayerProps( InKeyName, out fAlpha, out fScale );
			Util.GetUIPanel( InBtnObj ).alpha = fAlpha;

			Vector3 scale = new Vector3( fScale, fScale, fScale );
			Util.GetUIPanel( InBtnObj ).transform.localScale = scale;
		}
		else
		{
			// デフォルトのスケールを使う
			ResetPositionAndAlpha( "Init" + InKeyName, InBtnObj, InScale);
		}
	}

	/// <summary>
	/// 全ての位置をロード
	/// <summary>
	private void LoadPositionAll()
	{
		LoadPositionAndAlpha( InGameUI.Navigation, m_Navigation, m_ScaleMap[ InGameUI.Navigation ] );
		LoadPositionAndAlpha( InGameUI.BtnCrouch, m_BtnCrouch, m_ScaleMap[ InGameUI.BtnCrouch ] );
		LoadPositionAndAlpha( InGameUI.BtnJump, m_BtnJump, m_ScaleMap[ InGameUI.BtnJump ] );
		LoadPositionAndAlpha( InGameUI.BtnReload, m_BtnReload, m_ScaleMap[ InGameUI.BtnReload ] );
		LoadPositionAndAlpha( InGameUI.BtnFire, m_BtnFire, m_ScaleMap[ InGameUI.BtnFire ] );
		LoadPositionAndAlpha( InGameUI.BtnSwap, m_BtnSwap, m_ScaleMap[ InGameUI.BtnSwap ] );
		LoadPositionAndAlpha( InGameUI.BtnTurn, m_BtnTurn, m_ScaleMap[ InGameUI.BtnTurn ] );
		LoadPositionAndAlpha( InGameUI.PlayerHealth, m_PlayerHealth, m_ScaleMap[ InGameUI.PlayerHealth ] );
		LoadPositionAndAlpha( InGameUI.BtnPointMove, m_BtnPointMove, m_ScaleMap[ InGameUI.BtnPointMove ] );
		LoadPositionAndAlpha( InGameUI.BtnLeft, m_BtnLeft, m_ScaleMap[ InGameUI.BtnLeft ] );
		LoadPositionAndAlpha( InGameUI.BtnRight, m_BtnRight, m_ScaleMap[ InGameUI.BtnRight ] );
		LoadPositionAndAlpha( InGameUI.BtnBack, m_BtnBack, m_ScaleMap[ InGameUI.BtnBack ] );
		LoadPositionAndAlpha( InGameUI.BtnZooming, m_BtnZooming, m_ScaleMap[ InGameUI.BtnZooming ] );
		LoadPositionAndAlpha( InGameUI.BtnCut, m_BtnCut, m_ScaleMap[ InGameUI.BtnCut ] );
		LoadPositionAndAlpha( InGameUI.BtnMainWeapon, m_BtnMainWeapon, m_ScaleMap[ InGameUI.BtnMainWeapon ] );
		LoadPositionAndAlpha( InGameUI.BtnSubWeapon, m_BtnSubWeapon, m_ScaleMap[ InGameUI.BtnSubWeapon ] );
		LoadPositionAndAlpha( InGameUI.BtnThrowWeapon, m_BtnThrowWeapon, m_ScaleMap[ InGameUI.BtnThrowWeapon ] );

		// コルーチンを使った遅延呼び出し。
		if (( isActiveAndEnabled ))
		{
			StartCoroutine(CoToggleAimingScreen());
		}
	}

	/// <summary>
	/// 1フレーム待ってから照準画面のトグルを設定する
	/// <summary>
	private IEnumerator CoToggleAimingScreen()
	{
		// The toggle is set one frame later rather than during the load.
		yield return null;

		// Makes sure the array exists and is long enough for EAimingScreen.right before indexing
		// it.
		if (( null != m_ToggleAimingScreen ) && ( ( int )EAimingScreen.right < m_ToggleAimingScreen.Length ))
		{
			// True selects the right toggle and false the left, the reverse of the mapping used
			// when saving.
			bool result = OptionData.Instance.GetAimingScreen();
			if (( result ))
			{
				m_ToggleAimingScreen[ (int)EAimingScreen.right ].Set( true, true );
			}
			else
			{
				m_ToggleAimingScreen[ (int)EAimingScreen.left ].Set( true, true );
			}
		}
	}

	/// <summary>
	/// 位置とアルファをセーブ
	/// <summary>
	/// <param name="InKeyName">キー名</param>
	/// <param name="InBtnObj">ボタンオブジェクト</param>
	private void SavePositionAndAlpha( string InKeyName, GameObject InBtnObj )
	{
		if (( null == InBtnObj ) || ( null == Util.GetUIPanel( InBtnObj ) ))
		{
			// もとの状態では生成されないことが稀にある
			return;
		}

		// Scale is read from z alone, because every method here writes the panel's scale equally
		// on all axes; for example (1.1, 1.1, 1.1) is saved as 1.1.
		string val = Util.GetStringUICustomValue( InBtnObj.transform.localPosition, Util.GetUIPanel( InBtnObj ).alpha, Util.GetUIPanel( InBtnObj ).transform.localScale.z );
		PlayerPrefs.SetString( InKeyName, val );
	}

	/// <summary>
	/// 全ての位置をセーブ
	/// <summary>
	private void SavePositionAll()
	{
		// Writes only the bare keys and never the "Init" defaults, so Reset can still restore the
		// defaults after a save.
		SavePositionAndAlpha( InGameUI.Navigation, m_Navigation );
		SavePositionAndAlpha( InGameUI.BtnCrouch, m_BtnCrouch );
		SavePositionAndAlpha( InGameUI.BtnJump, m_BtnJump );
		SavePositionAndAlpha( InGameUI.BtnReload, m_BtnReload );
		SavePositionAndAlpha( InGameUI.BtnFire, m_BtnFire );
		SavePositionAndAlpha( InGameUI.BtnSwap, m_BtnSwap );
		SavePositionAndAlpha( InGameUI.BtnTurn, m_BtnTurn );
		SavePositionAndAlpha( InGameUI.PlayerHealth, m_PlayerHealth );
		SavePositionAndAlpha( InGameUI.BtnPointMove, m_BtnPointMove );
		SavePositionAndAlpha( InGameUI.BtnLeft, m_BtnLeft );
		SavePositionAndAlpha( InGameUI.BtnRight, m_BtnRight );
		SavePositionAndAlpha( InGameUI.BtnBack, m_BtnBack );
		SavePositionAndAlpha( InGameUI.BtnZooming, m_BtnZooming );
		SavePositionAndAlpha( InGameUI.BtnCut, m_BtnCut );
		SavePositionAndAlpha( InGameUI.BtnMainWeapon, m_BtnMainWeapon );
		SavePositionAndAlpha( InGameUI.BtnSubWeapon, m_BtnSubWeapon );
		SavePositionAndAlpha( InGameUI.BtnThrowWeapon, m_BtnThrowWeapon );


		// The aiming preference is saved only when the toggle array exists and is long enough to
		// index EAimingScreen.right.
		if (( null != m_ToggleAimingScreen ) && ( ( int )EAimingScreen.right < m_ToggleAimingScreen.Length ))
		{
			// The stored flag is the negation of the left toggle: left checked stores false, and
			// anything else stores true, which CoToggleAimingScreen maps back to the right toggle.
			OptionData.Instance.SetAimingScreen( !m_ToggleAimingScreen[ (int)EAimingScreen.left ].value );

			// オプションデータを保存
			OptionData.Instance.Save();

			// ゲーム中はPlayerにも適用しておく
			Player _player = GameDocument.Instance.GetPlayer();
			// GetPlayer can return null, for example outside gameplay; in that case only
			// OptionData is updated.
			if (( null != _player ))
			{
				_player.SetAimingScreen( !m_ToggleAimingScreen[ (int)EAimingScreen.left ].value );
			}
		}
	}

	/// <summary>
	/// チェンジド状態を設定する
	/// <summary>
	/// <param name="InChanged">変更状態</param>
	public void SetChanged( bool InChanged )
	{
		// The flag is stored even when the label is missing.
		m_IsChanged = InChanged;

		if (( null != m_LabelSave ))
		{
			// The label text is rebuilt from the localized string on each call, so the asterisk
			// never stacks; a base text "Save" becomes "Save*" when changed.
			m_LabelSave.text = LanguageManager.Instance.Get( ETextCode.CN_CUSTOM_UI_SAVE );
			if (( InChanged ))
			{
				m_LabelSave.text += "*";
			}
		}
	}

	/// <summary>
	/// 変更されているか
	/// </summary>
	/// <returns>変更状態</returns>
	private bool IsChanged()
	{
		return m_IsChanged;
	}

	/// <summary>
	/// 画面切り替えを左にする
	/// </summary>
	public void OnToggleLeftAimScreen()
	{
		// Only reacts when called from a toggle event, so direct calls do nothing. The chosen side
		// is read from the toggles later, at save time.
		if (( null == UIToggle.current ))
		{
			return;
		}

		SetChanged( true );
	}

	/// <summary>
	/// 画面切り替えを右にする
	/// </summary>
	public void OnToggleRightAimScreen()
	{
		// Same as the left handler: it only marks the screen changed, and the right side is taken
		// as "not left" when saving.
		if (( null == UIToggle.current ))
		{
			return;
		}

		SetChanged( true );
	}
}

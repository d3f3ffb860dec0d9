/*
 * Holds the player's settings and moves them to and from UnityEngine.PlayerPrefs: sound volumes
 * and toggles, aim sensitivities, control and display flags, a frame-rate level and PC key
 * bindings. They live in one lazily created shared instance. The first read of Instance builds the
 * key name table and the default bindings, and then Load overwrites fields and bindings with any
 * stored values, so a default survives only for keys never saved. Setters change memory only, and
 * nothing reaches PlayerPrefs until Save runs. Each PCKeyboard action is bound to a KeyData looked
 * up by its display name, and that name is also what Save stores for the action.
 */
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////

public class OptionData
{
	/// <summary>
	/// Created on first access to Instance. The constructor is public, but a separately constructed
	/// OptionData never runs the private Init, so its key name table and bindings stay empty.
	/// </summary>
	private static OptionData m_Instance = null;

	/// <summary>
	/// Sensitivities hold the raw stored value. The Get...Sensitivity methods turn it into the
	/// value used in play, while the Get...SensitivityValue methods return it as stored.
	/// </summary>
	private float CameraSensitivity { get; set; }
	private float MicroSensitivity { get; set; }
	private float SniperSensitivity { get; set; }
	private float UpDownSensitivity { get; set; }

	private float FXSoundVolume { get; set; }
	private float BGMSoundVolume { get; set; }
	private bool bVibration;
	private bool bPlayBGMSound = true;
	private bool bPlayFXSound = true;
	private bool bPush = true;

	private bool UsePadControl;

	private bool bAimingCorrection = true;
	private bool bGunCarry = true;

	/// <summary>
	/// Neither Load nor Save reads or writes this flag, so it is true in every new instance until
	/// SetEnabledBlood changes it.
	/// </summary>
	private bool bBlood = true;

	private bool AimingScreen = true;
	private bool AimingScreenPad = true;

	/// <summary>
	/// Frame-rate level. GetCameraSensitivity treats 1 and 2 specially and treats any other value
	/// as the base case; the default is 2 both here and in Load.
	/// </summary>
	private int FrameRateHigh = 2;

	/// <summary>
	/// Maps every display name from ArrangeName to its KeyData and is filled once by InitKeyData;
	/// the first key code that yields a name owns that name.
	/// </summary>
	private Dictionary<string, KeyData> m_KeyDatas = new Dictionary<string, KeyData>();
	/// <summary>
	/// Current binding of each action. ChangeKeyboard, SetKeyboard and the replace path in
	/// LoadKeyboard can only alter actions already present here.
	/// </summary>
	private Dictionary<PCKeyboard, KeyData> m_Keyboard = new Dictionary<PCKeyboard, KeyData>();


	public OptionData()
	{ }

	public static OptionData Instance
	{
		get
		{
			// Init must run before Load. LoadKeyboard resolves stored names through the table that
			// InitKeyboard builds, and stored bindings must replace the defaults it adds.
			if ( m_Instance == null ) {
				m_Instance = new OptionData();
				if ( m_Instance == null ) {
					Logger.onError( "failed to new OptionData" );
				} else {
					m_Instance.Init();
					m_Instance.Load();
				}
			}

			return m_Instance;
		}
	}


	private void Init()
	{
		InitKeyboard();
	}


	public void Load()
	{
		// Each read falls back to the given default when the key is absent: volumes to 1.0, micro
		// sensitivity to 0.0 and the other three sensitivities to 0.49.
		FXSoundVolume = UnityEngine.PlayerPrefs.GetFloat( PlayerPrefsProp.FXSoundVolume, 1.0f );
		BGMSoundVolume = UnityEngine.PlayerPrefs.GetFloat( PlayerPrefsProp.BGMSoundVolume, 1.0f );

		CameraSensitivity = UnityEngine.PlayerPrefs.GetFloat( PlayerPrefsProp.CameraSensivity, 0.49f );
		MicroSensitivity = UnityEngine.PlayerPrefs.GetFloat( PlayerPrefsProp.MicroSensivity, 0.0f );
		SniperSensitivity = UnityEngine.PlayerPrefs.GetFloat( PlayerPrefsProp.SniperSensivity, 0.49f );
		UpDownSensitivity = UnityEngine.PlayerPrefs.GetFloat( PlayerPrefsProp.UpDownSensivity, 0.49f );

		// Booleans are stored as ints, and Convert.ToBoolean turns any nonzero value into true and
		// 0 into false.
		bPlayBGMSound = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.PlayBGMSound, 1 ) );
		bPlayFXSound = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.PlayFXSound, 1 ) );

		bVibration = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.Vibration, 0 ) );

		bPush = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.Push, 1 ) );

		bAimingCorrection = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.AimingCorrection, 1 ) );
		bGunCarry = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.GunCarry, 1 ) );

		AimingScreen = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.AimingScreen, 1 ) );
		AimingScreenPad = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.AimingScreenPad, 1 ) );

		UsePadControl = Convert.ToBoolean( UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.UsePadControl, 0 ) );

		FrameRateHigh = UnityEngine.PlayerPrefs.GetInt( PlayerPrefsProp.FrameRateHigh, 2 );

		// Runs last so that stored bindings override the defaults already in m_Keyboard.
		LoadKeyboard();
	}


	public void Save()
	{
		UnityEngine.PlayerPrefs.SetFloat( PlayerPrefsProp.FXSoundVolume, FXSoundVolume );
		UnityEngine.PlayerPrefs.SetFloat( PlayerPrefsProp.BGMSoundVolume, BGMSoundVolume );

		UnityEngine.PlayerPrefs.SetFloat( PlayerPrefsProp.CameraSensivity, CameraSensitivity );
		UnityEngine.PlayerPrefs.SetFloat( PlayerPrefsProp.MicroSensivity, MicroSensitivity );
		UnityEngine.PlayerPrefs.SetFloat( PlayerPrefsProp.SniperSensivity, SniperSensitivity );
		UnityEngine.PlayerPrefs.SetFloat( PlayerPrefsProp.UpDownSensivity, UpDownSensitivity );

		// Convert.ToInt32 writes true as 1 and false as 0, which matches how Load reads them back.
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.PlayBGMSound, Convert.ToInt32( bPlayBGMSound ) );
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.PlayFXSound, Convert.ToInt32( bPlayFXSound ) );

		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.Vibration, Convert.ToInt32( bVibration ) );

		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.Push, Convert.ToInt32( bPush ) );

		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.AimingCorrection, Convert.ToInt32( bAimingCorrection ) );
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.GunCarry, Convert.ToInt32( bGunCarry ) );
				
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.AimingScreen, Convert.ToInt32( AimingScreen ) );
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.AimingScreenPad, Convert.ToInt32( AimingScreenPad ) );

		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.UsePadControl, Convert.ToInt32( UsePadControl ) );
	
		UnityEngine.PlayerPrefs.SetInt( PlayerPrefsProp.FrameRateHigh, FrameRateHigh );

		// Writes an entry only for actions present in m_Keyboard.
		SaveKeyboard();
	}


	void OnDestroy()
	{
		Save();
	}


	public float GetCameraSensitivity()
	{
		// The multiplier comes from the frame-rate level: 1 gives 1.75, 2 gives 2.0 and anything
		// else keeps 1.0.
		float frameRateValue = 1.000f;

		if(this.GetFrameRateHigh() == 1)
		{
			frameRateValue = 1.75f;
		}
		else if(this.GetFrameRateHigh() == 2)
		{
			frameRateValue = 2.0f;
		}

		// Result is (base + scale * stored) * multiplier, where base and scale are the
		// "CameraSensivity" values ControlManager returns for index 0 and index 1. For example,
		// stored 0.49 at level 2 gives (base + 0.49 * scale) * 2.
		return ( ControlManager.Instance.Get<float>( "CameraSensivity", 0 ) + ( ControlManager.Instance.Get<float>( "CameraSensivity", 1 ) * CameraSensitivity ) ) * frameRateValue;
	}

	public float GetCameraSensitivityValue()
	{
		return CameraSensitivity;
	}

	public void SetCameraSensitivity( float InSensivity )
	{
		// Stored as given with no clamping, unlike the volumes.
		CameraSensitivity = InSensivity;
	}


	public float GetMicroSensitivity()
	{
		// Same base-plus-scale mapping as the camera value but with no frame-rate multiplier. At
		// the default stored value of 0.0 it returns just the index 0 value.
		return ControlManager.Instance.Get<float>( "MicroSensivity", 0 ) + ( ControlManager.Instance.Get<float>( "MicroSensivity", 1 ) * MicroSensitivity );
	}

	public float GetMicroSensitivityValue()
	{
		return MicroSensitivity;
	}

	public void SetMicroSensitivity( float InSensivity )
	{
		MicroSensitivity = InSensivity;
	}


	public float GetSniperSensitivity()
	{
		return ControlManager.Instance.Get<float>( "SniperSensivity", 0 ) + ( ControlManager.Instance.Get<float>( "SniperSensivity", 1 ) * SniperSensitivity );
	}

	public float GetSniperSensitivityValue()
	{
		return SniperSensitivity;
	}

	public void SetSniperSensitivity( float InSensivity )
	{
		SniperSensitivity = InSensivity;
	}


	public float GetUpDownSensitivity()
	{
		return ControlManager.Instance.Get<float>( "UpDownSensivity", 0 ) + ( ControlManager.Instance.Get<float>( "UpDownSensivity", 1 ) * UpDownSensitivity );
	}

	public float GetUpDownSensitivityValue()
	{
		return UpDownSensitivity;
	}

	public void SetUpDownSensitivity( float InSensivity )
	{
		UpDownSensitivity = InSensivity;
	}


	public float GetFXSoundVolume()
	{
		return FXSoundVolume;
	}

	public void SetFXSoundVolume( float InVolume )
	{
		// Clamped to 0..1, so 1.3 is kept as 1.0 and -0.2 as 0.0.
		FXSoundVolume = UnityEngine.Mathf.Clamp( InVolume, 0.0f, 1.0f );
	}


	public float GetBGMSoundVolume()
	{
		return BGMSoundVolume;
	}

	public void SetBGMSoundVolume( float InVolume )
	{
		BGMSoundVolume = UnityEngine.Mathf.Clamp( InVolume, 0.0f, 1.0f );

		// The new volume is pushed to the scene immediately only when GetScene yields one;
		// otherwise only the field changes.
		if ( ClassSingleton<GameDocument>.Instance.GetScene() ) {
			ClassSingleton<GameDocument>.Instance.GetScene().SetBGMVolume( BGMSoundVolume );
		}
	}

	public void SetPlayBGMSound( bool state )
	{
		// Returning early on an unchanged state keeps PlayBGM from being called when nothing
		// changed.
		if ( bPlayBGMSound == state ) {
			return;
		}

		bPlayBGMSound = state;
		if ( ClassSingleton<GameDocument>.Instance.GetScene() ) {
			// Called after the field is updated, for either new state.
			ClassSingleton<GameDocument>.Instance.GetScene().PlayBGM();
		}
	}

	public bool GetPlayBGMSound()
	{
		return bPlayBGMSound;
	}


	public void SetPlayFXSound( bool state )
	{
		bPlayFXSound = state;
	}

	public bool GetPlayFXSound()
	{
		return bPlayFXSound;
	}


	public void SetVibration( bool state )
	{
		bVibration = state;
	}

	public bool GetVibration()
	{
		return bVibration;
	}


	public void SetPush( bool state )
	{
		bPush = state;
	}

	public bool GetPush()
	{
		return bPush;
	}


	public void SetAimingCorrection( bool state )
	{
		bAimingCorrection = state;
	}

	public bool GetAimingCorrection()
	{
		return bAimingCorrection;
	}


	public void SetGunCarry( bool state )
	{
		bGunCarry = state;
	}

	public bool GetGunCarry()
	{
		return bGunCarry;
	}


	public void SetEnabledBlood( bool state )
	{
		bBlood = state;
	}

	public bool IsEnabledBlood()
	{
		return bBlood;
	}

	public string GetResolution()
	{
		// A fixed string that no field or stored setting backs.
		return "1280x720";
	}


	public void SetAimingScreen( bool InRight )
	{
		AimingScreen = InRight;
	}

	public bool GetAimingScreen()
	{
		return AimingScreen;
	}

	public void SetAimingScreenPad( bool InRight )
	{
		AimingScreenPad = InRight;
	}

	public bool GetAimingScreenPad()
	{
		return AimingScreenPad;
	}

	public void SetUsePadControl( bool InUsePad )
	{
		UsePadControl = InUsePad;
	}

	public bool IsUsePadControl()
	{
		return UsePadControl;
	}


	public void SetUseFrameRateHigh( int InHigh )
	{
		// Not range-checked; values other than 1 and 2 give the 1.0 camera multiplier.
		FrameRateHigh = InHigh;
	}

	public int GetFrameRateHigh()
	{
		return FrameRateHigh;
	}


	private void InitKeyData()
	{
		KeyData keyData = null;
		// Walks key codes 0 through 998. Enum.ToString returns the bare number for values KeyCode
		// does not define, so comparing it with i.ToString() skips those gaps.
		for ( int i = 0; i < 999; ++i ) {
			UnityEngine.KeyCode keyCode = ( UnityEngine.KeyCode )( i );
			if ( keyCode.ToString() == i.ToString() ) {
				continue;
			}

			string name = ArrangeName( keyCode );

			keyData = new KeyData();
			keyData.Set( name, keyCode );
			// Several key codes can map to one display name, since any name containing "Minus"
			// becomes "-". Only the lowest code with a given name is kept.
			if ( !m_KeyDatas.ContainsKey( name ) ) {
				m_KeyDatas.Add( name, keyData );
			}
		}
	}


	private string ArrangeName( UnityEngine.KeyCode InKeyCode )
	{
		string name = InKeyCode.ToString();
		// Substring tests run in order and the first match wins: "Alpha7" becomes "7", "Return"
		// becomes "Enter" and "Mouse1" becomes "Right Mouse Button". Names that match no test,
		// such as "W" or "LeftShift", pass through unchanged.
		if ( name.Contains( "Alpha" ) ) { name = name.Substring( "Alpha".Length ); } else if ( name.Contains( "Return" ) ) { name = "Enter"; } else if ( name.Contains( "Escape" ) ) { name = "Esc"; } else if ( name.Contains( "LeftBracket" ) ) { name = "["; } else if ( name.Contains( "Backslash" ) ) { name = "\\"; } else if ( name.Contains( "RightBracket" ) ) { name = "]"; } else if ( name.Contains( "LeftCurlyBracket" ) ) { name = "{"; } else if ( name.Contains( "RightCurlyBracket" ) ) { name = "}"; } else if ( name.Contains( "Minus" ) ) { name = "-"; } else if ( name.Contains( "Plus" ) ) { name = "+"; } else if ( name.Contains( "Equals" ) ) { name = "="; } else if ( name.Contains( "BackQuote" ) ) { name = "`"; } else if ( name.Contains( "Semicolon" ) ) { name = ";"; } else if ( name.Contains( "Quote" ) ) { name = "'"; } else if ( name.Contains( "Comma" ) ) { name = ","; } else if ( name.Contains( "Period" ) ) { name = "."; } else if ( name.Contains( "Slash" ) ) { name = "/"; } else if ( name.Contains( "Mouse0" ) ) { name = "Left Mouse Button"; } else if ( name.Contains( "Mouse1" ) ) { name = "Right Mouse Button"; } else if ( name.Contains( "Mouse2" ) ) { name = "Middle Mouse Button"; }
		return name;
	}

	private KeyData GetKeyData( string InKeyDataName )
	{
		if ( m_KeyDatas.ContainsKey( InKeyDataName ) ) {
			return m_KeyDatas[InKeyDataName];
		}

		// An unknown name is logged and yields null, and every caller skips its change on null.
		Logger.on( "OptionData.Keyboard." + InKeyDataName + " is null!" );
		return null;
	}

	private void AddKeyDatasInKeyboard( PCKeyboard InPC, string InKeyDataName )
	{
		// Only adds; an action that is already bound keeps its key.
		if ( m_Keyboard.ContainsKey( InPC ) ) {
			return;
		}

		KeyData keyData = GetKeyData( InKeyDataName );
		if ( keyData != null ) {
			m_Keyboard.Add( InPC, keyData );
		}
	}

	private void ChangeKeyboard( PCKeyboard InPC, string InKeyDataName )
	{
		// Only replaces. An unbound action stays unbound, and an unknown name leaves the binding
		// as it was.
		if ( m_Keyboard.ContainsKey( InPC ) ) {
			KeyData keyData = GetKeyData( InKeyDataName );
			if ( keyData != null ) {
				m_Keyboard[InPC] = keyData;
			}
		}
	}


	public void InitKeyboard()
	{
		// The table must exist before the lookups below, because names like "Esc" or "Left Mouse
		// Button" are ArrangeName outputs, not raw KeyCode names.
		InitKeyData();

		// 키보드 상하좌우 방향키 맞게 변경.
		AddKeyDatasInKeyboard( PCKeyboard.FrontMove, "W" );
		AddKeyDatasInKeyboard( PCKeyboard.BackMove, "S" );
		AddKeyDatasInKeyboard( PCKeyboard.LeftMove, "A" );
		AddKeyDatasInKeyboard( PCKeyboard.RightMove, "D" );
		AddKeyDatasInKeyboard( PCKeyboard.Crouch, "LeftControl" );
		AddKeyDatasInKeyboard( PCKeyboard.RunWalk, "LeftShift" );
		AddKeyDatasInKeyboard( PCKeyboard.Jump, "Space" );
		AddKeyDatasInKeyboard( PCKeyboard.Fire, "Left Mouse Button" );
		AddKeyDatasInKeyboard( PCKeyboard.Reload, "R" );
		AddKeyDatasInKeyboard( PCKeyboard.MainWeapon, "1" );
		AddKeyDatasInKeyboard( PCKeyboard.SubWeapon, "2" );
		AddKeyDatasInKeyboard( PCKeyboard.MeleeWeapon, "3" );
		AddKeyDatasInKeyboard( PCKeyboard.ThrowWeapon, "4" );
		AddKeyDatasInKeyboard( PCKeyboard.ZoomInOut, "Right Mouse Button" );
		AddKeyDatasInKeyboard( PCKeyboard.PrevWeapon, "Q" );
		AddKeyDatasInKeyboard( PCKeyboard.ScoreBoard, "Tab" );
		AddKeyDatasInKeyboard( PCKeyboard.Option, "Esc" );
		AddKeyDatasInKeyboard( PCKeyboard.Chatting, "Enter" );
		AddKeyDatasInKeyboard( PCKeyboard.NormalSensiUp, "[" );
		AddKeyDatasInKeyboard( PCKeyboard.NormalSensiDn, "]" );
		AddKeyDatasInKeyboard( PCKeyboard.MicroSensiUp, "{" );
		AddKeyDatasInKeyboard( PCKeyboard.MicroSensiDn, "}" );
		AddKeyDatasInKeyboard( PCKeyboard.SniperSensiUp, "," );
		AddKeyDatasInKeyboard( PCKeyboard.SniperSensiDn, "." );
		AddKeyDatasInKeyboard( PCKeyboard.ChangeWeaponInDeath, "N" );
		AddKeyDatasInKeyboard( PCKeyboard.ChangeItemInDeath, "M" );
	}

	/// <summary>
	/// Restores the same defaults that InitKeyboard assigns, but through ChangeKeyboard, so actions
	/// missing from m_Keyboard are not added. Nothing is persisted until Save.
	/// </summary>
	public void ResetKeyboard()
	{
		// 키보드 상하좌우 방향키 맞게 변경.
		ChangeKeyboard( PCKeyboard.FrontMove, "W" );
		ChangeKeyboard( PCKeyboard.BackMove, "S" );
		ChangeKeyboard( PCKeyboard.LeftMove, "A" );
		ChangeKeyboard( PCKeyboard.RightMove, "D" );
		ChangeKeyboard( PCKeyboard.Crouch, "LeftControl" );
		ChangeKeyboard( PCKeyboard.RunWalk, "LeftShift" );
		ChangeKeyboard( PCKeyboard.Jump, "Space" );
		ChangeKeyboard( PCKeyboard.Fire, "Left Mouse Button" );
		ChangeKeyboard( PCKeyboard.Reload, "R" );
		ChangeKeyboard( PCKeyboard.MainWeapon, "1" );
		ChangeKeyboard( PCKeyboard.SubWeapon, "2" );
		ChangeKeyboard( PCKeyboard.MeleeWeapon, "3" );
		ChangeKeyboard( PCKeyboard.ThrowWeapon, "4" );
		ChangeKeyboard( PCKeyboard.ZoomInOut, "Right Mouse Button" );
		ChangeKeyboard( PCKeyboard.PrevWeapon, "Q" );
		ChangeKeyboard( PCKeyboard.ScoreBoard, "Tab" );
		ChangeKeyboard( PCKeyboard.Option, "Esc" );
		ChangeKeyboard( PCKeyboard.Chatting, "Enter" );
		ChangeKeyboard( PCKeyboard.NormalSensiUp, "[" );
		ChangeKeyboard( PCKeyboard.NormalSensiDn, "]" );
		ChangeKeyboard( PCKeyboard.MicroSensiUp, "{" );
		ChangeKeyboard( PCKeyboard.MicroSensiDn, "}" );
		ChangeKeyboard( PCKeyboard.SniperSensiUp, "," );
		ChangeKeyboard( PCKeyboard.SniperSensiDn, "." );
		ChangeKeyboard( PCKeyboard.ChangeWeaponInDeath, "N" );
		ChangeKeyboard( PCKeyboard.ChangeItemInDeath, "M" );
	}

	private void LoadKeyboard()
	{
		string KeyName = string.Empty;
		// Checks every action below LAST under the key "PCKeyboard" plus the action name, e.g.
		// "PCKeyboardJump", whose value is a display name such as "Space".
		for ( int i = 0; i < ( int )PCKeyboard.LAST; ++i ) {
			KeyName = "PCKeyboard" + ( PCKeyboard )( i );
			if ( UnityEngine.PlayerPrefs.HasKey( KeyName ) ) {
				string dataName = UnityEngine.PlayerPrefs.GetString( KeyName );
				// A bound action is replaced when the stored name is known, and an unbound one is
				// added through AddKeyDatasInKeyboard. Both paths ignore unknown names.
				if ( m_Keyboard.ContainsKey( ( PCKeyboard )( i ) ) ) {
					KeyData keyData = GetKeyData( dataName );
					if ( keyData != null ) {
						m_Keyboard[( PCKeyboard )( i )] = keyData;
					}
				} else {
					AddKeyDatasInKeyboard( ( PCKeyboard )( i ), dataName );
				}
			}
		}
	}

	private void SaveKeyboard()
	{
		foreach ( PCKeyboard type in m_Keyboard.Keys ) {
			// Stores the display name, not the KeyCode, so the saved value must remain something
			// ArrangeName produces for LoadKeyboard to resolve it.
			UnityEngine.PlayerPrefs.SetString( "PCKeyboard" + type.ToString(), m_Keyboard[type].m_Name );
		}
	}


	public string GetKeyDataName( PCKeyboard InPC )
	{
		if ( m_Keyboard.ContainsKey( InPC ) ) {
			return m_Keyboard[InPC].m_Name;
		}

		return string.Empty;
	}

	public PCKeyboard GetPCKeyboard( string InPCKeyboardName )
	{
		// Linear match against enum names, with LAST as the not-found result; "Jump" returns
		// PCKeyboard.Jump, while "jump" returns LAST.
		for ( int i = 0; i < ( int )( PCKeyboard.LAST ); ++i ) {
			if ( ( ( PCKeyboard )( i ) ).ToString() == InPCKeyboardName ) {
				return ( PCKeyboard )( i );
			}
		}
		return PCKeyboard.LAST;
	}


	public bool IsSameKeyboard( PCKeyboard InPCKey, UnityEngine.KeyCode InKeyCode )
	{
		if ( m_Keyboard.ContainsKey( InPCKey ) ) {
			// Compares display names, so any two key codes that ArrangeName maps to the same name
			// both match.
			string name = ArrangeName( InKeyCode );
			return m_Keyboard[InPCKey].m_Name == name;
		}

		return false;
	}

	public PCKeyboard GetPCKeyboard( UnityEngine.KeyCode InKeyCode )
	{
		string name = ArrangeName( InKeyCode );
		// Returns the first action bound to that key in dictionary enumeration order, or LAST when
		// none is. SetKeyboard does not stop two actions from sharing a key, so more than one may
		// match.
		foreach ( PCKeyboard type in m_Keyboard.Keys ) {
			if ( name == m_Keyboard[type].m_Name ) {
				return type;
			}
		}
		return PCKeyboard.LAST;
	}

	public void SwitchKeyboard( PCKeyboard InA, PCKeyboard InB )
	{
		// Both names are read before any change, so the second ChangeKeyboard does not see the
		// result of the first. For example, Jump=Space and Crouch=LeftControl become
		// Jump=LeftControl and Crouch=Space.
		string nameA = GetKeyDataName( InA );
		string nameB = GetKeyDataName( InB );

		ChangeKeyboard( InA, nameB );
		ChangeKeyboard( InB, nameA );
	}

	public void SetKeyboard( PCKeyboard InPC, UnityEngine.KeyCode InKeyCode )
	{
		if ( m_Keyboard.ContainsKey( InPC ) ) {
			// Only rebinds an action already in m_Keyboard. The KeyCode is first reduced to its
			// display name, so the bound KeyData is the table's entry for that name, which may
			// carry a different code with the same name.
			string name = ArrangeName( InKeyCode );
			KeyData keyData = GetKeyData( name );
			if ( keyData != null ) {
				m_Keyboard[InPC] = keyData;
			}
		}
	}

	public UnityEngine.KeyCode GetKeyCode( PCKeyboard InPCKey )
	{
		if ( m_Keyboard.ContainsKey( InPCKey ) ) {
			return m_Keyboard[InPCKey].GetKeyCode();
		}

		// None means the action has no binding.
		return UnityEngine.KeyCode.None;
	}
}




////////////////////////////////////////////////////////////////////////////////////////////////////

internal class KeyData
{
	/// <summary>
	/// Display name from ArrangeName; bindings are compared, looked up and saved by this name.
	/// </summary>
	public string m_Name = string.Empty;

	private UnityEngine.KeyCode m_KeyCode;


	#region Set & Get
	public void Set( string InName, UnityEngine.KeyCode InKeyCode )
	{
		m_Name = InName;
		m_KeyCode = InKeyCode;
	}

	public UnityEngine.KeyCode GetKeyCode()
	{ return m_KeyCode; }
	#endregion
}

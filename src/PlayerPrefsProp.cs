using UnityEngine;

/// <summary>
/// PlayerPrefs key names. Renaming a value orphans what players already saved under the old key.
/// </summary>
public class PlayerPrefsProp {

	// 각종 설정의 키값, 기본값 모음
	public static readonly string GuestID 			= "GuestID";
	public static readonly string PlatformID 		= "PlatformID";
	public static readonly string PlatformType 		= "PlatformType";
	
	public static readonly string FXSoundVolume 	= "FXSoundVolume";
	public static readonly string BGMSoundVolume	= "BGMSoundVolume";
	
	public static readonly string CameraSensivity 	= "CameraSensivity";
	public static readonly string MicroSensivity	= "MicroSensivity";
	public static readonly string SniperSensivity 	= "SniperSensivity";
	public static readonly string UpDownSensivity	= "UpDownSensivity";
	
	public static readonly string PlayBGMSound 		= "PlayBGMSound";	
	public static readonly string PlayFXSound 		= "PlayFXSound";	
	public static readonly string Vibration 		= "Vibration";
	public static readonly string Push				= "Push";
	public static readonly string AimingCorrection  = "AimingCorrection";
	public static readonly string GunCarry  		= "GunCarry";
	public static readonly string AimingScreen  	= "AimingScreen";		// 에임사이트
	public static readonly string AimingScreenPad  	= "AimingScreenPad";	// 에임사이트
	public static readonly string UsePadControl  	= "UsePadControl";		// 패드 사용 옵션
	public static readonly string FrameRateHigh  	= "FrameRateHigh";		// 고프레임 옵션
	public static readonly string AutoFire  		= "AutoFire";			// 오토파이어
	
	public static readonly string FireStop  		= "FireStop";
	
	public static readonly string FirstLogin  		= "FirstLogin";
	public static readonly string Oldbie  			= "Oldbie";
	
	public static readonly string PadGuide  		= "PadGuide";
	
	public static readonly string Region  			= "Region";			// 접속지역
	public static readonly string AccessTerms  		= "AccessTerms";		// 최초 이용약관 동의 여부
	
	/// <summary>
	/// Empty by default, meaning no language has been chosen yet.
	/// </summary>
	public static readonly string Language  		= "Language"; 		// Default:Empty
}

/// <summary>
/// Per-control layout keys. The _1 suffix is part of the stored key, so changing it discards every
/// saved layout.
/// </summary>
public class InGameUI {
	
	// 조이스틱/에임 버튼 유저설정 저장 키 
	public static readonly string InitUIPosition 		= "InitUIPosition_1";	 		// 설정
	public static readonly string Navigation 			= "Navigation_1";				// 네비게이션 화살표
	public static readonly string BtnCrouch 			= "BtnCrouch_1";				// 앉기/일어서기
	public static readonly string BtnJump 				= "BtnJump_1";				// 점프하기 버튼
	public static readonly string BtnReload 			= "BtnReload_1";				// 재장전 버튼
	public static readonly string BtnSwap 				= "BtnSwap_1";				// 무기교체
	public static readonly string BtnFire 				= "BtnFire_1";				// Fire 버튼
	public static readonly string BtnGrenade			= "BtnGrenade_1";				// 수류탄 버튼 

	public static readonly string BtnTurn 				= "BtnTurn_1";				// 시점전환 버튼
	public static readonly string PlayerHealth			= "PlayerHealth_1";			// 플레이어 체력
	public static readonly string BtnPointMove 			= "BtnPointMove_1";			// 포인트 지점으로 이동
	
	public static readonly string BtnLeft 				= "BtnLeft_1";				// 캐릭터 왼쪽회전
	public static readonly string BtnRight 				= "BtnRight_1";				// 캐릭터 오른쪽회전
	public static readonly string BtnBack 				= "BtnBack_1";				// 캐릭터 뒤로보기
	public static readonly string BtnZooming 			= "BtnZooming_1";				// 확대 축소 버튼
	public static readonly string BtnCut 				= "BtnCut_1";				// 무기교체 버튼
	public static readonly string BtnMainWeapon			= "BtnMainWeapon_1";			// 주무기 버튼
	public static readonly string BtnSubWeapon 			= "BtnSubWeapon_1";			// 보조무기 버튼	
	public static readonly string BtnThrowWeapon		= "BtnThrowWeapon_1";			// 투척무기 버튼

	// 조이스틱/에임 정상 패드버전	
	public static readonly string Pad_InitUIPosition 	= "InitUIPosition_1";	 		// 설정
	public static readonly string Pad_Navigation 		= "Pad_Navigation_1";			// 네비게이션 화살표
	public static readonly string Pad_BtnCrouch 		= "Pad_BtnCrouch_1";			// 앉기/일어서기
	public static readonly string Pad_BtnJump 			= "Pad_BtnJump_1";			// 점프하기 버튼
	public static readonly string Pad_BtnFire 			= "Pad_BtnFire_1";			// Fire 버튼
	public static readonly string Pad_BtnTurn 			= "Pad_BtnTurn_1";			// 시점전환 버튼
	public static readonly string Pad_MovePad  			= "Pad_MovePad_1";			// 무빙패드
	public static readonly string Pad_PlayerHealth		= "Pad_PlayerHealth_1";		// 플레이어 체력
	public static readonly string Pad_BtnZooming 		= "Pad_BtnZooming_1";			// 확대 축소 버튼
	public static readonly string Pad_BtnCut  			= "Pad_BtnCut_1";				// 무기교체 버튼
	public static readonly string Pad_BtnMainWeapon		= "Pad_BtnMainWeapon_1";		// 주무기 버튼
	public static readonly string Pad_BtnSubWeapon 		= "Pad_BtnSubWeapon_1";		// 보조무기 버튼	
	public static readonly string Pad_BtnThrowWeapon	= "Pad_BtnThrowWeapon_1";		// 투척무기 버튼	
}

/*
 * Loads weapon presentation and combat parameters from the "WeaponPV" script asset into a table
 * keyed by item code, and answers per-item queries from it. The `Instance` getter creates the
 * single manager on first access and runs `Init`, which creates the XML parser. That parser must
 * exist before `LoadScript` runs. `LoadScript` fills or overwrites one `WeaponPVData` per row and
 * calls `ParseTransform` to read the lobby and battle transforms. Every getter looks up the item
 * code and returns the stored value, or a fixed fallback when the code is absent. This means that
 * before loading, and for unknown codes, callers get defaults rather than errors.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

//////////////////////////////////////////////////////////////////////////
// 무기 PV 매니져
//////////////////////////////////////////////////////////////////////////
public class WeaponPVManager
{
	/// <summary>
	/// Created lazily by `Instance`; all callers share this one object and its table.
	/// </summary>
	private static WeaponPVManager		m_Instance		= null;
	
	/// <summary>
	/// Created once in `Init`, reused by each `LoadScript` call and cleared at the end of each
	/// call.
	/// </summary>
	private ParserXML					m_ParserXML		= null;
	
	/// <summary>
	/// Keyed by the row's `Idx` column. The getters below use the same key, which they call the
	/// item code.
	/// </summary>
	private Dictionary<int, WeaponPVData> m_WeaponPVDatas = new Dictionary<int, WeaponPVData>();
	
	public WeaponPVManager()
	{
	}
	
	//////////////////////////////////////////////////////////////////////////
	public static WeaponPVManager Instance
	{
		get{
			// The first access constructs the manager and runs `Init`, so the parser exists before
			// any `LoadScript`. Later accesses return the same object.
			if( m_Instance == null)
			{
				m_Instance = new WeaponPVManager();
				
				if( m_Instance == null)
				{
					Logger.onError("failed to new WeaponPVManager");
				}
				else
				{					
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}
	
	//////////////////////////////////////////////////////////////////////////
	void OnDestroy()
	{
		m_WeaponPVDatas.Clear();
	}	
	
	//////////////////////////////////////////////////////////////////////////
	private void Init()
	{
		// Sets the parser through `m_Instance`, which is the object just created in the getter, so
		// this only works when it is called from there.
		m_Instance.m_ParserXML = new ParserXML();
	}
	
	//////////////////////////////////////////////////////////////////////////
	public void LoadScript()
	{
		// Without a parser there is nothing to read, and the table keeps whatever it held.
		if( m_ParserXML == null)
			return;

		// If the asset fails to load, no rows are read, but the parser is still cleared below.
		if( m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("WeaponPV")) )
		{			
			int nCount = m_ParserXML.GetCount();
			for( int n = 0 ; n < nCount ; n++ )
			{
				// `int.Parse` throws on a non-integer `Idx`. That ends the load partway, keeps the
				// rows already stored and skips the `Clear` call at the end.
				int nIdx = int.Parse(m_ParserXML.GetData(n, "Idx"));
				
				// A repeated `Idx`, or a second `LoadScript` call, reuses the existing object. Its
				// fields are overwritten by the later row instead of a new entry being added.
				if( m_WeaponPVDatas.ContainsKey(nIdx) == false )
				{
					m_WeaponPVDatas.Add(nIdx, new WeaponPVData());
					m_WeaponPVDatas[nIdx].m_Index = nIdx;
				}
				
				// 14.02.18 변경되는 리소스의 명칭만 들어있다.
				m_WeaponPVDatas[nIdx].m_PrefabName		= m_ParserXML.GetData(n, "PName");
				m_WeaponPVDatas[nIdx].m_MaterialName	= m_ParserXML.GetData(n, "MName");
				m_WeaponPVDatas[nIdx].m_SkinName		= m_ParserXML.GetData(n, "SName");
				m_WeaponPVDatas[nIdx].m_SilhouetteName	= m_ParserXML.GetData(n, "SilName");
				m_WeaponPVDatas[nIdx].m_ThumbnailFolder	= m_ParserXML.GetData(n, "Thumbnail");// 15.03.04
				// 무기 종류
				m_WeaponPVDatas[nIdx].m_WeaponType		= GlobalValue.GetWeaponTypeBySpelling(m_ParserXML.GetData(n, "Type"));
				// 애니메이션 세트
				m_WeaponPVDatas[nIdx].m_AnimationSet	= m_ParserXML.GetDataInt(n, "AS");
				// 104. 무기 장착 상단 부착 부위 테그
				m_WeaponPVDatas[nIdx].m_UpperTag		= m_ParserXML.GetData(n, "UT");

				// 106. 무기 조준 시 활성화될 무기 부착 오브젝트
				m_WeaponPVDatas[nIdx].m_MuzzleTV		= m_ParserXML.GetData(n, "Mzl");
				// 15.05.19
				m_WeaponPVDatas[nIdx].m_NameIndex		= m_ParserXML.GetDataInt(n, "Name");
				// 무기 트랜스폼 정보
				ParseTransform(nIdx, n);

				m_WeaponPVDatas[nIdx].m_WeightRate			= m_ParserXML.GetDataFloat(n, "WR");
				m_WeaponPVDatas[nIdx].m_WeightRateLowerAnim	= m_ParserXML.GetDataFloat(n, "WRLA");
				m_WeaponPVDatas[nIdx].m_FireReturnRate		= m_ParserXML.GetDataFloat(n, "FRR");
				m_WeaponPVDatas[nIdx].m_FireRate			= m_ParserXML.GetDataFloat(n, "FR");
				m_WeaponPVDatas[nIdx].m_SelectRate			= m_ParserXML.GetDataFloat(n, "SR");
				m_WeaponPVDatas[nIdx].m_ReloadRate			= m_ParserXML.GetDataFloat(n, "RR");
				m_WeaponPVDatas[nIdx].m_IdleRate			= m_ParserXML.GetDataFloat(n, "IR");

				m_WeaponPVDatas[nIdx].m_Damage				= m_ParserXML.GetDataInt(n, "Dmg");
				// Read by `GetDamageRanged` as x = distance where falloff starts, y = distance
				// where it ends, and z = damage beyond y.
				m_WeaponPVDatas[nIdx].m_RangedDamage		= m_ParserXML.GetDataVector(n, "RngDmg");
				m_WeaponPVDatas[nIdx].m_MaxAmmo				= m_ParserXML.GetDataInt(n, "MA");
				m_WeaponPVDatas[nIdx].m_MaxClipAmmo			= m_ParserXML.GetDataInt(n, "MCA");
				m_WeaponPVDatas[nIdx].m_Pellet				= m_ParserXML.GetDataInt(n, "Pt");
				
				m_WeaponPVDatas[nIdx].m_MinFOV				= m_ParserXML.GetDataInt(n, "MnF");
				m_WeaponPVDatas[nIdx].m_MaxFOV				= m_ParserXML.GetDataInt(n, "MxF");
				m_WeaponPVDatas[nIdx].m_MinPerturb			= m_ParserXML.GetDataFloat(n, "MnP");
				m_WeaponPVDatas[nIdx].m_MaxPerturb			= m_ParserXML.GetDataFloat(n, "MxP");
				m_WeaponPVDatas[nIdx].m_IncrPerturb			= m_ParserXML.GetDataFloat(n, "IP");
				m_WeaponPVDatas[nIdx].m_DecrPerturb			= m_ParserXML.GetDataFloat(n, "DP");
				m_WeaponPVDatas[nIdx].m_MovePerturb			= m_ParserXML.GetDataFloat(n, "MP");
				m_WeaponPVDatas[nIdx].m_CrouchPerturb		= m_ParserXML.GetDataFloat(n, "CP");
				m_WeaponPVDatas[nIdx].m_JumpPerturb			= m_ParserXML.GetDataFloat(n, "JP");

				m_WeaponPVDatas[nIdx].m_MinFireShaking		= m_ParserXML.GetDataVector(n, "MnFS");
				m_WeaponPVDatas[nIdx].m_MaxFireShaking		= m_ParserXML.GetDataVector(n, "MxFS");
				m_WeaponPVDatas[nIdx].m_FireShakingBackSpeed= m_ParserXML.GetDataFloat(n, "FSBS");

				m_WeaponPVDatas[nIdx].m_UIAccuracy			= m_ParserXML.GetDataFloat(n, "UIAcc");
				m_WeaponPVDatas[nIdx].m_UIRecoil			= m_ParserXML.GetDataFloat(n, "UIS");
				m_WeaponPVDatas[nIdx].m_UIFireSpeed			= m_ParserXML.GetDataFloat(n, "UIFR");
				m_WeaponPVDatas[nIdx].m_UIWeight			= m_ParserXML.GetDataFloat(n, "UIWeight");

				m_WeaponPVDatas[nIdx].m_CrosshairGapRate	= m_ParserXML.GetDataFloat(n, "CGR");

				// Slot 0 holds the position as read. Slot 1 is a mirror across the local YZ plane
				// made by negating x. For example, (0.2, -0.1, 0.3) gives (-0.2, -0.1, 0.3).
				m_WeaponPVDatas[nIdx].m_SprinterPos[0]		= m_ParserXML.GetDataVector(n, "SPPos");
				// `Vector3` is a struct, so this copies slot 0, and negating x on the next line
				// leaves slot 0 unchanged.
				m_WeaponPVDatas[nIdx].m_SprinterPos[1]		= m_WeaponPVDatas[nIdx].m_SprinterPos[0];
				m_WeaponPVDatas[nIdx].m_SprinterPos[1].x		*= -1.0f;
				Vector3 kRotation1							= m_ParserXML.GetDataVector(n, "SPRot");
				// Mirrors the rotation to match the mirrored position by negating y and z while
				// keeping x. For example, (10, 20, 30) becomes (10, -20, -30).
				Vector3 kRotation2							= new Vector3(kRotation1.x, -kRotation1.y, -kRotation1.z);
				// Stores both rotations as quaternions set from Euler angles, so `GetSprinterRot`
				// returns them with no conversion.
				m_WeaponPVDatas[nIdx].m_SprinterRot[0].eulerAngles	= kRotation1;
				m_WeaponPVDatas[nIdx].m_SprinterRot[1].eulerAngles	= kRotation2;

				m_WeaponPVDatas[nIdx].m_FireBouncingUpSpeed				= m_ParserXML.GetDataFloat(n, "FBCUpSpd");
				m_WeaponPVDatas[nIdx].m_FireBouncingSideSpeed			= m_ParserXML.GetDataFloat(n, "FBCSideSpd");
				m_WeaponPVDatas[nIdx].m_FireBouncingUpLimit				= m_ParserXML.GetDataFloat(n, "FBCUpLimit");
				m_WeaponPVDatas[nIdx].m_FireBouncingSideLimit			= m_ParserXML.GetDataFloat(n, "FBCSideLimit");
				m_WeaponPVDatas[nIdx].m_FireBouncingBackSpeedMin		= m_ParserXML.GetDataFloat(n, "FBCBackSpdMin");
				m_WeaponPVDatas[nIdx].m_FireBouncingBackSpeedMax		= m_ParserXML.GetDataFloat(n, "FBCBackSpdMax");
				m_WeaponPVDatas[nIdx].m_FireBouncingBackSpeedMulti	= m_ParserXML.GetDataFloat(n, "FBCBackSpdMulti");
				
			}
		}
		
		// Runs whether or not the asset loaded, so the parser holds no rows between loads.
		m_ParserXML.Clear();
	}
		
	//////////////////////////////////////////////////////////////////////////
	void ParseTransform(int InKey, int InOrder)
	{
		if( m_WeaponPVDatas.ContainsKey(InKey))
		{
			// The loop below fills slot 0 from the `LTrans`/`BTrans` columns and slot 1 from the
			// `LTransW`/`BTransW` columns. These are the two slots `GetLocalPosition` and
			// `GetLocalRotation` select with `InWoman`.
			string kTransform = string.Empty;
			// 남자는 처음, 여자는 값이 있을 때만
			for( int n = 0; n < 2; n++)
			{
				// 101. 장착되는 무기의 로비에서의 위치값
				if( n == 1)
				{
					kTransform = m_ParserXML.GetData(InOrder, "LTransW");
				}
				else
				{
					kTransform = m_ParserXML.GetData(InOrder, "LTrans");
				}
				// An empty column leaves that slot as it was, which is its initial value or the
				// value from an earlier load.
				if( string.IsNullOrEmpty(kTransform) == false)
				{
					// Expects "px,py,pz;rx,ry,rz". For example, "0.1,0.2,0.3;0,90,0" gives
					// position (0.1, 0.2, 0.3) and rotation (0, 90, 0). Text without a ';' is
					// skipped. Fewer than three comma parts on either side throws
					// `IndexOutOfRangeException`.
					string[] kResult = kTransform.Split(';');
					if( kResult != null && 1 < kResult.Length)
					{
						string[] kPosition	= kResult[0].Split(',');
						string[] kRotation	= kResult[1].Split(',');
						
						// Parsing with `InvariantCulture` makes '.' the decimal separator whatever
						// the device locale is.
						m_WeaponPVDatas[InKey].m_LobbyPosition[n]	= new Vector3(float.Parse(kPosition[0], CultureInfo.InvariantCulture), float.Parse(kPosition[1], CultureInfo.InvariantCulture), float.Parse(kPosition[2], CultureInfo.InvariantCulture));
						m_WeaponPVDatas[InKey].m_LobbyRotation[n]	= new Vector3(float.Parse(kRotation[0], CultureInfo.InvariantCulture), float.Parse(kRotation[1], CultureInfo.InvariantCulture), float.Parse(kRotation[2], CultureInfo.InvariantCulture));						
						// Keeps the Euler vector and its quaternion together, so
						// `GetLocalRotation` can return the quaternion directly.
						m_WeaponPVDatas[InKey].m_qLobbyRotation[n].eulerAngles	= m_WeaponPVDatas[InKey].m_LobbyRotation[n];
					}			
				}
				// 102. 장착되는 무기의 배틀에서의 위치값
				if( n == 1)
				{
					kTransform = m_ParserXML.GetData(InOrder, "BTransW");
				}
				else
				{
					kTransform = m_ParserXML.GetData(InOrder, "BTrans");
				}
				if( string.IsNullOrEmpty(kTransform) == false)
				{
					string[] kResult = kTransform.Split(';');
					// Same format and rules as the lobby value above, written into the battle
					// slots.
					if( kResult != null && 1 < kResult.Length)
					{
						string[] kPosition	= kResult[0].Split(',');
						string[] kRotation	= kResult[1].Split(',');
						
						m_WeaponPVDatas[InKey].m_BattlePosition[n]	= new Vector3(float.Parse(kPosition[0], CultureInfo.InvariantCulture), float.Parse(kPosition[1], CultureInfo.InvariantCulture), float.Parse(kPosition[2], CultureInfo.InvariantCulture));
						m_WeaponPVDatas[InKey].m_BattleRotation[n]	= new Vector3(float.Parse(kRotation[0], CultureInfo.InvariantCulture), float.Parse(kRotation[1], CultureInfo.InvariantCulture), float.Parse(kRotation[2], CultureInfo.InvariantCulture));					
						m_WeaponPVDatas[InKey].m_qBattleRotation[n].eulerAngles	= m_WeaponPVDatas[InKey].m_BattleRotation[n];
					}			
				}				
			}
		}
	}

	//////////////////////////////////////////////////////////////////////////
	public bool IsValidKey(int InKey)
	{
		// True only for codes read by `LoadScript`, so it is false for every code before loading.
		return m_WeaponPVDatas.ContainsKey(InKey);
	}

	//////////////////////////////////////////////////////////////////////////
	public int[] GetItemCodeArray()
	{
		// The array is sized to the current count, so it matches the keys enumerated below one to
		// one. An empty table gives an empty array.
		int nArraySize = m_WeaponPVDatas.Count;
		int[] nArray = new int[nArraySize];
		int n = 0;
		// The order follows the `Dictionary` enumeration, which is not guaranteed to be sorted by
		// code.
		foreach ( int nKey in m_WeaponPVDatas.Keys )
		{			
			nArray[n++] = nKey;
		}
		return nArray;
	}

	//////////////////////////////////////////////////////////////////////////
	public WeaponPVData GetWeaponPVData(int InItemCode)
	{
		WeaponPVData kPVData = null;
		// `TryGetValue` sets `kPVData` to null on a miss, so unknown codes return null. The
		// returned object is the stored one, not a copy.
		m_WeaponPVDatas.TryGetValue(InItemCode, out kPVData);
		return kPVData;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 프리팹
	public string GetPrefabName(int InItemCode)
	{
		// Like the getters below, this returns the stored field for a known code and a fixed
		// fallback otherwise. An empty string here means the code is unknown or the column was
		// empty.
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_PrefabName;
		}
		
		return string.Empty;
	}

	//////////////////////////////////////////////////////////////////////////
	// 재질
	public string GetMaterialName(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MaterialName;
		}

		return string.Empty;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 스킨
	public string GetSkinName(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_SkinName;
		}

		return string.Empty;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 실루엣 스킨 명칭
	public string GetSilhouetteName(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_SilhouetteName;
		}

		return string.Empty;
	}

	//////////////////////////////////////////////////////////////////////////
	// 15.03.04 썸네일 폴더 명
	public string GetThumbnailFolder(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_ThumbnailFolder;
		}
		
		return string.Empty;
	}

	//////////////////////////////////////////////////////////////////////////
	public WeaponType GetWeaponType(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_WeaponType;
		}
		
		// `WeaponType.LAST` is the fallback for unknown codes, so callers can tell a missing
		// weapon apart from any typed one.
		return WeaponType.LAST;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 101. 애니메이션 댄핑 세트
	public int GetAnimationSet(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_AnimationSet;
		}
		
		return 0;
	}

	//////////////////////////////////////////////////////////////////////////
	// 102. 장착되는 무기의 트랜스폼 정보
	public Vector3 GetLocalPosition(int InItemCode, bool InLobby, bool InWoman)
	{
		// `InWoman` picks slot 1, which is filled from the W columns, and otherwise slot 0.
		// `InLobby` picks the lobby arrays over the battle arrays.
		int nWoman = InWoman == false ? 0 : 1;
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			if( InLobby)
				return m_WeaponPVDatas[InItemCode].m_LobbyPosition[nWoman];
			else
				return m_WeaponPVDatas[InItemCode].m_BattlePosition[nWoman];
		}
		
		// An unknown code gives the origin. A known code whose column was empty gives the slot's
		// initial value.
		return Vector3.zero;
	}
	public Quaternion GetLocalRotation(int InItemCode, bool InLobby, bool InWoman)
	{
		int nWoman = InWoman == false ? 0 : 1;
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			if( InLobby)
				return m_WeaponPVDatas[InItemCode].m_qLobbyRotation[nWoman];
			else
				return m_WeaponPVDatas[InItemCode].m_qBattleRotation[nWoman];
		}
		
		// An unknown code gives no rotation.
		return Quaternion.identity;
	}

	//////////////////////////////////////////////////////////////////////////
	// 104. 장착되는 상단 부착 부위 네임 테그
	public string GetUpperTag(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_UpperTag;
		}
		
		// The fallback tag for unknown codes is "R", not empty.
		return "R";
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 106. 무기 조율시 활성할 Bone
	public string GetMuzzleTV(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MuzzleTV;
		}
		
		return string.Empty;
	}

	//////////////////////////////////////////////////////////////////////////
	// 무기 이름 인덱스
	public int GetNameIndex(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_NameIndex;
		}
		
		return 0;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 무기 무게
	public float GetWeightRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_WeightRate;
		}
		
		// The rate getters from here on fall back to 1.0, a neutral multiplier.
		return 1.0f;
	}
	
	public float GetWeightRateLowerAnim(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_WeightRateLowerAnim;
		}
		
		return 1.0f;		
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 111. 발사 후 원래의 조준 방향으로 돌아가는 속도 (가감수 값)
	public float GetFireReturnRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireReturnRate;
		}
		
		return 1.0f;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 112. 사격시 애니메이션 배율
	public float GetFireRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireRate;
		}
		
		return 1.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 113. 무기 선택시 애니메이션 배율
	public float GetSelectRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_SelectRate;
		}
		
		return 1.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 114. 재장전시 애니메이션 배율
	public float GetReloadRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_ReloadRate;
		}
		
		return 1.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 115. 유휴시 애니메이션 배율
	public float GetIdleRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_IdleRate;
		}
		
		return 1.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 201. 데미지
	public int GetDamage(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_Damage;
		}
		
		// The fallback damage is 1, not 0. `GetDamageRanged` uses this value as its near-range
		// damage.
		return 1;
	}

	//////////////////////////////////////////////////////////////////////////
	// 202~204. 투척 무기 거리에 따른 데미지 배율
	public int GetDamageRanged(int InItemCode, float InDistance)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			// x and y bound the falloff distances and z is the far damage, all taken from the
			// `RngDmg` column.
			Vector3 kRanged = m_WeaponPVDatas[InItemCode].m_RangedDamage;
			// 최대치로 연산
			if ( InDistance < kRanged.x)
			{
				// Below the start distance, the full damage from `GetDamage` applies.
				return GetDamage(InItemCode);
			}
			// 최소치로 리턴
			else if( InDistance > kRanged.y)
			{
				// Beyond the end distance, the far damage is returned, truncated to `int`.
				return (int)kRanged.z;
			}
			// 보간치로 리턴
			else
			{
				float fMin	= GetDamage(InItemCode);
				float fMax	= kRanged.z;
				// This is the line through (x, damage) and (y, z). For example, with damage 100, x
				// 5, y 15 and z 40, the slope is (100-40)/(5-15) = -6, the intercept is 40+6*15 =
				// 130, and distance 10 gives -60+130 = 70.
				float fLerp = (fMin - fMax) / (kRanged.x - kRanged.y);
				float fValue = fMax - (fLerp * kRanged.y);
				// The cast truncates toward zero, so a result of 69.9 becomes 69.
				return (int)((fLerp * InDistance) + fValue);
			}
		}
		
		return 1;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 208. 무기별 최대 장탄 개수
	public int GetMaxAmmo(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MaxAmmo;
		}
		
		// With an unknown code, both ammo getters give 0.
		return 0;
	}

	//////////////////////////////////////////////////////////////////////////
	// 209. 무기별 최대 장탄 사이즈(히트스캔에서 탄창에 장전되는 총알개수.)
	public int GetMaxClipAmmo(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MaxClipAmmo;
		}
		
		return 0;
	}

	//////////////////////////////////////////////////////////////////////////
	// 210. 사격당 펠렛 탄환 개수
	public int GetPellet(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_Pellet;
		}
		
		// The fallback of one pellet per shot means an unknown weapon fires a single projectile.
		return 1;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 211. 최소 배율 펌핑과 조준을 반복하면 해당 배율로 고정
	public float GetMinFOV(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			// The column is read as an `int` and widened to `float` here. The fallback for both
			// FOV getters is 40.
			return m_WeaponPVDatas[InItemCode].m_MinFOV;
		}
		
		return 40.0f;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 212. 최대 배율 펌핑과 조준을 반복하면 해당 배율로 고정
	public float GetMaxFOV(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MaxFOV;
		}
		
		return 40.0f;
	}	
	
	//////////////////////////////////////////////////////////////////////////
	// 214. 반동 관련 각 무기 별 수치(최소)
	public float GetMinPerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MinPerturb;
		}
		
		return 0.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 215. 반동 관련 각 무기 별 수치(최대)
	public float GetMaxPerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MaxPerturb;
		}
		
		return 32.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 216. 무기에 따라 증가하는 반동 값
	public float GetIncrPerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_IncrPerturb;
		}
		
		return 1.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 217. 무기 별 감소되는 반동 값
	public float GetDecrPerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_DecrPerturb;
		}
		
		return 1.0f;
	}	
	
	//////////////////////////////////////////////////////////////////////////
	// 219. 이동 상태일시 반동 값 추가
	public float GetMovePerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MovePerturb;
		}
		
		return 5.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 220. 앉는 상태일시 반동 값 추가
	public float GetCrouchPerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_CrouchPerturb;
		}
		
		return 5.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 221. 점프 상태일시 반동 값 추가
	public float GetJumpPerturb(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_JumpPerturb;
		}
		
		return 10.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 223~225 는 무작위 수치에서 즉시 계산하기 때문에 값만 얻을 수 없음

	//////////////////////////////////////////////////////////////////////////
	// 226. 조정할 수치(최대)
	public Vector3 GetMaxFireShaking(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MaxFireShaking;
		}
		
		// Both shaking getters fall back to (1, 1, 1), not zero.
		return Vector3.one;
	}

	//////////////////////////////////////////////////////////////////////////
	// 227. 조정할 수치(최소)
	public Vector3 GetMinFireShaking(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_MinFireShaking;
		}
		
		return Vector3.one;
	}

	//////////////////////////////////////////////////////////////////////////
	// 228. 사격 고정 기울기 돌아오기 속도(가감수)
	public float GetFireShakingBackSpeed(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireShakingBackSpeed;
		}
		
		return 10.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 16.02.03 기본으로 무조건 들고 다니는 크로스 헤어
	// 501. 조준선 확장 배율
	public float GetCrosshairGapRate(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_CrosshairGapRate;
		}
		
		// The fallback crosshair gap rate is 0.1.
		return 0.1f;
	}

	//////////////////////////////////////////////////////////////////////////
	// 침착 지휘관(명중률) 특성이 적용될 포지션
	public Vector3 GetSprinterPos(int InItemCode, bool InRight)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			// `InRight` true selects slot 0, the row's value as written. False selects slot 1, the
			// mirrored copy built in `LoadScript`.
			return m_WeaponPVDatas[InItemCode].m_SprinterPos[InRight == true ? 0 : 1];
		}

		return Vector3.zero;
	}
	
	//////////////////////////////////////////////////////////////////////////
	// 침착 지휘관(명중률) 특성이 적용될 로테이션
	public Quaternion GetSprinterRot(int InItemCode, bool InRight)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			// Uses the same slot choice as `GetSprinterPos`, so a position and a rotation fetched
			// with the same flag belong together.
			return m_WeaponPVDatas[InItemCode].m_SprinterRot[InRight == true ? 0 : 1];
		}
		
		return Quaternion.identity;
	}

	//////////////////////////////////////////////////////////////////////////
	public float GetFireBouncingUpSpeed(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingUpSpeed;
		}
		
		// The fire-bouncing getters below fall back to fixed speeds and limits: 150 for the up and
		// side speeds, 100 for the back-speed minimum, 900 for the back-speed maximum and
		// multiplier, and 7 for both limits.
		return 150.0f;
	}

	public float GetFireBouncingSideSpeed(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingSideSpeed;
		}
		
		return 150.0f;
	}

	public float GetFireBouncingBackSpeedMin(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingBackSpeedMin;
		}
		
		return 100.0f;
	}
	
	public float GetFireBouncingBackSpeedMax(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingBackSpeedMax;
		}
		
		return 900.0f;
	}

	public float GetFireBouncingBackSpeedMulti(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingBackSpeedMulti;
		}
		
		return 900.0f;
	}

	
	public float GetFireBouncingUpLimit(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingUpLimit;
		}
		
		return 7.0f;
	}

	public float GetFireBouncingSideLimit(int InItemCode)
	{
		if( m_WeaponPVDatas.ContainsKey(InItemCode))
		{
			return m_WeaponPVDatas[InItemCode].m_FireBouncingSideLimit;
		}
		
		return 7.0f;
	}
};

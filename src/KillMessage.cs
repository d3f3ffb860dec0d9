/*
 * Shows one kill-feed entry (killer name, weapon thumbnail, victim name, platform icons, headshot
 * marker and backdrop) and fades it out. An entry is filled either by copying another KillMessage
 * or from raw kill data, and both paths set m_LifeTime. Each frame, Update turns m_LifeTime into
 * an alpha for every part and counts it down. When it reaches zero, Reset blanks the texts and
 * texture and hides the sprites. The weapon thumbnail is loaded asynchronously by a coroutine, so
 * it can appear after the rest of the entry.
 */
using UnityEngine;
using System.Collections;

public class KillMessage : MonoBehaviour {
	public UILabel		Killer;
	public UITexture	Weapon;
	public UILabel		Victim;
	public UISprite		KillerDevice;
	public UISprite		VictimDevice;
	public UISprite		Back;

	[SerializeField] private UISprite	m_SpriteHead;

	const float			c_LIFETIME = 14.0f;
	/// <summary>
	/// Seconds the entry stays on screen; zero means idle, and Update then skips all work.
	/// </summary>
	float				m_LifeTime;

	void Awake() { 
		Reset();
	}

	void OnDestroy() {
		Killer		= null;
		Weapon		= null;
		Victim		= null;
		KillerDevice= null;
		VictimDevice= null;
		Back		= null;
		m_SpriteHead= null;
	}

	/// <summary>
	/// Blanks both names, drops the weapon texture, zeroes the device and backdrop alpha and hides
	/// the headshot sprite; Awake runs this so a new entry shows nothing until Set.
	/// VictimDevice.enabled is left as it was last set.
	/// </summary>
	void Reset() {
		if (null != Killer) {
			Killer.text = string.Empty;
		}
		if (null != Victim) {
			Victim.text = string.Empty;
		}
		if (null != Weapon) {
			Weapon.mainTexture = null;
		}
		if (null != KillerDevice) {
			KillerDevice.alpha = 0;
		}
		if (null != VictimDevice) {
			VictimDevice.alpha = 0;
		}
		if (null != Back) {
			Back.alpha = 0;
		}
		if (null != m_SpriteHead) {
			m_SpriteHead.enabled = false;
		}
	}

	public float GetLifeTime() {
		return m_LifeTime;
	}

	/// <summary>
	/// Copies each part only where both this entry and InMessage have it, and takes over
	/// InMessage's remaining lifetime, so the copy continues the same countdown and fade instead of
	/// starting fresh.
	/// </summary>
	public void Set(KillMessage InMessage) {
		if (null == InMessage) {
			return;
		}

		// killer
		if (null != Killer && null != InMessage.Killer) {
			Killer.text = InMessage.Killer.text;
		}

		// Weapon
		if (null != Weapon && null != InMessage.Weapon) {
			Weapon.mainTexture = InMessage.Weapon.mainTexture;
		}

		// Victim
		if (null != Victim && null != InMessage.Victim) {
			Victim.text	= InMessage.Victim.text;
		}


		// Device
		if (null != KillerDevice && null != InMessage.KillerDevice) {
			KillerDevice.spriteName = InMessage.KillerDevice.spriteName;

			if (null != Killer) {
				Vector3 temPos	= Killer.transform.localPosition;
				// Places the killer's device icon left of the killer name: x moves back by the
				// printed text width plus the icon width, and y keeps the icon's own. With the
				// name at x 100, printed width 80 and icon width 20, the icon lands at x 0.
				temPos.x	-= (Killer.printedSize.x + KillerDevice.width);
				temPos.y	= KillerDevice.transform.localPosition.y;
				KillerDevice.transform.localPosition	= temPos;
			}
		}

		// VictimDevice
		if (null != VictimDevice && null != InMessage.VictimDevice) {
			VictimDevice.spriteName = InMessage.VictimDevice.spriteName;
		}

		// HeadShot
		if (null != m_SpriteHead && null != InMessage.m_SpriteHead) {
			m_SpriteHead.enabled = InMessage.m_SpriteHead.enabled;
		}

		// Life time
		m_LifeTime = InMessage.m_LifeTime;
	}

	public void Set(string InKiller, byte InKillerDevice, TeamType InKillerTeam, string InVictim, byte InVictimDevice,  TeamType InVictimTeam, int InWeaponIndex, bool InHeadShot) {

		// killer
		if (null != Killer) {
			Killer.text = SetColor(InKiller, InKillerTeam);
		}

		// Weapon
		if (null != Weapon) {
			// The thumbnail arrives later from a coroutine, so the weapon slot keeps its current
			// texture until loading finishes.
			StartCoroutine(CoSetWeapon(InWeaponIndex));
		}

		// Victim
		if (null != Victim) {
			// 자살일 경우 
			if ( InKiller == InVictim) {
				Victim.text	= SetColor(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_HUDKILLMSG_SUCIDE), TeamType.LAST);
			} else {
				Victim.text	= SetColor(InVictim, InVictimTeam);
			}
		}

		// Device
		if (null != KillerDevice) {
			// A device value of 2 picks the PC icon; any other value, including 0, picks the phone
			// icon.
			if (2 == InKillerDevice) {
				KillerDevice.spriteName = "platformicon_pc";
			} else {
				KillerDevice.spriteName = "platformicon_phone";
			}

			if (null != Killer) {
				Vector3 temPos	= Killer.transform.localPosition;
				temPos.x	-= (Killer.printedSize.x + KillerDevice.width);
				temPos.y	= KillerDevice.transform.localPosition.y;
				KillerDevice.transform.localPosition	= temPos;
			}
		}

		// VictimDevice
		if (null != VictimDevice) {
			// 자살일 경우
			if (InKiller == InVictim) {
				VictimDevice.enabled = false;
			} else {
				VictimDevice.enabled = true;

				if (2 == InVictimDevice) {
					VictimDevice.spriteName = "platformicon_pc";
				} else {
					VictimDevice.spriteName = "platformicon_phone";
				}
			}
		}

		// HeadShot
		if (null != m_SpriteHead) {
			m_SpriteHead.enabled = InHeadShot;
		}

		// Life time
		m_LifeTime = c_LIFETIME;
	}

	/// <summary>
	/// Wraps the name in an NGUI colour tag closed by [-]. The local player's own nickname takes
	/// priority over team colour; other names get the red or blue team colour, and any other team
	/// is returned unwrapped. With no player DB or an empty nickname, only an empty InNickname
	/// matches the local case.
	/// </summary>
	string SetColor( string InNickname, TeamType InTeamType) {
		string tempSenderName = string.Empty;
		PlayerDB tempPlayerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
		if( tempPlayerDB != null ) {
			if( !string.IsNullOrEmpty( tempPlayerDB.GetNickname() ) ) {
				tempSenderName = tempPlayerDB.GetNickname();
			}
		}
		if( tempSenderName == InNickname ) {
			return "[169e0e]" + InNickname + "[-]";
		}

		if( InTeamType == TeamType.red ) {
			return "[df1717]" + InNickname + "[-]";
		}

		if( InTeamType == TeamType.blue ) {
			return "[3567ff]" + InNickname + "[-]";
		}

		return InNickname;
	}

	IEnumerator CoSetWeapon(int InWeaponIndex) {
		if (null == Weapon) {
			yield break;
		}

		string tempFolderName = WeaponPVManager.Instance.GetThumbnailFolder( InWeaponIndex );
		// Waits for the thumbnail bundle of the weapon's folder to load before reading the texture
		// from it; an empty asset name leaves the current texture in place.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad( string.Empty, "/Thumbnail/", tempFolderName ));
		string tempAssetName = Util.GetThumbnailName(InWeaponIndex);
		if( !string.IsNullOrEmpty( tempAssetName ) ) {
			Weapon.mainTexture	= ResourceLoader.Instance.GetPackage<Texture>("Patch", "/Thumbnail/" + tempFolderName, tempAssetName);
		}
	}

	void Update() {
		if (0 < m_LifeTime) {
			float alpha	= 1.0f;
			// Alpha stays 1 until the last second, then equals the remaining time, so it falls
			// linearly to 0; with 0.4 seconds left every faded part is at 0.4, and the backdrop is
			// capped at 0.25.
			if (1 > m_LifeTime) {
				alpha = m_LifeTime;
			}

			if (null != Killer) {
				Killer.alpha = alpha;
			}
			if (null != Weapon) {
				Weapon.alpha = alpha;
			}
			if (null != Victim) {
				Victim.alpha = alpha;
			}
			if (null != KillerDevice) {
				KillerDevice.alpha = 0.01f; // 아이콘 때문에 점차 사라지는 효과가 제거 됨
			}
			if (null != VictimDevice) {
				VictimDevice.alpha = 0.01f;
			}
			if (null != m_SpriteHead) {
				m_SpriteHead.alpha = alpha;
			}
			if (null != Back) {
				Back.alpha = Mathf.Min(alpha, 0.25f);
			}

			m_LifeTime	-= Time.deltaTime;
			// Clamping to zero stops further Update work, and Reset then blanks the entry for
			// reuse.
			if (0 >= m_LifeTime) {
				m_LifeTime = 0;


				// 시간이 다 되면 다시 리셋 시키자 
				Reset();
			}
		}
	}
}

/*
 * Fills a lobby profile panel from one of two sources: the local player's PlayerDB, fetched from
 * GameDocument, or another user's S_USER_DETAIL_INFO passed in by the caller. ShowMyInfo and
 * ShowUserInfo write the same labels and record which source was last drawn in m_bPlayer, so
 * RefreshLabel can redraw from that source, re-reading m_Info for another user. Both hand the rank
 * values to SetRankAdd, which lays out the rank-change widgets beside the rank text by measuring
 * printed widths. OnEnable resets the tabs to the basic tab, and OnClick closes the panel through
 * UIManager.
 */
using UnityEngine;
using System;
using ShareType;


public class UserInfoCenter : UIBase
{
	#region UI control.

	/// <summary>
	/// These three tabs are reset in OnEnable. The equipment tab is shown by ShowUserInfo and
	/// hidden by ShowMyInfo.
	/// </summary>
	[SerializeField] private UIToggle m_BasicTab;
	[SerializeField] private UIToggle m_DetailTab;
	[SerializeField] private UIToggle m_EquipTab;
	[SerializeField] private UILabel m_LabelNickname;
	[SerializeField] private UISprite m_SpriteGrade;
	[SerializeField] private UILabel m_LabelLevel;
	[SerializeField] private UIProgressBar m_ProgressbarLevel;
	[SerializeField] private UILabel m_LabelLevelPercent;
	[SerializeField] private UILabel m_LabelClanName;
	[SerializeField] private UILabel m_LabelRanking;
	/// <summary>
	/// These three widgets form the rank-change readout "( N ", an arrow sprite and ")". SetRankAdd
	/// sets their text and positions; their inspector positions are overwritten.
	/// </summary>
	[SerializeField] private UILabel m_LabelRankAddBegin;
	[SerializeField] private UISprite m_SpriteRankAdd;
	[SerializeField] private UILabel m_LabelRankAddEnd;
	//기본 정보.
	[SerializeField] private UILabel m_LabelWinLose;
	[SerializeField] private UILabel m_LabelKillDeath;
	[SerializeField] private UILabel m_LabelMaxContiWin;
	[SerializeField] private UILabel m_LabelMaxContiKill;
	[SerializeField] private UILabel m_LabelMaxContiHead;
	//데스매치 상세 정보.
	[SerializeField] private UILabel m_LabelDeathMatchWinLose;
	[SerializeField] private UILabel m_LabelDeathMatchKillDeath;
	[SerializeField] private UILabel m_LabelDeathMatchMaxContiWin;
	[SerializeField] private UILabel m_LabelDeathMatchMaxContiKill;
	[SerializeField] private UILabel m_LabelDeathMatchMaxContiHead;
	//라운드매치 상세 정보.
	[SerializeField] private UILabel m_LabelRoundMatchWinLose;
	[SerializeField] private UILabel m_LabelRoundMatchKillDeath;
	[SerializeField] private UILabel m_LabelRoundMatchMaxContiWin;
	[SerializeField] private UILabel m_LabelRoundMatchMaxContiKill;
	[SerializeField] private UILabel m_LabelRoundMatchMaxContiHead;
	//유저의 장착 캐릭터 및 무기.
	[SerializeField] private UILabel m_LabelEquipCharacterRed;
	[SerializeField] private UILabel m_LabelEquipCharacterBlue;
	[SerializeField] private UILabel m_LabelEquipPrimary;
	[SerializeField] private UILabel m_LabelEquipSecondary;
	[SerializeField] private UILabel m_LabelEquipMelee;
	[SerializeField] private UILabel m_LabelEquipThrow;
	#endregion

	//다른 유저의 상세 정보 표시.
	private S_USER_DETAIL_INFO m_Info;
	/// <summary>
	/// Starts true, so a RefreshLabel call before either Show method draws the local player. m_Info
	/// above is only read back while this is false.
	/// </summary>
	private bool m_bPlayer = true;

	void Awake()
	{
		// The handler is passed by name as a string, so renaming OnClick below also needs this
		// string changed.
		InitEventDelegate(this, "OnClick");
	}


	void OnDestroy()
	{
		// Drops every serialized widget reference when the object is destroyed. Any method that
		// runs after this sees nulls, and the null checks throughout skip those widgets.
		m_BasicTab = null;
		m_DetailTab= null;
		m_EquipTab= null;
		m_LabelNickname= null;
		m_SpriteGrade= null;
		m_LabelLevel= null;
		m_ProgressbarLevel= null;
		m_LabelLevelPercent= null;
		m_LabelClanName= null;
		m_LabelRanking= null;
		m_LabelRankAddBegin= null;
		m_SpriteRankAdd= null;
		m_LabelRankAddEnd= null;
		//기본 정보.
		m_LabelWinLose= null;
		m_LabelKillDeath= null;
		m_LabelMaxContiWin= null;
		m_LabelMaxContiKill= null;
		m_LabelMaxContiHead= null;
		//데스매치 상세 정보.
		m_LabelDeathMatchWinLose= null;
		m_LabelDeathMatchKillDeath= null;
		m_LabelDeathMatchMaxContiWin= null;
		m_LabelDeathMatchMaxContiKill= null;
		m_LabelDeathMatchMaxContiHead= null;
		//라운드매치 상세 정보.
		m_LabelRoundMatchWinLose= null;
		m_LabelRoundMatchKillDeath= null;
		m_LabelRoundMatchMaxContiWin= null;
		m_LabelRoundMatchMaxContiKill= null;
		m_LabelRoundMatchMaxContiHead= null;
		//유저의 장착 캐릭터 및 무기.
		m_LabelEquipCharacterRed= null;
		m_LabelEquipCharacterBlue= null;
		m_LabelEquipPrimary= null;
		m_LabelEquipSecondary= null;
		m_LabelEquipMelee= null;
		m_LabelEquipThrow= null;
	}


	void OnEnable()
	{
		// Each time the panel is enabled, the basic tab is selected and the other two are cleared.
		// The selection does not carry over from the last time the panel was open.
		if (null != m_BasicTab) {
			m_BasicTab.Set(true, true);
		}
		if (null != m_DetailTab) {
			m_DetailTab.Set(false, true);
		}
		if (null != m_EquipTab) {
			m_EquipTab.Set(false, true);
		}
	}


	public override void RefreshLabel ()
	{
		// Redraws from whichever source the last Show call used. A refresh after ShowUserInfo
		// therefore re-renders the stored m_Info rather than the local player.
		if (m_bPlayer) {
			ShowMyInfo();
		} else {
			ShowUserInfo(m_Info);
		}
	}

	
	public void ShowUserInfo(S_USER_DETAIL_INFO InUser)
	{
		// The mode and data are stored before any label is written, so a later RefreshLabel
		// repeats this same view.
		m_bPlayer = false;
		m_Info = InUser;

		if (null != m_LabelNickname) {
			m_LabelNickname.text = m_Info.strNickName;
		}

		if (null != m_SpriteGrade) {
			m_SpriteGrade.spriteName = GlobalValue.GetSpriteGradeByClass(m_Info.stUserRecord.byClass);
		}

		if (null != m_LabelLevel) {
			m_LabelLevel.text = GlobalValue.GetStringLevel(m_Info.stUserRecord.byLevel);
		}

		// The widgets are passed without a null check here; Util.SetProgressBar receives them as
		// they are.
		Util.SetProgressBar(m_ProgressbarLevel, m_LabelLevelPercent, m_Info.stUserRecord.byLevel, m_Info.stUserRecord.llExp);

		if (null != m_LabelClanName) {
			// Another user's clan is always shown as the localized "no clan" text; no clan field
			// of InUser is read.
			m_LabelClanName.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_LOBBY_USERINFO_NOCLAN);
		}
		
		if (null != m_LabelRanking) {
			m_LabelRanking.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_RANK), m_Info.stUserRecord.nRank);
		}

		// Must come after the ranking label's text is set, because SetRankAdd positions its
		// widgets from m_LabelRanking.printedSize.
		SetRankAdd(m_Info.stUserRecord.nRank, m_Info.stUserRecord.nAddRank);
		
		// Util.SetRecord takes a format string and two counts; the label is passed without a null
		// check here.
		Util.SetRecord(m_LabelWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_RESULT), m_Info.stMultiRecord.nWin, m_Info.stMultiRecord.nLose);
		Util.SetRecord(m_LabelKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_KILLDEATH), m_Info.stMultiRecord.nKill, m_Info.stMultiRecord.nDeath);
		
		if (null != m_LabelMaxContiWin) {
			m_LabelMaxContiWin.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_WIN), m_Info.stMultiRecord.nMaxContinueWin);
		}
		if (null != m_LabelMaxContiKill) {
			m_LabelMaxContiKill.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_KILL), m_Info.stMultiRecord.nMaxContinueKill);
		}
		if (null != m_LabelMaxContiHead) {
			m_LabelMaxContiHead.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_HEAD), m_Info.stMultiRecord.nMaxContinueHeadShot);
		}
		
		Util.SetRecord(m_LabelDeathMatchWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_RESULT), m_Info.stMultiRecord.nDeathMatchWin, m_Info.stMultiRecord.nDeathMatchLose);
		Util.SetRecord(m_LabelDeathMatchKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_KILLDEATH), m_Info.stMultiRecord.nDeathMatchKill, m_Info.stMultiRecord.nDeathMatchDeath);
		
		if (null != m_LabelDeathMatchMaxContiWin) {
			m_LabelDeathMatchMaxContiWin.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_WIN), m_Info.stMultiRecord.nDeathMatchMaxContinueWin);
		}
		if (null != m_LabelDeathMatchMaxContiKill) {
			m_LabelDeathMatchMaxContiKill.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_KILL), m_Info.stMultiRecord.nDeathMatchMaxContinueKill);
		}
		if (null != m_LabelDeathMatchMaxContiHead) {
			m_LabelDeathMatchMaxContiHead.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_HEAD), m_Info.stMultiRecord.nDeathMatchMaxContinueHeadShot);
		}
		
		//라운드매치 상세 정보.
		Util.SetRecord(m_LabelRoundMatchWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_RESULT), m_Info.stMultiRecord.nRoundMatchWin, m_Info.stMultiRecord.nRoundMatchLose);
		Util.SetRecord(m_LabelRoundMatchKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_KILLDEATH), m_Info.stMultiRecord.nRoundMatchKill, m_Info.stMultiRecord.nRoundMatchDeath);
		
		if (null != m_LabelRoundMatchMaxContiWin) {
			m_LabelRoundMatchMaxContiWin.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_WIN), m_Info.stMultiRecord.nRoundMatchMaxContinueWin);
		}
		if (null != m_LabelRoundMatchMaxContiKill) {
			m_LabelRoundMatchMaxContiKill.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_KILL), m_Info.stMultiRecord.nRoundMatchMaxContinueKill);
		}
		if (null != m_LabelRoundMatchMaxContiHead) {
			m_LabelRoundMatchMaxContiHead.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_HEAD), m_Info.stMultiRecord.nRoundMatchMaxContinueHeadShot);
		}

		// Only other users get the equipment tab, because the equipment labels are filled only
		// from m_Info.EquipmentList.
		if (null != m_EquipTab) {
			m_EquipTab.gameObject.SetActive(true);
		}


		//유저 장착 아이템.
		//0 : 빨간팀 캐릭터.
		//1 : 파란팀 캐릭터.
		//2 : 주무기.
		//3 : 보조무기.
		//4 : 근접(칼).
		//5 : 투척.
		if (null != m_Info.EquipmentList) {
			// Slots 0, 2, 3 and 4 are indexed with no count check, so a non-null list needs at
			// least five entries. Slot 1 is never read: the blue label is always cleared.
			if (null != m_LabelEquipCharacterRed) {
				m_LabelEquipCharacterRed.text = ClassSingleton<LanguageManager>.Instance.Get(ModelManager.Instance.GetNameIndex(m_Info.EquipmentList[0].nItemCode));
			}
			if (null != m_LabelEquipCharacterBlue) {
				//m_Info에 블루팀 캐릭터는 아직 전달되지 않는다.
				m_LabelEquipCharacterBlue.text = string.Empty;
			}
			if (null != m_LabelEquipPrimary) {
				m_LabelEquipPrimary.text = ClassSingleton<LanguageManager>.Instance.Get(WeaponPVManager.Instance.GetNameIndex(m_Info.EquipmentList[2].nItemCode));
			}
			if (null != m_LabelEquipSecondary) {
				m_LabelEquipSecondary.text = ClassSingleton<LanguageManager>.Instance.Get(WeaponPVManager.Instance.GetNameIndex(m_Info.EquipmentList[3].nItemCode));
			}
			if (null != m_LabelEquipMelee) {
				m_LabelEquipMelee.text = ClassSingleton<LanguageManager>.Instance.Get(WeaponPVManager.Instance.GetNameIndex(m_Info.EquipmentList[4].nItemCode));
			}
			if (null != m_LabelEquipThrow) {
				// The throw slot is optional. With exactly five entries, Count is 5, the test
				// fails, and the label shows "-".
				if (5 < m_Info.EquipmentList.Count) {
					m_LabelEquipThrow.text = ClassSingleton<LanguageManager>.Instance.Get(WeaponPVManager.Instance.GetNameIndex(m_Info.EquipmentList[5].nItemCode));
				} else {
					m_LabelEquipThrow.text = "-";
				}
			}
		}
	}

	
	public void ShowMyInfo()
	{
		m_bPlayer = true;

		// If no PlayerDB exists, the method returns with m_bPlayer already true and every label
		// still showing whatever was drawn last, which may be another user's data.
		PlayerDB player = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
		if (null == player) {
			return;
		}

		if (null != m_LabelNickname) {
			m_LabelNickname.text = player.GetNickname();
		}
		
		if (null != m_SpriteGrade) {
			m_SpriteGrade.spriteName = GlobalValue.GetSpriteGradeByClass(player.GetClass());
		}

		if (null != m_LabelLevel) {
			m_LabelLevel.text = GlobalValue.GetStringLevel(player.GetLevel());
		}

		Util.SetProgressBar(m_ProgressbarLevel, m_LabelLevelPercent, player.GetLevel(), player.GetEXP());

		if (null != m_LabelClanName) {
			// Unlike the other-user path, the clan name comes from the player record, not the
			// localized "no clan" text.
			m_LabelClanName.text = player.GetClanName();
		}
		
		if (null != m_LabelRanking) {
			m_LabelRanking.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_RANK), player.GetRank());
		}
		
		// Same order requirement as in ShowUserInfo: the rank text must be set before SetRankAdd
		// measures it.
		SetRankAdd(player.GetRank(), player.GetAddRank());

		Util.SetRecord(m_LabelWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_RESULT), player.GetTotalWin(), player.GetTotalLose());
		Util.SetRecord(m_LabelKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_KILLDEATH), player.GetTotalKill(), player.GetTotalDeath());
		
		if (null != m_LabelMaxContiWin) {
			m_LabelMaxContiWin.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_WIN), player.GetTotalContiWin());
		}
		if (null != m_LabelMaxContiKill) {
			m_LabelMaxContiKill.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_KILL), player.GetTotalContiKill());
		}
		if (null != m_LabelMaxContiHead) {
			m_LabelMaxContiHead.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_HEAD), player.GetTotalContiHead());
		}
		
		Util.SetRecord(m_LabelDeathMatchWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_RESULT), player.GetDeathMatchWin(), player.GetDeathMatchLose());
		Util.SetRecord(m_LabelDeathMatchKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_KILLDEATH), player.GetDeathMatchKill(), player.GetDeathMatchDeath());
		
		if (null != m_LabelDeathMatchMaxContiWin) {
			m_LabelDeathMatchMaxContiWin.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_WIN), player.GetDeathMatchContiWin());
		}
		if (null != m_LabelDeathMatchMaxContiKill) {
			m_LabelDeathMatchMaxContiKill.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_KILL), player.GetDeathMatchContiKill());
		}
		if (null != m_LabelDeathMatchMaxContiHead) {
			m_LabelDeathMatchMaxContiHead.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_HEAD), player.GetDeathMatchContiHead());
		}
		
		//라운드매치 상세 정보.
		Util.SetRecord(m_LabelRoundMatchWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_RESULT), player.GetRoundMatchWin(), player.GetRoundMatchLose());
		Util.SetRecord(m_LabelRoundMatchKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_LOBBY_USERINFO_KILLDEATH), player.GetRoundMatchKill(), player.GetRoundMatchDeath());
		
		if (null != m_LabelRoundMatchMaxContiWin) {
			m_LabelRoundMatchMaxContiWin.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_WIN), player.GetRoundMatchContiWin());
		}
		if (null != m_LabelRoundMatchMaxContiKill) {
			m_LabelRoundMatchMaxContiKill.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_KILL), player.GetRoundMatchContiKill());
		}
		if (null != m_LabelRoundMatchMaxContiHead) {
			m_LabelRoundMatchMaxContiHead.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LOBBY_USERINFO_CONTI_HEAD), player.GetRoundMatchContiHead());
		}

		if (null != m_EquipTab) {
			// Hidden for the local player because this method fills no equipment labels.
			m_EquipTab.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// InCur is the current rank and InAdd the change. The label shows the sum. Example: rank 12
	/// with InAdd -3 gives "( 9 ", a blue flipped arrow, then ")". With InAdd 4 it gives "( 16 "
	/// and a red upright arrow.
	/// </summary>
	private void SetRankAdd(int InCur, int InAdd)
	{
		// With no change, only the begin label is used, showing "( - )". The arrow and closing
		// label are disabled, since the dash text already carries both brackets.
		if (0 == InAdd) {
			if (null != m_LabelRankAddBegin) {
				m_LabelRankAddBegin.text = "( - )";
				if (null != m_LabelRanking) {
					Vector3 vecRank = m_LabelRanking.transform.localPosition;
					vecRank.y = m_LabelRankAddBegin.transform.localPosition.y;
					// Places the label 5 units to the right of the rank label's x plus its
					// rendered width, on the readout's own y, so it follows the rank text as that
					// text grows or shrinks.
					vecRank.x += (m_LabelRanking.printedSize.x + 5f);
					m_LabelRankAddBegin.transform.localPosition = vecRank;
				}
			}
			if (null != m_SpriteRankAdd) {
				m_SpriteRankAdd.enabled = false;
			}
			if (null != m_LabelRankAddEnd) {
				m_LabelRankAddEnd.enabled = false;
			}
		} else {
			// This branch needs all four widgets. If any is missing, none of them is touched and
			// they keep their state from the previous call.
			if (null != m_LabelRanking && null != m_LabelRankAddBegin && null != m_SpriteRankAdd && null != m_LabelRankAddEnd) {
				m_SpriteRankAdd.enabled = true;
				m_LabelRankAddEnd.enabled = true;
				
				m_LabelRankAddBegin.text = string.Format("( {0} ", (InCur + InAdd));
				m_LabelRankAddEnd.text = ")";
				
				Vector3 vecRank = m_LabelRanking.transform.localPosition;
				vecRank.y = m_LabelRankAddBegin.transform.localPosition.y;
				vecRank.x += (m_LabelRanking.printedSize.x + 5f);
				m_LabelRankAddBegin.transform.localPosition = vecRank;
				
				// The widgets are chained left to right from one running x. Example: rank at x 100
				// with width 60 puts the begin label at 165. A begin label 30 wide puts the arrow
				// at 195 and the closing label at 215.
				vecRank.x += m_LabelRankAddBegin.printedSize.x;
				m_SpriteRankAdd.transform.localPosition = vecRank;
				vecRank.x += 20f;
				m_LabelRankAddEnd.transform.localPosition = vecRank;
				
				// The scale is rebuilt from Vector3.one on each call, so a flip from an earlier
				// negative change is undone when the change turns positive.
				Vector3 vecScale = Vector3.one;
				if (0 < InAdd) {
					m_SpriteRankAdd.color = Color.red;
				} else {
					m_SpriteRankAdd.color = Color.blue;
					// A negative y scale mirrors the arrow sprite vertically, so the same sprite
					// points the other way for a rank drop.
					vecScale.y = -1f;
				}
				
				m_SpriteRankAdd.transform.localScale = vecScale;
			}		
		}
	}

	//---------------------------------------------------------------------------------------------------
	// Connect CEvent Handler
	//---------------------------------------------------------------------------------------------------
	private void OnClick()
	{
		// The click handler reads the sender from UIButton.current and logs and exits when it is
		// unset.
		if (null == UIButton.current) {
			Logger.on("UIButton.current.null <- " + name);
			return;
		}
		
		Logger.on("[UserInfoCenter] OnClick." + UIButton.current.name);
		switch(UIButton.current.name)
		{
		case "Closebtn":
			// The panel is closed through the instance UIManager returns, not through this
			// component directly. Nothing happens if UIManager has none.
			if (UIManager.Instance.GetUserInfoCenter()) {
				UIManager.Instance.GetUserInfoCenter().SetVisible(false);
			}
			break;
		}
	}

	public void OnChangedToggleLabelColor()
	{
		if (null == UIToggle.current) {
			return;
		}
		
		// The toggle that raised the event gets its child label colored white when on and a dark
		// grey-blue when off. Each tab's label therefore tracks its own state.
		if (UIToggle.current.value) {
			UIToggle.current.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
		} else {
			UIToggle.current.GetComponentInChildren<UILabel>().color = new Color(0.20784314f, 0.20392157f, 0.2509804f);
		}
	}
}

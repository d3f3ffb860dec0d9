/*
 * Builds the team scoreboard from the battle player list, sorted by kills then deaths, into eight
 * red and eight blue rows. Each row shows nickname, kills, deaths, grade and a background dimmed
 * for players who are dead, not ready or observing. RefreshScoreBoard pulls team totals, rebuilds
 * the rows and marks the winner or a draw; ResetPlayerScore also writes the map and mode or round
 * labels and hides the touch label. That label, turned on from outside, gates the close button,
 * which during the game over step asks the server proxy to return to the room.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;

/// <summary>
/// Orders players by kills descending, then deaths ascending: with equal 5 kills, a player with 1
/// death sorts before one with 2. A null on either side compares equal.
/// </summary>
public class ScoreSort : IComparer<BattlePlayerScoreData>
{
	public int Compare(BattlePlayerScoreData InLeft, BattlePlayerScoreData InRight)
	{
		if( InLeft == null || InRight == null )
			return 0;
		
		if( InLeft.nKill < InRight.nKill )
			return 1;
		else if( InLeft.nKill > InRight.nKill )
			return -1;
		
		if( InLeft.nDeath > InRight.nDeath )
			return 1;
		else if( InLeft.nDeath < InRight.nDeath )
			return -1;
		
		return 0;
	}
}

[Serializable]
public class PlayerScoreData
{
	/// <summary>
	/// Widgets and owner of one scoreboard row; a UserNo of 0 marks a row cleared by Reset.
	/// </summary>
	public UISprite	SpriteBack;
	public UISprite	SpriteGrade;
	public UILabel	LabelNickname;
	public UILabel	LabelKill;
	public UILabel	LabelDeath;

	public int UserNo;
	public string tag = string.Empty;

	/// <summary>
	/// Clears the row to blank text, the default grade sprite and the same whitish 48% alpha
	/// background the board uses for active players.
	/// </summary>
	public void Reset()
	{
		if( null != SpriteBack )
			SpriteBack.color = new Color(1.0f, 1.0f, 1.0f, 48.0f/100.0f);

		if( null != SpriteGrade )
			SpriteGrade.spriteName = "usergrade_n";

		if( null != LabelNickname )
			LabelNickname.text = string.Empty;
		
		if( null != LabelKill )
			LabelKill.text = string.Empty;
		
		if( null != LabelDeath )
			LabelDeath.text = string.Empty;
		
		UserNo = 0;
	}
}

public class HUDScoreBoard : UIBase
{
	#region USER CONSTANT

	/// <summary>
	/// Rows per team; the slot loops index both arrays up to this count, so each array needs at
	/// least eight entries.
	/// </summary>
	const int c_MAXLINE	= 8;

	#endregion

	#region SERIALIZE

	[SerializeField]
	private UILabel				m_LabelMapName;
	[SerializeField]
	private UILabel				m_LabelGameType;
	[SerializeField]
	private UILabel				m_LabelRedTeamScore;
	[SerializeField]
	private UILabel				m_LabelBlueTeamScore;

	[SerializeField]
	private PlayerScoreData[]	m_RedScore;
	[SerializeField]
	private PlayerScoreData[]	m_BlueScore;

	private UITweener[]			m_Tween = null;
	
	//승패 표시.
	[SerializeField]
	private UITexture			m_RedLight;
	[SerializeField]
	private UITexture			m_BlueLight;
	[SerializeField]
	private UISprite			m_RedWin;
	[SerializeField]
	private UISprite			m_BlueWin;

	// GAME OVER 글씨 위쪽에 있는 “글자 클릭하세요“ 라벨 작업
	[SerializeField]
	private UILabel				m_LabelTouchBoard;

	#endregion

	#region USER VARIABLE

	/// <summary>
	/// Both backgrounds use 48% alpha; gray marks dead, observing or unready players and white
	/// marks the others.
	/// </summary>
	private Color		m_ColorGray		= new Color(0.5f, 0.5f, 0.5f, 48.0f/100.0f);
	private Color		m_ColorWhite	= new Color(1.0f, 1.0f, 1.0f, 48.0f/100.0f);

	#endregion

	public	HUDScoreBoard()
	{
	}
	
	void	Awake ()
	{
		InitEventDelegate(this, "OnClick");

		m_Tween	= GetComponents<UITweener>();
		
		// 초기버그로인해 임시 스코어 여기있음.
		InitScoreBoard();
		
	}

	void	Start ()
	{
	}

	/// <summary>
	/// Zeroes the team totals and fills the rows from the current battle player list.
	/// </summary>
	void	InitScoreBoard()
	{
		if( null != m_LabelRedTeamScore )
			m_LabelRedTeamScore.text		= "0";
		
		if( null != m_LabelBlueTeamScore )
			m_LabelBlueTeamScore.text		= "0";
		
		ResetPlayerScore();
	}

	void	OnDestroy()
	{
		m_LabelRedTeamScore		= null;
		m_LabelBlueTeamScore	= null;

		m_RedScore				= null;
		m_BlueScore				= null;

		if( null != m_Tween )
		{
			for( int i = 0, count = m_Tween.Length; i < count; i++ )
				m_Tween[i] = null;
			
			m_Tween = null;
		}
		m_RedLight				= null;
		m_BlueLight				= null;
		m_LabelMapName			= null;
		m_LabelGameType			= null;
		m_RedWin				= null;
		m_BlueWin				= null;
		m_LabelTouchBoard		= null;
	}

	void	Update ()
	{
	}

	void	OnEnable()
	{
		if( null != m_Tween )
		{
			for( int i = 0, count = m_Tween.Length; i < count; i++ )
				m_Tween[i].PlayForward();
		}
	}

	void	OnDisable()
	{
		if( null != m_Tween )
		{
			for( int i = 0, count = m_Tween.Length; i < count; i++ )
				m_Tween[i].ResetToBeginning();
		}
	}

	// 점수판에서 제외될 리스트
	// 인원 재설정.
	public void RemovePlayerScore(FastArray<int> InPlayerList)
	{
		// For each user number, the first row index whose red or blue slot holds that user is
		// cleared, then the search moves to the next user. Other rows are not shifted up.
		if( null == InPlayerList )
			return;
		
		int len = InPlayerList.Count;
		for( int i=0; i<len; i++)
		{
			for (int j=0; j<c_MAXLINE; j++)
			{
				// red team
				if (m_RedScore[j] != null && m_RedScore[j].UserNo == InPlayerList[i])
				{
					m_RedScore[j].Reset();
					break; // break out of j-loop. not itarating to m_BlueScore
				}
				
				// blue team
				else if (m_BlueScore[j] != null && m_BlueScore[j].UserNo == InPlayerList[i])
				{
					m_BlueScore[j].Reset();
					break;
				}
			}
		}
	}
	
	// 스코어보드 값 설정.
	void SetScoreAtSlot( PlayerScoreData InSlotData, BattlePlayerScoreData InScoreData )
	{
		if( null == InSlotData || null == InScoreData )
			return;

		InSlotData.UserNo		= InScoreData.nUserNo;

		if( null != InSlotData.LabelNickname)
		{
			// The nickname is wrapped in a color tag closed by [-]: white for others and the
			// configured own-nickname color for the local player.
			string nickColor = "[FFFFFF]";

			// 자신이라면 닉 칼라 설정
			if( ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == InScoreData.nUserNo )
				nickColor = GlobalValue.GetMyNicknameColorText();

			// 닉네임 색상 추가
			InSlotData.LabelNickname.text	= nickColor + InScoreData.strNickName + "[-]";
		}
		
		if( null != InSlotData.LabelKill)
			InSlotData.LabelKill.text		= InScoreData.nKill.ToString();
			
		if( null != InSlotData.LabelDeath)
			InSlotData.LabelDeath.text		= InScoreData.nDeath.ToString();

		if( null != InSlotData.SpriteBack )
		{
			PlayerDB playerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
			// The local player's row is gray while dead or observing; if no player object exists,
			// its color stays as it was.
			if( playerDB != null && playerDB.GetUserNo() == InScoreData.nUserNo )
			{
				if( null != ClassSingleton<GameDocument>.Instance.GetPlayer() )
				{
					if( ClassSingleton<GameDocument>.Instance.GetPlayer().IsInDead() || ClassSingleton<GameDocument>.Instance.GetPlayer().IsObserverMode() )
						InSlotData.SpriteBack.color = m_ColorGray;
					else
						InSlotData.SpriteBack.color = m_ColorWhite;
				}
			}
			else
			{
				// Other players are gray when not ready, or when ready with a character found
				// dead; a ready player with no character found stays white.
				bool ready = BattlePlayer.Instance.GetReadyByUserNo(InScoreData.nUserNo);
				if( false == ready )
				{
					InSlotData.SpriteBack.color = m_ColorGray;
				}
				else
				{
					Character character = MultiManager.Instance.GetCharacterByUserNo(InScoreData.nUserNo);
					// 캐릭터가 계속 남아있는 버그 수정
					if( null != character && character.IsInDead() )
					{
						InSlotData.SpriteBack.color = m_ColorGray;
					}
					else
					{
						InSlotData.SpriteBack.color = m_ColorWhite;
					}
				}
			}
		}
		
		if( null != InSlotData.SpriteGrade)
			InSlotData.SpriteGrade.spriteName	= GlobalValue.GetSpriteGradeByClass(InScoreData.byClass);
	}

	public void ResetPlayerScore()
	{
		if( null != m_RedScore && null != m_BlueScore )
		{
			for( int i=0; i<c_MAXLINE; i++)
			{
				if (m_RedScore[i] != null)
				{
					m_RedScore[i].Reset();
				}
				
				if (m_BlueScore[i] != null)
				{
					m_BlueScore[i].Reset();
				}
			}
			
			// Rows are cleared first, then refilled in sorted order, with each team taking its
			// next free row. Sorted red 10 kills, blue 8 and red 3 fill red rows 0 and 1 and blue
			// row 0.
			List<BattlePlayerScoreData> list = new List<BattlePlayerScoreData>();
			BattlePlayer.Instance.CopyToList(ref list);
			list.Sort(new ScoreSort());
				
			int redCt = 0;
			int blueCt = 0;
				
			// At most the first 16 sorted entries are placed, and entries whose team is neither
			// red nor blue are skipped.
			for( int i=0; i<16; i++)
			{
				if( i >= list.Count)
					break;
					
				if ( list[i].byTeam == (byte)TeamType.red )
				{
					if (m_RedScore[redCt] != null)
					{
						SetScoreAtSlot(m_RedScore[redCt], list[i]);
						redCt++;
					}
				}
				else if ( list[i].byTeam == (byte)TeamType.blue)
				{
					if (m_BlueScore[blueCt] != null)
					{
						SetScoreAtSlot(m_BlueScore[blueCt], list[i]);
						blueCt++;
					}
				}
			}
			
			// Rows after the last filled one are cleared again so none keep old data.
			for( int i=redCt; i<c_MAXLINE; i++)
			{
				m_RedScore[i].Reset();
			}
			for( int i=blueCt; i<c_MAXLINE; i++)
			{
				m_BlueScore[i].Reset();
			}
		}
		
		// Round & Map Name 
		if( null != m_LabelMapName && null != m_LabelGameType )
		{
			// Death match shows the map's mode name; any other game type shows the local round
			// number.
			MapInfoData mapInfo = MapInfoManager.Instance.GetData(ClassSingleton<GameDocument>.Instance.GetLocalMapIndex());
			if( null != mapInfo)
			{
				m_LabelMapName.text = ClassSingleton<LanguageManager>.Instance.Get(mapInfo.m_MapNameIndex);
				if( ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.DeathMatch) )
					m_LabelGameType.text = ClassSingleton<LanguageManager>.Instance.Get( mapInfo.m_ModeNameIndex );
				else
					m_LabelGameType.text = "ROUND " + ClassSingleton<GameDocument>.Instance.GetLocalRound();
			}
		}
		
		// Every rebuild hides the touch label, so the close button does nothing until the label is
		// turned on again.
		OnOffLabelTouchBoard(false);
	}
	
	public void SetTeamScore(int InRed, int InBlue)
	{
		if( null != m_LabelRedTeamScore )
			m_LabelRedTeamScore.text		= InRed.ToString();
		
		if( null != m_LabelBlueTeamScore )
			m_LabelBlueTeamScore.text		= InBlue.ToString();
	}
		
	public void RefreshScoreBoard(bool InBattleResult, bool InRoundResult)
	{
		SetTeamScore(MultiManager.Instance.GetTeamScore((byte)TeamType.red), MultiManager.Instance.GetTeamScore((byte)TeamType.blue));
		
		ResetPlayerScore();
		
		// 승패 결과
		// 좀 무식하게 짜짬.
		if( null != m_RedWin )
			m_RedWin.enabled	= false;
		
		if( null != m_BlueWin )
			m_BlueWin.enabled	= false;
		
		// The battle result takes precedence over the round result. A winner value of LAST is
		// shown as a draw on both teams, and any value other than red, blue or LAST shows no mark.
		TeamType teamResult = TeamType.LAST;
		if(InBattleResult)
			teamResult = (TeamType)ClassSingleton<GameDocument>.Instance.GetBattleWinTeam();
		else if(InRoundResult)
			teamResult = (TeamType)ClassSingleton<GameDocument>.Instance.GetRoundWinTeam();

		if(InBattleResult || InRoundResult)
		{
			if ( teamResult == TeamType.LAST )
			{
				if( null != m_RedWin )
				{
					m_RedWin.spriteName = "gameresult_mark_draw";
					m_RedWin.enabled	= true;
				}
				
				if( null != m_BlueWin )
				{
					m_BlueWin.spriteName = "gameresult_mark_draw";
					m_BlueWin.enabled	= true;
				}
			}
			else if ( teamResult == TeamType.red )
			{
				if( null != m_RedWin )
				{
					m_RedWin.spriteName = "gameresult_mark_win";
					m_RedWin.enabled	= true;
				}
			}
			else if ( teamResult == TeamType.blue )
			{
				if( null != m_BlueWin )
				{
					m_BlueWin.spriteName = "gameresult_mark_win";
					m_BlueWin.enabled	= true;
				}
			}
		}
		
		// Round & Map Name 
		if( ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.RoundMatch) && null != m_LabelGameType )
			m_LabelGameType.text = "ROUND " + ClassSingleton<GameDocument>.Instance.GetLocalRound();
	}

	public void OnOffLabelTouchBoard(bool InOn)
	{
		if( null != m_LabelTouchBoard )
			m_LabelTouchBoard.enabled = InOn;
	}
	bool IsOnLabelTouchBoard()
	{
		if( null != m_LabelTouchBoard )
			return m_LabelTouchBoard.enabled;
		
		return false;
	}

	void	OnClick ()
	{
		if( null == UIButton.current )
		{
			Logger.on("UIButton.current.null <- "+name);
			
			return;
		}
		
		switch(UIButton.current.name)
		{
		case "BtnClose":
			// The return request is sent only in the game over step while the touch label is
			// shown, and it also needs a server proxy.
			if( null != ClassSingleton<GameDocument>.Instance.GetScene() && SceneBase.SceneSteps.GameOver == ClassSingleton<GameDocument>.Instance.GetScene().GetSceneStep() )
			{
				if( IsOnLabelTouchBoard() )
				{
					if( null != NetworkClient.Instance.GetProxy() )
					{
						NetworkClient.Instance.GetProxy().ReturnRoom(HostID.HostID_Server, RmiContext.SecureReliableSend);
						WaitProgress.Instance.Show();
					}
				}
			}

			break;
		}
	}
}

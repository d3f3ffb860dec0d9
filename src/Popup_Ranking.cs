/*
 * Fills one ranking row's labels and sprites from a RankingData, and shows a popup that displays
 * the local player's own row. RankingUISet.SetData writes the rank, class grade sprite, nickname
 * and win/lose and kill/death records, or dashes and zeros when there is no data. SetRankAdd then
 * lays out the rank-change indicator centred under the rank label. PopUp_Ranking owns one such
 * set, fills it from RankingManager.GetMyData every time it opens, and closes when the button
 * named "CloseBtn" is clicked.
 */
using UnityEngine;

[System.Serializable]
public class RankingUISet {
	public UILabel		m_LabelRank;
	public UILabel		m_LabelRankAddBegin;
	public UISprite		m_SpriteRankAdd;
	public UILabel		m_LabelRankAddEnd;
	public UISprite		m_SpriteClanMark;
	[SerializeField]	UISprite	m_SpriteClass;

	public UILabel		m_LabelNickname;
	public UILabel		m_LabelWinLose;
	public UILabel		m_LabelKillDeath;

	/// <summary>
	/// A null InData gives a placeholder row: dashes, a 0/0 record, grade sprite for class 0 and no
	/// rank change. Every widget is null-checked, so a set with only some widgets assigned still
	/// works.
	/// </summary>
	public void				SetData( RankingData InData )
	{
		if( InData == null )	{
			if( null != m_LabelRank )	{		// include "-"
				m_LabelRank.text = "-";
			}

			// An add value of 0 switches the indicator to its "( - )" form and hides the arrow and
			// closing label.
			SetRankAdd( 0, 0 );

			if( null != m_SpriteClass )	{
				m_SpriteClass.spriteName = GlobalValue.GetSpriteGradeByClass( 0 );
			}
			
			if( null != m_LabelNickname )	{
				m_LabelNickname.text = "-";
			}

            Util.SetRecord(m_LabelWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_RANKING_WINLOSE), 0, 0);
            Util.SetRecord(m_LabelKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_RANKING_KILLDEATH), 0, 0);

			if( null != m_SpriteClanMark )	{
				m_SpriteClanMark.spriteName = string.Empty;
			}
		}
		else	{
			if( null != m_LabelRank )	{
				// A rank of 0 means the player is not in the ranking, so a dash is shown instead
				// of "0".
				if( 0 == InData.nRank )	{		// NOT included ranking.
					m_LabelRank.text = "-";
				}
				else	{
					m_LabelRank.text = InData.nRank.ToString();		// rank
				}
			}

			SetRankAdd( InData.nRank, InData.nAddRank );
			
			if( null != m_SpriteClass )	{
				m_SpriteClass.spriteName = GlobalValue.GetSpriteGradeByClass( InData.byClass );
			}	
			
			if( null != m_LabelNickname )	{
				m_LabelNickname.text = InData.strNickName;
			}

            Util.SetRecord(m_LabelWinLose, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_RANKING_WINLOSE), InData.nWin, InData.nLose);
            Util.SetRecord(m_LabelKillDeath, ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF3_RANKING_KILLDEATH), InData.nKill, InData.nDeath);

			// The clan mark is cleared in both branches; no clan data is read here.
			if( null != m_SpriteClanMark )	{
				m_SpriteClanMark.spriteName = string.Empty;
			}

            // For nicknames containing this marker, logs the class value, the chosen sprite name
            // and its atlas name (or "NULL") in colour, to check the grade sprite lookup.
            if (InData.strNickName.Contains("TestPlayer01"))
            {
                UIAtlas atlas = m_SpriteClass.atlas;
                string atlasName = "NULL";
                if (null != atlas)
                {
                    atlasName = atlas.name;
                }

                string spriteName = m_SpriteClass.spriteName;
                Logger.on(
                    ">>" + ( TintColorInConsoleInDebugLog.Tint( InData.byClass.ToString() )).Red + " / " +
                    ( TintColorInConsoleInDebugLog.Tint( spriteName)).Green + " / " +
                    ( TintColorInConsoleInDebugLog.Tint( atlasName)).Cyan
                );
            }
		}
	}

	/// <summary>
	/// Positions the rank-change widgets relative to m_LabelRank's x and m_LabelRankAddBegin's own
	/// y. InCur is not read. A zero InAdd shows "( - )" centred on the rank. Any other value shows
	/// "( N " + arrow + ")" with N = |InAdd|.
	/// </summary>
	void			SetRankAdd( int InCur, int InAdd )
	{
		if( 0 == InAdd )	{		// include '0' rank ( - )
			if( null != m_LabelRankAddBegin )	{
				m_LabelRankAddBegin.text = "( - )";

				if( null != m_LabelRank )	{
					float halfLen = m_LabelRankAddBegin.printedSize.x * 0.5f;
					Vector3 pos = m_LabelRank.transform.localPosition;
					pos.y = m_LabelRankAddBegin.transform.localPosition.y;
					pos.x -= halfLen;
					m_LabelRankAddBegin.transform.localPosition = pos;
				}
			}
			
			if( null != m_SpriteRankAdd )	{
				m_SpriteRankAdd.enabled = false;
			}
			
			if( null != m_LabelRankAddEnd )	{
				m_LabelRankAddEnd.enabled = false;
			}
		}
		else	{
			// The signed case needs all four widgets; if any is missing, nothing changes.
			if( null != m_LabelRank && null != m_LabelRankAddBegin && null != m_SpriteRankAdd && null != m_LabelRankAddEnd )	{
				m_SpriteRankAdd.enabled = true;
				m_LabelRankAddEnd.enabled = true;
				
				int absRank = Mathf.Abs( InAdd );
				m_LabelRankAddBegin.text = string.Format( "( {0} ", absRank );
				m_LabelRankAddEnd.text = ")";

				// restriction: '+' / '-' sprite's ratio is fixed!!
				const float centerPos = 20.0f;
				// Total width is begin text + 20 arrow slot + end text. Example: widths 30 and 10
				// give halfLen 30; with the rank at x=0 the begin label goes to -30, the arrow to
				// 0 and ")" to 20.
				float halfLen = ( m_LabelRankAddBegin.printedSize.x + centerPos + m_LabelRankAddEnd.printedSize.x ) * 0.5f;
				Vector3 pos = m_LabelRank.transform.localPosition;
				pos.y = m_LabelRankAddBegin.transform.localPosition.y;
				pos.x -= halfLen;
				m_LabelRankAddBegin.transform.localPosition = pos;

				pos.x += m_LabelRankAddBegin.printedSize.x;
				m_SpriteRankAdd.transform.localPosition = pos;
				pos.x += centerPos;
				m_LabelRankAddEnd.transform.localPosition = pos;

				// The scale starts at one on every call, so a flip left from an earlier rank drop
				// does not carry over to a rise.
				Vector3 scale = Vector3.one;
				if( 0 < InAdd )	{				// rank UP
					m_SpriteRankAdd.color = Color.red;
				}
				else	{						// rank DOWN
					m_SpriteRankAdd.color = Color.blue;
					// A negative y scale flips the same arrow sprite so it points down for a rank
					// drop.
					scale.y = -1.0f;
				}

				m_SpriteRankAdd.transform.localScale = scale;
			}
		}
	}

	/// <summary>
	/// Only drops the references; the widgets themselves are not destroyed.
	/// </summary>
	public void		Clear()
	{
		m_LabelRank = null;
		m_LabelRankAddBegin = null;
		m_SpriteRankAdd = null;
		m_LabelRankAddEnd = null;
		
		m_SpriteClanMark = null;
		m_SpriteClass = null;
		m_LabelNickname = null;
		m_LabelWinLose = null;
		m_LabelKillDeath = null;
	}
}

public class PopUp_Ranking : PopupBase {
	[SerializeField]	UISprite			m_SpriteMask;
	/// <summary>
	/// The local player's ranking row.
	/// </summary>
	[SerializeField]	RankingUISet		m_MyDatas;
	
	void		Awake()
	{
		// Routes this popup's button events to OnClick, which reads UIButton.current to tell which
		// button fired.
		InitEventDelegate( this, "OnClick" );

		// mask 화면에 맞추기
		Util.ArrangeBackground( m_SpriteMask );
	}

	protected override void	OnDestroy()
	{
		m_SpriteMask = null;
		if( null != m_MyDatas )	{
			m_MyDatas.Clear();
		}
		m_MyDatas = null;
		
		base.OnDestroy();
	}

	protected override void Open ()	{
		base.Open ();

		// Refreshes on every open, so the row reflects the current ranking data.
		if( null != m_MyDatas )	{
			// 내정보 갱신
			m_MyDatas.SetData( ClassSingleton<RankingManager>.Instance.GetMyData() );
		}
	}
	
	void		Hide()	{
		Close ();
	}

	void		OnClick ()
	{
		// Without a current button there is no name to switch on, so the click is only logged.
		if( null == UIButton.current ) {
			Logger.on("UIButton.current.null <- "+name);
			return;
		}
		
		Logger.on("[PopUp_Ranking] OnClick."+UIButton.current.name);
		
		// Only "CloseBtn" is handled; other button names are logged above and otherwise ignored.
		switch( UIButton.current.name )
		{
		case "CloseBtn":
			Hide ();
			break;	
		}
	}
}

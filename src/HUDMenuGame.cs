/*
 * Holds the in-game HUD panels. HUDHealth shows the HP number. HUDMenuLeft and HUDMenuTopLeft only
 * route clicks to the scene's OnClick. HUDMenuTop shows the match clock, goal limit, team scores,
 * own-team markers and per-team markers. HUDMenuTop's Update counts the stored remaining time down
 * each frame and makes the clock blink red under 30 seconds.
 */
using UnityEngine;


public class HUDHealth : UIBase
{
	[SerializeField]
	private	UILabel	m_LabelHP;

	private void	Awake()
	{
		InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
	}

	private void	OnDestroy()
	{
		m_LabelHP = null;
	}

	public void	SetLabelHP(int InCur)
	{
		if(null != m_LabelHP)
		{
			m_LabelHP.text = string.Format("{0}", InCur);
		}
	}
}


public class HUDMenuLeft : UIBase
{
	private void	Awake()
	{
		InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
	}
}

public class HUDMenuTop : UIBase
{
	[SerializeField]
	private	UILabel	m_GoalTime;

	[SerializeField]
	private	UILabel	m_GoalLimit;

	[SerializeField]
	private	UILabel	m_RedTeamScore;

	[SerializeField]
	private	UILabel	m_BlueTeamScore;

	[SerializeField]
	private	GameObject		m_RedMyTeam;

	[SerializeField]
	private	GameObject		m_BlueMyTeam;

	[SerializeField]
	private	UILabel			m_LabelPracticeDesc;

	[SerializeField]
	private	GameObject		m_OpenScoreBoard;

	/// <summary>
	/// Starts at ten minutes. SetGoalTime overwrites it, and Update counts down from whatever value
	/// was last set.
	/// </summary>
	private	float	m_RemainedGoalTime = 60f * 10f;

	private	float	m_NotEnoughTime = 0f;

	[SerializeField]
	private	HUDTeamMarker[]	m_HUDTeamMark = new HUDTeamMarker[2];

	private void	Awake()
	{
		if(null != m_OpenScoreBoard)
		{
			UIEventListener.Get(m_OpenScoreBoard).onPress += ClassSingleton<GameDocument>.Instance.GetScene().OnPress;
		}
	}

	private void	OnDestroy()
	{
		m_GoalTime = null;
		m_GoalLimit = null;

		m_RedTeamScore = null;
		m_BlueTeamScore = null;

		m_OpenScoreBoard = null;

		m_RedMyTeam = null;
		m_BlueMyTeam = null;

		m_LabelPracticeDesc = null;

		m_HUDTeamMark = null;
	}

	public void		SetGoalTime(float InTime)
	{
		if(null != m_GoalTime)
		{
			m_RemainedGoalTime = InTime;

			// For example, 125.7 seconds gives min 2 and sec 5, shown as 02:05. The stored time
			// only changes when the label exists.
			int min = (int)(InTime / 60f);
			int sec = (int)(InTime - (min * 60));

			m_GoalTime.text = string.Format("{0:D2}:{1:D2}", min, sec);
		}
	}

	public void		SetGoalLimit(int InLimit)
	{
		if(null != m_GoalLimit)
		{
			m_GoalLimit.text = InLimit.ToString();
		}
	}

	public void		SetMyTeam(TeamType InMyTeam)
	{
		// Both checks run, so a team other than red or blue turns on neither marker, and no marker
		// is ever turned off here.
		if((TeamType.red == InMyTeam) && (null != m_RedMyTeam))
		{
			m_RedMyTeam.SetActive(true);
		}
		if((TeamType.blue == InMyTeam) && (null != m_BlueMyTeam))
		{
			m_BlueMyTeam.SetActive(true);
		}
	}

	public void		ResetTeamScore()
	{
		for(byte i = 0; i < 2; i++)
		{
			SetTeamScore(i, 0);
		}
	}

	public void		SetTeamScore(byte InTeam, int InTeamScore)
	{
		// Team index 0 is red and 1 is blue; other indexes are ignored.
		if((0 == InTeam) && (null != m_RedTeamScore))
		{
			m_RedTeamScore.text = InTeamScore.ToString();
		}
		else if((1 == InTeam) && (null != m_BlueTeamScore))
		{
			m_BlueTeamScore.text = InTeamScore.ToString();
		}
	}

	public void		SetTeamMarkTotal(int InTotalRed, int InTotalBlue)
	{
		if(null == m_HUDTeamMark)
		{
			return;
		}

		// Slot 0 takes red and slot 1 takes blue, so the array set in the Inspector needs at least
		// two entries.
		if(null != m_HUDTeamMark[0])
		{
			m_HUDTeamMark[0].SetTotal(InTotalRed);
		}
		if(null != m_HUDTeamMark[1])
		{
			m_HUDTeamMark[1].SetTotal(InTotalBlue);
		}
	}

	public void		SetTeamMarkDead(int InDeadRed, int InDeadBlue)
	{
		if(null == m_HUDTeamMark)
		{
			return;
		}

		if(null != m_HUDTeamMark[0])
		{
			m_HUDTeamMark[0].SetDead(InDeadRed);
		}
		if(null != m_HUDTeamMark[1])
		{
			m_HUDTeamMark[1].SetDead(InDeadBlue);
		}
	}

	public void		OnOffLabelPracticeDesc(bool InOn)
	{
		if(null != m_LabelPracticeDesc)
		{
			m_LabelPracticeDesc.enabled = InOn;
		}
	}

	private void	Update()
	{
		float time = m_RemainedGoalTime;
		if(0 < time)
		{
			time -= Time.deltaTime;
		}
		if(0 > time)
		{
			time = 0;
		}
		// SetGoalTime stores the reduced time back, which is what moves the countdown forward
		// between frames; without a clock label the time stays fixed.
		SetGoalTime(time);

		// 남은 시간이 30초일 때, 깜빡이기 시작
		if(30 > m_RemainedGoalTime)
		{
			m_NotEnoughTime += Time.deltaTime;
			// Each one-second cycle is white for the first half and red for the second, and then
			// the timer resets.
			if(1f < m_NotEnoughTime)
			{
				m_GoalTime.color = Color.white;
				m_NotEnoughTime = 0f;
			}
			else if(0.5f < m_NotEnoughTime)
			{
				m_GoalTime.color = Color.red;
			}
			else
			{
				m_GoalTime.color = Color.white;
			}
		}
		else
		{
			m_GoalTime.color = Color.white;
			m_NotEnoughTime = 0f;
		}
	}

}

public class HUDMenuTopLeft : UIBase
{
	private void	Awake()
	{
		InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
	}
}

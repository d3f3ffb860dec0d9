/*
 * Shows end-of-match results and then steps through the result screens. OpenWin turns on the red,
 * blue or draw banner and, when effect sounds are enabled, plays the matching sound. OpenZombieWin
 * shows the zombie-mode banners and plays no sound. OpenHUDScoreBoard picks a coroutine by game
 * type. Both coroutines hide the touch-board label and the round counter and stop the local
 * player's firing and scope. The zombie path then shows its reward panel. The normal path shows
 * and refreshes the score board, waits two seconds and then shows the result reward panel.
 */
using UnityEngine;
using System.Collections;

public class HUDGameResult : UIBase 
{
	[SerializeField]
	private	GameObject	m_RedWin;

	[SerializeField]
	private	GameObject	m_BlueWin;

	[SerializeField]
	private	GameObject	m_Draw;

	[SerializeField]
	private	GameObject	m_ZombieWin;

	[SerializeField]
	private	GameObject	m_ZombieLose;

	private void	Start()
	{
	}

	public void		OpenWin(TeamType InTeam)
	{
		if((TeamType.red == InTeam) && (null != m_RedWin))
		{
			m_RedWin.SetActive(true);
		}
		else if((TeamType.blue == InTeam) && (null != m_BlueWin))
		{
			m_BlueWin.SetActive(true);
		}
		else if(null != m_Draw)
		{
			m_Draw.SetActive(true);
		}

		if(true == OptionData.Instance.GetPlayFXSound() && null != UIManager.Instance.GetSoundBox())
		{
			if(InTeam == TeamType.red)
      		{
        		UIManager.Instance.GetSoundBox().PlaySound("ResultRedWin");
      		}
			else if(InTeam == TeamType.blue)
      		{
        		UIManager.Instance.GetSoundBox().PlaySound("ResultBlueWin");
      		}
			else
      		{
        		UIManager.Instance.GetSoundBox().PlaySound("ResultDraw");
      		}
		}
	}

	public void		OpenZombieWin(TeamType InTeam)
	{
		// A red result shows the zombie win banner and a blue result shows the lose banner; other
		// teams show nothing.
		if((TeamType.red == InTeam) && (null != m_ZombieWin))
		{
			m_ZombieWin.SetActive(true);
		}
		else if((TeamType.blue == InTeam) && (null != m_ZombieLose))
		{
			m_ZombieLose.SetActive(true);
		}
	}

	public void		OpenHUDScoreBoard()
	{
		if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			StartCoroutine(CoOpenHUDZombieScoreBoard());
		}
		else
		{
			StartCoroutine(CoOpenHUDScoreBoard());
		}
	}

	private IEnumerator		CoOpenHUDZombieScoreBoard()
	{
		// 점수판 열기 전에 팀원표시를 지운다.
		if(null != UIManager.Instance.GetHUDScoreBoard())
		{
			UIManager.Instance.GetHUDScoreBoard().OnOffLabelTouchBoard(false);
		}


		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != player)
		{
			player.OnFire(false);
			player.ReleaseScope();
		}

		if(null != UIManager.Instance.GetHUDRoundCount())
		{
			UIManager.Instance.GetHUDRoundCount().SetVisible(false);
		}

		if(null != UIManager.Instance.GetHUDZombieResultReward())
		{
			UIManager.Instance.GetHUDZombieResultReward().SetVisible(true);
		}


		// Nothing follows this wait, so it only delays the end of the coroutine.
		yield return new WaitForSeconds(1.0f);
	}

	private IEnumerator		CoOpenHUDScoreBoard()
	{
		// 점수판 열기 전에 팀원표시를 지운다.
		if(null != UIManager.Instance.GetHUDScoreBoard())
		{
			UIManager.Instance.GetHUDScoreBoard().OnOffLabelTouchBoard(false);
		}


		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null != player)
		{
			player.OnFire(false);
			player.ReleaseScope();
		}

		if(null != UIManager.Instance.GetHUDRoundCount())
		{
			UIManager.Instance.GetHUDRoundCount().SetVisible(false);
		}

		//스코어 보드 표시
		if(null != UIManager.Instance.GetHUDScoreBoard())
		{
			UIManager.Instance.GetHUDScoreBoard().SetVisible(true);
			UIManager.Instance.GetHUDScoreBoard().RefreshScoreBoard(true, false);
		}


		yield return new WaitForSeconds(2.0f);

		// 결과 보상 창에 스코어 보드를 인계한다.
		if(null != UIManager.Instance.GetHUDResultReward())
		{
			UIManager.Instance.GetHUDResultReward().SetVisible(true);
		}

		// Nothing follows this wait, so it only delays the end of the coroutine.
		yield return new WaitForSeconds(1.0f);
	}
}

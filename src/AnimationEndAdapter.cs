/*
 * An animation-end hook: it opens the scoreboard when the result HUD exists, then hides its own
 * object.
 */
using UnityEngine;

public class AnimationEndAdapter : MonoBehaviour
{
	public void OnEnd()
	{
		if (UIManager.Instance.GetHUDGameResult() == true)
		{
			UIManager.Instance.GetHUDGameResult().OpenHUDScoreBoard();
		}

		gameObject.SetActive(false);
	}
}

/*
 * Right-hand item panel that slides in through a child TweenPosition and resets it on disable. It
 * chooses which masks and info board to show from the visibility of two other UI screens.
 */
using UnityEngine;

public class ItemRight : UIBase
{
	TweenPosition	m_TweenPos;

	public GameObject	Mask;
	public GameObject	InfoBoard2;
	public GameObject	Mask2;

	void Awake()
	{
		m_TweenPos = GetComponentInChildren<TweenPosition>();
	}

	void OnEnable()
	{
		if (null != m_TweenPos)
			m_TweenPos.PlayForward();

		if (null != Mask2) {
			BoxCollider box = Mask2.GetComponent<BoxCollider>();
			if (null != box)
				box.size = new Vector3( Screen.width, Screen.height, 1f );
		}
	}

	void OnDisable()
	{
		if (null != m_TweenPos)
			m_TweenPos.ResetToBeginning();
	}

	void OnDestroy()
	{

	}

	public void MaskVisible()
	{
		InfoBoard2.SetActive( false );
		Mask.SetActive( false );
		Mask2.SetActive( false );
		// Both checks can pass at once, which shows InfoBoard2 with both masks.
		if( UIManager.Instance.GetMenuRoomListRight().IsVisible() ) {
			InfoBoard2.SetActive( true );
			Mask.SetActive( true );
		}
		if( UIManager.Instance.GetMultiPlayWaitRoomCenter().IsVisible() ) {
			InfoBoard2.SetActive( true );
			Mask2.SetActive( true );
		}
	}
}

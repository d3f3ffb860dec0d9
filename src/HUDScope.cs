/*
 * Toggles the scope's two fire buttons together. When showing them, it moves each one to the world
 * position of the matching fire HUD's button, and keeps its current position if that HUD is
 * absent.
 */
using UnityEngine;

public class HUDScope : UIBase
{
	#region SERIALIZE

	[SerializeField]
	private UISprite	m_SpriteScope;
	[SerializeField]
	private GameObject	m_ButtonFireObj;
	[SerializeField]
	private GameObject	m_ButtonFire2Obj;

	#endregion

	public HUDScope()
	{
	}

	void Awake()
	{
	}

	void OnDestroy()
	{
		m_SpriteScope		= null;
	}

	public void OnOffButtonFire(bool InOn)
	{
		if( null != m_ButtonFireObj )
		{
			m_ButtonFireObj.SetActive(InOn);
			if( InOn )
			{
				Vector3 pos = m_ButtonFireObj.transform.position;
				if( UIManager.Instance.GetHUDFireBR() )
					pos = UIManager.Instance.GetHUDFireBR().GetBtnFireWorldPosition();
				m_ButtonFireObj.transform.position = pos;
			}
		}

		if( null != m_ButtonFire2Obj )
		{
			m_ButtonFire2Obj.SetActive(InOn);
			if( InOn )
			{
				Vector3 pos = m_ButtonFire2Obj.transform.position;
				if( UIManager.Instance.GetHUDFireBL() )
					pos = UIManager.Instance.GetHUDFireBL().GetBtnFireWorldPosition();
				m_ButtonFire2Obj.transform.position = pos;
			}
		}
	}
}

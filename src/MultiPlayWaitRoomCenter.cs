/*
 * Renders a team-versus-team waiting room from RoomManager's slot and player lists: RoomSetting
 * and UpdateAllPlayer fill the red and blue slot widgets, lock overlays and per-team counts, and
 * UpdatePlayer sets the ready/start button from the local player's role and states. Slot arrays
 * are indexed by slot number, not by list position. SlotControl records the clicked slot in
 * m_SlotData, which the lookup helpers and the popup balloon then read. The Back button hides chat
 * and asks the server for the room selection screen with EnterSelectRoom.
 */
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;
using ShareType;

public class MultiPlayWaitRoomCenter : UIBase
{
	#region Label
	/// <summary>
	/// Per-slot widgets for the red team, indexed by slot number; UpdateAllPlayer touches indexes 0
	/// to 7, so each array needs at least 8 entries.
	/// </summary>
	[SerializeField]	
	private SlotData[] m_RedSlotData = null;
	[SerializeField]	
	private SlotData[] m_BlueSlotData = null;
	[SerializeField]
	private UILabel m_LabelRedCount = null;
	[SerializeField]
	private UILabel m_LabelBlueCount = null;    

	#endregion

	#region Message
	public GameObject m_BackBtn = null;
	private GameObject m_ReadyBtn = null;
	#endregion
	private SceneLobby m_SceneLobby = null;

	/// <summary>
	/// Scratch value for RoomSetting's loop; after it runs, it holds the last slot number
	/// processed.
	/// </summary>
	private int m_Slotnumber;

	/// <summary>
	/// The slot last passed to SlotControl; the lookup helpers read its team and slot without a
	/// null check, so it must be set before they run.
	/// </summary>
	private MultiPlayWaitRoomCenterButtons m_SlotData = null;

	private void Awake()
	{
		// Objects named "SceneLobby" and "ReadyBtn" must exist when Awake runs, because
		// GetComponent is called on the Find result directly.
		m_SceneLobby = GameObject.Find("SceneLobby").GetComponent<SceneLobby>();
		m_ReadyBtn = GameObject.Find("ReadyBtn");
	}

	private void Start()
	{}

	private void OnDestroy ()
	{
		m_LabelRedCount				= null;
		m_LabelBlueCount = null;
	}

	private void OnEnable()
	{
		// done loaded scene
		if( null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI )
		{
			return;
		}

		// While the room is shown, the mannequin's collision is turned off; OnDisable turns it
		// back on.
		if( UIManager.Instance.GetMenuMannequinDrag() )
			UIManager.Instance.GetMenuMannequinDrag().OnOffCollision(false);
	}

	private void OnDisable()
	{
		if( UIManager.Instance.GetMenuMannequinDrag() )
			UIManager.Instance.GetMenuMannequinDrag().OnOffCollision(true);
	}

	/// <summary>
	/// Hides every listed slot's player panel and shows or hides its lock overlay from the lock
	/// flag. Team 0 is red and any other team is blue. The method does nothing until the lobby and
	/// both arrays exist.
	/// </summary>
	public void RoomSetting()
	{
		if(null == m_SceneLobby) return;
		if(m_RedSlotData == null || m_BlueSlotData == null) return;
		
		int SlotCount = RoomManager.Instance.GetSlotListCount();		
		for(int i=0; i<SlotCount; i++)
		{
			m_Slotnumber = RoomManager.Instance.GetSlotListSlotNumber(i);
			
			if(RoomManager.Instance.GetSlotListTeam(i) == 0)
			{
				if(RoomManager.Instance.IsSlotListLock(i) == false)
				{
					m_RedSlotData[m_Slotnumber].inuser.SetActive(false);
					m_RedSlotData[m_Slotnumber].lockslot.SetActive(false);
				}
				else
				{
					m_RedSlotData[m_Slotnumber].inuser.SetActive(false);
					m_RedSlotData[m_Slotnumber].lockslot.SetActive(true);
				}
			}
			else
			{
				if(RoomManager.Instance.IsSlotListLock(i) == false)
				{
					m_BlueSlotData[m_Slotnumber].inuser.SetActive(false);
					m_BlueSlotData[m_Slotnumber].lockslot.SetActive(false);
				}
				else
				{
					m_BlueSlotData[m_Slotnumber].inuser.SetActive(false);
					m_BlueSlotData[m_Slotnumber].lockslot.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds all slot widgets from the player list, counts the players on each team and then
	/// reapplies lock overlays. It does nothing when the player list is empty, so in that case the
	/// previous widgets stay on screen.
	/// </summary>
	public void UpdateAllPlayer()
	{
		if(null == m_SceneLobby)			return;
		if(0 >= RoomManager.Instance.GetPlayerListCount())	return;
		
		// Clears all 8 slots of each team first, so slots whose players have left show empty and
		// bInUser is accurate for FindOtherSideBlankSlot.
		for(int i=0; i<8; i++)
		{
			m_RedSlotData[i].inuser.SetActive(false);
			m_RedSlotData[i].bInUser = false;
			m_BlueSlotData[i].inuser.SetActive(false);
			m_BlueSlotData[i].bInUser = false;
		}		
		
		// At most the first 16 players are drawn; list positions past the player count are skipped
		// by the check below.
		int SlotRoomCount = 16;
		int RedUserCount = 0;
		int BlueUserCount = 0;
		
		for(int j=0; j<SlotRoomCount; j++)
		{
			if(j < RoomManager.Instance.GetPlayerListCount())
			{
				int Slotnum = RoomManager.Instance.GetPlayerListSlot(j);
				if(RoomManager.Instance.GetPlayerListTeam(j) == 0)
				{					
					// Starts with the red team's NGUI color tag, which the trailing "[-]" closes;
					// the local player's own entry uses GlobalValue's color instead.
					string sNickname = "[FF9494]";
					PlayerDB playerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
					if( null != playerDB && playerDB.GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(j) )
					{
						sNickname = GlobalValue.GetMyNicknameColorText();
					}

					m_RedSlotData[Slotnum].inuser.SetActive(true);
					m_RedSlotData[Slotnum].Nickname.text		= sNickname + RoomManager.Instance.GetPlayerListNickname(j) + "[-]";
					m_RedSlotData[Slotnum].platform.text		= string.Empty;
					m_RedSlotData[Slotnum].slotstatus.color 	= ChangeColorByPlayerState(j);
					m_RedSlotData[Slotnum].slotstatussprite.color = ChangeColorByPlayerState(j);
					m_RedSlotData[Slotnum].slotstatus.text 		= GlobalValue.Instance.GetRoomPlayerState(RoomManager.Instance.GetPlayerListState(j));
					m_RedSlotData[Slotnum].bInUser 				= true;
					m_RedSlotData[Slotnum].LeaderMark.enabled 	= RoomManager.Instance.IsPlayerListMaster(j);

					m_RedSlotData[Slotnum].m_SpriteGrade.spriteName = RoomManager.Instance.GetPlayerListSpriteLevel(j);
					m_RedSlotData[Slotnum].m_SpriteGrade.MakePixelPerfect();

					++RedUserCount;
				}
				
				// Team 1 is blue; a player with any team value other than 0 or 1 is not drawn or
				// counted.
				if(RoomManager.Instance.GetPlayerListTeam(j) == 1) 
				{
					string sNickname = "[A0EBFE]";
					PlayerDB playerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
					if( null != playerDB && playerDB.GetUserNo() == RoomManager.Instance.GetPlayerListUserNo(j) )
					{
						sNickname = GlobalValue.GetMyNicknameColorText();
					}

					m_BlueSlotData[Slotnum].inuser.SetActive(true);
					m_BlueSlotData[Slotnum].Nickname.text		= sNickname + RoomManager.Instance.GetPlayerListNickname(j) + "[-]";
					m_BlueSlotData[Slotnum].platform.text		= string.Empty;
					m_BlueSlotData[Slotnum].slotstatus.color 	= ChangeColorByPlayerState(j);
					m_BlueSlotData[Slotnum].slotstatussprite.color = ChangeColorByPlayerState(j);
					m_BlueSlotData[Slotnum].slotstatus.text 	= GlobalValue.Instance.GetRoomPlayerState(RoomManager.Instance.GetPlayerListState(j));
					m_BlueSlotData[Slotnum].bInUser 			= true;
					m_BlueSlotData[Slotnum].LeaderMark.enabled 	= RoomManager.Instance.IsPlayerListMaster(j);
					m_BlueSlotData[Slotnum].m_SpriteGrade.spriteName = RoomManager.Instance.GetPlayerListSpriteLevel(j);
					m_BlueSlotData[Slotnum].m_SpriteGrade.MakePixelPerfect();
					++BlueUserCount;
				}	
			}
		}
		
		// Shows occupied over unlocked slots; for example, 3 red players and 5 unlocked red slots
		// give "[3/5]".
		if(m_LabelRedCount != null)
		{
			int RedNumber = RoomManager.Instance.GetUnLockCount(TeamType.red);
			m_LabelRedCount.text = string.Format( "[{0}/{1}]", RedUserCount, RedNumber );
		}
		if(m_LabelBlueCount != null)
		{
			int BlueNumber = RoomManager.Instance.GetUnLockCount(TeamType.blue);
			m_LabelBlueCount.text = string.Format( "[{0}/{1}]", BlueUserCount, BlueNumber );
		}

		// Lock overlays are applied after the player panels, so a locked slot shows its overlay
		// even when the first loop filled it.
		int SlotCount = RoomManager.Instance.GetSlotListCount();
		for(int i=0; i<SlotCount; i++)
		{
			int Slotnum = RoomManager.Instance.GetSlotListSlotNumber(i);
			
			if(RoomManager.Instance.IsSlotListLock(i) == true)
			{
				if(RoomManager.Instance.GetSlotListTeam(i) == 1)
					m_BlueSlotData[Slotnum].lockslot.SetActive(true);
				else
					m_RedSlotData[Slotnum].lockslot.SetActive(true);									
			}
						
			if(RoomManager.Instance.IsSlotListLock(i) == false)
			{
				if(RoomManager.Instance.GetSlotListTeam(i) == 1)
					m_BlueSlotData[Slotnum].lockslot.SetActive(false);
				else
					m_RedSlotData[Slotnum].lockslot.SetActive(false);									
			}
		}
	}



	/// <summary>
	/// Enabled gives a white tint and turns the collider on so the button takes clicks; disabled
	/// gives gray and turns it off. The label text is set in both cases, and a missing collider is
	/// skipped.
	/// </summary>
	private void DoEnableReadyBtn( bool InEnable, string InText )
	{
		if( InEnable )
		{
			m_ReadyBtn.GetComponentInChildren<UISprite>().color = Color.white;
			m_ReadyBtn.GetComponentInChildren<UILabel>().text = InText;
			
			BoxCollider collider = m_ReadyBtn.GetComponent<BoxCollider>();
			if( null != collider )
				collider.enabled = true;
		}
		else
		{
			m_ReadyBtn.GetComponentInChildren<UISprite>().color = Color.gray;
			m_ReadyBtn.GetComponentInChildren<UILabel>().text = InText;
			
			BoxCollider collider = m_ReadyBtn.GetComponent<BoxCollider>();
			if( null != collider )
				collider.enabled = false;
		}
	}

	public void UpdatePlayer( ShareType.E_ROOM_PLAYER_STATE InState )
	{
		if(null == m_SceneLobby)		return;
		if( null == m_ReadyBtn )		return;

		// The master always gets a Start button; it is enabled in a practice room, or otherwise
		// only when the lobby reports that the game can start.
		if( m_SceneLobby.IsMasterSelf() )
		{
			if( ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Practice )
			{
				DoEnableReadyBtn( true, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_BTN_START ) );
			}
			else
			{
				if( m_SceneLobby.IsEnableStart() )
				{
					DoEnableReadyBtn( true, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_BTN_START ) );
				}
				else
				{
					DoEnableReadyBtn( false, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_BTN_START ) );
				}
			}
		}
		else
		{
			int MasterNo = RoomManager.Instance.GetMasterUserNo();
			ShareType.E_ROOM_PLAYER_STATE MasterState = m_SceneLobby.GetPlayerState(MasterNo);
			
			// While the master waits, the button toggles between Ready and Cancel Ready; if the
			// local state is neither E_READY nor E_WAIT, the button keeps whatever it showed
			// before.
			if( MasterState == ShareType.E_ROOM_PLAYER_STATE.E_WAIT )
			{
				if( InState == ShareType.E_ROOM_PLAYER_STATE.E_READY )
				{
					DoEnableReadyBtn( true, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_BTN_CANCEL_READY ) );
				}
				else if( InState == ShareType.E_ROOM_PLAYER_STATE.E_WAIT )
				{
					DoEnableReadyBtn( true, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_BTN_READY ) );
				}
			}
			else if( MasterState == ShareType.E_ROOM_PLAYER_STATE.E_BATTLE ||
			        ClassSingleton<GameDocument>.Instance.IsEnterRoomPlaying()
			        )
			{
				// When the master is in battle, or the room was entered while playing, the button
				// offers to join the game in progress.
				DoEnableReadyBtn( true, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CM_INTRUSION ) );
			}
			else
			{
				// Any other master state disables the button and shows Ready.
				DoEnableReadyBtn( false, ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_BTN_READY ) );
			}
		}

	}

	//-----------------------//
	//Event
	//-----------------------//
	public void OnClick()
	{
		// The handler is dispatched by the clicked GameObject's name; only "BackBtn" has an
		// action.
		if(null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;					
		}

		Logger.on("[MultiPlayWaitRoomCenter] OnClick." + UIButton.current.name);
		switch(UIButton.current.name)
		{
			// back
		case "BackBtn": 
			OnBack();				
			break;
		}
	}
	
	public void OnBack()
	{
		OnOffChattingUI(false);
		
		// The request goes to the server with secure reliable delivery; the wait indicator stays
		// up until other code hides it.
		NetworkClient.Instance.GetProxy().EnterSelectRoom(HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
		WaitProgress.Instance.Show();
		UIManager.Instance.GetBackBtn().SetVisible(false);
		// This call returns early when no slot has been clicked, because m_SlotData is still null.
		MenuBallonVisible(false);
	}

	//-----------------------//
	//Private Funtion
	//-----------------------//		
	void SlotControl(MultiPlayWaitRoomCenterButtons slotdata)
	{
		// For an occupied slot that holds the local player, this requests the user's own details
		// from the server. For a slot held by another player, it opens the popup balloon. For an
		// empty slot, it goes to the lock handling.
		if( null == slotdata )
		{
			Logger.on("Slotdata null");
			return;				
		}

		if( null == m_SceneLobby ||
			null == m_SceneLobby.m_RoomLists ) return;
		
		// Stored before the lookups below, because IsEmptySlot and GetUserNoBySlotData read this
		// field.
		m_SlotData = slotdata;
		
		if(false == IsEmptySlot())
		{
			if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == GetUserNoBySlotData())
			{
				if(NetworkClient.Instance.GetProxy() != null)
				{
					int user_no = ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo();
					NetworkClient.Instance.GetProxy().UserDetail(HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, user_no);
				}
				else
				{
					Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_USER_DETAIL_FAIL));
				}
				
				return;
			}
			
			MenuBallonVisible(true);
		}
		else
		{
			SetLockorUnLockSlot();
			return;
		}
	}

	void MenuBallonVisible(bool InVisible)
	{
		// The popup's target user and nickname are set even when hiding; for an empty slot they
		// become -1 and an empty string.
		if( null == m_SceneLobby ||
		    null == m_SlotData ||
			null == UIManager.Instance.GetWaitingRoomPopup() ) return;
		
		UIManager.Instance.GetWaitingRoomPopup().SetVisible(InVisible);
		UIManager.Instance.GetWaitingRoomPopup().SetTargetUserNo(GetUserNoBySlotData());
		UIManager.Instance.GetWaitingRoomPopup().SetTargetNickname(GetNicknameBySlotData());
		
		if(InVisible) 
		{
			Vector3 vPos = m_SlotData.transform.position;
			// Slots above y = -0.1 get the balloon with false as its second argument, and lower
			// slots get true; for example, a slot at y = 0.3 passes false and one at y = -0.4
			// passes true.
			if(vPos.y > -0.1f)
			{
				UIManager.Instance.GetWaitingRoomPopup().ToggleBallon(m_SlotData.m_team == 0, false, m_SceneLobby.IsMasterSelf());
			}
			else
			{
				UIManager.Instance.GetWaitingRoomPopup().ToggleBallon(m_SlotData.m_team == 0, true, m_SceneLobby.IsMasterSelf());
			}											
			
			// Keeps the slot's height but moves the balloon horizontally to the last touch or
			// click point.
			vPos.x = UICamera.lastWorldPosition.x;
			UIManager.Instance.GetWaitingRoomPopup().transform.position = vPos;
		}	
		
			
	}

	void SetLockorUnLockSlot()
	{
		if(false == m_SceneLobby.IsMasterSelf()) return;
	}

	void OnOffChattingUI( bool InOn )
	{
		// Each chat panel is toggled only if UIManager has one.
		if( UIManager.Instance.GetChattingRight() )
			UIManager.Instance.GetChattingRight().SetVisible( InOn );
		
		if( UIManager.Instance.GetChattingTopRight() )
			UIManager.Instance.GetChattingTopRight().SetVisible( InOn );
	}
	
	//-----------------------//
	//Current State Info
	//-----------------------//		
	int GetUserNoBySlotData()
	{
		// Returns the user number of the player in m_SlotData's team and slot, or -1 if no player
		// is there.
		int Count = RoomManager.Instance.GetPlayerListCount();
		for(int i=0; i<Count; i++)
		{
			if(RoomManager.Instance.GetPlayerListTeam(i) == m_SlotData.m_team && RoomManager.Instance.GetPlayerListSlot(i) == m_SlotData.m_slot)
			{
				return RoomManager.Instance.GetPlayerListUserNo(i);
			}			
		}			
		
		return -1;
	}
	
	string GetNicknameBySlotData()
	{
		// The loop only confirms that the slot is occupied; the name itself comes from
		// RoomManager's team-and-slot lookup. An empty slot gives an empty string.
		int Count = RoomManager.Instance.GetPlayerListCount();
		for(int i=0; i<Count; i++)
		{
			if(RoomManager.Instance.GetPlayerListTeam(i) == m_SlotData.m_team && RoomManager.Instance.GetPlayerListSlot(i) == m_SlotData.m_slot)
			{
				return RoomManager.Instance.GetPlayerListNicknameByTeamAndSlot(m_SlotData.m_team, m_SlotData.m_slot);
			}			
		}			
		
		return string.Empty;
	}

	bool IsEmptySlot()
	{
		// True when no player in the list has m_SlotData's team and slot; IsSlotHasPlayer returns
		// the opposite.
		int Count = RoomManager.Instance.GetPlayerListCount();
		
		for(int i=0; i<Count; i++)
		{
			if(RoomManager.Instance.GetPlayerListTeam(i) == m_SlotData.m_team && RoomManager.Instance.GetPlayerListSlot(i) == m_SlotData.m_slot)
			{
				return false;
			}
		}		
		
		return true;
	}

	bool IsSlotHasPlayer()
	{
		int Count = RoomManager.Instance.GetPlayerListCount();
		for(int i=0; i<Count; i++)
		{
			if(RoomManager.Instance.GetPlayerListTeam(i) == m_SlotData.m_team && RoomManager.Instance.GetPlayerListSlot(i) == m_SlotData.m_slot)
			{
				return true;
			}
		}
		
		return false;
	}

	public int FindOtherSideBlankSlot( TeamType OtherSideTeamType )
	{
		// Returns the slot number of the first unlocked slot on the given team whose bInUser is
		// false, or -1. It relies on bInUser as UpdateAllPlayer last set it.
		int SlotCount = RoomManager.Instance.GetSlotListCount();
		for(int i=0; i<SlotCount; i++)
		{
			if(RoomManager.Instance.GetSlotListTeam(i) == (byte)OtherSideTeamType)
			{
				if(RoomManager.Instance.IsSlotListLock(i) == false)
				{									
					if( OtherSideTeamType == TeamType.blue )
					{
						if( m_BlueSlotData[RoomManager.Instance.GetSlotListSlotNumber(i)].bInUser )
						{
							continue;
						}
					}
					else
					{
						if( m_RedSlotData[RoomManager.Instance.GetSlotListSlotNumber(i)].bInUser )
						{
							continue;
						}
					}
					
					return RoomManager.Instance.GetSlotListSlotNumber(i);					
				}
			}			
		}	
		
		return -1;
	}
	
	private int FindOtherSideLockSlot(TeamType OtherSideTeamType)
	{
		// Returns the first locked slot number on the given team, or -1 if none is locked.
		int SlotCount = RoomManager.Instance.GetSlotListCount();
		for(int i=0; i<SlotCount; i++)
		{
			if(RoomManager.Instance.GetSlotListTeam(i) == (byte)OtherSideTeamType)
			{
				if(RoomManager.Instance.IsSlotListLock(i) == true)
				{					
					return RoomManager.Instance.GetSlotListSlotNumber(i);					
				}
			}
		}			
		
		return -1;
	}
	
	bool IsLockSlot()
	{
		int SlotCount = RoomManager.Instance.GetSlotListCount();
		
		for(int i=0; i<SlotCount; i++)
		{
			if(RoomManager.Instance.GetSlotListSlotNumber(i) == m_SlotData.m_slot && RoomManager.Instance.GetSlotListTeam(i) == m_SlotData.m_team)
			{
				return RoomManager.Instance.IsSlotListLock(i);					
			}
		}
		
		// A slot missing from the slot list counts as locked.
		return true;
	}

	void SetLockSlot(MultiPlayWaitRoomCenterButtons slotdata)
	{
		// Looks at the opposite team; clicking a blue slot (team 1) checks red, and any other team
		// value checks blue.
		TeamType OtherSideTeamType = (slotdata.m_team == 1) ? TeamType.red : TeamType.blue;
		
		// The lock request is sent only while the other team still has an empty unlocked slot.
		int remainslotnumber = FindOtherSideBlankSlot(OtherSideTeamType);
		if(remainslotnumber < 0) return;

		NetworkClient.Instance.GetProxy().ChangeRoomSlot(HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, (byte)slotdata.m_team, (byte)slotdata.m_slot, true);		
	}

	void SetUnLockSlot(MultiPlayWaitRoomCenterButtons slotdata)
	{
		TeamType OtherSideTeamType = (slotdata.m_team == 1) ? TeamType.red : TeamType.blue;
		
		// The unlock request is sent only while the other team has at least one locked slot.
		int remainslotnumber = FindOtherSideLockSlot(OtherSideTeamType);
		if(remainslotnumber < 0) return;
		
		NetworkClient.Instance.GetProxy().ChangeRoomSlot(HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, (byte)slotdata.m_team, (byte)slotdata.m_slot, false);
	}

	private Color ChangeColorByPlayerState(int InIndex)
	{
		// A state not listed below keeps Color.clear, so the status text and sprite become fully
		// transparent.
		Color ReturnColor = Color.clear;
		
		switch(RoomManager.Instance.GetPlayerListState(InIndex))
		{
		case ShareType.E_ROOM_PLAYER_STATE.E_WAIT :					ReturnColor = new Color(150f/255f, 50f/255f, 130f/255f);		break;
		case ShareType.E_ROOM_PLAYER_STATE.E_READY :				ReturnColor = Color.red;								break;
		case ShareType.E_ROOM_PLAYER_STATE.E_LOADING : 				ReturnColor = Color.blue;								break;
		case ShareType.E_ROOM_PLAYER_STATE.E_LOADING_COMPLETE :		ReturnColor = Color.gray;								break;
		case ShareType.E_ROOM_PLAYER_STATE.E_BATTLE :				ReturnColor = Color.green;								break;
		case ShareType.E_ROOM_PLAYER_STATE.E_RECORD :				ReturnColor = Color.yellow;								break;
		case ShareType.E_ROOM_PLAYER_STATE.E_RESULT :				ReturnColor = Color.white;								break;
		}
		
		return ReturnColor;
	}
}

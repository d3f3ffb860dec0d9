/*
 * Runs a single-player game scene as a chain of steps. Once the UI has loaded, Update moves from
 * Start to ReadyLoadLevel, whose coroutine loads the map, registers respawn pivots and applies the
 * skybox, ambient and lightmap settings, then sets LoadedLevel. Update then moves to DoLoadPlayer,
 * whose coroutine spawns the player at the team's respawn point, loads weapons and pre-creates
 * cached prefabs before setting LoadedPlayer. The next frame sets KickOff, which shows the HUD and
 * enables control. Button handlers reach the player through the shared GameDocument singleton and
 * turn control off while a menu or inventory panel is open.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class SceneGameSingle : SceneBase
{
	/// <summary>
	/// Map instance created by CoLoadLevel; it stays null if the map prefab could not be loaded.
	/// </summary>
	GameObject m_Level;

	void Awake()
	{
		Initialize();

		// Nothing runs for the Start step here; loading begins from Update only after the UI has
		// loaded.
		ChangeSceneStep(SceneBase.SceneSteps.Start);
	}

	void OnDestroy()
	{
		// Clears the player reference held by the GameDocument singleton, whose player this scene
		// created.
		ClassSingleton<GameDocument>.Instance.SetPlayer(null);
		Destroy();
	}

	protected override void InitStub()
	{
	}

	protected override void DestroyStub()
	{
	}

	public override void LoadCompletedUI()
	{
		base.LoadCompletedUI();

		// The wait indicator is hidden once the UI is ready and shown again when the level
		// finishes loading.
		WaitProgress.Instance.Hide();		
	}

	// Update is called once per frame
	protected override void Update()
	{
		// Until the UI is loaded, no step advances and the cached manager is not updated.
		if(false == isLoadedUI)
			return;

		// These branches only advance the step. The loading coroutines set LoadedLevel and
		// LoadedPlayer themselves, so during ReadyLoadLevel and DoLoadPlayer no branch matches and
		// Update just waits.
		if (m_CurSceneStep == SceneBase.SceneSteps.Start)
		{
			ChangeSceneStep(SceneBase.SceneSteps.ReadyLoadLevel);
		}
		else if (m_CurSceneStep == SceneBase.SceneSteps.LoadedLevel)
		{
			WaitProgress.Instance.Show();

			ChangeSceneStep(SceneBase.SceneSteps.DoLoadPlayer);
		}
		else if (m_CurSceneStep == SceneBase.SceneSteps.LoadedPlayer)
		{
			ChangeSceneStep(SceneBase.SceneSteps.KickOff);
		}

		CachedManager.Instance.OnUpdate(Time.deltaTime);

		UpdatePlayerPosRot();
	}

	void UpdatePlayerPosRot()
	{
		if (null == ClassSingleton<GameDocument>.Instance.GetPlayer())
			return;
		else if (true == ClassSingleton<GameDocument>.Instance.GetPlayer().IsInDead())
			return;

		if (GetSceneStep() == SceneBase.SceneSteps.KickOff)
		{
		}
	}

	void UpdateInput()
	{
	}

	void ChangeSceneStep(SceneBase.SceneSteps InSceneStep)
	{
		// Requesting the current step again does nothing, so a step's coroutine cannot be started
		// twice in a row.
		if (m_CurSceneStep == InSceneStep)
			return;

		m_PrevSceneStep = m_CurSceneStep;
		m_CurSceneStep = InSceneStep;

		switch (InSceneStep)
		{
		case SceneBase.SceneSteps.Start:
			break;

		case SceneBase.SceneSteps.ReadyLoadLevel:
			{
				StartCoroutine(CoLoadLevel());
			}
			break;

		case SceneBase.SceneSteps.LoadedLevel:
			{
			}
			break;

		case SceneBase.SceneSteps.DoLoadPlayer:	
			{
				// The 2D UI is turned off while the player loads and turned back on at
				// LoadedPlayer with depth-only clearing.
				Set2DUI(false, CameraClearFlags.Nothing);

				StartCoroutine(CoLoadPlayer());
			}
			break;

		case SceneBase.SceneSteps.LoadedPlayer:
			{
				Set2DUI(true, CameraClearFlags.Depth);

				// The cursor is hidden and locked only when a UI camera is current.
				if (null != UICamera.current)
				{
					UICamera.current.autoHideCursor = true;
					Cursor.lockState = CursorLockMode.Locked;
				}
			}
			break;

		case SceneBase.SceneSteps.KickOff:
			{
				ShowHUDUI(true);

				// Player input is enabled only at KickOff, after every loading step is done.
				if(null != ClassSingleton<GameDocument>.Instance.GetPlayer())
					ClassSingleton<GameDocument>.Instance.GetPlayer().OnOffControl(true);
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Each HUD element is toggled on its own, and any element the UIManager does not return is
	/// skipped.
	/// </summary>
	void ShowHUDUI(bool InShow)
	{
		if (null != UIManager.Instance.GetHUDCrosshair())
			UIManager.Instance.GetHUDCrosshair().SetVisible(InShow);
		if (null != UIManager.Instance.GetHUDControlsBL())
			UIManager.Instance.GetHUDControlsBL().SetVisible(InShow);
		if (null != UIManager.Instance.GetHUDControlsBR())
			UIManager.Instance.GetHUDControlsBR().SetVisible(InShow);
		if (null != UIManager.Instance.GetHUDFireBR())
			UIManager.Instance.GetHUDFireBR().SetVisible(InShow);
		if (null != UIManager.Instance.GetHUDFireBL())
			UIManager.Instance.GetHUDFireBL().SetVisible(InShow);
		if (null != UIManager.Instance.GetHUDMenuTopLeft())
			UIManager.Instance.GetHUDMenuTopLeft().SetVisible(InShow);
		if (null != UIManager.Instance.GetHUDMenuTop())
			UIManager.Instance.GetHUDMenuTop().SetVisible(InShow);
		
		//미니맵
		if (null != UIManager.Instance.GetHUDNavigation())
			UIManager.Instance.GetHUDNavigation().SetVisible(InShow);
	}

	void ShowLoadingBar(bool InShow)
	{
		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetVisible(InShow);
	}

	/// <summary>
	/// If the map info or the map prefab is missing, this exits before LoadedLevel is set. The
	/// scene then stays at ReadyLoadLevel with the loading bar still shown.
	/// </summary>
	IEnumerator CoLoadLevel()
	{
		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.0f);

		int curMapIndex = ClassSingleton<GameDocument>.Instance.GetLocalMapIndex();
		MapInfoData mid = MapInfoManager.Instance.GetData(curMapIndex);
		if (null == mid)
			yield break;
		
		string tMapName = mid.m_PrefabName;

		if (null != UIManager.Instance.GetHUDLoadingBar())
			UIManager.Instance.GetHUDLoadingBar().SetProgressValue(0.1f);
		// The bundle load must finish before ResourceLoader can return the prefab under the same
		// "/Map/" path.
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Map/", tMapName));

		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Map/" + tMapName);
		if (null == go)
		{
			Logger.onError("[SceneGameSingle] CoLoadLevel.Get.(" + tMapName + ") is null.");
			yield break;
		}

		m_Level = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
		if (null != m_Level)
		{
			m_Level.transform.localPosition = Vector3.zero;
			m_Level.transform.localRotation = Quaternion.identity;

			// Waits one frame after instantiation before shaders are refreshed and child
			// components are read.
			yield return null;

			UtilFunc.RefreshShader(m_Level);

			RespawnPointPivot[] rps = m_Level.GetComponentsInChildren<RespawnPointPivot>();
			if (null != rps)
			{
				for (int i = 0; i < rps.Length; i++)
				{
					// Each pivot is handed to GameDocument, and CoLoadPlayer later asks it for a
					// respawn point by team.
					ClassSingleton<GameDocument>.Instance.SetRespawnPointPivot(rps[i]);
				}
			}

			string skyMaterialName = ClassSingleton<RenderSettingManager>.Instance.GetSkyMaterialName(mid.m_RenderSettingIndex);
			string skyShaderName = ClassSingleton<RenderSettingManager>.Instance.GetSkyShaderName(mid.m_RenderSettingIndex);
			// The skybox changes only when both the material name and the shader name are set;
			// otherwise the current skybox stays.
			if (false == string.IsNullOrEmpty(skyMaterialName) && false == string.IsNullOrEmpty(skyShaderName))
			{
				yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Skybox/", skyMaterialName));

				Material skyMaterial = ResourceLoader.Instance.Get<Material>("Patch", "/Skybox/" + skyMaterialName);
				if (null != skyMaterial)
				{
					RenderSettings.skybox = skyMaterial;
					RenderSettings.skybox.shader = Shader.Find(skyShaderName);
				}
				else
					Logger.onError("[SceneGameSingle] CoLoadLevel.Get.(" + skyMaterialName + ") is null.");
			}

			MapSettings ms = m_Level.GetComponent<MapSettings>();
			// Without MapSettings or lightmaps, ambient light is flat white and the reflection and
			// lightmap settings are left unchanged.
			if ((null == ms) || (null == ms.m_Lightmaps) || (0 >= ms.m_Lightmaps.Length))
			{
				UtilFunc.SetAmbient(UnityEngine.Rendering.AmbientMode.Flat, Color.white, Color.white, Color.white);
			}
			else
			{
				UtilFunc.SetAmbient(ms.m_AmbientMode, ms.m_AmbientSkyColor, ms.m_AmbientEquatorColor, ms.m_AmbientGroundColor);

				RenderSettings.reflectionIntensity = ms.m_ReflectIntensityMultiplier;
				RenderSettings.reflectionBounces = ms.m_ReflectBounce;

				int lightmapLength = ms.m_Lightmaps.Length;
				// Builds one LightmapData per texture and sets only its color map. For example,
				// three textures give entries 0 to 2.
				LightmapData[] datas = new LightmapData[lightmapLength];
				for (int i = 0; i < lightmapLength; i++) 
				{
					datas[i] = new LightmapData();
					datas[i].lightmapColor = ms.m_Lightmaps[i];
				}
				
				LightmapSettings.lightmaps = datas;
				LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
			}

			// The minimap loads in a coroutine that is not awaited, so LoadedLevel can be set
			// before the minimap is ready.
			StartCoroutine(CoLoadNavigation(curMapIndex));
		}

		ShowLoadingBar(false);

		ChangeSceneStep(SceneBase.SceneSteps.LoadedLevel);
	}

	IEnumerator CoLoadPlayer()
	{
		// If the team has no respawn point, no player is created, but cached prefabs still load
		// and the step still advances to LoadedPlayer.
		GameObject respawnPoint = ClassSingleton<GameDocument>.Instance.GetRespawnPoint(ClassSingleton<GameDocument>.Instance.GetTeamType());
		if (null == respawnPoint)
		{
			Logger.onError("[SceneGameSingle] CoLoadPlayer.respawnPoint is null");
		}
		else
		{
			yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Game/", "Player"));

			GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Game/Player");
			if (null == go)
			{
				Logger.onError("[SceneGameSingle] go is null.");
			}
			else
			{
				GameObject inst = Instantiate(go, respawnPoint.transform.position, respawnPoint.transform.rotation) as GameObject;
				if (null == inst)
				{
					Logger.onError("[SceneGameSingle] inst is null.");
				}
				else
				{
					inst.transform.localScale = Vector3.one;
					// Waits one frame before reading the Player component from the new instance.
					yield return null;

					Player player = inst.GetComponent<Player>();
					if (null == player)
					{
						Logger.onError("[SceneGameSingle] Player is null.");
					}
					else
					{
						if (null != player.GetCameraMovePivot())
						{
							// Only the camera's vertical offset is set, taken from the
							// "CameraHeight" control value.
							float cameraHeight = ControlManager.Instance.Get<float>("CameraHeight", 0);
							Vector3 hv3CameraTranslate = new Vector3(0.0f, cameraHeight, 0.0f);
							player.SetCameraLocalPosition(hv3CameraTranslate);
						}

						player.TeamType = ClassSingleton<GameDocument>.Instance.GetTeamType();

						// Blue team uses element 1 of the default model indices, and every other
						// team uses element 0. For example, with {3, 7} a blue player gets model
						// 7.
						int[] defaultModelIndex = GlobalValue.Instance.GetDefaultModelIndex();
						int modelIndex = defaultModelIndex[0];
						if (TeamType.blue == ClassSingleton<GameDocument>.Instance.GetTeamType())
							modelIndex = defaultModelIndex[1];

						player.ModelIndex = modelIndex;
						player.IsWoman = ModelManager.Instance.IsWoman(modelIndex);
						
						// The four weapon thumbnail bundles load one after another, each awaited.
						yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon1"));
						yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon2"));
						yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon3"));
						yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("", "/Thumbnail/", "Weapon4"));

						int[] weaponPVIndex = GlobalValue.Instance.GetDefaultWeaponIndex();		
						// Loads one weapon per equipment slot, so the default weapon index array
						// needs at least EquipmentType.COUNT entries. Each weapon is parented to
						// the weapon pivot if there is one, and to the camera manager's transform
						// otherwise.
						for (int weaponIndex = 0; weaponIndex < (int)EquipmentType.COUNT; ++weaponIndex)
						{
							Transform weaponPivot = player.GetCameraManager().transform;
							if (null != player.GetWeaponPivot())
								weaponPivot = player.GetWeaponPivot().transform;

							yield return StartCoroutine(player.CoLoadWeaponPV(weaponPVIndex[weaponIndex], modelIndex, weaponIndex, weaponPivot));
						}

						// These run only after every weapon has loaded; weapon positions are reset
						// after them.
						player.InitAnimation();
						player.InitWeapons();
						player.InitPlayer();

						for (int weaponIndex = 0; weaponIndex < (int)EquipmentType.COUNT; ++weaponIndex)
							yield return StartCoroutine(player.CoSetWeaponPVObjLocalPosition(weaponIndex, Vector3.zero));
					}
				}
			}
		}

		yield return StartCoroutine(CoLoadCached());

		ChangeSceneStep(SceneBase.SceneSteps.LoadedPlayer);

		// Hides the wait indicator that was shown when the level finished loading.
		WaitProgress.Instance.Hide();
	}

	/// <summary>
	/// For each cached entry, creates an inactive instance under CachedPivot/&lt;category&gt; and
	/// stores it in the entry's m_Object. For example, a prefab key with 3 entries gets 3 hidden
	/// copies. Existing pivots are found by name and reused.
	/// </summary>
	IEnumerator CoLoadCached()
	{
		Dictionary<string, Dictionary<string, List<CachedData>>> dicDatas = CachedManager.Instance.GetDatas();
		if (null == dicDatas)
			yield break;

		GameObject cachedPivot = GameObject.Find("CachedPivot");
		if (null == cachedPivot)
			cachedPivot = new GameObject("CachedPivot");
		if(null == cachedPivot)
			yield break;

		foreach (var kCategory in dicDatas)
		{
			Transform categoryPivotTrans = cachedPivot.transform.Find(kCategory.Key);
			if (null == categoryPivotTrans)
			{
				GameObject categoryPivot = new GameObject(kCategory.Key);
				if (null == categoryPivot)
					break;

				categoryPivotTrans = categoryPivot.transform;
				categoryPivotTrans.parent = cachedPivot.transform;
			}

			foreach (var kPrefab in kCategory.Value)
			{
				// Each prefab's bundle is loaded once, before copies are made for all of its
				// entries.
				yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/" + kCategory.Key + "/", kPrefab.Key));

				int iLength = kPrefab.Value.Count;
				for (int j = 0; j < iLength; j++)
				{
					GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/" + kCategory.Key + "/" + kPrefab.Key);
					if (null == go)
						continue;

					GameObject cpgo = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
					if (null == cpgo)
						continue;

					cpgo.transform.parent = categoryPivotTrans;
					cpgo.transform.localPosition = Vector3.zero;
					cpgo.transform.localRotation = Quaternion.identity;
					cpgo.SetActive(false);

					kPrefab.Value[j].m_Object = cpgo;
				}
			}
		}
	}

	#region EventFunc

	/// <summary>
	/// Both branches pass isPressed straight to OnFire, so pressing starts firing and releasing
	/// stops it.
	/// </summary>
	public override void OnPress(GameObject Sender, bool isPressed)
	{
		if (null == Sender)
		{
			Logger.on("[SceneGameMulti] OnPress.null");
			return;
		}

		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if (true == isPressed)
		{
			if (null != player)
				player.OnFire(isPressed);
		}
		else
		{
			if (null != player)
				player.OnFire(isPressed);
		}
	}

	/// <summary>
	/// Chooses the action from the clicked button's GameObject name; names not listed here are
	/// ignored.
	/// </summary>
	protected override void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + this.name);
			return;
		}

		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		Logger.on("[SceneGameSingle] OnUIClick." + UIButton.current.name);

		switch (UIButton.current.name)
		{
		case "BtnJump":
			{
				if (null != player)
					player.OnJump();
			}
			break;

		case "BtnRun":
			{
				if (null != player)
				{
				}
			}
			break;

		case "BtnCrouch":
			{
				if (null != player)
				{
					player.OnCrouch();
				}
			}
			break;

		case "BtnReload":
			{
				if (null != player)
				{
					player.OnReloadAmmo();
				}
			}
			break;

		case "BtnMenu":
			{
				if (null != UIManager.Instance.GetPopupMenu())
				{
					// OnClosePopupMenu is passed as the close callback to turn control back on.
					// Firing stops and control is off while the menu is open.
					UIManager.Instance.GetPopupMenu().Show(OnClosePopupMenu);
					
					if (null != player)
					{
						player.OnFire(false);
						player.OnOffControl(false);
					}
				}
			}
			break;

		case "Weapon":
			{
				ShowInventory(true, false);
			}
			break;

		case "Item":
			{
				ShowInventory(false, true);
			}
			break;

		default:
			break;
		}
	}

	#endregion

	/// <summary>
	/// Control is off while either panel is visible. Calling this with both flags false hides all
	/// four panels and restores control.
	/// </summary>
	public override void ShowInventory(bool InWeapon, bool InItem)
	{
		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if (null == player)
			return;

		if (InWeapon || InItem)
		{
			player.OnOffControl(false);
		}
		else
		{
			player.OnOffControl(true);
		}

		if (null != UIManager.Instance.GetWeaponTopRight())
			UIManager.Instance.GetWeaponTopRight().SetVisible(InWeapon);

		if (null != UIManager.Instance.GetWeaponRight())
			UIManager.Instance.GetWeaponRight().SetVisible(InWeapon);


		if (null != UIManager.Instance.GetItemTopRight())
			UIManager.Instance.GetItemTopRight().SetVisible(InItem);

		if (null != UIManager.Instance.GetItemRight())
			UIManager.Instance.GetItemRight().SetVisible(InItem);
	}

	public void OnClosePopupMenu()
	{
		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if (null != player)
		{
			player.OnOffControl(true);
		}
	}

	/// <summary>
	/// The minimap texture name is "minmap_" followed by the map prefab name. The navigation data
	/// and texture are set only when both the texture and the HUD navigation exist.
	/// </summary>
	IEnumerator CoLoadNavigation(int InMapIndex)
	{
		MapInfoData mid = MapInfoManager.Instance.GetData(InMapIndex);
		if (mid != null)
		{
			yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/MiniMap/", "minmap_" + mid.m_PrefabName));
			Texture minimap = ResourceLoader.Instance.Get<Texture>("Patch", "/MiniMap/minmap_" + mid.m_PrefabName);

			if ((null != minimap) && (null != UIManager.Instance.GetHUDNavigation()))
			{
				UIManager.Instance.GetHUDNavigation().SetNavigationData(mid.m_MinimapCenter, mid.m_MinimapRate, mid.m_MinimapTXScale);
				UIManager.Instance.GetHUDNavigation().SetNavigationTexture(minimap);
			}
		}

		yield break;
	}
}

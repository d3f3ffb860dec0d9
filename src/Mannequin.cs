/*
 * Drives a lobby character preview. CoLoadModel loads the character prefab, its team-colored
 * material and the per-weapon lobby animation clips, then attaches an AnimationSetMannequin and
 * finds the bone pivot that weapon models hang from. CoLoadWeaponTV fills one equipment slot with
 * a weapon model. CoChangeWeapon swaps the clips and slot models and shows only the chosen slot.
 * After loading, InitAnimation builds a behaviour tree that Update performs every frame, and
 * clicks and drags add a touch voice and yaw rotation; clip names and voice keys come from weapon
 * prefab names and IsWoman, so loading and lookup must use the same values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mannequin : Actor
{
	private BTTask m_BTAnimRoot;

	private GameObject m_ModelObj;

	private AnimationSetBase m_AnimationSet;

	/// <summary>
	/// One slot per EquipmentType value. The index is the equipment slot that CoChangeWeapon
	/// derives from a weapon's type, and m_CurWeaponOrder selects the slot on show.
	/// </summary>
	private GameObject[] m_WeaponTVObj = new GameObject[(int)EquipmentType.COUNT];

	private WeaponTV[] m_WeaponTV = new WeaponTV[(int)EquipmentType.COUNT];

	private BoneWeaponTVTransform m_WeaponTVPivot;

	/// <summary>
	/// Pointer position from the previous frame while dragging; UpdateDragging turns its difference
	/// from the current position into yaw.
	/// </summary>
	private Vector2 m_DragPoint = Vector2.zero;

	private Vector2 m_DragDelta = Vector2.zero;

	private bool m_IsDragging;

	/// <summary>
	/// Clip names '_&lt;prefab&gt;_rotation' and '_&lt;prefab&gt;_touch' for the current weapon;
	/// they must match the names CoLoadAnimation registered on the Animation component.
	/// </summary>
	private string m_AnimationIdle = string.Empty;

	private string m_AnimationReaction = string.Empty;

	private const int MAX_SOUND = 4;

	private Dictionary<string, AudioClip> m_DicSoundDatas;

	private AudioSource m_AudioSource;

	/// <summary>
	/// Slot index of the weapon on show; SetCurWeaponOrder accepts only 0 to 3.
	/// </summary>
	private int m_CurWeaponOrder;

	/// <summary>
	/// Index of the last touch voice played; -1 means none yet, so the first random pick is
	/// unrestricted.
	/// </summary>
	private int m_CurOrder = -1;

	/// <summary>
	/// Needs CoLoadModel to have finished, since it returns silently without the model object and
	/// animation set. It sets the clip names for the weapon, builds the tree data and the tree,
	/// then starts idle a frame later.
	/// </summary>
	public void InitAnimation(int InWeaponIndex)
	{
		if (!ModelManager.Instance.IsValidKey(base.ModelIndex) || null == this.m_AnimationSet || null == this.m_ModelObj)
		{
			return;
		}
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		this.m_AnimationIdle = "_" + prefabName + "_rotation";
		this.m_AnimationReaction = "_" + prefabName + "_touch";
		this.m_AnimationSet.Sampling(InWeaponIndex);
		this.InitBTData();
		this.InitBTRoot();
		base.StartCoroutine(this.CoPlayIdleInLobby());
	}

	/// <summary>
	/// Waits one frame before playing idle. Blue-team models get a random rate from 0.3 to 0.9
	/// (Random.value * 0.6 + 0.3); others get 0, and the rate is passed to PlayIdleInLobby.
	/// </summary>
	private IEnumerator CoPlayIdleInLobby()
	{
		yield return null;
		float rate = 0f;
		if (this.TeamType == TeamType.blue)
		{
			rate = UnityEngine.Random.value * 0.6f + 0.3f;
		}
		this.PlayIdleInLobby(rate);
		yield break;
	}

	/// <summary>
	/// Used after a weapon swap: unlike InitAnimation it keeps the existing tree, stops both lobby
	/// clips and restarts idle for the new weapon's clip names.
	/// </summary>
	private void ResetAnimation(int InWeaponIndex)
	{
		if (!ModelManager.Instance.IsValidKey(base.ModelIndex) || null == this.m_AnimationSet)
		{
			return;
		}
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		this.m_AnimationIdle = "_" + prefabName + "_rotation";
		this.m_AnimationReaction = "_" + prefabName + "_touch";
		this.m_AnimationSet.Sampling(InWeaponIndex);
		this.StopIdleInLobby();
		this.StopReactionInLobby();
		base.StartCoroutine(this.CoPlayIdleInLobby());
	}

	private void InitBTRoot()
	{
		BTTask bTTask = null;
		bTTask = (this.m_BTAnimRoot = new BTSelector());
		// The state-check node is chained to a selector. That selector gets a done-check chained
		// to a sequence that stops the reaction, resets state and stops idle, followed by a
		// play-reaction node.
		BTTask bTTask2 = (bTTask = bTTask.Add(new BTCheckStateReactionInLobby(this)).AddSelector()).Add(new BTCheckDoneReactionInLobby(this)).AddSequence();
		bTTask2.Add(new BTStopReactionInLobby(this));
		bTTask2.Add(new BTResetState(this));
		bTTask2.Add(new BTStopIdleInLobby(this));
		bTTask.Add(new BTPlayReactionInLobby(this));
		// Added to the root after the reaction branch, so idle playback is the root's last child.
		this.m_BTAnimRoot.Add(new BTPlayIdleInLobby(this));
	}

	private BTTask GetBTRoot()
	{
		return this.m_BTAnimRoot;
	}

	public override void PlayIdleInLobby()
	{
		if (null != this.m_AnimationSet)
		{
			this.m_AnimationSet.Play(this.m_AnimationIdle);
		}
	}

	public override void PlayIdleInLobby(float InRate)
	{
		if (null != this.m_AnimationSet)
		{
			this.m_AnimationSet.Play(this.m_AnimationIdle, InRate);
		}
	}

	public override void StopIdleInLobby()
	{
		if (null != this.m_AnimationSet)
		{
			this.m_AnimationSet.Stop(this.m_AnimationIdle);
		}
	}

	private bool IsPlayingIdleInLobby()
	{
		return null != this.m_AnimationSet && this.m_AnimationSet.IsPlaying(this.m_AnimationIdle);
	}

	public override void PlayReactionInLobby()
	{
		if (null != this.m_AnimationSet)
		{
			this.m_AnimationSet.Play(this.m_AnimationReaction);
		}
	}

	public override void StopReactionInLobby()
	{
		if (null != this.m_AnimationSet)
		{
			this.m_AnimationSet.Stop(this.m_AnimationReaction);
		}
	}

	public override bool IsDoneReactionInLobby()
	{
		return null != this.m_AnimationSet && this.m_AnimationSet.IsDone(this.m_AnimationReaction);
	}

	private void Start()
	{
		this.Init();
	}

	private void Init()
	{
	}

	public void InitMannequin()
	{
		this.InitSounds();
	}

	/// <summary>
	/// Only drops references; none of the model or weapon objects are destroyed here.
	/// </summary>
	private void OnDestroy()
	{
		this.m_ModelObj = null;
		this.m_AnimationSet = null;
		this.OnDestroySounds();
		this.m_WeaponTVPivot = null;
		for (int i = 0; i < (int)EquipmentType.COUNT; i++)
		{
			if (null != this.m_WeaponTVObj[i])
			{
				this.m_WeaponTVObj[i] = null;
			}
			if (null != this.m_WeaponTV[i])
			{
				this.m_WeaponTV[i] = null;
			}
		}
		this.m_WeaponTVObj = null;
		this.m_WeaponTV = null;
	}

	private void Update()
	{
		this.UpdateAnimation();
		this.UpdateDragging();
	}

	/// <summary>
	/// The tree root stays null until InitAnimation runs, so before then Update does no animation
	/// work.
	/// </summary>
	private void UpdateAnimation()
	{
		if (this.GetBTRoot() == null)
		{
			return;
		}
		this.GetBTRoot().Perform();
	}

	/// <summary>
	/// Only swaps into a slot that already holds a WeaponTV. Weapons whose equipment slot was never
	/// loaded are ignored, as is the weapon already shown.
	/// </summary>
	public IEnumerator CoChangeWeapon(int InWeaponIndex)
	{
		if (null == this.m_WeaponTVPivot || this.m_WeaponTV == null || this.m_WeaponTV.Length <= this.GetCurWeaponOrder() || null == this.m_WeaponTV[this.GetCurWeaponOrder()])
		{
			yield break;
		}
		if (InWeaponIndex == this.m_WeaponTV[this.GetCurWeaponOrder()].m_WeaponIndex)
		{
			yield break;
		}
		WeaponType wt = WeaponPVManager.Instance.GetWeaponType(InWeaponIndex);
		EquipmentType et = GlobalValue.GetEquipmentTypeByWeaponType(wt);
		if (null == this.m_WeaponTV[(int)et])
		{
			yield break;
		}
		bool isWoman = ModelManager.Instance.IsWoman(base.ModelIndex);
		// The previous weapon's idle and touch clips are taken off the Animation component before
		// the new weapon's clips are added.
		yield return base.StartCoroutine(this.CoRemoveAnimation(this.m_WeaponTV[this.GetCurWeaponOrder()].m_WeaponIndex, isWoman));
		yield return base.StartCoroutine(this.CoLoadAnimation(InWeaponIndex, isWoman));
		// A slot whose model already shows this weapon is reused; otherwise its object is
		// destroyed and the new weapon model is loaded into the same slot.
		if (InWeaponIndex == this.m_WeaponTV[(int)et].m_WeaponIndex)
		{
		}
		else
		{
			UnityEngine.Object.Destroy(this.m_WeaponTVObj[(int)et].gameObject);
			yield return base.StartCoroutine(this.CoLoadWeaponTV(InWeaponIndex, (int)et, isWoman));
		}
		// Shows the target slot's model and hides every other loaded slot.
		for (int i = 0; i < (int)EquipmentType.COUNT; i++)
		{
			if (null != this.m_WeaponTV[i])
			{
				if (i == (int)et)
				{
					this.m_WeaponTV[i].gameObject.SetActive(true);
				}
				else
				{
					this.m_WeaponTV[i].gameObject.SetActive(false);
				}
			}
		}
		// The slot must be set before ResetAnimation and before the tag and index writes below,
		// which address the slot through GetCurWeaponOrder.
		this.SetCurWeaponOrder((int)et);
		this.ResetAnimation(InWeaponIndex);
		this.m_WeaponTV[this.GetCurWeaponOrder()].m_UpperTag = WeaponPVManager.Instance.GetUpperTag(InWeaponIndex);
		this.m_WeaponTV[this.GetCurWeaponOrder()].m_WeaponIndex = InWeaponIndex;
	}

	/// <summary>
	/// Returns early with nothing loaded when the model index has no prefab name. The material is
	/// '&lt;prefab&gt;_Red' unless the team is blue, in which case it is '&lt;prefab&gt;_Blue'.
	/// </summary>
	public IEnumerator CoLoadModel(int InModelIndex, int InWeaponIndex, TeamType InTeamType, Transform InParent)
	{
		base.ModelIndex = InModelIndex;
		string prefabName = ModelManager.Instance.GetPrefabName(base.ModelIndex);
		if (string.IsNullOrEmpty(prefabName))
		{
			yield break;
		}
		this.IsWoman = ModelManager.Instance.IsWoman(base.ModelIndex);
		string materialName = prefabName + "_Red";
		if (InTeamType == TeamType.blue)
		{
			materialName = prefabName + "_Blue";
		}
		// Both the prefab and material bundles are loaded before the prefab is fetched, because
		// the material is read from the same loader further down.
		yield return base.StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Character/" + prefabName + "/", prefabName));
		yield return base.StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Character/" + prefabName + "/Material/", materialName));
		bool isLoaded = true;
		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", "/Character/" + prefabName + "/" + prefabName);
		if (null == go)
		{
			isLoaded = false;
		}
		else
		{
			this.m_ModelObj = UnityEngine.Object.Instantiate<GameObject>(go, Vector3.zero, Quaternion.identity);
			if (null == this.m_ModelObj)
			{
				isLoaded = false;
			}
			else
			{
				this.m_ModelObj.transform.parent = InParent;
				// Placed at (1000, 1000, 1000) under the parent until SetModelObjLocalPosition
				// moves it.
				this.m_ModelObj.transform.localPosition = Vector3.one * 1000f;
				this.m_ModelObj.transform.localRotation = Quaternion.identity;
				// Clips are registered on the model's Animation component before
				// AnimationSetMannequin is added.
				yield return base.StartCoroutine(this.CoLoadAnimation(InWeaponIndex, this.IsWoman));
				this.m_AnimationSet = this.m_ModelObj.AddComponent<AnimationSetMannequin>();
				if (null == this.m_AnimationSet)
				{
					isLoaded = false;
				}
				else
				{
					Material m = ResourceLoader.Instance.Get<Material>("Patch", string.Concat(new string[]
					{
						"/Character/",
						prefabName,
						"/Material/",
						materialName
					}));
					UtilFunc.ApplyCommonMaterial(this.m_ModelObj, m);
					UtilFunc.RefreshShader(this.m_ModelObj);
				}
				// Looked up even when the animation set failed; CoLoadWeaponTV and CoChangeWeapon
				// do nothing without this pivot.
				this.m_WeaponTVPivot = this.m_ModelObj.GetComponentInChildren<BoneWeaponTVTransform>();
			}
		}
		if (isLoaded)
		{
		}
		yield break;
	}

	/// <summary>
	/// The delta is the previous position minus the current one, so moving the pointer 10 pixels
	/// right gives delta.x = -10 and a target yaw 10 degrees lower. RotateTowards caps turning at
	/// 1000 degrees per second, about 16.7 degrees per frame at 60 frames per second.
	/// </summary>
	private void UpdateDragging()
	{
		if (this.m_IsDragging)
		{
			this.m_DragDelta = this.m_DragPoint - UICamera.lastEventPosition;
			this.m_DragPoint = UICamera.lastEventPosition;
			Quaternion quaternion = base.gameObject.transform.localRotation;
			Vector3 eulerAngles = quaternion.eulerAngles;
			eulerAngles.y += this.m_DragDelta.x;
			quaternion.eulerAngles = eulerAngles;
			base.gameObject.transform.localRotation = Quaternion.RotateTowards(base.gameObject.transform.localRotation, quaternion, 1000f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Uses the same path and clip naming as CoLoadAnimation: women use 'W_Lobby/&lt;prefab&gt;',
	/// men 'Lobby/&lt;prefab&gt;'. The bundle is loaded, then both clip names are removed from the
	/// Animation component, which is created if absent.
	/// </summary>
	private IEnumerator CoRemoveAnimation(int InWeaponIndex, bool InWoman)
	{
		if (null == this.m_ModelObj)
		{
			yield break;
		}
		Animation anim = this.m_ModelObj.GetComponent<Animation>();
		if (null == anim)
		{
			anim = this.m_ModelObj.AddComponent<Animation>();
			if (null == anim)
			{
				yield break;
			}
		}
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		string path = "Lobby/" + prefabName;
		if (InWoman)
		{
			path = "W_" + path;
		}
		yield return base.StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Animation/", path));
		string idle = "_" + prefabName + "_rotation";
		string react = "_" + prefabName + "_touch";
		anim.RemoveClip(idle);
		anim.RemoveClip(react);
		yield break;
	}

	/// <summary>
	/// Each clip is fetched by its registered name from the package at '/Animation/' plus the path,
	/// and added only if found, so a missing touch clip still leaves idle usable.
	/// </summary>
	private IEnumerator CoLoadAnimation(int InWeaponIndex, bool InWoman)
	{
		if (null == this.m_ModelObj)
		{
			yield break;
		}
		Animation anim = this.m_ModelObj.GetComponent<Animation>();
		if (null == anim)
		{
			anim = this.m_ModelObj.AddComponent<Animation>();
			if (null == anim)
			{
				yield break;
			}
		}
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		string path = "Lobby/" + prefabName;
		if (InWoman)
		{
			path = "W_" + path;
		}
		yield return base.StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Animation/", path));
		string idle = "_" + prefabName + "_rotation";
		string react = "_" + prefabName + "_touch";
		AnimationClip ac = ResourceLoader.Instance.GetPackage<AnimationClip>("Patch", "/Animation/" + path, idle);
		if (null != ac)
		{
			anim.AddClip(ac, idle);
		}
		ac = ResourceLoader.Instance.GetPackage<AnimationClip>("Patch", "/Animation/" + path, react);
		if (null != ac)
		{
			anim.AddClip(ac, react);
		}
		yield break;
	}

	/// <summary>
	/// Completes in one step and does nothing if the model was not loaded.
	/// </summary>
	public IEnumerator SetModelObjLocalPosition(Vector3 InLocalPos)
	{
		if (null != this.m_ModelObj)
		{
			this.m_ModelObj.transform.localPosition = InLocalPos;
		}
		yield break;
	}

	/// <summary>
	/// Loads a weapon model into slot InOrder under the bone pivot. It returns without change if
	/// the pivot is missing or InOrder is past either array. The prefab suffix is '3PW' for women
	/// and '3PM' for men.
	/// </summary>
	public IEnumerator CoLoadWeaponTV(int InWeaponIndex, int InOrder, bool InWoman)
	{
		if (null == this.m_WeaponTVPivot || this.m_WeaponTVObj == null || this.m_WeaponTVObj.Length <= InOrder || this.m_WeaponTV == null || this.m_WeaponTV.Length <= InOrder)
		{
			yield break;
		}
		string tail = "3PM";
		if (InWoman)
		{
			tail = "3PW";
		}
		string prefabName = WeaponPVManager.Instance.GetPrefabName(InWeaponIndex);
		string skinName = WeaponPVManager.Instance.GetSkinName(InWeaponIndex);
		// A skin name, when present, gets a '_' prefix: material 'A' with skin 'B' gives 'A3P_B',
		// and with no skin it gives 'A3P'.
		if (!string.IsNullOrEmpty(skinName))
		{
			skinName = "_" + skinName;
		}
		string materialName = WeaponPVManager.Instance.GetMaterialName(InWeaponIndex) + "3P" + skinName;
		yield return base.StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/WeaponTV/" + prefabName + "/", prefabName + tail));
		GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", string.Concat(new string[]
		{
			"/WeaponTV/",
			prefabName,
			"/",
			prefabName,
			tail
		}));
		if (null == go)
		{
		}
		else
		{
			this.m_WeaponTVObj[InOrder] = UnityEngine.Object.Instantiate<GameObject>(go, Vector3.zero, Quaternion.identity);
			if (null == this.m_WeaponTVObj[InOrder])
			{
			}
			else
			{
				this.m_WeaponTVObj[InOrder].transform.parent = this.m_WeaponTVPivot.transform;
				// Position and rotation are looked up per weapon and gender from WeaponPVManager.
				this.m_WeaponTVObj[InOrder].transform.localPosition = WeaponPVManager.Instance.GetLocalPosition(InWeaponIndex, true, InWoman);
				this.m_WeaponTVObj[InOrder].transform.localRotation = WeaponPVManager.Instance.GetLocalRotation(InWeaponIndex, true, InWoman);
			}
			// A WeaponTV is added if the prefab lacks one, so the slot can record the weapon's
			// upper tag and index.
			this.m_WeaponTV[InOrder] = this.m_WeaponTVObj[InOrder].GetComponent<WeaponTV>();
			if (null == this.m_WeaponTV[InOrder])
			{
				this.m_WeaponTV[InOrder] = this.m_WeaponTVObj[InOrder].AddComponent<WeaponTV>();
			}
			if (null != this.m_WeaponTV[InOrder])
			{
				MaterialSet component = this.m_WeaponTVObj[InOrder].GetComponent<MaterialSet>();
				if (null != component)
				{
					component.Set(materialName);
				}
				this.m_WeaponTV[InOrder].m_UpperTag = WeaponPVManager.Instance.GetUpperTag(InWeaponIndex);
				this.m_WeaponTV[InOrder].m_WeaponIndex = InWeaponIndex;
			}
		}
		yield break;
	}

	/// <summary>
	/// Does nothing while there is no tree data; otherwise it raises the reaction flag in that data
	/// and plays a touch voice.
	/// </summary>
	public void OnClick()
	{
		if (this.GetBTData() != null)
		{
			this.GetBTData().m_StateReactionInLobby = true;
			this.PlayRandomVoice();
		}
	}

	public void OnDragStart()
	{
		this.m_IsDragging = true;
		this.m_DragPoint = UICamera.lastEventPosition;
		this.m_DragDelta = Vector2.zero;
	}

	public void OnDragOver()
	{
	}

	public void OnDragOut()
	{
	}

	public void OnDragEnd()
	{
		this.m_IsDragging = false;
		this.m_DragDelta = Vector2.zero;
	}

	/// <summary>
	/// Keys and the package path depend on IsWoman at call time: 'touch0' to 'touch3' from
	/// '/Voice/man_lobby', or 'w_touch0' to 'w_touch3' from '/Voice/woman_lobby'. Missing clips are
	/// skipped. PlayRandomVoice builds keys from IsWoman at play time, so call this after
	/// CoLoadModel has set it.
	/// </summary>
	public void InitSounds()
	{
		if (this.m_DicSoundDatas == null)
		{
			this.m_DicSoundDatas = new Dictionary<string, AudioClip>();
		}
		this.m_DicSoundDatas.Clear();
		for (int i = 0; i < MAX_SOUND; i++)
		{
			string text = "touch" + i;
			if (this.IsWoman)
			{
				text = "w_" + text;
			}
			AudioClip package = ResourceLoader.Instance.GetPackage<AudioClip>("Patch", "/Voice/" + ((!this.IsWoman) ? "man" : "woman") + "_lobby", text);
			if (null != package)
			{
				this.m_DicSoundDatas.Add(text, package);
			}
		}
		// The AudioSource is taken from this object; without one PlaySound returns silently.
		this.m_AudioSource = base.GetComponent<AudioSource>();
	}

	private void OnDestroySounds()
	{
		if (this.m_DicSoundDatas != null)
		{
			this.m_DicSoundDatas.Clear();
		}
		this.m_DicSoundDatas = null;
		this.m_AudioSource = null;
	}

	private bool IsAnyPlayingVoice()
	{
		return !(null == this.m_AudioSource) && this.m_AudioSource.isPlaying;
	}

	public void PlaySound(string InTag, float InAddedTime, bool InLoop, bool InAlone, bool In2D)
	{
		this.PlaySound(InTag, -1, InAddedTime, InLoop, InAlone, In2D);
	}

	/// <summary>
	/// Returns silently for an unknown tag, a missing AudioSource or disabled FX sound. When
	/// InAlone is set, it also returns while the source is already playing.
	/// </summary>
	public void PlaySound(string InTag, int InSpeaker, float InAddedTime, bool InLoop, bool InAlone, bool In2D)
	{
		if (string.IsNullOrEmpty(InTag) || this.m_DicSoundDatas == null || !this.m_DicSoundDatas.ContainsKey(InTag) || null == this.m_DicSoundDatas[InTag] || null == this.m_AudioSource)
		{
			return;
		}
		if (!OptionData.Instance.GetPlayFXSound())
		{
			return;
		}
		if (InAlone && this.IsAnyPlayingVoice())
		{
			return;
		}
		// 2D uses spatialBlend 0 with logarithmic rolloff. 3D uses full spatial blend with linear
		// rolloff between the 5 and 50 distances set below.
		if (In2D)
		{
			this.m_AudioSource.spatialBlend = 0f;
			this.m_AudioSource.rolloffMode = AudioRolloffMode.Logarithmic;
		}
		else
		{
			this.m_AudioSource.spatialBlend = 1f;
			this.m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
		}
		this.m_AudioSource.clip = this.m_DicSoundDatas[InTag];
		this.m_AudioSource.pitch = 1f;
		this.m_AudioSource.volume = 1f * OptionData.Instance.GetFXSoundVolume();
		this.m_AudioSource.minDistance = 5f;
		this.m_AudioSource.maxDistance = 50f;
		this.m_AudioSource.loop = InLoop;
		this.m_AudioSource.Play();
	}

	/// <summary>
	/// Skips while any clip plays. Random.Range with ints excludes MAX_SOUND, so indexes run 0 to 3
	/// and are rerolled until they differ from the last: after 2, only 0, 1 or 3 can play. The pick
	/// is recorded even if its clip was not loaded.
	/// </summary>
	private void PlayRandomVoice()
	{
		if (this.IsAnyPlayingVoice())
		{
			return;
		}
		int num = UnityEngine.Random.Range(0, MAX_SOUND);
		while (num == this.m_CurOrder)
		{
			num = UnityEngine.Random.Range(0, MAX_SOUND);
		}
		this.m_CurOrder = num;
		string text = (!this.IsWoman) ? string.Empty : "w_";
		text = text + "touch" + this.m_CurOrder.ToString();
		this.PlaySound(text, 0f, false, true, true);
	}

	/// <summary>
	/// Hides every slot except slot 0, and does nothing if there are more than four slots.
	/// </summary>
	public void InitWeapons()
	{
		if (this.m_WeaponTVObj == null || 4 < this.m_WeaponTVObj.Length)
		{
			return;
		}
		for (int i = 0; i < this.m_WeaponTVObj.Length; i++)
		{
			if (0 < i && null != this.m_WeaponTVObj[i])
			{
				this.m_WeaponTVObj[i].SetActive(false);
			}
		}
	}

	private int GetCurWeaponOrder()
	{
		return this.m_CurWeaponOrder;
	}

	private void SetCurWeaponOrder(int InOrder)
	{
		if (0 <= InOrder && 4 > InOrder)
		{
			this.m_CurWeaponOrder = InOrder;
		}
	}

	/// <summary>
	/// Falls back to 'R' when the slot arrays are gone or the current slot index is beyond them.
	/// </summary>
	private string GetUpperTagByCurWeapon()
	{
		if (this.m_WeaponTV == null || this.m_WeaponTV.Length <= this.GetCurWeaponOrder())
		{
			return "R";
		}
		return this.m_WeaponTV[this.GetCurWeaponOrder()].m_UpperTag;
	}
}

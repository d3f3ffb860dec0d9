// Stand-in for the Unity engine (UnityEngine): camera, renderer, audio, animation, collider and particle components that hold their values; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, depth, orthographicSize = 5f;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				return EngineCore.s_Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera[] allCameras { get { return EngineCore.s_Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); } }
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

		float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z), w = h * aspect;
			return h == 0f ? new Vector3(0.5f, 0.5f, l.z) : new Vector3(0.5f + l.x / (2f * w), 0.5f + l.y / (2f * h), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z), w = h * aspect;
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
	}

	public class Renderer : Component
	{
		public int lightmapIndex = -1;
		public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
		public Material sharedMaterial;
		/// <summary>
		/// Only one material is kept: the setter keeps the first element and the getter returns at
		/// most one. A Unity renderer keeps every material it is given.
		/// </summary>
		public Material[] sharedMaterials { get { return sharedMaterial != null ? new[] { sharedMaterial } : new Material[0]; } set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }
		public Material material
		{
			get { if (sharedMaterial == null || !sharedMaterial.name.EndsWith("(Instance)")) sharedMaterial = sharedMaterial == null ? new Material() { name = "Default (Instance)" } : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}
	public sealed class MeshRenderer : Renderer { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Plays nothing; isPlaying lasts for the clip's length (0 for placeholders) unless it loops.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		bool m_Playing;
		float m_Start;

		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time - m_Start < clip.length); } }
		public void Play() { m_Playing = true; m_Start = Time.time; }
		/// <summary>
		/// Empty here, so nothing plays and isPlaying is left as it was. Unity plays the clip once
		/// alongside whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { m_Playing = false; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object
	{
		/// <summary>Seconds; placeholders are 0 long.</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		/// <summary>
		/// Empty here, so the object's pose is left as it is. Unity sets the object's animated
		/// properties to their values at that time.
		/// </summary>
		public void SampleAnimation(GameObject go, float time) { }
	}

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference r) { return r != null; }
	}

	/// <summary>Its time runs with Time.time while playing; a non-looping state stops at the clip's length.</summary>
	public sealed class AnimationState : TrackedReference
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		internal bool m_Playing;
		float m_Time, m_Stamp, m_Speed = 1f;

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed { get { return m_Speed; } set { Fold(); m_Speed = value; } }
		public float time { get { return m_Playing ? m_Time + (Time.time - m_Stamp) * m_Speed : m_Time; } set { m_Time = value; m_Stamp = Time.time; } }
		void Fold() { m_Time = time; m_Stamp = Time.time; }
		internal void Start() { m_Time = 0f; m_Stamp = Time.time; m_Playing = true; }
		internal bool Playing
		{
			get
			{
				WrapMode w = wrapMode == WrapMode.Default && clip != null ? clip.wrapMode : wrapMode;
				return m_Playing && (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Math.Abs(time) < length);
			}
		}
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
		public void AddMixingTransform(Transform mix) { }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();

		internal override void OnCloned() { m_States = m_States.Select(s => s.Copy()).ToList(); }
		public AnimationState this[string name] { get { return m_States.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.Playing; }

		public void AddClip(AnimationClip c, string newName)
		{
			if (c == null) return;
			RemoveClip(newName);
			m_States.Add(new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode });
		}
		public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }
		/// <summary>The clips the editor lists on the component, by name (a prefab file's "clips=A,B"); art is not written, so each is a blank placeholder.</summary>
		internal string clips { set { foreach (string n in value.Split(',')) AddClip(new AnimationClip { name = n }, n); } }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.m_Playing = false;
			s.Start();
			return true;
		}
		/// <summary>
		/// fadeLength is ignored here: the state starts at once as with Play, and others on its
		/// layer stop at once. Unity fades the new state in and the others out over fadeLength
		/// seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in m_States) { s.m_Playing = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.m_Playing = false; s.time = 0f; } }
	}

	public struct AnimatorStateInfo
	{
	}
	public sealed class Animator : Behaviour
	{
	}
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public sealed class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public sealed class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>No physics world: Move shifts the transform by the whole motion, except that a fall stops on a collider below (see Physics).</summary>
	public sealed class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		/// <summary>
		/// Only a downward ray from the transform's position is tested, so walls and ceilings never
		/// block motion, and the flags are always None. Unity sweeps the capsule against colliders
		/// and reports Sides, Above and Below.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			RaycastHit ground = default(RaycastHit);
			isGrounded = motion.y < 0f && Physics.Cast(new Ray(from, Vector3.down), out ground, -motion.y, Physics.DefaultRaycastLayers, transform);
			if (isGrounded) motion.y = ground.point.y - from.y;
			transform.position = from + motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return collisionFlags = CollisionFlags.None;
		}
	}

	/// <summary>Emits nothing; keeps play state and time.</summary>
	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		float m_Start;
		public float time { get { return m_Playing ? Time.time - m_Start : 0f; } set { m_Start = Time.time - value; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = true; p.m_Start = Time.time; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.m_Playing = false; }
		public void Clear() { }
		/// <summary>
		/// The restart flag is ignored and the time is set to t as if restarting. With restart
		/// false, Unity advances from the current time instead.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Start = Time.time - t; } }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}

	/// <summary>The legacy particle emitter: holds its emit switch.</summary>
	public sealed class EllipsoidParticleEmitter : Component
	{
		public bool emit = true;
		public void Emit() { }
	}
}

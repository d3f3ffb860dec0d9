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
		public float fieldOfView = 60f, depth, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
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
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Math.Max(1, pixelWidth), s.y / Math.Max(1, pixelHeight), s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 v = ScreenToViewportPoint(s);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), far = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
		public void Render() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true, receiveShadows = true;
		public int lightmapIndex = -1, sortingOrder;
		public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
		public Material sharedMaterial;
		public Material[] sharedMaterials { get { return sharedMaterial != null ? new[] { sharedMaterial } : new Material[0]; } set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }
		public Material material
		{
			get { if (sharedMaterial == null || !sharedMaterial.name.EndsWith("(Instance)")) sharedMaterial = sharedMaterial == null ? new Material() { name = "Default (Instance)" } : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; return sharedMaterial; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { return new[] { material }; } set { sharedMaterials = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer { }
	public sealed class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Plays nothing; isPlaying lasts for the clip's length (0 for placeholders) unless it loops.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f, panStereo;
		public bool loop, mute, playOnAwake = true;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		bool m_Playing;
		float m_Start;

		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time - m_Start < clip.length); } }
		public float time { get { return m_Playing && clip != null && clip.length > 0f ? (Time.time - m_Start) % clip.length : 0f; } set { m_Start = Time.time - value; } }
		public void Play() { m_Playing = true; m_Start = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { m_Playing = true; }
	}
	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationClip : Object
	{
		/// <summary>Seconds; placeholders are 0 long.</summary>
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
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
		public float weight { get; set; } = 1f;
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		internal bool m_Playing;
		float m_Time, m_Stamp, m_Speed = 1f;

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed { get { return m_Speed; } set { Fold(); m_Speed = value; } }
		public float time { get { return m_Playing ? m_Time + (Time.time - m_Stamp) * m_Speed : m_Time; } set { m_Time = value; m_Stamp = Time.time; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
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
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		List<AnimationState> m_States = new List<AnimationState>();

		internal override void OnCloned() { m_States = m_States.Select(s => s.Copy()).ToList(); }
		public AnimationState this[string name] { get { return m_States.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return m_States.Count; }
		public bool isPlaying { get { return m_States.Any(s => s.Playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.Playing; }

		public void AddClip(AnimationClip c, string newName)
		{
			if (c == null) return;
			RemoveClip(newName);
			m_States.Add(new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode });
		}
		public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }
		public void RemoveClip(AnimationClip c) { m_States.RemoveAll(s => s.clip == c); }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.m_Playing = false;
			s.Start();
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers) { Play(animation); return this[animation]; }
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { AnimationState s = this[animation]; if (s != null && !s.m_Playing) s.Start(); }
		public void Stop() { foreach (AnimationState s in m_States) { s.m_Playing = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.m_Playing = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Sample() { }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public int shortNameHash { get { return m_Hash; } }
		public int fullPathHash { get { return m_Hash; } }
		public bool IsName(string name) { return name != null && name.GetHashCode() == m_Hash; }
	}
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		string m_State = "";
		public float speed = 1f;
		public bool applyRootMotion;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { m_State = stateName ?? ""; }
		public void CrossFade(string stateName, float transitionDuration, int layer = -1) { Play(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Hash = m_State.GetHashCode() }; }
		public void SetTrigger(string name) { m_Params[name] = true; }
		public void ResetTrigger(string name) { m_Params.Remove(name); }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { m_Params[name] = value; }
		public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetInteger(string name, int value) { m_Params[name] = value; }
		public int GetInteger(string name) { return m_Params.TryGetValue(name, out object v) ? (int)v : 0; }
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
		public bool enabled = true, isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public sealed class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public sealed class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public sealed class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
	public sealed class MeshCollider : Collider { public Mesh sharedMesh; }

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>No physics world: Move shifts the transform by the whole motion, except that a fall stops on a collider below (see Physics).</summary>
	public sealed class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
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
		public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return isGrounded; }
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
	}

	public enum LightType { Spot, Directional, Point, Area }
	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
	}

	/// <summary>Emits nothing; keeps play state and time.</summary>
	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		float m_Start;
		public float time { get { return m_Playing ? Time.time - m_Start : 0f; } set { m_Start = Time.time - value; } }
		public bool isPlaying { get { return m_Playing; } }
		public bool isStopped { get { return !m_Playing; } }
		public int particleCount { get { return 0; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = true; p.m_Start = Time.time; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.m_Playing = false; }
		public void Pause(bool withChildren = true) { Stop(withChildren); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Start = Time.time - t; } }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}

	/// <summary>The legacy particle emitter: holds its emit switch.</summary>
	public sealed class EllipsoidParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f;
		public int particleCount { get { return 0; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
}

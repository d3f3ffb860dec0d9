// Stand-in for the Unity engine (UnityEngine): MonoBehaviour life cycle, coroutines and the player loop a host drives; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && !m_Destroyed && m_GameObject.activeInHierarchy)
				{
					if (value) EngineCore.Wake(mb);
					else EngineCore.Disable(mb);
				}
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = this, m_Root = routine };
			c.m_Stack.Push(routine);
			EngineCore.s_Coroutines.Add(c);
			EngineCore.Step(c);
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == (object)this) routine.m_Done = true; }
	}

	/// <summary>
	/// ScriptableObject here has none of the members of Unity's class, such as CreateInstance, so
	/// it adds nothing to Object.
	/// </summary>
	public class ScriptableObject : Object
	{
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done, m_EndOfFrame;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal object m_WaitOn;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal volatile bool m_Done;
		internal float m_Progress;
		public bool isDone { get { return m_Done; } }
		public virtual float progress { get { return m_Done ? 1f : m_Progress; } }
		/// <summary>
		/// In this stub a handler added after Finish is never called, whereas Unity calls a handler
		/// added to an already finished operation at once.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Finish() { m_Done = true; completed?.Invoke(this); }
	}

	/// <summary>
	/// The host's handle on the engine: a start program or a test calls RunFrame once per frame.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>Unscaled seconds each RunFrame advances Time by (default 1/60).</summary>
		public static float frameDeltaTime = 1f / 60f;

		/// <summary>Runs one frame: Time, Starts, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys, scene load.</summary>
		public static void RunFrame()
		{
			Time.Advance(frameDeltaTime);
			EngineCore.RunStarts();
			EngineCore.s_FixedAcc += Time.deltaTime;
			while (EngineCore.s_FixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				EngineCore.s_FixedAcc -= Time.fixedDeltaTime;
				Time.s_InFixed = true;
				try { EngineCore.CallAll("FixedUpdate"); }
				finally { Time.s_InFixed = false; }
			}
			EngineCore.CallAll("Update");
			EngineCore.RunCoroutines(false);
			EngineCore.CallAll("LateUpdate");
			EngineCore.RunCoroutines(true);
			EngineCore.s_Coroutines.RemoveAll(c => c.m_Done);
			EngineCore.ProcessDestroys();
			SceneManagement.SceneManager.ProcessPending();
			Input.EndFrame();
		}

		/// <summary>Runs frames until the predicate holds or maxFrames ran; returns whether it held.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; ++i)
			{
				if (done()) return true;
				RunFrame();
			}
			return done();
		}

		/// <summary>Calls a message (e.g. OnApplicationPause, OnApplicationFocus) on every live MonoBehaviour.</summary>
		public static void Broadcast(string methodName, object value = null)
		{
			foreach (MonoBehaviour mb in EngineCore.s_Behaviours.ToArray()) if (!mb.m_Destroyed) EngineCore.CallWithArg(mb, methodName, value);
		}

		/// <summary>Drops every object without callbacks and clears time, scene, input, prefs, resources and the logged errors.</summary>
		public static void Reset()
		{
			foreach (GameObject go in EngineCore.s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Comps) c.m_Destroyed = true; }
			EngineCore.s_Objects.Clear();
			EngineCore.s_Behaviours.Clear();
			EngineCore.s_Coroutines.Clear();
			EngineCore.s_PendingDestroy.Clear();
			EngineCore.s_FixedAcc = 0f;
			Time.ResetClock();
			SceneManagement.SceneManager.ResetState();
			Input.ResetState();
			PlayerPrefs.DeleteAll();
			Resources.s_Cache.Clear();
			Application.ResetState();
			Random.InitState(12345);
		}
	}

	static class EngineCore
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static float s_FixedAcc;
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
			s_Methods[key] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour mb, string name) { return Invoke(mb, FindMethod(mb.GetType(), name, 0), null); }
		internal static bool CallWithArg(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				return Invoke(mb, m, new[] { value });
			return Invoke(mb, FindMethod(mb.GetType(), name, 0), null);
		}
		static bool Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			return true;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_Behaviours.Add(mb);
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				Call(mb, "OnEnable");
			}
		}
		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnabled) return;
			mb.m_OnEnabled = false;
			Call(mb, "OnDisable");
		}
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Comps.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) Wake(mb);
			foreach (Transform ch in go.transform.m_Children.ToArray())
				if (ch.m_GameObject.activeInHierarchy) Activate(ch.m_GameObject);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Comps.ToArray())
				if (c is MonoBehaviour mb) { Disable(mb); StopAll(mb); }
			foreach (Transform ch in go.transform.m_Children.ToArray())
				if (ch.m_GameObject.m_ActiveSelf) Deactivate(ch.m_GameObject);
		}
		internal static void StopAll(MonoBehaviour mb) { foreach (Coroutine c in s_Coroutines) if (c.m_Owner == (object)mb) c.m_Done = true; }

		internal static void RunStarts()
		{
			while (true)
			{
				MonoBehaviour[] pending = s_Behaviours.Where(b => b.m_OnEnabled && !b.m_Started && !b.m_Destroyed).ToArray();
				if (pending.Length == 0) return;
				foreach (MonoBehaviour mb in pending)
					if (mb.m_OnEnabled && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; Call(mb, "Start"); }
			}
		}
		internal static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, name);
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_EndOfFrame != endOfFrame) continue;
				if (!c.m_Owner || !c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
				if (Time.frameCount < c.m_ResumeFrame || Time.time < c.m_ResumeTime) continue;
				if (c.m_WaitOn is Coroutine w && !w.m_Done) continue;
				if (c.m_WaitOn is AsyncOperation op && !op.isDone) continue;
				Step(c);
			}
		}

		internal static void Step(Coroutine c)
		{
			for (int guard = 0; !c.m_Done; ++guard)
			{
				IEnumerator e = c.m_Stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.m_Done = true; break; }
				if (c.m_Done) break;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) c.m_Done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				if (y is Coroutine sub && sub.m_Done && guard < 10000) continue;
				c.m_ResumeFrame = Time.frameCount + 1;
				c.m_ResumeTime = float.MinValue;
				c.m_WaitOn = null;
				c.m_EndOfFrame = false;
				if (y is WaitForSeconds ws) c.m_ResumeTime = Time.time + ws.m_Seconds;
				else if (y is WaitForEndOfFrame) { c.m_EndOfFrame = true; c.m_ResumeFrame = Time.frameCount; }
				else if (y is Coroutine || y is AsyncOperation) { c.m_WaitOn = y; c.m_ResumeFrame = Time.frameCount; }
				return;
			}
			// A finished coroutine resumes the ones waiting on it at once, as the engine does.
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (!w.m_Done && w.m_WaitOn == (object)c && w.m_Owner && w.m_Owner.m_GameObject.activeInHierarchy) Step(w);
		}

		internal static void ProcessDestroys()
		{
			KeyValuePair<Object, float>[] due = s_PendingDestroy.Where(p => p.Value <= Time.time).ToArray();
			s_PendingDestroy.RemoveAll(p => p.Value <= Time.time);
			foreach (var p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go) DestroyObject(go);
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (o is Component c) DestroyComponent(c);
			else o.m_Destroyed = true;
		}
		static void DestroyObject(GameObject go)
		{
			if (go.m_Destroyed) return;
			if (go.activeInHierarchy) Deactivate(go);
			foreach (Transform ch in go.transform.m_Children.ToArray()) DestroyObject(ch.m_GameObject);
			foreach (Component c in go.m_Comps.ToArray()) if (!(c is Transform)) DestroyComponent(c);
			Transform t = go.transform;
			t.m_Parent?.m_Children.Remove(t);
			t.m_Parent = null;
			t.m_Destroyed = true;
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}
		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour mb)
			{
				Disable(mb);
				StopAll(mb);
				if (mb.m_Awoken) Call(mb, "OnDestroy");
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Comps.Remove(c);
		}

		// Instantiate: copies the hierarchy; each component is made anew and given the fields the engine
		// would serialize (public or [SerializeField]); references inside the copied hierarchy point to the copies.
		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
			if (srcGo == null)
			{
				Object copy = original.ShallowCopy();
				copy.m_Destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (var kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) { CopyFields(sc, (Component)kv.Value, map); ((Component)kv.Value).OnCloned(); }
			Transform rt = root.transform, st = srcGo.transform;
			if (parent != null)
			{
				rt.m_Parent = parent;
				parent.m_Children.Add(rt);
				if (worldStays) { rt.position = st.position; rt.rotation = st.rotation; }
			}
			else
			{
				rt.localPosition = st.position;
				rt.localRotation = st.rotation;
			}
			if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
			if (root.activeInHierarchy) Activate(root);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf, layer = src.layer, tag = src.tag };
			Transform t = go.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_Comps)
			{
				if (c is Transform) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (MissingMethodException) { n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType()); }
				n.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				go.m_Comps.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.m_Children)
			{
				Transform ct = CloneTree(ch.m_GameObject, map).transform;
				ct.m_Parent = t;
				t.m_Children.Add(ct);
			}
			return go;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}
		static bool Serializable(Type t)
		{
			// Here every value type counts as serializable, including a custom struct without
			// [Serializable], so such a struct is copied on Instantiate. Unity copies only its
			// built-in structs and structs marked [Serializable].
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
		}
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; ++i) c.SetValue(CopyValue(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(CopyValue(x, map));
				return n;
			}
			if (v != null && !(v is string) && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				// Its references to objects of the cloned tree point into the clone (an event's target and arguments, a slot panel's widgets).
				object c = s_MemberwiseClone.Invoke(v, null);
				// Only fields that hold an Object or an array are remapped. Any other nested
				// value, such as a List or another [Serializable] object, stays shared between the
				// original and the clone, and private unserialized fields are copied too. In Unity
				// the clone gets its own copy of the serialized data, and its unserialized fields
				// are not taken from the original.
				foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object x = f.GetValue(c);
					if (x is Object || x is Array) f.SetValue(c, CopyValue(x, map));
				}
				return c;
			}
			return v;
		}
	}
}

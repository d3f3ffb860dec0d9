// Stand-in for the Unity engine (UnityEngine): Resources, asset placeholders and SceneManager; not the real engine.
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public int width { get; set; } = 2;
		public int height { get; set; } = 2;
	}
	public class Texture2D : Texture
	{
		internal Texture2D() { }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		internal RenderTexture() { }
	}
	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; m_Props = new Dictionary<string, object>(source.m_Props); }
		internal Material() { }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}
	public sealed class AudioClip : Object
	{
		/// <summary>Seconds; placeholders are silent and 0 long.</summary>
		public float length { get; set; }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	/// <summary>
	/// Reads TextAssets from files under <see cref="root"/> (the path plus .xml/.txt/.bytes/.json); any other asset asked for is a
	/// blank placeholder named after the path's last part (none for a GameObject whose .prefab file is under another path). A host
	/// may answer first through <see cref="provider"/>.
	/// </summary>
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Host hook: given (path, asked type) return an asset, or null to fall back to files and placeholders.</summary>
		public static Func<string, Type, Object> provider;
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_TextExt = { ".xml", ".txt", ".bytes", ".json" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			path = path.Replace('\\', '/').Trim('/');
			Object found = provider?.Invoke(path, systemTypeInstance);
			if (found != null) return systemTypeInstance.IsInstanceOfType(found) ? found : null;
			string key = systemTypeInstance.FullName + ":" + path;
			if (s_Cache.TryGetValue(key, out found) && found) return found;
			found = LoadText(path);
			if (found == null && systemTypeInstance != typeof(TextAsset)) found = Placeholder(path, systemTypeInstance);
			if (found != null && !systemTypeInstance.IsInstanceOfType(found)) found = null;
			if (found != null) s_Cache[key] = found;
			return found;
		}
		static TextAsset LoadText(string path)
		{
			foreach (string ext in s_TextExt)
			{
				string file = Path.Combine(root, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		static Object Placeholder(string path, Type type)
		{
			string n = Path.GetFileName(path);
			Object o;
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				string file = Path.Combine(root, path + ".prefab");
				if (File.Exists(file)) return PrefabFile.Build(n, File.ReadAllLines(file));
				// Written under another path (Patch/UI/MenuLobby asked as UI/MenuLobby): this path misses, as in Unity.
				if (Directory.Exists(root) && Directory.EnumerateFiles(root, n + ".prefab", SearchOption.AllDirectories).Any()) return null;
				// A blank prefab carries only the game's script named like it (Messagebox, WaitProgress...), nothing under it.
				GameObject prefab = new GameObject(n, true);
				Type script = ScriptNamed(n);
				if (script != null) Blank(prefab.AddComponent(script), 2);
				return prefab;
			}
			else if (type == typeof(Texture)) o = new Texture2D();
			else if (type == typeof(Component) || type.IsSubclassOf(typeof(Component)))
			{
				GameObject go = new GameObject(n, true);
				return type == typeof(Transform) || type == typeof(Component) ? go.transform : go.AddComponent(type);
			}
			else if (type.IsAbstract || type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = n;
			return o;
		}
		/// <summary>What a prefab's script references (labels, sprites, buttons, child objects) is a blank object of the field's type under it.</summary>
		internal static void Blank(Component c, int depth)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType())) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft != typeof(GameObject) && (!ft.IsSubclassOf(typeof(Component)) || ft.IsAbstract)) continue;
					GameObject child = new GameObject(f.Name, true);
					child.transform.SetParent(c.transform, false);
					if (ft == typeof(GameObject)) { f.SetValue(c, child); continue; }
					Component value = ft == typeof(Transform) ? child.transform : child.AddComponent(ft);
					f.SetValue(c, value);
					if (0 < depth && value is MonoBehaviour) Blank(value, depth - 1);
				}
		}
		internal static Type ScriptNamed(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract) return t;
			}
			return null;
		}
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest { asset = Load(path, type) };
			r.Finish();
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Finish(); return op; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public GameObject[] GetRootGameObjects() { return EngineCore.s_Objects.Where(g => g.transform.parent == null).ToArray(); }
	}

	/// <summary>
	/// LoadScene takes effect at the end of the running frame (PlayerLoop.RunFrame): every object not kept with
	/// DontDestroyOnLoad is destroyed, then <see cref="sceneBuilder"/> builds the named scene and it becomes active.
	/// </summary>
	public static class SceneManager
	{
		/// <summary>Host hook that creates the objects of a scene, given its name.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>Scene names by build index (for Scene.buildIndex).</summary>
		public static readonly List<string> scenesInBuild = new List<string>();
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		static Scene s_Active = new Scene { name = "", buildIndex = -1 };
		static readonly List<KeyValuePair<string, AsyncOperation>> s_Pending = new List<KeyValuePair<string, AsyncOperation>>();

		public static Scene GetActiveScene() { return s_Active; }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation { m_Progress = 0.9f };
			s_Pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}

		internal static void ProcessPending()
		{
			while (s_Pending.Count > 0)
			{
				var p = s_Pending[0];
				s_Pending.RemoveAt(0);
				foreach (GameObject go in EngineCore.s_Objects.ToArray())
					if (go && go.transform.m_Parent == null && !go.m_Keep) Object.DestroyImmediate(go);
				s_Active = new Scene { name = p.Key, buildIndex = scenesInBuild.IndexOf(p.Key) };
				Time.LevelLoaded();
				sceneBuilder?.Invoke(p.Key);
				p.Value.Finish();
				sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
			}
		}
		internal static void ResetState() { s_Pending.Clear(); s_Active = new Scene { name = "", buildIndex = -1 }; }
	}
}

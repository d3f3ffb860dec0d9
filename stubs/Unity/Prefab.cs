// Stand-in for the Unity engine (UnityEngine): prefabs read from plain text files; not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Builds a prefab from a "path.prefab" file under Resources. One line per object: its path from the prefab's root
	/// ("." is the root, parents are made as needed), then after a colon and a space (a colon within a name stays in it)
	/// the tokens: a type name adds that component (a game script, an NGUI widget, an engine component), "field=value"
	/// sets a field or property of the last component named (of the Transform before any), "inactive" makes the object
	/// start inactive. A value is true/false,
	/// a number, an enum name, a vector "(x,y,z)", a string (quoted where it holds spaces), or "@path", an object of the
	/// prefab (for an array, the objects under it; for a list of objects, that one), or for an event list (onChange...) "@path.Method", the method of the
	/// script on that object ("@.Method" on the root), with "(@path)" after it the object it is called with.
	/// A game script's serialized field that no value set binds to the object
	/// of the field's name under the script's object, and otherwise gets a blank object, as a blank prefab does; an array of
	/// a serializable class of the game's gets one element per object under its object, each field bound by name there; such a
	/// field not an array is an instance whose fields bind as the script's own.
	/// '#' starts a comment line.
	/// </summary>
	internal static class PrefabFile
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static GameObject Build(string InName, string[] InLines)
		{
			GameObject root = new GameObject(InName, true);
			List<KeyValuePair<object, string[]>> values = new List<KeyValuePair<object, string[]>>();
			foreach (string raw in InLines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				int colon = line.IndexOf(": ");
				if (colon < 0 && line.EndsWith(":")) colon = line.Length - 1;
				GameObject go = Make(root, (colon < 0 ? line : line.Substring(0, colon)).Trim());
				object target = go.transform;
				foreach (string token in colon < 0 ? new string[0] : Tokens(line.Substring(colon + 1)))
				{
					int eq = token.IndexOf('=');
					if (token == "inactive") go.m_ActiveSelf = false;
					else if (0 < eq) values.Add(new KeyValuePair<object, string[]>(target, new[] { token.Substring(0, eq), token.Substring(eq + 1) }));
					else
					{
						Type t = TypeNamed(token) ?? throw new InvalidOperationException("prefab " + InName + ": no component type " + token);
						target = go.GetComponent(t) ?? go.AddComponent(t);
					}
				}
			}
			foreach (var v in values) Set(root, v.Key, v.Value[0], v.Value[1]);
			MonoBehaviour[] scripts = root.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.GetType().Assembly != typeof(PrefabFile).Assembly).ToArray();
			foreach (MonoBehaviour c in scripts) BindByName(c);
			foreach (MonoBehaviour c in scripts) Resources.Blank(c, 2);
			return root;
		}

		static GameObject Make(GameObject InRoot, string InPath)
		{
			Transform t = InRoot.transform;
			if (InPath == ".") return InRoot;
			foreach (string part in InPath.Split('/'))
			{
				Transform next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part, true).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t.gameObject;
		}

		static IEnumerable<string> Tokens(string InText)
		{
			int depth = 0, start = -1;
			bool quoted = false;
			for (int i = 0; i <= InText.Length; ++i)
			{
				char c = i < InText.Length ? InText[i] : ' ';
				if (c == '"') quoted = !quoted;
				else if (c == '(') ++depth;
				else if (c == ')') --depth;
				if (char.IsWhiteSpace(c) && !quoted && depth == 0)
				{
					if (0 <= start) yield return InText.Substring(start, i - start);
					start = -1;
				}
				else if (start < 0) start = i;
			}
		}

		static Type TypeNamed(string InName)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(InName, false) ?? a.GetType("UnityEngine." + InName, false);
				if (t != null && t.IsSubclassOf(typeof(Component))) return t;
			}
			return null;
		}

		static void Set(GameObject InRoot, object InTarget, string InMember, string InValue)
		{
			for (Type t = InTarget.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(InMember, All | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(InTarget, Value(InRoot, f.FieldType, InValue)); return; }
				PropertyInfo p = t.GetProperty(InMember, All | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(InTarget, Value(InRoot, p.PropertyType, InValue)); return; }
			}
			throw new InvalidOperationException("prefab " + InRoot.name + ": " + InTarget.GetType().Name + " has no " + InMember);
		}

		static object Value(GameObject InRoot, Type InType, string InText)
		{
			if (InType == typeof(List<global::EventDelegate>))
			{
				// "@path.Method": the method of the script on that object ("@.Method" for the root), as a widget's event list holds it;
				// "@path.Method(@object)" gives it that object of the prefab as its argument.
				int open = InText.IndexOf('(');
				string call = 0 < open ? InText.Substring(0, open) : InText;
				int dot = call.LastIndexOf('.');
				string method = call.Substring(dot + 1);
				GameObject on = Make(InRoot, 1 < dot ? call.Substring(1, dot - 1) : ".");
				MonoBehaviour target = on.GetComponents<MonoBehaviour>().First(c => c.GetType().GetMethod(method, All) != null);
				global::EventDelegate del = new global::EventDelegate(target, method);
				if (0 < open) del.parameters[0].obj = Make(InRoot, InText.Substring(open + 2, InText.Length - open - 3));
				return new List<global::EventDelegate> { del };
			}
			if (InText.StartsWith("@"))
			{
				GameObject go = Make(InRoot, InText.Substring(1));
				if (InType == typeof(List<GameObject>)) return new List<GameObject> { go };
				return InType.IsArray ? Under(go, InType.GetElementType()) : Of(go, InType);
			}
			if (InText.StartsWith("\"")) InText = InText.Trim('"');
			if (InType == typeof(string)) return InText;
			if (InType.IsEnum) return Enum.Parse(InType, InText);
			if (InText.StartsWith("("))
			{
				float[] v = InText.Trim('(', ')').Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				if (InType == typeof(Vector2)) return new Vector2(v[0], v[1]);
				if (InType == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
				if (InType == typeof(Color)) return new Color(v[0], v[1], v[2], 3 < v.Length ? v[3] : 1f);
			}
			return Convert.ChangeType(InText, InType, CultureInfo.InvariantCulture);
		}

		/// <summary>The object itself for a GameObject field, else its component of the field's type (added where the file named none).</summary>
		static object Of(GameObject InObject, Type InType)
		{
			if (InType == typeof(GameObject)) return InObject;
			if (InType == typeof(Transform)) return InObject.transform;
			return InObject.GetComponent(InType) ?? (InType.IsAbstract ? null : InObject.AddComponent(InType));
		}

		static Array Under(GameObject InObject, Type InElement)
		{
			List<object> items = new List<object>();
			foreach (Transform ch in InObject.transform.m_Children)
			{
				object item = InElement == typeof(GameObject) ? ch.m_GameObject : InElement == typeof(Transform) ? ch : IsRow(InElement) ? Row(ch, InElement) : (object)ch.m_GameObject.GetComponent(InElement);
				if (item != null) items.Add(item);
			}
			Array a = Array.CreateInstance(InElement, items.Count);
			for (int i = 0; i < items.Count; ++i) a.SetValue(items[i], i);
			return a;
		}

		/// <summary>A serializable class of the game's (not an engine object), as an array field's element: one per object under the array's object.</summary>
		static bool IsRow(Type InType)
		{
			return InType.IsClass && !typeof(Object).IsAssignableFrom(InType) && InType.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>An element whose object fields bind to the objects of their names under its object, else to a blank object made there.</summary>
		static object Row(Transform InObject, Type InType)
		{
			object row = Activator.CreateInstance(InType);
			foreach (FieldInfo f in InType.GetFields(All))
			{
				if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || (f.FieldType != typeof(GameObject) && !f.FieldType.IsSubclassOf(typeof(Component)))) continue;
				Transform found = Named(InObject, f.Name) ?? Make(InObject.m_GameObject, f.Name).transform;
				f.SetValue(row, Of(found.m_GameObject, f.FieldType));
			}
			return row;
		}

		static void BindByName(MonoBehaviour InScript)
		{
			for (Type t = InScript.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(InScript) != null) continue;
					Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					bool row = IsRow(ft) && ft.Assembly == t.Assembly;
					if (ft != typeof(GameObject) && !ft.IsSubclassOf(typeof(Component)) && !row) continue;
					if (row && !f.FieldType.IsArray) { f.SetValue(InScript, Row(InScript.transform, ft)); continue; }
					Transform found = Named(InScript.transform, f.Name);
					if (found != null) f.SetValue(InScript, f.FieldType.IsArray ? Under(found.m_GameObject, ft) : Of(found.m_GameObject, ft));
				}
		}

		static Transform Named(Transform InParent, string InName)
		{
			foreach (Transform ch in InParent.m_Children)
				if (ch.name == InName) return ch;
			foreach (Transform ch in InParent.m_Children)
			{
				Transform found = Named(ch, InName);
				if (found != null) return found;
			}
			return null;
		}
	}
}

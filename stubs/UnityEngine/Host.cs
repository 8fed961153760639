// Stand-in for the engine's player loop (UnityEngine): the scene, templates, frames, life-cycle
// messages, Invoke and Destroy. The player program drives it; it holds no game rule.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>Errors logged so far (a missing method, an exception in the game's code).</summary>
		public static int errors;

		/// <summary>Empties the scene and starts time, input, random and prefs anew.</summary>
		public static void Reset(string prefsPath, int seed)
		{
			foreach (GameObject g in roots.ToList())
				MarkDestroyed(g);
			roots.Clear();
			invokes.Clear();
			destroys.Clear();
			registered.Clear();
			quit = false;
			errors = 0;
			Time.time = 0.0f;
			Time.timeScale = 1.0f;
			Input.mousePosition = new Vector3(-10000, -10000, 0);
			Random.generator = new System.Random(seed);
			PlayerPrefs.Open(prefsPath);
		}

		/// <summary>A template (prefab): outside the scene, neither found nor updated.</summary>
		public static GameObject Template(string name)
		{
			return new GameObject(name, true);
		}

		/// <summary>Makes a template loadable by Resources.Load(path).</summary>
		public static void Register(string path, Object obj)
		{
			registered[path] = obj;
		}

		internal static Object Registered(string path)
		{
			Object obj;
			registered.TryGetValue(path, out obj);
			return obj;
		}

		public static IEnumerable<GameObject> Walk(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject g in Walk(child.gameObject))
					yield return g;
		}

		/// <summary>One frame of 0.02 s: Start, Update, due Invokes, then due Destroys.</summary>
		public static void Frame()
		{
			// Each frame advances a fixed 0.02 s scaled by timeScale, unlike Unity, whose frame
			// time is the real time elapsed.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = LiveBehaviours().ToList();
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in live)
				if (Live(b))
					Call(b, "Update", null);
			while (true)
			{
				Invocation next = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
				if (next == null)
					break;
				if (next.rate > 0.0f)
					next.due += Math.Max(next.rate, 0.001f);
				else
					invokes.Remove(next);
				if (!Call(next.target, next.method, null))
					Debug.LogError("Invoke " + next.method + " has no method on " + next.target.name);
			}
			foreach (KeyValuePair<GameObject, float> d in destroys.ToList())
			{
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			Input.keysUp.Clear();
		}

		public static void Frames(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02f) && !quit; i++)
				Frame();
		}

		/// <summary>The components of the scene's active objects, in tree order.</summary>
		public static IEnumerable<Component> Live()
		{
			return roots.ToList().SelectMany(Walk).Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList());
		}

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			return Live().OfType<MonoBehaviour>().Where(b => b.enabled);
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Schedule(MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate });
		}

		/// <summary>Calls the method by name, with value when it takes one; false when there is none.</summary>
		internal static bool Call(Component c, string name, object value)
		{
			if (c.destroyed)
				return true;
			MethodInfo m = Method(c.GetType(), name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Awake, then OnEnable while active, for each component of a scene object and its children.</summary>
		internal static void Enable(GameObject root)
		{
			foreach (GameObject g in Walk(root).Where(x => x.activeInHierarchy).ToList())
				foreach (Component c in g.components.ToList())
					Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (!c.gameObject.activeInHierarchy)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			Call(c, "OnEnable", null);
		}

		internal static void ActivityChanged(GameObject root, List<Component> before)
		{
			foreach (Component c in before.Where(c => !c.gameObject.activeInHierarchy))
				Call(c, "OnDisable", null);
			foreach (GameObject g in Walk(root).Where(x => x.activeInHierarchy).ToList())
				foreach (Component c in g.components.ToList())
					if (!before.Contains(c))
						Wake(c);
		}

		internal static void Destroy(GameObject obj, float t)
		{
			if (obj != null)
				destroys.Add(new KeyValuePair<GameObject, float>(obj, Time.time + t));
		}

		static void DestroyNow(GameObject obj)
		{
			if (obj.destroyed)
				return;
			// Sends only OnDisable, unlike Unity, which also sends OnDestroy to a destroyed
			// object's components.
			foreach (Component c in Walk(obj).Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
				Call(c, "OnDisable", null);
			obj.transform.parent = null;
			roots.Remove(obj);
			MarkDestroyed(obj);
		}

		static void MarkDestroyed(GameObject obj)
		{
			foreach (GameObject g in Walk(obj).ToList())
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			invokes.RemoveAll(i => i.target.destroyed);
		}

		/// <summary>
		/// Authored parts: each null public field of type GameObject or of a stand-in component type
		/// gets a child named after the field, and each null element of such an array a child "field[i]".
		/// </summary>
		internal static void MakeParts(Component c)
		{
			// Unlike Unity, which leaves an unset reference null and adds no children for it.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (IsPart(f.FieldType) && f.GetValue(c) == null)
				{
					f.SetValue(c, Part(c, f.Name, f.FieldType));
				}
				else if (f.FieldType.IsArray && IsPart(f.FieldType.GetElementType()) && f.GetValue(c) != null)
				{
					Array array = (Array)f.GetValue(c);
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null)
							array.SetValue(Part(c, f.Name + "[" + i + "]", f.FieldType.GetElementType()), i);
				}
			}
		}

		static bool IsPart(Type t)
		{
			return t == typeof(GameObject) || (t.IsSubclassOf(typeof(Component)) && t.Assembly == typeof(Host).Assembly && t != typeof(Transform));
		}

		static object Part(Component owner, string name, Type type)
		{
			GameObject child = new GameObject(name, true);
			child.transform.parent = owner.transform;
			Enable(child);
			return type == typeof(GameObject) ? (object)child : child.GetComponent(type);
		}

		/// <summary>
		/// An active copy in the scene named "name(Clone)", whose references into the original point
		/// into the copy; placed at position, when given, before it wakes.
		/// </summary>
		internal static GameObject Copy(GameObject original, Vector3? position = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			// The copy is always active, unlike Unity's Instantiate, which keeps an inactive
			// original's state.
			copy.active = true;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			foreach (Component c in map.Values.OfType<Component>())
				MakeParts(c);
			copy.template = false;
			if (position != null)
				copy.transform.position = position.Value;
			roots.Add(copy);
			Enable(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name, true);
			copy.active = original.active;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(x => !(x is Transform)))
			{
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool stand = t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
				{
					// Private fields of game types are skipped and keep their initial values,
					// unlike Unity's Instantiate, which also copies private fields marked
					// SerializeField.
					if (!f.IsPublic && !stand || f.IsInitOnly)
						continue;
					f.SetValue(to, Mapped(f.GetValue(from), map));
				}
			}
		}

		static object Mapped(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
				return map.ContainsKey(obj) ? map[obj] : obj;
			Array array = value as Array;
			if (array == null)
				return value;
			Array made = (Array)array.Clone();
			for (int i = 0; i < made.Length; i++)
				made.SetValue(Mapped(made.GetValue(i), map), i);
			return made;
		}
	}
}

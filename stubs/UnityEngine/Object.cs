// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components and
// the tree of transforms. Written for this project from the game's calls; it holds no game rule.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// A destroyed object equals null, as in the engine.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject is copied here, so a component argument fails the cast, whereas
			// Unity clones the component's object and returns the copied component.
			return Host.Copy((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation is ignored here, whereas Unity applies it to the copy.
			return Host.Copy((GameObject)original, position);
		}

		public static void Destroy(Object obj, float t = 0.0f)
		{
			// A component argument fails the cast here, whereas Unity removes just that component.
			Host.Destroy((GameObject)obj, t);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool template;
		public readonly Transform transform;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool isTemplate)
		{
			this.name = name;
			template = isTemplate;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!template)
				Host.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>In the scene (not a template) and active up to its root.</summary>
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null ? !template : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			List<Component> before = Host.Walk(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			active = value;
			Host.ActivityChanged(this, before);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>A stand-in component is added when missing; a game component is not.</summary>
		public Component GetComponent(Type type)
		{
			Component c = components.FirstOrDefault(type.IsInstanceOfType);
			// Unity returns null for a missing component; here an engine type that is not abstract
			// is added and returned.
			if (c == null && type.Assembly == typeof(Object).Assembly && !type.IsAbstract)
				c = AddComponent(type);
			return c;
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.MakeParts(c);
			Host.Wake(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToList())
				found |= Host.Call(c, methodName, value);
			if (!found)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>An active object by name anywhere, or by path from a root ("a/b/c").</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Split('/');
				GameObject cur = Host.roots.FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy);
				for (int i = 1; i < parts.Length && cur != null; i++)
					cur = cur.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == parts[i] && g.activeInHierarchy);
				return cur;
			}
			return Host.roots.ToList().SelectMany(Host.Walk).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the method by name after time seconds of scaled game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.Schedule(this, methodName, time, 0.0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Schedule(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Host.invokes.RemoveAll(i => i.target == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public int childCount { get { return children.Count; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				else
					Host.roots.Remove(gameObject);
				// The local position is kept, so the world position moves with the new parent,
				// whereas Unity's parent setter keeps the world position.
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else if (!gameObject.template)
					Host.roots.Add(gameObject);
			}
		}

		public Vector3 position
		{
			// Parent rotation and scale are ignored here; Unity applies both.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>The child at that path; children missing on the path are made.</summary>
		public Transform FindChild(string path)
		{
			Transform cur = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = cur.children.FirstOrDefault(t => t.name == part);
				if (next == null)
				{
					GameObject made = new GameObject(part, true);
					made.transform.parent = cur;
					next = made.transform;
					Host.Enable(made);
				}
				cur = next;
			}
			return cur;
		}
	}
}

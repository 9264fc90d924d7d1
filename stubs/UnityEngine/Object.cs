// Stand-in for the Unity 4 engine (UnityEngine.dll): Object, GameObject, Component, Behaviour, MonoBehaviour,
// coroutine yield types, written from this project's callers. Unity's null semantics: a destroyed
// Object compares equal to null and converts to false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

	public class Object
	{
		static int s_nextId;
		[NonSerialized] internal int m_id = ++s_nextId;
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] internal bool m_dying;
		[NonSerialized] string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o)
		{
			if (o == null) return IsNull(this);
			return ReferenceEquals(this, o) && !m_destroyed;
		}
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }
		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if (!IsNull(obj)) World.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (g != null) g.transform.root.gameObject.m_dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in World.objects.ToArray())
			{
				if (g.m_destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		string m_tag = "Untagged";
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			World.objects.Add(this);
			m_transform = new Transform();
			m_transform.m_go = this;
			m_components.Add(m_transform);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is stored as a tag here, whereas Unity reports an error when assigned a tag
		/// that is not defined in its tag manager.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		/// <summary>
		/// Any int is stored, while Unity accepts only layers 0 to 31 and logs an error for any
		/// other value.
		/// </summary>
		public int layer { get; set; }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_go.m_activeSelf) return false;
				return !m_destroyed;
			}
		}
		// Unity 4: the old `active` reads activeInHierarchy and sets like SetActive.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			World.SyncTree(this);
		}

		// --- components
		public Component AddComponent(Type componentType) { return World.AddComponent(this, componentType, null); }
		public T AddComponent<T>() where T : Component { return (T)World.AddComponent(this, typeof(T), null); }
		public Component AddComponent(string className)
		{
			Type t = World.FindComponentType(className);
			if (t == null) { Debug.LogError("AddComponent asking for invalid class name: " + className); return null; }
			return World.AddComponent(this, t, null);
		}

		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return GetComponent(World.FindComponentType(type)); }

		public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed && c is T).Cast<T>().ToArray(); }

		public Component GetComponentInChildren(Type type)
		{
			foreach (Transform t in World.Subtree(m_transform))
			{
				if (!t.m_go.activeInHierarchy) continue;
				Component c = t.m_go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (Transform t in World.Subtree(m_transform))
			{
				if (!includeInactive && !t.m_go.activeInHierarchy) continue;
				foreach (Component c in t.m_go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		// Unity 4 shortcut properties
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// --- messages
		public void SendMessage(string methodName, object value, SendMessageOptions options) { World.SendMessage(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { World.SendMessage(this, methodName, null, false, options); }

		// --- finding
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject g in World.objects)
				{
					if (g.m_transform.m_parent != null || g.name != parts[0] || !g.activeInHierarchy) continue;
					Transform t = g.m_transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
					if (t != null && t.m_go.activeInHierarchy) return t.m_go;
				}
				return null;
			}
			foreach (GameObject g in World.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		/// <summary>
		/// An unknown tag just matches nothing and gives null in this stub, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in World.objects) if (g.m_tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		/// <summary>
		/// An unknown tag gives an empty array here, whereas Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.objects.Where(g => g.m_tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			MeshFilter f = g.AddComponent<MeshFilter>();
			f.sharedMesh = Mesh.Primitive(type);
			MeshRenderer r = g.AddComponent<MeshRenderer>();
			r.sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
			// Every primitive gets a BoxCollider sized to its mesh bounds, unlike Unity, which
			// gives a sphere a SphereCollider, a capsule and a cylinder a CapsuleCollider, and a
			// plane a MeshCollider.
			BoxCollider b = g.AddComponent<BoxCollider>();
			b.size = f.sharedMesh.bounds.size;
			b.center = f.sharedMesh.bounds.center;
			return g;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go == null ? null : m_go.transform; } }
		public override string name { get { return m_go == null ? "" : m_go.name; } set { if (m_go != null) m_go.name = value; } }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return m_go.renderer; } }
		public Camera camera { get { return m_go.camera; } }
		public AudioSource audio { get { return m_go.audio; } }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour) World.Sync((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken, m_started, m_live;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (m_go == null || !m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			World.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in World.coroutines) if (c.m_owner == this) c.m_done = true;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		public bool isDone { get { return m_done; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal double m_waitUntil;
		internal int m_yieldFrame;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_stack.Push(routine); }

		// Runs the routine until it yields something to wait for (or ends).
		internal void Advance()
		{
			while (!m_done && m_stack.Count > 0)
			{
				if (m_owner.m_destroyed || m_owner.m_go == null || !m_owner.m_go.activeInHierarchy) { m_done = true; break; }
				IEnumerator top = m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { World.LogException(e, m_owner); m_done = true; break; }
				if (!moved) { m_stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { m_stack.Push((IEnumerator)y); continue; }
				m_wait = y;
				m_yieldFrame = World.inStep ? World.frame : World.frame - 1;
				if (y is WaitForSeconds) m_waitUntil = World.time + ((WaitForSeconds)y).m_seconds;
				return;
			}
			m_done = true;
			m_stack.Clear();
		}

		internal bool Ready()
		{
			if (m_yieldFrame >= World.frame) return false;
			object w = m_wait;
			if (w is WaitForSeconds) return World.time >= m_waitUntil - 1e-6;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).m_done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}
	}
}

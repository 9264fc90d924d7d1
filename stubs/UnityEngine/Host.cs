// Stand-in for the Unity 4 engine (UnityEngine.dll): the frame loop and object lifecycle that the real engine runs,
// plus the host-facing class `Host` (not Unity API) through which the player and the tests drive it: frames, input,
// screen, folders, scene loading, GUI records. Written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime { get; set; } = 0.02f;
		public static string[] BuildOrder { get; set; } = new string[0];
		public static Action<string> SceneBuilder { get; set; }

		public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin", "persistentDataPath");
		public static string TemporaryCachePath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin", "temporaryCachePath");
		public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static List<GuiRecord> GuiRecords { get; } = new List<GuiRecord>();
		public static List<string> OpenedUrls { get; } = new List<string>();
		public static bool QuitRequested { get; set; }
		// Exceptions thrown by script code that the engine caught and logged (to standard error), as Unity does.
		public static List<Exception> Exceptions { get; } = new List<Exception>();

		public static IEnumerable<GameObject> Objects { get { return World.objects.Where(g => !g.m_destroyed).ToList(); } }

		public static void LoadScene(string name) { World.LoadScene(name); }
		public static void Step() { World.Step(); }
		public static void Wait(float seconds)
		{
			double target = World.time + seconds;
			while (World.time < target - 1e-6 && FrameTime > 0) World.Step();
		}

		static Touch MakeTouch(Vector2 p, Vector2 delta, TouchPhase phase)
		{
			return new Touch { fingerId = 0, position = p, deltaPosition = delta, phase = phase };
		}

		public static void Click(float x, float y)
		{
			Vector2 p = new Vector2(x, Screen.height - y);
			Input.s_queue.Enqueue(new InputFrame { hasTouch = true, touch = MakeTouch(p, Vector2.zero, TouchPhase.Began), mouseDown = true, guiClick = true, guiPoint = new Vector2(x, y) });
			Input.s_queue.Enqueue(new InputFrame { hasTouch = true, touch = MakeTouch(p, Vector2.zero, TouchPhase.Ended) });
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Vector2 a = new Vector2(x1, Screen.height - y1), b = new Vector2(x2, Screen.height - y2), prev = a;
			Input.s_queue.Enqueue(new InputFrame { hasTouch = true, touch = MakeTouch(a, Vector2.zero, TouchPhase.Began), mouseDown = true });
			for (int i = 1; i <= 10; i++)
			{
				Vector2 p = a + (b - a) * (i / 10f);
				Input.s_queue.Enqueue(new InputFrame { hasTouch = true, touch = MakeTouch(p, p - prev, TouchPhase.Moved) });
				prev = p;
			}
			Input.s_queue.Enqueue(new InputFrame { hasTouch = true, touch = MakeTouch(b, Vector2.zero, TouchPhase.Ended) });
		}

		public static void Type(string text) { World.typed = (World.typed ?? "") + text; }
		public static void SetAxis(string name, float value) { Input.s_axes[name] = value; }
		public static void SetScreen(int width, int height, float dpi) { Screen.s_width = width; Screen.s_height = height; Screen.s_dpi = dpi; }

		public static Component AddComponent(GameObject go, Type t, Action<Component> configure) { return World.AddComponent(go, t, configure); }

		// Destroys every object (DontDestroyOnLoad ones too) and clears time, input, screen, GUI state and records.
		// Kept: FrameTime, BuildOrder, SceneBuilder and the folders.
		public static void Reset()
		{
			foreach (GameObject g in World.objects.ToArray())
				if (!g.m_destroyed && g.transform.m_parent == null) World.DestroyNow(g);
			World.Reset();
			Input.Reset(); GUI.Reset(); Resources.Reset(); Random.Reset();
			Screen.s_width = 1280; Screen.s_height = 800; Screen.s_dpi = 101;
			GuiRecords.Clear(); OpenedUrls.Clear(); Exceptions.Clear(); QuitRequested = false;
		}
	}

	// Engine state and the frame loop.
	static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<WWW> pendingWWW = new List<WWW>();
		internal static double time;
		internal static int frame;
		internal static bool inStep;
		internal static string typed;
		static string pendingLevel;
		static AsyncOperation pendingOp;

		internal static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); pendingWWW.Clear();
			time = 0; frame = 0; typed = null; pendingLevel = null; pendingOp = null;
		}

		// ---------------------------------------------------------------- frame
		internal static void Step()
		{
			inStep = true;
			try { StepFrame(); }
			finally { inStep = false; }
		}

		static void StepFrame()
		{
			foreach (WWW w in pendingWWW.ToArray()) { w.Settle(); pendingWWW.Remove(w); }
			Input.NextFrame();
			RunStarts();
			if (Input.s_cur.mouseDown) MouseDown();
			foreach (MonoBehaviour b in Behaviours()) if (Runnable(b)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.m_done && c.Ready()) c.Advance();
			coroutines.RemoveAll(c => c.m_done);
			foreach (MonoBehaviour b in Behaviours()) if (Runnable(b)) Call(b, "LateUpdate");
			// OnGUI runs once per frame here, with no event types, while Unity calls it at least
			// twice per frame (a layout and a repaint event, plus one call per input event).
			GuiPass();
			ProcessDestroys();
			if (pendingLevel != null)
			{
				string n = pendingLevel; AsyncOperation op = pendingOp;
				pendingLevel = null; pendingOp = null;
				try { LoadScene(n); } catch (Exception e) { LogException(e, null); }
				// The returned operation is done at the end of the Step in which the request was
				// pending, right after the scene builder ran; Unity's LoadLevelAsync loads the
				// level in the background over later frames.
				op.m_done = true;
			}
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) foreach (AudioSource a in g.GetComponents<AudioSource>()) if (a.enabled) a.Advance(Host.FrameTime);
			time += Host.FrameTime;
			frame++;
		}

		static bool Runnable(MonoBehaviour b) { return !b.m_destroyed && b.m_live && b.m_started; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.m_components) if (c is MonoBehaviour) l.Add((MonoBehaviour)c);
			return l;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 20; pass++)
			{
				List<MonoBehaviour> todo = Behaviours().Where(b => !b.m_destroyed && b.m_live && !b.m_started).ToList();
				if (todo.Count == 0) return;
				foreach (MonoBehaviour b in todo)
				{
					if (b.m_started || !b.m_live || b.m_destroyed) continue;
					b.m_started = true;
					Call(b, "Start");
				}
			}
		}

		static void MouseDown()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			RaycastHit hit;
			if (!Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity)) return;
			foreach (Component c in hit.collider.gameObject.m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed && ((MonoBehaviour)c).m_awoken) Call((MonoBehaviour)c, "OnMouseDown");
		}

		static void GuiPass()
		{
			Host.GuiRecords.Clear();
			GUI.s_inPass = true;
			GUI.s_clickPending = Input.s_cur.guiClick;
			GUI.s_click = Input.s_cur.guiPoint;
			GUI.s_typed = typed;
			typed = null;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!Runnable(b) || !Methods(b.GetType(), "OnGUI").Any(m => m.GetParameters().Length == 0)) continue;
				GUI.BeginBehaviour(b);
				Call(b, "OnGUI");
			}
			if (GUI.s_clickPending) { GUI.s_focusOwner = null; GUI.s_focusIndex = -1; }
			GUI.s_inPass = false; GUI.s_clickPending = false; GUI.s_typed = null;
			GUI.BeginBehaviour(null);
		}

		static void ProcessDestroys()
		{
			List<Object> due = new List<Object>(destroyQueue);
			destroyQueue.Clear();
			foreach (Object o in due) if (!o.m_destroyed) DestroyNow(o);
		}

		// ---------------------------------------------------------------- scenes
		internal static string LevelName(int index)
		{
			string[] order = Host.BuildOrder ?? new string[0];
			if (index >= 0 && index < order.Length) return order[index];
			Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		internal static AsyncOperation RequestLevel(string name)
		{
			AsyncOperation op = new AsyncOperation();
			if (name == null) return op;
			pendingLevel = name;
			pendingOp = op;
			return op;
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.m_destroyed && g.transform.m_parent == null && !g.m_dontDestroy) DestroyNow(g);
			destroyQueue.RemoveAll(o => o.m_destroyed);
			if (Host.SceneBuilder != null) Host.SceneBuilder(name);
		}

		// ---------------------------------------------------------------- lifecycle
		internal static IEnumerable<Transform> Subtree(Transform root)
		{
			List<Transform> l = new List<Transform>();
			Stack<Transform> s = new Stack<Transform>();
			s.Push(root);
			while (s.Count > 0)
			{
				Transform t = s.Pop();
				l.Add(t);
				for (int i = t.m_children.Count - 1; i >= 0; i--) s.Push(t.m_children[i]);
			}
			return l;
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its enabled flag and its object's activity.
		internal static void Sync(MonoBehaviour b)
		{
			if (b.m_destroyed || b.m_go == null) return;
			bool act = b.m_go.activeInHierarchy && !b.m_dying && !b.m_go.m_dying;
			if (act && !b.m_awoken)
			{
				b.m_awoken = true;
				Call(b, "Awake");
				if (b.m_destroyed) return;
				act = b.m_go.activeInHierarchy && !b.m_dying && !b.m_go.m_dying;
			}
			bool want = act && b.m_awoken && b.enabled;
			if (want != b.m_live)
			{
				b.m_live = want;
				Call(b, want ? "OnEnable" : "OnDisable");
			}
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (Transform t in Subtree(g.transform))
			{
				bool act = t.m_go.activeInHierarchy;
				foreach (Component c in t.m_go.m_components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					Sync(b);
					if (!act) StopCoroutines(b);
				}
			}
		}

		static void StopCoroutines(MonoBehaviour b) { foreach (Coroutine c in coroutines) if (c.m_owner == (object)b) c.m_done = true; }

		internal static void DestroyNow(Object o)
		{
			if (o.m_destroyed || o.m_dying) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<Transform> nodes = Subtree(g.transform).ToList();
				foreach (Transform t in nodes) t.m_go.m_dying = true;
				foreach (Transform t in nodes)
					foreach (Component c in t.m_go.m_components.ToArray()) if (c is MonoBehaviour) Sync((MonoBehaviour)c);
				foreach (Transform t in nodes)
					foreach (Component c in t.m_go.m_components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken && !c.m_destroyed) Call((MonoBehaviour)c, "OnDestroy");
				foreach (Transform t in nodes)
				{
					foreach (Component c in t.m_go.m_components)
					{
						c.m_destroyed = true;
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
					}
					t.m_go.m_destroyed = true;
					objects.Remove(t.m_go);
				}
				if (g.transform.m_parent != null) g.transform.m_parent.m_children.Remove(g.transform);
				g.transform.m_parent = null;
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					b.m_dying = true;
					Sync(b);
					if (b.m_awoken) Call(b, "OnDestroy");
					StopCoroutines(b);
				}
				comp.m_destroyed = true;
				if (comp.m_go != null) comp.m_go.m_components.Remove(comp);
				return;
			}
			o.m_destroyed = true;
		}

		// ---------------------------------------------------------------- components
		static Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		internal static Type FindComponentType(string name)
		{
			if (name == null) return null;
			Type t;
			if (s_types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type x in types)
					if ((x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
				if (t != null) break;
			}
			if (t != null) s_types[name] = t;
			return t;
		}

		internal static Component AddComponent(GameObject go, Type t, Action<Component> configure)
		{
			if (go == null) { Debug.LogError("AddComponent on a null GameObject"); return null; }
			if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Transform) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
			{
				Debug.LogError("AddComponent asking for invalid type " + (t == null ? "null" : t.Name));
				return null;
			}
			if ((typeof(MeshFilter).IsAssignableFrom(t) && go.GetComponent<MeshFilter>() != null)
				|| (typeof(Renderer).IsAssignableFrom(t) && go.GetComponent<Renderer>() != null))
			{
				Debug.LogError("Can't add component '" + t.Name + "' to " + go.name + " because such a component is already added to the game object!");
				return null;
			}
			Component c;
			try { c = (Component)Activator.CreateInstance(t, true); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e, null); return null; }
			c.m_go = go;
			go.m_components.Add(c);
			ApplyDefaults(c);
			if (configure != null) configure(c);
			if (c is MonoBehaviour) Sync((MonoBehaviour)c);
			return c;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		// The values Unity's serialisation gives a new script component's fields.
		static void ApplyDefaults(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(World).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					// Only null GUIStyle, GUISkin, array and List fields get values here; Unity's
					// serialisation also gives new instances to null fields of [Serializable]
					// classes, and leaves a GUISkin field null because GUISkin is an asset type
					// there.
					if (typeof(GUIStyle).IsAssignableFrom(ft) || typeof(GUISkin).IsAssignableFrom(ft)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		// ---------------------------------------------------------------- script calls
		static Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static MethodInfo[] Methods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] r;
			if (s_methods.TryGetValue(key, out r)) return r;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
			return s_methods[key] = l.ToArray();
		}

		// Calls a magic method (no parameters) if the behaviour has one; a returned IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Methods(b.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Run(b, m, null);
		}

		static void Run(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object r;
			try { r = m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e, b); return; }
			catch (ArgumentException e) { LogException(e, b); return; }
			if (r is IEnumerator && !b.m_destroyed) b.StartCoroutine((IEnumerator)r);
		}

		// SendMessage to one behaviour: a one-parameter method gets the value (converted between number types),
		// else a parameterless one is called. Returns whether the behaviour had such a method.
		static bool Send(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(b.GetType(), name);
			MethodInfo m = hasValue
				? ms.FirstOrDefault(x => x.GetParameters().Length == 1) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
				: ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			Run(b, m, ps.Length == 1 ? new[] { ConvertArg(value, ps[0].ParameterType) } : null);
			return true;
		}

		static bool IsNumeric(Type t)
		{
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
				case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: return true;
			}
			return false;
		}

		static object ConvertArg(object value, Type pt)
		{
			if (value == null) return pt.IsValueType ? Activator.CreateInstance(pt) : null;
			if (pt.IsInstanceOfType(value)) return value;
			if (IsNumeric(pt) && IsNumeric(value.GetType()))
			{
				try { return Convert.ChangeType(value, pt); } catch (Exception) { }
			}
			return value;
		}

		internal static void SendMessage(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (g == null || !g.activeInHierarchy) return;
			bool any = false;
			foreach (Component c in g.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_destroyed) continue;
				any |= Send(b, name, value, hasValue);
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void LogException(Exception e, Object context)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Host.Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message + (context != null ? " (in " + context + ")" : ""));
			Console.Error.WriteLine(e.StackTrace);
		}

		internal static Bounds WorldBounds(Bounds local, Matrix4x4 m)
		{
			Vector3 c = local.center, e = local.extents;
			Bounds b = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			return b;
		}
	}

	// Object.Instantiate: deep copy of a GameObject hierarchy, its components and their serialised field values;
	// references into the copied hierarchy are remapped to the copies.
	static class Cloner
	{
		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			if (original is GameObject) return CloneTree((GameObject)original, null);
			if (original is Component)
			{
				Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				CloneTree(((Component)original).gameObject, map);
				return (Object)map[original];
			}
			if (original is Material) return new Material((Material)original) { name = original.name + "(Clone)" };
			if (original is Mesh) { Mesh m = ((Mesh)original).Copy(); m.name = original.name + "(Clone)"; return m; }
			Object o = original.ShallowCopy();
			o.m_id = new Object().m_id;
			o.name = original.name + "(Clone)";
			return o;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			map = map ?? new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = Create(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.m_lp = src.transform.position;
			root.transform.m_lr = src.transform.rotation;
			root.transform.m_ls = src.transform.localScale;
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			World.SyncTree(root);
			return root;
		}

		static GameObject Create(GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject d = new GameObject(s.name);
			d.tag = s.tag;
			d.layer = s.layer;
			d.m_activeSelf = s.m_activeSelf;
			map[s] = d;
			map[s.transform] = d.transform;
			d.transform.m_lp = s.transform.m_lp;
			d.transform.m_lr = s.transform.m_lr;
			d.transform.m_ls = s.transform.m_ls;
			if (parent != null) { d.transform.m_parent = parent; parent.m_children.Add(d.transform); }
			foreach (Component c in s.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_go = d;
				d.m_components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in s.transform.m_children.ToArray()) Create(child.m_go, d.transform, map, pairs);
			return d;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			Assembly engine = typeof(World).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (t.Assembly != engine && (!World.IsSerialized(f) || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(Remap(x, map));
				return n;
			}
			if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null
				&& t.Namespace != "System" && !(t.Namespace ?? "").StartsWith("System."))
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(n, Remap(f.GetValue(v), map));
				return n;
			}
			return v;
		}
	}
}

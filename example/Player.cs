// The host's part (not one of the app's scripts): the player's commands, and the placeholders a
// scene gives the scripts. Player.Start loads a scene; Player.Execute runs one typed command and
// writes what the command itself prints to the given writer (the scripts' print and Debug.Log go
// to standard output through the engine). The xunit tests drive scenes through these two calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player {

	public const string DefaultScene = "main_test_1";

	/// <summary>The data folder in use: persistentDataPath, temporaryCachePath and dataPath.</summary>
	public static string DataDir { get; private set; }

	// `add` leaves its frame to be stepped by the next command that is not a `set` on it, so the
	// values set right after an `add` are in place before the scripts' Start, as a scene's are.
	static bool pendingStep;

	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static string DefaultDataDir() {
		return Path.Combine(Path.GetTempPath(), "player-data");
	}

	/// <summary>
	/// Resets the engine, sets the folders and the screen, loads the scene (Scenes.Build) and steps
	/// its first frame (the scripts' Start). dataDir null: DefaultDataDir(). dpi 0: unknown.
	/// </summary>
	public static void Start(string scene, string dataDir, int width, int height, float dpi) {
		Host.Reset();
		DataDir = Path.GetFullPath(dataDir ?? DefaultDataDir());
		Directory.CreateDirectory(DataDir);
		Host.PersistentDataPath = DataDir;
		Host.TemporaryCachePath = DataDir;
		Host.DataPath = DataDir;
		Host.SetScreen(width, height, dpi);
		Host.BuildOrder = Scenes.BuildOrder;
		Host.SceneBuilder = Scenes.Build;
		pendingStep = false;
		Host.LoadScene(scene ?? DefaultScene);
		Host.Step();
	}

	/// <summary>
	/// Runs one command line. Returns false for `quit`, true otherwise (a bad line prints a short
	/// error to output and changes nothing).
	/// </summary>
	public static bool Execute(string line, TextWriter output) {
		string[] w = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return true;
		string cmd = w[0];
		if (cmd == "quit")
			return false;
		if (cmd != "set" && pendingStep) {
			pendingStep = false;
			Host.Step();
		}
		try {
			switch (cmd) {
			case "add":
				Need(w, 2, "add NAME [SCRIPT ...]");
				Add(w[1], w.Skip(2).ToArray());
				pendingStep = true;
				return true;
			case "set":
				Need(w, 5, "set NAME SCRIPT FIELD VALUE");
				Set(w[1], w[2], w[3], Rest(line, 4));
				break;
			case "wait":
				Need(w, 2, "wait SECONDS");
				Host.Wait(float.Parse(w[1], Inv));
				return true;
			case "click":
				Need(w, 3, "click X Y");
				Host.Click(float.Parse(w[1], Inv), float.Parse(w[2], Inv));
				// Began, then Ended.
				Host.Step();
				Host.Step();
				return true;
			case "drag":
				Need(w, 5, "drag X1 Y1 X2 Y2");
				Host.Drag(float.Parse(w[1], Inv), float.Parse(w[2], Inv), float.Parse(w[3], Inv), float.Parse(w[4], Inv));
				// Began, 10 Moved, Ended.
				for (int i = 0; i < 12; i++)
					Host.Step();
				return true;
			case "type":
				Need(w, 2, "type TEXT");
				Host.Type(Rest(line, 1));
				break;
			case "axis":
				Need(w, 3, "axis NAME VALUE");
				Host.SetAxis(w[1], float.Parse(w[2], Inv));
				break;
			case "found":
			case "lost":
				Need(w, 2, cmd + " NAME");
				Trackable(w[1]).SetStatus(cmd == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
				break;
			case "cloud":
				Need(w, 2, "cloud NAME");
				CloudReco().InjectResult(w[1], "metadata");
				break;
			case "clouderror":
				Need(w, 2, "clouderror STATE");
				TargetFinder.InitState init;
				TargetFinder.UpdateState update;
				if (Enum.TryParse(w[1], out init) && Enum.IsDefined(typeof(TargetFinder.InitState), init))
					CloudReco().InjectInitError(init);
				else if (Enum.TryParse(w[1], out update) && Enum.IsDefined(typeof(TargetFinder.UpdateState), update))
					CloudReco().InjectUpdateError(update);
				else
					throw new ArgumentException("no TargetFinder.InitState or UpdateState named " + w[1]);
				break;
			case "gui":
				foreach (GuiRecord r in Host.GuiRecords)
					output.WriteLine(r.ToString());
				break;
			case "objects":
				foreach (GameObject go in Host.Objects.ToList())
					if (go != null && go.transform.parent == null && go.active)
						PrintObject(go.transform, "", output);
				break;
			default:
				output.WriteLine("unknown command: " + cmd + " (add, set, wait, click, drag, type, axis, found, lost, cloud, clouderror, gui, objects, quit)");
				return true;
			}
		}
		catch (Exception e) {
			output.WriteLine(cmd + ": " + e.Message);
			return true;
		}
		// The world moves on one frame after each command (`add`'s frame waits, see pendingStep).
		if (!pendingStep)
			Host.Step();
		return true;
	}

	static void Need(string[] w, int count, string usage) {
		if (w.Length < count)
			throw new ArgumentException("usage: " + usage);
	}

	// The line after its first n words, spaces inside kept.
	static string Rest(string line, int n) {
		string s = line.TrimStart();
		for (int i = 0; i < n; i++) {
			int sp = s.IndexOfAny(new[] { ' ', '\t' });
			s = sp < 0 ? "" : s.Substring(sp).TrimStart();
		}
		return s.TrimEnd();
	}

	// ---- add / set ----

	/// <summary>A cube primitive named name, in front of the main camera, with those scripts.</summary>
	public static GameObject Add(string name, string[] scripts) {
		Type[] types = scripts.Select(s => FindType(s) ?? throw new ArgumentException("no script named " + s)).ToArray();
		// An object of that name already in the scene (e.g. Main_Camera) takes the scripts itself.
		GameObject go = FindObject(name);
		if (go == null) {
			go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			go.name = name;
			Camera cam = Camera.main;
			if (cam != null)
				go.transform.position = cam.transform.position + cam.transform.forward * 10;
		}
		foreach (Type t in types)
			AddScript(go, t, null);
		return go;
	}

	static void Set(string objectName, string script, string member, string value) {
		GameObject go = FindObject(objectName) ?? throw new ArgumentException("no object named " + objectName);
		Type t = FindType(script) ?? throw new ArgumentException("no script named " + script);
		Component c = go.GetComponent(t) ?? throw new ArgumentException(objectName + " has no " + script);
		const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		for (Type k = c.GetType(); k != null; k = k.BaseType) {
			FieldInfo f = k.GetField(member, all | BindingFlags.DeclaredOnly);
			if (f != null) {
				f.SetValue(c, Parse(value, f.FieldType));
				return;
			}
			PropertyInfo p = k.GetProperty(member, all | BindingFlags.DeclaredOnly);
			if (p != null && p.CanWrite) {
				p.SetValue(c, Parse(value, p.PropertyType));
				return;
			}
		}
		throw new ArgumentException(script + " has no field or property " + member);
	}

	static object Parse(string s, Type t) {
		if (s == "null" && !t.IsValueType)
			return null;
		if (t.IsEnum)
			return Enum.Parse(t, s, true);
		if (t == typeof(Vector3)) {
			float[] v = Floats(s, 3);
			return new Vector3(v[0], v[1], v[2]);
		}
		if (t == typeof(Vector2)) {
			float[] v = Floats(s, 2);
			return new Vector2(v[0], v[1]);
		}
		if (t == typeof(GameObject))
			return FindObject(s) ?? throw new ArgumentException("no object named " + s);
		if (typeof(Component).IsAssignableFrom(t)) {
			GameObject go = FindObject(s) ?? throw new ArgumentException("no object named " + s);
			return go.GetComponent(t) ?? throw new ArgumentException(s + " has no " + t.Name);
		}
		if (t.IsArray) {
			string[] parts = s.Split(',');
			Array a = Array.CreateInstance(t.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++)
				a.SetValue(Parse(parts[i].Trim(), t.GetElementType()), i);
			return a;
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			IList l = (IList)Activator.CreateInstance(t);
			foreach (string part in s.Split(','))
				l.Add(Parse(part.Trim(), t.GetGenericArguments()[0]));
			return l;
		}
		if (typeof(IConvertible).IsAssignableFrom(t))
			return Convert.ChangeType(s, t, Inv);
		throw new ArgumentException("cannot set a " + t.Name + " from text");
	}

	static float[] Floats(string s, int n) {
		float[] v = s.Split(',').Select(x => float.Parse(x.Trim(), Inv)).ToArray();
		if (v.Length != n)
			throw new FormatException("expected " + n + " numbers x,y" + (n == 3 ? ",z" : ""));
		return v;
	}

	/// <summary>An active object by name (GameObject.Find), else any live one.</summary>
	public static GameObject FindObject(string name) {
		return GameObject.Find(name) ?? Host.Objects.FirstOrDefault(o => o != null && o.name == name);
	}

	/// <summary>A component type by name, from the scripts, the engine and the stand-ins.</summary>
	public static Type FindType(string name) {
		Assembly[] assemblies = new[] {
			typeof(PersistentScript1).Assembly, typeof(GameObject).Assembly, typeof(TrackableBehaviour).Assembly,
			typeof(EasyTouch).Assembly, typeof(iTween).Assembly
		}.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct().ToArray();
		foreach (bool ignoreCase in new[] { false, true }) {
			foreach (Assembly a in assemblies) {
				foreach (string n in new[] { name, "UnityEngine." + name }) {
					Type t = a.GetType(n, false, ignoreCase);
					if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
						return t;
				}
			}
		}
		return null;
	}

	// ---- what a scene gives a script ----

	/// <summary>
	/// Adds a component as a scene would have it: configure sets what the scene sets by name, then
	/// every public reference field still unset gets a placeholder (Fill), all before Awake.
	/// </summary>
	public static Component AddScript(GameObject go, Type t, Action<Component> configure) {
		return Host.AddComponent(go, t, c => {
			if (configure != null)
				configure(c);
			Fill(c, 0);
		});
	}

	public static T AddScript<T>(GameObject go, Action<T> configure) where T : Component {
		return (T)AddScript(go, typeof(T), c => {
			if (configure != null)
				configure((T)c);
		});
	}

	/// <summary>
	/// Placeholders named after the field, for a script's public fields that are still null:
	/// Texture2D a blank 64x64 texture; Texture2D[] and List&lt;Texture2D&gt; (null or empty) 4 of
	/// them named field_0.. (ProgressBar.numbers_texture 101); AudioClip a silent 3 s clip;
	/// Material a new material; GameObject a cube primitive at the origin whose collider is off (a
	/// referenced object must not catch the taps meant for the page); a component type that
	/// component on a new GameObject. Value fields, and arrays the script fills itself, are left.
	/// </summary>
	static void Fill(Component c, int depth) {
		if (!(c is MonoBehaviour))
			return;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.IsInitOnly || f.FieldType.IsValueType)
				continue;
			object v = f.GetValue(c);
			Type t = f.FieldType;
			string n = f.Name;
			if (t == typeof(Texture2D[])) {
				if (v == null || ((Array)v).Length == 0)
					f.SetValue(c, Textures(n, n == "numbers_texture" ? 101 : 4).ToArray());
			}
			else if (t == typeof(List<Texture2D>)) {
				if (v == null)
					f.SetValue(c, v = new List<Texture2D>());
				if (((List<Texture2D>)v).Count == 0)
					((List<Texture2D>)v).AddRange(Textures(n, 4));
			}
			else if (v == null) {
				object p = Placeholder(t, n, depth);
				if (p != null)
					f.SetValue(c, p);
			}
		}
	}

	static IEnumerable<Texture2D> Textures(string name, int count) {
		for (int i = 0; i < count; i++)
			yield return Texture(name + "_" + i);
	}

	static Texture2D Texture(string name) {
		Texture2D tex = new Texture2D(64, 64);
		tex.name = name;
		return tex;
	}

	static object Placeholder(Type t, string name, int depth) {
		if (t == typeof(Texture2D) || t == typeof(Texture))
			return Texture(name);
		if (t == typeof(AudioClip))
			return AudioClip.Create(name, 44100 * 3, 1, 44100, false, false);
		if (t == typeof(Material)) {
			Material m = new Material(Shader.Find("Diffuse"));
			m.name = name;
			return m;
		}
		if (t == typeof(GameObject)) {
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			go.name = name;
			go.collider.enabled = false;
			return go;
		}
		if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && depth < 2) {
			GameObject go = new GameObject(name);
			if (t == typeof(Transform))
				return go.transform;
			return Host.AddComponent(go, t, c => {
				Fill(c, depth + 1);
				// A scene's audio source comes with its clip.
				if (c is AudioSource)
					((AudioSource)c).clip = (AudioClip)Placeholder(typeof(AudioClip), name, depth);
			});
		}
		return null;
	}

	// ---- AR events ----

	static TrackableBehaviour Trackable(string name) {
		foreach (GameObject go in Host.Objects.ToList()) {
			if (go == null)
				continue;
			foreach (TrackableBehaviour tb in go.GetComponents<TrackableBehaviour>())
				if (tb.TrackableName == name)
					return tb;
		}
		throw new ArgumentException("no trackable named " + name);
	}

	static CloudRecoBehaviour CloudReco() {
		foreach (GameObject go in Host.Objects.ToList()) {
			CloudRecoBehaviour cr = go == null ? null : go.GetComponent<CloudRecoBehaviour>();
			if (cr != null)
				return cr;
		}
		throw new ArgumentException("no CloudRecoBehaviour in the scene");
	}

	// ---- objects ----

	static void PrintObject(Transform t, string indent, TextWriter output) {
		GameObject go = t.gameObject;
		string line = indent + go.name + " pos=" + V(t.position) + " scale=" + V(t.localScale);
		Renderer r = go.renderer;
		if (r == null) {
			line += " renderer=none";
		}
		else {
			Material m = r.material;
			line += " renderer=" + (r.enabled ? "on" : "off");
			line += " tex=" + (m != null && m.mainTexture != null ? m.mainTexture.name : "none");
			line += " alpha=" + (m != null ? N(m.color.a) : "-");
		}
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null)
			line += " text=\"" + tm.text + "\"";
		GUIText gt = go.GetComponent<GUIText>();
		if (gt != null)
			line += " guitext=\"" + gt.text + "\"";
		output.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild(i);
			if (child.gameObject.active)
				PrintObject(child, indent + "  ", output);
		}
	}

	static string V(Vector3 v) {
		return "(" + N(v.x) + ", " + N(v.y) + ", " + N(v.z) + ")";
	}

	static string N(float f) {
		if (Math.Abs(f) < 0.0005f)
			f = 0;
		return f.ToString("0.###", Inv);
	}
}

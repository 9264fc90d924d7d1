// Stand-in for the Unity 4 engine (UnityEngine.dll): Application, Resources and Debug, written from this project's
// callers. Folders come from the host; level loads are done by the host's scene builder at the end of the frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, LinuxPlayer = 13
	}

	public static class Application
	{
		static string Dir(string p) { if (!string.IsNullOrEmpty(p)) Directory.CreateDirectory(p); return p; }
		public static string persistentDataPath { get { return Dir(Host.PersistentDataPath); } }
		public static string temporaryCachePath { get { return Dir(Host.TemporaryCachePath); } }
		public static string dataPath { get { return Host.DataPath; } }
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { World.RequestLevel(name); }
		public static void LoadLevel(int index) { World.RequestLevel(World.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return World.RequestLevel(name); }

		public static void OpenURL(string url)
		{
			// Only recorded and printed here; Unity opens the URL in the default browser.
			Host.OpenedUrls.Add(url);
			Console.WriteLine("Application.OpenURL: " + url);
		}
		public static void Quit()
		{
			// Only sets a flag here; Unity closes the running player.
			Host.QuitRequested = true;
			Console.WriteLine("Application.Quit");
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
		internal static void Reset() { s_cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type want = systemTypeInstance ?? typeof(Object);
			string key = path + "|" + want.FullName;
			Object o;
			if (s_cache.TryGetValue(key, out o) && o) return o;
			o = null;
			string dir = Path.Combine(Host.ResourcesPath ?? "", Path.GetDirectoryName(path) ?? "");
			string last = Path.GetFileName(path);
			if (Directory.Exists(dir))
			{
				List<string> files = new List<string>(Directory.GetFiles(dir));
				files.Sort(StringComparer.Ordinal);
				foreach (string f in files)
				{
					if (Path.GetFileNameWithoutExtension(f) != last) continue;
					Object a = LoadFile(f);
					if (a != null && want.IsInstanceOfType(a)) { o = a; break; }
				}
			}
			if (o != null) s_cache[key] = o;
			return o;
		}

		static Object LoadFile(string f)
		{
			string ext = Path.GetExtension(f).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(f);
			switch (ext)
			{
				case ".png": case ".jpg": case ".jpeg":
				{
					Texture2D t = new Texture2D(2, 2);
					t.LoadImage(File.ReadAllBytes(f));
					t.name = name;
					return t;
				}
				case ".mat": return new Material(Shader.Find("Diffuse")) { name = name };
				case ".wav": return AudioClip.FromWav(name, File.ReadAllBytes(f));
			}
			// Other file types give null here, where Unity also loads text assets, prefabs and the
			// like.
			return null;
		}
	}

	public static class Debug
	{
		static string Str(object message)
		{
			if (message == null) return "Null";
			return message is Object && !(Object)message ? "null" : message.ToString();
		}
		public static void Log(object message) { Console.WriteLine(Str(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Str(message)); }
	}
}

using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.IO;

/// <summary>
/// The content of one page: reads the page's JSON (kept by TrackerTouchedInFirst in
/// PersistentScript1.jsonInRamDic), downloads its assets into web_obj with the progress screen,
/// keeps them in the CacheJasonContent folder, and builds every element under "parent_cube" on
/// the trackable. Befor_creat_elements_And_creat_elements(true) builds again from what this
/// object already holds, without a download.
/// </summary>
public class main1 : MonoBehaviour
{
	// Local z step between layers; negative is toward the viewer (SlideShow and Mask read it).
	public static float deltaZ = -0.5f;
	// Cache limit in KB; Interface_1 sets it from the settings (MB * 1024).
	public static int Max_Cache_Size = 307200;

	public string tracker_name;
	public GameObject trackable_gmo;

	// [element][kind][item]: kind 0 the textures of "t", kind 1 the clip of "a".
	public WWW[][][] web_obj;

	// The page is sheet_width_unit units wide in parent_cube's frame.
	public float sheet_width_unit = 100f;

	public int layer_size;

	string[] array_Of_String = new string[]{ "kind", "num", "X", "Y", "Z", "W", "H", "z", "f", "s", "i", "t", "a", "model" };

	string[] kind;
	int[] num;
	float[] X, Y, Z, W, H;
	int[] z;
	float[][] f;
	string[][] s;
	int[][] iii;
	string[][] texture_url;
	string[] audio_url;
	string[] model_name;

	Texture2D[][] texture;
	AudioClip[] audio_clip;
	bool elements_are_held = false;

	GameObject parent_cube;
	PersistentScript1 ps1;
	ProgressBar progress_bar;
	string CacheFolderPath;

	// Shortest lists the element classes index (Model3D reads f[45], s[6], texture[6]).
	const int F_COUNT = 46;
	const int S_COUNT = 7;
	const int I_COUNT = 2;
	const int T_COUNT = 7;

	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// false: read the page JSON, download the assets, then build; true: build again from the
	/// assets already held (downloads only if nothing is held yet).
	/// </summary>
	public void Befor_creat_elements_And_creat_elements(bool from_memory)
	{
		ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
		progress_bar = GameObject.Find("Main_Camera").GetComponent<ProgressBar>();
		CacheFolderPath = Path.Combine(Application.persistentDataPath, "CacheJasonContent");

		StopAllCoroutines();
		if (from_memory && elements_are_held) {
			StartCoroutine(creat_elements());
		}
		else {
			StartCoroutine(download_and_creat_elements());
		}
	}

	IEnumerator download_and_creat_elements()
	{
		GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = 10;
		ps1.Main_Camera_Above = true;

		string json_text = null;
		ps1.jsonInRamDic.TryGetValue(tracker_name, out json_text);
		ReadJson(json_text);

		int download_num = 0;
		for (int i = 0; i < layer_size; i++) {
			for (int k = 0; k < texture_url[i].Length; k++) {
				if (texture_url[i][k] != string.Empty) download_num++;
			}
			if (audio_url[i] != string.Empty) download_num++;
		}

		web_obj = new WWW[layer_size][][];
		texture = new Texture2D[layer_size][];
		audio_clip = new AudioClip[layer_size];
		int current_num = 0;

		for (int i = 0; i < layer_size; i++) {
			web_obj[i] = new WWW[2][];
			web_obj[i][0] = new WWW[texture_url[i].Length];
			web_obj[i][1] = new WWW[audio_url[i] == string.Empty ? 0 : 1];
			texture[i] = new Texture2D[Mathf.Max(T_COUNT, texture_url[i].Length)];

			for (int k = 0; k < texture_url[i].Length; k++) {
				if (texture_url[i][k] == string.Empty) continue;
				current_num++;
				web_obj[i][0][k] = NewWWW(texture_url[i][k]);
				progress_bar.ShowDownloadProgressBar(this, i, 0, k, download_num, current_num);
				yield return web_obj[i][0][k];
				// The progress screen's cancel disposes the request and nulls its slot.
				if (web_obj[i][0][k] == null) yield break;
				if (web_obj[i][0][k].error != null) {
					OnDownloadError(texture_url[i][k], web_obj[i][0][k].error);
					yield break;
				}
				texture[i][k] = web_obj[i][0][k].texture;
				if (texture[i][k] == null) {
					OnDownloadError(texture_url[i][k], "not an image");
					yield break;
				}
				texture[i][k].name = CacheFileName(texture_url[i][k]) ?? texture_url[i][k];
				SaveInCache(texture_url[i][k], web_obj[i][0][k]);
			}

			if (audio_url[i] != string.Empty) {
				current_num++;
				web_obj[i][1][0] = NewWWW(audio_url[i]);
				progress_bar.ShowDownloadProgressBar(this, i, 1, 0, download_num, current_num);
				yield return web_obj[i][1][0];
				if (web_obj[i][1][0] == null) yield break;
				if (web_obj[i][1][0].error != null) {
					OnDownloadError(audio_url[i], web_obj[i][1][0].error);
					yield break;
				}
				audio_clip[i] = web_obj[i][1][0].audioClip;
				if (audio_clip[i] == null) {
					OnDownloadError(audio_url[i], "not a sound");
					yield break;
				}
				audio_clip[i].name = CacheFileName(audio_url[i]) ?? audio_url[i];
				SaveInCache(audio_url[i], web_obj[i][1][0]);
			}
		}

		elements_are_held = true;
		yield return StartCoroutine(creat_elements());
	}

	/// <summary>
	/// (Re)creates parent_cube on the trackable and builds one element a frame with the load
	/// progress screen, then lowers the progress camera.
	/// </summary>
	IEnumerator creat_elements()
	{
		GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = 10;
		ps1.Main_Camera_Above = true;
		progress_bar.ShowLoadProgressBar(layer_size, 0);

		Destroy(GameObject.Find("parent_cube"));

		// The page lies in parent_cube's XY plane (-Z toward the viewer), its centre at the
		// trackable's centre and sheet_width_unit units across the trackable's width. Made in the
		// world and then parented, like ContentManager's overlay, so it keeps the world's axes (the
		// elements, e.g. Pct, turn in the world before they are parented).
		Vector2 WH_trackable = TrackableSize();
		parent_cube = new GameObject("parent_cube");
		parent_cube.transform.position = trackable_gmo.transform.position;
		float unit = WH_trackable.x / sheet_width_unit;
		parent_cube.transform.localScale = new Vector3(unit, unit, unit);
		parent_cube.transform.parent = trackable_gmo.transform;

		for (int i = 0; i < layer_size; i++) {
			progress_bar.ShowLoadProgressBar(layer_size, i + 1);
			try {
				creat_element(i, WH_trackable);
			}
			catch (Exception e) {
				print("main1: element " + (i + 1) + " (" + kind[i] + ") of " + tracker_name + " failed: " + e.Message);
				progress_bar.ShowErrore3("main1_id");
				yield break;
			}
			yield return null;
		}

		// The touch overlay would cover the elements' colliders.
		GameObject tracker_touch_cube = GameObject.Find("tracker_touch_cube");
		if (tracker_touch_cube != null) {
			Destroy(tracker_touch_cube);
		}

		// The progress calls turned the audio GUI flag off; it is on while an audio bar shows.
		Interface_1 intr_1 = FindObjectOfType(typeof(Interface_1)) as Interface_1;
		if (intr_1 != null) {
			intr_1.audio_gui_is_enable = FindObjectOfType(typeof(GUITimebarController)) != null;
		}

		GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
		ps1.Main_Camera_Above = false;
		progress_bar.state = null;
		print("main1: " + layer_size + " elements of " + tracker_name + " built");
	}

	void creat_element(int i, Vector2 WH_trackable)
	{
		switch (kind[i]) {
		case "Pct":
			new Pct(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], texture[i], f[i], s[i], iii[i], parent_cube);
			break;
		case "Model3D":
			GameObject original = GameObject.Find(model_name[i]);
			if (original == null) {
				print("main1: no original model named " + model_name[i]);
				break;
			}
			GameObject model_3d = (GameObject)Instantiate(original);
			model_3d.transform.position = new Vector3(0, 0, 0);
			new Model3D(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], model_3d, texture[i], f[i], s[i], iii[i], parent_cube, sheet_width_unit, WH_trackable, model_name[i]);
			break;
		case "SlideShow":
			new SlideShow(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], texture[i], f[i], s[i], iii[i], parent_cube);
			break;
		case "sound_box":
			new sound_box(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], audio_clip[i], f[i], s[i], iii[i], parent_cube);
			break;
		case "Audio":
			new Audio(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], audio_clip[i], f[i], s[i], iii[i], parent_cube, tracker_name == ps1.current_name_tracker);
			break;
		case "Mask":
			new Mask(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], f[i], s[i], parent_cube, layer_size, deltaZ);
			break;
		case "Txt":
			new Txt(num[i], X[i], Y[i], Z[i], W[i], H[i], z[i], f[i], s[i], iii[i], parent_cube);
			break;
		default:
			print("main1: unknown element kind " + kind[i]);
			break;
		}
	}

	/// <summary>
	/// A failed asset: error 2, and the page is dropped so the next tap on the overlay starts over.
	/// </summary>
	void OnDownloadError(string url, string error)
	{
		print("main1: download of " + url + " failed: " + error);
		progress_bar.ShowErrore2("main1_id");

		for (int i = 0; i < web_obj.Length; i++) {
			if (web_obj[i] == null) continue;
			for (int j = 0; j < web_obj[i].Length; j++) {
				for (int k = 0; k < web_obj[i][j].Length; k++) {
					if (web_obj[i][j][k] != null) {
						web_obj[i][j][k].Dispose();
					}
				}
			}
		}

		ps1.jsonInRamDic.Remove(tracker_name);
		ps1.main1ContainerInRamDic.Remove(tracker_name);
		ps1.current_name_tracker = null;
		Destroy(gameObject);
	}

	void ReadJson(string json_text)
	{
		JSONInStream inStream = new JSONInStream(json_text);
		inStream.Content("layer_size", out layer_size);
		if (layer_size < 0) layer_size = 0;

		kind = new string[layer_size];
		num = new int[layer_size];
		X = new float[layer_size]; Y = new float[layer_size]; Z = new float[layer_size];
		W = new float[layer_size]; H = new float[layer_size];
		z = new int[layer_size];
		f = new float[layer_size][];
		s = new string[layer_size][];
		iii = new int[layer_size][];
		texture_url = new string[layer_size][];
		audio_url = new string[layer_size];
		model_name = new string[layer_size];

		for (int j = 0; j < layer_size; j++) {
			string[] value = new string[array_Of_String.Length];
			inStream.Start("layer_" + (j + 1));
			for (int k = 0; k < array_Of_String.Length; k++) {
				inStream.Content(array_Of_String[k], out value[k]);
				if (value[k] == null) value[k] = string.Empty;
			}
			inStream.End();

			kind[j] = value[0].Trim();
			num[j] = (int)ParseFloat(value[1]);
			X[j] = ParseFloat(value[2]);
			Y[j] = ParseFloat(value[3]);
			Z[j] = ParseFloat(value[4]);
			W[j] = ParseFloat(value[5]);
			H[j] = ParseFloat(value[6]);
			z[j] = (int)ParseFloat(value[7]);

			string[] f_str = value[8].Split(',');
			f[j] = new float[Mathf.Max(F_COUNT, f_str.Length)];
			for (int k = 0; k < f_str.Length; k++) {
				f[j][k] = ParseFloat(f_str[k]);
			}

			// s is split on '|': s[3] to s[6] are comma lists themselves.
			string[] s_str = value[9].Split('|');
			s[j] = new string[Mathf.Max(S_COUNT, s_str.Length)];
			for (int k = 0; k < s[j].Length; k++) {
				s[j][k] = k < s_str.Length ? s_str[k] : string.Empty;
			}

			string[] i_str = value[10].Split(',');
			iii[j] = new int[Mathf.Max(I_COUNT, i_str.Length)];
			for (int k = 0; k < i_str.Length; k++) {
				iii[j][k] = (int)ParseFloat(i_str[k]);
			}

			texture_url[j] = value[11].Trim() == string.Empty ? new string[0] : value[11].Split('|');
			for (int k = 0; k < texture_url[j].Length; k++) {
				texture_url[j][k] = texture_url[j][k].Trim();
			}
			audio_url[j] = value[12].Trim();
			model_name[j] = value[13].Trim();
		}
	}

	static float ParseFloat(string str)
	{
		float value;
		if (!float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
			value = 0;
		}
		return value;
	}

	Vector2 TrackableSize()
	{
		return ((ImageTargetBehaviour)trackable_gmo.GetComponent("ImageTargetBehaviour")).GetSize();
	}

	/// <summary>
	/// A WWW for the URL, or for its cached copy in CacheJasonContent when there is one.
	/// </summary>
	WWW NewWWW(string url)
	{
		string file_name = CacheFileName(url);
		if (file_name != null && File.Exists(Path.Combine(CacheFolderPath, file_name))) {
			if (Application.platform == RuntimePlatform.WindowsEditor
				|| Application.platform == RuntimePlatform.WindowsPlayer) {
				return new WWW("file:///" + Path.Combine(CacheFolderPath, file_name));
			}
			return new WWW("file://" + Path.Combine(CacheFolderPath, file_name));
		}
		return new WWW(url);
	}

	/// <summary>
	/// Writes a downloaded asset into the cache, first freeing the oldest files when the folder
	/// would pass Max_Cache_Size. A file bigger than the whole limit is not kept.
	/// </summary>
	void SaveInCache(string url, WWW www)
	{
		string file_name = CacheFileName(url);
		if (file_name == null || www.url.StartsWith("file:")) return;

		byte[] bytes = www.bytes;
		float size_kb = bytes.Length / 1024f;
		if (size_kb > Max_Cache_Size) return;

		if (!Directory.Exists(CacheFolderPath)) {
			Directory.CreateDirectory(CacheFolderPath);
		}
		float used_kb = 0;
		foreach (FileInfo file in new DirectoryInfo(CacheFolderPath).GetFiles()) {
			used_kb += file.Length / 1024f;
		}
		if (used_kb + size_kb > Max_Cache_Size) {
			DeleteCacheFiles(CacheFolderPath, used_kb + size_kb - Max_Cache_Size, "CREATION_TIME");
		}
		File.WriteAllBytes(Path.Combine(CacheFolderPath, file_name), bytes);
	}

	/// <summary>
	/// The cache file of a URL is its last path segment; null when that is no plain file name.
	/// </summary>
	static string CacheFileName(string url)
	{
		string[] split_url = url.Split('/');
		string file_name = split_url[split_url.Length - 1];
		if (file_name == string.Empty || file_name == "." || file_name == ".."
			|| file_name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) {
			return null;
		}
		return file_name;
	}

	/// <summary>
	/// Deletes files of the folder, oldest first by creation time (the mode callers pass,
	/// "CREATION_TIME"), until size KB are freed or the folder is empty.
	/// </summary>
	public static void DeleteCacheFiles(string folder, float size, string mode)
	{
		if (!Directory.Exists(folder)) return;

		FileInfo[] files = new DirectoryInfo(folder).GetFiles();
		Array.Sort(files, (a, b) => a.CreationTimeUtc.CompareTo(b.CreationTimeUtc));

		float freed = 0;
		foreach (FileInfo file in files) {
			if (freed >= size) break;
			try {
				float file_kb = file.Length / 1024f;
				file.Delete();
				freed += file_kb;
			}
			catch (IOException e) {
				print("main1: could not delete " + file.Name + ": " + e.Message);
			}
			catch (UnauthorizedAccessException e) {
				print("main1: could not delete " + file.Name + ": " + e.Message);
			}
		}
		print("main1: " + freed + " KB deleted from " + folder);
	}
}

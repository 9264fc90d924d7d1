// A page's content: a tap on a found page's overlay downloads its JSON and assets (progress and
// error screens), main1 builds the elements under parent_cube, and their touch controls work.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PageTests : PlayerTest {

	public PageTests(ContentServer server) : base(server) { }

	static ProgressBar Progress { get { return Find<ProgressBar>("Main_Camera"); } }
	static Camera GuiCamera { get { return Find<Camera>("Main_Camera"); } }
	static Rect ErrorOk { get { return ProgressBar.ResizeGUI(new Rect(Progress.x_OK, Progress.y_OK, 120, 60), "cc"); } }
	static Rect ProgressCancel { get { return ProgressBar.ResizeGUI(new Rect(Progress.xx10, 0, 400, 400), "cc"); } }

	// Datasets loaded, the page found; its overlay lies under the screen centre.
	void FindPage(string page, string settings = "300\nfalse\n") {
		Settings(settings);
		Start("main_test_1");
		Run("wait 1.5", "found " + page);
	}

	void BuildPage1() {
		FindPage("page_1");
		// 640 400 is the screen centre, where FindPage leaves the overlay. After 2 s the sixteen
		// elements must have been built.
		Run("click 640 400", "wait 2");
		Assert.Contains("main1: 16 elements of page_1 built", Out);
	}

	// Where a world point is on the screen (pixels from the top left) for the main camera, which
	// looks along +z.
	static Vector2 OnScreen(string objectName) {
		// Only the camera's position is used, so the projection holds for an unrotated perspective
		// camera with the point in front of it (w.z > c.z).
		Vector3 w = GameObject.Find(objectName).transform.position;
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		// fieldOfView is the vertical angle in degrees, so fov·π/360 is half of it in radians.
		// halfH is then half the visible height at the point's depth. For example, with fov 60 and
		// depth 10, halfH = 10·tan 30° ≈ 5.77.
		float halfH = (w.z - c.z) * (float)Math.Tan(cam.fieldOfView * Math.PI / 360);
		// The horizontal offset is divided by the half-width at that depth (halfH times the aspect
		// ratio) and scaled to half the screen width.
		float x = Screen.width / 2f + (w.x - c.x) / (halfH * Screen.width / Screen.height) * Screen.width / 2f;
		// The subtraction flips y, because screen pixels count down from the top. With halfH 5.77,
		// a point 2.89 above the camera lands at H/2 − 0.5·H/2 = H/4.
		float y = Screen.height / 2f - (w.y - c.y) / halfH * Screen.height / 2f;
		return new Vector2(x, y);
	}

	static void Tap(string objectName) {
		Vector2 p = OnScreen(objectName);
		// Invariant culture keeps a '.' as the decimal point in the command, whatever the
		// machine's locale.
		Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y));
	}

	static string Shaped(string text) {
		// Expected strings go through the same PersianRenderer shaping, with the default
		// NumberMode, so they can be compared with TextMesh text.
		return PersianRenderer.PersianRenderer.RenderStr(text, default(PersianRenderer.NumberMode));
	}

	[Fact]
	public void TapOnTheOverlayDownloadsWithProgressAndBuildsThePage() {
		FindPage("page_1");
		Run("click 640 400");
		bool downloading = false, loading = false;
		// Polls up to 150 times 0.02 s, about 3 s, and stops once the build line appears. The
		// states are passing, so each flag keeps any frame on which its screen was seen.
		for (int i = 0; i < 150 && !Out.Contains("elements of page_1 built"); i++) {
			downloading |= Progress.state == "has_download_from_main1" && GuiCamera.depth == 10 && Drawn("downloading_text");
			loading |= Progress.state == "has_load" && Drawn("loading_text");
			Run("wait 0.02");
		}
		Assert.True(downloading && loading);
		Transform parent = GameObject.Find("parent_cube").transform;
		Assert.Same(GameObject.Find("Trackable_page_1").transform, parent.parent);
		// These are fourteen of the sixteen built elements. Elements 10 and 11 are audio, and only
		// audio_container_10 is looked up, not checked for a parent.
		foreach (string name in new[] { "pct_1", "pct_2", "pct_3", "model_3D_parent_4", "model_3D_parent_5", "slide_show_parent_6",
				"slide_show_parent_7", "middle_parent_sound_box_8", "middle_parent_sound_box_9", "mask_parent_12", "mask_parent_13", "txt_14", "txt_15", "txt_16" })
			Assert.Same(parent, GameObject.Find(name).transform.parent);
		Assert.NotNull(GameObject.Find("audio_container_10"));
		Assert.Null(GameObject.Find("tracker_touch_cube"));
		Assert.Equal(-10, GuiCamera.depth);
		Assert.False(Ps1.Main_Camera_Above);
		string served = Path.Combine(Server.Repo, "example", "content", "cms.example", "server", "asset");
		// Each listed asset in the cache must match the served file byte for byte.
		foreach (string asset in new[] { "pct_red.png", "slide_3.png", "model_wood.png", "sound_1.wav", "audio_2.wav" })
			Assert.Equal(File.ReadAllBytes(Path.Combine(served, asset)), File.ReadAllBytes(Cache(asset)));
		NoExceptions();
	}

	[Fact]
	public void RefoundPageIsRebuiltFromMemory() {
		BuildPage1();
		// Losing the page must tear down parent_cube.
		Run("lost page_1");
		Assert.Null(GameObject.Find("parent_cube"));
		// Offline, so a second build can only come from what is already held.
		Offline();
		Run("found page_1", "wait 1");
		// Two build lines: the first build and the rebuild. A null progress state then shows no
		// progress screen was raised.
		Assert.Equal(2, Out.Split('\n').Count(l => l.Contains("main1: 16 elements of page_1 built")));
		Assert.Equal("pct_red.png", Tex("pct_1"));
		Assert.Null(Progress.state);
		NoExceptions();
	}

	// Limit 0: nothing is kept. Limit 1 MB with 1000 KB of older files: the oldest go.
	[Theory]
	[InlineData("0\nfalse\n", false)]
	[InlineData("1\nfalse\n", true)]
	public void CachedAssetsStayUnderTheCacheLimit(string settings, bool kept) {
		Settings(settings);
		Start("main_test_1");
		// The 1000 KB file is written before the page downloads, so it is the oldest file in the
		// cache.
		File.WriteAllBytes(Cache("old.bin"), new byte[1000 * 1024]);
		Run("wait 1.5", "found page_1", "click 640 400", "wait 2");
		Assert.Contains("main1: 16 elements of page_1 built", Out);
		// With "1" the assets stay and old.bin goes; with "0" the assets are not kept and old.bin
		// stays.
		Assert.Equal(kept, File.Exists(Cache("pct_red.png")));
		Assert.Equal(kept, File.Exists(Cache("sound_1.wav")));
		Assert.Equal(!kept, File.Exists(Cache("old.bin")));
		// The bound is the larger of Max_Cache_Size·1024 and 1,024,000 + 8,192 bytes. The second
		// term lets old.bin, plus 8 KB, remain in the limit-0 case.
		Assert.True(Directory.GetFiles(Cache()).Sum(f => new FileInfo(f).Length) <= Math.Max(main1.Max_Cache_Size * 1024, 1000 * 1024 + 8192));
	}

	[Fact]
	public void MissingAssetShowsError2AndDropsThePage() {
		FindPage("page_2");
		Run("click 640 400", "wait 1");
		// page_2 fails in its download, so its container and its JSON in jsonInRamDic must both be
		// gone.
		Assert.Equal("has_error_2_during_download", Progress.state);
		Assert.True(Drawn("error_2_during_download_text"));
		Assert.Null(GameObject.Find("Main1_Container_page_2"));
		Assert.False(Ps1.jsonInRamDic.ContainsKey("page_2"));
		// The OK button lowers the GUI camera to −10 and clears the state.
		Click(ErrorOk);
		Assert.Equal(-10, GuiCamera.depth);
		Assert.Null(Progress.state);
		NoExceptions();
	}

	[Fact]
	public void OfflineTapShowsError1WhoseOkTakesItDown() {
		FindPage("page_1");
		// Going offline after the page is found makes the tap itself fail with error 1. No tracker
		// is then current.
		Offline();
		Run("click 640 400", "wait 0.2");
		Assert.Equal("has_error_1_no_internet", Progress.state);
		Assert.Null(Ps1.current_name_tracker);
		Click(ErrorOk);
		Assert.Equal(-10, GuiCamera.depth);
		Assert.False(Ps1.Main_Camera_Above);
		Assert.Null(GameObject.Find("parent_cube"));
	}

	[Fact]
	public void CancelDuringTheAssetDownloadDropsThePage() {
		FindPage("page_1");
		Run("click 640 400");
		// Waits up to 50 × 0.02 = 1 s for the asset download to start, then clicks cancel.
		for (int i = 0; i < 50 && Progress.state != "has_download_from_main1"; i++)
			Run("wait 0.02");
		Click(ProgressCancel);
		Run("wait 1");
		Assert.Null(GameObject.Find("Main1_Container_page_1"));
		Assert.Null(GameObject.Find("parent_cube"));
		// The whole dictionary must be empty, not just free of page_1.
		Assert.Empty(Ps1.jsonInRamDic);
		Assert.Null(Ps1.current_name_tracker);
		Assert.Equal(-10, GuiCamera.depth);
		Assert.DoesNotContain("elements of page_1 built", Out);
	}

	// A slide show asking for three pictures with none given fails while it is built: error 3.
	[Fact]
	public void ElementFailingWhileBuiltShowsError3WithItsOwnText() {
		FindPage("page_3");
		// One SlideShow layer is set in memory after the page is found and before the tap, so this
		// JSON is present when the page is built.
		Ps1.jsonInRamDic["page_3"] = "{\"layer_size\":1,\"layer_1\":{\"kind\":\"SlideShow\",\"num\":\"1\",\"z\":\"1\",\"i\":\"0,3\"}}";
		Run("click 640 400", "wait 0.5");
		Assert.Equal("has_error_3_during_load", Progress.state);
		Assert.True(Drawn("error_3_during_load_text"));
		// The error screen shows error 3's text and not error 2's.
		Assert.False(Drawn("error_2_during_download_text"));
		Click(ErrorOk);
		Assert.Equal(-10, GuiCamera.depth);
	}

	// ---- the elements and their touch controls

	// pct_3 moves in from (40, -60) to (30, -30) fading in, and 1.5 s later out to (70, -30)
	// fading out; pct_1 moves in and stays.
	[Fact]
	public void PctMovesAndFadesInAndOut() {
		BuildPage1();
		GameObject pct = GameObject.Find("pct_3");
		// Page units scale by 0.003 here and y is flipped: (30, −30) gives (0.09, 0.09), and (70,
		// −30) gives (0.21, 0.09).
		Assert.Equal(new Vector2(0.09f, 0.09f), Round(pct.transform.position));
		Assert.Equal(1, pct.renderer.material.color.a, 3);
		// 2.5 s covers the 1.5 s hold and the move out, so pct_3 has finished at full
		// transparency.
		Run("wait 2.5");
		Assert.Equal(new Vector2(0.21f, 0.09f), Round(pct.transform.position));
		Assert.Equal(0, pct.renderer.material.color.a, 3);
		Assert.Equal(new Vector2(-0.09f, 0.09f), Round(GameObject.Find("pct_1").transform.position));
		Assert.Equal(1, GameObject.Find("pct_1").renderer.material.color.a, 3);
		// Its out-phase over, the picture no longer shows or takes a tap.
		Run("wait 0.5");
		Assert.False(pct.renderer.enabled);
		Assert.False(pct.collider.enabled);
	}

	/// <summary>
	/// Drops z and rounds to three decimals, so Vector2 equality ignores float noise.
	/// </summary>
	static Vector2 Round(Vector3 v) { return new Vector2((float)Math.Round(v.x, 3), (float)Math.Round(v.y, 3)); }

	[Fact]
	public void LinkButtonOpensItsLink() {
		BuildPage1();
		Tap("pct_1");
		// Exactly one URL, the link's, is opened.
		Assert.Equal(new[] { "http://studio.example/page_1" }, Host.OpenedUrls);
	}

	[Fact]
	public void LinkButtonMenuShowsItsEntriesWhichAct() {
		BuildPage1();
		Tap("pct_2");
		// The menu's link icon is expected at the 128 × 128 rect at (100, 600), resized with the
		// "lt" anchor.
		Rect link = PersistentScript1.ResizeGUI(new Rect(100, 600, 128, 128), "lt");
		Assert.Equal(link, Draw("icon_link.png").Rect);
		Assert.True(Drawn("icon_viewer.png"));
		Click(link);
		Assert.Equal(new[] { "http://studio.example/menu_link" }, Host.OpenedUrls);
		// Acting on an entry closes the menu.
		Assert.False(Drawn("icon_link.png"));
	}

	// Model 5 (two meshes) moves out after 2 s and is hidden; model 4 links to the 3D viewer.
	[Fact]
	public void Model3DMovesOutAndLinksToTheViewer() {
		BuildPage1();
		// Child 1 is the second of model 5's two meshes.
		Renderer roof = GameObject.Find("model3D_5").transform.GetChild(1).renderer;
		Assert.True(roof.enabled);
		Run("wait 2");
		Assert.False(roof.enabled);
		Tap("model_3d_box_collider_4");
		// Tapping model 4's collider records the model name for the viewer.
		Assert.Equal("model_chair", Ps1.org_model_3d_name);
		Run("wait 0.1");
		GameObject clone = GameObject.Find("model_chair(Clone)");
		Assert.True(clone.renderer.enabled);
		// After 0.1 s a clone is shown and there is no CameraContainer.
		Assert.Null(GameObject.Find("CameraContainer"));
		NoExceptions();
	}

	// A model with the moving effect but no move-in stands at X + f[4]; one with a fade-in flag but
	// no moving effect stays opaque.
	[Fact]
	public void Model3DWithoutMoveInStandsAtItsPlaceAndWithoutMovingEffectStaysOpaque() {
		StartBench();
		// The 20 expected below is f[4] alone, since the model's own X adds nothing here.
		Model3D placed = Model(1, 1, 0);
		Assert.Equal(20, placed.middle_parent1.transform.localPosition.x, 3);
		Model3D opaque = Model(2, 0, 1);
		Run("wait 1");
		Assert.Equal(1, opaque.model_3d.renderer.material.color.a, 3);
	}

	static Model3D Model(int num, float moving, float fadeIn) {
		// All other entries of f stay zero. Only f[4], f[11] and f[15] are set.
		float[] f = new float[46];
		f[4] = 20;
		f[11] = moving;
		f[15] = fadeIn;
		// The model is a primitive cube, with seven empty textures and seven empty strings.
		return new Model3D(num, 0, 0, 0, 1, 1, num, GameObject.CreatePrimitive(PrimitiveType.Cube), new Texture2D[7], f,
			new[] { "", "", "", "", "", "", "" }, new int[0], new GameObject("page"), 100, new Vector2(1, 1), "cube");
	}

	// The picture t[0] goes on the model itself; the box collider around it is only a tap target.
	[Fact]
	public void Model3DWearsItsTextureAndItsTapBoxStaysInvisible() {
		BuildPage1();
		Assert.True(GameObject.Find("model3D_4").renderer.enabled);
		Assert.Equal("model_wood.png", Tex("model3D_4"));
		// The collider object has no renderer, so it only catches taps.
		Assert.Null(GameObject.Find("model_3d_box_collider_4").renderer);
	}

	[Fact]
	public void SlideShowAdvancesAndATapPausesIt() {
		BuildPage1();
		OnTouchScript touch = Find<OnTouchScript>("SlideShow_6_Touch_Listener");
		int first = touch.current_index;
		// 4.5 s is enough for at least one advance from the first index.
		Run("wait 4.5");
		Assert.NotEqual(first, touch.current_index);
		int paused = touch.current_index;
		Tap("SlideShow_6_Touch_Listener");
		// After the tap, 8 s pass without a change of index.
		Run("wait 8");
		Assert.Equal(paused, touch.current_index);
		NoExceptions();
	}

	[Fact]
	public void SoundBoxAutoplaysPausesOnItsButtonAndSeeksOnItsBar() {
		BuildPage1();
		AudioSource a = Find<AudioSource>("sound_box_8_bg");
		Assert.True(a.isPlaying);
		Tap("sound_box_8_play_pause");
		Assert.False(a.isPlaying);
		Assert.Equal("play", Tex("sound_box_8_play_pause"));
		Tap("sound_box_8_touchListener");
		// A tap at the bar's centre seeks to half the clip, within 0.01 s.
		Assert.InRange(a.time, a.clip.length / 2 - 0.01f, a.clip.length / 2 + 0.01f);
		Run("wait 0.6");
		Assert.Equal(0, GameObject.Find("sound_box_8_hand").transform.localPosition.x, 1);
		Tap("sound_box_8_play_pause");
		Assert.True(a.isPlaying);
		Assert.Equal("pause", Tex("sound_box_8_play_pause"));
		Assert.True(Find<AudioSource>("sound_box_without_timebar_9").loop);
		// A touch that starts on the bar and ends off it seeks nothing; the hand goes on following.
		Vector2 bar = OnScreen("sound_box_8_touchListener");
		// The drag starts on the bar and ends 150 px above it.
		Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {0} {2}", bar.x, bar.y, bar.y - 150), "wait 0.2");
		Assert.True(a.isPlaying);
		Assert.Equal(a.time / a.clip.length - 0.5f, GameObject.Find("sound_box_8_hand").transform.localPosition.x, 1);
		NoExceptions();
	}

	// Every part of a sound box draws before every part of the one a level above.
	[Fact]
	public void SoundBoxesOnAdjacentLevelsKeepApartInDrawOrder() {
		StartBench();
		GameObject page = new GameObject("page");
		// The clip is 8000 mono samples at 8000 Hz, which is one second.
		AudioClip clip = AudioClip.Create("c", 8000, 1, 8000, false, false);
		int[][] queues = new int[2][];
		for (int level = 0; level < 2; level++) {
			float[] f = new float[46];
			f[2] = 40; f[3] = 6; f[39] = 1;
			new sound_box(level, 0, 0, 0, 0, 0, level, clip, f, new string[7], new int[0], page);
			// The page is shared, so the name prefix keeps only this level's renderers.
			queues[level] = page.GetComponentsInChildren<Renderer>().Where(r => r.name.StartsWith("sound_box_" + level + "_")).Select(r => r.material.renderQueue).ToArray();
		}
		// On failure, the message lists both queues.
		Assert.True(queues[0].Max() < queues[1].Min(), string.Join(",", queues[0]) + " / " + string.Join(",", queues[1]));
	}

	[Fact]
	public void AudioWithScreenBarTogglesAndSeeksFromTheBar() {
		BuildPage1();
		AudioSource a = Find<AudioSource>("audio_container_10");
		Assert.True(a.isPlaying);
		Assert.True(Drawn("pause"));
		Assert.True(Find<Interface_1>("Main_Camera").audio_gui_is_enable);
		// Near the bottom-left corner is the play/pause button.
		Run("click 40 760");
		Assert.False(a.isPlaying);
		Assert.True(Drawn("play"));
		Run("click 640 760");
		// The bar is taken to start at x 80 and span 1280 − 30 − 35 − 80 = 1135 px. A click at 640
		// is then 560/1135 ≈ 0.49 of the clip.
		float expected = a.clip.length * (640 - 80) / (1280 - 30 - 35 - 80);
		Assert.Equal(expected, a.time, 1);
		Assert.True(Find<AudioSource>("audio_container_11").loop);
		NoExceptions();
	}

	[Fact]
	public void MasksLeaveOnlyTheirWindowOpenInFrontOfThePage() {
		BuildPage1();
		// Mask 12: a 100 x 100 window (0.3 x 0.3 here) at the page centre, its corners covered too.
		Assert.Equal(-0.15, GameObject.Find("mask_0_12").renderer.bounds.max.x, 3);
		Assert.Equal(0.15, GameObject.Find("mask_2_12").renderer.bounds.min.x, 3);
		Assert.Equal(-0.15, GameObject.Find("mask_1_12").renderer.bounds.max.y, 3);
		Assert.Equal(0.15, GameObject.Find("mask_3_12").renderer.bounds.min.y, 3);
		// The side masks reach as low and as high as masks 1 and 3, which covers the corners.
		Assert.Equal(GameObject.Find("mask_1_12").renderer.bounds.min.y, GameObject.Find("mask_0_12").renderer.bounds.min.y, 3);
		Assert.Equal(GameObject.Find("mask_3_12").renderer.bounds.max.y, GameObject.Find("mask_2_12").renderer.bounds.max.y, 3);
		// Mask 13 (X = 10): its frame stays centred on its turned parent.
		Vector3 left = GameObject.Find("mask_0_13").transform.position, right = GameObject.Find("mask_2_13").transform.position;
		Assert.Equal(GameObject.Find("mask_parent_13").transform.position.x, (left.x + right.x) / 2, 4);
		float front = GameObject.Find("mask_0_12").transform.position.z;
		// The camera looks along +z, so the smaller z puts the mask nearer to it than the text.
		Assert.True(front < GameObject.Find("txt_16").transform.position.z);
	}

	[Fact]
	public void TxtShowsItsTextAndAGroupSharesOneVariant() {
		BuildPage1();
		Assert.Equal(Shaped("به مجله واقعیت افزوده خوش آمدید"), GameObject.Find("txt_14").GetComponent<TextMesh>().text);
		string a = GameObject.Find("txt_15").GetComponent<TextMesh>().text;
		Assert.Equal(a, GameObject.Find("txt_16").GetComponent<TextMesh>().text);
		// The shared text must be one of the three shaped variants.
		Assert.Contains(a, new[] { "متن نخست از سه متن", "متن دوم از سه متن", "متن سوم از سه متن" }.Select(Shaped));
	}
}

// The AR scene (main_test_1): settings file, intro, settings page, internet icon, dataset lists and
// downloads, offline load and its pop-ups, buttons, help, progress/error screens, overlay, cloud.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts scene main_test_1 (directly or through LoadDatasets) and drives it with clicks,
/// typed text and Run commands such as "wait", "found", "lost", "cloud" and "clouderror". It then
/// checks the files under Dir, what the GUI drew and which objects are in the scene.
/// </summary>
public class ArSceneTests : PlayerTest {

	public ArSceneTests(ContentServer server) : base(server) { }

	/// <summary>
	/// The settings file has two lines, the cache size and then the first-run flag. A first start
	/// writes "300" and "true".
	/// </summary>
	string SettingsFile { get { return Path.Combine(Dir, "ARCLoudData.txt"); } }

	/// <summary>
	/// Across these tests this camera's depth is 10 while a progress or error screen is up and -10
	/// once the screen is lowered.
	/// </summary>
	static Camera GuiCamera { get { return Find<Camera>("Main_Camera"); } }

	// Interface_1's buttons, laid out as the script lays them out.
	static Rect Ui(float x, float y, float w, float h, string anchor) { return Interface_1.ResizeGUI(new Rect(x, y, w, h), anchor); }
	/// <summary>
	/// These rects are static readonly, so each is computed once, when the class is first used.
	/// They hold whatever Interface_1.ResizeGUI returns at that moment.
	/// </summary>
	static readonly Rect IntroButton = Ui(1760, -300, 350, 350, "cc");
	static readonly Rect SettingsButton = Ui(0, 0, 350, 350, "bl");
	static readonly Rect CacheSizeText = Ui(-546, -546, 348, 78, "cc");
	static readonly Rect SaveButton = Ui(-354, -770, 175, 100, "cc");
	static readonly Rect ClearButton = Ui(650, -548, 487, 146, "cc");
	static readonly Rect StudioButton = Ui(0, 0, 750, 160, "bl");
	/// <summary>
	/// One rect with two uses: it is the back button while the settings page is open and the focus
	/// button otherwise.
	/// </summary>
	static readonly Rect BackOrFocusButton = Ui(0, 0, 350, 350, "br");
	static readonly Rect ExitButton = Ui(90, 90, 142, 142, "tr");
	static readonly Rect InternetIcon = Ui(50, 50, 300, 300, "lt");
	static readonly Rect PopUpButton = Ui(510, -240, 120, 60, "cc");

	/// <summary>
	/// Unlike the readonly rects, these properties look up the ProgressBar on every access.
	/// ProgressCancel and ErrorOk are built from its xx10, x_OK and y_OK fields as they are at the
	/// moment of the click.
	/// </summary>
	static ProgressBar Progress { get { return Find<ProgressBar>("Main_Camera"); } }
	static Rect ProgressCancel { get { return ProgressBar.ResizeGUI(new Rect(Progress.xx10, 0, 400, 400), "cc"); } }
	static Rect ErrorOk { get { return ProgressBar.ResizeGUI(new Rect(Progress.x_OK, Progress.y_OK, 120, 60), "cc"); } }
	static readonly Rect Error4Ok = ProgressBar.ResizeGUI(new Rect(520, -390, 155, 55), "cc");

	/// <summary>
	/// Trackables are recognised only by the "Trackable_" prefix on an object's name.
	/// </summary>
	static bool HasTrackables { get { return Host.Objects.Any(o => o.name.StartsWith("Trackable_")); } }

	// Lists loaded online with the datasets downloaded into the cache (the flag says not first run).
	void LoadDatasets() {
		// A cache size of 300 and a false first-run flag skip the intro. The 1.5 s wait lets the
		// lists and datasets arrive and load.
		Settings("300\nfalse\n");
		Start("main_test_1");
		Run("wait 1.5");
	}

	[Fact]
	public void FirstRunWritesTheSettingsFileShowsTheIntroAndLoadsNothing() {
		Start("main_test_1");
		Assert.Equal(new[] { "300", "true" }, File.ReadAllLines(SettingsFile));
		Run("wait 1.5");
		Assert.True(Drawn("intro"));
		// No DSJ0.DSJ means that no dataset list was fetched while the intro is showing.
		Assert.False(File.Exists(Path.Combine(Dir, "DSJ0.DSJ")));
		NoExceptions();
	}

	[Fact]
	public void DynamicTargetsAndGuiMakesTheCacheFolder() {
		Start("main_test_1");
		Assert.True(Directory.Exists(Cache()));
	}

	/// <summary>
	/// Sizes are stored in KB as the typed number times 1024: "500" gives 512000. The unreadable
	/// "lots" falls back to 300, giving 307200. A flag that is neither true nor false ("maybe")
	/// shows the intro and loads no list.
	/// </summary>
	[Theory]
	[InlineData("500\nfalse\n", 512000, false, true)]
	[InlineData("lots\nfalse\n", 307200, false, true)]
	[InlineData("500\nmaybe\n", 512000, true, false)]
	public void LaterStartReadsCacheSizeAndFlagWithFallbacks(string file, int maxCacheKb, bool intro, bool listLoaded) {
		Settings(file);
		Start("main_test_1");
		Assert.Equal(maxCacheKb, main1.Max_Cache_Size);
		Assert.Equal(intro, Drawn("intro"));
		Run("wait 1.5");
		Assert.Equal(listLoaded, File.Exists(Path.Combine(Dir, "DSJ0.DSJ")));
		NoExceptions();
	}

	[Fact]
	public void IntroButtonSavesTheFlagAndStartsTheListLoad() {
		Start("main_test_1");
		Run("wait 1.5");
		// The click writes the flag as false and hides the intro. Half a second later the list and
		// ds_17_1_1.dat are present, which shows cached datasets are named id, "_", version.
		Click(IntroButton);
		Assert.Equal(new[] { "300", "false" }, File.ReadAllLines(SettingsFile));
		Assert.False(Drawn("intro"));
		Run("wait 0.5");
		Assert.True(File.Exists(Path.Combine(Dir, "DSJ0.DSJ")));
		Assert.True(File.Exists(Cache("ds_17_1_1.dat")));
		NoExceptions();
	}

	// The settings text holds "5"; typing appends to it.
	[Theory]
	[InlineData("00", "500", 512000)]
	[InlineData("0", "300", 307200)]
	[InlineData("x", "300", 307200)]
	public void SettingsPageSavesTheCacheSize(string typed, string saved, int maxCacheKb) {
		// With "5" in the file, typing "00" gives "500", which is saved. Typing "0" or "x" gives
		// "50" or "5x", and the cases show both are saved as 300 (307200 KB).
		Settings("5\nfalse\n");
		Start("main_test_1");
		Click(SettingsButton);
		Click(CacheSizeText);
		Run("type " + typed);
		Assert.Equal("5" + typed, Host.GuiRecords.Single(r => r.Kind == "TextArea").Text);
		Click(SaveButton);
		Assert.Equal(new[] { saved, "false" }, File.ReadAllLines(SettingsFile));
		Assert.Equal(maxCacheKb, main1.Max_Cache_Size);
		Assert.False(Drawn("Setting_text"));
	}

	[Fact]
	public void SettingsPageClearCacheEmptiesTheCacheFolder() {
		Start("main_test_1");
		// A 2048-byte file is put into the cache before the clear, so an empty folder afterwards
		// proves the clear removed it.
		File.WriteAllBytes(Cache("old.png"), new byte[2048]);
		Click(SettingsButton);
		Click(ClearButton);
		Assert.Empty(Directory.GetFiles(Cache()));
		Assert.False(Drawn("Setting_text"));
	}

	[Fact]
	public void SettingsPageStudioLinkAndBack() {
		Start("main_test_1");
		Click(SettingsButton);
		Assert.True(Drawn("Setting_text"));
		// The studio button opens exactly one URL and leaves the settings page open. The back
		// button then returns to the settings button.
		Click(StudioButton);
		Assert.Equal(new[] { "http://studio.example/" }, Host.OpenedUrls);
		Assert.True(Drawn("Setting_text"));
		Click(BackOrFocusButton);
		Assert.False(Drawn("Setting_text"));
		Assert.True(Drawn("Setting_BTN"));
	}

	[Fact]
	public void InternetIconShowsOfflineAndItsRetryClearsIt() {
		// Offline before the start: after 0.1 s the icon and its text both show. Five seconds
		// later only the icon remains. Once online again, clicking the icon clears it within 0.1
		// s.
		Offline();
		Start("main_test_1");
		Run("wait 0.1");
		Assert.True(Drawn("internetAccessIcon"));
		Assert.True(Drawn("internetAccessText"));
		Run("wait 5");
		Assert.True(Drawn("internetAccessIcon"));
		Assert.False(Drawn("internetAccessText"));
		Online();
		Click(InternetIcon);
		Run("wait 0.1");
		Assert.False(Drawn("internetAccessIcon"));
	}

	[Fact]
	public void DatasetListDownloadsWithProgressAndMakesTurnedTrackables() {
		Settings("300\nfalse\n");
		Start("main_test_1");
		bool progressShown = false;
		// The loop polls in 0.02 s steps for at most 2 s, stopping once trackables exist. The
		// progress screen is checked at every step because it is only up for part of the load.
		for (int i = 0; i < 100 && !HasTrackables; i++) {
			Run("wait 0.02");
			progressShown |= GuiCamera.depth == 10 && Drawn("loading_text_2") && Drawn("numbers_texture_3") && Drawn("cancel");
		}
		Assert.True(progressShown);
		string served = Path.Combine(Server.Repo, "example", "content", "ar-content.example", "asset", "dataset");
		// The cached copy of each served set, named id + "_1", must match the served .xml and .dat
		// byte for byte.
		foreach (string id in new[] { "pattern_17", "ds_17_1", "ds_17_2" }) {
			Assert.Equal(File.ReadAllBytes(Path.Combine(served, id + ".xml")), File.ReadAllBytes(Cache(id + "_1.xml")));
			Assert.Equal(File.ReadAllBytes(Path.Combine(served, id + ".dat")), File.ReadAllBytes(Cache(id + "_1.dat")));
		}
		Run("wait 0.1");
		foreach (string page in new[] { "page_1", "page_2", "page_3", "page_4", "page_5" }) {
			GameObject t = GameObject.Find("Trackable_" + page);
			// Turned 270 degrees about x: the page's normal (its up) faces the camera, along -z.
			Assert.True(Vector3.Distance(new Vector3(0, 0, -1), t.transform.rotation * Vector3.up) < 0.001f, page);
		}
		// After the load the screen is lowered again.
		Assert.Equal(-10, GuiCamera.depth);
		Assert.False(Ps1.Main_Camera_Above);
		NoExceptions();
	}

	// A set missing from the cache is left out of the load; a new load drops the sets loaded before,
	// so each page keeps one trackable, turned once, with one handler.
	[Fact]
	public void ASetMissingFromTheCacheIsSkippedAndEachPageKeepsOneTrackable() {
		// pattern_17_1.dat is deleted before reloading, so the pattern set can't load. page_5
		// disappears while the other four pages remain.
		LoadDatasets();
		File.Delete(Cache("pattern_17_1.dat"));
		Find<LoadDataSet>("Main_Camera").ActiveAllNewDataSet();
		Run("wait 0.1");
		Assert.Null(GameObject.Find("Trackable_page_5"));
		foreach (string page in new[] { "page_1", "page_2", "page_3", "page_4" }) {
			// Single on all scene objects, with Single on the handlers, shows that reloading
			// neither duplicated trackables nor added a second TrackableEventHandler. The rotation
			// check shows that no page was turned twice.
			GameObject t = Host.Objects.Single(o => o.name == "Trackable_" + page);
			Assert.Single(t.GetComponents<TrackableEventHandler>());
			Assert.True(Vector3.Distance(new Vector3(0, 0, -1), t.transform.rotation * Vector3.up) < 0.001f, page);
		}
		// The scene loaded again (as from the menu) loads the same sets in its LoadDataSet's Start.
		Application.LoadLevel("main_test_1");
		Run("wait 0.1");
		Assert.Null(GameObject.Find("Trackable_page_5"));
		Assert.Single(Host.Objects, o => o.name == "Trackable_page_1");
		NoExceptions();
	}

	// The timed progress bar fills in steps: a second into four, it is partly full.
	[Fact]
	public void VirtualLoadProgressBarFillsGradually() {
		Start("main_test_1");
		// The depth is raised by hand because the bar's drawing is checked here without a real
		// download raising the screen.
		GuiCamera.depth = 10;
		Progress.ShowVirtualLoadProgressBar(4);
		Run("wait 1");
		float empty = ProgressBar.ResizeGUI(new Rect(-Progress.w1, Progress.y2, 582, 90), "cc").x;
		// One second into a four-second bar, the full box must lie strictly between the empty
		// box's start and its full width, with 1 px of margin on each side.
		Assert.InRange(Draw("full_box").Rect.x, Draw("empty_box1").Rect.x + 1, empty - 1);
	}

	[Fact]
	public void DatasetDownloadCancelTakesTheProgressScreenDown() {
		Settings("300\nfalse\n");
		Start("main_test_1");
		// The loop waits at most 2 s for the download state before the cancel click.
		for (int i = 0; i < 100 && Progress.state != "has_standard_multi_download"; i++)
			Run("wait 0.02");
		Assert.Equal(10, GuiCamera.depth);
		Click(ProgressCancel);
		Assert.False(HasTrackables);
		Assert.Equal(-10, GuiCamera.depth);
		Assert.False(Ps1.Main_Camera_Above);
		Assert.False(Find<Interface_1>("Main_Camera").touched);
	}

	// The lists arrive, then the connection goes: error 1 for the dataset download, whose OK lowers
	// the screen and lets the icon be touched again.
	[Fact]
	public void DatasetDownloadFailureShowsError1UntilOk() {
		Settings("300\nfalse\n");
		Start("main_test_1");
		// The test waits until DSJ0.DSJ exists, meaning the lists were fetched, and only then goes
		// offline. The later dataset download is what fails.
		for (int i = 0; i < 100 && !File.Exists(Path.Combine(Dir, "DSJ0.DSJ")); i++)
			Run("wait 0.02");
		Offline();
		Run("wait 0.2");
		Assert.Equal("has_error_1_no_internet", Progress.state);
		Assert.Equal(10, GuiCamera.depth);
		Assert.True(Drawn("error_1_no_internet_text"));
		Click(ErrorOk);
		Assert.Null(Progress.state);
		Assert.Equal(-10, GuiCamera.depth);
		Assert.False(Ps1.Main_Camera_Above);
		Assert.False(Find<Interface_1>("Main_Camera").touched);
		Assert.False(HasTrackables);
	}

	// Magazine slot 2 lists no pattern set: its main set downloads alone, and later loads offline.
	[Fact]
	public void ListsWithoutAPatternSetDownloadAndLoadOffline() {
		LoadDatasets();
		// The coroutine is started directly on Ps1 so that slot 2 is loaded without restarting the
		// scene.
		Ps1.StartCoroutine(Ps1.LoadDownloadDatasetList(2));
		Run("wait 0.5");
		Assert.NotNull(GameObject.Find("Trackable_page_1"));
		Assert.Null(GameObject.Find("Trackable_page_5"));
		Offline();
		Ps1.StartCoroutine(Ps1.LoadDownloadDatasetList(2));
		Run("wait 0.5");
		Assert.Equal("offlineMode", Ps1.popUpState);
		Assert.NotNull(GameObject.Find("Trackable_page_2"));
		NoExceptions();
	}

	// Slot 1's lists are empty on the server: the cached lists stay and are loaded.
	[Fact]
	public void EmptyListsOnTheServerKeepTheCachedListsInUse() {
		LoadDatasets();
		// Slot 0's lists are copied into slot 1 so that cached lists exist there. Afterwards DSJ1
		// must still equal DSJ0, meaning the empty server lists did not overwrite the cache.
		File.Copy(Path.Combine(Dir, "DSJ0.DSJ"), Path.Combine(Dir, "DSJ1.DSJ"));
		File.Copy(Path.Combine(Dir, "PDSJ0.PDSJ"), Path.Combine(Dir, "PDSJ1.PDSJ"));
		Ps1.StartCoroutine(Ps1.LoadDownloadDatasetList(1));
		Run("wait 0.5");
		Assert.Equal(File.ReadAllText(Path.Combine(Dir, "DSJ0.DSJ")), File.ReadAllText(Path.Combine(Dir, "DSJ1.DSJ")));
		Assert.Null(Ps1.popUpState);
		Assert.NotNull(GameObject.Find("Trackable_page_5"));
		NoExceptions();
	}

	// Slot 3 lists a new pattern set (ds_17_2 version 2) before the cached pattern_17: it is
	// downloaded, not looked for in the cache.
	[Fact]
	public void AnUncachedPatternSetBeforeACachedOneIsDownloaded() {
		LoadDatasets();
		Ps1.StartCoroutine(Ps1.LoadDownloadDatasetList(3));
		Run("wait 0.5");
		// Version 2 of ds_17_2 must reach the cache, and no pop-up may appear.
		Assert.True(File.Exists(Cache("ds_17_2_2.dat")));
		Assert.Null(Ps1.popUpState);
		NoExceptions();
	}

	[Fact]
	public void OfflineWithCacheLoadsTheCachedDatasetsAndShowsOfflineMode() {
		LoadDatasets();
		Offline();
		Start("main_test_1");
		Run("wait 1.5");
		Assert.Equal("offlineMode", Ps1.popUpState);
		Assert.True(Drawn("OfflineMode"));
		Assert.True(Drawn("internetAccessIcon"));
		Assert.NotNull(GameObject.Find("Trackable_page_3"));
		// In offline mode the pop-up button only dismisses the pop-up. In the no-cache case below
		// the same button quits.
		Click(PopUpButton);
		Assert.Null(Ps1.popUpState);
		Assert.False(Drawn("OfflineMode"));
		Assert.False(Host.QuitRequested);
		NoExceptions();
	}

	// null: no cached lists; "../evil": an entry leaving the cache folder (its files exist there);
	// "ds_17_1": a listed dataset missing from the cache.
	[Theory]
	[InlineData(null, "")]
	[InlineData("../evil", "# ERROR : dataset name outside cache folder")]
	[InlineData("ds_17_1", "www_main_dataset_xml[0].error")]
	public void OfflineWithoutUsableCacheShowsNoInternetNoCacheWhoseButtonQuits(string mainId, string printed) {
		// The cache folder is made in every case. With a mainId, both list files name one layer at
		// version 1, and pattern_17's files go into the cache. ds_17_1's files are copied into Dir
		// as evil_1, so "../evil" points at real files outside the cache folder. In the "ds_17_1"
		// case no ds_17_1_1 files are in the cache.
		Directory.CreateDirectory(Cache());
		if (mainId != null) {
			File.WriteAllText(Path.Combine(Dir, "DSJ0.DSJ"), "{\"layer_size\":1,\"layer_1\":{\"persian_name\":\"m\",\"version\":\"1\",\"id\":\"" + mainId + "\"}}");
			File.WriteAllText(Path.Combine(Dir, "PDSJ0.PDSJ"), "{\"layer_size\":1,\"layer_1\":{\"persian_name\":\"p\",\"version\":\"1\",\"id\":\"pattern_17\"}}");
			string served = Path.Combine(Server.Repo, "example", "content", "ar-content.example", "asset", "dataset");
			foreach (string ext in new[] { ".xml", ".dat" }) {
				File.Copy(Path.Combine(served, "pattern_17" + ext), Cache("pattern_17_1" + ext));
				File.Copy(Path.Combine(served, "ds_17_1" + ext), Path.Combine(Dir, "evil_1" + ext));
			}
		}
		Settings("300\nfalse\n");
		Offline();
		Start("main_test_1");
		Run("wait 1.5");
		// An empty expected string is contained in any output, so the null case checks only the
		// pop-up and the quit.
		Assert.Contains(printed, Out);
		Assert.Equal("noInternetNoCache", Ps1.popUpState);
		Assert.True(Drawn("NoInternetNoOfflineData"));
		Assert.False(HasTrackables);
		Click(PopUpButton);
		Assert.True(Host.QuitRequested);
		NoExceptions();
	}

	[Fact]
	public void FocusAndExitButtons() {
		// CameraDevice.Instance is one static object that keeps its mode between tests. It is
		// reset here so the click is seen to change NORMAL to TRIGGERAUTO.
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
		Start("main_test_1");
		Click(BackOrFocusButton);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.CurrentFocusMode);
		Assert.False(Host.QuitRequested);
		Click(ExitButton);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TrackerLostHelpFollowsTrackingAndFocusHelpGoesAfterEightSeconds() {
		LoadDatasets();
		Assert.True(Drawn("in_tracker_lost_help_1"));
		Assert.True(Drawn("focus_Help"));
		// The lost-tracker help hides while page_1 is tracked and comes back when it is lost.
		// After 7 s more, on top of the 1.5 s load, the focus help and the settings help are gone.
		Run("found page_1");
		Assert.False(Drawn("in_tracker_lost_help_1"));
		Run("lost page_1");
		Assert.True(Drawn("in_tracker_lost_help_1"));
		Run("wait 7");
		Assert.False(Drawn("focus_Help"));
		Assert.False(Drawn("Setting_Help"));
	}

	[Fact]
	public void FoundPageGetsAPulsingOverlayThatLostTakesAway() {
		LoadDatasets();
		Run("found page_1");
		GameObject overlay = GameObject.Find("tracker_touch_cube");
		Assert.Same(GameObject.Find("Trackable_page_1").transform, overlay.transform.parent);
		// Frame by frame for 4 s: signal_1 fades in, then signal_2, both go clear, and again.
		var seen = new System.Collections.Generic.List<string>();
		// 200 steps of 0.02 s cover 4 s. A state is recorded only when both alphas are exactly 0
		// or 1 and it differs from the last one recorded. Mid-fade frames ("~") are skipped, so
		// two cycles give 00, 10, 11, 00, 10, 11, 00.
		for (int i = 0; i < 200; i++) {
			Run("wait 0.02");
			float[] a = Alphas();
			string state = (a[0] == 1 ? "1" : a[0] == 0 ? "0" : "~") + (a[1] == 1 ? "1" : a[1] == 0 ? "0" : "~");
			if (!state.Contains("~") && (seen.Count == 0 || seen[seen.Count - 1] != state))
				seen.Add(state);
		}
		Assert.Equal(new[] { "00", "10", "11", "00", "10", "11", "00" }, seen.Take(7));
		Run("lost page_1");
		Assert.Null(GameObject.Find("tracker_touch_cube"));
		NoExceptions();
	}

	static float[] Alphas() {
		// Alphas are rounded to three places, so a value such as 0.9996 counts as fully on.
		return new[] { "signal_1", "signal_2" }.Select(n => (float)System.Math.Round(GameObject.Find(n).renderer.material.color.a, 3)).ToArray();
	}

	[Fact]
	public void CloudResultIsTrackedAndItsVideoPausesAfterTwoSecondsLostAndResumes() {
		Start("main_test_1");
		// The injected cloud result and the "found" that follows it make the template CloudTarget
		// the overlay's parent.
		Run("cloud page_9", "found page_9");
		Assert.Same(GameObject.Find("CloudTarget").transform, GameObject.Find("tracker_touch_cube").transform.parent);
		VideoPlaybackBehaviour video = Find<VideoPlaybackBehaviour>("Video");
		Assert.Equal(VideoPlayerHelper.MediaState.PLAYING, video.CurrentState);
		// The overlay goes as soon as the page is lost. The video still plays 1.5 s later and is
		// paused at 2.2 s. Finding the page again resumes it at a position no earlier than where
		// it paused.
		Run("lost page_9", "wait 1.5");
		Assert.Null(GameObject.Find("tracker_touch_cube"));
		Assert.Equal(VideoPlayerHelper.MediaState.PLAYING, video.CurrentState);
		Run("wait 0.7");
		Assert.Equal(VideoPlayerHelper.MediaState.PAUSED, video.CurrentState);
		float at = video.VideoPlayer.GetCurrentPosition();
		Run("found page_9");
		Assert.Equal(VideoPlayerHelper.MediaState.PLAYING, video.CurrentState);
		Assert.True(video.VideoPlayer.GetCurrentPosition() >= at);
		NoExceptions();
	}

	[Theory]
	[InlineData("INIT_ERROR_NO_NETWORK_CONNECTION", "has_error_1_no_internet", "error_1_no_internet_text")]
	[InlineData("UPDATE_ERROR_REQUEST_TIMEOUT", "has_error_4_server_not_available", "error_4_server_not_available")]
	[InlineData("UPDATE_ERROR_BAD_FRAME_QUALITY", null, null)]
	public void CloudErrorsShowTheirScreenUntilOk(string error, string state, string text) {
		Start("main_test_1");
		Run("clouderror " + error);
		Assert.Equal(state, Progress.state);
		Assert.Equal(state != null, Ps1.Main_Camera_Above);
		Assert.Equal(state != null ? 10 : -10, GuiCamera.depth);
		if (text != null)
			Assert.True(Drawn(text));
		if (state != null)
			Click(text == "error_1_no_internet_text" ? ErrorOk : Error4Ok);
		Assert.Null(Progress.state);
		Assert.Equal(-10, GuiCamera.depth);
		Assert.False(Ps1.Main_Camera_Above);
	}
}

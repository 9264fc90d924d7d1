// The test-bench scripts, each added to the bench scene with the player's add/set.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a player scene, adds a script with `add`/`set` commands, drives it with waits,
/// clicks, drags or axes, then asserts on the recorded GUI calls, the scene objects or the captured
/// `Out`. The base class gives every test a fresh data folder and its own output capture.
/// </summary>
public class BenchTests : PlayerTest {

	/// <summary>
	/// The shared ContentServer from the "player" collection goes to the base constructor, which
	/// resets the scripts' static flags and switches the proxy online before any test body runs.
	/// </summary>
	public BenchTests(ContentServer server) : base(server) { }

	static void ClickButton(string text) {
		// `First` matches on Kind "Button" and the exact text, so a label the script never drew
		// throws InvalidOperationException instead of clicking nothing.
		GuiRecord b = Host.GuiRecords.First(r => r.Kind == "Button" && r.Text == text);
		Click(b.Rect);
	}

	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	// ---- CFX_Touch: two slides drawn side by side; the one centred on the screen is shown.

	static string CentreSlide() {
		// The slides are told apart by horizontal centre. With the default 1280-wide screen, a
		// rect at x 320 and width 640 has centre 320 + 320 = 640 and passes the 1-pixel test.
		// Mid-slide no rect is centred, so the result is null.
		GuiRecord r = Host.GuiRecords.FirstOrDefault(g => g.Name != null && g.Name.StartsWith("SlideArray_") && Math.Abs(g.Rect.x + g.Rect.width / 2 - 640) < 1);
		return r == null ? null : r.Name;
	}

	[Fact]
	public void CfxTouchAdvancesASlideEveryThreeSeconds() {
		StartBench();
		Run("add g CFX_Touch", "wait 1.2");
		Assert.Equal("SlideArray_1", CentreSlide());
		// Each 3-second wait moves one slide. After SlideArray_3 the next wait wraps to
		// SlideArray_0, so four slides cycle.
		Run("wait 3");
		Assert.Equal("SlideArray_2", CentreSlide());
		Run("wait 3");
		Assert.Equal("SlideArray_3", CentreSlide());
		Run("wait 3");
		Assert.Equal("SlideArray_0", CentreSlide());
		// This fails with the type, message and stack trace of any exception the player recorded
		// during the test.
		NoExceptions();
	}

	[Theory]
	[InlineData("next", "SlideArray_2")]
	[InlineData("perv", "SlideArray_0")]
	[InlineData("drag 300 400 600 400", "SlideArray_2")]
	[InlineData("drag 600 400 300 400", "SlideArray_0")]
	public void CfxTouchButtonsAndSwipesMoveTheSlides(string action, string centre) {
		StartBench();
		Run("add g CFX_Touch", "wait 1.2");
		// Drags are passed to the player as commands; any other action is the text of a drawn
		// button.
		if (action.StartsWith("drag"))
			Run(action);
		else
			ClickButton(action);
		// The 1.2 s wait lets the slide movement settle before the centred rect is read.
		Run("wait 1.2");
		Assert.Equal(centre, CentreSlide());
		NoExceptions();
	}

	[Fact]
	public void CfxTouchPlayTogglesTheAutoAdvance() {
		StartBench();
		Run("add g CFX_Touch", "wait 1.2");
		// The first click stops the auto-advance: 4 s later, past one 3-second period,
		// SlideArray_1 is still centred and play_btn is drawn.
		ClickButton("play");
		Run("wait 4");
		Assert.Equal("SlideArray_1", CentreSlide());
		Assert.True(Drawn("play_btn"));
		// The second click resumes it, and the next slide arrives within 1.1 s rather than a full
		// period.
		ClickButton("play");
		Run("wait 1.1");
		Assert.Equal("SlideArray_2", CentreSlide());
		Assert.False(Drawn("play_btn"));
	}

	[Fact]
	public void CfxTouchHomeLoadsTheMenu() {
		StartBench();
		Run("add g CFX_Touch", "wait 0.1");
		ClickButton("Home");
		// Home replaces the bench scene: the menu's ScrollMenu is on Main_Camera and the added
		// object "g" no longer exists.
		Assert.NotNull(Find<ScrollMenu>("Main_Camera"));
		Assert.Null(GameObject.Find("g"));
	}

	// ---- SlideShowTest / SlideShowTest1 with OnTouchScript1: three slides 40 wide at z 98; the
	// one at x 0 is shown.

	static string ShownSlide(int num = 0) {
		// The carousel has three objects named by num and slot. Whichever sits within 0.01 of x 0
		// is the shown one, and its texture name is returned.
		foreach (string slot in new[] { "prev", "current", "next" }) {
			GameObject s = GameObject.Find("SlideShow_" + num + "_" + slot);
			if (Math.Abs(s.transform.position.x) < 0.01f)
				return s.renderer.material.mainTexture.name;
		}
		return null;
	}

	// Ten advances go round the four pictures twice and more (the wrap past the last one); the
	// touch script finds the slides by the carousel's num.
	[Theory]
	[InlineData("SlideShowTest")]
	[InlineData("SlideShowTest1")]
	public void SlideShowAdvancesEveryThreeSecondsAndWrapsWithTheRightPictures(string script) {
		StartBench();
		// num is set in the same batch as the add, before any wait, so every object the script
		// makes carries 2 in its name.
		Run("add ss " + script, "set ss " + script + " num 2", "wait 0.6");
		Assert.NotNull(Find<OnTouchScript1>("SlideShow_2_Touch_Listener"));
		Assert.Equal("texTmp_0", ShownSlide(2));
		var shown = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 10; i++) {
			Run("wait 3");
			shown.Add(ShownSlide(2));
		}
		// The i-th 3-second wait shows picture (i + 1) mod 4. For example, the tenth wait gives 10
		// mod 4 = 2, which is texTmp_2.
		Assert.Equal(new[] { 1, 2, 3, 0, 1, 2, 3, 0, 1, 2 }.Select(i => "texTmp_" + i), shown);
		NoExceptions();
	}

	// A swipe (with the little vertical wobble a finger has) moves one picture its way; the
	// "ss" cube itself sits under the screen centre, so the fingers stay right of it.
	[Fact]
	public void SlideShowSwipesBothWays() {
		StartBench();
		// A rightward drag from 680 to 760 moves forward to texTmp_1. The reverse drag below
		// brings texTmp_0 back.
		Run("add ss SlideShowTest", "wait 1", "drag 680 400 760 410", "wait 0.6");
		Assert.Equal("texTmp_1", ShownSlide());
		Run("drag 760 400 680 410", "wait 0.6");
		Assert.Equal("texTmp_0", ShownSlide());
		NoExceptions();
	}

	[Fact]
	public void SlideShowTapPausesAndTapAgainResumes() {
		StartBench();
		// A tap elsewhere leaves it playing.
		Run("add ss SlideShowTest", "wait 1", "click 100 700", "wait 2.5");
		Assert.Equal("texTmp_1", ShownSlide());
		// A tap on the slides at 720,400 pauses playback, so 4 s later the picture is unchanged.
		Run("click 720 400", "wait 4");
		Assert.Equal("texTmp_1", ShownSlide());
		// Tapping again resumes, and the next picture shows within 0.6 s.
		Run("click 720 400", "wait 0.6");
		Assert.Equal("texTmp_2", ShownSlide());
		NoExceptions();
	}

	// ---- the rest, one job each

	static Texture MaterialTexture(Material m, string property) {
		// Material exposes no getter used here for named textures. This reads its private
		// m_textures dictionary by reflection and indexes it by shader property name, so renaming
		// that field breaks the lookup.
		var textures = (System.Collections.IDictionary)typeof(Material).GetField("m_textures", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
		return (Texture)textures[property];
	}

	[Fact]
	public void PanoramaSetDataMapsTheSixFacesAndSpinsItsSplash() {
		StartBench();
		// The six named textures must be in PersistentScript1's pano_img before the script is
		// added, so that its setup sees them.
		for (int i = 0; i < 6; i++)
			Ps1.pano_img[i] = new Texture2D(8, 8) { name = "pano_" + i };
		Run("add p PanoramaSetData", "wait 0.02");
		Material mat = Find<PanoramaSetData>("p").mat;
		string[] faces = { "_FrontTex", "_BackTex", "_RightTex", "_LeftTex", "_UpTex", "_DownTex" };
		// Index i of pano_img goes to the i-th face property in the order front, back, right,
		// left, up, down.
		Assert.Equal(Enumerable.Range(0, 6).Select(i => "pano_" + i), faces.Select(f => MaterialTexture(mat, f).name));
		// splash starts false because the base constructor resets this static.
		Assert.False(Drawn("Spinner"));
		// The flag is changed after the script has started and takes effect by the next frame.
		PanoramaSetData.splash = true;
		Run("wait 0.02");
		float a = Draw("Spinner").Rotation;
		Assert.Equal(new Vector2(640, 400), Draw("Spinner").Rect.center);
		Run("wait 0.02");
		// Two frames 0.02 s apart differ by 4 degrees, which is 200 degrees per second. The double
		// modulo folds a wrap into 0..360: a = 358 and a new angle of 2 give (-356 + 360) % 360 =
		// 4.
		Assert.Equal(4, ((Draw("Spinner").Rotation - a) % 360 + 360) % 360, 3);
	}

	[Fact]
	public void Rotate3dModelMakerClonesTheNamedModelShownUnderItsParent() {
		StartBench();
		Run("add model_x");
		GameObject model = GameObject.Find("model_x");
		// The source model is hidden and made unclickable, so the asserts below show that the
		// clone has both turned back on.
		model.renderer.enabled = false;
		model.collider.enabled = false;
		// org_model_3d_name tells the maker which object to clone, and parent is the maker's own
		// object.
		Run("set PersistentObject PersistentScript1 org_model_3d_name model_x", "add viewer Rotate3dModelMaker", "set viewer Rotate3dModelMaker parent viewer", "wait 0.02");
		// The clone is looked up by Instantiate's "(Clone)" suffix.
		GameObject clone = GameObject.Find("model_x(Clone)");
		Assert.Same(GameObject.Find("viewer").transform, clone.transform.parent);
		Assert.True(clone.renderer.enabled);
		Assert.True(clone.collider.enabled);
		Assert.Equal(Vector3.zero, clone.transform.position);
		NoExceptions();
	}

	// The player sits at x -21.25 (screen x about 504), the timeline from -17.5 to 17.5, at z 98.
	[Fact]
	public void TestBenchSoundPlayAndPauseButtons() {
		StartBench();
		Run("add tb test_bench_sound", "wait 0.02");
		AudioSource a = Find<AudioSource>("sound_box_0_bg");
		Assert.False(a.isPlaying);
		// The hidden pause button under the play button takes no click.
		Assert.False(GameObject.Find("sound_box_0_pause").collider.enabled);
		Run("click 504 400", "wait 1");
		Assert.True(a.isPlaying);
		Assert.True(Find<sound_assistant_var>("sound_box_0_bg").play_flag);
		Assert.True(GameObject.Find("sound_box_0_pause").renderer.enabled);
		Assert.False(GameObject.Find("sound_box_0_play").renderer.enabled);
		// The same point now hits the visible pause button.
		Run("click 504 400");
		Assert.False(a.isPlaying);
		Assert.False(Find<sound_assistant_var>("sound_box_0_bg").play_flag);
		Assert.True(GameObject.Find("sound_box_0_play").renderer.enabled);
		// After about a second of play, the position stays above 0.9 s, so pausing does not
		// rewind.
		Assert.True(a.time > 0.9f);
		NoExceptions();
	}

	[Fact]
	public void TestBenchSoundTimelineSeeksAndMovesTheHand() {
		StartBench();
		Run("add tb test_bench_sound", "click 700 400", "wait 0.6");
		AudioSource a = Find<AudioSource>("sound_box_0_bg");
		float x = Pos("sound_box_0_hand").x;
		Assert.InRange(x, 5, 14);
		// The timeline spans x -17.5..17.5, and x maps linearly onto the clip. For example, x = 0
		// gives (0 + 17.5) / 35 = half the clip length.
		Assert.Equal(a.clip.length * (x + 17.5f) / 35, a.time, 2);
		NoExceptions();
	}

	[Fact]
	public void SoundTestBenchPlaysFromItsDelayAndStopsAfterSevenSeconds() {
		StartBench();
		Run("add s sound_test_bench", "wait 1");
		AudioSource a = Find<AudioSource>("sound_0");
		Assert.True(a.isPlaying);
		// After a 1 s wait, the playback position is between 0.85 and 0.95 s.
		Assert.InRange(a.time, 0.85f, 0.95f);
		Assert.Contains("dsffsdfdsfdsfdsf", Out);
		Run("wait 5.8");
		// "ttt" is absent at 6.8 s and present at 7.2 s, which brackets the seven-second stop.
		Assert.DoesNotContain("ttt", Out);
		Run("wait 0.4");
		Assert.Contains("ttt", Out);
		Assert.False(a.isPlaying);
		NoExceptions();
	}

	[Fact]
	public void WebDrawingThreeButtons() {
		StartBench();
		Run("add w web_Drawing", "wait 0.02");
		ClickButton("START TEXT");
		// The text request is answered by the content server; 3.2 s leaves time for the reply,
		// whose status line is printed.
		Run("wait 3.2");
		Assert.Contains("404 Not Found", Out);
		GameObject cube = GameObject.Find("pct_cube");
		Assert.Equal(new Vector3(-30, -40, 0), cube.transform.position);
		Assert.Equal(new Vector3(36, 36, 1), cube.transform.localScale);
		Assert.Equal(1, cube.renderer.material.color.a, 3);
		Vector3 right = cube.transform.rotation * Vector3.right;
		// A right vector of (-0.5, 0.866) is (cos 120°, sin 120°), so the cube is turned 120
		// degrees about z.
		Assert.Equal(-0.5, right.x, 3);
		Assert.Equal(0.866, right.y, 3);
		ClickButton("START IMAGE");
		Run("wait 0.1");
		Assert.StartsWith("500x243xiphone-6-concept", Tex("Target"));
		ClickButton("Create GameObject");
		Transform target = GameObject.Find("Target").transform;
		// The five primitives become children of Target in this order. Child 1 is the Cube and
		// child 3 is the Capsule.
		Assert.Equal(new[] { "Plane", "Cube", "Sphere", "Capsule", "Cylinder" }, Enumerable.Range(0, target.childCount).Select(i => target.GetChild(i).name));
		Assert.Equal(new Vector3(0, 0, 89), target.GetChild(1).position);
		Assert.Equal(new Vector3(2, 1, 0), target.GetChild(3).localPosition);
	}

	[Theory]
	[InlineData(1280, 800, 332, 171.5, 616, 218)]
	[InlineData(800, 1280, 207.5, 497.1875, 385, 136.25)]
	public void GuiTestDrawsItsSixRects(int w, int h, float x, float y, float width, float height) {
		// Start is used with an explicit size, so the settings file StartBench would write is
		// written here.
		Settings("300\ntrue\n");
		Start("bench", w, h);
		Run("add g gui_test", "wait 0.02");
		Assert.Equal(new[] { "bg", "logo", "loading_text", "full_box", "left_mask", "empty_box1" }, Host.GuiRecords.Select(r => r.Name));
		// The expected rects fit a 1280x800 layout scaled to the width and centred vertically. In
		// portrait the scale is 800/1280 = 0.625, so y = 171.5 × 0.625 + (1280 - 800 × 0.625) / 2
		// = 107.1875 + 390 = 497.1875.
		Assert.Equal(new Rect(x, y, width, height), Draw("logo").Rect);
	}

	// On Main_Camera: a new `add` object is a cube, whose MeshRenderer leaves no room for a LineRenderer.
	[Fact]
	public void LineRrenderDrawsACircleOfRadius35AtZ90() {
		StartBench();
		Run("add Main_Camera line_rrender", "wait 0.02");
		LineRenderer lr = Find<LineRenderer>("Main_Camera");
		// LineRenderer's positions are read from its private m_positions field by reflection.
		var points = (Vector3[])typeof(LineRenderer).GetField("m_positions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lr);
		// With a step of 0.01 rad from 0, 628 points reach 6.27 rad, just short of 2π.
		Assert.Equal(628, points.Length);
		// A point every 0.01 rad from angle 0: every vertex lies on the circle.
		Assert.All(points, p => {
			Assert.Equal(35, Mathf.Sqrt(p.x * p.x + p.y * p.y), 3);
			Assert.Equal(90, p.z);
		});
		// Point 100 is at angle 1 rad, so x = 35 cos 1, about 18.91.
		Assert.Equal(35 * Mathf.Cos(1), points[100].x, 2);
		NoExceptions();
	}

	[Fact]
	public void CreatCircleScalesWithTheVerticalAxisAndTurns() {
		StartBench();
		// Holding Vertical at 1 for 1 s with scaleSpeed 2 takes the unit scale to about 1 + 2 = 3.
		// rotSpeed 90 turns the circle a quarter turn.
		Run("add Circle", "add c creat_circle", "set c creat_circle scaleSpeed 2", "set c creat_circle rotSpeed 90", "axis Vertical 1", "wait 1");
		Transform circle = GameObject.Find("Circle").transform;
		Assert.InRange(circle.localScale.x, 2.9f, 3.1f);
		Assert.Equal(circle.localScale.x, circle.localScale.z);
		Assert.Equal(1, circle.localScale.y);
		Vector3 forward = circle.rotation * Vector3.forward;
		// Forward (0, 0, 1) turned 90 degrees about y becomes (1, 0, 0).
		Assert.InRange(forward.x, 0.99f, 1.01f);
	}

	[Theory]
	[InlineData(1, -7.39, -4.619)]
	[InlineData(2, 7.39, -4.619)]
	[InlineData(3, 0, 0)]
	public void BordStandsAtItsBottomCorner(int type, float x, float y) {
		StartBench();
		Run("add b bord", "set b bord type " + type, "wait 0.02");
		Vector3 p = Pos("b");
		Assert.Equal(x, p.x, 2);
		Assert.Equal(y, p.y, 3);
		// Types 1 and 2 mirror each other in x and share y -4.619 and z -2. Type 3 stays at the
		// origin.
		Assert.Equal(type == 3 ? 0 : -2, p.z, 3);
	}

	[Fact]
	public void Rotate270DegreeTurnsTheObjectToFaceTheCamera() {
		StartBench();
		Run("add r Rotate270Degree", "wait 0.02");
		// After start, the object's up axis points along -z.
		Assert.True(Vector3.Distance(new Vector3(0, 0, -1), GameObject.Find("r").transform.rotation * Vector3.up) < 0.001f);
	}

	// Scripts whose job is the line they print at start.
	[Theory]
	[InlineData("printapppersist", "{dir}")]
	[InlineData("debuggfromandroid", "here on android")]
	[InlineData("assign_array_to_array_and_array_to_list", "1")]
	[InlineData("test_split_url", "======== split_url: http://cms.example/server/asset/dc62ea1f86ba68d2dc6ad17923d4b941.461  split_url[split_url.Length-1]: dc62ea1f86ba68d2dc6ad17923d4b941.461")]
	[InlineData("main_tmp", "{\"page\":1}")]
	public void ScriptPrintsItsLineAtStart(string script, string line) {
		StartBench();
		// main_tmp prints this file's contents, so the file is written before the script is added.
		File.WriteAllText(Path.Combine(Dir, "jsn.txt"), "{\"page\":1}");
		Run("add s " + script, "wait 0.02");
		// Out is split into lines with a trailing carriage return trimmed, so each expected line
		// must match a whole printed line. {dir} becomes this test's data folder.
		Assert.Contains(line.Replace("{dir}", Dir), Out.Split('\n').Select(l => l.TrimEnd('\r')));
		NoExceptions();
	}

	[Fact]
	public void MeshNormalUpdatePrintsEveryVertexOfItsOwnMesh() {
		StartBench();
		Run("add m mesh_normal_update", "wait 0.02");
		Mesh mesh = GameObject.Find("m").GetComponent<MeshFilter>().mesh;
		// Vector3's text form begins with "(", so counting such lines gives one printed line per
		// vertex.
		Assert.Equal(mesh.vertices.Length, Out.Split('\n').Count(l => l.StartsWith("(")));
		NoExceptions();
	}

	[Fact]
	public void Start1ShowsTheTemporaryCachePath() {
		StartBench();
		Run("add s Start1", "wait 0.02");
		Assert.Equal(Dir, GameObject.Find("gui").GetComponent<GUIText>().text);
		Assert.Equal(6, Out.Split('\n').Count(l => l.Trim() == "===="));
	}

	[Fact]
	public void PrintTouchedNamePrintsTheTouchedObject() {
		StartBench();
		// "picked" sits under the screen centre, so only the first click touches it.
		Run("add picked printTouchedName", "click 640 400", "click 100 100");
		Assert.Contains("*******  picked", Out);
		NoExceptions();
	}

	[Theory]
	[InlineData("click 640 400", true)]
	[InlineData("click 100 100", false)]
	public void TouchTestPrintsOnEveryTouchAndAgainOnItsObject(string click, bool onObject) {
		StartBench();
		Run("add t touchTest", click);
		Assert.Contains("77777777777777777777777 in touch start", Out);
		// The touch-start line prints for every click; the second line prints only when the click
		// lands on "t" at the centre.
		Assert.Equal(onObject, Out.Contains("5555555555555555555555rt"));
	}

	[Fact]
	public void RamtestMakesTenObjects() {
		StartBench();
		int before = Host.Objects.Count();
		Run("add r ramtest", "wait 0.02");
		Assert.Equal(10, Host.Objects.Count(o => o.name == "New Game Object"));
		// The eleventh new object is "r" itself.
		Assert.Equal(before + 11, Host.Objects.Count());
	}

	[Fact]
	public void MovingfinishedtestMovesItsTargetAndHearsTheEnd() {
		StartBench();
		// mmm points the script at its own object. The end message is absent at 2.4 s and present
		// at 2.6 s.
		Run("add m movingfinishedtest", "set m movingfinishedtest mmm m", "wait 2.4");
		Assert.DoesNotContain("MovingFinished", Out);
		Run("wait 0.2");
		Assert.Contains("MovingFinished", Out);
		Assert.Equal(100, Pos("m").x, 3);
		NoExceptions();
	}

	[Fact]
	public void DestroyAndItweenEndsTheTweenWithItsObject() {
		StartBench();
		Run("add d destroyANDitween", "wait 0.02");
		// pct_cube is already gone after 0.02 s. The 3.5 s wait then lets the tween run past its
		// object.
		Assert.Null(Player.FindObject("pct_cube"));
		Run("wait 3.5");
		NoExceptions();
	}

	[Fact]
	public void OprnurlOpensItsEmptyUrl() {
		StartBench();
		Run("add o oprnurl", "wait 0.02");
		// Exactly one URL is opened, and it is empty.
		Assert.Equal(new[] { "" }, Host.OpenedUrls);
	}

	[Fact]
	public void SetDepthOfCamerasPutsItsCameraBehind() {
		StartBench();
		Run("add Main_Camera set_depth_of_cameras", "wait 0.02");
		Assert.Equal(-10, Find<Camera>("Main_Camera").depth);
	}

	[Fact]
	public void SdmaInitilizingStartsWithThePersistentObject() {
		StartBench();
		Run("add s SDMAInitilizing", "wait 0.02");
		Assert.NotNull(Find<SDMAInitilizing>("s"));
		NoExceptions();
	}

	[Fact]
	public void ArchiveControllerLoadsAndRuns() {
		StartBench();
		Run("add a ArchiveController", "wait 0.1");
		Assert.NotNull(Find<ArchiveController>("a").style3);
		NoExceptions();
	}

	[Fact]
	public void EmptyTemplatesOf002LoadAndRun() {
		StartBench();
		// One add command with four script names puts all four components on the same object "t".
		Run("add t J_EasyButtonTemplate J_EasyJoystickTemplate J_EasyTouchTemplate NewBehaviourScript", "wait 0.1");
		GameObject t = GameObject.Find("t");
		Assert.NotNull(t.GetComponent<J_EasyButtonTemplate>());
		Assert.NotNull(t.GetComponent<J_EasyJoystickTemplate>());
		Assert.NotNull(t.GetComponent<J_EasyTouchTemplate>());
		Assert.NotNull(t.GetComponent<NewBehaviourScript>());
		NoExceptions();
	}
}

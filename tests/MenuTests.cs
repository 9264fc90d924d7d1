// The menu scene (ScrollMenu): catalogues and their MD5-named cache, Persian titles, drag scroll,
// a tap that downloads a page set and loads the AR scene, a failed download.
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class MenuTests : PlayerTest {

	public MenuTests(ContentServer server) : base(server) { }

	const string Catalogue = "http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat";

	static ScrollMenu Menu { get { return Find<ScrollMenu>("Main_Camera"); } }

	static GuiRecord[] Entries { get { return Host.GuiRecords.Where(r => r.Kind == "Button").ToArray(); } }

	static string[] Titles { get { return Host.GuiRecords.Where(r => r.Kind == "TextArea").Select(r => r.Text).ToArray(); } }

	static string Md5(string s) {
		return string.Concat(MD5.HashData(Encoding.ASCII.GetBytes(s)).Select(b => b.ToString("X2")));
	}

	string Served(string file) { return Path.Combine(Server.Repo, "example", "content", "assets.example", file); }

	[Fact]
	public void CataloguesAreCachedUnderMd5NamesAndTitlesDrawnInPersian() {
		Start("menu");
		Run("wait 0.1");
		Assert.Equal(File.ReadAllBytes(Served("webservice.php_Server_Key_YOUR_SERVER_KEY_Type_cat")), File.ReadAllBytes(Cache(Md5(Catalogue) + ".DS")));
		Assert.Equal(File.ReadAllBytes(Served("webservice.php_Server_Key_YOUR_SERVER_KEY_Type_cat__________")), File.ReadAllBytes(Cache(Md5(Catalogue + "//@@@@@@@@") + ".PDS")));
		Assert.Equal(3, Entries.Length);
		// "مجله شماره ۱۷ - بهار" and "مجله شماره ۱۸", shaped and in visual (left-to-right) order.
		Assert.Equal("\uFEAD\uFE8E\uFEEC\uFE91 - \u06F1\u06F7 \uFEE9\uFEAD\uFE8E\uFEE4\uFEB7 \uFEEA\uFEE0\uFEA0\uFEE3", Titles[0]);
		Assert.Equal("\u06F1\u06F8 \uFEE9\uFEAD\uFE8E\uFEE4\uFEB7 \uFEEA\uFEE0\uFEA0\uFEE3", Titles[2]);
		NoExceptions();
	}

	[Theory]
	[InlineData(true, 3)]
	[InlineData(false, 0)]
	public void OfflineTheMenuComesFromTheCache(bool cached, int entries) {
		if (cached) {
			Start("menu");
			Run("wait 0.1");
		}
		Offline();
		Start("menu");
		Run("wait 0.1");
		Assert.Equal(entries, Entries.Length);
		Assert.Equal(!cached, Out.Contains("this page is new and you need to connect to the internet and try again"));
		NoExceptions();
	}

	[Fact]
	public void DragScrollsWithinItsBounds() {
		Start("menu");
		Run("wait 0.1");
		float top = Entries[0].Rect.y;
		Run("drag 300 200 300 400");
		Assert.True(Menu.scroll_move > 200, "scrolled " + Menu.scroll_move);
		Assert.Equal(top + Menu.scroll_move * 800f / 1536f, Entries[0].Rect.y, 1);
		// Up past the top: stops within one step of the scene's scroll_begin (-2000).
		for (int k = 0; k < 12; k++)
			Run("drag 300 400 300 100");
		Assert.InRange(Menu.scroll_move, -2048, -2000);
		// Down past the end: stops within one step of scroll_end + 200.
		for (int k = 0; k < 12; k++)
			Run("drag 300 50 300 750");
		Assert.InRange(Menu.scroll_move, 2200, 2200 + 112);
	}

	// Cached: the tapped set's .dat is already there, so only the pattern set is fetched.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TapDownloadsTheSetAndItsPatternSetThenLoadsTheArScene(bool cached) {
		Start("menu");
		Run("wait 0.1");
		if (cached)
			File.WriteAllBytes(Cache("ds_17_2_1.dat"), new byte[1]);
		Click(Entries[1].Rect);
		Assert.True(Drawn("loading_text_2"));
		Run("wait 0.5");
		Assert.NotNull(GameObject.Find("CameraContainer"));
		Assert.Null(Menu);
		Assert.Equal(!cached, File.Exists(Cache("ds_17_2_1.xml")));
		string served = Path.Combine(Server.Repo, "example", "content", "assets.example", "asset", "YOUR_SERVER_KEY", "dataset");
		Assert.Equal(File.ReadAllBytes(Path.Combine(served, "pattern_17.dat")), File.ReadAllBytes(Cache("pattern_17_1.dat")));
		Assert.Contains("ds_17_2", Ps1.DataSetID);
		Assert.Contains("pattern_17", Ps1.DataSetID);
		NoExceptions();
	}

	// The menu then shows again and a new tap (online) fetches the set and its pattern set once.
	[Fact]
	public void FailedDownloadShowsError1AndTheMenuTakesANewTap() {
		Settings("300\ntrue\n");
		Start("menu");
		Run("wait 0.1");
		Offline();
		Click(Entries[0].Rect);
		Run("wait 0.1");
		ProgressBar progress = Find<ProgressBar>("Main_Camera");
		Assert.Equal("has_error_1_no_internet", progress.state);
		Assert.True(Drawn("error_1_no_internet_text"));
		Assert.Equal(10, Find<Camera>("Main_Camera").depth);
		Assert.NotNull(Menu);
		Assert.False(File.Exists(Cache("ds_17_1_1.dat")));
		Click(ProgressBar.ResizeGUI(new Rect(progress.x_OK, progress.y_OK, 120, 60), "cc"));
		Assert.Equal(-10, Find<Camera>("Main_Camera").depth);
		Online();
		Click(Entries[0].Rect);
		Run("wait 0.5");
		Assert.NotNull(GameObject.Find("CameraContainer"));
		Assert.Equal(new[] { "ds_17_1", "pattern_17" }, Ps1.DataSetID.OrderBy(id => id));
		NoExceptions();
	}
}

// The host's part (not one of the app's scripts): the player that stands in for the engine's scene
// loading and the device's input. It builds the asked-for scene in code (Scenes.cs), gives the
// scripts what a scene would give them, and turns typed commands into frames, taps, drags, typed
// text and AR events (Player.cs).
//
//   dotnet run --project example -- [SCENE] [--data DIR] [--screen WxH] [--dpi N]
//
// SCENE defaults to "main_test_1"; DIR (Application.persistentDataPath, temporaryCachePath and
// dataPath) to "player-data" under the system temp folder; the screen to 1280x800; the dpi to 0
// (the scripts then use their own default DPI). Commands are read one a line from standard input
// until `quit` or the end of the input.
using System;
using System.Globalization;

static class Program {

	const string Usage = "usage: dotnet run --project example -- [SCENE] [--data DIR] [--screen WxH] [--dpi N]";

	public static int Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		string scene = Player.DefaultScene;
		string dataDir = null;
		int width = 1280, height = 800;
		float dpi = 0;
		try {
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--data") {
					dataDir = args[++i];
				}
				else if (args[i] == "--screen") {
					string[] wh = args[++i].ToLowerInvariant().Split('x');
					if (wh.Length != 2 || !int.TryParse(wh[0], NumberStyles.None, CultureInfo.InvariantCulture, out width)
						|| !int.TryParse(wh[1], NumberStyles.None, CultureInfo.InvariantCulture, out height) || width <= 0 || height <= 0)
						throw new FormatException("--screen takes WIDTHxHEIGHT, e.g. 1280x800");
				}
				else if (args[i] == "--dpi") {
					dpi = float.Parse(args[++i], CultureInfo.InvariantCulture);
				}
				else if (args[i].StartsWith("--")) {
					throw new FormatException("unknown option " + args[i]);
				}
				else {
					scene = args[i];
				}
			}
		}
		catch (IndexOutOfRangeException) {
			Console.Error.WriteLine("example: " + args[args.Length - 1] + " needs a value");
			Console.Error.WriteLine(Usage);
			return 2;
		}
		catch (Exception e) {
			Console.Error.WriteLine("example: " + e.Message);
			Console.Error.WriteLine(Usage);
			return 2;
		}

		Player.Start(scene, dataDir, width, height, dpi);
		string line;
		while ((line = Console.In.ReadLine()) != null) {
			if (!Player.Execute(line, Console.Out))
				break;
		}
		return 0;
	}
}

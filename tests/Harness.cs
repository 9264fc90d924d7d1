// The tests' harness: the content server's stand-in (one per run, as a child process on loopback),
// and a base class that gives each test a fresh data folder, captures the scripts' standard output
// and drives the player (Player.Start / Player.Execute).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class ContentServer : IDisposable {
	// The engine's WWW uses HttpClient's default proxy: every request reaches 127.0.0.1 through it.
	// Its address is switched between the server (online) and a closed port (offline).
	public static readonly WebProxy Proxy = new WebProxy("http://127.0.0.1:9");
	public readonly string Repo;
	public readonly int Port;
	public readonly int ClosedPort;
	readonly Process process;

	public ContentServer() {
		Repo = FindRepo(AppContext.BaseDirectory) ?? FindRepo(SourceDir());
		Port = FreePort();
		ClosedPort = FreePort();
		var serving = new ManualResetEventSlim();
		var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
		psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ContentServer.dll"));
		psi.ArgumentList.Add("--root");
		psi.ArgumentList.Add(Path.Combine(Repo, "example", "content"));
		psi.ArgumentList.Add("--port");
		psi.ArgumentList.Add(Port.ToString());
		process = new Process { StartInfo = psi };
		process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("serving")) serving.Set(); };
		process.ErrorDataReceived += (s, e) => { };
		process.Start();
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		if (!serving.Wait(TimeSpan.FromSeconds(30)))
			throw new InvalidOperationException("the content server did not start");
		System.Net.Http.HttpClient.DefaultProxy = Proxy;
	}

	public void Dispose() {
		try { process.Kill(); process.WaitForExit(5000); } catch (InvalidOperationException) { }
		process.Dispose();
	}

	static int FreePort() {
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static string SourceDir([CallerFilePath] string path = null) {
		return Path.GetDirectoryName(path);
	}

	static string FindRepo(string dir) {
		for (; dir != null; dir = Path.GetDirectoryName(dir))
			if (File.Exists(Path.Combine(dir, "Assembly-CSharp.csproj")))
				return dir;
		return null;
	}
}

[CollectionDefinition("player")]
public class PlayerCollection : ICollectionFixture<ContentServer> { }

[Collection("player")]
public abstract class PlayerTest : IDisposable {
	protected readonly ContentServer Server;
	protected readonly string Dir;
	readonly StringWriter stdout = new StringWriter();
	readonly TextWriter savedOut;

	protected PlayerTest(ContentServer server) {
		Server = server;
		Dir = Path.Combine(Path.GetTempPath(), "ar-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Dir);
		savedOut = Console.Out;
		Console.SetOut(stdout);
		Online();
		// The scripts' own static state outlives a scene, as in the app: back to a new process's values.
		TrackableEventHandler.in_tracker_lost_help = false;
		main1.Max_Cache_Size = 307200;
		PanoramaSetData.splash = false;
	}

	public void Dispose() {
		Host.Reset();
		Console.SetOut(savedOut);
		try { Directory.Delete(Dir, true); } catch (IOException) { }
	}

	/// <summary>What the scripts printed so far.</summary>
	protected string Out { get { return stdout.ToString(); } }

	protected void Online() { ContentServer.Proxy.Address = new Uri("http://127.0.0.1:" + Server.Port); }
	protected void Offline() { ContentServer.Proxy.Address = new Uri("http://127.0.0.1:" + Server.ClosedPort); }

	protected void Start(string scene, int width = 1280, int height = 800) {
		Player.Start(scene, Dir, width, height, 0);
	}

	/// <summary>The bench scene; its PersistentScript1 reads the settings file a second after start.</summary>
	protected void StartBench() {
		Settings("300\ntrue\n");
		Start("bench");
	}

	protected void Settings(string text) {
		File.WriteAllText(Path.Combine(Dir, "ARCLoudData.txt"), text);
	}

	/// <summary>Runs the commands; returns what the commands themselves printed.</summary>
	protected static string Run(params string[] lines) {
		var w = new StringWriter();
		foreach (string line in lines)
			Player.Execute(line, w);
		return w.ToString();
	}

	/// <summary>A click at the centre of a screen rect (e.g. a button's, from its script's layout).</summary>
	protected static void Click(Rect r) {
		Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", r.x + r.width / 2, r.y + r.height / 2));
	}

	protected string Cache(string file = "") { return Path.Combine(Dir, "CacheJasonContent", file); }

	protected static T Find<T>(string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	protected static PersistentScript1 Ps1 { get { return Find<PersistentScript1>("PersistentObject"); } }

	protected static bool Drawn(string texture) {
		return Draw(texture) != null;
	}

	protected static GuiRecord Draw(string texture) {
		return Host.GuiRecords.FirstOrDefault(r => r.Kind == "DrawTexture" && r.Name == texture);
	}

	protected static string Tex(string objectName) {
		Texture t = GameObject.Find(objectName).renderer.material.mainTexture;
		return t == null ? null : t.name;
	}

	protected static void NoExceptions() {
		Assert.Empty(Host.Exceptions.Select(e => e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace));
	}
}
